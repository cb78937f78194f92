using System;
using System.Threading;
using Microsoft.Win32;
using ScanEngine.Core;
using ScanEngine.RegistryUtils;

namespace LZ4cohVPsvVBQ64e1JV
{
    /// <summary>
    /// Checks the Windows settings of cRegistrySections against their safe values. Every setting
    /// found changed is added to cRegistrySections.lstErrorRegDetails and reported to the
    /// registered handler.
    /// </summary>
    public class YvHD3mVQcAfSor664aw
    {
        private bool m_bAbort;
        private bool m_bPause;
        private cScanEngine.delWinSettingInfectionFound m_delSettingFound;

        /// <summary>
        /// Asks the running check to stop, or clears that request.
        /// </summary>
        public void SetAbort(bool bAbort)
        {
            m_bAbort = bAbort;
        }

        /// <summary>
        /// Pauses or resumes the running check.
        /// </summary>
        public void SetPause(bool bPause)
        {
            m_bPause = bPause;
        }

        /// <summary>
        /// Sets the handler told of each changed setting, with the number found so far.
        /// </summary>
        public void SetSettingFoundHandler(cScanEngine.delWinSettingInfectionFound delSettingFound)
        {
            m_delSettingFound = delSettingFound;
        }

        /// <summary>
        /// Checks every setting of cRegistrySections.lstRegDetails. A value to change is wrong when
        /// it holds other data than the safe one (a setting whose safe data is empty is wrong when
        /// it is set to anything but 0), a value to add is wrong when it is missing and a value to
        /// delete is wrong when it is there.
        /// </summary>
        public void ScanRegistry()
        {
            cRegistrySections.lstErrorRegDetails.Clear();
            foreach (cRegistryDetails oDetails in cRegistrySections.lstRegDetails.ToArray())
            {
                while (m_bPause)
                    Thread.Sleep(200);
                if (m_bAbort)
                    return;
                try
                {
                    if (!IsSettingChanged(oDetails) || cRegistrySections.lstErrorRegDetails.Exists(x => x.RootKey == oDetails.RootKey && x.RegKey == oDetails.RegKey && x.RegValueName == oDetails.RegValueName))
                        continue;
                    cRegistryDetails oFound = oDetails;
                    cRegistrySections.lstErrorRegDetails.Add(oFound);
                    if (m_delSettingFound != null)
                        m_delSettingFound(cRegistrySections.lstErrorRegDetails.Count, ref oFound);
                }
                catch (Exception)
                {
                    // A key that cannot be read is not reported.
                }
            }
        }

        private static bool IsSettingChanged(cRegistryDetails oDetails)
        {
            RegistryHive? eHive = HiveOf(oDetails.RootKey);
            if (eHive == null)
                return false;
            RegistryView eView = oDetails.ScanIn64View && Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Default;
            using (RegistryKey oBase = RegistryKey.OpenBaseKey(eHive.Value, eView))
            using (RegistryKey oKey = oBase.OpenSubKey(oDetails.RegKey))
            {
                object oValue = oKey == null ? null : oKey.GetValue(oDetails.RegValueName);
                switch (oDetails.ActionToPerform)
                {
                    case cEnums.eActionToPerform.AddValue:
                        return oValue == null;
                    case cEnums.eActionToPerform.DeleteValue:
                        return oValue != null;
                    default:
                        if (oValue == null)
                            return false;
                        string sData = Convert.ToString(oValue);
                        if (string.IsNullOrEmpty(oDetails.RegDefaultValueData))
                            return sData.Length > 0 && sData != "0";
                        return !string.Equals(sData, oDetails.RegDefaultValueData, StringComparison.OrdinalIgnoreCase);
                }
            }
        }

        /// <summary>
        /// The hive a root key name stands for, in its long or short form; null when unknown.
        /// </summary>
        private static RegistryHive? HiveOf(string sRootKey)
        {
            switch ((sRootKey ?? string.Empty).ToUpper())
            {
                case "HKEY_CURRENT_USER": case "HKCU": return RegistryHive.CurrentUser;
                case "HKEY_LOCAL_MACHINE": case "HKLM": return RegistryHive.LocalMachine;
                case "HKEY_USERS": case "HKU": return RegistryHive.Users;
                case "HKEY_CLASSES_ROOT": case "HKCR": return RegistryHive.ClassesRoot;
                default: return null;
            }
        }
    }
}
