using System;
using Microsoft.Win32;

namespace ScanEngine.Core
{
    /// <summary>
    /// Opens registry keys in a chosen registry view, so a 32-bit process can reach the native
    /// 64-bit keys instead of their WOW6432Node copies.
    /// </summary>
    public class RegistryOperation
    {
        public enum RegWow64Options
        {
            KEY_WOW64_64KEY = 0x0100
        }

        /// <summary>
        /// Opens sSubKey under pParentKey in the view the option names. The parent's own path is
        /// kept, so a sub key of an opened key is found as well as one of a hive. Returns null when
        /// the key does not exist.
        /// </summary>
        public static RegistryKey _openSubKey(RegistryKey pParentKey, string sSubKey, bool bWritable, RegWow64Options eOptions)
        {
            if (pParentKey == null)
                return null;

            RegistryView eView = eOptions == RegWow64Options.KEY_WOW64_64KEY ? RegistryView.Registry64 : RegistryView.Default;
            string sParentName = pParentKey.Name;
            int iSlash = sParentName.IndexOf('\\');
            string sHive = iSlash < 0 ? sParentName : sParentName.Substring(0, iSlash);
            string sPath = iSlash < 0 ? sSubKey : sParentName.Substring(iSlash + 1) + "\\" + sSubKey;

            using (RegistryKey oBaseKey = RegistryKey.OpenBaseKey(GetHive(sHive), eView))
            {
                return oBaseKey.OpenSubKey(sPath, bWritable);
            }
        }

        private static RegistryHive GetHive(string sHiveName)
        {
            switch (sHiveName.ToUpper())
            {
                case "HKEY_CLASSES_ROOT": return RegistryHive.ClassesRoot;
                case "HKEY_CURRENT_USER": return RegistryHive.CurrentUser;
                case "HKEY_USERS": return RegistryHive.Users;
                case "HKEY_CURRENT_CONFIG": return RegistryHive.CurrentConfig;
                default: return RegistryHive.LocalMachine;
            }
        }
    }
}
