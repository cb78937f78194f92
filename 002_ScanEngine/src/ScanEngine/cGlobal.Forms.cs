namespace ScanEngine
{
    /// <summary>
    /// Members of cGlobal that the secondary forms (help menu, live support, feedback and the
    /// nags) read.
    /// </summary>
    public static partial class cGlobal
    {
        /// <summary>
        /// The nag pages' browsers keep script errors to themselves instead of showing error
        /// dialogs.
        /// </summary>
        public static bool SuppressScriptErrors = true;
    }
}
