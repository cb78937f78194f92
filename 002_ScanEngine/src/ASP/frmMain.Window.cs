/*
 * Part of the main form. It compares the newest stored scan log with older ones to find new items,
 * relays scanner and cleaner progress to UI controls and to the host through HomeClient RPC calls,
 * and runs the window's tray, balloon and close behaviour. The shared cGlobal flags steer this:
 * StartHidden and fkiMXteSeZ silence the tray and balloons until ShowWindow clears both,
 * Kdi8yZ0TvP decides whether closing really closes or only minimizes to tray, and IsScanRunning
 * and bIsUpdateRunning block exit. The tray animation needs InitializeTrayAnimation to wire its
 * timer before StartTrayAnimation enables it. Many methods catch exceptions and log "form
 * name::method::message" through oUtilities.WriteToFile instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using HomeClientExports;
using ASP.Properties;
using ASP.UserControls;
using ScanEngine.Core;
using ScanEngine.Utils;
using ScanEngine;

namespace ASP
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Row 0 of the ShowAllLogDetails table is taken as the current scan and rows 1 onward as
        /// earlier scans, all merged by key. For each current key the result holds the items not
        /// found in the merged earlier lists, minus items flagged UIListViewRemoveItem, and each
        /// kept item is passed to cFileCacheManager.UpdateFileInfo. An outer failure is logged and
        /// returns whatever keys were already added, so the result can be partial.
        /// </summary>
        public Dictionary<string, List<cFoundItems>> CompareCurrentLogWithOldLogs()
        {
            Dictionary<string, List<cFoundItems>> dictionary = new Dictionary<string, List<cFoundItems>>();
            try
            {
                Dictionary<string, List<cFoundItems>> previousScanLog = new Dictionary<string, List<cFoundItems>>();
                Dictionary<string, List<cFoundItems>> currentScanLog = new Dictionary<string, List<cFoundItems>>();
                DataSet logDetails = cGlobal.oScanSettings.ShowAllLogDetails();
                // With no rows, currentScanLog stays empty and the method returns an empty
                // dictionary.
                if (logDetails.Tables[0].Rows.Count > 0)
                {
                    string xmlString = logDetails.Tables[0].Rows[0]["SCAN_LOG"].ToString();
                    // The deserializer fills the dictionary passed by ref, keyed the same way as
                    // the earlier logs so the keys can be matched below.
                    this.oSerializer.DeserializeFromXML<string, List<cFoundItems>>(ref currentScanLog, xmlString);
                    // All is used only to visit every pair; returning true keeps it from stopping
                    // early. Dropping null entries here keeps the Except and UIListViewRemoveItem
                    // checks below from meeting nulls.
                    currentScanLog.All(delegate(KeyValuePair<string, List<cFoundItems>> x)
                    {
                        x.Value.RemoveAll((cFoundItems item) => item == null);
                        return true;
                    });
                }
                if (logDetails.Tables[0].Rows.Count > 1)
                {
                    // Starting at 1 skips the current scan. Each older row has its own try, so one
                    // row that fails to deserialize is logged and skipped while the others are
                    // still merged.
                    for (int num = 1; num < logDetails.Tables[0].Rows.Count; num++)
                    {
                        try
                        {
                            string xmlString2 = logDetails.Tables[0].Rows[num]["SCAN_LOG"].ToString();
                            Dictionary<string, List<cFoundItems>> dictionary2 = new Dictionary<string, List<cFoundItems>>();
                            this.oSerializer.DeserializeFromXML<string, List<cFoundItems>>(ref dictionary2, xmlString2);
                            dictionary2.All(delegate(KeyValuePair<string, List<cFoundItems>> x)
                            {
                                x.Value.RemoveAll((cFoundItems item) => item == null);
                                return true;
                            });
                            // Concat followed by Aggregate rebuilds the merged dictionary for each
                            // row. Shared keys get their lists appended: previous {A:[a]} plus row
                            // {A:[b], B:[c]} gives {A:[a, b], B:[c]}. Lists are moved in as they
                            // are, not copied, so AddRange appends into a list that is already
                            // stored.
                            previousScanLog = previousScanLog.Concat(dictionary2).Aggregate(new Dictionary<string, List<cFoundItems>>(), delegate(Dictionary<string, List<cFoundItems>> merged, KeyValuePair<string, List<cFoundItems>> x)
                            {
                                if (merged.ContainsKey(x.Key))
                                {
                                    merged[x.Key].AddRange(x.Value);
                                }
                                else
                                {
                                    merged.Add(x.Key, x.Value);
                                }
                                return merged;
                            });
                        }
                        catch (Exception ex)
                        {
                            this.oUtilities.WriteToFile(string.Format("{0}::CompareCurrentLogWithOldLogs::{1}", base.Name, ex.Message));
                        }
                    }
                }
                // One cache manager handles every reported item in this call.
                cFileCacheManager fileCacheManager = new cFileCacheManager();
                foreach (KeyValuePair<string, List<cFoundItems>> keyValuePair in currentScanLog)
                {
                    if (previousScanLog.ContainsKey(keyValuePair.Key))
                    {
                        // Except matches items by value (cFoundItems.Equals: found at the same
                        // place). Except also drops duplicates: current [a, b, b] against
                        // earlier [a] gives [b].
                        List<cFoundItems> list = keyValuePair.Value.Except(previousScanLog[keyValuePair.Key]).ToList<cFoundItems>();
                        // The count is checked before and after filtering, so a key is added only
                        // if at least one new, non-removed item remains.
                        if (list.Count > 0)
                        {
                            // Items flagged UIListViewRemoveItem are not reported and not passed
                            // to the cache manager.
                            list.RemoveAll((cFoundItems x) => x.UIListViewRemoveItem);
                            list.ForEach(delegate(cFoundItems x)
                            {
                                fileCacheManager.UpdateFileInfo(x);
                            });
                            if (list.Count > 0)
                            {
                                dictionary.Add(keyValuePair.Key, list);
                            }
                        }
                    }
                    else
                    {
                        // A key absent from every earlier log counts all its items as new. The
                        // copy keeps the RemoveAll below from changing currentScanLog. Unlike the
                        // branch above, the key is added even when filtering leaves its list
                        // empty.
                        List<cFoundItems> list = new List<cFoundItems>(keyValuePair.Value);
                        list.RemoveAll((cFoundItems x) => x.UIListViewRemoveItem);
                        list.ForEach(delegate(cFoundItems x)
                        {
                            fileCacheManager.UpdateFileInfo(x);
                        });
                        dictionary.Add(keyValuePair.Key, list);
                    }
                }
                fileCacheManager = null;
                previousScanLog = null;
                return dictionary;
            }
            catch (Exception ex2)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::CompareCurrentLogWithOldLogs::{1}", base.Name, ex2.Message));
            }
            return dictionary;
        }

        /// <summary>
        /// Copies by a BinaryFormatter round trip in memory, so T and everything it references must
        /// be serializable or Serialize throws, and nothing here catches that. Null input returns
        /// default(T) without serializing.
        /// </summary>
        public T DeepCopy<T>(T from)
        {
            T result;
            if (from == null)
            {
                result = default(T);
            }
            else
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    binaryFormatter.Serialize(memoryStream, from);
                    // Rewinding to 0 is needed; otherwise Deserialize would start reading at the
                    // end of what was just written.
                    memoryStream.Position = 0L;
                    result = (T)binaryFormatter.Deserialize(memoryStream);
                }
            }
            return result;
        }

        private void oScannerUI_UpdataUIEvent(string sMessage)
        {
            // Passes true for WriteInFile on every scanner message.
            this.UpdateUI(sMessage, true);
        }

        /// <summary>
        /// Scanner and cleaner progress both go through the same ReportProgressEvent, so cleaner
        /// events also update oScannerUI's area status.
        /// </summary>
        private void oScannerUI_ReportProgressEvent(cProgressArgs oCProgressArgs)
        {
            this.ReportProgressEvent(oCProgressArgs);
        }

        private void oCleanerUI_ReportProgressEvent(cProgressArgs oCProgressArgs)
        {
            this.ReportProgressEvent(oCProgressArgs);
        }

        /// <summary>
        /// RegistryValueData reports the registry counters. An area not listed in the switch still
        /// updates the UI with zero count and level. Only None sends nothing. The host receives
        /// progress only while bIsIntelliScan is set.
        /// </summary>
        private void ReportProgressEvent(cProgressArgs oCProgressArgs)
        {
            try
            {
                // These defaults stay at 0 for any area that has no case in the switch.
                int totalFound = 0;
                int threatLevel = 0;
                switch (oCProgressArgs.ScanArea)
                {
                    case cEnums.eScanArea.Cookies:
                        totalFound = this.oScannerUI.TotalCookiesFound;
                        threatLevel = this.oScannerUI.CookieThreatLevel;
                        break;
                    case cEnums.eScanArea.Memory:
                        totalFound = this.oScannerUI.TotalMemoryFound;
                        threatLevel = this.oScannerUI.MemoryThreatLevel;
                        break;
                    case cEnums.eScanArea.Registry:
                        totalFound = this.oScannerUI.TotalRegistryFound;
                        threatLevel = this.oScannerUI.RegistryThreatLevel;
                        break;
                    case cEnums.eScanArea.FileSystem:
                        totalFound = this.oScannerUI.TotalFilesFound;
                        threatLevel = this.oScannerUI.FileThreatLevel;
                        break;
                    case cEnums.eScanArea.RegistryValueData:
                        totalFound = this.oScannerUI.TotalRegistryFound;
                        threatLevel = this.oScannerUI.RegistryThreatLevel;
                        break;
                    case cEnums.eScanArea.None:
                        break;
                }
                if (oCProgressArgs.ScanArea != cEnums.eScanArea.None)
                {
                    // totalFound and threatLevel are captured by the delegate, so the values read
                    // from the switch above are the ones shown.
                    this.oScannerUI.webScaner.UIThread(delegate
                    {
                        this.oScannerUI.UpdateScanAreaStatus(oCProgressArgs, totalFound, threatLevel);
                    });
                    if (cGlobal.bIsIntelliScan)
                    {
                        // The host is told the state is scanning before each progress report, and
                        // the reported total is oScannerUI.TotalItemCount rather than the per-area
                        // count used for the UI.
                        HomeClient.RpcSetStateInfo_(0u, HomeClient.RPC_STATES.RPC_STATE_SCANNING, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                        HomeClient.RpcSetProgress_(0u, 6, oCProgressArgs.CustomMessage, string.Empty, this.oScannerUI.TotalItemCount, 0, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::ReportProgressEvent::{1}", base.Name, ex.Message));
            }
        }

        /// <summary>
        /// Pushes cleaner status into three controls: progress value, current item text and area
        /// title. One try covers all three, so if setting the progress value throws, the two label
        /// updates after it are skipped for that event.
        /// </summary>
        private void oCleanerUI_ReportCreateAllStatusEvent(cProgressArgs oCProgressArgs)
        {
            try
            {
                this.oCleanerUI.prgBarClean.UIThread(delegate
                {
                    this.oCleanerUI.prgBarClean.Value = oCProgressArgs.ProgressPercentage;
                });
                this.oCleanerUI.clblCleanItem.UIThread(delegate
                {
                    this.oCleanerUI.clblCleanItem.Text = oCProgressArgs.CustomMessage.ToString();
                });
                this.oCleanerUI.clblCleanTitle.UIThread(delegate
                {
                    this.oCleanerUI.clblCleanTitle.Text = oCProgressArgs.CurrentScanAreaAsString;
                });
                // DoEvents processes pending window messages so the new values repaint while the
                // caller keeps working.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::oCleanerUI_ReportCreateAllStatusEvent::{1}", base.Name, ex.Message));
            }
        }

        public void UpdateUI(string sMessage, bool WriteInFile)
        {
        }

        /// <summary>
        /// Reuses the frmShowTransDialog instance unless it is missing or disposed, shows it over
        /// this form with the message, and disables context menu item 2 until a Progress_Close
        /// re-enables it.
        /// </summary>
        public void Progress_Show(string sMessage)
        {
            if (this.oShowProgressTrans == null || this.oShowProgressTrans.IsDisposed)
            {
                this.oShowProgressTrans = new frmShowTransDialog();
            }
            this.UIThread(delegate
            {
                this.oShowProgressTrans.Show(this, sMessage);
            });
            this.NotifyIconContextMenu.UIThread(delegate
            {
                this.NotifyIconContextMenu.Items[2].Enabled = false;
            });
        }

        /// <summary>
        /// frmObject must be a Form; anything else throws InvalidCastException at the cast, which
        /// is logged. When ShowAsDialog is set, once Show returns the main form is activated again
        /// and the overlay hidden, so it can be reused.
        /// </summary>
        public void Progress_Show(object frmObject, bool ShowAsDialog)
        {
            try
            {
                Form oFormToHide = (Form)frmObject;
                if (this.oShowProgressTrans == null || this.oShowProgressTrans.IsDisposed)
                {
                    this.oShowProgressTrans = new frmShowTransDialog();
                }
                // Setting Owner ties the overlay to the main form for activation and minimizing.
                this.oShowProgressTrans.Owner = this;
                this.oShowProgressTrans.Show(this, ref oFormToHide, ShowAsDialog);
                if (ShowAsDialog)
                {
                    base.Activate();
                    this.oShowProgressTrans.Hide();
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::Progress_Show::{1}", base.Name, ex.Message));
            }
        }

        /// <summary>
        /// Needs an earlier Progress_Show to have created oShowProgressTrans; with no try here, a
        /// null overlay throws to the caller. It hands the form back to the overlay to close and
        /// then re-enables menu item 2.
        /// </summary>
        public void Progress_Close(object frmObject)
        {
            base.Activate();
            Form oFormToShow = (Form)frmObject;
            this.oShowProgressTrans.CloseShowedForm(ref oFormToShow);
            this.NotifyIconContextMenu.UIThread(delegate
            {
                this.NotifyIconContextMenu.Items[2].Enabled = true;
            });
        }

        /// <summary>
        /// Hides rather than closes the overlay, so the next Progress_Show reuses the same
        /// instance.
        /// </summary>
        public void Progress_Close()
        {
            this.UIThread(delegate
            {
                this.oShowProgressTrans.Hide();
            });
            this.NotifyIconContextMenu.UIThread(delegate
            {
                this.NotifyIconContextMenu.Items[2].Enabled = true;
            });
        }

        /// <summary>
        /// Releases mouse capture and sends message 161 with argument 2 to the form's own handle
        /// through cWin32APIs. A press left of x = 480 also hides the live support nag.
        /// </summary>
        private void panel3_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                cWin32APIs.ReleaseCapture();
                cWin32APIs.SendMessage(base.Handle, 161, 2, 0);
                // The same 480-pixel split is used in panel3_MouseMove, which shows the nag only
                // to the right of it.
                if (e.X < 480)
                {
                    this.HideLiveSupportNag();
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::PanelDrag_OnMouseDown::{1}", base.Name, ex.Message));
            }
        }

        /// <summary>
        /// Works only when the current language abbreviation is exactly "en-us". The one-second
        /// tmrLiveHelp is created on first use; the nag is shown when xGaMd8s3wd is set, the
        /// pointer is past x = 480 and the timer is not running, so the nag is not shown again
        /// until TimerElapsed stops the timer about a second later.
        /// </summary>
        private void panel3_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if(cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToString() != "en-us")
                {
                    return;
                }
                if(this.tmrLiveHelp == null)
                {
                    // A System.Timers.Timer raises Elapsed on a pool thread; TimerElapsed only
                    // touches the timer, not any control.
                    this.tmrLiveHelp = new System.Timers.Timer();
                    this.tmrLiveHelp.Interval = 1000.0;
                    this.tmrLiveHelp.Elapsed += new ElapsedEventHandler(this.TimerElapsed);
                }
                if(cGlobal.xGaMd8s3wd && e.X > 480 && !this.tmrLiveHelp.Enabled)
                {
                    this.ShowLiveSupportNag();
                    this.tmrLiveHelp.Start();
                    this.tmrLiveHelp.Enabled = true;
                }
            }
            catch(Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::PanelDrag_OnMouseMove::{1}", base.Name, ex.Message));
            }
        }

        /// <summary>
        /// Stops tmrLiveHelp after its first tick, so it acts as a one-shot delay; without this it
        /// would keep firing every second and panel3_MouseMove would never show the nag again.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.tmrLiveHelp != null)
                {
                    this.tmrLiveHelp.Stop();
                    this.tmrLiveHelp.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::tmrLiveHelp_Tick::{1}", base.Name, ex.Message));
            }
        }

        /// <summary>
        /// Call once before StartTrayAnimation: each call adds another Elapsed subscription, and
        /// two subscriptions would advance two frames per tick. Sets the 16x16 base icon, frame 1
        /// and a 300 ms tick.
        /// </summary>
        public void InitializeTrayAnimation()
        {
            this.ri6X8GoR5i.Icon = new Icon(Resources.ASP, new Size(16, 16));
            this.iTrayAnimationFrame = 1;
            this.tmrTrayAnimation.Interval = 300.0;
            this.tmrTrayAnimation.Elapsed += new ElapsedEventHandler(this.oTimer_Elapsed);
        }

        /// <summary>
        /// Cycles the icon each tick: frame 1 shows _2 and moves to 2, frame 2 shows _3 and moves
        /// to 3, any other frame shows _1 and moves to 1. Starting from 1, three ticks give _2, _3,
        /// _1 and end back at frame 1.
        /// </summary>
        private void oTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.iTrayAnimationFrame == 1)
            {
                this.ri6X8GoR5i.Icon = Resources._2;
                this.iTrayAnimationFrame = 2;
                return;
            }
            if (this.iTrayAnimationFrame == 2)
            {
                this.ri6X8GoR5i.Icon = Resources._3;
                this.iTrayAnimationFrame = 3;
                return;
            }
            this.ri6X8GoR5i.Icon = Resources._1;
            this.iTrayAnimationFrame = 1;
        }

        public void StartTrayAnimation()
        {
            try
            {
                // Does nothing while StartHidden is set. ShowWindow clears it.
                if (!cGlobal.StartHidden)
                {
                    string text = cResourceManager.LoadString("IDS_UI_NOTIFYICON_OUTPUT_0x1022_IDS_NOTIFICATION_SCANNER_STARTED");
                    // Caps the text at 63 characters, the tray icon's limit. A 70-character string
                    // becomes its first 60 characters plus "...", while strings of 63 or fewer are
                    // used unchanged.
                    if (text.Length > 63)
                    {
                        text = text.Substring(0, 60) + "...";
                    }
                    // The four-argument overload shows no balloon while fkiMXteSeZ is set, but the
                    // text, visibility and timer below are still set.
                    this.ShowNotifyIcon(3, cGlobal.GetProductNameFromDesc(), text, ToolTipIcon.Info);
                    // Resetting to frame 1 makes each run start from the same icon sequence.
                    this.iTrayAnimationFrame = 1;
                    this.ri6X8GoR5i.Text = text;
                    this.ri6X8GoR5i.Visible = true;
                    this.tmrTrayAnimation.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::StartTrayAnimation::{1}", base.Name, ex.Message));
            }
        }

        public void StopTrayAnimation()
        {
            try
            {
                // The timer is disabled first so a later tick does not replace the base icon set
                // below.
                this.tmrTrayAnimation.Enabled = false;
                // While minimized to tray the tooltip uses the "open product" string; otherwise it
                // shows the product name.
                this.ri6X8GoR5i.Text = (this.minimizedToTray ? cResourceManager.LoadString("IDS_UI_NOTIFYICON_CONTEXTMENU_FORMAT_0x100B_IDS_NOTIFICATION_OPEN_PRODUCTNAME_FORMAT") : cGlobal.GetProductNameFromDesc());
                this.ri6X8GoR5i.Icon = new Icon(Resources.ASP, new Size(16, 16));
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::StopTrayAnimation::{1}", base.Name, ex.Message));
            }
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Decides among three outcomes. Unless Kdi8yZ0TvP is set, a close that is neither a
        /// Windows shutdown nor a Task Manager close is cancelled and the app goes to the tray.
        /// Otherwise user closes are checked further, while shutdown and Task Manager closes skip
        /// every check. A close that is not cancelled tells the host the state is stopped and hides
        /// ri6X8GoR5i.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!cGlobal.Kdi8yZ0TvP && e.CloseReason != CloseReason.WindowsShutDown && e.CloseReason != CloseReason.TaskManagerClosing)
                {
                    e.Cancel = true;
                    this.MinimizeAppToTray();
                }
                else
                {
                    if (e.CloseReason != CloseReason.WindowsShutDown && e.CloseReason != CloseReason.TaskManagerClosing)
                    {
                        // While IsScanOpen() is true, the close is refused with a message.
                        // IsScanRunning takes priority over bIsUpdateRunning in choosing the text. Menu
                        // item 2 stays disabled while the box is open.
                        if (cGlobal.IsScanOpen())
                        {
                            // The count check guards the fixed index 2 used on the menu items.
                            if (this.NotifyIconContextMenu.Items.Count > 2)
                            {
                                this.NotifyIconContextMenu.Items[2].Enabled = false;
                            }
                            string str = "IDS_UI_MESSAGEBOX_OUTPUT_0x1027_IDS_MESSAGEBOX_OTHER_TASKS_IN_PROGRESS_CLOSING_WINDOW";
                            if (cGlobal.IsScanRunning)
                            {
                                str = "IDS_UI_MESSAGEBOX_OUTPUT_0x102D_IDS_MESSAGEBOX_SCANOPTIONS_CLOSING_WINDOW";
                            }
                            else if (cGlobal.bIsUpdateRunning)
                            {
                                str = "IDS_UI_MESSAGEBOX_OUTPUT_0x1030_IDS_MESSAGEBOX_SCANHISTORY_CLOSING_WINDOW";
                            }
                            MessageBoxEx.Show(this, cResourceManager.LoadString(str), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            if (this.NotifyIconContextMenu.Items.Count > 2)
                            {
                                this.NotifyIconContextMenu.Items[2].Enabled = true;
                            }
                            e.Cancel = true;
                            return;
                        }
                        // This check runs only when Convert.ToInt32 of the "use_ui" registry value
                        // equals 0; any other value lets the close through.
                        if (Convert.ToInt32(cGlobal.GetRegValue("use_ui", 0)) == 0)
                        {
                            this.dLXXXGM5rq = this.IsThresholdChangeNeeded();
                            // IsThresholdChangeNeeded always runs and its result is kept in
                            // dLXXXGM5rq; IsUserAllowingPluginsLoading is asked only when that
                            // result is false, and the close is cancelled only if it also returns
                            // false.
                            if (!this.dLXXXGM5rq && !this.IsUserAllowingPluginsLoading())
                            {
                                e.Cancel = true;
                            }
                        }
                    }
                    // Reached both for shutdown or Task Manager closes and for user closes that
                    // passed the checks above.
                    if (!e.Cancel)
                    {
                        HomeClient.RpcSetStateInfo_(0u, HomeClient.RPC_STATES.RPC_STATE_STOPPED, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                        if (this.ri6X8GoR5i.Visible)
                        {
                            this.ri6X8GoR5i.Visible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::frmMain_FormClosing::{1}", base.Name, ex.Message));
            }
        }

        /// <summary>
        /// Both branches set minimizedToTray and hide the form. Only the normal branch shows
        /// ri6X8GoR5i with a balloon; with StartHidden set no balloon is shown.
        /// </summary>
        public void MinimizeAppToTray()
        {
            try
            {
                if (!cGlobal.StartHidden)
                {
                    this.minimizedToTray = true;
                    this.Hide();
                    this.ri6X8GoR5i.Visible = true;
                    this.ShowNotifyIcon(3, cGlobal.GetProductNameFromDesc(), cResourceManager.LoadString("IDS_UI_NOTIFYICON_OUTPUT_0x1006_IDS_NOTIFICATION_MINIMIZED_FOR_USE"), ToolTipIcon.Info);
                }
                else
                {
                    this.minimizedToTray = true;
                    this.Hide();
                    // With StartHidden set, the icon is shown only when the first command-line
                    // parameter is "qs" in any case, and hidden only when there are no parameters.
                    // Any other first parameter leaves its visibility as it was.
                    if (this.COMMAND_LINE_PARAM.Count > 0)
                    {
                        if (this.COMMAND_LINE_PARAM[0].ToLower() == "qs".ToLower())
                        {
                            this.ri6X8GoR5i.Visible = true;
                        }
                    }
                    else
                    {
                        this.ri6X8GoR5i.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::MinimizeAppToTray::{1}", base.Name, ex.Message));
            }
        }

        /// <summary>
        /// The Document check runs through webMainWindow.UIThread before anything else. When
        /// Document is null, no window is shown, and the host hears of a failed database update
        /// only if CommandLineArgs has entries.
        /// </summary>
        public void ShowWindow()
        {
            try
            {
                bool result = true;
                this.webMainWindow.UIThread(delegate
                {
                    result = this.webMainWindow.Document != null;
                });
                if (!result)
                {
                    if (cGlobal.CommandLineArgs.Count > 0)
                    {
                        HomeClient.RpcSetStateInfo_(0u, HomeClient.RPC_STATES.RPC_STATE_DB_UPDATE_FAILED, HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                    }
                }
                else
                {
                    // Off the UI thread the method calls itself through Invoke, and the Document
                    // check runs again on that second pass.
                    if (base.InvokeRequired)
                    {
                        base.Invoke(new MethodInvoker(this.ShowWindow));
                    }
                    else
                    {
                        // Clearing fkiMXteSeZ lets the four-argument ShowNotifyIcon show balloons
                        // again, and clearing StartHidden lets StartTrayAnimation and
                        // MinimizeAppToTray show the icon from now on.
                        cGlobal.fkiMXteSeZ = false;
                        cGlobal.StartHidden = false;
                        base.ShowInTaskbar = true;
                        if (this.minimizedToTray || base.WindowState == FormWindowState.Minimized)
                        {
                            if (!this.ri6X8GoR5i.Visible)
                            {
                                this.ri6X8GoR5i.Visible = true;
                            }
                            this.ri6X8GoR5i.Text = cGlobal.GetProductNameFromDesc();
                            // Setting TopMost on and then off after Show brings the window above
                            // others without leaving it always on top.
                            base.TopMost = true;
                            base.Show();
                            base.WindowState = FormWindowState.Normal;
                            // Cleared so FormClosing and StopTrayAnimation treat the window as
                            // visible again.
                            this.minimizedToTray = false;
                            base.TopMost = false;
                            this.CloseIfOtherWindowsOpen(null);
                        }
                        else
                        {
                            base.TopMost = true;
                            base.Show();
                            base.TopMost = false;
                            if (!this.ri6X8GoR5i.Visible)
                            {
                                this.ri6X8GoR5i.Visible = true;
                            }
                            this.ri6X8GoR5i.Text = cGlobal.GetProductNameFromDesc();
                            cWin32APIs.ShowToFront(base.Handle);
                        }
                        // Once the window is shown, tmrCheckIfProcessIsRunning is disabled.
                        this.tmrCheckIfProcessIsRunning.Enabled = false;
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::ShowWindow::{1}", base.Name, ex.Message));
            }
        }

        /// <summary>
        /// Passes an empty tooltip string, so the five-argument overload leaves ri6X8GoR5i.Text
        /// unchanged. Calling the five-argument overload directly shows the balloon even while
        /// fkiMXteSeZ is set.
        /// </summary>
        public void ShowNotifyIcon(int timeout, string sTitle, string sText, ToolTipIcon oIcon)
        {
            if (!cGlobal.fkiMXteSeZ)
            {
                this.ShowNotifyIcon(timeout, sTitle, sText, string.Empty, oIcon);
            }
        }

        public void ShowNotifyIcon(int timeout, string sTitle, string sText, string sNotifyToolTopText, ToolTipIcon oIcon)
        {
            try
            {
                // An empty or null tooltip text keeps the current text.
                if (!string.IsNullOrEmpty(sNotifyToolTopText))
                {
                    this.ri6X8GoR5i.Text = sNotifyToolTopText;
                }
                this.ri6X8GoR5i.BalloonTipText = sText;
                this.ri6X8GoR5i.BalloonTipTitle = sTitle;
                this.ri6X8GoR5i.BalloonTipIcon = oIcon;
                // Callers in this file pass 3 as the timeout.
                this.ri6X8GoR5i.ShowBalloonTip(timeout);
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::ShowNotifyIcon::{1}", base.Name, ex.Message));
            }
        }

        private void OpenToolStripMenuItemClick(object sender, EventArgs e)
        {
            this.ShowWindow();
            // DoEvents lets the restored window paint before the menu click handler returns.
            Application.DoEvents();
        }

        /// <summary>
        /// FormClosing lets the close through only when Kdi8yZ0TvP is set, and here it is set only
        /// when ExitOnClose is false. While IsScanRunning or bIsUpdateRunning is set, the window is shown
        /// with a message instead of closing.
        /// </summary>
        private void ExitToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (!cGlobal.IsScanRunning && !cGlobal.bIsUpdateRunning)
            {
                this.CloseIfOtherWindowsOpen(null);
                if (!cGlobal.oScanSettings.ExitOnClose)
                {
                    cGlobal.Kdi8yZ0TvP = true;
                }
                // If Kdi8yZ0TvP is still false here, FormClosing cancels this close and minimizes
                // the app to tray.
                base.Close();
                return;
            }
            if (this.NotifyIconContextMenu.Items.Count > 2)
            {
                this.NotifyIconContextMenu.Items[2].Enabled = false;
            }
            // The window is shown first so the message box below has a visible owner.
            this.ShowWindow();
            // IsScanRunning picks the scan text; otherwise the branch was reached through
            // bIsUpdateRunning and the update text is used.
            MessageBoxEx.Show(this, cResourceManager.LoadString(cGlobal.IsScanRunning ? "IDS_UI_MESSAGEBOX_OUTPUT_0x102C_IDS_MESSAGEBOX_SCANOPTIONS_QUIT_WINDOW" : "IDS_UI_MESSAGEBOX_OUTPUT_0x1031_IDS_MESSAGEBOX_SCANHISTORY_QUIT_WINDOW"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if (this.NotifyIconContextMenu.Items.Count > 2)
            {
                this.NotifyIconContextMenu.Items[2].Enabled = true;
            }
        }

        /// <summary>
        /// Runs as the worker's DoWork handler. The argument may be a bool (current version is
        /// local) or an object[] holding that bool and a download flag; any other type leaves both
        /// false. For example new object[] { true, false } gives currentVerInLocal true and
        /// downloadForMupdate false. A null argument throws at GetType and is logged.
        /// </summary>
        private void BgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Reset at the start of every run.
                this.m_DiableControlsForUpdate = false;
                Type type = e.Argument.GetType();
                bool currentVerInLocal = false;
                bool downloadForMupdate = false;
                if (type == typeof(bool))
                {
                    currentVerInLocal = Convert.ToBoolean(e.Argument);
                }
                else if (type == typeof(object[]))
                {
                    currentVerInLocal = Convert.ToBoolean(((object[])e.Argument)[0]);
                    downloadForMupdate = Convert.ToBoolean(((object[])e.Argument)[1]);
                }
                // The worker and its event args are passed on so ShowUpdaterUI can use them.
                this.ShowUpdaterUI(currentVerInLocal, downloadForMupdate, sender, e);
            }
            catch (Exception ex)
            {
                this.oUtilities.WriteToFile(string.Format("{0}::DoWorker::{1}", base.Name, ex.Message));
            }
        }
    }
}
