namespace BrowserCleaner
{
    /// <summary>
    /// Kind of a line written through cLogger.WriteLog(enumLogType, ...).
    /// </summary>
    public enum enumLogType
    {
        Error
    }
}
