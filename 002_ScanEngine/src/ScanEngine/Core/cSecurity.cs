using System;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32;

namespace ScanEngine.Core
{
    /// <summary>
    /// Takes ownership of registry keys and grants access on them, so a key that the current user
    /// may not change can still be removed.
    /// </summary>
    public class cSecurity
    {
        public enum ROOT_KEY
        {
            HKEY_CURRENT_USER,
            HKEY_LOCAL_MACHINE
        }

        public enum EXTENDED_NAME_FORMAT
        {
            NameSamCompatible = 2
        }

        public enum SE_OBJECT_TYPE
        {
            SE_REGISTRY_KEY = 4
        }

        public enum eRegistryAccess
        {
            Registry_Full_Control = RegistryRights.FullControl
        }

        public enum eAccessType
        {
            Access_Allowed = AccessControlType.Allow
        }

        public enum eInheritenceFlags
        {
            Container_Inherit = InheritanceFlags.ContainerInherit
        }

        [DllImport("secur32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetUserNameEx(int nameFormat, StringBuilder userName, ref uint userNameSize);

        /// <summary>
        /// The current user's name in the given format, or null when the system cannot give it.
        /// </summary>
        public string UserName(EXTENDED_NAME_FORMAT eFormat)
        {
            try
            {
                uint nSize = 256;
                StringBuilder sbName = new StringBuilder((int)nSize);
                if (GetUserNameEx((int)eFormat, sbName, ref nSize))
                    return sbName.ToString();
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The current user's name as domain\user.
        /// </summary>
        public string UserName()
        {
            return Environment.UserDomainName + "\\" + Environment.UserName;
        }

        /// <summary>
        /// Makes the current user the owner of the object. sObjectName is the root key name, a
        /// backslash and the sub key path.
        /// </summary>
        public void ChangeObjectOwnership(string sObjectName, SE_OBJECT_TYPE eObjectType)
        {
            int iSlash = sObjectName.IndexOf('\\');
            ROOT_KEY eRootKey = (ROOT_KEY)Enum.Parse(typeof(ROOT_KEY), iSlash < 0 ? sObjectName : sObjectName.Substring(0, iSlash));
            using (RegistryKey oKey = GetRootKey(eRootKey).OpenSubKey(sObjectName.Substring(iSlash + 1), RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.TakeOwnership))
            {
                if (oKey == null)
                    return;
                RegistrySecurity oSecurity = oKey.GetAccessControl(AccessControlSections.Owner);
                oSecurity.SetOwner(WindowsIdentity.GetCurrent().User);
                oKey.SetAccessControl(oSecurity);
            }
        }

        /// <summary>
        /// Adds an access rule for the user on the key.
        /// </summary>
        public void ChangeKeyPermissions(ROOT_KEY eRootKey, string sSubKeyPath, string sUserName, eRegistryAccess eAccess, eAccessType eType, eInheritenceFlags eInheritence)
        {
            using (RegistryKey oKey = GetRootKey(eRootKey).OpenSubKey(sSubKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ChangePermissions | RegistryRights.ReadKey))
            {
                if (oKey == null)
                    return;
                RegistrySecurity oSecurity = oKey.GetAccessControl(AccessControlSections.Access);
                oSecurity.AddAccessRule(new RegistryAccessRule(sUserName, (RegistryRights)eAccess, (InheritanceFlags)eInheritence, PropagationFlags.None, (AccessControlType)eType));
                oKey.SetAccessControl(oSecurity);
            }
        }

        private static RegistryKey GetRootKey(ROOT_KEY eRootKey)
        {
            return eRootKey == ROOT_KEY.HKEY_CURRENT_USER ? Registry.CurrentUser : Registry.LocalMachine;
        }
    }
}
