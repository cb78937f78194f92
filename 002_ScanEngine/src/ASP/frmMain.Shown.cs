/*
 * Drives the main window's start-up and its embedded web page. frmMain_Shown resets the browser
 * settings, loads the page and pumps messages until it is ready. It then runs the elevation,
 * disk-space, licensing and schedule checks before choosing an action from COMMAND_LINE_PARAM or
 * from the auto-update and auto-scan settings. When the page finishes loading,
 * OnBrowserDocumentCompleted injects a script, calls page functions with the language code and the
 * positional text array from ReturnTemplateTexts, and shows the window only if
 * ScanEngine.cGlobal.m_ControlsDisabled is false. Shared cGlobal flags such as m_ControlsDisabled,
 * m_IsStartUpWindow and m_ToReloadWebBrowser, together with LAUNCHED_FROM_STARTUP, steer much of
 * this flow, and each method logs its own failures with the form and the exception message.
 */
#region "References"
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.Management;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using ScanEngine;
using ScanEngine.Core;
using System.Security.Principal;
using System.ComponentModel;

#endregion "References"

namespace ASP
{
    #region "frmMain Code"
    public partial class frmMain : Form
    {

        /// <summary>
        /// Regex match helper: takes the text of a named group of the match, wraps each of its
        /// characters between a fixed prefix string and a fixed suffix string, and puts the result
        /// back into the whole match text.
        /// </summary>
        private static string Scanner_oMain_FormatWord(System.Text.RegularExpressions.Match m_Word)
        {
            // Group.Value is an empty string when the group did not take part in the match; the
            // loop then adds nothing, and String.Replace with an empty old value throws
            // ArgumentException.
            string strWord = Convert.ToString(m_Word.Groups[EncodedStrings.Get(2082896905 ^ 2083710193)].Value);
            System.Text.StringBuilder objReverseWord = new System.Text.StringBuilder();
            for (int i = 0; i < strWord.ToCharArray().Length; i++)
            {
                // Worked example: for the word "ab" the builder ends as prefix, a, suffix, prefix,
                // b, suffix, so a word of 3 characters gives 3 wrapped pieces.
                objReverseWord.Append(EncodedStrings.Get(-603268148 ^ -601996600) + strWord[i].ToString() + EncodedStrings.Get(-2097149043 ^ -2095803753));
            }
            // Replace swaps every occurrence of the word inside the full match text, not only the
            // group's own position, and keeps any other text of the match.
            return m_Word.Value.Replace(strWord, objReverseWord.ToString());
        }

        /// <summary>
        /// Timer handler: when no operation is running and the window is minimized to the tray, it
        /// starts bgwUpdate with a single boxed false argument, unlike the object array passed
        /// elsewhere, so the DoWork handler receives a bool on this path.
        /// </summary>
        private void tmrShowMinimizeBalloonTip_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if ((ScanEngine.cGlobal.IsOperationInProgress() == false) && (minimizedToTray == true))
                {
                    // The error-in-progress flag is raised before the worker starts, so code that
                    // checks it sees it set while this update runs.
                    ScanEngine.cGlobal.m_IsErrorInProgress = true;
                    // RunWorkerAsync throws InvalidOperationException if bgwUpdate is already
                    // busy; the catch below logs that and this tick does nothing more.
                    bgwUpdate.RunWorkerAsync(false);
                }
            }
            catch (Exception Ex)
            {
                oUtilities.WriteToFile(String.Format(EncodedStrings.Get(1799332851 ^ 1797995217), this, Ex.Message));
            }
        }

        /// <summary>
        /// Builds the positional string array that OnBrowserDocumentCompleted passes to a page
        /// script function, which receives the entries by position. Each branch therefore adds a
        /// fixed number of entries. With no exception the result has 16 entries: 7 resource texts,
        /// the update date, a stale notice, a success flag, 3 reload texts, 2 more texts and a
        /// registration text.
        /// </summary>
        internal string[] ReturnTemplateTexts()
        {
            System.Collections.Generic.List<string> lstTexts = new System.Collections.Generic.List<string>();

            try
            {
                // The flag is cleared first, so at the check below it is true only if something in
                // between, such as the resource or date calls, sets it again.
                ScanEngine.cGlobal.m_ToReloadWebBrowser = false;

                // Indices 0 to 6 are plain resource strings loaded in the current language.
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-216454540 ^ -217205772)));
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(1136185980 ^ 1135365096)));
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(unchecked(-208356474 - -524834382) ^ 315197548)));
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(1982643503 ^ 1983390919)));
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(379158074 ^ 1311932519 ^ 1488938065)));
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(1776626150 ^ 1777445158)));
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(~-1298494791 ^ 1299314090)));

                // Set through the out parameter of DateInStringFormat when it formats
                // m_LastUpdateDate.
                bool bIsUpdateFreshSucceeded = false;
                // Index 7 joins a label and the formatted last update date through a format
                // string.
                lstTexts.Add(String.Format(EncodedStrings.Get(-366248360 ^ -364911512),
                              ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-1668700995 ^ -1667416321)),
                    oHomeUI.DateInStringFormat(ScanEngine.cGlobal.m_LastUpdateDate, true, out bIsUpdateFreshSucceeded)));

                // Index 8 is empty when the date call reported success and holds a notice text
                // otherwise; index 9 passes the same result to the script as "True" or "False".
                lstTexts.Add((bIsUpdateFreshSucceeded) == true ? String.Empty : ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-517223435 ^ -515945773)));
                lstTexts.Add(bIsUpdateFreshSucceeded.ToString());

                // Indices 10 to 12 hold three texts when a reload is wanted, with the first left
                // empty unless the language abbreviation matches one specific value. Otherwise all
                // three are empty strings.
                if ((ScanEngine.cGlobal.m_ToReloadWebBrowser))
                {
                    if ((ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv == EncodedStrings.Get(-1462990784 ^ -1462232050)))
                    {
                        lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-1297438602 ^ -1296158180)));
                        lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(823452472 ^ 822114728)));
                        lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(unchecked(1817516439 - -141108119) ^ 1957345990)));
                    }
                    else
                    {
                        lstTexts.Add(String.Empty);
                        lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-658464561 ^ -657180037)));
                        lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-77901414 ^ -78653838)));
                    }
                }
                else
                {
                    lstTexts.Add(String.Empty);
                    lstTexts.Add(String.Empty);
                    lstTexts.Add(String.Empty);
                }

                // Indices 13 and 14 are two more resource texts.
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(unchecked(-1641426846 - -2138110035) ^ 495866471)));
                lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(unchecked(934471034 + 1307833309) ^ -2051914833)));

                // Index 15 depends on registration. Unregistered copies get one of two texts,
                // chosen by whether ParseDateToTimeInHours is below 24: a value of 23 picks the
                // first text and 24 picks the second. Registered copies get an empty string.
                if (ScanEngine.cGlobal.cRegDetails.IsRegistered == false)
                {
                    if (ParseDateToTimeInHours() < 24)
                    {
                        lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-638020214 ^ -638841176)));
                    }
                    else
                    {
                        lstTexts.Add(ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(1579566067 ^ 1580390567)));
                    }
                }
                else
                {
                    lstTexts.Add("");
                }
            }
            catch (Exception Ex)
            {
                // On failure, the entries added so far are still returned, so the script may
                // receive fewer than 16 arguments.
                oUtilities.WriteToFile(String.Format(EncodedStrings.Get(1307930628 ^ 1306651526), this, Ex.Message));
            }
            return lstTexts.ToArray();
        }

        /// <summary>
        /// Opens the update dialog through the help-menu handler; while an operation is in progress
        /// the call does nothing and gives no feedback.
        /// </summary>
        public void LoadUpdater()
        {
            if ((ScanEngine.cGlobal.IsOperationInProgress() == false))
            {
                ofrmHelp_oOpenForm_CloseMe_Event(ScanEngine.Core.cEnums.eOpenHelpMenuItem.UpdateDialog);
            }
        }

        // Method: This Method is called when the Web Browser Document is loaded

        private void BuildJavascriptObject()
        {
            // Sets the text of a script element found by id to the DisableSelection resource,
            // which makes that script part of the loaded page. GetElementById returns null when no
            // element has that id, so the cast line then throws, and the caller's catch logs it.
            HtmlElement head = webMainWindow.Document.GetElementsByTagName(EncodedStrings.Get(-1959336428 ^ -1960673834))[0];
            webMainWindow.Document.CreateElement(EncodedStrings.Get(-989304165 ^ -987958955));

            ((IfacesEnumsStructsClasses.IHTMLScriptElement)webMainWindow.Document.GetElementById(EncodedStrings.Get(-1179074638 ^ -1179900820)).DomElement).text = ASP.Properties.Resources.DisableSelection;
        }

        /// <summary>
        /// Runs the after-load steps in order: close the splash screen, inject the script, pass the
        /// language and texts to the page, set the tray and page labels, and show the window last
        /// so it appears with the texts already filled in.
        /// </summary>
        private void OnBrowserDocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                ScanEngine.cGlobal.m_IsMessageDisplayed = false;
                SplashScreen.CloseSplashScreen();
                NotifyIconContextMenu.Enabled = true;

                // Build Javascript object to Block Content Selection

                BuildJavascriptObject();


                // Calls a page function by name with the language abbreviation as its only
                // argument.
                webMainWindow.Document.InvokeScript(EncodedStrings.Get(321202048 ^ 322026378), new object[] { ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToString() });
                // The array from ReturnTemplateTexts is passed as the argument list, so each entry
                // becomes a separate positional argument of the script function.
                webMainWindow.Document.InvokeScript(EncodedStrings.Get(unchecked(1817516439 - -141108119) ^ 1957339402), ReturnTemplateTexts());

                shownotificationToolStripMenuItem.Text = ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(unchecked(1521556212 + 1266820562) ^ -1507336968));
                exitToolStripMenuItem.Text = ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-549374222 ^ -548033880));

                // Only active registrations, meaning registered and not expired, get the two style
                // changes and the extra tab.
                if (ScanEngine.cGlobal.cRegDetails.IsRegistered == true && ScanEngine.cGlobal.cRegDetails.IsExpired == false)
                {
                    webMainWindow.Document.GetElementById(EncodedStrings.Get(-1462990784 ^ -1462234066)).Style = EncodedStrings.Get(-1069202580 ^ -1068376088);
                    webMainWindow.Document.GetElementById(EncodedStrings.Get(-549374222 ^ -548033994)).Style = EncodedStrings.Get(-989304165 ^ -987957729);
                    ShowPowerBundleTab();
                }

                // Sets an element's attribute to a fixed prefix joined with the current language's
                // HTML image name; the next line sets another element's attribute to the
                // language's display name.
                webMainWindow.Document.GetElementById(EncodedStrings.Get(1514291531 >> 6 ^ 25007591)).SetAttribute(EncodedStrings.Get(-1720622389 ^ -1721368625), EncodedStrings.Get(-631123979 ^ -61384615 ^ 639765154) + ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.HTMLImageName);
                webMainWindow.Document.GetElementById(EncodedStrings.Get(2082896905 ^ 2083709163)).SetAttribute(EncodedStrings.Get(774385564 ^ 775729882), ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.DisplayName);

                // On a startup launch, ri6X8GoR5i is made visible and messages are pumped once so
                // the change is processed before the flag is cleared.
                if (LAUNCHED_FROM_STARTUP == true)
                {
                    ri6X8GoR5i.Visible = true;
                    System.Windows.Forms.Application.DoEvents();
                }

                // Cleared on every call, so later page loads and later runs of frmMain_Shown no
                // longer treat this launch as a startup launch.
                LAUNCHED_FROM_STARTUP = false;

                ShowScreen(1, 1);

                // The window is shown only when controls are not disabled;
                // HideRMQuickActionsWindow keeps that flag set, so a window hidden during start-up
                // stays hidden after the page loads.
                if (ScanEngine.cGlobal.m_ControlsDisabled == false)
                {
                    ri6X8GoR5i.Visible = true;
                    ShowWindow();
                }
            }
            catch (Exception Ex)
            {
                oUtilities.WriteToFile(String.Format(EncodedStrings.Get(849421260 >> 5 ^ 25269322), this, Ex.Message));
            }
        }

        /// <summary>
        /// Marks controls as disabled before hiding, so OnBrowserDocumentCompleted later skips
        /// ShowWindow; DoEvents lets the hide take effect at once.
        /// </summary>
        private void HideRMQuickActionsWindow()
        {
            try
            {
                ScanEngine.cGlobal.m_ControlsDisabled = true;
                this.Hide();
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception Ex)
            {
                oUtilities.WriteToFile(String.Format(EncodedStrings.Get(unchecked(193613577 - 880748496) ^ -685786489), this, Ex.Message));
            }
        }

        /// <summary>
        /// Main start-up sequence, which OnOpenMenuItem_Click also runs again: every call reloads
        /// the page and evaluates COMMAND_LINE_PARAM from the start.
        /// </summary>
        internal void frmMain_Shown()
        {
            try
            {
                oUtilities.ClearTempDir();
                ScanEngine.Core.AutoResponse.RefreshTaskbarNotificationArea();

                // Nothing more runs while an upgrade, factory reset or install is in progress; the
                // temp directory and the notification area have already been handled by then.
                if (ScanEngine.cGlobal.m_UpgradeInProgress || ScanEngine.cGlobal.m_FactoryResetInProgress || ScanEngine.cGlobal.m_InstallInProgress)
                {
                    return;
                }

                m_DiableControlsForUpdate = false;
                oSettingsUI.StartScanAfterUpdate = false;
                webMainWindow.AllowWebBrowserDrop = false;
                webMainWindow.IsWebBrowserContextMenuEnabled = true;
                webMainWindow.WebBrowserShortcutsEnabled = false;
                // ObjectForScripting exposes this form to the page's window.external calls.
                webMainWindow.ObjectForScripting = this;
                webMainWindow.ScriptErrorsSuppressed = ScanEngine.cGlobal.m_ScriptErrorSuppressed;
                // Assigning DocumentText starts an asynchronous load, and the loop below waits for
                // it to finish.
                webMainWindow.DocumentText = ASP.Properties.Resources.mainscreen;

                // During main GUI start-up, MsyXaPTf96 is enabled for minimized or startup
                // launches, then stopped and disabled again if the launch came from startup with
                // auto-scan on.
                if (ScanEngine.cGlobal.m_MAIN_GUI_STARTUP)
                {
                    if ((ScanEngine.cGlobal.m_StartMinimized) || (LAUNCHED_FROM_STARTUP))
                    {
                        MsyXaPTf96.Enabled = true;
                    }

                    if ((LAUNCHED_FROM_STARTUP) && (ScanEngine.cGlobal.oScanSettings.AutoScan))
                    {
                        MsyXaPTf96.Stop();
                        MsyXaPTf96.Enabled = false;
                    }

                }

                // Pumps messages until the page reports Complete, which also lets load events run
                // on this thread. When IS0XCc700d is true each pass sleeps 100 ms, so a load of
                // about 2 seconds takes about 20 passes instead of a tight loop.
                while (webMainWindow.ReadyState != WebBrowserReadyState.Complete)
                {
                    if ((IS0XCc700d))
                    {
                        System.Threading.Thread.Sleep(100);
                    }

                    System.Windows.Forms.Application.DoEvents();

                }

                // Without elevation, the window is shown first so the information box has a
                // visible owner; start-up then continues as normal.
                if (!ScanEngine.Core.cUAC.AmElevated())
                {
                    ShowWindow();
                    MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString(EncodedStrings.Get(-1805159067 << 6 ^ 432654150)), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Check if there is enough free disk space

                CheckMinimumDiskSpace(true);

                try
                {
                    // Reports the initialized state with the window handle narrowed to uint; a
                    // failure is logged in its own catch so the rest of start-up still runs.
                    HomeClientExports.HomeClient.RpcSetStateInfo_((uint)Handle.ToInt32(), HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_INITIALIZED, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                }
                catch (Exception Ex)
                {
                    oUtilities.WriteToFile(String.Format(EncodedStrings.Get(~850387443 ^ -851148752), this, Ex.Message));
                }

                // With one particular parameter present, installer data is read, and when exactly
                // two parameters are given the second is tried as a license key.
                if (COMMAND_LINE_PARAM.Contains(EncodedStrings.Get(1832777025 ^ 1831435875)))
                {
                    CheckInstallerUIParameter();


                    if (COMMAND_LINE_PARAM.Count == 2)
                    {
                        string strCodeWord = COMMAND_LINE_PARAM[1];
                        if (!string.IsNullOrEmpty(strCodeWord))
                        {
                            // The registration result is logged and counts as success only when it
                            // equals the text of LICENSE_STATUS.ACTIVE. On success the key is
                            // stored in memory and in secure storage, and then the application
                            // restarts.
                            string Rslt = ScanEngine.Core.APIControllerNew.RegisterApplicationUsingKey(strCodeWord);
                            oUtilities.WriteToFile(EncodedStrings.Get(94925626 ^ 96267670) + EncodedStrings.Get(-1013694810 ^ -1014980166) + Rslt);
                            if (Rslt == Convert.ToString(ScanEngine.Core.LICENSE_STATUS.ACTIVE))
                            {
                                ScanEngine.cGlobal.cRegDetails.Key = strCodeWord;
                                ScanEngine.Core.APIControllerNew.WriteSecureKeyData(strCodeWord);
                                RestartApplication();
                            }
                        }
                    }

                    // Creates the IPM schedule if its task does not exist yet.
                    if (!oUtilities.IsTaskExists(ScanEngine.cGlobal.SR_IPM_SCHEDULE_NAME_NEW))
                    {
                        oSettingsUI.CreateOrUpdateIPMSchedular(UserControls.ucSettings.eIPMScheduleStatus.Create);
                    }

                }

                // Create IPM Schedule

                if (Convert.ToInt32(ScanEngine.cGlobal.ReadRegistryValue(EncodedStrings.Get(1303942266 ^ 1303120700))) == 1)
                {
                    // A registry value of 1 requests creation of the schedule; the value is
                    // written back as a DWord 0 so the request is handled only once.
                    oSettingsUI.CreateOrUpdateIPMSchedular(UserControls.ucSettings.eIPMScheduleStatus.Create);
                    ScanEngine.cGlobal.WriteRegistryValue(EncodedStrings.Get(unchecked(1521556212 + 1266820562) ^ -1507336320), 0, Microsoft.Win32.RegistryValueKind.DWord);
                }

                // For active registrations whose task already exists, the schedule is deleted and
                // then created again.
                if ((ScanEngine.cGlobal.cRegDetails.IsRegistered == true && ScanEngine.cGlobal.cRegDetails.IsExpired == false) && oUtilities.IsTaskExists(ScanEngine.cGlobal.SR_IPM_SCHEDULE_NAME_NEW))
                {
                    oSettingsUI.CreateOrUpdateIPMSchedular(UserControls.ucSettings.eIPMScheduleStatus.Delete);
                    oSettingsUI.CreateOrUpdateIPMSchedular(UserControls.ucSettings.eIPMScheduleStatus.Create);
                }

                // Becomes true for a first run: database version 0 or a given parameter, with none
                // of three other parameters present.
                bool bIsFirstScan = false;

                if (ScanEngine.cGlobal.DATABASE_VERSION == 0 || COMMAND_LINE_PARAM.Contains(EncodedStrings.Get(701963193 ^ 700682395)))
                {
                    if (!COMMAND_LINE_PARAM.Contains(EncodedStrings.Get(-1442760589 + 1476043599 ^ 32457888)) && !COMMAND_LINE_PARAM.Contains(EncodedStrings.Get(unchecked(1521556212 + 1266820562) ^ -1507336264)) && !COMMAND_LINE_PARAM.Contains(EncodedStrings.Get(-1462990784 ^ -1462233124)))
                    {
                        if ((ScanEngine.cGlobal.m_ControlsDisabled))
                        {
                            HideRMQuickActionsWindow();
                        }

                        // Only the scan type is recorded here; a first scan skips both the
                        // command-line dispatch and the auto-update branch below.
                        ScanEngine.cGlobal.oRecentScanDetails.ScanType = ScanEngine.Core.cEnums.eScanType.QuickScan;
                        bIsFirstScan = true;
                    }

                }

                // Dispatches on the first parameter. The start-up window check stands alone, so
                // one value can set m_IsStartUpWindow and also match a branch below. Each scan
                // branch runs bgwUpdate with { true, true } when AutoUpdate is on, and otherwise
                // calls ShowScanner(false) directly.
                if (bIsFirstScan == false && HAS_CMD_PARAM == true)
                {
                    if ((COMMAND_LINE_PARAM.Count > 0))
                    {
                        if ((COMMAND_LINE_PARAM[0] == EncodedStrings.Get(-845423360 ^ -846249280) || COMMAND_LINE_PARAM[0] == EncodedStrings.Get(1487073867 >> 2 ^ 373045164) || COMMAND_LINE_PARAM[0] == EncodedStrings.Get(901384715 ^ 900633973) || COMMAND_LINE_PARAM[0] == EncodedStrings.Get(379158074 ^ 1311932519 ^ 1488940669) || COMMAND_LINE_PARAM[0] == EncodedStrings.Get(416210324 ^ -540308836 ^ -955135780)))
                        {
                            ScanEngine.cGlobal.m_IsStartUpWindow = true;
                        }

                        // Deep scan with the default settings.
                        if (COMMAND_LINE_PARAM[0] == EncodedStrings.Get(1623038220 ^ -1893293943 ^ -275798423) || COMMAND_LINE_PARAM[0] == EncodedStrings.Get(~-2044498685 ^ 2043153674))
                        {
                            oScannerUI.UseCustomScanSettings = false;
                            ScanEngine.cGlobal.oRecentScanDetails.ScanType = ScanEngine.Core.cEnums.eScanType.DeepScan;

                            if (ScanEngine.cGlobal.oScanSettings.AutoUpdate)
                            {
                                bgwUpdate.RunWorkerAsync(new object[] { true, true });
                            }
                            else
                            {
                                ShowScanner(false);
                            }
                        }
                        else if ((COMMAND_LINE_PARAM[0] == EncodedStrings.Get(1645478960 ^ 1644203790)))
                        {
                            // Hides the window only if controls are disabled and the form is
                            // visible; this branch turns on custom settings but keeps the existing
                            // ScanType.
                            if ((ScanEngine.cGlobal.m_ControlsDisabled) && this.Visible == true)
                            {
                                HideRMQuickActionsWindow();
                            }

                            oScannerUI.UseCustomScanSettings = true;

                            if (ScanEngine.cGlobal.oScanSettings.AutoUpdate)
                            {
                                bgwUpdate.RunWorkerAsync(new object[] { true, true });
                            }
                            else
                            {
                                ShowScanner(false);
                            }

                        }
                        else if (COMMAND_LINE_PARAM[0] == EncodedStrings.Get(unchecked(934471034 + 1307833309) ^ -2051901091))
                        {
                            // Custom scan: custom settings together with the CustomScan type.
                            oScannerUI.UseCustomScanSettings = true;
                            ScanEngine.cGlobal.oRecentScanDetails.ScanType = ScanEngine.Core.cEnums.eScanType.CustomScan;

                            if (ScanEngine.cGlobal.oScanSettings.AutoUpdate)
                            {
                                bgwUpdate.RunWorkerAsync(new object[] { true, true });
                            }
                            else
                            {
                                ShowScanner(false);
                            }


                        }
                        else if (COMMAND_LINE_PARAM[0] == EncodedStrings.Get(unchecked(-999279716 + 2110489778) ^ 1110382682) || COMMAND_LINE_PARAM[0] == EncodedStrings.Get(-517223435 ^ -515937315))
                        {
                            // Quick scan with the default settings.
                            oScannerUI.UseCustomScanSettings = false;
                            ScanEngine.cGlobal.oRecentScanDetails.ScanType = ScanEngine.Core.cEnums.eScanType.QuickScan;

                            if (ScanEngine.cGlobal.oScanSettings.AutoUpdate)
                            {
                                bgwUpdate.RunWorkerAsync(new object[] { true, true });
                            }
                            else
                            {
                                ShowScanner(false);
                            }
                        }
                        else if (COMMAND_LINE_PARAM[0] == EncodedStrings.Get(601109945 ^ 599827865))
                        {
                            // Loads the last results only while ParseDateToTimeInHours is below
                            // 24; otherwise this parameter does nothing.
                            if (ParseDateToTimeInHours() < 24)
                            {
                                LoadLastScanResults();
                            }
                        }
                        else if (COMMAND_LINE_PARAM[0] != EncodedStrings.Get(unchecked(-208356474 - -524834382) ^ 315203246))
                        {
                            // One parameter value is excluded by the outer test and takes no
                            // action; the remaining values are checked here.
                            if ((COMMAND_LINE_PARAM[0] == EncodedStrings.Get(288069740 ^ 289343250)))
                            {
                                // Saves the schedule from Task Scheduler, opens screen 5 and then
                                // selects its schedule tab, in that order so the tab click acts on
                                // the opened screen.
                                oSettingsUI.SaveScheduleFromTaskScheduler();

                                ShowScreen(5, 5);

                                oSettingsUI.cTabSchedule_Click(this, null);
                            }
                            else if (COMMAND_LINE_PARAM[0] == EncodedStrings.Get(-588500514 ^ -587679048) || COMMAND_LINE_PARAM[0] == EncodedStrings.Get(unchecked(1865434237 - -915513506) ^ -1512736033))
                            {
                                // Scheduled deep scan: minimizes to the tray unless the parameter
                                // is one specific value, which marks a start-up window instead.
                                // Then AutoUpdate with AutoScan starts bgwUpdate, AutoUpdate alone
                                // starts bgwLiveUpdate, AutoScan alone opens the scanner, and with
                                // both off nothing starts.
                                oScannerUI.UseCustomScanSettings = false;
                                ScanEngine.cGlobal.oRecentScanDetails.ScanType = ScanEngine.Core.cEnums.eScanType.DeepScan;

                                if (COMMAND_LINE_PARAM[0] != EncodedStrings.Get(-1600915742 ^ -567625049 ^ 2125321093))
                                {
                                    MinimizeAppToTray();
                                }
                                else
                                {
                                    ScanEngine.cGlobal.m_IsStartUpWindow = true;
                                }

                                if (ScanEngine.cGlobal.oScanSettings.AutoUpdate && ScanEngine.cGlobal.oScanSettings.AutoScan)
                                {
                                    bgwUpdate.RunWorkerAsync(new object[] { true, ScanEngine.cGlobal.oScanSettings.AutoScan });
                                }
                                else if (ScanEngine.cGlobal.oScanSettings.AutoUpdate)
                                {
                                    bgwLiveUpdate.RunWorkerAsync();
                                }
                                else if (ScanEngine.cGlobal.oScanSettings.AutoScan)
                                {
                                    ShowScanner(false);
                                }
                            }
                            else if ((COMMAND_LINE_PARAM[0] == EncodedStrings.Get(901384715 ^ 900639281)))
                            {
                                // Loads the last results with the two flags set to true and false.
                                LoadLastScanResults(true, false);
                            }
                            else if ((COMMAND_LINE_PARAM[0] == EncodedStrings.Get(-1908265897 >> 2 ^ -477883273)))
                            {
                                // Shows the window and opens screen 6.
                                ShowWindow();
                                ShowScreen(6, 6);
                            }
                        }
                    }
                }
                else if (bIsFirstScan == false)
                {
                    // No parameters and not a first run: the window is shown, and live update
                    // takes precedence over the automatic deep scan, so at most one of them
                    // starts.
                    ShowWindow();
                    if (ScanEngine.cGlobal.oScanSettings.AutoUpdate)
                    {
                        bgwLiveUpdate.RunWorkerAsync();
                    }
                    else if (ScanEngine.cGlobal.oScanSettings.AutoScan)
                    {
                        oScannerUI.UseCustomScanSettings = false;
                        ScanEngine.cGlobal.oRecentScanDetails.ScanType = ScanEngine.Core.cEnums.eScanType.DeepScan;
                        ShowScanner(false);
                    }
                }

                // The startup list is synced with AutoLaunch on every call, adding the entry or
                // removing it.
                if (ScanEngine.cGlobal.oScanSettings.AutoLaunch)
                {
                    ScanEngine.cGlobal.oScanSettings.AddInStartupList();
                }
                else
                {
                    ScanEngine.cGlobal.oScanSettings.RemoveFromStartupList();
                }

                // EABXbLVJZT is enabled exactly when AutoUpdate is on.
                EABXbLVJZT.Enabled = ScanEngine.cGlobal.oScanSettings.AutoUpdate;
                if (oUtilities.IsTaskExists(ScanEngine.cGlobal.SR_IPM_SCHEDULE_NAME_NEW))
                {
                    // SetIPMStartUpURL runs on a new thread so the UI is not blocked; a Thread
                    // created this way is a foreground thread and keeps the process alive until it
                    // finishes.
                    Thread Th = new Thread(new ThreadStart(SetIPMStartUpURL));
                    Th.Start();
                }
            }
            catch (Exception Ex)
            {
                oUtilities.WriteToFile(String.Format(EncodedStrings.Get(-1020427814 ^ -1019666034), this, Ex.Message));
            }
        }

        /// <summary>
        /// Generates the user id through the schedule helper, then reads a file under the app-data
        /// folder. If the file exists and is non-empty, its whole text, unchanged, becomes m_UserID
        /// and is written to the user registry. A missing or empty file leaves both untouched.
        /// </summary>
        private void CheckInstallerUIParameter()
        {
            try
            {
                oSettingsUI.CreateOrUpdateIPMSchedular(UserControls.ucSettings.eIPMScheduleStatus.Generate_UID);
                string strAppDataPath = System.IO.Path.Combine(oUtilities.getAppDataApplicationPath(), EncodedStrings.Get(1955968834 ^ 1954617306));
                if (System.IO.File.Exists(strAppDataPath))
                {
                    string strUserID = System.IO.File.ReadAllText(strAppDataPath);
                    if ((!string.IsNullOrEmpty(strUserID)))
                    {
                        ScanEngine.cGlobal.m_UserID = strUserID;
                        ScanEngine.cGlobal.WriteUserRegistryValue(EncodedStrings.Get(-1213699818 ^ 619875790 ^ -1823587212), ScanEngine.cGlobal.m_UserID, Microsoft.Win32.RegistryValueKind.String);
                    }
                }

            }
            catch (Exception Ex)
            {
                oUtilities.WriteToFile(String.Format(EncodedStrings.Get(unchecked(-208356474 - -524834382) ^ 315208034), this, Ex.Message));
            }
        }

        private void OpenMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Runs the full start-up sequence again, which reloads the page and processes
                // COMMAND_LINE_PARAM a second time.
                frmMain_Shown();
            }
            catch (Exception Ex)
            {
                oUtilities.WriteToFile(String.Format(EncodedStrings.Get(-1401531672 ^ -1402801476), this, Ex.Message));
            }
        }

        public void ShowLanguageList()
        {
            // Shows HwVX43tmtn 100 pixels left of the browser's right edge and 20 pixels down, in
            // browser coordinates: with a width of 800 that is the point (700, 20). Nothing is
            // shown while an operation is running.
            if (ScanEngine.cGlobal.IsOperationInProgress() == false)
            {
                HwVX43tmtn.Show(webMainWindow, webMainWindow.Width - 100, 20);
            }
        }

    }
    #endregion "frmMain Code"

    
}
