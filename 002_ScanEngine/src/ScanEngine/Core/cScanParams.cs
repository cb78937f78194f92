/*
 * Holds the settings for one scan: its scan type, an on/off switch for five scan areas, and a list
 * of custom items. A new instance starts as a deep scan with every area on.
 */
using System.Collections.Generic;
using System.Timers;
using ThreadState = System.Threading.ThreadState;
using System.Threading;

namespace ScanEngine.Core
{
    public class cScanParams
    {
        private cEnums.eScanType _scanType;
        public cEnums.eScanType ScanType { get { return _scanType; } set { _scanType = value; } }
        private bool _scanFileSystem;
        public bool ScanFileSystem { get { return _scanFileSystem; } set { _scanFileSystem = value; } }
        private bool _scanCookies;
        public bool ScanCookies { get { return _scanCookies; } set { _scanCookies = value; } }
        private bool _scanRegistry;
        public bool ScanRegistry { get { return _scanRegistry; } set { _scanRegistry = value; } }
        private bool _scanMemory;
        public bool ScanMemory { get { return _scanMemory; } set { _scanMemory = value; } }
        private bool _scanWindowsSettings;
        public bool ScanWindowsSettings { get { return _scanWindowsSettings; } set { _scanWindowsSettings = value; } }
        /// <summary>
        /// Each entry pairs a string with an int. The setter swaps the whole list, so anyone
        /// holding the old list stops seeing this object's items.
        /// </summary>
        private List<KeyValuePair<string, int>> _customScanItems;
        public List<KeyValuePair<string, int>> CustomScanItems { get { return _customScanItems; } set { _customScanItems = value; } }
    


        public cScanParams()
        {
            ScanType = cEnums.eScanType.DeepScan;
            // Chained assignment gives each of the five switches true.
            ScanFileSystem =  ScanCookies = ScanRegistry = ScanMemory = ScanWindowsSettings = true;
            // The list starts empty rather than null, so callers can add to it or enumerate it
            // right away.
            CustomScanItems = new List<KeyValuePair<string, int>>();
        }
    }
}
