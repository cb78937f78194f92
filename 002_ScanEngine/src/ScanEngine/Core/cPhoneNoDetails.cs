using System.Collections.Generic;

namespace ScanEngine.Core
{
    /// <summary>
    /// Support phone numbers sent with the update ini.
    /// </summary>
    public class cPhoneNoDetails
    {
        public string DefaultPhoneNo { get; set; }

        public Dictionary<string, string> PhoneListForUpdate { get; set; }
    }
}
