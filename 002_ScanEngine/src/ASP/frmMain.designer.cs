namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using ASP.UserControls;

    public partial class frmMain : Form
    {
        public void CleanSpywares()
        {
            try
            {
                if (!this.CheckMinimumDiskSpace(false))
                {
                    return;
                }
                if (!ScanEngine.cGlobal.cRegDetails.IsRegistered || ScanEngine.cGlobal.cRegDetails.IsExpired)
                {
                    ScanEngine.Core.cLastScanLogDetails details = ScanEngine.cGlobal.oScanSettings.ShowLastScanLogDetails();
                    if ((this.oScannerUI.TotalItemCount > 0) && (details.TotalFixedCount < ScanEngine.cGlobal.cRegDetails.TrialCleanItemCount) && !ScanEngine.cGlobal.cRegDetails.IsExpired)
                    {
                        Nags.frmBeforeCleanNag d = new Nags.frmBeforeCleanNag(this.oScannerUI.TotalItemCount, details.MaxDamageLevel) {
                            ShowRegistrationForm = false
                        };
                        this.Progress_Show(d, true);
                        this.Progress_Close(d);
                        if (d.ShowRegistrationForm)
                        {
                            this.ofrmHelp_oOpenForm_CloseMe_Event(ScanEngine.Core.cEnums.eOpenHelpMenuItem.RegistrationDialog);
                        }
                        else if (d.DialogResult == DialogResult.Yes)
                        {
                            this.h8KXvFSaG8.RunWorkerAsync();
                        }
                    }
                    else
                    {
                        Nags.Free24HoursCleanNag free = new Nags.Free24HoursCleanNag(this.oScannerUI.TotalItemCount, details.MaxDamageLevel) {
                            StartFreeClean = false,
                            ShowRegistrationForm = false
                        };
                        this.Progress_Show(free, true);
                        this.Progress_Close(free);
                        if (free.ShowRegistrationForm)
                        {
                            this.ofrmHelp_oOpenForm_CloseMe_Event(ScanEngine.Core.cEnums.eOpenHelpMenuItem.RegistrationDialog);
                        }
                        if (free.StartFreeClean)
                        {
                            if ((ScanEngine.cGlobal.oRegistrySettings.OneTimeCleanDateTime == null) || (ScanEngine.cGlobal.oRegistrySettings.OneTimeCleanDateTime == ""))
                            {
                                string format = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~1907722150 ^ -1906388141);
                                string str2 = DateTime.Now.ToString(format);
                                ScanEngine.cGlobal.oRegistrySettings.OneTimeCleanDateTime = str2;
                            }
                            if (ParseDateToTimeInHours() < 24.0)
                            {
                                this.h8KXvFSaG8.RunWorkerAsync();
                            }
                            else
                            {
                                Nags.AfterFree24HoursCleanNag after = new Nags.AfterFree24HoursCleanNag {
                                    StartFreeClean = false
                                };
                                this.Progress_Show(after, true);
                                this.Progress_Close(after);
                            }
                        }
                    }
                }
                else
                {
                    this.h8KXvFSaG8.RunWorkerAsync();
                }
            }
            catch (Exception exception)
            {
                this.oUtilities.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(965088257 ^ 965918517), this.Name, exception.Message));
            }
        }

        public static double ParseDateToTimeInHours()
        {
            double num = 0.0;
            try
            {
                if ((ScanEngine.cGlobal.oRegistrySettings.OneTimeCleanDateTime == "") || (ScanEngine.cGlobal.oRegistrySettings.OneTimeCleanDateTime == null))
                {
                    return num;
                }
                CultureInfo provider = new CultureInfo(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(216454540)) ^ -217218810));
                string format = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(500177984 - -1476192498) ^ 1977200184);
                DateTime endDate = DateTime.ParseExact(ScanEngine.cGlobal.oRegistrySettings.OneTimeCleanDateTime, format, provider.DateTimeFormat);
                DateTime time2 = DateTime.ParseExact(DateTime.Now.ToString(format), format, CultureInfo.InvariantCulture);
                TimeSpan span = time2 - endDate;
                num = span.TotalHours;
            }
            catch (Exception)
            {
            }
            return num;
        }

        public void ShowFinshScreen()
        {
            try
            {
                this.oFinishUI.UIThread(new Action(this.ShowTrialFinishScreen));
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                this.oUtilities.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(972860915 ^ 971507315), this.Name, exception.Message));
            }
        }

        public void ShowFinshCleanedScreen()
        {
            try
            {
                this.ShowScreen(2, 2);
                this.oFinishUI.UIThread(new Action(this.ShowFinishCleanScreen));
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                this.oUtilities.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(627601655 ^ 628939639), this.Name, exception.Message));
            }
        }

        public void CreateRestorePoint()
        {
            try
            {
                this.oCleanerUI.clblCleanItem.UIThread(new Action(this.SetCleanItemPleaseWait));
                this.oCleanerUI.clblCleanTitle.UIThread(new Action(this.SetCleanTitleRestorePoint));
                this.oCleanerUI.prgBarClean.UIThread(new Action(this.SetCleanProgressMinimum));
                this.oCleanerUI.prgBarClean.UIThread(new Action(this.SetCleanProgressMaximum));
                this.oCleanerUI.prgBarClean.UIThread(new Action(this.ResetCleanProgressValue));
                if (ScanEngine.Core.cSysRestore.NeedSystemRestorePoint() && ScanEngine.Core.cSysRestore.SysRestoreAvailable())
                {
                    long num;
                    ScanEngine.Core.cSysRestore.StartRestore(ScanEngine.cGlobal.GetProductNameFromDesc(), ScanEngine.Core.cSysRestore.RestoreType.ApplicationInstall, out num);
                }
            }
            catch (Exception exception)
            {
                this.oUtilities.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-845423360 ^ -846235966), this.Name, exception.Message));
            }
        }

        private void CleanWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ScanEngine.cGlobal.bIsPartialClean = false;
                this.oShieldsUI.StopFileMon();
                this.oShieldsUI.StopRegistryMonitor(true);
                this.DiableEnableControls(true, 2);
                this.UIThread(new Action(this.ShowCleanerScreen));
                this.CreateRestorePoint();
                this.oScannerUI.UIThread(new Action(this.CleanAllFoundItems));
            }
            catch (Exception exception)
            {
                this.oUtilities.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1720622389 ^ -1721381183), this.Name, exception.Message));
            }
        }

        private void CleanWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ScanEngine.cGlobal.oScanSettings.GetShieldSettings();
                if (ScanEngine.cGlobal.oScanSettings.HostShieldEnabled)
                {
                    this.oShieldsUI.InitFileMon();
                }
                if (ScanEngine.cGlobal.oScanSettings.IEHomeScanEnabled)
                {
                    this.oShieldsUI.InitIEHomeMonitor();
                }
                this.DiableEnableControls(false, 2);
                if (ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToString() == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-941119366 ^ -940366890))
                {
                    if (this.oScannerUI.TotalItemCount > 0)
                    {
                        this.LoadLastScanResults();
                    }
                    else
                    {
                        this.ShowFinshCleanedScreen();
                    }
                    ScanEngine.cGlobal.oRegistrySettings.SaveSettings();
                    HomeClientExports.HomeClient.RpcSetStateInfo_(0, HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_UPDATE_STRINGS, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                }
                else
                {
                    if (!(ScanEngine.cGlobal.cRegDetails.IsRegistered && !ScanEngine.cGlobal.cRegDetails.IsExpired) && (this.oScannerUI.TotalItemCount > 0))
                    {
                        this.ShowFinshScreen();
                    }
                    else
                    {
                        if (this.oScannerUI.TotalItemCount > 0)
                        {
                            this.LoadLastScanResults();
                        }
                        else
                        {
                            this.ShowFinshCleanedScreen();
                        }
                        ScanEngine.cGlobal.oRegistrySettings.SaveSettings();
                        HomeClientExports.HomeClient.RpcSetStateInfo_(0, HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_UPDATE_STRINGS, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
                    }
                }
            }
            catch (Exception exception)
            {
                this.oUtilities.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1424673965 ^ 1425957117), this.Name, exception.Message));
            }
        }

        private void PartialCleanWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ScanEngine.cGlobal.bIsPartialClean = true;
                this.oShieldsUI.StopFileMon();
                this.oShieldsUI.StopRegistryMonitor(true);
                this.DiableEnableControls(true, 2);
                this.UIThread(new Action(this.ShowCleanerScreenForPartialClean));
                this.CreateRestorePoint();
                Thread.Sleep(200);
                this.oScannerUI.UIThread(new Action(this.CleanTrialAllowedItems));
            }
            catch (Exception exception)
            {
                this.oUtilities.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-845423360 ^ -846237266), this.Name, exception.Message));
            }
        }

        private void PartialCleanWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ScanEngine.cGlobal.oScanSettings.GetShieldSettings();
                if (ScanEngine.cGlobal.oScanSettings.HostShieldEnabled)
                {
                    this.oShieldsUI.InitFileMon();
                }
                if (ScanEngine.cGlobal.oScanSettings.IEHomeScanEnabled)
                {
                    this.oShieldsUI.InitIEHomeMonitor();
                }
                this.DiableEnableControls(false, 2);
                bool flag = ScanEngine.cGlobal.bRebootRequired && !ScanEngine.cGlobal.bIsPartialClean;
                if ((this.oScannerUI.TotalItemCount > 0) && !flag)
                {
                    this.LoadLastScanResults();
                    ScanEngine.Core.cLastScanLogDetails details = ScanEngine.cGlobal.oScanSettings.ShowLastScanLogDetails();
                    Nags.frmTrailNagPartialClean oFrmTrailNagPartialClean = new Nags.frmTrailNagPartialClean(this.oScannerUI.TotalItemCount, details.MaxDamageLevel, details.CurrentFixedCount) {
                        ShowRegistrationForm = false
                    };
                    this.Progress_Show(oFrmTrailNagPartialClean, true);
                    this.Progress_Close(oFrmTrailNagPartialClean);
                    if (oFrmTrailNagPartialClean.ShowRegistrationForm)
                    {
                        this.ofrmHelp_oOpenForm_CloseMe_Event(ScanEngine.Core.cEnums.eOpenHelpMenuItem.RegistrationDialog);
                    }
                    else if ((oFrmTrailNagPartialClean.ShowFinishScreen && (!ScanEngine.cGlobal.cRegDetails.IsRegistered || ScanEngine.cGlobal.cRegDetails.IsExpired)) && (this.oScannerUI.TotalItemCount > 0))
                    {
                        this.ShowFinshScreen();
                    }
                }
                else
                {
                    this.ShowFinshCleanedScreen();
                }
            }
            catch (Exception exception)
            {
                this.oUtilities.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-419682219 << 5 ^ -544102492), this.Name, exception.Message));
            }
        }
        
        private void ScanEngine_Progress(ScanEngine.Core.cProgressArgs args)
        {
            this.ReportProgressEvent(args);
        }

        private void ScanEngine_ScanCompleted(bool completed)
        {
            this.SetAllCounts();
            int iFixCount = this.oScannerUI.oScanEngine.DFinalResultList.Sum<KeyValuePair<string, List<ScanEngine.Core.cFoundItems>>>(j.FixedCountSelector ?? (j.FixedCountSelector = new Func<KeyValuePair<string, List<ScanEngine.Core.cFoundItems>>, int>(j.Instance.CountQuarantined)));
            if (string.IsNullOrEmpty(this.m_CurrentLogName))
            {
                this.m_CurrentLogName = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1430891025 ^ -1432160099) + DateTime.Now.ToString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(109831030 ^ 111103496));
            }
            this.oSerializer.SerializeToXML<string, List<ScanEngine.Core.cFoundItems>>(this.oScannerUI.oScanEngine.DFinalResultList, this.m_CurrentLogName);
            ScanEngine.cGlobal.oScanSettings.SaveLastScanLogDetails(this.m_CurrentLogName, this.oScannerUI.TotalItemCount, iFixCount, true, (this.oScannerUI.TotalItemCount > 0) ? this.oScannerUI.TotalThreatLevel : 0, this.oScannerUI.oScanEngine.FileScanCount, this.oScannerUI.TimeElapsed);
            if (ScanEngine.cGlobal.bRebootRequired && !ScanEngine.cGlobal.bIsPartialClean)
            {
                ab shutdownPrompt = new ab();
                shutdownPrompt.oOwner = this;
                shutdownPrompt.eAnswer = DialogResult.Cancel;
                this.UIThread(new Action(shutdownPrompt.AskForRestart));
                if (shutdownPrompt.eAnswer == DialogResult.Yes)
                {
                    this.oUtilities.WriteToFile(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(94925626 ^ 96263838));
                    this.oUtilities.SystemShutDown(6);
                }
                else
                {
                    ScanEngine.cGlobal.bRebootRequired = false;
                }
            }
            else if (ScanEngine.cGlobal.bLogOffRequired)
            {
                ac restartPrompt = new ac();
                restartPrompt.oOwner = this;
                restartPrompt.eAnswer = DialogResult.Cancel;
                this.UIThread(new Action(restartPrompt.AskForLogOff));
                if (restartPrompt.eAnswer == DialogResult.Yes)
                {
                    this.oUtilities.WriteToFile(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(901384715 ^ 900638659));
                    this.oUtilities.SystemShutDown(4);
                }
                else
                {
                    ScanEngine.cGlobal.bLogOffRequired = false;
                }
            }
            this.UpdateUI(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(533012207 ^ 533836571), completed);
        }
    }
}
