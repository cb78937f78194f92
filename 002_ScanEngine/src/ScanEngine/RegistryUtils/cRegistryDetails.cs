using ScanEngine.Core;

namespace ScanEngine.RegistryUtils
{
    /// <summary>
    /// One Windows setting to check: the registry value and the repair that sets it back.
    /// </summary>
    public class cRegistryDetails
    {
        public cRegistryDetails()
        {
        }

        public cRegistryDetails(cEnums.eWindowsSettingSection oSection, string sRootKey, string sRegKey, string sRegValueName, string sRegDefaultValueData, cEnums.eActionType oAction, cEnums.eActionToPerform oActionToPerform, cEnums.eRestartType oRebootType)
        {
            this.Section = oSection;
            this.RootKey = sRootKey;
            this.RegKey = sRegKey;
            this.RegValueName = sRegValueName;
            this.RegDefaultValueData = sRegDefaultValueData;
            this.Action = oAction;
            this.ActionToPerform = oActionToPerform;
            this.RebootType = oRebootType;
        }

        public cEnums.eWindowsSettingSection Section { get; set; }

        /// <summary>
        /// Root key name as RegistryKey.ToString gives it, e.g. "HKEY_CURRENT_USER".
        /// </summary>
        public string RootKey { get; set; }

        public string RegKey { get; set; }

        public string RegValueName { get; set; }

        /// <summary>
        /// The data that the repair writes.
        /// </summary>
        public string RegDefaultValueData { get; set; }

        public cEnums.eActionType Action { get; set; }

        public cEnums.eActionToPerform ActionToPerform { get; set; }

        public cEnums.eRestartType RebootType { get; set; }

        /// <summary>
        /// The key is read in the 64-bit registry view on 64-bit Windows.
        /// </summary>
        public bool ScanIn64View { get; set; }

        /// <summary>
        /// Service that the setting belongs to, if any.
        /// </summary>
        public string ServiceName { get; set; }
    }
}
