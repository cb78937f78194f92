namespace BrowserCleaner
{
    /// <summary>
    /// Which safe list an add-on was found in (cBrowserCleanerGlobal.CanAddItemToList): the exact
    /// names of addon_safelist, or the names of addon_safelist_like.
    /// </summary>
    public enum enumSafeListType
    {
        None,
        Top50List,
        Top50ListLike
    }
}
