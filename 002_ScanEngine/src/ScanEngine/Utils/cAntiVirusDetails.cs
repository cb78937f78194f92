using System;
using System.Collections.Generic;
using System.Management;
using ScanEngine.Core;

namespace ScanEngine.Utils
{
    /// <summary>
    /// Reads the antivirus products that Windows Security Center knows of.
    /// </summary>
    public class cAntiVirusDetails
    {
        public enum eUpdateState
        {
            UpToDate = 0,
            OutOfDate = 1
        }

        public class cAntiVirusItem
        {
            public string AntiVirusName { get; set; }

            public eUpdateState UpdateState { get; set; }
        }

        /// <summary>
        /// The products registered with Security Center. The signature state is bits 4 to 7 of the
        /// product state: 0 means up to date.
        /// </summary>
        public List<cAntiVirusItem> GetWMIAntiVirus()
        {
            List<cAntiVirusItem> lstItems = new List<cAntiVirusItem>();
            using (ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(@"root\SecurityCenter2", "SELECT displayName, productState FROM AntiVirusProduct"))
            {
                foreach (ManagementObject oProduct in oSearcher.Get())
                {
                    uint nState = Convert.ToUInt32(oProduct["productState"]);
                    lstItems.Add(new cAntiVirusItem
                    {
                        AntiVirusName = Convert.ToString(oProduct["displayName"]),
                        UpdateState = (nState & 0xF0) == 0 ? eUpdateState.UpToDate : eUpdateState.OutOfDate
                    });
                }
            }
            return lstItems;
        }

        /// <summary>
        /// The antivirus details sent with the automatic logs, or null when they cannot be read.
        /// </summary>
        public cMbamDetails getMBMDetails()
        {
            try
            {
                return new cMbamDetails { AntiVirusProducts = GetWMIAntiVirus() };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
