using System.Collections.Generic;
using ScanEngine.Utils;

namespace ScanEngine.Core
{
    /// <summary>
    /// The antivirus details that the log sender serialises to XML.
    /// </summary>
    public class cMbamDetails
    {
        public List<cAntiVirusDetails.cAntiVirusItem> AntiVirusProducts { get; set; }
    }
}
