namespace ScanEngine.Core
{
    /// <summary>
    /// How a profile folder in the settings backup ini is given: under the roaming Microsoft folder
    /// or as a full Outlook path. The ini stores the member name.
    /// </summary>
    public enum eScanMode
    {
        C_MICROSOFT,
        C_MICROSOFTOUTLOOK
    }
}
