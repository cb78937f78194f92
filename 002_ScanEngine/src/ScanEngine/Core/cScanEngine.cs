/*
 * Holds the state of one scan engine: signature collections split by key type, per-key lookups of
 * found items, a final result map, running counters, option and status flags, path lists, and the
 * events that report scan, update, quarantine, delete and ignore-list progress. The members only
 * store data. Lists and dictionaries start empty, while flags, strings, arrays and helper objects
 * start at their defaults, so the first writer decides what they hold. Properties pass values
 * straight to their backing fields with no checks. The two dictionary properties hand out the live
 * dictionary rather than a copy, so edits made through them are seen by the engine.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;

using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Data;
using ScanEngine.Utils;

using DuD9vN78xDoUTlkMQoy;
using LZ4cohVPsvVBQ64e1JV;

namespace ScanEngine.Core
{
    [global::System.Security.Permissions.PermissionSetAttribute(global::System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
    [global::System.Security.Permissions.FileIOPermissionAttribute(global::System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
    [global::System.Security.Permissions.RegistryPermissionAttribute(global::System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
    public partial class cScanEngine
    {
        /// <summary>
        /// Helper objects start as null and are not created in this declaration, so using one
        /// before it is assigned throws NullReferenceException.
        /// </summary>
        private cLoadDatabase objLoadDB;
        private CUtils objCoreUtils;
        private cFileCacheManager objFileCacheManager;
        private cXceedZip objXceedZip;
        private cUnrarWrapper objUnrarWrapper;
        private cSerializer objSerializer;
        private HxreVi7po2RCv5aoxIf objSpywareUtilities;
        private cQuarantineSpyware objSpywareQuarantine;
        private cSQliteFunction objSqliteConnection;
        private YvHD3mVQcAfSor664aw objRegAutoRun;
        /// <summary>
        /// Signature collections with ulong keys. They are typed as ICollection but backed by List,
        /// so duplicates are kept and Contains scans linearly: with 10,000 entries, one lookup may
        /// compare all 10,000.
        /// </summary>
        private ICollection<cMalwareInfo<ulong>> hashFilePaths = new List<cMalwareInfo<ulong>>();
        private ICollection<cMalwareInfo<ulong>> hashMd5 = new List<cMalwareInfo<ulong>>();
        private ICollection<cMalwareInfo<ulong>> hashFileSignature = new List<cMalwareInfo<ulong>>();
        private ICollection<cMalwareInfo<ulong>> hashFolders = new List<cMalwareInfo<ulong>>();

        /// <summary>
        /// String-keyed counterparts with the same List behaviour. Duplicates are allowed, and
        /// matching relies on the element type's Equals.
        /// </summary>
        private ICollection<cMalwareInfo<string>> hashCookies = new List<cMalwareInfo<string>>();
        private ICollection<cMalwareInfo<string>> hashRegistry = new List<cMalwareInfo<string>>();
        private ICollection<cMalwareInfo<string>> hashFilePathFix = new List<cMalwareInfo<string>>();

        /// <summary>
        /// Flat result lists that keep insertion order and accept repeated items.
        /// </summary>
        private List<cFoundItems> FoundItemsList = new List<cFoundItems>();
        private List<cSpywareDetails> alSpywareItems = new List<cSpywareDetails>();

        /// <summary>
        /// Plain ulong lists. Nothing prevents the same value being added twice, so the count can
        /// exceed the number of distinct values.
        /// </summary>
        private List<ulong> alCrcD_ListMatch = new List<ulong>();
        private List<ulong> alCrcList_ListMatch = new List<ulong>();
        private List<string> alSlackFoundPath = new List<string>();

        /// <summary>
        /// Public field with the default string comparer, which is ordinal and case-sensitive.
        /// "C:\a.exe" and "c:\A.exe" therefore become two separate entries.
        /// </summary>
        public Dictionary<string, cScanEngine.cSkippedFilePath> oFoundItemsByName = new Dictionary<string, cScanEngine.cSkippedFilePath>();
        /// <summary>
        /// Each key maps to a list, so several found items can share one key. Dictionary.Add throws
        /// on an existing key, so recording a second match must append to the list already stored
        /// under that key.
        /// </summary>
        private Dictionary<ulong, List<cFoundItems>> dicMd5_FoundItems = new Dictionary<ulong, List<cFoundItems>>();
        private Dictionary<ulong, List<cFoundItems>> dicFilePaths_FoundItems = new Dictionary<ulong, List<cFoundItems>>();
        private Dictionary<ulong, List<cFoundItems>> dicFileSignature_FoundItems = new Dictionary<ulong, List<cFoundItems>>();
        private Dictionary<ulong, List<cFoundItems>> dicFolders_FoundItems = new Dictionary<ulong, List<cFoundItems>>();
        private Dictionary<string, List<cFoundItems>> dicCookies_FoundItems = new Dictionary<string, List<cFoundItems>>();
        private Dictionary<string, List<cFoundItems>> dicRegistry_FoundItems = new Dictionary<string, List<cFoundItems>>();
        private Dictionary<string, List<cFoundItems>> dicFilePathFix_FoundItems = new Dictionary<string, List<cFoundItems>>();
        /// <summary>
        /// Final result map, exposed through DFinalResultList.
        /// </summary>
        private Dictionary<string, List<cFoundItems>> ItemsFound = new Dictionary<string, List<cFoundItems>>();

        /// <summary>
        /// The getter returns the same instance the engine uses. The setter swaps in whatever is
        /// given, including null, and after a null assignment later lookups through the field would
        /// throw.
        /// </summary>
        public Dictionary<string, List<cFoundItems>> DCookiesFoundItems
        {
            get { return dicCookies_FoundItems; }
            set { dicCookies_FoundItems = value; }
        }

        /// <summary>
        /// Replacing this dictionary drops every result held in the old instance, because only the
        /// reference is kept.
        /// </summary>
        public Dictionary<string, List<cFoundItems>> DFinalResultList
        {
            get { return ItemsFound; }
            set { ItemsFound = value; }
        }

        /// <summary>
        /// Counters are plain int fields starting at 0. In the default unchecked context, adding 1
        /// to 2147483647 wraps to -2147483648.
        /// </summary>
        private int _iCount;
        public int TotalCategoriesScanned
        {
            get { return _iCount; }
            set { _iCount = value; }
        }


        private int _iCountItem;
        public int TotalItemsFound
        {
            get { return _iCountItem; }
            set { _iCountItem = value; }
        }

        private int _iFileCount;
        public int FileScanCount
        {
            get { return _iFileCount; }
            set { _iFileCount = value; }
        }

        private int _iRegistryCount;
        public int RegistryScanCount
        {
            get { return _iRegistryCount; }
            set { _iRegistryCount = value; }
        }

        private int _iFileInfectionCount;
        public int FileInfectionCount
        {
            get { return _iFileInfectionCount; }
            set { _iFileInfectionCount = value; }
        }

        private int _iMemoryInfectionCount;
        public int MemoryInfectionCount
        {
            get { return _iMemoryInfectionCount; }
            set { _iMemoryInfectionCount = value; }
        }


        private int _iRegistryInfectionCount;
        public int RegistryInfectionCount
        {
            get { return _iRegistryInfectionCount; }
            set { _iRegistryInfectionCount = value; }
        }

        private int _iCookiesInfectionCount;
        public int CookiesInfectionCount
        {
            get { return _iCookiesInfectionCount; }
            set { _iCookiesInfectionCount = value; }
        }

        private int _iWindowsSettingInfectionCount;
        public int WindowsSettingInfectionCount
        {
            get { return _iWindowsSettingInfectionCount; }
            set { _iWindowsSettingInfectionCount = value; }
        }

        private string sInfo;

        /// <summary>
        /// Field-like events are null until a handler subscribes, so raising one without a null
        /// check throws NullReferenceException.
        /// </summary>
        public event cScanEngine.delScanResultProgress oShowScanResultProgressEvent;
        public event cScanEngine.delScanInitializeResultLoad oInitializeScanResultEvent;
        public event cScanEngine.delScanResultLoadComplete oScanResultLoadCompleteEvent;

        public event cScanEngine.delScanInitialized oShowScanInitializedEvent;
        public event cScanEngine.delScanFinished oShowScanFinishedEvent;
        /// <summary>
        /// One progress-argument instance is created with the engine and kept for its lifetime; the
        /// update progress object below follows the same pattern.
        /// </summary>
        private cProgressArgs objScanProgressArgs = new cProgressArgs();
        /// <summary>
        /// Custom accessors store subscriptions in m_delScaningProgress rather than in the event's
        /// own storage, so raising this event must invoke that delegate field.
        /// </summary>
        public event cScanEngine.delScaningProgress oShowScanProgressEvent { add { m_delScaningProgress += value; } remove { m_delScaningProgress -= value; } }

        public event cScanEngine.delShowQuarantineList oShowQuarantineListEvent;
        private cProgressArgs objUpProgressArgs = new cProgressArgs();
        public event cScanEngine.delUpdateProgress oShowUpdateProgress;
        public event cScanEngine.delShowQuarantineProgress oShowQuarantineProgressEvent;
        public event cScanEngine.delShowQuarantineProgressFinished oShowQuarantineProgressFinishedEvent;
        public event cScanEngine.delAskForConfirmation oAskForConfirmationEvent;
        public event cScanEngine.delShowQuarantineRestoreInit oShowQuarantineRestoreInitEvent;
        public event cScanEngine.delShowQuarantineRestoreProgress oShowQuarantineRestoreProgressEvent;
        public event cScanEngine.delShowQuarantineRestoreFinished oShowQuarantineRestoreFinishedEvent;

        public event cScanEngine.delShowQuarantineDeleteInit oShowQuarantineDeleteInitEvent;
        public event cScanEngine.delShowQuarantineDeleteProgress oShowQuarantineDeleteProgressEvent;
        public event cScanEngine.delShowQuarantineDeleteFinished oShowQuarantineDeleteFinishedEvent;

        public event cScanEngine.delShowDeleteProgress oShowDeleteProgressEvent;
        public event cScanEngine.delShowDeleteProgressFinished oShowDeleteProgressFinishedEvent;
        public event cScanEngine.delDeleteAskForConfirmation oDeleteAskForConfirmationEvent;
        public event cScanEngine.delAskForCompressedDelConfirmation oAskForCompressedDelConfirmation;
        public event cScanEngine.delCookieInfectionFound oShowCookieInfectionFoundEvent;
        public event cScanEngine.delFileInfectionFound oShowFileInfectionFoundEvent;
        public event cScanEngine.delRegistryInfectionFound oShowRegistryInfectionFoundEvent;
        public event cScanEngine.delMemoryInfectionFound oShowMemoryInfectionFoundEvent;
        public event cScanEngine.delWinSettingInfectionFound oShowWinSettingInfectionFoundEvent;

        public event cScanEngine.delAddtoIgnoreList_Updating oShowAddtoIgnoreList_UpdatingEvent;
        public event cScanEngine.delRemoveFromIgnoreList_Updating oShowRemoveFromIgnoreList_UpdatingEvent;
        public event cScanEngine.delShowFileIgnoreList oShowFileIgnoreListEvent;
        public event cScanEngine.delShowDirectoryIgnoreList oShowDirectoryIgnoreListEvent;
        public event cScanEngine.delFixFilePathInfectionFound oShowFixFilePathInfectionFoundEvent;

        /// <summary>
        /// Public and unset until assigned, so it holds the enum value 0, whichever member that is.
        /// </summary>
        public cEnums.eScanType m_ScanType;
        /// <summary>
        /// Option flags read false until something sets them.
        /// </summary>
        private bool bOption1;
        private bool bOption2;
        private bool bOption3;
        private bool bOption4;
        private bool bOption5;
        private bool bOption6;
        private bool bOption7;

        /// <summary>
        /// Reads null until assigned, so any string operation on it before assignment throws.
        /// </summary>
        private string sOption1;

        private bool bOption8;
        private bool bOption9;
        private string sOption2;
        private bool bOption10;
        private bool bOption11;
        private bool bOption12;
        private bool bOption13;
        private bool bOption14;
        private bool bOption15;
        private bool bOption16;
        private bool bOption17;
        private bool bOption18;
        private bool bOption19;
        private bool bOption20;
        private bool bOption21;
        private bool bOption22;
        private bool bOption23;

        /// <summary>
        /// Value strings are null until assigned, which calls for the same null care as the option
        /// strings.
        /// </summary>
        private string sValue1;
        private string sValue2;
        private string sValue3;
        private string sValue4;
        private string sValue5;
        private string sValue6;
        private string sValue7;
        private string sValue8;

        /// <summary>
        /// State flags start false.
        /// </summary>
        private bool bState1;
        private bool bState2;
        private bool bState3;

        private string sState;
        private bool bState4;

        /// <summary>
        /// Holds the enum value 0 until an action is assigned.
        /// </summary>
        private cEnums.eCurrentAction eCurrentAction;
        /// <summary>
        /// Arrays start null, unlike the lists around them, so code must assign them before reading
        /// Length or indexing.
        /// </summary>
        private string[] ListCustomDrives;
        /// <summary>
        /// Path and item lists start empty and grow with Add, without removing duplicates.
        /// </summary>
        private List<string> alDeleteItems = new List<string>();
        private List<string> alDeleteCompressedItems = new List<string>();
        private List<string> alItemList = new List<string>();

        private string[] arrItems2;
        private string[] arrItems3;
        private List<string> alPathList = new List<string>();
        private List<string> alSelectedFilePath = new List<string>();
        private List<string> alOtherPathList = new List<string>();
        private bool bState5;
        /// <summary>
        /// Typed as object, so any value can be stored, and readers must cast back to the concrete
        /// type; a wrong cast throws InvalidCastException.
        /// </summary>
        private object objYaraContext;
        private object objYaraRules;
    }
}
