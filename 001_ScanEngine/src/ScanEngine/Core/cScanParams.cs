/*
 * Holds the settings for one scan: a scan type, five on/off switches for areas to scan, and a list
 * of custom items as string-int pairs. The constructor picks DeepScan, turns every switch on and
 * starts an empty custom list. A fresh instance therefore asks for everything unless a caller
 * turns parts off. The properties are plain getters and setters with no checks.
 */
namespace ScanEngine.Core
{
    public class cScanParams
    {
        private cEnums.eScanType scanType;
        private bool scanFileSystem;
        private bool scanCookies;
        private bool scanRegistry;
        private bool scanMemory;
        private bool scanWindowsSettings;
        /// <summary>
        /// Custom items as string-int pairs; duplicates and any order are kept as given, since
        /// nothing here filters them.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>> customScanItems;
        public cEnums.eScanType ScanType
        {
            get
            {
                return scanType;
            }

            set
            {
                scanType = value;
            }
        }

        public bool ScanFileSystem
        {
            get
            {
                return scanFileSystem;
            }

            set
            {
                scanFileSystem = value;
            }
        }

        public bool ScanCookies
        {
            get
            {
                return scanCookies;
            }

            set
            {
                scanCookies = value;
            }
        }

        public bool ScanRegistry
        {
            get
            {
                return scanRegistry;
            }

            set
            {
                scanRegistry = value;
            }
        }

        public bool ScanMemory
        {
            get
            {
                return scanMemory;
            }

            set
            {
                scanMemory = value;
            }
        }

        public bool ScanWindowsSettings
        {
            get
            {
                return scanWindowsSettings;
            }

            set
            {
                scanWindowsSettings = value;
            }
        }

        /// <summary>
        /// The getter hands out the stored list itself, so a caller that adds to it changes this
        /// object. The setter accepts any value, null included, and replaces the list.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>> CustomScanItems
        {
            get
            {
                return customScanItems;
            }

            set
            {
                customScanItems = value;
            }
        }

        /// <summary>
        /// Defaults ask for the widest scan: DeepScan with all five areas enabled.
        /// </summary>
        public cScanParams()
        {
            ScanType = cEnums.eScanType.DeepScan;
            ScanWindowsSettings = true;
            ScanMemory = true;
            ScanRegistry = true;
            ScanCookies = true;
            ScanFileSystem = true;
            // Starts empty rather than null, so callers can add items at once unless the setter
            // has since replaced the list.
            CustomScanItems = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>>();
        } 
    }
}
