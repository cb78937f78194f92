using System;
using System.Text.RegularExpressions;

namespace ScanEngine.Core
{
    /// <summary>
    /// Name and service pack of the running operating system.
    /// </summary>
    public class OSInfo
    {
        /// <summary>
        /// The Windows release name taken from the version number, or the platform name elsewhere.
        /// </summary>
        public static string Name
        {
            get
            {
                OperatingSystem oOS = Environment.OSVersion;
                if (oOS.Platform != PlatformID.Win32NT)
                    return oOS.Platform.ToString();
                switch (oOS.Version.Major * 10 + oOS.Version.Minor)
                {
                    case 51: return "Windows XP";
                    case 52: return "Windows Server 2003";
                    case 60: return "Windows Vista";
                    case 61: return "Windows 7";
                    case 62: return "Windows 8";
                    case 63: return "Windows 8.1";
                    case 100: return "Windows 10";
                    default: return "Windows NT " + oOS.Version.ToString(2);
                }
            }
        }

        /// <summary>
        /// The installed service pack number, 0 when there is none.
        /// </summary>
        public static int ServicePackVersion
        {
            get
            {
                Match oMatch = Regex.Match(Environment.OSVersion.ServicePack, @"\d+");
                return oMatch.Success ? int.Parse(oMatch.Value) : 0;
            }
        }
    }
}
