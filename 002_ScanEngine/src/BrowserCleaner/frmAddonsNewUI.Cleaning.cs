/*
 * Handles the cleaning and scanning side of the browser add-on window. A click on the clean button
 * first checks the registration state. It then refuses to clean while any of five browser
 * processes is running. Otherwise it walks the add-on lists held in ODsPOIcUAj one browser at a
 * time, handing each add-on marked infected to that browser's cleaner. ScanAddons replaces
 * ODsPOIcUAj with a fresh cBrowsers, lists its add-ons, optionally scans them and returns them as
 * XML, and the background worker runs it after InitializeScanner. The Progress_Show and
 * Progress_Close methods share _transDialog, creating it again whenever it is null or disposed, to
 * host progress text or another form.
 */
namespace BrowserCleaner
{
    using ASP;
    using ASP.Nags;
    using ScanEngine;
    using ScanEngine.Core;
    using ScanEngine.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

    public partial class frmAddonsNewUI : Form
    {
        /// <summary>
        /// Runs on the clean button. Unregistered or expired copies get a trial nag instead of
        /// cleaning. If the nag asks for registration, ShowRegistrationNag is set and the form
        /// closes so the caller can act on it. Otherwise cleaning goes ahead only when none of the
        /// listed browsers is running.
        /// </summary>
        private void btnCleanInfections_Click(object sender, EventArgs e)
        {
            try
            {
                if (!cGlobal.cRegDetails.IsRegistered || cGlobal.cRegDetails.IsExpired)
                {
                    frmTrailNag nag = new frmTrailNag(IIVPGqXpGN, 2) {
                        ShowLearnMore = false
                    };
                    // With ShowAsDialog true, Progress_Show returns only after the nag is
                    // dismissed, so nag.ShowRegistrationForm is read after the user has chosen.
                    Progress_Show(nag, true);
                    Progress_Close(nag);
                    if (nag.ShowRegistrationForm)
                    {
                        ShowRegistrationNag = true;
                        base.Close();
                    }
                }
                else
                {
                    // Collects running browser names, one per line. For example, with Chrome and
                    // Firefox open it becomes "chrome.exe", newline, "firefox.exe", newline, and
                    // that text is appended to the warning. An empty string means none of the five
                    // is running.
                    string strRunningProcessesNames = string.Empty;
                    if (cBrowserCleanerGlobal.IsProcessRunning("chrome.exe"))
                    {
                        strRunningProcessesNames = strRunningProcessesNames + "chrome.exe" + Environment.NewLine;
                    }
                    if (cBrowserCleanerGlobal.IsProcessRunning("iexplore.exe"))
                    {
                        strRunningProcessesNames = strRunningProcessesNames + "iexplore.exe" + Environment.NewLine;
                    }
                    if (cBrowserCleanerGlobal.IsProcessRunning("opera.exe"))
                    {
                        strRunningProcessesNames = strRunningProcessesNames + "opera.exe" + Environment.NewLine;
                    }
                    if (cBrowserCleanerGlobal.IsProcessRunning("firefox.exe"))
                    {
                        strRunningProcessesNames = strRunningProcessesNames + "firefox.exe" + Environment.NewLine;
                    }
                    if (cBrowserCleanerGlobal.IsProcessRunning("safari.exe"))
                    {
                        strRunningProcessesNames = strRunningProcessesNames + "safari.exe" + Environment.NewLine;
                    }
                    if (!string.IsNullOrEmpty(strRunningProcessesNames))
                    {
                        MessageBoxEx.Show(this, cResourceManager.LoadString("18128") + Environment.NewLine + strRunningProcessesNames, cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The done message appears only when every browser pass returned true. The
                        // list is reloaded either way so entries reflect the state after cleaning.
                        // LoadList gets an empty string because the running-browser check has just
                        // passed.
                        if (CleanInfections())
                        {
                            MessageBoxEx.Show(this, cResourceManager.LoadString("18272"), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        LoadList(string.Empty);
                    }
                }
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
        }

        /// <summary>
        /// Visits every list in the Chrome add-on map, skipping null lists. Each add-on whose
        /// Infected status equals eScanStatus.Infected is sent to a new cGoogleChrome with its
        /// type, key and path. Returns true once the walk finishes. If an exception stops the walk,
        /// it returns false and the remaining add-ons are not cleaned.
        /// </summary>
        private bool CleanChromeInfections()
        {
            bool bReturn = false;
            try
            {
                if (this.ODsPOIcUAj.GoogleChromeAddonList != null)
                {
                    List<cAddonDetailGoogleChrome> listAddons;
                    foreach (KeyValuePair<string, List<cAddonDetailGoogleChrome>> kvp in this.ODsPOIcUAj.GoogleChromeAddonList)
                    {
                        listAddons = kvp.Value;
                        if (listAddons != null)
                        {
                            foreach (cAddonDetailGoogleChrome addon in listAddons)
                            {
                                if (addon.Infected == eScanStatus.Infected)
                                {
                                    // A separate cGoogleChrome is created and disposed for each
                                    // infected add-on rather than shared across the loop.
                                    cGoogleChrome oChrome = new cGoogleChrome();
                                    oChrome.CleanInfections(addon.Type, addon.Key, addon.Path);
                                    oChrome.Dispose();
                                }
                            }
                        }
                    }
                }
                bReturn = true;
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Same walk as the Chrome pass, over FFAddonList, but Firefox add-ons are identified by Id
        /// rather than Key.
        /// </summary>
        private bool CleanFFInfections()
        {
            bool bReturn = false;
            try
            {
                if (this.ODsPOIcUAj.FFAddonList != null)
                {
                    List<cAddonDetailFF> listAddons;
                    foreach (KeyValuePair<string, List<cAddonDetailFF>> kvp in this.ODsPOIcUAj.FFAddonList)
                    {
                        listAddons = kvp.Value;
                        if (listAddons != null)
                        {
                            foreach (cAddonDetailFF addon in listAddons)
                            {
                                if (addon.Infected == eScanStatus.Infected)
                                {
                                    cFireFox oFireFox = new cFireFox();
                                    oFireFox.CleanInfections(addon.Type, addon.Id, addon.Path);
                                    oFireFox.Dispose();
                                }
                            }
                        }
                    }
                }
                bReturn = true;
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Same walk over IEAddonList, passing each infected add-on's type, Id and path to a new
        /// cInternetExplorer.
        /// </summary>
        private bool CleanIeInfections()
        {
            bool bReturn = false;
            try
            {
                if (this.ODsPOIcUAj.IEAddonList != null)
                {
                    List<cAddonDetailIE> listAddons;
                    foreach (KeyValuePair<string, List<cAddonDetailIE>> kvp in this.ODsPOIcUAj.IEAddonList)
                    {
                        listAddons = kvp.Value;
                        if (listAddons != null)
                        {
                            foreach (cAddonDetailIE addon in listAddons)
                            {
                                if (addon.Infected == eScanStatus.Infected)
                                {
                                    cInternetExplorer oInternetExplorer = new cInternetExplorer();
                                    oInternetExplorer.CleanInfections(addon.Type, addon.Id, addon.Path);
                                    oInternetExplorer.Dispose();
                                }
                            }
                        }
                    }
                }
                bReturn = true;
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Runs the passes in a fixed order: IE, Firefox, Chrome, Opera, Safari. Each pass runs
        /// only if every pass before it returned true. For example, an exception inside the Firefox
        /// pass makes it return false, so Chrome, Opera and Safari are skipped and the result is
        /// false. When ODsPOIcUAj is null nothing runs and the result is false, so a scan must have
        /// filled it first.
        /// </summary>
        private bool CleanInfections()
        {
            bool bReturn = false;
            try
            {
                if (this.ODsPOIcUAj != null)
                {
                    bReturn = this.CleanIeInfections();
                    if (bReturn)
                    {
                        bReturn = this.CleanFFInfections();
                    }
                    if (bReturn)
                    {
                        bReturn = this.CleanChromeInfections();
                    }
                    if (bReturn)
                    {
                        bReturn = this.CleanOperaInfections();
                    }
                    if (bReturn)
                    {
                        bReturn = this.CleanSafariInfections();
                    }
                }
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Same walk over OperaAddonList, identifying each add-on by Key as the Chrome pass does.
        /// </summary>
        private bool CleanOperaInfections()
        {
            bool bReturn = false;
            try
            {
                if (this.ODsPOIcUAj.OperaAddonList != null)
                {
                    List<cAddonDetailOpera> listAddons;
                    foreach (KeyValuePair<string, List<cAddonDetailOpera>> kvp in this.ODsPOIcUAj.OperaAddonList)
                    {
                        listAddons = kvp.Value;
                        if (listAddons != null)
                        {
                            foreach (cAddonDetailOpera addon in listAddons)
                            {
                                if (addon.Infected == eScanStatus.Infected)
                                {
                                    cOpera oOpera = new cOpera();
                                    oOpera.CleanInfections(addon.Type, addon.Key, addon.Path);
                                    oOpera.Dispose();
                                }
                            }
                        }
                    }
                }
                bReturn = true;
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Same walk over SafariAddonList; Safari add-ons are identified by their
        /// BundleDirectoryName instead of a key or id.
        /// </summary>
        private bool CleanSafariInfections()
        {
            bool bReturn = false;
            try
            {
                if (this.ODsPOIcUAj.SafariAddonList != null)
                {
                    List<cAddonDetailSafari> listAddons;
                    foreach (KeyValuePair<string, List<cAddonDetailSafari>> kvp in this.ODsPOIcUAj.SafariAddonList)
                    {
                        listAddons = kvp.Value;
                        if (listAddons != null)
                        {
                            foreach (cAddonDetailSafari addon in listAddons)
                            {
                                if (addon.Infected == eScanStatus.Infected)
                                {
                                    cSafari oSafari = new cSafari();
                                    oSafari.CleanInfections(addon.Type, addon.BundleDirectoryName, addon.Path);
                                    oSafari.Dispose();
                                }
                            }
                        }
                    }
                }
                bReturn = true;
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
            return bReturn;
        }

        /// <summary>
        /// Marshals the close onto the UI thread through UIThread, so this overload can be called
        /// from a worker thread.
        /// </summary>
        public void Progress_Close()
        {
            this.UIThread(new Action(this.Progress_CloseOnUIThread));
        }

        /// <summary>
        /// Brings this form back to the front before asking _transDialog to close frm. frmObject
        /// must be a Form or the cast throws. _transDialog must already exist, as it does after a
        /// Progress_Show call.
        /// </summary>
        public void Progress_Close(object frmObject)
        {
            Activate();
            Form frm = (Form) frmObject;
            this._transDialog.CloseShowedForm(ref frm);
        }

        public void Progress_Show(string sMessage)
        {
            // _transDialog is rebuilt when missing or disposed, so progress can be shown again
            // after an earlier close. The creation happens on the calling thread, while
            // ShowProgress is marshalled through UIThread.
            if ((this._transDialog == null) || this._transDialog.IsDisposed)
            {
                this._transDialog = new frmShowTransDialog();
            }
            this.UIThread(() => this._transDialog.ShowProgress(new string[] { sMessage }));
        }

        /// <summary>
        /// Hosts frmObject inside _transDialog, with this form as owner. When ShowAsDialog is true
        /// the call returns only after the hosted form is done, so this form is reactivated and the
        /// host hidden. Failures are written through _utils rather than the shared logger.
        /// </summary>
        public void Progress_Show(object frmObject, bool ShowAsDialog)
        {
            try
            {
                Form frm = (Form) frmObject;
                if ((this._transDialog == null) || this._transDialog.IsDisposed)
                {
                    this._transDialog = new frmShowTransDialog();
                }
                this._transDialog.Owner = this;
                this._transDialog.Show(this, ref frm, ShowAsDialog);
                if (ShowAsDialog)
                {
                    Activate();
                    this._transDialog.Hide();
                }
            }
            catch (Exception exc)
            {
                this._utils.WriteToFile(String.Format("{0}.Progress_Show - {1}", base.Name, exc.Message));
            }
        }

        /// <summary>
        /// When the window first appears, running browsers are collected the same way as in the
        /// clean handler and passed to LoadList. LoadList receives an empty string when none of the
        /// five is running.
        /// </summary>
        private void frmAddonsNewUI_Shown(object sender, EventArgs e)
        {
            try
            {
                string strRunningProcessesNames = string.Empty;
                if (cBrowserCleanerGlobal.IsProcessRunning("chrome.exe"))
                {
                    strRunningProcessesNames = strRunningProcessesNames + "chrome.exe" + Environment.NewLine;
                }
                if (cBrowserCleanerGlobal.IsProcessRunning("iexplore.exe"))
                {
                    strRunningProcessesNames = strRunningProcessesNames + "iexplore.exe" + Environment.NewLine;
                }
                if (cBrowserCleanerGlobal.IsProcessRunning("opera.exe"))
                {
                    strRunningProcessesNames = strRunningProcessesNames + "opera.exe" + Environment.NewLine;
                }
                if (cBrowserCleanerGlobal.IsProcessRunning("firefox.exe"))
                {
                    strRunningProcessesNames = strRunningProcessesNames + "firefox.exe" + Environment.NewLine;
                }
                if (cBrowserCleanerGlobal.IsProcessRunning("safari.exe"))
                {
                    strRunningProcessesNames = strRunningProcessesNames + "safari.exe" + Environment.NewLine;
                }

                this.LoadList(strRunningProcessesNames);
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
        }

        private void txtHomePage_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The box's Tag is the comparison value, and Convert.ToString turns a null Tag
                // into an empty string, so any non-empty text then enables Apply. This handler
                // only ever enables the button; typing back to the Tag value leaves it enabled.
                if (this.txtHomePage.Text != Convert.ToString(this.txtHomePage.Tag))
                {
                    this.btnApply.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
        }

        /// <summary>
        /// Builds a new cBrowsers before listing, so earlier results are discarded and a later
        /// clean acts only on this scan. With scanFiles false, add-ons are listed but ScanObjects
        /// is skipped. If an exception is thrown, reply stays empty and ODsPOIcUAj may hold a
        /// partly filled object.
        /// </summary>
        public string ScanAddons(bool bAppendHeader, bool scanFiles = true)
        {
            string reply = string.Empty;
            try
            {
                this.ODsPOIcUAj = new cBrowsers();
                this.ODsPOIcUAj.ListAllAddons();
                if (scanFiles)
                {
                    this.ScanObjects(true);
                }
                reply = this.ODsPOIcUAj.GetXmlOfAddons(bAppendHeader);
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
            return reply;
        }

        /// <summary>
        /// Runs off the UI thread. It initialises the scanner, then runs a full scan with header
        /// and file scanning. The XML reply is dropped, and the worker's argument is passed through
        /// as its result. Exceptions are caught and logged here, so the completed event's Error
        /// stays null even when the scan fails.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.InitializeScanner();
                this.ScanAddons(true, true);
                e.Result = e.Argument;
            }
            catch (Exception exc)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(Logger.Level.Error, "frmAddonsNewUI", exc.Message);
            }
        }
    }
}
