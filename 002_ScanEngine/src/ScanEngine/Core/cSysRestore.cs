using System;
using System.Management;

namespace ScanEngine.Core
{
    /// <summary>
    /// Creates a Windows system restore point before a clean, through the SystemRestore WMI class.
    /// Where WMI is missing the calls throw, and the caller handles that.
    /// </summary>
    public class cSysRestore
    {
        /// <summary>
        /// Restore point types of SystemRestore.CreateRestorePoint.
        /// </summary>
        public enum RestoreType
        {
            ApplicationInstall = 0
        }

        /// <summary>
        /// Event type that opens a system change.
        /// </summary>
        private const int BEGIN_SYSTEM_CHANGE = 100;

        private const string WMI_SCOPE = @"\\.\root\default";

        /// <summary>
        /// True when the settings ask for a restore point before cleaning.
        /// </summary>
        public static bool NeedSystemRestorePoint()
        {
            return cGlobal.bCreateRestorePoint;
        }

        /// <summary>
        /// True when the system offers the SystemRestore class.
        /// </summary>
        public static bool SysRestoreAvailable()
        {
            using (ManagementClass oRestore = new ManagementClass(new ManagementScope(WMI_SCOPE), new ManagementPath("SystemRestore"), null))
            {
                oRestore.Get();
                return true;
            }
        }

        /// <summary>
        /// Creates a restore point with the given description and returns the sequence number of
        /// the newest restore point, 0 when none is listed.
        /// </summary>
        public static void StartRestore(string sDescription, RestoreType eType, out long lSeqNum)
        {
            lSeqNum = 0;
            ManagementScope oScope = new ManagementScope(WMI_SCOPE);
            using (ManagementClass oRestore = new ManagementClass(oScope, new ManagementPath("SystemRestore"), null))
            {
                ManagementBaseObject oParams = oRestore.GetMethodParameters("CreateRestorePoint");
                oParams["Description"] = sDescription;
                oParams["RestorePointType"] = (int)eType;
                oParams["EventType"] = BEGIN_SYSTEM_CHANGE;
                oRestore.InvokeMethod("CreateRestorePoint", oParams, null);
            }
            using (ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oScope, new ObjectQuery("SELECT SequenceNumber FROM SystemRestore")))
            {
                foreach (ManagementObject oPoint in oSearcher.Get())
                    lSeqNum = Math.Max(lSeqNum, Convert.ToInt64(oPoint["SequenceNumber"]));
            }
        }
    }
}
