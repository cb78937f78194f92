/*
 * Decides, on each elapsed tick, whether to prompt the user about scan results. frmMain_Timer
 * calls IsScreenSaverRunning, which loads the last scan log and reports whether it recorded any
 * found items, then routes either to the threat toaster or to the scheduled-scan check. Both
 * prompt paths run only when cGlobal.ApplicationLaunchedForScanMode or minimizedToTray is set.
 * They stop and disable MsyXaPTf96 before showing a dialog, or instead of showing one. When the
 * user asks for results, they set COMMAND_LINE_PARAM to SCAN_FOLDER and show the main window. The
 * file also exits the process when a named process is gone, sets the load configuration and fills
 * the language list.
 */
#region " Imports "

using Microsoft.Win32;
using cGlobal = ScanEngine.cGlobal;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceProcess;
using System.Timers;
using System.Windows.Forms;

#endregion " Imports "

namespace ASP
{
    public partial class frmMain : Form
    {
        #region " Scanner Mode "

        /// <summary>
        /// Reads the scheduled-scan settings from the registry and either shows the result roaster
        /// dialog, opens the scanner, or just stops MsyXaPTf96, depending on ScheduledScanMode and
        /// ScheduleScanType.
        /// </summary>
        private void CheckScheduledScanMode()
        {
            try
            {
                if (!cGlobal.DoWeNeedTocloseTheApplication())
                {
                    // Nothing happens unless the app was launched for scan mode or is minimized to
                    // tray, so a user working in the visible main window is not interrupted.
                    if (cGlobal.ApplicationLaunchedForScanMode || minimizedToTray)
                    {
                        // If a frmScheduledScan form is already visible, MsyXaPTf96 is stopped and
                        // the method returns, so a second prompt is never stacked on top of the
                        // first.
                        foreach (var Form in Application.OpenForms)
                        {
                            var tempForm = (Form)Form;

                            if (tempForm.Visible)
                            {
                                if (tempForm.Name == "frmScheduledScan")
                                {
                                    MsyXaPTf96.Stop();
                                    MsyXaPTf96.Enabled = false;
                                    return;
                                }
                            }
                        }

                        // Registry values are converted with Convert.ToInt32, so a stored value
                        // that is not numeric throws and ends up in the catch block's log line.
                        if (Convert.ToInt32(cGlobal.GetRegValue("ScheduledScanMode", 1)) == 1)
                        {
                            var iScanType = Convert.ToInt32(cGlobal.GetRegValue("ScheduleScanType", 0));
                            var iScanScheduleInDays = Convert.ToInt32(cGlobal.GetRegValue("ScanScheduleInDays", 0));
                            var iScannerView = iScanType;

                            // An unregistered install whose language abbreviation is SV is forced
                            // into viewer 1. Example: ScheduleScanType 0 with SV unregistered
                            // gives iScannerView 1, so the roaster dialog is shown instead of the
                            // scanner branch.
                            if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToString() == "SV" && !cGlobal.cRegDetails.IsRegistered)
                            {
                                iScannerView = 1;
                            }

                            // With a negative ScheduleScanType (and no SV override), neither this
                            // branch nor the iScanType == 0 branch runs, and MsyXaPTf96 is left
                            // running.
                            if (iScannerView > 0)
                            {
                                MsyXaPTf96.Stop();
                                MsyXaPTf96.Enabled = false;

                                var frmResultRoaster = new Nags.frmResultRoaster(iScannerView);
                                frmResultRoaster.ShowDialog();
                                // Persists the user's choice as a DWORD: 0 when NeverShowDialog is
                                // set, otherwise 1.
                                cGlobal.SaveRegValue("ShowResultsAtStartup", frmResultRoaster.NeverShowDialog ? 0 : 1, RegistryValueKind.DWord);

                                if (frmResultRoaster.ShowResults)
                                {
                                    COMMAND_LINE_PARAM = new List<string>(new[] { "SCAN_FOLDER" });
                                    ShowWindow();

                                    // If ParseDateToTimeInHours returns less than 24, the
                                    // SCAN_FOLDER request is handled directly as if it came from
                                    // another instance. Otherwise ShowScreen(1, 1) is shown
                                    // instead.
                                    if (ParseDateToTimeInHours() < 24.0)
                                    {
                                        SingleInstance_OnMessageReceivedEvent(COMMAND_LINE_PARAM.ToArray());
                                    }
                                    else
                                    {
                                        ShowScreen(1, 1);
                                    }
                                }
                            }
                            else if (iScanType == 0)
                            {
                                MsyXaPTf96.Stop();
                                MsyXaPTf96.Enabled = false;

                                // The scanner opens only when the first command-line parameter
                                // matches scan_scheduled_scan case-insensitively and
                                // ScanScheduleInDays is 0. In every other case this branch just
                                // stops MsyXaPTf96.
                                if (COMMAND_LINE_PARAM.Count > 0 && COMMAND_LINE_PARAM[0].ToLower() == "scan_scheduled_scan".ToLower() && iScanScheduleInDays == 0 && iScannerView == 0)
                                {
                                    ShowScanner(false);
                                }
                            }
                        }
                        else
                        {
                            MsyXaPTf96.Stop();
                            MsyXaPTf96.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged with the form's ToString and the message, and is not
                // rethrown, so the timer callback keeps firing.
                oUtilities.WriteToFile($"{this}, {ex.Message}");
            }
        }

        /// <summary>
        /// Shows the normal threat toaster once and, if the user asks for results, hands
        /// SCAN_FOLDER to SingleInstance_OnMessageReceivedEvent without the 24-hour check used in
        /// CheckScheduledScanMode.
        /// </summary>
        private void ShowThreatReminderNormal()
        {
            try
            {
                if (!cGlobal.DoWeNeedTocloseTheApplication())
                {
                    if (cGlobal.ApplicationLaunchedForScanMode || minimizedToTray)
                    {
                        foreach (var Form in Application.OpenForms)
                        {
                            var tempForm = (Form)Form;

                            if (tempForm.Visible)
                            {
                                // A visible frmThreatToasterNormal means a toaster is already up.
                                // MsyXaPTf96 is still stopped here, so no later tick re-enters
                                // this method.
                                if (tempForm.Name == "frmThreatToasterNormal")
                                {
                                    MsyXaPTf96.Stop();
                                    MsyXaPTf96.Enabled = false;
                                    return;
                                }
                            }
                        }

                        // MsyXaPTf96 is stopped before the modal ShowDialog call, so further ticks
                        // do not start another dialog while this one blocks.
                        MsyXaPTf96.Stop();
                        MsyXaPTf96.Enabled = false;

                        var frmResultToasterNormal = new Nags.frmResultToasterNormal();
                        frmResultToasterNormal.ShowDialog();

                        if (frmResultToasterNormal.ShowResults)
                        {
                            COMMAND_LINE_PARAM = new List<string>(new[] { "SCAN_FOLDER" });
                            ShowWindow();

                            SingleInstance_OnMessageReceivedEvent(COMMAND_LINE_PARAM.ToArray());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile($"{this}, {ex.Message}");
            }
        }

        private void frmMain_Timer(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stores the result in dLXXXGM5rq before branching. IsScreenSaverRunning reads
                // that same field while it runs, so it sees the previous tick's value.
                dLXXXGM5rq = IsScreenSaverRunning();

                // The toaster path needs both a last-scan log with found items and English as the
                // current language. Any other combination falls through to the scheduled-scan
                // check.
                if (dLXXXGM5rq && cGlobal.oScanSettings.CurrentLangSettings.LangIdentifier == cEnums.LanguageIdentifier.Lang_English)
                {
                    ShowThreatReminderNormal();
                }
                else
                {
                    CheckScheduledScanMode();
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile($"{this}, {ex.Message}");
            }
        }

        /// <summary>
        /// Returns true only when the last scan log exists, its date parses (total days is not -1)
        /// and at least one key in the deserialized log maps to a non-empty list of found items.
        /// </summary>
        private bool IsScreenSaverRunning()
        {
            var bRetVal = false;

            try
            {
                var LastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
                var bReturnValue = false;
                var iTotalDays = 0;
                // The out parameter iTotalDays is -1 when the last scan date could not be turned
                // into a day count, and that case skips the log entirely.
                oHomeUI.DateInStringFormat(LastScan.LastScanDate, false, out bReturnValue, out iTotalDays);

                if (!string.IsNullOrEmpty(LastScan.LogPath) && iTotalDays != -1)
                {
                    // Remembers the log path in m_CurrentLogName even when the log turns out to
                    // hold no found items.
                    m_CurrentLogName = LastScan.LogPath;

                    var Threats = new Dictionary<string, List<cFoundItems>>();
                    oSerializer.DeserializeFromXML(ref Threats, LastScan.LogPath);

                    Threats = Threats.ToDictionary(k => k.Key, c => c.Value);
                    // Drops keys whose item list is empty. Example: {A: 2 items, B: 0 items}
                    // becomes {A}, Threats.Count is 1, and the method returns true.
                    Threats = Threats.Where(r => r.Value.Count > 0).ToDictionary(kv => kv.Key, kv => kv.Value);
                    var iThreatCount = Threats.Count(i => i.Value.Count == 0);
                    if (Threats.Count > 0 && iThreatCount == 0)
                    {
                        bRetVal = true;
                    }

                    Threats.Clear();
                    Threats = null;

                    if (cGlobal.CanWeShowGoodNesOnTheToaster() && oUtilities.DoesASOExists())
                    {
                        // Writes ScreenSaverActive under
                        // HKEY_CURRENT_USER\Software\{cGlobal.WOYREG} as a DWORD of 0 or 1. The
                        // value is taken from dLXXXGM5rq, which still holds the previous call's
                        // result because frmMain_Timer assigns the field only after this method
                        // returns.
                        Registry.SetValue(String.Format(@"{0}\Software\{1}", Registry.CurrentUser.Name, cGlobal.WOYREG), "ScreenSaverActive", Convert.ToInt32(dLXXXGM5rq), RegistryValueKind.DWord);
                    }
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile($"{this}, {ex.Message}");
            }

            return bRetVal;
        }

        #endregion " Scanner Mode "

        #region " SmartScanPopUpEvents "

        public void LoadHelpMenu()
        {
        }

        #endregion " SmartScanPopUpEvents "

        #region " Windows 8 Apps "

        /// <summary>
        /// While cGlobal.bLaunchNags is set and the main form is hidden, ends the whole process
        /// with exit code 1 as soon as no process named cGlobal.WinSvcName is found.
        /// </summary>
        private void tmrCheckIfProcessIsRunning_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (cGlobal.bLaunchNags && !Visible)
                {
                    var oSPInstances = Process.GetProcessesByName(cGlobal.WinSvcName);

                    if (oSPInstances.Count() == 0)
                    {
                        Application.Exit();
                        // Environment.Exit ends the process right away with code 1 after
                        // Application.Exit has asked the message loops to close.
                        Environment.Exit(1);
                    }
                }
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile($"{this}, {ex.Message}");
            }
        }

        #endregion " Windows 8 Apps "

        #region " Picodata "

        private void PicoFinalParameters()
        {
            try
            {
                var memory = ScanEngine.Core.cWin32APIs.GetSystemMemory() / (ulong)1024 / (ulong)1024;
                // Always sets BEST_SYSTEM_PERFORMANCE, whatever value the line above computes.
                cGlobal.LoadConfiguration = cEnums.eLoadConfiguration.BEST_SYSTEM_PERFORMANCE;
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile($"{this}, {ex.Message}");
            }
        }

        /// <summary>
        /// Appends 14 language entries to cGlobal.oScanSettings.LanguageDetails, each with a native
        /// display name, an abbreviation, a code string, a language XML file, a guide page, a
        /// number, an identifier, a flag image and a domain suffix. Nothing here clears the list
        /// first, so each call adds another 14 entries.
        /// </summary>
        private void LoadLanguageDetails()
        {
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Engelsk", "EN", "1014", "lang_en.xml", "guideeasy.asp", 12, cEnums.LanguageIdentifier.Lang_English, ASP.Properties.Resources.english_flag, "com"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Dansk", "DA", "1030", "lang_da.xml", "guideeasy_da.asp", 11, cEnums.LanguageIdentifier.Lang_Danish, ASP.Properties.Resources.danish_flag, "dk"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Nederlands", "NL", "0413", "lang_nl.xml", "guideeasy_nl.asp", 11, cEnums.LanguageIdentifier.Lang_Dutch__Standard_, ASP.Properties.Resources.dutch_flag, "nl"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Français", "FR", "040C", "lang_fr.xml", "guideeasy_fr.asp", 10, cEnums.LanguageIdentifier.Lang_French__Standard_, ASP.Properties.Resources.french_flag, "fr"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Deutsch", "DE", "0407", "lang_de.xml", "guideeasy_de.asp", 10, cEnums.LanguageIdentifier.Lang_German__Standard_, ASP.Properties.Resources.german_flag, "de"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Italiano", "IT", "0410", "lang_it.xml", "guideeasy_it.asp", 10, cEnums.LanguageIdentifier.Lang_Italian__Standard_, ASP.Properties.Resources.italian_flag, "it"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("日本語", "JA", "0411", "lang_ja.xml", "guideeasy_ja.asp", 12, cEnums.LanguageIdentifier.Lang_Japanese, ASP.Properties.Resources.japanese_flag, "co.jp"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Norsk nynorsk", "NO", "0814", "lang_no_ny.xml", "guideeasy_no.asp", 10, cEnums.LanguageIdentifier.Lang_Norwegian__Nynorsk_, ASP.Properties.Resources.norwegian_flag, "no"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Português", "BR", "0416", "lang_pt.xml", "guideeasy_pt.asp", 11, cEnums.LanguageIdentifier.Lang_Portuguese__Brazil_, ASP.Properties.Resources.portuguese_flag, "com.br"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Español", "ES", "0C0A", "lang_es.xml", "guideeasy_es.asp", 11, cEnums.LanguageIdentifier.Lang_Spanish__Spain_, ASP.Properties.Resources.spanish_flag, "es"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Svenska", "SE", "041D", "lang_sv.xml", "guideeasy_sv.asp", 11, cEnums.LanguageIdentifier.Lang_Swedish, ASP.Properties.Resources.swedish_flag, "se"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Suomi", "FI", "040B", "lang_fi.xml", "guideeasy_fi.asp", 11, cEnums.LanguageIdentifier.Lang_Finnish, ASP.Properties.Resources.finnish_flag, "fi"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("Русский", "RU", "0419", "lang_ru.xml", "guideeasy_ru.asp", 11, cEnums.LanguageIdentifier.Lang_Russian, ASP.Properties.Resources.russian_flag, "ru"));
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings("简体中文", "CN", "0804", "lang_zh_cn.xml", "guideeasy_cn.asp", 12, cEnums.LanguageIdentifier.Lang_Chinese__Taiwan_, ASP.Properties.Resources.chinese_simp_flag, "cn"));
        }

        #endregion " Picodata "
    }
}
