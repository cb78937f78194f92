namespace BrowserCleaner
{
    /// <summary>
    /// Origin of a row of tblIntegrityCheck in BC.s3d. Manual marks the add-ons the user switched
    /// off in the add-on list (stored through disabled_addon_list).
    /// </summary>
    public enum eIntegrityCheckType
    {
        Manual = 0
    }
}
