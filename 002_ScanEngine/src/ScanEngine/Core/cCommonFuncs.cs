namespace ScanEngine.Core
{
    /// <summary>
    /// Product names and folders, as the engine's command-line actions ask for them.
    /// </summary>
    public class cCommonFuncs
    {
        public static string GetCompanyName()
        {
            return cGlobal.GetCompanyName();
        }

        public static string GetProductName()
        {
            return cGlobal.GetProductName();
        }

        public static string getAppDataApplicationPath()
        {
            return cGlobal.oUtils.getAppDataApplicationPath();
        }
    }
}
