using System.Drawing;

namespace BrowserCleaner
{
    /// <summary>
    /// Icons of browser executables for the add-on tree.
    /// </summary>
    public class cIcon
    {
        public enum IconSize
        {
            Small
        }

        /// <summary>
        /// The icon the shell shows for the file, at 16x16 for Small. Throws when the file has no
        /// icon to give; the callers catch it.
        /// </summary>
        public static Icon GetIcon(string sFilePath, IconSize oSize)
        {
            Icon oIcon = Icon.ExtractAssociatedIcon(sFilePath);
            if (oIcon != null && oSize == IconSize.Small)
            {
                oIcon = new Icon(oIcon, 16, 16);
            }
            return oIcon;
        }
    }
}
