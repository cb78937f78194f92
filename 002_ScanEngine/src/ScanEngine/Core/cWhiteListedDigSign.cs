using System.Collections.Generic;

namespace ScanEngine.Core
{
    /// <summary>
    /// Public keys of the publishers whose signed files are never reported. The scan looks a key
    /// up with BinarySearch, so the list is kept sorted.
    /// </summary>
    public class cWhiteListedDigSign
    {
        public static List<ulong> arrWhiteListedDigSign = new List<ulong>();
    }
}
