/*
 * Exposes the scan engine's settings and notification hooks as properties and events of the
 * partial class cScanEngine. Each member is backed by a field or by a helper object held elsewhere
 * in the class. Callers subscribe to the events to be told of found items, file-path fixes and
 * ignore-list changes. They set scan options, paths and flags through the properties. Most members
 * store the value exactly as given, with no checks, so null lists or strings are accepted. The
 * abort and pause setters also push the new value into the registry, archive and quarantine
 * helpers.
 */
using DuD9vN78xDoUTlkMQoy;
using LZ4cohVPsvVBQ64e1JV;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using ScanDll;
using ScanEngine.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Zip;
using libyaraNET;
using System.Management;
using System.Net.NetworkInformation;

namespace ScanEngine.Core
{
    public partial class cScanEngine
    {
        #region Delegates 
        #endregion

        #region Events

        /// <summary>
        /// Each event uses explicit add and remove accessors that combine handlers into a private
        /// delegate field with += and -=. Adding the same handler twice means it is called twice.
        /// Removing a handler that was never added leaves the field unchanged.
        /// </summary>
        public event delAskForCompressedDelConfirmation oAskForCompressedDelConfirmationEvent
        {
            add { m_delAskForCompressedDelConfirmation += value; }
            remove { m_delAskForCompressedDelConfirmation -= value; }
        }
        /// <summary>
        /// Although the name ends in EventArgs, this is an event. Subscriptions go to
        /// m_delCookieInfectionFound.
        /// </summary>
        public event delCookieInfectionFound oCookieFoundEventArgs
        {
            add { m_delCookieInfectionFound += value; }
            remove { m_delCookieInfectionFound -= value; }
        }
        public event delFileInfectionFound oFileFoundEventArgs
        {
            add { m_delFileInfectionFound += value; }
            remove { m_delFileInfectionFound -= value; }
        }
        public event delRegistryInfectionFound oRegistryFoundEventArgs
        {
            add { m_delRegistryInfectionFound += value; }
            remove { m_delRegistryInfectionFound -= value; }
        }
        public event delMemoryInfectionFound oMemoryFoundEventArgs
        {
            add { m_delMemoryInfectionFound += value; }
            remove { m_delMemoryInfectionFound -= value; }
        }
        public event delWinSettingInfectionFound oWinSettingsFoundEventArgs
        {
            add { m_delWinSettingInfectionFound += value; }
            remove { m_delWinSettingInfectionFound -= value; }
        }
        #region Events 
        /// <summary>
        /// These two events track ignore-list updates and keep separate delegate fields, so a
        /// handler for additions does not hear removals.
        /// </summary>
        public event delAddtoIgnoreList_Updating oAddtoIgnoreList_UpdatingEvent
        {
            add { m_delAddtoIgnoreList_Updating += value; }
            remove { m_delAddtoIgnoreList_Updating -= value; }
        }
        public event delRemoveFromIgnoreList_Updating oRemoveFromIgnoreList_UpdatingEvent
        {
            add { m_delRemoveFromIgnoreList_Updating += value; }
            remove { m_delRemoveFromIgnoreList_Updating -= value; }
        }
        /// <summary>
        /// The backing delegate field here is m_delFixFilePath, not a field named after the
        /// delegate type as with the other events.
        /// </summary>
        public event delFixFilePathInfectionFound oFixFilePathFoundEventArgs
        {
            add { m_delFixFilePath += value; }
            remove { m_delFixFilePath -= value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// The getter returns the stored list reference itself, so a caller that adds to or clears
        /// the returned list changes the engine's own list. Setting null stores null.
        /// </summary>
        public List<string> IgnoreFileListfromDB
        {
            get { return m_IgnoreFileListfromDB; }
            set { m_IgnoreFileListfromDB = value; }
        }
        public List<string> IgnoreDirectoryListfromDB
        {
            get { return m_IgnoreDirectoryListfromDB; }
            set { m_IgnoreDirectoryListfromDB = value; }
        }

        /// <summary>
        /// The list reference is shared in the same way as the ignore lists. The setter replaces
        /// the reference rather than copying the items.
        /// </summary>
        public List<string> QuickScanDirectoryList
        {
            get { return m_QuickScanDirectoryList; }
            set { m_QuickScanDirectoryList = value; }
        }

        #region Variables

        /// <summary>
        /// Backed by the ListCustomDrives array, whose name differs from the property. The array
        /// reference is shared with the caller, so changing an element after setting it changes
        /// what the engine holds.
        /// </summary>
        public string[] CustomFilePathList
        {
            get { return ListCustomDrives; }
            set { ListCustomDrives = value; }
        }

        /// <summary>
        /// Stored without validation. Any cEnums.eScanType value, including one cast from an
        /// undefined integer, is kept.
        /// </summary>
        public cEnums.eScanType ScanType
        {
            get { return m_ScanType; }
            set { m_ScanType = value; }
        }
        /// <summary>
        /// Each Allow* flag is an independent field. Setting one has no side effect here and does
        /// not change the others.
        /// </summary>
        public bool AllowScanFileSystem
        {
            get { return m_AllowScanFileSystem; }
            set { m_AllowScanFileSystem = value; }
        }
        public bool AllowScanRegistry
        {
            get { return m_AllowScanRegistry; }
            set { m_AllowScanRegistry = value; }
        }
        public bool AllowScanMemory
        {
            get { return m_AllowScanMemory; }
            set { m_AllowScanMemory = value; }
        }
        public bool AllowScanCookies
        {
            get { return m_AllowScanCookies; }
            set { m_AllowScanCookies = value; }
        }
        public bool AllowScanWindowsSettings
        {
            get { return m_AllowScanWindowsSettings; }
            set { m_AllowScanWindowsSettings = value; }
        }
        public bool AllowScanFileFix
        {
            get { return m_AllowScanFileFix; }
            set { m_AllowScanFileFix = value; }
        }
        /// <summary>
        /// AllowQuarantine and AllowDelete are separate fields, so both can be true or both false
        /// at once. Nothing here makes them exclusive.
        /// </summary>
        public bool AllowQuarantine
        {
            get { return m_AllowQuarantine; }
            set { m_AllowQuarantine = value; }
        }
        public bool AllowDelete
        {
            get { return m_AllowDelete; }
            set { m_AllowDelete = value; }
        }
        /// <summary>
        /// The plain, XML, JSON and ALL logging flags are independent. Turning one on does not turn
        /// the others off.
        /// </summary>
        public bool AllowStoreLogInFile
        {
            get { return m_AllowStoreLogInFile; }
            set { m_AllowStoreLogInFile = value; }
        }
        public bool AllowStoreLogInFileXML
        {
            get { return m_AllowStoreLogInFileXML; }
            set { m_AllowStoreLogInFileXML = value; }
        }
        public bool AllowStoreALLInLogInFile
        {
            get { return m_AllowStoreALLInLogInFile; }
            set { m_AllowStoreALLInLogInFile = value; }
        }
        public bool AllowStoreLogInFileJSON
        {
            get { return m_AllowStoreLogInFileJSON; }
            set { m_AllowStoreLogInFileJSON = value; }
        }
        /// <summary>
        /// The same value goes first to objRegAutoRun and then, in one chained assignment, to the
        /// Abort flags of objXceedZip and objUnrarWrapper and to the backing field, so those components
        /// always agree after a set. The getter reads only the backing field, so an Abort changed
        /// directly on either component is not reported here.
        /// </summary>
        public bool AbortScan
        {
            get { return m_AbortScan; }
            set
            {
                // SetAbort runs before the chained assignment. If it throws, neither the archive
                // helpers nor m_AbortScan are updated.
                objRegAutoRun.SetAbort(value);
                // Assignment is right-associative, so m_AbortScan is written first, then
                // objUnrarWrapper.Abort, then objXceedZip.Abort.
                objXceedZip.Abort = objUnrarWrapper.Abort = m_AbortScan = value;
            }
        }
        /// <summary>
        /// There is no backing field here. Reads and writes go straight to objSpywareQuarantine, so this
        /// reflects changes made there. Setting AbortScan does not change it.
        /// </summary>
        public bool AbortQuarantine
        {
            get { return objSpywareQuarantine.AbortQuarantine; }
            set { objSpywareQuarantine.AbortQuarantine = value; }
        }
        /// <summary>
        /// Kept in objSpywareUtilities rather than in this class, so the getter reports that object's
        /// current state. Setting AbortScan does not change it.
        /// </summary>
        public bool AbortDelete
        {
            get { return objSpywareUtilities.GetAbortDelete(); }
            set { objSpywareUtilities.SetAbortDelete(value); }
        }
        /// <summary>
        /// A plain flag, with nothing in this setter reacting to the change.
        /// </summary>
        public bool DatabaseNew
        {
            get { return m_DatabaseNew; }
            set { m_DatabaseNew = value; }
        }
        /// <summary>
        /// One set fans the flag out to objRegAutoRun, the backing field, objSpywareQuarantine.PauseQuarantine
        /// and objSpywareUtilities. The chained assignment yields the value itself, so objSpywareUtilities receives
        /// the same value. The getter reads only the backing field.
        /// </summary>
        public bool PauseScan
        {
            get { return m_PauseScan; }
            set
            {
                // SetPause runs first. An exception from it leaves m_PauseScan, the quarantine
                // pause and the delete pause unchanged.
                objRegAutoRun.SetPause(value);
                // Evaluation runs innermost first: m_PauseScan, then
                // objSpywareQuarantine.PauseQuarantine, then the SetPauseDelete call.
                objSpywareUtilities.SetPauseDelete(objSpywareQuarantine.PauseQuarantine = m_PauseScan = value);
            }
        }

        /// <summary>
        /// These four ignore-list flags are stored as plain fields and act on nothing when set.
        /// </summary>
        public bool AddIgnoreFileList
        {
            get { return m_AddIgnoreFileList; }
            set { m_AddIgnoreFileList = value; }
        }
        public bool AddIgnoreFolderList
        {
            get { return m_AddIgnoreFolderList; }
            set { m_AddIgnoreFolderList = value; }
        }
        public bool ShowFileIgnoreList
        {
            get { return m_ShowFileIgnoreList; }
            set { m_ShowFileIgnoreList = value; }
        }
        public bool ShowDirectoryIgnoreList
        {
            get { return m_ShowDirectoryIgnoreList; }
            set { m_ShowDirectoryIgnoreList = value; }
        }

        /// <summary>
        /// Null or empty is replaced by cGlobal.DefaultQuarantineFolder on read and cached. Assigning null or ""
        /// therefore restores that default on the next read instead of yielding an empty name.
        /// </summary>
        public string QuarantineFolderName
        {
            get
            {
                // Only null and "" trigger the default. A string of spaces such as "  " is
                // returned unchanged.
                if (string.IsNullOrEmpty(m_QuarantineFolderName))
                {
                    m_QuarantineFolderName = cGlobal.DefaultQuarantineFolder;
                }
                return m_QuarantineFolderName;
            }
            set { m_QuarantineFolderName = value; }
        }
        /// <summary>
        /// The three custom log paths are stored as given, with no null check, existence test or
        /// path normalising here.
        /// </summary>
        public string CustomLogFilePath
        {
            get { return m_CustomLogFilePath; }
            set { m_CustomLogFilePath = value; }
        }

        public string CustomLogFilePathJSON
        {
            get { return m_CustomLogFilePathJSON; }
            set { m_CustomLogFilePathJSON = value; }
        }

        public string CustomLogFilePathXML
        {
            get { return m_CustomLogFilePathXML; }
            set { m_CustomLogFilePathXML = value; }
        }

        /// <summary>
        /// Stored raw, with no check that the path exists.
        /// </summary>
        public string CustomScanFilePath
        {
            get { return m_CustomScanFilePath; }
            set { m_CustomScanFilePath = value; }
        }

        /// <summary>
        /// QuarantineList, QuarantineRestore and QuarantineDelete are independent flags. The
        /// restore and delete flags each pair with an item-name string that is also stored without
        /// validation.
        /// </summary>
        public bool QuarantineList
        {
            get { return m_QuarantineList; }
            set { m_QuarantineList = value; }
        }
        public bool QuarantineRestore
        {
            get { return m_QuarantineRestore; }
            set { m_QuarantineRestore = value; }
        }
        public string QuarantineRestoreItemName
        {
            get { return m_QuarantineRestoreItemName; }
            set { m_QuarantineRestoreItemName = value; }
        }
        /// <summary>
        /// The included and excluded extension strings are kept exactly as assigned. No splitting,
        /// trimming or case change happens here.
        /// </summary>
        public string ExtentionIncluded
        {
            get { return m_ExtentionIncluded; }
            set { m_ExtentionIncluded = value; }
        }
        public string ExtentionExcluded
        {
            get { return m_ExtentionExcluded; }
            set { m_ExtentionExcluded = value; }
        }
        public bool AllowScanCompressedFiles
        {
            get { return m_AllowScanCompressedFiles; }
            set { m_AllowScanCompressedFiles = value; }
        }
        /// <summary>
        /// A plain flag, with nothing in this setter reacting to the change.
        /// </summary>
        public bool UpdateDefinitions
        {
            get { return m_UpdateDefinitions; }
            set { m_UpdateDefinitions = value; }
        }
        public bool QuarantineDelete
        {
            get { return m_QuarantineDelete; }
            set { m_QuarantineDelete = value; }
        }
        public string QuarantineDeleteItemName
        {
            get { return m_QuarantineDeleteItemName; }
            set { m_QuarantineDeleteItemName = value; }
        }
        /// <summary>
        /// Backed by the field eCurrentAction, which shares its name with the cEnums.eCurrentAction
        /// type.
        /// </summary>
        public cEnums.eCurrentAction CurrentAction
        {
            get { return eCurrentAction; }
            set { eCurrentAction = value; }
        }
        /// <summary>
        /// There is no field in this class for this value. Reads and writes go to
        /// cGlobal.LoadConfiguration, so a change made there is seen here, and a set here is seen
        /// by other code reading it.
        /// </summary>
        public cEnums.eLoadConfiguration LoadConfigurationType
        {
            get { return cGlobal.LoadConfiguration; }
            set { cGlobal.LoadConfiguration = value; }
        }
        /// <summary>
        /// A plain flag, with no side effect on set.
        /// </summary>
        public bool VerifyDigitalSignature
        {
            get { return m_VerifyDigitalSignature; }
            set { m_VerifyDigitalSignature = value; }
        }
        /// <summary>
        /// A plain flag, stored independently of the other quarantine flags.
        /// </summary>
        public bool ShowQuarantineOptions
        {
            get { return m_ShowQuarantineOptions; }
            set { m_ShowQuarantineOptions = value; }
        }
        #endregion Variables
    }
}
