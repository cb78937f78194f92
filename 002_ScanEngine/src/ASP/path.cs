namespace ASP
{
    /// <summary>
    /// Addresses the main window and the scanner page are sent to. They call a function of the
    /// page already loaded, so the page stays and shows the part asked for.
    /// </summary>
    internal static class path
    {
        /// <summary>
        /// Main window: the main screen again (after results are loaded or the licence changed).
        /// </summary>
        internal const string urlMainForm = "javascript:ShowMainForm()";

        /// <summary>
        /// Main window: the tab offering the product bundle.
        /// </summary>
        internal const string urlInstallPowerBundle = "javascript:ShowPowerBundle()";

        /// <summary>
        /// Main window: the smaller style for languages with long texts.
        /// </summary>
        internal const string urlSitLowStyle = "javascript:SetLowStyle()";

        /// <summary>
        /// Scanner page: an empty result table for a new scan.
        /// </summary>
        internal const string urlScanResult = "javascript:InitTable()";

        /// <summary>
        /// Scanner page: the list of the items found so far.
        /// </summary>
        internal const string urlLogViewer = "javascript:ShowLogViewer()";
    }
}
