/*
 * A WinForms user control that shows scan progress in an embedded HTML page and drives a
 * cScanEngine instance through one scan. The constructor loads the page, and
 * webScaner_DocumentCompleted fills it with injected scripts, a stylesheet, the locale, localized
 * strings and the starting configuration. StartScan takes DoWorkEventArgs, so it fits a
 * BackgroundWorker's DoWork handler. It runs InitializeScanParams, ExtractDatabase,
 * LoadPrerequisites and InitializeScan in that order, and each step is gated on
 * oScanEngine.AbortScan, so the first failure skips every later step. The page and its scripts
 * share this instance as ObjectForScripting, and the counters and threat levels stored here are
 * read back by callers.
 */
using ASP.Properties;
using IfacesEnumsStructsClasses;
using cGlobal = ScanEngine.cGlobal;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ASP.UserControls
{
    /// <summary>
    /// ComVisible(true) is required for the instance to be accepted as the WebBrowser's
    /// ObjectForScripting; page script reaches it through window.external and can only call its
    /// public members.
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ucScanner : UserControl
    {
        //========================================================================
        #region Private

        private CUtils oUtils;
        /// <summary>
        /// Written only through BStop, which also sets oScanEngine.AbortScan; StartScan reads it on
        /// entry, so a stop set before the scan begins cancels the work at once.
        /// </summary>
        private bool bStop = false;
        /// <summary>
        /// False by default; InitializeScanParams uses it to pick between the custom options and
        /// the fixed all-areas setup.
        /// </summary>
        private bool bUseCustomScanSettings = false;
        private ImageList imageGroups;
        /// <summary>
        /// Result counters held for callers; of these, only the TotalItemCount and TotalFilesFound
        /// setters also forward their value to the engine.
        /// </summary>
        int iTotalItemsCount, iDeletedItemsCount;
        int iCookieCount, iFileCount, iMemoryCount, iRegistryCount, iWindowsSettingsCount, iItemsScanned;

        /// <summary>
        /// Per-area threat levels, where 0 means no level was recorded; GetAppThreatLevel leaves
        /// zeros out.
        /// </summary>
        private int iCookieThreatLevel, iMemThreatLevel, iRegThreatLevel, iFileThreatLevel, iWindowsThreatLevel;
        /// <summary>
        /// Elapsed scan time in hh:mm:ss form, refreshed by UpdateScanAreaStatus.
        /// </summary>
        private string sTimeElapsed;

        #endregion Private

        //========================================================================
        #region Public

        public ScanEngine.Core.cScanEngine oScanEngine;

        /// <summary>
        /// The setter keeps the local flag and the engine's AbortScan equal, so the engine sees the
        /// same stop request the control does; it needs oScanEngine, which the constructor creates.
        /// </summary>
        public bool BStop
        {
            get { return this.bStop; }
            set { this.bStop = value; this.oScanEngine.AbortScan = value; }
        }

        public bool UseCustomScanSettings
        {
            get { return this.bUseCustomScanSettings; }
            set { this.bUseCustomScanSettings = value; }
        }

        public int TotalItemCount
        {
            get { return this.iTotalItemsCount; }
            // Forwards the count to the engine's TotalItemsFound only when an engine exists.
            set { this.iTotalItemsCount = value; if(oScanEngine != null) { this.oScanEngine.TotalItemsFound = value; } }
        }

        public int DeletedItemCount
        {
            get { return this.iDeletedItemsCount; }
            set { this.iDeletedItemsCount = value; }
        }

        public int TotalCookiesFound
        {
            get { return this.iCookieCount; }
            set { this.iCookieCount = value; }
        }

        public int TotalFilesFound
        {
            get { return this.iFileCount; }
            // Also copies the count into the engine's FileInfectionCount.
            set { this.iFileCount = value; this.oScanEngine.FileInfectionCount = value; }
        }

        public int TotalMemoryFound
        {
            get { return this.iMemoryCount; }
            set { this.iMemoryCount = value; }
        }

        public int TotalRegistryFound
        {
            get { return this.iRegistryCount; }
            set { this.iRegistryCount = value; }
        }

        public int TotalWindowsSettingsFound
        {
            get { return this.iWindowsSettingsCount; }
            set { this.iWindowsSettingsCount = value; }
        }

        public int TotalItemsScanned
        {
            get { return this.iItemsScanned; }
            set { this.iItemsScanned = value; }
        }

        public int CookieThreatLevel { get => iCookieThreatLevel; set => iCookieThreatLevel = value; }
        public int MemoryThreatLevel { get => iMemThreatLevel; set => iMemThreatLevel = value; }
        public int RegistryThreatLevel { get => iRegThreatLevel; set => iRegThreatLevel = value; }
        public int FileThreatLevel { get => iFileThreatLevel; set => iFileThreatLevel = value; }
        public int WindowsSettingsThreatLevel { get => iWindowsThreatLevel; set => iWindowsThreatLevel = value; }

        public string TimeElapsed { get => sTimeElapsed; set => sTimeElapsed = value; }

        /// <summary>
        /// Computed again on every read from the five stored levels.
        /// </summary>
        public int TotalThreatLevel => GetAppThreatLevel();
        #endregion Public

        //========================================================================
        #region Controls

        public WebBrowser webScaner;

        #endregion Controls

        //========================================================================
        public ucScanner()
        {
            // The engine and helpers are created before InitializeComponent, and webScaner exists
            // only after it, so the browser setup below must stay after that call.
            oUtils = new CUtils();
            oScanEngine = new cScanEngine();
            imageGroups = new ImageList();
            InitializeComponent();

            GC.Collect();

            this.UseCustomScanSettings = false;
            this.webScaner.AllowWebBrowserDrop = false;
            this.webScaner.IsWebBrowserContextMenuEnabled = false;
            this.webScaner.WebBrowserShortcutsEnabled = false;
            // Lets page script call this control's public methods such as BtnStop_Click and
            // StopScan.
            this.webScaner.ObjectForScripting = this;
            this.webScaner.ScriptErrorsSuppressed = cGlobal.m_ScriptErrorSuppressed;
            // Assigning DocumentText starts loading the page; the DocumentCompleted handler
            // attached on the next line then injects scripts and sends the initial data.
            this.webScaner.DocumentText = Resources.Dlg_SCAN_PROGRESS_HTML;
            this.webScaner.DocumentCompleted += webScaner_DocumentCompleted;
            // Pumps pending window messages so the page load can move on while the constructor is
            // still running.
            Application.DoEvents();
        }

        /// <summary>
        /// Collects the non-zero levels and returns the smallest, or 0 when every level is 0.
        /// Example: cookie 3, memory 2, all others 0 gives the list [3, 2] and returns 2. The order
        /// in which levels are added does not change the result.
        /// </summary>
        public int GetAppThreatLevel()
        {
            int iAppThreatLevel = 0;

            List<int> threatList = new List<int>();

            if (CookieThreatLevel != 0)
            {
                threatList.Add(CookieThreatLevel);
            }
            if (FileThreatLevel != 0)
            {
                threatList.Add(FileThreatLevel);
            }
            if (MemoryThreatLevel != 0)
            {
                threatList.Add(MemoryThreatLevel);
            }
            if (RegistryThreatLevel != 0)
            {
                threatList.Add(RegistryThreatLevel);
            }
            if (WindowsSettingsThreatLevel != 0)
            {
                threatList.Add(WindowsSettingsThreatLevel);
            }
            if (threatList.Count > 0)
            {
                iAppThreatLevel = threatList.Min();
            }

            return iAppThreatLevel;
        }

        /// <summary>
        /// Runs when the page has loaded: the injected code is written first, then the page
        /// functions jsLocale, Lang, Distributor, InitTable and SetConfiguration are called in that
        /// order. None of these calls is wrapped in a try, so an exception here leaves this
        /// handler.
        /// </summary>
        private void webScaner_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            AddCustomCodeToBrowser();

            this.webScaner.Document.InvokeScript("jsLocale", new string[] { cGlobal.oScanSettings.CurrentLangSettings.NameAbbv });
            // Because string[] converts to object[], InvokeScript passes each string as a separate
            // argument to Lang, not as one array.
            this.webScaner.Document.InvokeScript("Lang", this.GetStrings());
            this.webScaner.Document.InvokeScript("Distributor", new object[] { "a", "b", "b", "b", "b" });

            this.webScaner.Document.InvokeScript("InitTable");
            this.webScaner.Document.InvokeScript("SetConfiguration", new object[] { "1" });
        }

        /// <summary>
        /// Builds 20 localized strings in a fixed order, which the page's Lang function reads by
        /// position. Inserting or reordering an entry shifts every later one. The title's PRODUCT
        /// token is replaced with the product name, and the timer text is formatted with the scan
        /// type as {0} and the IDS_MNU_APPS text as {1}.
        /// </summary>
        public string[] GetStrings()
        {
            return new List<string>() { cResourceManager.LoadString("IDS_MAIN_PROGRESS"),
                cResourceManager.LoadString("IDS_MAIN_PROGRESS_SCAN_TITLE").Replace("PRODUCT", cGlobal.GetProductNameFromDesc()) ,
                cResourceManager.LoadString("IDS_MAIN_PROGRESS_DESC"),
                string.Format(cResourceManager.LoadString("IDS_PROGRESS_TIMER"), GetScanTypeStr(), cResourceManager.LoadString("IDS_MNU_APPS")),
                string.Empty,
                cResourceManager.LoadString("IDS_STATUS_CLEAN"),
                cResourceManager.LoadString("IDS_ThreatFound"),
                cResourceManager.LoadString("IDS_COOKIE"),
                cResourceManager.LoadString("IDS_REG_KEY_NAME"),
                cResourceManager.LoadString("IDS_FILE_PATH"),
                cResourceManager.LoadString("IDS_MEMORY"),
                cResourceManager.LoadString("IDS_STATUS_CLEANED"),
                cResourceManager.LoadString("IDS_TYPE"),
                cResourceManager.LoadString("IDS_THREAT"),
                cResourceManager.LoadString("IDS_ACTION"),
                cResourceManager.LoadString("IDS_MAIN_PROGRESS"),
                cResourceManager.LoadString("IDS_MAIN_PROGRESS_WINDOWS_SETTINGS"),
                cResourceManager.LoadString("IDS_DESCRIPTION"),
                cResourceManager.LoadString("IDS_DEVICES_LOCATION"),
                cResourceManager.LoadString("IDS_POINTS")}.ToArray();
        }

        /// <summary>
        /// Starts from the general progress text and replaces it only for Custom, Deep and Quick
        /// scans, so any other scan type, such as UnknownScan, shows IDS_MAIN_PROGRESS.
        /// </summary>
        public string GetScanTypeStr()
        {
            string sScanType = cResourceManager.LoadString("IDS_MAIN_PROGRESS");

            switch (cGlobal.oCustomScanOptions.ScanType)
            {
                case cEnums.eScanType.CustomScan:
                    sScanType = cResourceManager.LoadString("IDS_SCAN_TYPE_CUSTOM");
                    break;

                case cEnums.eScanType.DeepScan:
                    sScanType = cResourceManager.LoadString("IDS_SCAN_TYPE_DEEP");
                    break;

                case cEnums.eScanType.QuickScan:
                    sScanType = cResourceManager.LoadString("IDS_SCAN_TYPE_QUICK");
                    break;
            }

            return sScanType;
        }

        /// <summary>
        /// Copies the chosen scan areas, file paths and compressed-file flag into the engine,
        /// resets the page, then clears leftover temp extraction data. It returns false when the
        /// custom paths fail validation or when any exception occurs, and StartScan then shows
        /// SCAN_PARAM_LOAD_ERROR and aborts.
        /// </summary>
        public bool InitializeScanParams()
        {
            bool bSuccess = false;

            try
            {
                // Shows the stop button and hides Next before any setting is applied, so it is
                // already visible even if this method returns false.
                DisableStopScanButton(false);

                if (this.UseCustomScanSettings)
                {
                    // Reloads the custom settings first, because every read below comes from
                    // cGlobal.oCustomScanOptions.
                    cGlobal.oScanSettings.GetCustomScanSettings();

                    this.oScanEngine.ScanType = cGlobal.oCustomScanOptions.ScanType;

                    // In a custom scan each area flag is copied from the options; AllowScanFileFix
                    // is not assigned in this branch and keeps whatever value the engine already
                    // holds.
                    if (cGlobal.oCustomScanOptions.ScanType == cEnums.eScanType.CustomScan)
                    {
                        this.oScanEngine.AllowScanMemory = cGlobal.oCustomScanOptions.ScanMemory; ;
                        this.oScanEngine.AllowScanFileSystem = cGlobal.oCustomScanOptions.ScanFileSystem;
                        this.oScanEngine.AllowScanRegistry = cGlobal.oCustomScanOptions.ScanRegistry;
                        this.oScanEngine.AllowScanCookies = cGlobal.oCustomScanOptions.ScanCookies;
                        this.oScanEngine.AllowScanWindowsSettings = cGlobal.oCustomScanOptions.ScanWindowsSettings;

                        // Takes the keys of CustomScanItems whose value is exactly 1. Example:
                        // {"C:\": 1, "D:\": 0} gives ["C:\"]. ValidatePath gets the array by ref,
                        // and the engine receives it only when validation returns true.
                        string[] dirList = cGlobal.oCustomScanOptions.CustomScanItems.Where(x => x.Value == 1).Select(x => x.Key).ToArray();

                        if (this.oUtils.ValidatePath(ref dirList))
                        {
                            this.oScanEngine.CustomFilePathList = dirList;
                        }
                        else
                        {
                            // This early return skips the compressed-file flag, the page reset and
                            // the temp cleanup below.
                            return false;
                        }
                    }
                    else
                    {
                        // With custom settings on and a Deep or Quick scan, only the file paths
                        // come from the scan type; all five areas are then switched on regardless
                        // of the custom area flags.
                        if (cGlobal.oCustomScanOptions.ScanType == cEnums.eScanType.DeepScan)
                        {
                            if (this.UseCustomScanSettings)
                            {
                                string[] dirList = cGlobal.oCustomScanOptions.CustomScanItems.Where(x => x.Value == 1).Select(x => x.Key).ToArray();
                                if (this.oUtils.ValidatePath(ref dirList))
                                {
                                    this.oScanEngine.CustomFilePathList = dirList;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                this.oScanEngine.CustomFilePathList = this.oUtils.GetSystemDrives();
                            }
                        }
                        else if (cGlobal.oCustomScanOptions.ScanType == cEnums.eScanType.QuickScan)
                        {
                            // A quick scan limits file scanning to the engine's own
                            // QuickScanDirectoryList.
                            this.oScanEngine.CustomFilePathList = this.oScanEngine.QuickScanDirectoryList.ToArray();
                        }

                        // Every area is enabled, and file fix follows the global
                        // cGlobal.bEnableFileFix switch.
                        this.oScanEngine.AllowScanFileSystem = true;
                        this.oScanEngine.AllowScanRegistry = true;
                        this.oScanEngine.AllowScanCookies = true;
                        this.oScanEngine.AllowScanMemory = true;
                        this.oScanEngine.AllowScanWindowsSettings = true;
                        this.oScanEngine.AllowScanFileFix = cGlobal.bEnableFileFix;
                    }
                }
                else
                {
                    // Without custom settings, Deep scans every system drive and Quick uses the
                    // quick list; any other scan type, CustomScan included, leaves
                    // CustomFilePathList as it was.
                    switch (cGlobal.oCustomScanOptions.ScanType)
                    {
                        case cEnums.eScanType.DeepScan:
                            this.oScanEngine.CustomFilePathList = this.oUtils.GetSystemDrives();
                            break;

                        case cEnums.eScanType.QuickScan:
                            this.oScanEngine.CustomFilePathList = this.oScanEngine.QuickScanDirectoryList.ToArray();
                            break;
                    }

                    this.oScanEngine.AllowScanFileSystem = true;
                    this.oScanEngine.AllowScanRegistry = true;
                    this.oScanEngine.AllowScanCookies = true;
                    this.oScanEngine.AllowScanMemory = true;
                    this.oScanEngine.AllowScanWindowsSettings = true;
                    this.oScanEngine.AllowScanFileFix = cGlobal.bEnableFileFix;
                }

                // Compressed files are never scanned in a quick scan; other scan types follow the
                // ScanCompressedFile setting.
                this.oScanEngine.AllowScanCompressedFiles = cGlobal.oCustomScanOptions.ScanType != cEnums.eScanType.QuickScan ? cGlobal.oScanSettings.ScanCompressedFile : false;

                // Resets the page table, resends the strings and pushes the area flags, wrapped in
                // UIThread as the other page updates on StartScan's path are.
                this.webScaner.UIThread(() =>
                {
                    this.webScaner.Document.InvokeScript("InitTable");
                    this.webScaner.Document.InvokeScript("Lang", this.GetStrings());
                    this.webScaner.Document.InvokeScript("SetConfiguration", new object[] { "b" });
                    // Sends five 0/1 flags in this order: cookies, memory, registry, file system,
                    // Windows settings. The memory slot is 1 when memory scanning is on and
                    // otherwise takes the file-fix flag. Example: memory off with file fix on
                    // gives 1, and both off gives 0.
                    this.webScaner.Document.InvokeScript("SetConfiguration", new object[] {
                        Convert.ToInt32(this.oScanEngine.AllowScanCookies),
                        Convert.ToInt32(this.oScanEngine.AllowScanMemory) == 0 ? Convert.ToInt32(this.oScanEngine.AllowScanFileFix) : 1,
                        Convert.ToInt32(this.oScanEngine.AllowScanRegistry),
                        Convert.ToInt32(this.oScanEngine.AllowScanFileSystem),
                        Convert.ToInt32(this.oScanEngine.AllowScanWindowsSettings)
                    });
                });

                // Success is set before the temp cleanup, so a failed cleanup is only logged and
                // does not turn the result into false.
                bSuccess = true;

                // The temp extraction folder is deleted recursively only when it exists and holds
                // at least one subdirectory; a folder that holds only files is left in place.
                string tempPath = this.oUtils.getTempExtractionPath();
                if (System.IO.Directory.Exists(tempPath))
                {
                    string[] dirs = System.IO.Directory.GetDirectories(tempPath);
                    if (dirs.Length > 0)
                    {
                        try
                        {
                            System.IO.Directory.Delete(tempPath, true);
                        }
                        catch (Exception ex)
                        {
                            this.oUtils.WriteToFile(string.Format("[{0}::InitializeScanParams - Error] Unable to delete temp folder {1}", this, ex.Message));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while configuring is logged and reported as false, which stops
                // StartScan before database extraction.
                this.oUtils.WriteToFile(string.Format("[{0}::InitializeScanParams - Error] {1}", this, ex.Message));
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// If device whitelisting is off and a scan restriction matches one of the current storage
        /// drives, the scan stops without asking. If whitelisting is off and nothing matches, the
        /// user is asked to confirm. If whitelisting is on, the scan stops at once. Errors are
        /// logged and not rethrown.
        /// </summary>
        public void StopScan()
        {
            try
            {
                if (!cGlobal.WhiteListedDevices)
                {
                    // Counts entries present in both ScanRestrictions and the current storage
                    // drive list; one shared entry is enough to force the stop.
                    if ((cGlobal.ScanRestrictions.Intersect(cGlobal.GetStorageDrives())).ToList().Count > 0)
                    {
                        // The restriction list is emptied before the stop is requested.
                        cGlobal.ScanRestrictions.Clear();
                        BStop = true;
                        this.DisableStopScanButton(true);
                    }
                    else
                    {
                        // The engine is paused while the Yes/No dialog is open and released
                        // afterwards, whichever answer the user gives.
                        this.oScanEngine.PauseScan = true;
                        if (System.Windows.Forms.DialogResult.Yes == MessageBoxEx.Show(this, cResourceManager.LoadString("IDS_STOP_SCAN_QUERY"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                        {
                            // Stopping happens only on Yes: it sets AbortScan on the engine, calls
                            // the page's StopScan function and shows the Next button.
                            BStop = true;

                            webScaner.UIThread(() =>
                            {
                                this.webScaner.Document.InvokeScript("StopScan");
                            });

                            this.DisableStopScanButton(true);
                            Application.DoEvents();
                        }
                        this.oScanEngine.PauseScan = false;
                    }
                }
                else
                {
                    BStop = true;
                    this.DisableStopScanButton(true);
                }
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("[{0}::StopScan - Error] {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// The stop button: stops the scan as the page's Stop does.
        /// </summary>
        public void BtnStop_Click(object sender, EventArgs e)
        {
            this.StopScan();
        }

        /// <summary>
        /// Shows the progress of one scan area on the page: the area, the item being scanned, the
        /// items found there and their threat level, the percentage done and the time since the
        /// scan started, which is kept in TimeElapsed for the scan log.
        /// </summary>
        public void UpdateScanAreaStatus(cProgressArgs oProgressArgs, int iTotalFound, int iThreatLevel)
        {
            try
            {
                // A StartTime of DateTime.MinValue counts as unset, and TimeElapsed then keeps its
                // last value. The hh specifier shows hours without whole days, so 26 hours 5
                // minutes prints as 02:05:00.
                if (oProgressArgs.StartTime != DateTime.MinValue)
                {
                    this.TimeElapsed = DateTime.Now.Subtract(oProgressArgs.StartTime).ToString(@"hh\:mm\:ss");
                }
                // Arguments are passed in this order: area name, current item, found count, threat
                // level, percentage and elapsed time. Errors are logged, not rethrown.
                this.webScaner.Document.InvokeScript("UpdateScanAreaStatus", new object[] { oProgressArgs.CurrentScanAreaAsString, oProgressArgs.ScanItem, iTotalFound, iThreatLevel, oProgressArgs.ProgressPercentage, this.TimeElapsed });
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("[{0}::UpdateScanAreaStatus - Error] {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Swaps the visibility of the page's dvStopScan and dvNext elements: true hides stop and
        /// shows Next, false does the reverse. An empty Style removes the inline display:none, so
        /// the page's stylesheet decides how the element is shown.
        /// </summary>
        public void DisableStopScanButton(bool bDisable)
        {
            try
            {
                if (bDisable)
                {
                    this.webScaner.UIThread(() =>
                    {
                        webScaner.Document.GetElementById("dvStopScan").Style = "display:none";
                        webScaner.Document.GetElementById("dvNext").Style = "";
                    });
                }
                else
                {
                    this.webScaner.UIThread(() =>
                    {
                        webScaner.Document.GetElementById("dvNext").Style = "display:none";
                        webScaner.Document.GetElementById("dvStopScan").Style = "";
                    });
                }
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("[{0}::DisableStopScanButton - Error] {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// e.Cancel is set only when BStop was already true on entry. A parameter or database
        /// failure shows a message box, while a prerequisite failure or an UnknownScan type is only
        /// written to the log. Any exception is logged and does not reach the worker.
        /// </summary>
        public void StartScan(ref DoWorkEventArgs e)
        {
            try
            {
                if (BStop) { this.oScanEngine.AbortScan = e.Cancel = true; }

                //Preliminary
                if (!this.oScanEngine.AbortScan)
                {
                    //Load scan parameters
                    if (!this.InitializeScanParams())
                    {
                        MessageBoxEx.Show(Resources.SCAN_PARAM_LOAD_ERROR);
                        this.oScanEngine.AbortScan = true;
                    }
                }

                //Extract the database
                if (!this.oScanEngine.AbortScan)
                {
                    // Runs only if parameter loading succeeded; a false result sets AbortScan, so
                    // prerequisites and the scan itself are skipped.
                    if (!this.oScanEngine.ExtractDatabase())
                    {
                        MessageBoxEx.Show(Resources.SCAN_DB_LOAD_ERROR);
                        this.oScanEngine.AbortScan = true;
                    }
                }

                //Load prerequisites
                if (!this.oScanEngine.AbortScan)
                {
                    if (this.oScanEngine.LoadPrerequisites())
                    {
                        // The scan type is checked only after prerequisites load, so an unknown
                        // type still runs extraction and loading before it is logged.
                        if (this.oScanEngine.ScanType != cEnums.eScanType.UnknownScan)
                        {
                            this.webScaner.UIThread(() =>
                            {
                                this.webScaner.Document.InvokeScript("InitTable");
                            });

                            //Start scan
                            this.oScanEngine.InitializeScan();

                            // Once InitializeScan returns, the page's StopScan function is called,
                            // the same page call that StopScan makes when the user confirms.
                            this.webScaner.UIThread(() =>
                            {
                                this.webScaner.Document.InvokeScript("StopScan");
                            });

                            GC.Collect();
                        }
                        else
                        {
                            this.oUtils.WriteToFile(string.Format("[{0}::StartScan Error] Scan type not specified. Aborting scan...", this));
                        }
                    }
                    else
                    {
                        this.oUtils.WriteToFile(string.Format("[{0}::StartScan Error] Unable to load scan prerequisites. Aborting scan...", this));
                    }
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("[{0}::StartScan Error] {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Starts the cookie scan on the engine, pumps messages and logs any exception; the file
        /// system and registry wrappers below follow the same pattern.
        /// </summary>
        private void ScanCookies()
        {
            try
            {
                this.oScanEngine.InitializeCookieScan();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("[{0}::ScanCookies Error] {1}", this, ex.Message));
            }
        }

        /// <summary>
        /// Writes resource text into the page's script elements with ids altscript, countdown and
        /// disableSelectection, then adds a stylesheet filled from Resources.RCP. The page must
        /// contain all three ids: GetElementById returns null for a missing id, and the cast lines
        /// then throw out of DocumentCompleted.
        /// </summary>
        private void AddCustomCodeToBrowser()
        {
            HtmlElement headElement = webScaner.Document.GetElementsByTagName("head")[0];
            HtmlElement newHeadScript = webScaner.Document.CreateElement("script");
            HtmlElement alterscript = webScaner.Document.GetElementById("altscript");
            HtmlElement countdownscript = webScaner.Document.GetElementById("countdown");
            HtmlElement disableSelectionscript =  webScaner.Document.GetElementById("disableSelectection");

            ((IHTMLScriptElement)disableSelectionscript.DomElement).text = Resources.DisableSelection;
            ((IHTMLScriptElement)alterscript.DomElement).text = Resources.alttxt;
            ((IHTMLScriptElement)countdownscript.DomElement).text = Resources.countdown;

            // Creates a new stylesheet through the MSHTML IHTMLDocument2 interface, then replaces
            // its cssText with the RCP resource.
            IHTMLStyleSheet _style = (IHTMLStyleSheet)((IHTMLDocument2)this.webScaner.Document.DomDocument).createStyleSheet("", 0);
            _style.cssText = Resources.RCP;
        }

        private void ScanMemory()
        {
            try
            {
                // Unlike the other wrappers here, this one checks the engine's memory flag first
                // and does nothing when memory scanning is off.
                if (this.oScanEngine.AllowScanMemory)
                {
                    this.oScanEngine.InitializeMemoryScan();
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("[{0}::ScanMemory Error] {1}", this, ex.Message));
            }
        }

        private void ScanFileSystem()
        {
            try
            {
                this.oScanEngine.InitializeFileSystemScan();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("[{0}::ScanFileSystem Error] {1}", this, ex.Message));
            }
        }

        private void ScanRegistry()
        {
            try
            {
                this.oScanEngine.InitializeRegistryScan();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("[{0}::ScanRegistry Error] {1}", this, ex.Message));
            }
        }

        //===================================================================================
        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null; the child WebBrowser
            // is released by base.Dispose with the other child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webScaner = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webScaner
            // 
            this.webScaner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webScaner.Location = new System.Drawing.Point(0, 0);
            this.webScaner.Margin = new System.Windows.Forms.Padding(0);
            this.webScaner.MinimumSize = new System.Drawing.Size(20, 20);
            this.webScaner.Name = "webScaner";
            this.webScaner.ScrollBarsEnabled = false;
            this.webScaner.Size = new System.Drawing.Size(758, 436);
            this.webScaner.TabIndex = 31;
            // 
            // ucScanner
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.webScaner);
            this.Name = "ucScanner";
            this.Size = new System.Drawing.Size(758, 436);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code
    }
}
