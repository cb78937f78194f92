namespace ScanEngine.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// The path with one trailing backslash. Null and empty strings are returned as they are.
        /// </summary>
        public static string AddBackSlash(this string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || sPath.EndsWith("\\"))
                return sPath;
            return sPath + "\\";
        }
    }
}
