using System.Configuration;

namespace ScanEngine.Core
{
    /// <summary>
    /// Names that belong to the members of some cEnums enumerations: database files, tables,
    /// resource keys and addresses.
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// Name of the definition database that holds the table of the type (a bare name, which
        /// cSQliteFunction puts under cGlobal.InstallationPath). All definition tables are in one
        /// database, whose name must not end in ".db": cUpdator.InstallCompleteDatabase renames
        /// every "*.db" it unpacks to this name. The port scanner database is kept apart and is
        /// recognised by this name as its prefix.
        /// </summary>
        public static string DBFileNameValueOf(this cEnums.eDbType oDbType)
        {
            switch (oDbType)
            {
                case cEnums.eDbType.None:
                    return string.Empty;
                case cEnums.eDbType.PortScanner:
                    return "PortScanner";
                default:
                    return "Spyware.sdb";
            }
        }

        /// <summary>
        /// Table of an update database that holds the downloaded data of the kind.
        /// </summary>
        public static string DTNameValueOf(this cEnums.eDownloadData oDownloadData)
        {
            return "tbl" + oDownloadData.ToString();
        }

        /// <summary>
        /// Table name of the type.
        /// </summary>
        public static string DescriptionValueOf(cEnums.eDbType oDbType)
        {
            return oDbType.ToString();
        }

        /// <summary>
        /// Resource key of the title of a Windows setting.
        /// </summary>
        public static string DBGeneralValueOf(cEnums.eWindowsSettingSection oSection)
        {
            return oSection.ToString();
        }

        /// <summary>
        /// Resource key of the description of a Windows setting.
        /// </summary>
        public static string DescriptionValueOf(cEnums.eWindowsSettingSection oSection)
        {
            return oSection.ToString() + "_Desc";
        }

        /// <summary>
        /// Help page of a Windows setting, from the application settings (key: the member name).
        /// Empty for a setting without a page.
        /// </summary>
        public static string URLValueOf(cEnums.eWindowsSettingSection oSection)
        {
            return ConfigurationManager.AppSettings[oSection.ToString()] ?? string.Empty;
        }

        /// <summary>
        /// Resource key of the name of a threat level.
        /// </summary>
        public static string DBGeneralValueOf(cEnums.eThreatLevel oThreatLevel)
        {
            return "ThreatLevel_" + oThreatLevel.ToString();
        }

        /// <summary>
        /// Address of the update ini of a partner product, from the application settings (key: the
        /// member name), like the YaraParameter address.
        /// </summary>
        public static string DBGeneralValueOf(cEnums.ePBProducts oProduct)
        {
            return ConfigurationManager.AppSettings[oProduct.ToString()];
        }
    }
}
