/*
 * Moves detected items into a per-spyware quarantine folder, records each one in a local SQLite
 * database, and can later restore or permanently remove them. QuarantineItem drives a run. It
 * loads the qMaster name-to-id cache and opens an empty qBackUp dataset. For each spyware group it
 * copies files, exports registry data to .reg files, queues registry deletions and setting
 * changes, and zips the group's folder. Only at the end does it delete queued folders, apply the
 * registry queues and write the buffered qBackUp rows. Restore and delete read the joined qMaster
 * and qBackUp rows back by spyware name, drop master rows once no backup rows remain, poll the
 * pause and abort flags, and report through events.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using ScanEngine.Data;
using ScanEngine.Utils;
using Xceed.Compression;

#endregion

namespace ScanEngine.Core
{
    /// <summary>
    /// Class for creating backups of spyware and malware files, registry keys and windows settings at certain file system locations for safe remediation  checking.
    /// </summary>
    public class cQuarantineSpyware
    {
        #region Delegates

        /// <summary>
        /// Asks a yes/no question about an item found inside an archive. QuarantineItem treats true
        /// as consent to count the item as quarantined without moving it. It keeps the answer per
        /// archive path, so the question comes up once per archive in a run.
        /// </summary>
        public delegate bool delAskForCompressedDelConfirmation(string sQuestion);

        /// <summary>
        /// Asks a yes/no question before restoring or deleting every quarantined item. A false
        /// return cancels that all-items operation before any row is read.
        /// </summary>
        public delegate bool delAskForConfirmation(string sQuestion);

        public delegate void delShowQuarantineDeleteFinished(string sMessage);

        public delegate void delShowQuarantineDeleteInit(string sMessage);

        /// <summary>
        /// Handlers receive the shared oProgressArgsClass instance, refilled just before each call.
        /// A handler that stores the reference will later see values written for other items.
        /// </summary>
        public delegate void delShowQuarantineDeleteProgress(cProgressArgs oProgressArgs);

        public delegate void delShowQuarantineProgress(cProgressArgs oProgressArgs);

        /// <summary>
        /// Raised with true at the end of QuarantineItem whenever the run did not throw, including
        /// runs with zero infections or an abort.
        /// </summary>
        public delegate void delShowQuarantineProgressFinished(bool bFinished);

        public delegate void delShowQuarantineRestoreFinished(string sMessage);

        public delegate void delShowQuarantineRestoreInit(string sMessage);

        public delegate void delShowQuarantineRestoreProgress(cProgressArgs oProgressArgs);

        #endregion

        #region Variables

        /// <summary>
        /// Polled before each group in QuarantineItem and before each row in restore and delete.
        /// When set, quarantine stops looping, and restore and delete return at once, leaving later
        /// rows untouched in the database.
        /// </summary>
        private bool _abortQuarantine;
        private string _quarantineLocation;
        /// <summary>
        /// Folder of the spyware currently being handled. CreateQuarantineDir sets it, and the
        /// insert and registry backup steps read it right afterwards, so they must run after that
        /// call.
        /// </summary>
        private string _quarantineCurrentLocation;
        private string _quarantineIndexFile;
        private string _quarantineCompressedFile;
        /// <summary>
        /// While true, the main loops sleep in 200 ms steps before the next group or row instead of
        /// going on.
        /// </summary>
        private bool _pauseQuarantine;
        private bool _promptForReboot;
        /// <summary>
        /// Restore locations already handled in the current restore or delete run, used to spot
        /// duplicate rows. It is created at the start of those runs and cleared and set to null in
        /// their finally blocks, so it is null outside them.
        /// </summary>
        private List<string> _processedItemPaths;
        /// <summary>
        /// Registry entries queued for removal, each a full key path paired with a value name. An
        /// empty value name means the whole key tree is to be deleted.
        /// </summary>
        private List<KeyValuePair<string, string>> _registryItemsToDelete;
        /// <summary>
        /// Windows settings whose values are to be added after the backup pass. The list is cleared
        /// at the start of each QuarantineItem run and again after the queue is applied.
        /// </summary>
        private List<cFoundItems> _registryValuesToAdd;
        private List<cFoundItems> _registryValuesToChange;
        /// <summary>
        /// Holds the user's answer per archive path for the current run. A question is asked only
        /// while no answer for that path is recorded and a handler is attached.
        /// </summary>
        private List<KeyValuePair<string, bool>> _compressedFileAnswers;
        /// <summary>
        /// The fixed seed gives every instance the same sequence of numbers.
        /// </summary>
        private readonly Random _random;

        /// <summary>
        /// One args instance is reused by all three progress helpers and is overwritten on every
        /// call.
        /// </summary>
        public cProgressArgs oProgressArgsClass;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public cQuarantineSpyware()
        {
            _registryItemsToDelete = new List<KeyValuePair<string, string>>();
            _registryValuesToAdd = new List<cFoundItems>();
            _registryValuesToChange = new List<cFoundItems>();
            _compressedFileAnswers = new List<KeyValuePair<string, bool>>();
            // The fixed seed makes every new instance start from the same number sequence, so
            // values drawn from it repeat between instances.
            _random = new Random(1000);
            _nativeDelete = new cNativeDelete();
            _utils = new CUtils();
            _zip = new cXceedZip();
            _sqlite = new cSQliteFunction();
            _foldersToDelete = new List<cFoundItems>();
            // Failures in database setup are only logged. The object is still constructed, and
            // later database calls then fail inside their own try blocks and are logged there.
            try
            {
                // The database file sits in the application data path. SQLite creates it empty on
                // first use, and the tables are added below.
                var dbQRFilePath = Path.Combine(_utils.getAppDataApplicationPath(), "QuarantineData.db");
                if (!File.Exists(dbQRFilePath))
                {
                    System.Data.SQLite.SQLiteConnection.CreateFile(dbQRFilePath);
                }

                _sqlite.CreateConnection(dbQRFilePath);

                if (_sqlite.DatabaseConnection.State == ConnectionState.Closed)
                {
                    _sqlite.DatabaseConnection.Open();
                }

                // A table is created only when GetSchema lists no table with that name, so
                // existing quarantine data survives every construction.
                if (_sqlite.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME='qMaster'").Length == 0)
                {
                    // qMaster holds one row per spyware name. DBActiontaken is a running item
                    // count that InsertQItemInDB starts at 1 and UpdateQItemSpywareForCount
                    // raises.
                    _sqlite.deleteData(
                        "CREATE TABLE qMaster (QMId NUMERIC, SpywareName TEXT, TimeQuarantined TIMESTAMP, DBActiontaken FLOAT)");
                }

                // The connection is reopened if it was closed between the two table checks,
                // because GetSchema needs an open connection.
                if (_sqlite.DatabaseConnection.State == ConnectionState.Closed)
                {
                    _sqlite.DatabaseConnection.Open();
                }

                if (_sqlite.DatabaseConnection.GetSchema("Tables").Select("TABLE_NAME='qBackUp'").Length == 0)
                {
                    // qBackUp holds one row per backed-up item, linked to qMaster through QMId.
                    // Its text columns are stored after passing through EncryptString.
                    _sqlite.deleteData(
                        "CREATE TABLE qBackUp (QMId NUMERIC,QBackupLocation TEXT,QItemNewName TEXT,QItemRestoreLocation TEXT, QItemDBType TEXT)");
                }

                // The setup connection is closed here. A fresh connection object built from the
                // same connection string then replaces oConnection for later queries.
                if (_sqlite.DatabaseConnection.State == ConnectionState.Open)
                {
                    _sqlite.DatabaseConnection.Close();
                }

                _sqlite.oConnection = new System.Data.SQLite.SQLiteConnection(_sqlite.DatabaseConnectionString);
            }
            catch (Exception e)
            {
                _utils.WriteToFile("cQuarantineSpyware.cQuarantineSpyware " + e.Message);
            }
        }

        #endregion

        #region Events

        public event delShowQuarantineProgress oShowQuarantineProgressEvent;

        public event delShowQuarantineProgressFinished oShowQuarantineProgressFinishedEvent;

        public event delShowQuarantineRestoreInit oShowQuarantineRestoreInitEvent;

        public event delShowQuarantineRestoreProgress oShowQuarantineRestoreProgressEvent;

        public event delShowQuarantineRestoreFinished oShowQuarantineRestoreFinishedEvent;

        public event delShowQuarantineDeleteInit oShowQuarantineDeleteInitEvent;

        public event delShowQuarantineDeleteProgress oShowQuarantineDeleteProgressEvent;

        public event delShowQuarantineDeleteFinished oShowQuarantineDeleteFinishedEvent;

        public event delAskForConfirmation oAskForConfirmationEvent;

        public event delAskForCompressedDelConfirmation oAskForCompressedDelConfirmationEvent;

        #endregion

        #region Properties

        public bool PromptForReboot
        {
            get => _promptForReboot;
            set => _promptForReboot = value;
        }

        public bool PauseQuarantine
        {
            get => _pauseQuarantine;
            set => _pauseQuarantine = value;
        }

        /// <summary>
        /// Falls back to cGlobal.DefaultQuarantineFolder when empty and stores that value. This
        /// also fills the _quarantineLocation field, which CompressQuarantineSpyware reads
        /// directly.
        /// </summary>
        public string QuarantineLocation
        {
            get
            {
                if (string.IsNullOrEmpty(_quarantineLocation)) _quarantineLocation = cGlobal.DefaultQuarantineFolder;
                return _quarantineLocation;
            }
            set => _quarantineLocation = value;
        }

        public string QuarantineCurrentLocation
        {
            get => _quarantineCurrentLocation;
            set => _quarantineCurrentLocation = value;
        }

        public string QuarantineIndexFile
        {
            get => _quarantineIndexFile;
            set => _quarantineIndexFile = value;
        }

        public string QuarantineCompressedFile
        {
            get => _quarantineCompressedFile;
            set => _quarantineCompressedFile = value;
        }

        public bool AbortQuarantine
        {
            get => _abortQuarantine;
            set => _abortQuarantine = value;
        }

        #endregion

        #region Private Variables

        private readonly cNativeDelete _nativeDelete;
        private readonly CUtils _utils;
        private readonly cXceedZip _zip;
        private readonly cSQliteFunction _sqlite;
        /// <summary>
        /// Encoded spyware names that received a .reg backup during this object's lifetime. The
        /// list is created lazily by BackupRegistryItem.
        /// </summary>
        private List<string> _backedUpSpywareNames;
        /// <summary>
        /// Cache from spyware name to qMaster QMId. It must be loaded by LoadQuarantineMasters
        /// before InsertQItemInDB runs; otherwise that method throws on the null dictionary and
        /// reports failure.
        /// </summary>
        private Dictionary<string, int> _quarantineMasterIds;
        /// <summary>
        /// Folders queued while items are processed. Their files and the folders themselves are
        /// removed only in DeleteDirectoriesFromSelectedItems, after every group has been handled.
        /// </summary>
        private List<cFoundItems> _foldersToDelete;

        #endregion

        #region quarantine main methods

        /// <summary>
        /// Used to expose progress property of the implementing classes.
        /// </summary>
        /// <param name="CustomMessage">Message to be displayed</param>
        /// <param name="PrintOnNewLine">boolean </param>
        public void ExposeDelegateProperties(string CustomMessage, bool PrintOnNewLine, string sFileName, int Progress,
            int MaxCount)
        {
            // Creates the shared args object on first use. All fields are overwritten on each
            // call, so a handler keeping the reference sees whatever the latest call wrote.
            if (oProgressArgsClass == null) oProgressArgsClass = new cProgressArgs();
            // With no subscriber, nothing is filled and no event is raised, so the args object
            // keeps its previous values.
            if (oShowQuarantineProgressEvent != null)
            {
                oProgressArgsClass.CustomMessage = CustomMessage;
                oProgressArgsClass.PrintOnNewLine = PrintOnNewLine;
                oProgressArgsClass.ScanItem = sFileName;
                oProgressArgsClass.MaxCount = MaxCount;
                oProgressArgsClass.Progress = Progress;
                oShowQuarantineProgressEvent(oProgressArgsClass);
            }
        }

        public void ExposeQRDelegateProperties(string CustomMessage, bool PrintOnNewLine, string sFileName,
            int Progress, int MaxCount)
        {
            // Restore-progress variant of ExposeDelegateProperties. It fills the same shared args
            // instance and raises oShowQuarantineRestoreProgressEvent.
            if (oProgressArgsClass == null) oProgressArgsClass = new cProgressArgs();
            if (oShowQuarantineRestoreProgressEvent != null)
            {
                oProgressArgsClass.CustomMessage = CustomMessage;
                oProgressArgsClass.PrintOnNewLine = PrintOnNewLine;
                oProgressArgsClass.ScanItem = sFileName;
                oProgressArgsClass.MaxCount = MaxCount;
                oProgressArgsClass.Progress = Progress;
                oShowQuarantineRestoreProgressEvent(oProgressArgsClass);
            }
        }

        public void ExposeQDDelegateProperties(string CustomMessage, bool PrintOnNewLine, string sFileName,
            int Progress, int MaxCount)
        {
            // Delete-progress variant. It also writes into the single shared args instance before
            // raising the delete progress event.
            if (oProgressArgsClass == null) oProgressArgsClass = new cProgressArgs();
            if (oShowQuarantineDeleteProgressEvent != null)
            {
                oProgressArgsClass.CustomMessage = CustomMessage;
                oProgressArgsClass.PrintOnNewLine = PrintOnNewLine;
                oProgressArgsClass.ScanItem = sFileName;
                oProgressArgsClass.MaxCount = MaxCount;
                oProgressArgsClass.Progress = Progress;
                oShowQuarantineDeleteProgressEvent(oProgressArgsClass);
            }
        }

        /// <summary>
        /// Main routine that generates the copy of a file at a certain location based upon Message Digest and other parameters
        /// </summary>
        /// <param name="oDictInfectedItems">Structure of infected items,encapsulating spyware name and item description </param>
        /// <param name="nTotalInfectionsFound">Total count of infected items found</param>
        public void QuarantineItem<T>(ref Dictionary<T, List<cFoundItems>> oDictInfectedItems, int nTotalInfectionsFound, bool checkForRegisteredVersion = true)
        {
            try
            {
                // Per-run state is reset so archive answers and registry queues from a previous
                // run are not applied again.
                _compressedFileAnswers.Clear();
                if (_registryItemsToDelete == null)
                    _registryItemsToDelete = new List<KeyValuePair<string, string>>();
                else
                    _registryItemsToDelete.Clear();
                if (_registryValuesToChange == null)
                    _registryValuesToChange = new List<cFoundItems>();
                else
                    _registryValuesToChange.Clear();
                if (_registryValuesToAdd == null)
                    _registryValuesToAdd = new List<cFoundItems>();
                else
                    _registryValuesToAdd.Clear();

                var nProgressCount = 0;

                // With zero infections nothing is touched, but the finished event below still
                // fires with true.
                if (nTotalInfectionsFound > 0)
                {
                    var oLastScanLogDetail = new cLastScanLogDetails();
                    var nTotalQuarantinedItems = 0;
                    // The flag is reset so only failures in this run ask for a reboot.
                    // Native-delete and native-clean fallbacks set it back to true.
                    cGlobal.bRebootRequired = false;

                    var bError = false;
                    // Order matters: the master-id cache and the empty qBackUp dataset must exist
                    // before any InsertQItemInDB call, because new rows are only buffered in
                    // oDsUpdate.
                    LoadQuarantineMasters();
                    // The WHERE 1 = 0 query returns no rows but gives oDsUpdate the qBackUp
                    // schema. NewRow then works, and UpdateViaDataSet later writes only the rows
                    // added in this run.
                    _sqlite.FillBlankDataSet("SELECT * FROM qBackUp WHERE 1 = 0");
                    // Each key is one spyware, and its list holds that spyware's found items. The
                    // key's ToString is later used to name the archive for the group.
                    foreach (var keyPair in oDictInfectedItems)
                    {
                        while (_pauseQuarantine) Thread.Sleep(200);
                        // Abort ends the group loop. The folder deletion, registry queue
                        // processing and dataset write after the loop still run for the groups
                        // already handled.
                        if (_abortQuarantine || bError) break;

                        // A group is entered when its first item is a Windows setting or was
                        // neither skipped nor ignored. For example, a first FileSystem item marked
                        // Skipped causes the whole group to be passed over, even if later items
                        // were selected.
                        if (keyPair.Value[0].FoundArea == cEnums.eScanArea.WindowsSettings ||
                            (keyPair.Value[0].ActionPerformed != cEnums.eActionType.Skipped && keyPair.Value[0].ActionPerformed != cEnums.eActionType.Ignored))
                        {
                            foreach (var oFoundItem in keyPair.Value)
                            {
                                // Inside an entered group, skipped or ignored items are passed
                                // over. Windows settings are handled whatever their action.
                                if (oFoundItem.FoundArea != cEnums.eScanArea.WindowsSettings &&
                                    (oFoundItem.ActionPerformed == cEnums.eActionType.Skipped ||
                                     oFoundItem.ActionPerformed == cEnums.eActionType.Ignored)) continue;

                                // Counts handled items only. It gives the progress position
                                // reported against nTotalInfectionsFound.
                                nProgressCount++;
                                if (oFoundItem.FoundArea.Equals(cEnums.eScanArea.Cookies) ||
                                    oFoundItem.FoundArea.Equals(cEnums.eScanArea.FileSystem))
                                {
                                    // Items inside a zip archive share one question per archive
                                    // path in Value_1. A yes marks the item Quarantine without
                                    // moving anything. A no, or the absence of a handler, falls
                                    // through to the normal kill-and-move path below.
                                    if (oFoundItem.PackedType == cEnums.ePackedType.CompressedZip)
                                    {
                                        if (_compressedFileAnswers.Count(x => x.Key == oFoundItem.Value_1) == 0)
                                        {
                                            if (oAskForCompressedDelConfirmationEvent != null)
                                            {
                                                if (oAskForCompressedDelConfirmationEvent(string.Format(
                                                    cResourceManager.LoadString(
                                                        "cQuarantineSpyware.QuarantineItem.oProgressArgsClass.Custom.Message.Ask.Delete.Compressed.File"),
                                                    oFoundItem.Value_1)))
                                                {
                                                    _compressedFileAnswers.Add(new KeyValuePair<string, bool>(oFoundItem.Value_1, true));
                                                    oFoundItem.ActionPerformed = cEnums.eActionType.Quarantine;
                                                    continue;
                                                }

                                                // Recording false means later items from the same
                                                // archive skip the question and go straight to the
                                                // move path.
                                                _compressedFileAnswers.Add(new KeyValuePair<string, bool>(oFoundItem.Value_1, false));
                                            }
                                        }
                                        else if (_compressedFileAnswers.First(x => x.Key == oFoundItem.Value_1).Value)
                                        {
                                            // An earlier yes for this archive: the item is counted
                                            // and marked quarantined without touching the file.
                                            nTotalQuarantinedItems++;
                                            oFoundItem.ActionPerformed = cEnums.eActionType.Quarantine;
                                            continue;
                                        }
                                    }

                                    // Any process tied to the item is stopped before the copy, so
                                    // an open file is less likely to block the copy or the delete.
                                    _utils.KillProcessSystemItem(oFoundItem);
                                    // On failure the item is marked Quarantine_Failed, a failure
                                    // message is reported, and the run carries on with the next
                                    // item.
                                    if (InsertSelectedItemsInQuarantine(oFoundItem))
                                    {
                                        nTotalQuarantinedItems++;
                                        oFoundItem.ActionPerformed = cEnums.eActionType.Quarantine;
                                        ExposeDelegateProperties(
                                            string.Format(
                                                cResourceManager.LoadString(
                                                    "cQuarantineSpyware.QuarantineItem.oProgressArgsClass.Custom.Message.Move.File"),
                                                oFoundItem.Value_1,
                                                nProgressCount, nTotalInfectionsFound), false, oFoundItem.Value_1,
                                            nProgressCount, nTotalInfectionsFound);
                                    }
                                    else
                                    {
                                        oFoundItem.ActionPerformed = cEnums.eActionType.Quarantine_Failed;
                                        ExposeDelegateProperties(
                                            string.Format(
                                                cResourceManager.LoadString(
                                                    "cQuarantineSpyware.QuarantineItem.oProgressArgsClass.Custom.Message." +
                                                    "Move.File.Failed"),
                                                oFoundItem.Value_1,
                                                nProgressCount, nTotalInfectionsFound), false, oFoundItem.Value_1,
                                            nProgressCount, nTotalInfectionsFound);
                                    }
                                }
                                else if (oFoundItem.FoundArea == cEnums.eScanArea.Memory)
                                {
                                    // Memory items are reported, killed and recorded. They are
                                    // marked Quarantine whatever InsertSelectedItemsInQuarantine
                                    // returns.
                                    ExposeDelegateProperties(
                                        string.Format(
                                            cResourceManager.LoadString(
                                                "cQuarantineSpyware.QuarantineItem.oProgressArgsClass.Custom.Message.Kill.Process"),
                                            oFoundItem.Value_1 + oFoundItem.Value_2,
                                            nProgressCount, nTotalInfectionsFound), false, oFoundItem.Value_1,
                                        nProgressCount, nTotalInfectionsFound);
                                    _utils.KillProcessSystemItem(oFoundItem);
                                    InsertSelectedItemsInQuarantine(oFoundItem);
                                    nTotalQuarantinedItems++;
                                    oFoundItem.ActionPerformed = cEnums.eActionType.Quarantine;
                                }
                                else if (oFoundItem.FoundArea.Equals(cEnums.eScanArea.Registry) ||
                                         oFoundItem.FoundArea.Equals(cEnums.eScanArea.RegistryValueData))
                                {
                                    // Registry items are exported to a .reg file here. The key or
                                    // value itself is only deleted later, by
                                    // DeleteQurantineRegistryAfterBackup after the loop.
                                    ExposeDelegateProperties(
                                        string.Format(
                                            cResourceManager.LoadString(
                                                "cQuarantineSpyware.QuarantineItem.oProgressArgsClass.Custom.Message.Backup.RegistryKey"),
                                            oFoundItem.Value_1 + oFoundItem.Value_2,
                                            nProgressCount, nTotalInfectionsFound), false, oFoundItem.Value_2,
                                        nProgressCount, nTotalInfectionsFound);
                                    BackupRegistryItem(oFoundItem);
                                    nTotalQuarantinedItems++;
                                    oFoundItem.ActionPerformed = cEnums.eActionType.Quarantine;
                                }
                                else if (oFoundItem.FoundArea.Equals(cEnums.eScanArea.WindowsSettings))
                                {
                                    // Windows settings follow the same backup-then-queue path.
                                    // Their new values are written only after all groups have been
                                    // backed up.
                                    ExposeDelegateProperties(
                                    string.Format(
                                        cResourceManager.LoadString(
                                            "cQuarantineSpyware.QuarantineItem.oProgressArgsClass.Custom.Message.Backup.DWC"),
                                        oFoundItem.Value_1 + oFoundItem.Value_2,
                                        nProgressCount, nTotalInfectionsFound), false, oFoundItem.Value_2,
                                    nProgressCount, nTotalInfectionsFound);
                                    BackupRegistryItem(oFoundItem);
                                    nTotalQuarantinedItems++;
                                    oFoundItem.ActionPerformed = cEnums.eActionType.Quarantine;
                                }
                            }

                            // Each group's folder is zipped right after its items.
                            // CompressQuarantineSpyware encodes the name the same way as
                            // CreateQuarantineDir, so the archive path matches the folder used for
                            // the copies.
                            CompressQuarantineSpyware(keyPair.Key.ToString());
                        }
                    }

                    // Order after the loop: queued folders are removed first, then the registry
                    // queues are applied, and finally the buffered qBackUp rows are written in one
                    // dataset update.
                    DeleteDirectoriesFromSelectedItems();
                    DeleteQurantineRegistryAfterBackup();
                    _sqlite.UpdateViaDataSet();
                }

                // Reached on every path that does not throw, including zero infections and abort.
                if (oShowQuarantineProgressFinishedEvent != null) oShowQuarantineProgressFinishedEvent(true);
            }
            catch (Exception exception)
            {
                // Rows buffered in oDsUpdate are written only by the UpdateViaDataSet call above,
                // so an exception before it leaves them unwritten, while files and registry
                // already changed stay changed.
                _utils.WriteToFile(
                    "cQuarantineSpyware.QuarantineItem.EventLogEntry.Writing.ScanResult.Database.Error" +
                    exception);
            }
        }

        /// <summary>
        /// Generates path for folder that contains one or more copies of file qimages pertaining to a certain Spyware Name,category etc based upon Message Digest and use of 
        /// other parameters.
        /// </summary>
        /// <param name="m_spywarename">Spyware name  keyword</param>
        /// <returns>True if path generated and false if not</returns>
        private bool CreateQuarantineDir(ref string m_spywarename)
        {
            // The ref argument is replaced with the encoded name. Callers then use it as the
            // qMaster key, so the folder name and the stored spyware name are the same text.
            try
            {
                m_spywarename = _utils.EncodeSpywareName(m_spywarename);
                // Sets the shared current folder that the caller reads next. An existing folder is
                // reused, and Path.Combine places it under QuarantineLocation.
                _quarantineCurrentLocation = Path.Combine(QuarantineLocation, m_spywarename);
                if (!Directory.Exists(_quarantineCurrentLocation)) Directory.CreateDirectory(_quarantineCurrentLocation);
                return true;
            }
            catch (Exception eException)
            {
                // On failure the caller gets false. Depending on where it failed,
                // _quarantineCurrentLocation may hold the new path or still the previous spyware's
                // folder.
                _utils.WriteToFile("cQuarantineSpyware.cQuarantineSpyware + System.Windows.Forms.dll" +
                                       eException);
                return false;
            }
        }

        /// <summary>
        /// Deletes the file and directory from the system and performs an adddition to delete array to delete file after restart
        /// </summary>
        internal void DeleteDirectoriesFromSelectedItems()
        {
            try
            {
                // First pass: delete every file below each queued folder, so the second pass has
                // only folders left to remove.
                foreach (var item in _foldersToDelete)
                    try
                    {
                        if (Directory.Exists(item.Value_1))
                        {
                            // AllDirectories also returns files in nested subfolders, so one pass
                            // covers the whole tree.
                            var files = Directory.GetFiles(item.Value_1, "*.*", SearchOption.AllDirectories).ToList();
                            if (files.Count > 0)
                            {
                                foreach (var fileName in files)
                                    try
                                    {
                                        File.Delete(fileName);
                                    }
                                    catch (Exception ex)
                                    {
                                        _utils.WriteToFile(
                                            "cQuarantineSpyware.DeleteDirectoriesFromSelectedItems.Error.On.Booting.Cleaning.File" +
                                            ex.Message);
                                        // A file that cannot be deleted now is registered for
                                        // native deletion. A successful registration marks a
                                        // reboot as required, and a failed one leaves the flag as
                                        // it is.
                                        var bActionAdded = _nativeDelete.AddFileToNativeDelete(item.SpywareName, fileName,
                                            cNativeDelete.eNativeDeleteType.NATIVE_ENTRY_FILE,
                                            cNativeDelete.eNativeDeleteAction.NATIVE_ACTION_DELETE);
                                        if (!cGlobal.bRebootRequired)
                                            if (bActionAdded)
                                                cGlobal.bRebootRequired = bActionAdded;
                                    }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _utils.WriteToFile(
                            "cQuarantineSpyware.DeleteDirectoriesFromSelectedItems.Error.On.Booting.Cleaning.Folder" +
                            ex.Message);
                    }

                // Sorted by path with SortDescending. Under descending string order a nested
                // folder such as C:\a\b comes before its parent C:\a, and Directory.Delete is
                // recursive in any case.
                _foldersToDelete.SortDescending(x => x.Value_1);
                foreach (var item in _foldersToDelete)
                    try
                    {
                        // Recursive delete. A folder still holding files that could not be removed
                        // fails here and is registered for native folder deletion, which sets the
                        // reboot flag on success.
                        Directory.Delete(item.Value_1, true);
                    }
                    catch (Exception ex)
                    {
                        _utils.WriteToFile("CQuarantineSpyware.DeleteDirectoriesFromSelectedItems.Error.On.Booting.Cleaning.Folder" +
                                               ex.Message);
                        var bActionAdded = _nativeDelete.AddFileToNativeDelete(item.SpywareName, item.Value_1,
                            cNativeDelete.eNativeDeleteType.NATIVE_ENTRY_FOLDER,
                            cNativeDelete.eNativeDeleteAction.NATIVE_ACTION_DELETE);
                        if (!cGlobal.bRebootRequired)
                            if (bActionAdded)
                                cGlobal.bRebootRequired = bActionAdded;
                    }
            }
            catch (Exception exception)
            {
                _utils.WriteToFile("cQuarantineSpyware.DeleteDirectoriesFromSelectedItems.Error.On.Booting.Cleaning" +
                                       exception.Message);
            }
        }

        /// <summary>
        /// Checks if Wow Flag needs to be set.
        /// </summary>
        /// <param name="oItem"></param>
        /// <returns></returns>
        public bool CheckIfFsRedirectionIsRequired(cFoundItems oItem)
        {
            try
            {
                // Case-insensitive substring test. For example, C:\Windows\System32\a.dll gives
                // true and C:\Windows\SysWOW64\a.dll gives false. A null Value_1 throws, which is
                // logged and yields false.
                if (oItem.Value_1.ToLower().IndexOf(@"\system32\") > -1) return true;
            }
            catch (Exception ex)
            {
                _utils.WriteToFile("cQuarantineSpyware.CheckIfFsRedirectionIsRequired.Failed" + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Inserts backup copies of file items in the specified directory and returns True/false for method success/failure
        /// </summary>
        /// <param name="oItem">Spyware found item </param>
        /// <returns>True if success and false if failure</returns>
        private bool InsertSelectedItemsInQuarantine(cFoundItems oItem)
        {
            // The result is false only when folder creation fails, deferred deletion cannot be
            // registered, the database row cannot be added, or something throws. Items that are
            // absent count as success.
            var bReplyReturned = false;
            try
            {
                // Starts as the spyware name and, after CreateQuarantineDir, holds the encoded
                // name used for the qMaster key.
                var nHashCode = oItem.SpywareName;
                bReplyReturned = CreateQuarantineDir(ref nHashCode);
                if (!bReplyReturned) return false;
                // sMd5HashCode is the backup's file name inside the spyware folder. It is also
                // stored as the row's QItemNewName, which restore uses to pick the entry out of
                // the archive.
                var sMd5HashCode = string.Format(
                    "cQuarantineSpyware.InsertSelectedItemsInQuarantine.File.Name.And.Masters.File.Name.for.Quarantine",
                    oItem.Value_2, DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                    _random.Next(), ".qbk");
                var sBackupFilePath = Path.Combine(_quarantineCurrentLocation, sMd5HashCode);
                // The archive path is the spyware folder plus the quarantine archive extension.
                // The folder is zipped into it after the group finishes, and the path is stored as
                // QBackupLocation.
                var sCompressedFilePath = _quarantineCurrentLocation + cGlobal.QuarantineArchiveExtension;
                // Folders are not copied. An existing folder is queued for deletion after the run,
                // and a row with an empty new name records where to recreate it on restore.
                if (oItem.FoundType == cEnums.eDbType.Folders)
                {
                    if (Directory.Exists(oItem.Value_1))
                        _foldersToDelete.Add(oItem);
                    bReplyReturned = InsertQItemInDB(nHashCode, sCompressedFilePath, string.Empty, oItem.Value_1,
                        oItem.FoundType);
                    sCompressedFilePath = null;
                    sBackupFilePath = null;
                    sMd5HashCode = null;
                }
                else
                {
                    var bShutDown = false;
                    try
                    {
                        // Check if wow redirection needs to be set
                        if (!File.Exists(oItem.Value_1) && CheckIfFsRedirectionIsRequired(oItem))
                        {
                            // Redirection is turned off only when the path is missing in the
                            // current view and lies under system32, so the file is looked up again
                            // in the native system folder. The finally block turns redirection
                            // back on.
                            cWin32APIs.DisableWin64FsRedirection();
                            bShutDown = true;
                            _utils.WriteToFile(
                                "cQuarantineSpyware.InsertSelectedItemsInQuarantine.Disabling.WOW64.redirection" +
                                oItem.Value_1);
                        }

                        // Copy the file to the quarantine folder and delete the original.
                        if (File.Exists(oItem.Value_1))
                        {
                            // Copy comes before delete, so a failed delete still leaves a backup.
                            // CopyTo without overwrite throws if the backup name already exists,
                            // which sends the item to the deferred-delete branch.
                            var oFileInfo = new FileInfo(oItem.Value_1);

                            try
                            {
                                try
                                {
                                    oFileInfo.CopyTo(sBackupFilePath);
                                    try
                                    {
                                        // Both files are set to Normal so a read-only original can
                                        // still be deleted. A failure here is only logged, and the
                                        // delete is attempted anyway.
                                        File.SetAttributes(sBackupFilePath, FileAttributes.Normal);
                                        File.SetAttributes(oItem.Value_1, FileAttributes.Normal);
                                    }
                                    catch (Exception ex)
                                    {
                                        _utils.WriteToFile(string.Format(
                                            "cQuarantineSpyware.InsertSelectedItemsInQuarantine.Failed.to.change.read.only.temp.file.backup",
                                            this, oItem.Value_1, ex.Message));
                                    }

                                    oFileInfo.Delete();
                                    oFileInfo = null;
                                    bReplyReturned = true;
                                }
                                catch (Exception ex)
                                {
                                    // If the copy or the delete throws, the item is registered for
                                    // native deletion and scheduled with MoveFileEx for removal at
                                    // reboot. The result now depends on that registration alone.
                                    bReplyReturned =
                                        _nativeDelete.AddFileToNativeDelete(oItem.SpywareName, oItem.Value_1,
                                            cNativeDelete.eNativeDeleteType.NATIVE_ENTRY_FILE,
                                            cNativeDelete.eNativeDeleteAction.NATIVE_ACTION_DELETE);
                                    cWin32APIs.MoveFileExForRebootClean(oItem.Value_1);
                                    if (!bReplyReturned)
                                        _utils.WriteToFile(string.Format(
                                            "cQuarantineSpyware.InsertSelectedItemsInQuarantine.Failed.to.copy.file",
                                            this, oItem.Value_1, ex.Message));
                                    // Only a successful registration flags a reboot. An earlier
                                    // true is never turned back to false.
                                    if (!cGlobal.bRebootRequired)
                                        if (bReplyReturned)
                                            cGlobal.bRebootRequired = bReplyReturned;
                                }
                            }
                            finally
                            {
                                if (oFileInfo != null) oFileInfo = null;
                            }

                            // Only a completed move or a registered deferred delete gets a qBackUp
                            // row. The row's result then becomes the method's result.
                            if (bReplyReturned)
                                bReplyReturned = InsertQItemInDB(nHashCode, sCompressedFilePath, sMd5HashCode,
                                    oItem.Value_1, oItem.FoundType);

                            sCompressedFilePath = null;
                            sBackupFilePath = null;
                            sMd5HashCode = null;
                        }
                        // Items packed inside an archive reuse the backup entry already recorded for the archive.
                        else if (oItem.PackedType == cEnums.ePackedType.CompressedZip)
                        {
                            // For a file inside an archive that is not on disk itself, a buffered
                            // row whose QBackupLocation matches the archive path is looked up.
                            // Single quotes are doubled so the path stays one literal in the
                            // Select filter.
                            var oDataRow = _sqlite.oDsUpdate.Tables[0].Select(
                                "QBackupLocation = '" + _utils.EncryptString(oItem.Value_1.ToLower())?.Replace("'", "''") + "'");
                            if (oDataRow.Length == 0)
                            {
                                _utils.WriteToFile("cQuarantineSpyware.InsertSelectedItemsInQuarantineNew.Did.not.find.a.path.to.add.datarow" +
                                                       oItem.Value_1);
                                // No matching row is treated as success, and nothing is recorded
                                // for the packed item.
                                return true;
                            }

                            // The matching row's QItemNewName, read back through EncryptString, is
                            // passed as this row's backup location, so the packed item points at
                            // the archive's own backup entry.
                            var sMd5DecodedHashCode =
                                _utils.EncryptString(Convert.ToString(oDataRow[0]["QItemNewName"]));
                            bReplyReturned = InsertQItemInDB(nHashCode, sMd5DecodedHashCode, sMd5HashCode,
                                oItem.Value_1, oItem.FoundType);
                            sCompressedFilePath = null;
                            sBackupFilePath = null;
                            sMd5HashCode = null;
                        }
                        // Item not found; log it and continue.
                        else
                        {
                            // An item that no longer exists counts as handled, so the caller marks
                            // it Quarantine rather than Quarantine_Failed.
                            bReplyReturned = true;
                            _utils.WriteToFile("cQuarantineSpyware.InsertSelectedItemsInQuarantineNew.Did.not.find.a.path.to.add.datarow" +
                                                   oItem.Value_1);
                        }
                    }
                    finally
                    {
                        // Enable wow redirection
                        if (bShutDown)
                        {
                            _utils.WriteToFile("cQuarantineSpyware.InsertSelectedItemsInQuarantine.Enabling.wow64.redirection" +
                                                   oItem.Value_1);
                            // Restored in finally so later file calls see the normal view even
                            // when the copy path threw.
                            cWin32APIs.EnableWin64FsRedirection();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any unexpected failure makes the method return false, and the caller then marks
                // the item Quarantine_Failed.
                _utils.WriteToFile("cQuarantineSpyware.InsertSelectedItemsInQuarantine.Function.failed" +
                                       exception.Message);
                bReplyReturned = false;
            }

            return bReplyReturned;
        }

        /// <summary>
        /// Moves a found item into the quarantine folder and records it in the quarantine database; folders are queued for deletion.
        /// </summary>
        /// <param name="oItem">Item to be moved to quarantine</param>
        internal void MoveItemToQuarantine(cFoundItems oItem)
        {
            // Unlike InsertSelectedItemsInQuarantine, this moves the file instead of copying then
            // deleting it. It ignores CreateQuarantineDir's result, does no WOW64 handling, and
            // returns nothing; every failure is only logged.
            try
            {
                var nHashCode = oItem.SpywareName;
                CreateQuarantineDir(ref nHashCode);

                var sMd5HashCode = string.Format(
                    "cQuarantineSpyware.HbNasq0ROg.File.Name.And.Masters.File.Name.for.Quarantine",
                    oItem.Value_2, DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                    _random.Next(), ".qbk");
                var sBackupFilePath = Path.Combine(_quarantineCurrentLocation, sMd5HashCode);
                var sCompressedFilePath = _quarantineCurrentLocation + cGlobal.QuarantineArchiveExtension;

                // Folders are only queued here. Unlike the insert path, no database row is added
                // for them.
                if (oItem.FoundType == cEnums.eDbType.Folders)
                    _foldersToDelete.Add(oItem);
                else if (File.Exists(oItem.Value_1))
                {
                    // Setting Normal clears read-only and other flags on the original before it is
                    // moved into the spyware folder under the backup name.
                    var oInboundfileInfo = new FileInfo(oItem.Value_1)
                    {
                        Attributes = FileAttributes.Normal
                    };
                    oInboundfileInfo.MoveTo(sBackupFilePath);
                    InsertQItemInDB(nHashCode, sCompressedFilePath, sMd5HashCode, oItem.Value_1, oItem.FoundType);
                    sCompressedFilePath = null;
                    sBackupFilePath = null;
                    sMd5HashCode = null;
                }
                else if (oItem.PackedType == cEnums.ePackedType.CompressedZip)
                {
                    // Here the lookup matches the lowercased restore location and excludes rows
                    // whose type text is 'Registry'. The insert path instead matches on the backup
                    // location.
                    var dataRow = _sqlite.oDsUpdate.Tables[0].Select(
                        "QItemRestoreLocation = '" + oItem.Value_1.ToLower().Replace("'", "''") + "' and QItemDBType != 'Registry'");
                    if (dataRow.Length == 0)
                    {
                        _utils.WriteToFile("cQuarantineSpyware.HbNasq0RO.Did.not.find.a.path.to.add.datarow" +
                                               oItem.Value_1);
                        // No match ends the method after logging, and nothing is recorded for the
                        // packed item.
                        return;
                    }

                    var sMd5DecodedHashCode = Convert.ToString(dataRow[0]["QItemNewName"]);
                    InsertQItemInDB(nHashCode, sMd5DecodedHashCode, sMd5HashCode, oItem.Value_1, oItem.FoundType);
                    sCompressedFilePath = null;
                    sBackupFilePath = null;
                    sMd5HashCode = null;
                }
                else
                    _utils.WriteToFile("cQuarantineSpyware.HbNasq0RO.Did.not.find.a.path.to.add.datarow" +
                                           oItem.Value_1);
            }
            catch (Exception ex)
            {
                _utils.WriteToFile("cQuarantineSpyware.HbNasq0RO.Function.failed" +
                                       ex.Message);
            }
        }

        /// <summary>
        /// Load datatable
        /// </summary>
        internal void LoadQuarantineMasters()
        {
            try
            {
                // A new dictionary replaces the old one, so names added by earlier InsertQItemInDB
                // calls are kept only if their rows are now in the table.
                _quarantineMasterIds = new Dictionary<string, int>();
                var oDataSet = _sqlite.SelectData("select * from qMaster");
                // The key is the stored SpywareName passed through EncryptString. A duplicate name
                // makes Add throw; the catch logs it, leaving the cache filled only up to that
                // row.
                for (var nIndex = 0; nIndex < oDataSet.Tables[0].Rows.Count; nIndex++)
                    _quarantineMasterIds.Add(
                        _utils.EncryptString(oDataSet.Tables[0].Rows[nIndex]["SpywareName"].ToString()),
                        Convert.ToInt32(oDataSet.Tables[0].Rows[nIndex]["qMId"]));

                oDataSet.Dispose();
            }
            catch (Exception ex)
            {
                _utils.WriteToFile("cQuarantineSpyware.GetQuarantineMasters.Error.Getting.qmasters.count" +
                                       ex.Message);
            }
        }

        /// <summary>
        /// This Routine is mainly responsible for Entering Quarantine Information into qmaster and qbackup databse table depending upon the categpry of 
        /// the found item.
        /// </summary>
        /// <param name="m_Spywarename">Spyware Name</param>
        /// <param name="m_quarantineZipPath">Zip file name in Quarantine folder in compare mode.</param>
        /// <param name="m_QItemNewName">Md5 Hash file name in compare mode</param>
        /// <param name="m_QRestorePath">Restore path for restoration of item from quarantine</param>
        /// <param name="m_FoundType">eDbType category of item found.</param>
        /// <returns>True if all database updates successfully and false if not.</returns>
        public bool InsertQItemInDB(string m_Spywarename, string m_quarantineZipPath, string m_QItemNewName,
            string m_QRestorePath, cEnums.eDbType m_FoundType)
        {
            var bSuccess = false;
            try
            {
                var sQmId = 0;
                // A known name reuses its QMId and raises the stored count by one; for example,
                // DBActiontaken 3 becomes 4.
                if (_quarantineMasterIds.ContainsKey(m_Spywarename))
                {
                    sQmId = _quarantineMasterIds[m_Spywarename];
                    UpdateQItemSpywareForCount(m_Spywarename, 1);
                }
                else
                {
                    // A new name gets QMId equal to the highest existing id plus one, or 1 for an
                    // empty table, and count '1'. The trailing select returns the highest QMId,
                    // which is the new row unless another insert happens in between.
                    sQmId = Convert.ToInt32(_sqlite.getScalar(
                        "insert into qMaster(QMId,SpywareName,TimeQuarantined,DBActiontaken) values((select IFNULL(max(QMId),0) +1 from qMaster),'" +
                        _utils.EncryptString(m_Spywarename)?.Replace("'", "''") + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','1'); select QMId from qMaster order by Qmid desc limit 1"));
                    // Cached so later items of the same spyware in this object reuse the id
                    // without another insert.
                    _quarantineMasterIds.Add(m_Spywarename, sQmId);
                }

                // Registry rows are not duplicated. Several keys of one spyware share one .reg
                // file, so a row whose restore location is already buffered as Registry is skipped
                // and reported as success.
                if (m_FoundType == cEnums.eDbType.Registry &&
                    _sqlite.oDsUpdate.Tables[0].Select("QItemRestoreLocation = '" +
                                                          _utils.EncryptString(m_QRestorePath)?.Replace("'", "''") +
                                                          "' and QItemDBType = 'Registry'").Count() > 0)
                    return true;

                // The row is only added to the in-memory dataset. It reaches the database when
                // QuarantineItem calls UpdateViaDataSet.
                var nNewRow = _sqlite.oDsUpdate.Tables[0].NewRow();
                nNewRow["QMId"] = sQmId;
                // Every text column passes through EncryptString. Readers such as
                // RestoreQuarantineItem pass the stored text through the same call to get the
                // path, name or type back.
                nNewRow["QBackupLocation"] = _utils.EncryptString(m_quarantineZipPath);
                nNewRow["QItemNewName"] = _utils.EncryptString(m_QItemNewName);
                nNewRow["QItemRestoreLocation"] = _utils.EncryptString(m_QRestorePath);
                nNewRow["QItemDBType"] = _utils.EncryptString(m_FoundType.ToString());
                _sqlite.oDsUpdate.Tables[0].Rows.Add(nNewRow);
                bSuccess = true;
            }
            catch (Exception ex)
            {
                bSuccess = false;
                _utils.WriteToFile("cQuarantineSpyware.InsertQItemInDB.Error.Inserting.qbackupdata" +
                                       ex.Message);
            }

            return bSuccess;
        }

        /// <summary>
        /// This routine is responsible for updating the qmaster table infection count.
        /// </summary>
        /// <param name="m_Spywarename">Name of Spyware to be updated in qmaster db table</param>
        /// <param name="UpdateCount"></param>
        public void UpdateQItemSpywareForCount(string m_Spywarename, int UpdateCount)
        {
            try
            {
                // Unknown names are ignored. The SQL adds UpdateCount to the integer value of
                // DBActiontaken, so, for example, a count of -1 would lower it.
                if (_quarantineMasterIds.ContainsKey(m_Spywarename))
                {
                    var nQItemSpywareId = _quarantineMasterIds[m_Spywarename];
                    _sqlite.deleteData("update qMaster set DBActiontaken = (" + UpdateCount +
                                          " + cast(DBActiontaken as integer)) where QMId = " + nQItemSpywareId);
                }
            }
            catch (Exception ex)
            {
                _utils.WriteToFile("cQuarantineSpyware.UpdateQItemSpywareForCount.Cannot.update.qbackup.for.trackbackup" +
                                       ex.Message);
            }
        }

        /// <summary>
        /// Backing up registry items 
        /// </summary>
        /// <param name="oItem">FoundItems type item to be backedup up</param>
        private void BackupRegistryItem(cFoundItems oItem)
        {
            try
            {
                // Only items flagged IsParentId are backed up and queued. Any other item returns
                // without a backup or any registry change.
                if (oItem.IsParentId)
                {
                    if (_backedUpSpywareNames == null)
                        _backedUpSpywareNames = new List<string>();
                    // Creates or reuses the spyware folder and sets _quarantineCurrentLocation,
                    // which the .reg file path below depends on.
                    var nHashCode = oItem.SpywareName;
                    CreateQuarantineDir(ref nHashCode);
                    // A leading backslash is stripped so the join gives one separator. For
                    // example, Value_1 HKEY_CURRENT_USER with Value_2 \Software\X gives
                    // HKEY_CURRENT_USER\Software\X.
                    if (oItem.Value_2.StartsWith(@"\"))
                        oItem.Value_2 = oItem.Value_2.Substring(1);
                    var sRegistryKeyPath = string.Format(@"{0}\{1}", oItem.Value_1, oItem.Value_2);
                    var sRegistryValue = Convert.ToString(oItem.Value_3);
                    // An empty value name means the whole key is exported to RegKeyBackup.reg; a
                    // value name means one value goes into RegValueBackup.reg. All items of one
                    // spyware share these files.
                    var sRegistryFilePath = string.IsNullOrEmpty(sRegistryValue)
                        ? "RegKeyBackup.reg"
                        : "RegValueBackup.reg";
                    // For an add-value setting the value name is cleared, so the whole key is
                    // exported to its own RegAddValueBackup.reg file.
                    if (oItem.ActionToPerform == cEnums.eActionToPerform.AddValue &&
                        oItem.FoundArea == cEnums.eScanArea.WindowsSettings)
                    {
                        sRegistryValue = string.Empty;
                        sRegistryFilePath = "RegAddValueBackup.reg";
                    }

                    var sFullRegistryPath = Path.Combine(_quarantineCurrentLocation, sRegistryFilePath);
                    // If the backup fails, the item is not queued, so no registry data is deleted
                    // or changed without a backup.
                    if (!Backup_Restore_Registry(sFullRegistryPath, true, sRegistryKeyPath, sRegistryValue)) return;
                    // The row stores the archive path, the .reg file name as the entry name, and
                    // the .reg file's full path as the restore location, which restore extracts
                    // and imports.
                    if (File.Exists(sFullRegistryPath))
                    {
                        InsertQItemInDB(nHashCode,
                            _quarantineCurrentLocation + cGlobal.QuarantineArchiveExtension,
                            sRegistryFilePath,
                            sFullRegistryPath,
                            oItem.FoundType);
                        if (!_backedUpSpywareNames.Contains(nHashCode))
                            _backedUpSpywareNames.Add(nHashCode);
                    }

                    // Queued by area. Registry entries are deleted; Windows settings are changed,
                    // deleted or added according to ActionToPerform; any other area, such as
                    // RegistryValueData, is queued for a value change.
                    if (oItem.FoundArea == cEnums.eScanArea.Registry)
                    {
                        _registryItemsToDelete.Add(new KeyValuePair<string, string>(sRegistryKeyPath, sRegistryValue));
                    }
                    else if (oItem.FoundArea == cEnums.eScanArea.WindowsSettings)
                        switch (oItem.ActionToPerform)
                        {
                            case cEnums.eActionToPerform.ChangeValue:
                                _registryValuesToChange.Add(oItem);
                                break;
                            case cEnums.eActionToPerform.DeleteValue:
                                _registryItemsToDelete.Add(new KeyValuePair<string, string>(sRegistryKeyPath, sRegistryValue));
                                break;
                            case cEnums.eActionToPerform.AddValue:
                                _registryValuesToAdd.Add(oItem);
                                break;
                        }
                    else
                        _registryValuesToChange.Add(oItem);
                }
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(string.Format(
                    "cQuarantineSpyware.BackUpRegistry.Error.Getting.RegKey",
                    oItem.Value_2, ex.Message));
            }
        }

        /// <summary>
        /// Deletes the backed up registry values first and then the backed up keys, deepest first, and applies the pending windows settings.
        /// </summary>
        public void DeleteQurantineRegistryAfterBackupNew()
        {
            try
            {
                // Entries with an empty value name are whole keys. Ordering paths descending puts
                // a subkey such as HKLM\A\B ahead of HKLM\A, so children are removed before their
                // parent.
                var keysToDelete = _registryItemsToDelete.Where(x =>
                    string.IsNullOrEmpty(x.Value)
                ).OrderByDescending(x => x.Key).Select(x => x.Key).ToList();
                // Values run before keys. If a key went first, a value inside it would be gone and
                // its delete would fail into the native-clean fallback.
                var valuesToDelete = _registryItemsToDelete.Where(x =>
                    !string.IsNullOrEmpty(x.Value)
                ).OrderByDescending(x => x.Key).ToList();

                foreach (var keyPair in valuesToDelete)
                {
                    var sTopKeyPath = string.Empty;
                    var sSubKeyPath = string.Empty;
                    var sRegValue = string.Empty;

                    try
                    {
                        // Split at the first backslash. HKEY_LOCAL_MACHINE\SOFTWARE\Foo gives hive
                        // HKEY_LOCAL_MACHINE and subkey SOFTWARE\Foo; a path with no backslash
                        // throws and goes to the catch.
                        sTopKeyPath = keyPair.Key.Substring(0, keyPair.Key.IndexOf(@"\"));
                        sSubKeyPath = keyPair.Key.Substring(keyPair.Key.IndexOf(@"\") + 1);
                        sRegValue = Convert.ToString(keyPair.Value);
                        var rkDeleteSubKey = _utils.GetRegistryHive(sTopKeyPath);

                        // The value's key is opened writable. A missing key or a missing value is
                        // skipped without error.
                        rkDeleteSubKey = _utils.GetRegistryHive(sTopKeyPath).OpenSubKey(sSubKeyPath, true);

                        if (rkDeleteSubKey != null)
                            if (rkDeleteSubKey.GetValue(sRegValue) != null)
                            {
                                rkDeleteSubKey.DeleteValue(sRegValue);
                                rkDeleteSubKey.Close();
                            }
                    }
                    catch (SecurityException ex)
                    {
                        // On access denial the entry is registered for native cleaning. A
                        // successful registration sets the reboot flag, and a failed one is only
                        // logged.
                        if (!_nativeDelete.AddRegistryToNativeClean(string.Format(
                            "Software.Antivirus.live.Source.NordeZo.ScanEngine.Core.cQuarantineSpyware.scD2bQ2Pj0(string, string, string).001",
                            sTopKeyPath, sSubKeyPath, sRegValue)))
                            _utils.WriteToFile(string.Format(
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair" +
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair.eEexStrng",
                                keyPair.Key, ex.Message, keyPair.Value));
                        else if (!cGlobal.bRebootRequired)
                            cGlobal.bRebootRequired = true;
                    }
                    catch (Exception ex)
                    {
                        _utils.WriteToFile(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair",
                            keyPair.Key, ex.Message, keyPair.Value));
                        if (!_nativeDelete.AddRegistryToNativeClean(string.Format(
                            "cQuarantineSpyware.cY0wuffgvx(string, string, string).002003",
                            sTopKeyPath, sSubKeyPath, sRegValue)))
                            _utils.WriteToFile(string.Format(
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair" +
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair.eEexStrng",
                                keyPair.Key, ex.Message, keyPair.Value));
                        else if (!cGlobal.bRebootRequired)
                            cGlobal.bRebootRequired = true;
                    }
                }

                foreach (var key in keysToDelete)
                {
                    var sTopKeyPath = string.Empty;
                    var sSubKeyPath = string.Empty;
                    var sRegValue = string.Empty;

                    try
                    {
                        // Same split as for values: HKEY_CURRENT_USER\Software\A\B gives hive
                        // HKEY_CURRENT_USER and subkey Software\A\B.
                        sTopKeyPath = key.Substring(0, key.IndexOf(@"\"));
                        sSubKeyPath = key.Substring(key.IndexOf(@"\") + 1);
                        var rkDeleteSubKey = _utils.GetRegistryHive(sTopKeyPath);
                        var sKey = sSubKeyPath;
                        var sSubKey = string.Empty;
                        // Nested keys are deleted from their parent: Software\A\B opens Software\A
                        // writable and removes the B tree. A key directly under the hive is
                        // removed from the hive, after checking that it exists.
                        if (sKey.LastIndexOf("\\") > -1)
                        {
                            sKey = sSubKeyPath.Substring(0, sSubKeyPath.LastIndexOf("\\"));
                            sSubKey = sSubKeyPath.Substring(sSubKeyPath.LastIndexOf(@"\") + 1);
                            var rkCheckSubKey = rkDeleteSubKey.OpenSubKey(sKey, true);
                            if (rkCheckSubKey != null)
                            {
                                rkCheckSubKey.DeleteSubKeyTree(sSubKey);
                                rkCheckSubKey.Close();
                            }
                        }
                        else
                        {
                            if (rkDeleteSubKey != null)
                                if (rkDeleteSubKey.OpenSubKey(sSubKeyPath) != null)
                                {
                                    rkDeleteSubKey.DeleteSubKeyTree(sSubKeyPath);
                                    rkDeleteSubKey.Close();
                                }
                        }
                    }
                    catch (SecurityException ex)
                    {
                        if (!_nativeDelete.AddRegistryToNativeClean(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.Adding.Registrykey.for.Deletion",
                            sTopKeyPath, sSubKeyPath, sRegValue)))
                            _utils.WriteToFile(string.Format(
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.deleting.regKeypair" +
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.deleting.regKeypair.eEexStrng",
                                key, ex.Message));
                        else if (!cGlobal.bRebootRequired)
                            cGlobal.bRebootRequired = true;
                    }
                    catch (Exception ex)
                    {
                        _utils.WriteToFile(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.deleting.regKeypair",
                            key, ex.Message));
                        if (!_nativeDelete.AddRegistryToNativeClean(string.Format(
                            "cQuarantineSpyware.WZ3w5YvWkC(string, string, string).004005",
                            sTopKeyPath, sSubKeyPath, sRegValue)))
                            _utils.WriteToFile(string.Format(
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.deleting.regKeypair" +
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.deleting.regKeypair.eEexStrng",
                                key, ex.Message));
                        else if (!cGlobal.bRebootRequired)
                            cGlobal.bRebootRequired = true;
                    }
                }

                // Queues are emptied even when entries failed, since the failures were already
                // passed to native cleaning or logged.
                keysToDelete.Clear();
                valuesToDelete.Clear();
                _registryItemsToDelete.Clear();

                foreach (var item in _registryValuesToChange)
                    try
                    {
                        if (item.FoundArea == cEnums.eScanArea.WindowsSettings)
                        {
                            // The value kind follows Value_5. For example, "0" parses as an int
                            // and is written as DWord, while "C:\x" stays String.
                            var eKind = RegistryValueKind.DWord;
                            if (!int.TryParse(item.Value_5, out var iDefaultValue))
                                eKind = RegistryValueKind.String;
                            // On 64-bit Windows with ScanIn64View, the key is opened in the 64-bit
                            // view and the value is set only if a value with that name exists,
                            // compared case-insensitively. Otherwise Registry.SetValue writes it
                            // and creates the key if needed.
                            if (item.ScanIn64View && cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                            {
                                var mParentKey = RegistryOperation._openSubKey(_utils.GetRegistryHive(item.Value_1),
                                    item.Value_2, true,
                                    RegistryOperation.RegWow64Options.KEY_WOW64_64KEY);
                                if (mParentKey != null)
                                {
                                    if (mParentKey.GetValueNames()
                                            .FirstOrDefault(x => x.ToLower() == item.Value_3.ToLower()) !=
                                        null)
                                        mParentKey.SetValue(item.Value_3, item.Value_5, eKind);
                                    mParentKey.Close();
                                }
                            }
                            else
                            {
                                Registry.SetValue($"{item.Value_1}\\{item.Value_2}", item.Value_3, item.Value_5,
                                    eKind);
                            }

                            // The value is then mirrored to the other hive. HKEY_LOCAL_MACHINE
                            // items also touch HKEY_CURRENT_USER, and items under any other hive
                            // touch HKEY_LOCAL_MACHINE, but only where the value already exists.
                            var mSubParentKey = item.Value_1.ToLower() == Registry.LocalMachine.Name.ToLower()
                                ? Registry.CurrentUser
                                : Registry.LocalMachine;

                            if (mSubParentKey != null)
                            {
                                if (item.ScanIn64View && cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                                    mSubParentKey = RegistryOperation._openSubKey(mSubParentKey, item.Value_2,
                                        true,
                                        RegistryOperation.RegWow64Options.KEY_WOW64_64KEY);
                                else
                                    mSubParentKey = mSubParentKey.OpenSubKey(item.Value_2, true);

                                if (mSubParentKey != null)
                                {
                                    if (mSubParentKey.GetValueNames()
                                            .FirstOrDefault(x => x.ToLower() == item.Value_3.ToLower()) !=
                                        null)
                                        mSubParentKey.SetValue(item.Value_3, item.Value_5, eKind);
                                    mSubParentKey.Close();
                                }
                            }

                            // Desktop icon settings are refreshed by calling ShowHideIcons(false)
                            // after the value is written.
                            if (item.WindowsSettingSection == cEnums.eWindowsSettingSection.Show_Desktop_Icon)
                            {
                                var oDeskTopIcon = new RegistryUtils.cShowDeskTopIcons();
                                oDeskTopIcon.ShowHideIcons(false);
                            }

                            // A restart requirement wins. Log-off is flagged only when no reboot
                            // is pending at that point.
                            if (!cGlobal.bRebootRequired && item.RebootType == cEnums.eRestartType.Restart)
                                cGlobal.bRebootRequired = true;
                            if (!cGlobal.bLogOffRequired && !cGlobal.bRebootRequired &&
                                item.RebootType == cEnums.eRestartType.LogOff)
                                cGlobal.bLogOffRequired = true;
                        }
                        else
                        {
                            // Items that are not Windows settings, such as RegistryValueData, are
                            // always written as a String at the full key path, which
                            // Registry.SetValue creates when missing.
                            Registry.SetValue($"{item.Value_1}\\{item.Value_2}", item.Value_3, item.Value_5,
                                RegistryValueKind.String);
                        }
                    }
                    catch (Exception ex)
                    {
                        _utils.WriteToFile(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.writing.RegValue.for.windowssettings",
                            item.Value_2, ex.Message));
                    }

                _registryValuesToChange.Clear();

                foreach (var item in _registryValuesToAdd)
                    try
                    {
                        var key = _utils.GetRegistryHive(item.Value_1);
                        // On 64-bit Windows, add-value items open the key in the 64-bit view. A
                        // missing key is created with CreateSubKey in the default view, and a
                        // non-empty Value_3 is then written as a String.
                        if (item.ActionToPerform == cEnums.eActionToPerform.AddValue &&
                            cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                            key = RegistryOperation._openSubKey(key, item.Value_2, true,
                                RegistryOperation.RegWow64Options.KEY_WOW64_64KEY);
                        else
                            key = key.OpenSubKey(item.Value_2, true);
                        if (key == null)
                            key = _utils.GetRegistryHive(item.Value_1).CreateSubKey(item.Value_2);

                        if (!string.IsNullOrEmpty(item.Value_3))
                            key.SetValue(item.Value_3, item.Value_5, RegistryValueKind.String);
                    }
                    catch (Exception ex)
                    {
                        _utils.WriteToFile(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.deleting.Key",
                            item.Value_2, ex.Message));
                    }

                _registryValuesToAdd.Clear();
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(string.Format(
                    "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair",
                    this, ex.Message));
            }
        }

        /// <summary>
        /// Used to delete registry settings and copy their settings in temp files.
        /// </summary>
        public void DeleteQurantineRegistryAfterBackup()
        {
            try
            {
                // This is the variant QuarantineItem calls. It walks the queue in insertion order
                // and treats each entry as a whole key when its value name is empty, or as a
                // single value otherwise.
                foreach (var keyPair in _registryItemsToDelete)
                {
                    var sTopKeyPath = string.Empty;
                    var sSubKeyPath = string.Empty;
                    var sRegValue = string.Empty;
                    RegistryKey rkDeleteSubKey = null;
                    try
                    {
                        // For example, HKEY_LOCAL_MACHINE\SOFTWARE\Foo\Bar gives hive
                        // HKEY_LOCAL_MACHINE and subkey SOFTWARE\Foo\Bar, which is then split
                        // again into parent SOFTWARE\Foo and child Bar.
                        sTopKeyPath = keyPair.Key.Substring(0, keyPair.Key.IndexOf(@"\"));
                        sSubKeyPath = keyPair.Key.Substring(keyPair.Key.IndexOf(@"\") + 1);
                        sRegValue = Convert.ToString(keyPair.Value);
                        rkDeleteSubKey = _utils.GetRegistryHive(sTopKeyPath);
                        if (string.IsNullOrEmpty(sRegValue))
                        {
                            var sKey = sSubKeyPath;
                            var sSubKey = string.Empty;
                            if (sKey.LastIndexOf(@"\") > -1)
                            {
                                sKey = sSubKeyPath.Substring(0, sSubKeyPath.LastIndexOf(@"\"));
                                sSubKey = sSubKeyPath.Substring(sSubKeyPath.LastIndexOf(@"\") + 1);
                                try
                                {
                                    var rkCheckSubKey = rkDeleteSubKey.OpenSubKey(sKey, true);
                                    if (rkCheckSubKey != null)
                                    {
                                        rkCheckSubKey.DeleteSubKeyTree(sSubKey);
                                        rkCheckSubKey.Close();
                                    }
                                }
                                catch (Exception)
                                {
                                    // A failure opening the parent or deleting the tree is
                                    // swallowed here. Only when the hive text equals a fixed
                                    // constant do the raw Win32 calls retry the delete, using the
                                    // access mask shown.
                                    if (sTopKeyPath ==
                                        "Software.Antivirus.live.Source.NordeZo.ScanEngine.Core.cQuarantineSpyware.DeleteQurantineRegistryAfterBackup(string)!4148")
                                    {
                                        var nRegHandle = 0;
                                        cScanEngine.RegistryWOW6432.RegOpenKeyEx(cScanEngine.RegHive.HKEY_LOCAL_MACHINE,
                                            sKey, 0,
                                            0x00000100 | 0x00000004, out nRegHandle);
                                        // A zero handle means the open failed. The key is then
                                        // deleted by its full path with RegDeleteKeyEx instead of
                                        // RegDeleteTree through the handle.
                                        if (nRegHandle != 0)
                                            cScanEngine.RegistryWOW6432.RegDeleteTree((UIntPtr) (ulong) nRegHandle, sSubKey);
                                        else
                                            cScanEngine.RegistryWOW6432.RegDeleteKeyEx(
                                                cScanEngine.RegHive.HKEY_LOCAL_MACHINE, sSubKeyPath,
                                                256,
                                                0);
                                    }
                                }
                            }
                            else
                            {
                                if (rkDeleteSubKey != null)
                                    if (rkDeleteSubKey.OpenSubKey(sSubKeyPath) != null)
                                    {
                                        rkDeleteSubKey.DeleteSubKeyTree(sSubKeyPath);
                                        rkDeleteSubKey.Close();
                                    }
                            }
                        }
                        else
                        {
                            // Value entries open their key writable. A missing key or value is
                            // skipped silently, as in the New variant.
                            rkDeleteSubKey =
                                _utils.GetRegistryHive(sTopKeyPath).OpenSubKey(sSubKeyPath, true);

                            if (rkDeleteSubKey != null)
                                if (rkDeleteSubKey.GetValue(sRegValue) != null)
                                {
                                    rkDeleteSubKey.DeleteValue(sRegValue);
                                    rkDeleteSubKey.Close();
                                }
                        }
                    }
                    catch (SecurityException ex)
                    {
                        try
                        {
                            // On access denial, the root for the ownership change is chosen by two
                            // IndexOf tests on the hive text, with the enum default as the last
                            // case. Ownership and full control are then taken, and the same
                            // deletion is retried once.
                            var eRootKey = sTopKeyPath.IndexOf("cDefHkcu") == -1
                                ? cSecurity.ROOT_KEY.HKEY_LOCAL_MACHINE
                                : sTopKeyPath.IndexOf("cDefQE") == -1
                                    ? cSecurity.ROOT_KEY.HKEY_CURRENT_USER
                                    : default(cSecurity.ROOT_KEY);
                            TakeRegistryKeyOwnership(eRootKey, sSubKeyPath,
                                cSecurity.eInheritenceFlags.Container_Inherit);
                            if (string.IsNullOrEmpty(sRegValue))
                            {
                                var sKey = sSubKeyPath;
                                var sSubKey = string.Empty;
                                if (sKey.LastIndexOf(@"\") > -1)
                                {
                                    sKey = sSubKeyPath.Substring(0, sSubKeyPath.LastIndexOf(@"\"));
                                    sSubKey = sSubKeyPath.Substring(sSubKeyPath.LastIndexOf(@"\") + 1);
                                    // In this retry, rkDeleteSubKey is still the hive opened
                                    // before the exception, so nested keys are again removed from
                                    // their parent key.
                                    var rkCheckSubKey = rkDeleteSubKey.OpenSubKey(sKey, true);
                                    if (rkCheckSubKey != null)
                                    {
                                        rkCheckSubKey.DeleteSubKeyTree(sSubKey);
                                        rkCheckSubKey.Close();
                                    }
                                }
                                else
                                {
                                    if (rkDeleteSubKey != null)
                                        if (rkDeleteSubKey.OpenSubKey(sSubKeyPath) != null)
                                        {
                                            rkDeleteSubKey.DeleteSubKeyTree(sSubKeyPath);
                                            rkDeleteSubKey.Close();
                                        }
                                }
                            }
                            else
                            {
                                rkDeleteSubKey =
                                    _utils.GetRegistryHive(sTopKeyPath).OpenSubKey(sSubKeyPath, true);

                                if (rkDeleteSubKey != null)
                                    if (rkDeleteSubKey.GetValue(sRegValue) != null)
                                    {
                                        rkDeleteSubKey.DeleteValue(sRegValue);
                                        rkDeleteSubKey.Close();
                                    }
                            }
                        }
                        catch (Exception)
                        {
                            // If the retry also fails, the entry goes to native cleaning. Success
                            // there sets the reboot flag, and failure is logged with the original
                            // SecurityException message.
                            if (!_nativeDelete.AddRegistryToNativeClean(string.Format(
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.Add.to.native.clean" +
                                ".1326182629", sTopKeyPath, sSubKeyPath, sRegValue)))
                                _utils.WriteToFile(string.Format(
                                    "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair" +
                                    "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair.eEexStrng",
                                    keyPair.Key, ex.Message));
                            else if (!cGlobal.bRebootRequired)
                                cGlobal.bRebootRequired = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Other exceptions are logged and the entry is passed to native cleaning,
                        // which requests a reboot when registration succeeds.
                        _utils.WriteToFile(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair",
                            keyPair.Key, ex.Message));
                        if (!_nativeDelete.AddRegistryToNativeClean(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.Add.to.native.clean.66136" +
                            "8656", sTopKeyPath, sSubKeyPath, sRegValue)))
                            _utils.WriteToFile(string.Format(
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair" +
                                "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair.eEexStrng",
                                keyPair.Key, ex.Message));
                        else if (!cGlobal.bRebootRequired)
                            cGlobal.bRebootRequired = true;
                    }
                }

                // The delete queue is cleared whether or not each entry succeeded, so a later call
                // does not try them again.
                _registryItemsToDelete.Clear();

                // Value changes and additions below follow the same rules as in
                // DeleteQurantineRegistryAfterBackupNew, and each failure is logged without
                // stopping the loop.
                foreach (var item in _registryValuesToChange)
                    try
                    {
                        if (item.FoundArea == cEnums.eScanArea.WindowsSettings)
                        {
                            // For example, Value_5 "1" is written as DWord 1 and "yes" as String,
                            // because only the first parses as an int.
                            var eKind = RegistryValueKind.DWord;
                            if (!int.TryParse(item.Value_5, out var iDefaultValue))
                                eKind = RegistryValueKind.String;
                            if (item.ScanIn64View && cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                            {
                                var mParentKey = RegistryOperation._openSubKey(_utils.GetRegistryHive(item.Value_1),
                                    item.Value_2, true,
                                    RegistryOperation.RegWow64Options.KEY_WOW64_64KEY);
                                if (mParentKey != null)
                                {
                                    if (mParentKey.GetValueNames()
                                            .FirstOrDefault(x => x.ToLower() == item.Value_3.ToLower()) !=
                                        null)
                                        mParentKey.SetValue(item.Value_3, item.Value_5, eKind);
                                    mParentKey.Close();
                                }
                            }
                            else
                            {
                                Registry.SetValue($"{item.Value_1}\\{item.Value_2}", item.Value_3, item.Value_5,
                                    eKind);
                            }

                            // Mirrored to the opposite hive, HKEY_LOCAL_MACHINE to
                            // HKEY_CURRENT_USER and any other hive to HKEY_LOCAL_MACHINE, and
                            // written only where the value name already exists.
                            var mSubParentKey = item.Value_1.ToLower() == Registry.LocalMachine.Name.ToLower()
                                ? Registry.CurrentUser
                                : Registry.LocalMachine;

                            if (mSubParentKey != null)
                            {
                                if (item.ScanIn64View && cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                                    mSubParentKey = RegistryOperation._openSubKey(mSubParentKey, item.Value_2,
                                        true,
                                        RegistryOperation.RegWow64Options.KEY_WOW64_64KEY);
                                else
                                    mSubParentKey = mSubParentKey.OpenSubKey(item.Value_2, true);

                                if (mSubParentKey != null)
                                {
                                    if (mSubParentKey.GetValueNames()
                                            .FirstOrDefault(x => x.ToLower() == item.Value_3.ToLower()) !=
                                        null)
                                        mSubParentKey.SetValue(item.Value_3, item.Value_5, eKind);
                                    mSubParentKey.Close();
                                }
                            }

                            if (item.WindowsSettingSection == cEnums.eWindowsSettingSection.Show_Desktop_Icon)
                            {
                                var oDeskTopIcon = new RegistryUtils.cShowDeskTopIcons();
                                oDeskTopIcon.ShowHideIcons(false);
                            }

                            // A Restart item sets the reboot flag. LogOff is recorded only while
                            // no reboot is pending.
                            if (!cGlobal.bRebootRequired && item.RebootType == cEnums.eRestartType.Restart)
                                cGlobal.bRebootRequired = true;
                            if (!cGlobal.bLogOffRequired && !cGlobal.bRebootRequired &&
                                item.RebootType == cEnums.eRestartType.LogOff)
                                cGlobal.bLogOffRequired = true;
                        }
                        else
                        {
                            Registry.SetValue($"{item.Value_1}\\{item.Value_2}", item.Value_3, item.Value_5,
                                RegistryValueKind.String);
                        }
                    }
                    catch (Exception ex)
                    {
                        _utils.WriteToFile(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.writing.RegValue" +
                            ".for.windows.settings", item.Value_2, ex.Message));
                    }

                _registryValuesToChange.Clear();

                // Added values use the 64-bit view on 64-bit Windows, create the key when it is
                // missing, and are written as String only when Value_3 names a value.
                foreach (var item in _registryValuesToAdd)
                    try
                    {
                        var key = _utils.GetRegistryHive(item.Value_1);
                        if (item.ActionToPerform == cEnums.eActionToPerform.AddValue &&
                            cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                            key = RegistryOperation._openSubKey(key, item.Value_2, true,
                                RegistryOperation.RegWow64Options.KEY_WOW64_64KEY);
                        else
                            key = key.OpenSubKey(item.Value_2, true);
                        if (key == null)
                            key = _utils.GetRegistryHive(item.Value_1).CreateSubKey(item.Value_2);

                        if (!string.IsNullOrEmpty(item.Value_3))
                            key.SetValue(item.Value_3, item.Value_5, RegistryValueKind.String);
                    }
                    catch (Exception ex)
                    {
                        _utils.WriteToFile(string.Format(
                            "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.deleting.Key",
                            item.Value_2, ex.Message));
                    }

                _registryValuesToAdd.Clear();
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(string.Format(
                    "cQuarantineSpyware.DeleteQurantineRegistryAfterBackup.Error.removing.keypair",
                    this, ex.Message));
            }
        }

        /// <summary>
        /// Backs up one or more keys and values in the registry to a .reg file, or restores a .reg file into the registry.
        /// </summary>
        /// <param name="RegistryFilePath">Path of the .reg file that holds the registry values</param>
        /// <param name="Backup">True to back up, false to restore</param>
        /// <param name="RegKey">Key path key</param>
        /// <param name="RegVal">value inside a key needed to delete</param>
        /// <returns>True if success and false if failure</returns>
        public bool Backup_Restore_Registry(string RegistryFilePath, bool Backup, string RegKey, string RegVal)
        {
            // Returns true when reg.exe exits with 0, or when a single value is handled in-process
            // even if the key or value is missing. It returns false on a non-zero exit or any
            // exception.
            var bSuccess = false;
            var sRegKeyValue = string.Empty;
            var sTempFilePath = string.Empty;
            try
            {
                // Validate reg value
                var sFilenName = string.IsNullOrEmpty(RegVal) ? "ValueBackup.reg" : "keyStringbackup.reg";

                // get command line arguments
                var w32SystemFolder = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM);
                // On 64-bit Windows, reg.exe is taken from the folder returned for CSIDL_SYSTEMX86
                // instead of CSIDL_SYSTEM.
                if (cWin32APIs.GetPlatform().Equals(cEnums.Platform.X64))
                    w32SystemFolder = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEMX86);
                var arguments = string.Empty;
                // Arguments are built only for whole-key backups and for restores. A single-value
                // backup never starts reg.exe.
                if (Backup)
                {
                    if (string.IsNullOrEmpty(RegVal))
                    {
                        // Embedded double quotes in the key path are escaped with a backslash
                        // inside the quoted argument.
                        arguments = string.Format("{0} \"{1}\"", RegistryFilePath, RegKey?.Replace("\"", "\\\""));
                        // If the .reg file already exists, the export goes to ValueBackup.reg in a
                        // new random temp folder. Its bytes are then written to the existing
                        // target below, instead of reg.exe writing to the target itself.
                        if (File.Exists(RegistryFilePath))
                        {
                            sTempFilePath = Path.Combine(_utils.GetTempExtPathWithRandID(true),
                                sFilenName);
                            arguments = string.Format("{0} \"{1}\"", sTempFilePath, RegKey?.Replace("\"", "\\\""));
                        }
                    }
                }
                else
                {
                    // A restore passes only the quoted .reg path to reg.exe.
                    arguments = string.Format("\"{0}\"", RegistryFilePath);
                }

                // An empty RegVal selects the reg.exe route for both backup and restore. A named
                // value takes the in-process export in the else branch.
                if (string.IsNullOrEmpty(RegVal))
                {
                    // Backup or restore
                    if (_utils.ExecuteProcess(Path.Combine(w32SystemFolder, "reg.exe"),
                            arguments, false, true, true) != 0)
                    {
                        // A non-zero exit leaves bSuccess false for both backup and restore.
                        if (Backup)
                        {
                            Console.WriteLine("cQuarantineSpyware.Ir94y26QKt");
                            if (!Console.ReadLine().ToLower()
                                    .Contains(
                                        "Software.Antivirus.live.Source.NordeZo.ScanEngine.Core.cQuarantineSpyware.GGPTGfk3mC(string, string, string)!2440"))
                                bSuccess = false;
                        }
                    }
                    else
                    {
                        if (Backup)
                        {
                            // After a successful export, the bytes are read from the temp file
                            // when one was used, otherwise from the target itself. The source is
                            // then deleted, and the bytes are written to RegistryFilePath through
                            // WriteToRegFile.
                            var sSourceFile = RegistryFilePath;
                            var bCheckFileSystem = false;
                            if (!string.IsNullOrEmpty(sTempFilePath))
                            {
                                sSourceFile = sTempFilePath;
                                bCheckFileSystem = true;
                            }

                            if (File.Exists(sSourceFile))
                            {
                                var bSourceByteArray = _utils.ReadFromFileAsBinary(sSourceFile,
                                    bCheckFileSystem);
                                File.Delete(sSourceFile);
                                _utils.WriteToRegFile(bSourceByteArray, RegistryFilePath, bCheckFileSystem);
                                // The random temp folder is removed once it holds no files.
                                if (!string.IsNullOrEmpty(sTempFilePath) &&
                                    Directory.GetFiles(Path.GetDirectoryName(sSourceFile)).Length == 0)
                                    Directory.Delete(Path.GetDirectoryName(sSourceFile), bCheckFileSystem);
                            }

                            bSuccess = true;
                        }
                        else
                        {
                            // After a successful import the .reg file is deleted, so a restored
                            // registry backup leaves no file behind.
                            if (File.Exists(RegistryFilePath))
                                File.Delete(RegistryFilePath);
                            bSuccess = true;
                        }
                    }
                }
                else
                {
                    // Single values are exported in-process. RegKey is split at its first
                    // backslash; for example, HKEY_CURRENT_USER\Software\X gives HKEY_CURRENT_USER
                    // and Software\X, and the key is opened read-only.
                    var sSubKeyPath = RegKey.Substring(0, RegKey.IndexOf(@"\"));
                    var sSubKey = RegKey.Substring(RegKey.IndexOf(@"\") + 1);
                    var rkTopExportKey = _utils.GetRegistryHive(sSubKeyPath).OpenSubKey(sSubKey);
                    if (rkTopExportKey != null)
                    {
                        var oValue = rkTopExportKey.GetValue(RegVal);
                        if (oValue != null)
                        {
                            var eValueKind = rkTopExportKey.GetValueKind(RegVal);
                            // A new file starts with the Windows Registry Editor Version 5.00
                            // header and a blank line. Text for an existing file starts with a
                            // line break instead, followed by the key line and the value line.
                            sRegKeyValue = File.Exists(RegistryFilePath)
                                ? Environment.NewLine + RegKey + Environment.NewLine
                                : "Windows Registry Editor Version 5.00" + Environment.NewLine +
                                  Environment.NewLine + RegKey + Environment.NewLine;
                            sRegKeyValue += GetRegistryValueString(RegVal, oValue, eValueKind);
                            var bBackUpByteArray = Encoding.UTF8.GetBytes(sRegKeyValue);
                            _utils.WriteToRegFile(bBackUpByteArray, RegistryFilePath, false);
                            rkTopExportKey.Close();
                            rkTopExportKey = null;
                        }
                    }

                    // A missing key or value still returns true, with nothing written for it.
                    bSuccess = true;
                }
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(string.Format(
                    "cQuarantineSpyware.Ihcq8faz6T(string, string, string).6-524545.1",
                    RegistryFilePath, RegKey, ex.Message));
            }

            return bSuccess;
        }

        /// <summary>
        /// Converts the registry value to its .reg file text based upon the value kind.
        /// </summary>
        /// <param name="RegValueName">Registry value name</param>
        /// <param name="RegValue">Registry value object</param>
        /// <param name="oRegValueKind">Type of registry valuw</param>
        /// <returns>Registry value in string format</returns>
        public string GetRegistryValueString(string RegValueName, object RegValue,
            RegistryValueKind oRegValueKind)
        {
            // An empty string also comes back when formatting throws, for example a Binary kind
            // whose value is not a byte array; the exception is logged.
            var sRegKeyValue = string.Empty;
            try
            {
                switch (oRegValueKind)
                {
                    case RegistryValueKind.Binary:
                        // Binary bytes {0x01, 0xAB} become "Name"=hex:01,AB, because BitConverter
                        // gives 01-AB and the dashes are replaced with commas.
                        sRegKeyValue = string.Format("\"{0}\"={1}:{2}", RegValueName,
                            "hex",
                            BitConverter.ToString((byte[]) RegValue).Replace("-", ","));
                        break;
                    case RegistryValueKind.DWord:
                        // The value's default text follows dword:; for example, 16 gives
                        // "Name"=dword:16.
                        sRegKeyValue = $"\"{RegValueName}\"=dword:{RegValue}";
                        break;
                    case RegistryValueKind.ExpandString:
                        // Expandable strings become UTF-16LE bytes with a terminating null; for
                        // example, %A% gives hex(2):25,00,41,00,25,00,00,00.
                        sRegKeyValue = string.Format("\"{0}\"=hex(2):{1}", RegValueName, BitConverter.ToString(Encoding.Unicode.GetBytes(RegValue + "\0")).Replace("-", ","));
                        break;
                    case RegistryValueKind.MultiString:
                        // Multi-strings are joined with nulls and end with two more; for example,
                        // {"a","b"} gives hex(7):61,00,00,00,62,00,00,00,00,00.
                        sRegKeyValue = string.Format("\"{0}\"=hex(7):{1}", RegValueName, BitConverter.ToString(Encoding.Unicode.GetBytes(string.Join("\0", (string[])RegValue) + "\0\0")).Replace("-", ","));
                        break;
                    case RegistryValueKind.String:
                        // Backslashes are doubled; for example, C:\x becomes "Name"="C:\\x".
                        sRegKeyValue = string.Format("\"{0}\"=\"{1}\"", RegValueName,
                            RegValue.ToString().Replace(@"\", @"\\"));
                        break;
                    case RegistryValueKind.Unknown:
                        // The Unknown kind writes the value's text after the equals sign. QWord,
                        // None and any other kind leave the result empty.
                        sRegKeyValue = string.Format("\"{0}\"={1}", RegValueName, RegValue);
                        break;
                }
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(string.Format(
                    "cQuarantineSpyware.Nl0q9FEdDq(string, object, int).GFmqKjuV8lA-19961996.1.1",
                    this, ex.Message, RegValueName));
            }

            return sRegKeyValue;
        }

        /// <summary>
        /// Compresses every quarantine folder into its archive.
        /// </summary>
        /// <returns></returns>
        public bool CompressQuarantineSpyware()
        {
            // Reads the _quarantineLocation field directly, so it is set only once the
            // QuarantineLocation property has been read or assigned. Each subfolder becomes an
            // archive named after the folder plus the extension, placed beside it.
            var oDirs = Directory.GetDirectories(_quarantineLocation);
            foreach (var qZipDir in oDirs)
                _zip.CreateArchive($"{qZipDir}{cGlobal.QuarantineArchiveExtension}",
                    qZipDir);
            // Returns true after the loop. The CreateArchive results are not checked.
            return true;
        }

        /// <summary>
        /// Compresses the selected spyware directory and returns the reply
        /// </summary>
        /// <param name="sSpywareName">Spyware name</param>
        /// <returns>True if success and false if failure</returns>
        public bool CompressQuarantineSpyware(string sSpywareName)
        {
            try
            {
                // Encodes the name the same way as CreateQuarantineDir, so the path matches the
                // folder the items were copied into.
                sSpywareName = _utils.EncodeSpywareName(sSpywareName);
                var sFilePath = Path.Combine(_quarantineLocation, sSpywareName);
                // Sets the shared zip object's level to Lowest. The setting stays for later
                // archives made with the same object.
                _zip.Compressionlevel = CompressionLevel.Lowest;
                return _zip.CreateArchive(sFilePath + cGlobal.QuarantineArchiveExtension, sFilePath,
                    true);
            }
            catch (Exception ex)
            {
                _utils.WriteToFile("cQuarantineSpyware.GBADI3s7V7(string).002-88047.045007.002-20048.065.006.1.1.1.001-24004800048.001-208399.001" +
                                       ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the quarantined items, reading the contents of backed up files from their archives.
        /// </summary>
        /// <returns>List of quarantined items</returns>
        public List<cFoundItems> GetQuarantineList()
        {
            var oGroupedList = new List<cFoundItems>();
            try
            {
                // Registry-type rows come first. Each becomes an item whose DisplayValue is the
                // decoded restore location, which is the .reg path, and whose SpywareName holds
                // the decoded archive path.
                var daList =
                    _sqlite.SelectData("select * from qBackup where QItemDBType = '" +
                                          _utils.EncryptString(cEnums.eDbType.Registry.ToString()) + "'");
                for (var nIndex = 0; nIndex < daList.Tables[0].Rows.Count; nIndex++)
                {
                    var oFoundItem = new cFoundItems();
                    oFoundItem.FoundType =
                        (cEnums.eDbType) Enum.Parse(typeof(cEnums.eDbType),
                            _utils.EncryptString(daList.Tables[0].Rows[nIndex]["QItemDBType"].ToString()));
                    oFoundItem.DisplayValue =
                        _utils.EncryptString(daList.Tables[0].Rows[nIndex]["QItemRestoreLocation"].ToString());
                    oFoundItem.SpywareName =
                        _utils.EncryptString(daList.Tables[0].Rows[nIndex]["QBackupLocation"].ToString());
                    oGroupedList.Add(oFoundItem);
                }

                daList.Dispose();


                // Then each non-registry row's entry is extracted into a new random temp folder,
                // read as text, and shown with its whitespace removed.
                var daListfiles =
                    _sqlite.SelectData("select * from qBackup where QItemDBType != '" +
                                          _utils.EncryptString(cEnums.eDbType.Registry.ToString()) + "'");
                for (var nIndex = 0; nIndex < daListfiles.Tables[0].Rows.Count; nIndex++)
                {
                    var sBackupFileName =
                        _utils.EncryptString(daListfiles.Tables[0].Rows[nIndex]["QBackupLocation"].ToString());
                    var sMd5DecodedHashCode =
                        _utils.EncryptString(daListfiles.Tables[0].Rows[nIndex]["QItemNewName"].ToString());

                    // Create a temp folder and extract the backed up file into it
                    var sQuarantineLocation = _utils.GetTempExtPathWithRandID(true);

                    // The entry name stored in QItemNewName is also the name of the extracted
                    // file.
                    var sExtractedFilePath = Path.Combine(sQuarantineLocation, sMd5DecodedHashCode);
                    _zip.ExtractArchiveFiles(sBackupFileName, sQuarantineLocation,
                        sMd5DecodedHashCode, sMd5DecodedHashCode, string.Empty, false, false);
                    // A missing extracted file adds nothing for that row, and the loop goes on to
                    // the next.
                    if (File.Exists(sExtractedFilePath))
                    {
                        var sRegKeyValues = _utils.ReadFromFile(sExtractedFilePath);
                        // The pattern \s+ removes every whitespace run, line breaks included, so
                        // the content shows as one unbroken string.
                        sRegKeyValues = Regex.Replace(sRegKeyValues, @"\s+", string.Empty);
                        sRegKeyValues = sRegKeyValues.TrimEnd();

                        var oFoundItemReg = new cFoundItems();
                        oFoundItemReg.FoundType =
                            (cEnums.eDbType) Enum.Parse(typeof(cEnums.eDbType),
                                _utils.EncryptString(daListfiles.Tables[0]
                                    .Rows[nIndex]["QItemDBType"].ToString()));
                        oFoundItemReg.DisplayValue = sRegKeyValues;
                        oFoundItemReg.SpywareName =
                            _utils.EncryptString(daListfiles.Tables[0].Rows[nIndex]["QBackupLocation"].ToString());
                        oGroupedList.Add(oFoundItemReg);
                    }

                    // The temp folder is deleted for every row, including when extraction produced
                    // nothing.
                    Directory.Delete(sQuarantineLocation, true);
                }

                daListfiles.Dispose();
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(this + "cQuarantineSpyware.xJHSJbUbe0.GetQuarantineList().2222004801002800048003002" +
                                       ex.Message);
            }

            return oGroupedList;
        }

        /// <summary>
        /// Loads existing quarantine items for display
        /// </summary>
        /// <returns>Dataset containing list of quarantined items and q masters</returns>
        public DataSet GetGroupedQuarantineList()
        {
            // Each row is one backup item joined with its master columns. Only SpywareName is
            // decoded here; the qBackUp columns stay as stored.
            var oQData = _sqlite.SelectData("select * from qmaster q join qbackup b on q.qmid = b.qmid");
            if (oQData.Tables.Count > 0)
                for (var nIndex = 0; nIndex < oQData.Tables[0].Rows.Count; nIndex++)
                    oQData.Tables[0].Rows[nIndex]["SpywareName"] =
                        _utils.EncryptString(oQData.Tables[0].Rows[nIndex]["SpywareName"].ToString());
            return oQData;
        }

        /// <summary>
        /// Used to restore selected spyware/Malware etc items from quarantine location
        /// </summary>
        /// <param name="sNameFromUser">Name of selected Spyware from UI</param>
        /// <returns>true if success and false if failed</returns>
        public bool QuarantineRestoreItems(string sNameFromUser)
        {
            var bSuccess = true;
            try
            {
                // Raised before any row is read, so the UI can show the restore has started.
                oShowQuarantineRestoreInitEvent?.Invoke(
                    cResourceManager.LoadString("cQuarantineSpyware.DSYSxWUKbB5p5lsSp5uV26"));

                // Needed by RestoreQuarantineItem to detect duplicate restore paths. It is cleared
                // and set to null in finally.
                if (_processedItemPaths == null) _processedItemPaths = new List<string>();

                var sQuery = string.Empty;
                if (!string.IsNullOrEmpty(sNameFromUser))
                {
                    // Several names separated by ';' become an IN list. For example, "A;B" gives
                    // and q.SpywareName in ('A encoded','B encoded'), with each single quote
                    // doubled.
                    if (sNameFromUser.Contains(";"))
                    {
                        var toRestore = sNameFromUser.Split(';');
                        var sSelectedIds = new StringBuilder();
                        toRestore.All(x =>
                        {
                            sSelectedIds.Append("'" + _utils.EncryptString(x)?.Replace("'", "''") + "',");
                            return true;
                        });
                        // Drops the trailing comma left after the last name.
                        sSelectedIds.Remove(sSelectedIds.Length - 1, 1);
                        sQuery = $"and q.SpywareName in ({sSelectedIds})";
                    }
                    else
                    {
                        sQuery = "and q.SpywareName='" + _utils.EncryptString(sNameFromUser)?.Replace("'", "''") + "'";
                    }
                }
                else if (oAskForConfirmationEvent != null)
                {
                    // An empty name means all items. With a handler, a no reports a message and
                    // returns false; without a handler, every item is restored.
                    if (!oAskForConfirmationEvent(
                            cResourceManager.LoadString("cQuarantineSpyware.ChWNw7DO9G2r1KYhVn3X25")))
                    {
                        ExposeQRDelegateProperties(
                            cResourceManager.LoadString(
                                "cQuarantineSpyware.XOifnhwQrn0NXEU7me3I7DKXKAGXK7VLJuMAMPNyKrb4"), true, string.Empty,
                            0, 0);
                        return false;
                    }
                }

                // sQuery is empty when restoring everything, so the join returns every backup row.
                var oDataSetMaster = _sqlite.SelectData(
                    "select * from qmaster q join qbackup b on q.qmid = b.qmid " + sQuery);
                if (oDataSetMaster.Tables[0].Rows.Count > 0)
                {
                    for (var nIndex = 0; nIndex < oDataSetMaster.Tables[0].Rows.Count; nIndex++)
                    {
                        while (_pauseQuarantine) Thread.Sleep(200);

                        // Abort returns false at once. Rows already restored stay restored, and
                        // later rows remain in the database.
                        if (_abortQuarantine)
                            return false;
                        var oDataRow = oDataSetMaster.Tables[0].Rows[nIndex];
                        // The stored name is decoded, then encoded like a folder name, before it
                        // is shown and used as the master-cache key.
                        var sName = _utils.EncodeSpywareName(
                            _utils.EncryptString(oDataRow["SpywareName"].ToString()));
                        // One failed row marks the run as failed, but the loop goes on with the
                        // remaining rows.
                        if (!RestoreQuarantineItem(oDataRow, sName, nIndex, oDataSetMaster.Tables[0].Rows.Count))
                            bSuccess = false;
                    }

                    if (bSuccess)
                        oShowQuarantineRestoreFinishedEvent?.Invoke(cResourceManager.LoadString(
                            "cQuarantineSpyware.WxrEDlWmY6MFObL3LE6n11Wx4SlEBbqgDBRjyj4UUt0"));
                    else
                        oShowQuarantineRestoreFinishedEvent?.Invoke(
                            cResourceManager.LoadString("cQuarantineSpyware.DSYSxWUKbB5p5lsSp5uV26"));
                }
                else
                {
                    // With no matching rows, a qmaster delete built from the same filter is
                    // issued, and the given names are removed from the master-id cache.
                    _sqlite.deleteData(
                        "delete from qmaster where qmid in (select qmid from qbackup b where " +
                        sQuery.Replace("q.SpywareName=", ""));
                    if (_quarantineMasterIds != null)
                    {
                        var list = sNameFromUser.Split(';').ToList();

                        _quarantineMasterIds = _quarantineMasterIds.Where(x => !list.Contains(x.Key))
                            .ToDictionary(m => m.Key, m => m.Value);
                    }

                    oShowQuarantineRestoreFinishedEvent?.Invoke(
                        cResourceManager.LoadString("cQuarantineSpyware.b1HcByizsb0j0qsUeh5Y2245gcqmnAsVETPD1uHvj0u"));
                }

                oDataSetMaster.Dispose();
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(string.Format(
                    "cQuarantineSpyware.Ihcq8faz6T(string, string, string).6-524545.1.1",
                    sNameFromUser, ex.Message));
            }
            finally
            {
                // Cleared on every exit, including aborts and exceptions, so the next run starts
                // with no remembered paths.
                if (_processedItemPaths != null)
                {
                    _processedItemPaths.Clear();
                    _processedItemPaths = null;
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Restores spyware items
        /// </summary>
        /// <param name="m_QMasterRow"></param>
        /// <param name="sSpywareName"></param>
        /// <param name="nItemCounter"></param>
        /// <param name="nTotalCount"></param>
        /// <returns></returns>
        internal bool RestoreQuarantineItem(DataRow m_QMasterRow, string sSpywareName, int nItemCounter, int nTotalCount)
        {
            // Returns false when the disk check, the extraction or the registry import fails. It
            // needs _processedItemPaths set by the caller, since a null list throws here and
            // yields false.
            var bSuccess = true;
            try
            {
                var nQId = Convert.ToInt32(m_QMasterRow["qmid"]);
                // Every column is decoded through EncryptString. The backup location text is
                // lowercased before decoding.
                var sRestoreFilePath = _utils.EncryptString(m_QMasterRow["QItemRestoreLocation"].ToString());
                var sBackupFileName = _utils
                    .EncryptString(m_QMasterRow["QBackupLocation"].ToString().ToLower());

                var sMd5DecodedHashCode =
                    _utils.EncryptString(m_QMasterRow["QItemNewName"].ToString());

                var sDbValueType = _utils.EncryptString(m_QMasterRow["QItemDBType"].ToString());
                var eDbValueType = (cEnums.eDbType) Enum.Parse(typeof(cEnums.eDbType), sDbValueType);
                // For example, C:\dir\app.exe splits into fPath C:\dir and sKeyName app.exe, the
                // target folder and file name used for extraction.
                var fPath = Path.GetDirectoryName(sRestoreFilePath);
                var sKeyName = Path.GetFileName(sRestoreFilePath);

                // Skip if the drive letter is not valid.
                if (!cWin32APIs.IsMinDiskAvalaible(Path.GetPathRoot(sRestoreFilePath)))
                {
                    // When the disk check on the path root fails, the item is skipped with a
                    // message, its row is kept, and false is returned.
                    _utils.WriteToFile(
                        string.Format(
                            "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).002-1445451144514-1555157225002-1445451144514-1555157225",
                            sSpywareName,
                            cResourceManager.LoadString(
                                "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).002-1555155243002-1555155243"))
                    );

                    ExposeQRDelegateProperties(
                        cResourceManager.LoadString(
                            "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).002-16016150160160160160950160"),
                        true,
                        sSpywareName, nItemCounter + 1, nTotalCount);
                    Thread.Sleep(100);
                    return false;
                }

                // A second row with the same restore path in this run is not extracted again. All
                // qBackUp rows of its master id are deleted, and it is reported as already
                // restored.
                if (!_processedItemPaths.Contains(sRestoreFilePath))
                    _processedItemPaths.Add(sRestoreFilePath);
                else
                {
                    _sqlite.deleteData("delete from qBackup where QMId = " + m_QMasterRow["qmid"]);
                    ExposeQRDelegateProperties(
                        string.Format(
                            cResourceManager.LoadString(
                                "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).Already.Restored.002-18011160018011160001"),
                            sSpywareName),
                        true, sSpywareName, nItemCounter + 1, nTotalCount);
                    DeleteSpywareFromQMasterIfBlank(nQId, sSpywareName);
                    return true;
                }

                // Folders are recreated empty when missing, and their row is deleted by
                // QItemNewName. A folder that already exists leaves its row in place.
                if (eDbValueType.Equals(cEnums.eDbType.Folders))
                {
                    if (!Directory.Exists(sRestoreFilePath))
                    {
                        Directory.CreateDirectory(sRestoreFilePath);
                        _sqlite.deleteData("delete from qBackup where QItemNewName = " +
                                              m_QMasterRow["QItemNewName"]);
                        ExposeQRDelegateProperties(
                            string.Format(
                                cResourceManager.LoadString(
                                    "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).Restored.002-832586174832832586174832"),
                                sSpywareName), true, sSpywareName, nItemCounter + 1, nTotalCount);
                    }
                }
                else if (_zip.ExtractArchiveFiles(sBackupFileName,
                             fPath, sKeyName, sMd5DecodedHashCode, string.Empty, true, true))
                {
                    // Other items were extracted from the archive: the entry named by QItemNewName
                    // went into fPath as sKeyName.
                    if (eDbValueType.Equals(cEnums.eDbType.Registry))
                    {
                        // Registry backups were extracted to their .reg path. The import runs
                        // reg.exe and deletes the .reg file; an emptied folder is then removed and
                        // the master's rows deleted.
                        if (Backup_Restore_Registry(sRestoreFilePath, false, string.Empty, string.Empty))
                        {
                            if (Directory.Exists(fPath) && Directory.GetFiles(fPath).Length == 0)
                                Directory.Delete(fPath, true);
                            _sqlite.deleteData("delete from qBackup where QMId = " +
                                                  m_QMasterRow["QMId"]);
                            ExposeQRDelegateProperties(
                                string.Format(
                                    cResourceManager.LoadString(
                                        "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).Restored.From.quarantine.002-152015216152152152150095"),
                                    sSpywareName), true, sSpywareName, nItemCounter + 1, nTotalCount);
                        }
                        else
                        {
                            ExposeQRDelegateProperties(
                                string.Format(
                                    cResourceManager.LoadString(
                                        "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).002-17541353475454135347"),
                                    sSpywareName), true, sSpywareName, nItemCounter + 1, nTotalCount);
                            bSuccess = false;
                        }
                    }
                    else
                    {
                        // For files, the row with this new name is deleted once extraction has
                        // succeeded.
                        _sqlite.deleteData("delete from qBackup where QItemNewName = " +
                                              m_QMasterRow["QItemNewName"]);
                        ExposeQRDelegateProperties(
                            string.Format(
                                cResourceManager.LoadString(
                                    "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).Restored.From.quarantine.002-832586174832832586174832"),
                                sSpywareName), true, sSpywareName, nItemCounter + 1, nTotalCount);
                    }
                }
                else
                {
                    // Extraction failed: all rows of this master id are still deleted, and the row
                    // counts as failed.
                    _sqlite.deleteData("delete from qBackup where QMId = " +
                                          m_QMasterRow["QMId"]);
                    ExposeQRDelegateProperties(
                        string.Format(
                            cResourceManager.LoadString(
                                "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).001-0100111111111"),
                            eDbValueType, sSpywareName), true, sSpywareName, nItemCounter + 1,
                        nTotalCount);
                    bSuccess = false;
                }

                // Drops the master row once no backup rows refer to it.
                DeleteSpywareFromQMasterIfBlank(nQId, sSpywareName);
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(string.Format(
                    "cQuarantineSpyware.FAdg9O1oaR(object, string, int, int).002-172491172160-10018401840",
                    sSpywareName, ex.Message));
                bSuccess = false;
            }

            return bSuccess;
        }

        public void DeleteSpywareFromQMasterIfBlank(int sSpywareMasterId, string sSpywareName)
        {
            try
            {
                // Counts the qBackUp rows for the id. At zero, the qMaster row and the cache entry
                // keyed by sSpywareName are both removed.
                if (_sqlite.getCount("qBackUp", "Top 1",
                        "where qMid = " + sSpywareMasterId) == 0)
                {
                    _sqlite.deleteData("Delete from qMaster where qmId = " +
                                          sSpywareMasterId);
                    if (_quarantineMasterIds != null)
                        _quarantineMasterIds.Remove(sSpywareName);
                }
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(
                    string.Format(
                        "cQuarantineSpyware.DeleteSpywareFromQMasterIfBlank(int, string).002-4419441219-123445642333333144192333333202002",
                        sSpywareName, ex.Message));
            }
        }

        /// <summary>
        /// Used to delete one or more quarantined items from quarantine folder
        /// </summary>
        /// <param name="sNameFromUser">Spyware name</param>
        public void QuarantineDeleteItems(string sNameFromUser)
        {
            try
            {
                oShowQuarantineDeleteInitEvent?.Invoke(
                    cResourceManager.LoadString("cQuarantineSpyware.n8Dq42IGmcIO29BDLQxs25"));

                // Reset for each run. A duplicate of a restore path already seen in this run only
                // loses its rows.
                if (_processedItemPaths == null)
                    _processedItemPaths = new List<string>();
                else
                    _processedItemPaths.Clear();
                var sQuery = string.Empty;
                DataSet oDataSetMaster;
                if (!string.IsNullOrEmpty(sNameFromUser))
                {
                    // Builds the same single-name or IN-list filter as QuarantineRestoreItems,
                    // with each name encoded and its single quotes doubled.
                    if (sNameFromUser.Contains(";"))
                    {
                        var toRestore = sNameFromUser.Split(';');
                        var sSelectedIds = new StringBuilder();
                        toRestore.All(x =>
                        {
                            sSelectedIds.Append("'" + _utils.EncryptString(x)?.Replace("'", "''") + "',");
                            return true;
                        });
                        sSelectedIds.Remove(sSelectedIds.Length - 1, 1);
                        sQuery = $"and q.SpywareName in ({sSelectedIds})";
                    }
                    else
                    {
                        sQuery = "and q.SpywareName='" + _utils.EncryptString(sNameFromUser)?.Replace("'", "''") + "'";
                    }
                }
                else if (oAskForConfirmationEvent != null)
                {
                    // An empty name means all items. With a handler, a no reports a message and
                    // returns; without a handler, every item is deleted.
                    if (!oAskForConfirmationEvent(
                            cResourceManager.LoadString("cQuarantineSpyware.feuYpOatF9EcMuATA0o84523")))
                    {
                        if (oShowQuarantineDeleteFinishedEvent != null)
                            oShowQuarantineDeleteFinishedEvent(
                                cResourceManager.LoadString("cQuarantineSpyware.z3MFGleGXIYswTzs6Id43123WxPUV4"));
                        return;
                    }
                }

                oDataSetMaster = _sqlite.SelectData(
                    "select * from qmaster q join qbackup b on q.qmid = b.qmid " + sQuery);
                if (oDataSetMaster.Tables[0].Rows.Count > 0)
                {
                    var bSuccess = true;
                    for (var nIndex = 0; nIndex < oDataSetMaster.Tables[0].Rows.Count; nIndex++)
                    {
                        while (_pauseQuarantine) Thread.Sleep(200);

                        // Abort returns at once without raising the finished event. Rows already
                        // processed stay deleted.
                        if (_abortQuarantine)
                            return;
                        var sName = _utils.EncodeSpywareName(
                            _utils.EncryptString(
                                oDataSetMaster.Tables[0].Rows[nIndex]["SpywareName"].ToString()));
                        // The decoded restore location is both the path handed to
                        // DeleteFileSystemItem and the key for spotting duplicates.
                        var sValueName =
                            _utils.EncryptString(
                                oDataSetMaster.Tables[0].Rows[nIndex]["QItemRestoreLocation"].ToString());

                        if (!_processedItemPaths.Contains(sValueName))
                            _processedItemPaths.Add(sValueName);
                        else
                        {
                            _sqlite.deleteData("delete from qBackup where QMId = " +
                                                  oDataSetMaster.Tables[0].Rows[nIndex]["qmid"]);
                            // Progress passes the zero-based nIndex, while the message shows
                            // nIndex + 1.
                            ExposeQDDelegateProperties(
                                string.Format(
                                    cResourceManager.LoadString(
                                        "cQuarantineSpyware.QuarantineDeleteItems.Already.deleted.002-28063585028063585002"),
                                    sName, nIndex + 1, oDataSetMaster.Tables[0].Rows.Count), false, sName, nIndex,
                                oDataSetMaster.Tables[0].Rows.Count);
                            continue;
                        }

                        // DeleteFileSystemItem is called with the decoded restore location. A
                        // failure marks the run failed, but the rows are still removed below.
                        if (_utils.DeleteFileSystemItem(sValueName))
                            ExposeQDDelegateProperties(
                                string.Format(
                                    cResourceManager.LoadString(
                                        "cQuarantineSpyware.QuarantineDeleteItems.Deleted.002-30166895030166895002"),
                                    sName, nIndex + 1, oDataSetMaster.Tables[0].Rows.Count), false, sName, nIndex,
                                oDataSetMaster.Tables[0].Rows.Count);
                        else
                        {
                            bSuccess = false;
                            ExposeQDDelegateProperties(
                                string.Format(
                                    cResourceManager.LoadString(
                                        "cQuarantineSpyware.QuarantineDeleteItems.Failed.to.delete.002-28755153028755153002"),
                                    sName, nIndex + 1, oDataSetMaster.Tables[0].Rows.Count), false, sName, nIndex,
                                oDataSetMaster.Tables[0].Rows.Count);
                        }

                        // Rows are matched on the stored QItemRestoreLocation text itself, not the
                        // decoded path, so every row with the same stored location is removed.
                        _sqlite.deleteData("delete from qBackup where QItemRestoreLocation = '" +
                                              Convert.ToString(oDataSetMaster.Tables[0].Rows[nIndex]["QItemRestoreLocation"]).Replace("'", "''") +
                                              "'");

                        DeleteSpywareFromQMasterIfBlank(
                            Convert.ToInt32(oDataSetMaster.Tables[0].Rows[nIndex]["qmid"]), sName);
                    }

                    if (bSuccess)
                        oShowQuarantineDeleteFinishedEvent?.Invoke(
                            cResourceManager.LoadString("cQuarantineSpyware.kh1ArTB21U0aV75GxEmh99bI5nCiKWZei3Vxhwc65"));
                    else
                        oShowQuarantineDeleteFinishedEvent?.Invoke(cResourceManager.LoadString(
                            "cQuarantineSpyware.WEaOmnggv8qVXY9kfgKk1PUM7QtA01GUjEHUTwbF6"));
                }
                else
                {
                    // With no matching rows, a qmaster delete built from the filter is issued, and
                    // the names are dropped from the master-id cache.
                    _sqlite.deleteData(
                        "delete from qmaster where qmid in (select qmid from qbackup b where " +
                        sQuery.Replace("q.SpywareName=", ""));
                    if (_quarantineMasterIds != null)
                    {
                        var list = sNameFromUser.Split(';').ToList();
                        _quarantineMasterIds = _quarantineMasterIds.Where(x => !list.Contains(x.Key))
                            .ToDictionary(m => m.Key, m => m.Value);
                    }

                    if (oShowQuarantineDeleteFinishedEvent != null)
                        oShowQuarantineDeleteFinishedEvent(cResourceManager.LoadString("cQuarantineSpyware.sClV8NIpEk"));
                }

                oDataSetMaster.Dispose();
                oDataSetMaster = null;
            }
            catch (Exception ex)
            {
                _utils.WriteToFile(
                    string.Format(
                        "cQuarantineSpyware.QuarantineDeleteItems.2002605620026056200360024180030019824980086",
                        sNameFromUser, ex.Message));
            }
            finally
            {
                if (_processedItemPaths != null)
                {
                    _processedItemPaths.Clear();
                    _processedItemPaths = null;
                }
            }
        }

        #endregion

        #region Private Methods

        private void TakeRegistryKeyOwnership(cSecurity.ROOT_KEY eRootKey, string sSubKeyPath,
            cSecurity.eInheritenceFlags eInheritenceFlag)
        {
            // Takes ownership of the key for the current user, then grants that user full control
            // with the given inheritance. Ownership comes first because an object's owner can
            // change its access list.
            try
            {
                //Take ownership
                var sObjectName = eRootKey.ToString();

                var oNTSecurity = new cSecurity();
                var sUserName = oNTSecurity.UserName(cSecurity.EXTENDED_NAME_FORMAT.NameSamCompatible);
                if (sUserName == null)
                    sUserName = oNTSecurity.UserName();

                // The object name is the root enum member's name plus the subkey path; for
                // example, HKEY_LOCAL_MACHINE\SOFTWARE\X when the member is named
                // HKEY_LOCAL_MACHINE.
                sObjectName = sObjectName + @"\" + sSubKeyPath;
                oNTSecurity.ChangeObjectOwnership(sObjectName,
                    cSecurity.SE_OBJECT_TYPE.SE_REGISTRY_KEY);
                // Allow full registry access to object
                oNTSecurity.ChangeKeyPermissions(eRootKey, sSubKeyPath, sUserName,
                    cSecurity.eRegistryAccess.Registry_Full_Control,
                    cSecurity.eAccessType.Access_Allowed, eInheritenceFlag);
            }
            catch (Exception ex)
            {
                // Failures are only logged. The caller retries its deletion anyway and falls back
                // to native cleaning if that fails.
                _utils.WriteToFile(
                    string.Format(
                        "cQuarantineSpyware.Lh6gQerD5C(cSecurity.ROOT_KEY, string, eInheritenceFlags).pbtc5kOIcub-112514849291114749848876212874408267351706481",
                        sSubKeyPath, ex.Message));
            }
        }

        #endregion
    }
}
