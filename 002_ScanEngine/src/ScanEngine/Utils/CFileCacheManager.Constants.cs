using System;

namespace ScanEngine.Utils
{
    public partial class cFileCacheManager
    {
        /// <summary>
        /// Section of the settings backup ini that names no profile folder; compared with the
        /// lower-cased section name.
        /// </summary>
        private const string C_GLOBALSETTINGS = "globalsettings";
        private const string C_MASTERPATH = "MasterPath";
        private const string C_SUBPATH = "SubPath";

        /// <summary>
        /// Root of the system drive, for example "C:\".
        /// </summary>
        private static readonly string C_SYSTEM_DRIVE_NAME = Environment.GetEnvironmentVariable("SystemDrive") + "\\";
    }
}
