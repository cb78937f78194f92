/*
 * Turns the scan engine's final result dictionary into per-category counts and threat levels, a
 * saved scan log and report, and the post-scan window or exit path. SetAllCounts reads
 * DFinalResultList to fill paired counters on the engine and on oScannerUI. UpdateReport reorders
 * that same dictionary, serializes it under a timestamped name kept in m_CurrentLogName, and then
 * picks what happens next. bgwLogSender_DoWork builds its upload file name from m_CurrentLogName,
 * so it relies on UpdateReport having set that name first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using ScanDll;

namespace ASP
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Each category count is written to an engine counter and a UI counter at once through a
        /// chained assignment. Registry, file and process items are counted by Type, but cookies
        /// are counted by FoundArea, so the cookie count can overlap the others. TotalItemsFound
        /// counts every item.
        /// </summary>
        public void SetAllCounts()
        {
            try
            {
                // For two entries holding {Registry, File} and {Registry}, this gives 2, and the
                // file line below gives 1.
                this.oScannerUI.oScanEngine.RegistryInfectionCount = this.oScannerUI.TotalRegistryFound = this.oScannerUI.oScanEngine.DFinalResultList.Sum(x => x.Value.Count(f => f.Type == ScanEngine.Core.enuObjectType.Registry));
                this.oScannerUI.oScanEngine.CookiesInfectionCount = this.oScannerUI.TotalCookiesFound = this.oScannerUI.oScanEngine.DFinalResultList.Sum(x => x.Value.Count(f => f.FoundArea == ScanEngine.Core.cEnums.eScanArea.Cookies));
                this.oScannerUI.oScanEngine.FileInfectionCount = this.oScannerUI.TotalFilesFound = this.oScannerUI.oScanEngine.DFinalResultList.Sum(x => x.Value.Count(f => f.Type == ScanEngine.Core.enuObjectType.File));
                this.oScannerUI.oScanEngine.MemoryInfectionCount = this.oScannerUI.TotalMemoryFound = this.oScannerUI.oScanEngine.DFinalResultList.Sum(x => x.Value.Count(f => f.Type == ScanEngine.Core.enuObjectType.Process));
                this.oScannerUI.oScanEngine.TotalItemsFound = this.oScannerUI.TotalItemCount = this.oScannerUI.oScanEngine.DFinalResultList.Sum(x => x.Value.Count);

                if (this.oScannerUI.oScanEngine.CookiesInfectionCount > 0)
                {
                    // The cookie level is a fixed 5 and is not taken from the items. When a count
                    // is zero, its threat level is left as it was and is not reset.
                    this.oScannerUI.CookieThreatLevel = 5;
                }

                if (this.oScannerUI.oScanEngine.RegistryInfectionCount > 0)
                {
                    var foundreglist = this.oScannerUI.oScanEngine.DFinalResultList.ToDictionary(i => i.Key, i => i.Value);
                    foundreglist = foundreglist.Where(l => l.Value.Any(f => f.Type == ScanEngine.Core.enuObjectType.Registry)).ToDictionary(i => i.Key, i => i.Value);
                    // The level is the minimum over all items of every entry that holds at least
                    // one registry item, not over the registry items alone. The Count > 0 check
                    // above counts registry items only, so such an entry exists.
                    this.oScannerUI.RegistryThreatLevel = foundreglist.Min(li => li.Value.Min(f => f.ThreatLevel));
                    // ToDictionary built a new dictionary, so Clear empties only this copy and
                    // leaves DFinalResultList and its lists as they are.
                    foundreglist.Clear();
                    foundreglist = null;
                }

                if (this.oScannerUI.oScanEngine.FileInfectionCount > 0)
                {
                    var foundfilelist = this.oScannerUI.oScanEngine.DFinalResultList.ToDictionary(i => i.Key, i => i.Value);
                    foundfilelist = foundfilelist.Where(l => l.Value.Any(f => f.Type == ScanEngine.Core.enuObjectType.File)).ToDictionary(i => i.Key, i => i.Value);
                    // As with registry, a whole matching entry is scanned, so an entry with a File
                    // item at level 3 and a Registry item at level 1 gives FileThreatLevel 1.
                    this.oScannerUI.FileThreatLevel = foundfilelist.Min(li => li.Value.Min(f => f.ThreatLevel));
                    foundfilelist.Clear();
                    foundfilelist = null;
                }

                if (this.oScannerUI.oScanEngine.MemoryInfectionCount > 0)
                {
                    var foundmemlist = this.oScannerUI.oScanEngine.DFinalResultList.ToDictionary(i => i.Key, i => i.Value);
                    foundmemlist = foundmemlist.Where(l => l.Value.Any(f => f.Type == ScanEngine.Core.enuObjectType.Process)).ToDictionary(i => i.Key, i => i.Value);
                    // Each entry kept here holds at least one Process item, so the inner Min never
                    // runs on an empty list.
                    this.oScannerUI.MemoryThreatLevel = foundmemlist.Min(li => li.Value.Min(f => f.ThreatLevel));
                    foundmemlist.Clear();
                    foundmemlist = null;
                }
            }
            catch (Exception ex)
            {
                // Counters assigned before a failure keep their new values, and the ones after it
                // keep their old values.
                this.oUtilities.WriteToFile(string.Format("{0}:SetAllCounts() - Exception=> {1}", this.Name, ex.Message));
            }
        }

        private void UpdateReport(string currentArgScanType)
        {
            try
            {
                // Entries are ordered by the lowest ThreatLevel among their items, with entries
                // that have no items last, and the
                // dictionary is rebuilt from that order. Any exception from here on is caught by
                // the outer handler, which skips every later step, including saving the log and
                // the RPC update.
                this.oScannerUI.oScanEngine.DFinalResultList = this.oScannerUI.oScanEngine.DFinalResultList.OrderBy(x => x.Value.Count == 0).ThenBy(x => x.Value.Select(l => l.ThreatLevel).DefaultIfEmpty().Min()).ToDictionary(k => k.Key, v => v.Value);

                // The navigation runs through webScaner.UIThread because this method touches the
                // browser control from whatever thread calls it.
                this.oScannerUI.webScaner.UIThread((Action)(() => this.oScannerUI.webScaner.Navigate(new Uri("about:Scan_Final_Report"))));

                // The name has one-second resolution, so two reports finished within the same
                // second get the same log name.
                m_CurrentLogName = "ScanLog-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");

                // The dictionary is serialized after the reordering above, so the saved log
                // follows that order.
                this.oSerializer.SerializeToXML(this.oScannerUI.oScanEngine.DFinalResultList, m_CurrentLogName);

                ScanEngine.cGlobal.oScanSettings.SaveLastScanLogDetails(m_CurrentLogName, this.oScannerUI.TotalItemCount, 0, ScanEngine.cGlobal.cRegDetails.IsRegistered, this.oScannerUI.TotalThreatLevel, this.oScannerUI.oScanEngine.FileScanCount, this.oScannerUI.TimeElapsed);

                // GetCommandLineArgs strips '/' and lower-cases, so "/AUTO" is listed as "auto".
                if (ScanEngine.cGlobal.GetCommandLineArgs().Contains("auto") || ScanEngine.cGlobal.GetCommandLineArgs().Contains("autofix"))
                {
                    // jXgXcqwD8g is started only for auto or autofix runs, and its work can
                    // overlap the rest of this method.
                    this.jXgXcqwD8g.RunWorkerAsync();
                }

                this.oScannerUI.webScaner.UIThread((Action)(() => this.ShowScanReport()));

                ScanEngine.cGlobal.oAppSettings.SaveSettings();

                try
                {
                    uint RPC_Session_InstanceId = 0;

                    // If reading the instance id or either RPC call throws, the inner catch logs
                    // it and the rest of UpdateReport still runs.
                    this.UIThread((Action)(() => RPC_Session_InstanceId = BaseUniqueUIData.getAscInstanceID()));

                    // Setting the RPC Progress
                    HomeClientExports.HomeClient.RpcSetProgress_(0, HomeClientExports.HomeClient.RPC_SCAN_TYPE.RPC_SCAN_TYPE_INTELLIGENT, currentArgScanType, string.Empty, this.oScannerUI.TotalItemCount, 0, 0);
                    HomeClientExports.HomeClient.RpcSetStateInfo_(RPC_Session_InstanceId, HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_SCANNED, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                }
                catch (Exception ex)
                {
                    this.oUtilities.WriteToFile(string.Format("{0}:UpdateReport() - RPC Update Exception=> {1}", this.Name, ex.Message));
                }

                this.UpdateUI(currentArgScanType, true);

                ScanEngine.cGlobal.isCommandLineScan = false;
                // foundthreatlist counts the entries that have at least one item.
                var foundthreatlist = this.oScannerUI.oScanEngine.DFinalResultList.Where(x => x.Value.Count > 0).Count();
                // dLXXXGM5rq is true only when there is at least one entry and every entry is
                // empty. Three empty entries give true, while an empty dictionary or any non-empty
                // entry gives false.
                this.dLXXXGM5rq = this.oScannerUI.oScanEngine.DFinalResultList.Count > 0 && foundthreatlist == 0;

                if (ScanEngine.cGlobal.isIntelliScan())
                {
                    // The flag is stored as a DWord, 1 or 0, under the HKEY_CURRENT_USER
                    // application path, and only for intelli scans. Registry.SetValue creates the
                    // key if it is missing.
                    Registry.SetValue(string.Format("{0}\\{1}", Registry.CurrentUser.Name, ScanEngine.cGlobal.AppRegistryPath), "CurrentUserHasUninstalled", Convert.ToInt32(this.dLXXXGM5rq), RegistryValueKind.DWord);
                }

                // Interactive runs show the window. Silent command-line runs go to
                // RequestUninstall or ShowSilentScanResult. Any other command-line run ends the
                // process only when BStop is set, and otherwise nothing more happens here.
                if (!ScanEngine.cGlobal.isCommandLineArgs)
                {
                    this.ShowWindow();
                }
                else if (ScanEngine.cGlobal.isSilentScan)
                {
                    if (ScanEngine.cGlobal.isWSCAlert)
                    {
                        ScanEngine.cGlobal.isWSCAlert = false;
                    }

                    // Only English-language silent runs with dLXXXGM5rq set reach
                    // RequestUninstall, and every other silent run shows the silent result.
                    if (dLXXXGM5rq && ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier == ScanEngine.Core.cEnums.LanguageIdentifier.Lang_English)
                    {
                        dLXXXGM5rq = true;
                        RequestUninstall();
                    }
                    else
                    {
                        ShowSilentScanResult();
                    }
                }
                else if (oScannerUI.BStop)
                {
                    Application.Exit();
                    // Environment.Exit ends the process at once with exit code 1, after
                    // Application.Exit has asked the message loops to close.
                    System.Environment.Exit(1);
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}:ScanCompleted_UpdateReport() - Updating Final Report=> {1}", this.Name, ex.Message));
            }
        }

        /// <summary>
        /// This is a DoWork handler, so it runs on a BackgroundWorker thread. Its calls must not
        /// touch controls directly.
        /// </summary>
        private void bgwLogSender_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Dictionary<string, List<ScanEngine.Core.cFoundItems>> logitemlst = CompareCurrentLogWithOldLogs();
                string startupxmllog = string.Empty;
                string addonxmllog = string.Empty;

                // The scan log is uploaded only when CompareCurrentLogWithOldLogs returned at
                // least one entry and AutoSendLogs is on. Otherwise the file is neither written
                // nor deleted.
                if (logitemlst.Count > 0 && ScanEngine.cGlobal.oScanSettings.AutoSendLogs)
                {
                    if (ScanEngine.cGlobal.isAddonScanEnabled)
                    {
                        try
                        {
                            BrowserCleaner.frmAddonsNewUI frmAddon = new BrowserCleaner.frmAddonsNewUI();
                            // If the add-on scan throws, addonxmllog stays empty and the upload
                            // still goes ahead without it.
                            addonxmllog = frmAddon.ScanAddons(false, false);
                            frmAddon.Dispose();
                        }
                        catch (Exception ex)
                        {
                            this.oUtilities.WriteToFile("Startup_AddonManager.cs=>" + ex.Message);
                        }
                    }

                    if (ScanEngine.cGlobal.isStartupScanEnabled)
                    {
                        startupxmllog = this.oStartupManagerUI.GenerateStartupManagerLogXML();
                    }

                    // The upload file gets an explicit .xml suffix on the name that UpdateReport
                    // used for the saved report.
                    string xmlfilename = m_CurrentLogName + ".xml";
                    this.oSerializer.SerializeToXML(logitemlst, xmlfilename);
                    ScanEngine.Core.cServiceManager oServiceManager = new ScanEngine.Core.cServiceManager();
                    string sResult = string.Empty;
                    oServiceManager.SendLogViaWebService(xmlfilename, out sResult, oScannerUI.BStop, addonxmllog, startupxmllog);

                    //Delete the log file after sending
                    try
                    {
                        string filePath = xmlfilename;

                        // A name without a colon has no drive part, so it is resolved under the
                        // user's application-data log folder before the existence check.
                        if (!filePath.Contains(":"))
                        {
                            filePath = Path.Combine(this.oUtilities.getUserAppDataLogPath(), xmlfilename);
                        }

                        // ".xml" is appended only when no extension is present, so
                        // "ScanLog-<time>.xml" stays as it is.
                        if (string.IsNullOrEmpty(Path.GetExtension(filePath)))
                        {
                            filePath = filePath + ".xml";
                        }

                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.oUtilities.WriteToFile(string.Format("{0}:bgwLogSender_DoWork() - Log file cannot be deleted=> {1}", this.Name, ex.Message));
                    }
                }

                // The antivirus details are sent separately from the log upload above. They need
                // AutoSendLogs and an auto or autofix argument, whether or not a scan log was
                // sent.
                if (ScanEngine.cGlobal.oScanSettings.AutoSendLogs && (ScanEngine.cGlobal.GetCommandLineArgs().Contains("auto") || ScanEngine.cGlobal.GetCommandLineArgs().Contains("autofix")))
                {
                    ScanEngine.Utils.cAntiVirusDetails mbamDetails = new ScanEngine.Utils.cAntiVirusDetails();
                    ScanEngine.Core.cMbamDetails mbDetails = mbamDetails.getMBMDetails();
                    if (mbDetails != null)
                    {
                        string XML_AV_Log = this.oSerializer.SerializeObjectToXML(mbDetails, false);
                        ScanEngine.Core.cServiceManager oServiceMgr = new ScanEngine.Core.cServiceManager();
                        string sResultAV = string.Empty;
                        oServiceMgr.Send_AV_LogViaWebService(XML_AV_Log, out sResultAV);
                    }
                    else
                    {
                        this.oUtilities.WriteToFile(string.Format("{0}:bgwLogSender_DoWork() - MBAM Details was NULL.", this.Name));
                    }
                }
                else
                {
                    // This message is written whenever the condition above fails, even if the scan
                    // log was uploaded.
                    this.oUtilities.WriteToFile(string.Format("{0}:bgwLogSender_DoWork() - No Logs was taken to send.", this.Name));
                }
                logitemlst = null;
            }
            catch (Exception ex)
            {
                // An exception at any step skips all the steps after it, including the antivirus
                // upload.
                this.oUtilities.WriteToFile(string.Format("{0}:bgwLogSender_DoWork() - Exception: {1}", this.Name, ex.Message));
            }
        }

        private void bgwLogSender_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
    }
}
