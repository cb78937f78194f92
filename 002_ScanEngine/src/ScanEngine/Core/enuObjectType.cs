namespace ScanEngine.Core
{
    /// <summary>
    /// Kind of object a found item is (cFoundItems.Type).
    /// </summary>
    public enum enuObjectType
    {
        File,
        Registry,
        Process
    }
}
