/*
 * A borderless registration dialog hosts a WebBrowser page loaded from a resource string and
 * exposes itself to that page's script. The page's script calls the public methods here to
 * register, buy, close or paste, and the page gets localized strings after load. Once the page
 * loads, a selection-blocking script is injected, the language and strings are pushed into the
 * page, and a valid key found on the clipboard is prefilled. RegisterNow validates the typed key
 * and hands it to a BackgroundWorker. The worker disables the page, calls the licensing API, then
 * either enables shields and closes with RestartApplication set, or shows a status message and
 * re-enables the page.
 */
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace ASP.Nags {
    /// <summary>
    /// ComVisible(true) is required because the constructor assigns this form to
    /// WebBrowser.ObjectForScripting, and WebBrowser rejects objects that COM cannot see.
    /// </summary>
    [ComVisible(true), PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class frmRegisterNag : Form {
        /// <summary>
        /// Wraps the application-wide wait cursor in IDisposable, so a using block turns it on at
        /// construction and off at Dispose, even when the block throws.
        /// </summary>
        public class HourGlass : IDisposable {
            [DllImport("USER32.DLL", EntryPoint = "SendMessage")]
            private static extern IntPtr SendMessage(IntPtr p0, int p1, IntPtr p2, IntPtr p3);
            /// <summary>
            /// Leaves the static hWnd as it is, so the message goes to whichever handle the last
            /// ref constructor stored, or to IntPtr.Zero if none has.
            /// </summary>
            public HourGlass() {
                Enabled = true;
            }

            /// <summary>
            /// Stores the handle in a static field shared by all instances, then turns the wait
            /// cursor on.
            /// </summary>
            public HourGlass(ref IntPtr Handle) {
                HourGlass.hWnd = Handle;
                Enabled = true;
            }

            public void Dispose() {
                Enabled = false;
            }

            /// <summary>
            /// Reads and writes Application.UseWaitCursor directly, so the state is global rather
            /// than per instance.
            /// </summary>
            public static bool Enabled {
                get { return Application.UseWaitCursor; }
                set {
                    // Returning early when the value is unchanged means no message is sent for a
                    // redundant set, for example when an inner HourGlass is disposed while an
                    // outer one is still active.
                    if (value == Application.UseWaitCursor) {
                        return;
                    }
                    Application.UseWaitCursor = value;
                    // After the cursor flag changes, message 0x20 is sent to the stored handle
                    // with that handle as wParam and 1 as lParam.
                    HourGlass.SendMessage(HourGlass.hWnd, 0x20, HourGlass.hWnd, (IntPtr)1);
                }
            }

            private static IntPtr hWnd = IntPtr.Zero;
        }

        private CUtils utils = new CUtils();
        private cServiceManager serviceManager = new cServiceManager();
        /// <summary>
        /// Stays false unless the worker receives the active license status, and then it is set to
        /// true just before the form is asked to close.
        /// </summary>
        private bool restartApplication = false;
        /// <summary>
        /// May be null, and DisableEnableFrom only touches the parent's tray menu when it is not.
        /// </summary>
        private Form parentForm;
        private System.ComponentModel.IContainer components = null;
        private WebBrowser webBrowser;
        private BackgroundWorker registerWorker;
        public bool RestartApplication {
            get { return restartApplication; }
            set { restartApplication = value; }
        }
        /// <summary>
        /// Private, so every instance comes through the ParentForm overload. DocumentCompleted is
        /// subscribed before DocumentText is assigned, so the load-time setup handler is already
        /// attached when the page finishes.
        /// </summary>
        private frmRegisterNag() {
            InitializeComponent();
            webBrowser.AllowWebBrowserDrop = false;
            webBrowser.IsWebBrowserContextMenuEnabled = false;
            webBrowser.WebBrowserShortcutsEnabled = false;
            // Makes this form's public methods callable from the page's script via
            // window.external.
            webBrowser.ObjectForScripting = this;
            webBrowser.ScriptErrorsSuppressed = cGlobal.SuppressScriptErrors;
            webBrowser.DocumentCompleted += WebBrowser_DocumentCompleted;
            webBrowser.DocumentText = Properties.Resources.DLG_Register;
            RestartApplication = false;
        }
        public frmRegisterNag(ref Form ParentForm) : this() {
            parentForm = ParentForm;
        }
        /// <summary>
        /// Trims the clipboard text and splits it into candidates with FindKeysFromClibBoard. It
        /// writes the first candidate that passes IsValidKey into a page element's attribute and
        /// stops there. Later valid candidates are ignored. It returns false and leaves the page
        /// untouched when the clipboard is empty or holds no valid key.
        /// </summary>
        public bool SetKeyfromClipBoard() {
            bool bIsKeyFound = false;
            string sClipBoardData = Clipboard.GetText().Trim();
            List<string> lcContainer = utils.FindKeysFromClibBoard(sClipBoardData);
            foreach (string s in lcContainer) {
                if (APIControllerNew.IsValidKey(s)) {
                    webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1131609745 ^ 1130857665)).SetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(859119163 + -204953382) ^ 652805435), s);
                    bIsKeyFound = true;
                    break;
                }
            }
            lcContainer.Clear();
            return bIsKeyFound;
        }
        /// <summary>
        /// Runs the load-time setup in a fixed order: the selection script, then one script call
        /// with the current language abbreviation, then one with the GetStrings array, then the
        /// clipboard prefill. Any exception stops the remaining steps and is written to the log
        /// with the form Name.
        /// </summary>
        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            try {
                InjectDisableSelectionScript();
                webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-188869443 ^ -190150473), new string[] { cGlobal.oScanSettings.CurrentLangSettings.NameAbbv });
                webBrowser.Document.InvokeScript(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1443090462 + 2018097826) ^ -833005240), GetStrings());
                SetKeyfromClipBoard();
            } catch (Exception ex) {
                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1832777025 ^ 1831374623), Name, ex.Message));
            }
        }
        /// <summary>
        /// Loads 14 resource strings into a list, which grows past its initial capacity of 12, and
        /// returns them as an array. The array is passed as script arguments in this order, so
        /// reordering entries changes what the page receives at each position.
        /// </summary>
        public string[] GetStrings() {
            return new List<string>(12) {
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1600915742 ^ -567625049 ^ 2125215367)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1757083132 ^ 1756335896)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-300554159 ^ -301952191)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(1925814281)) ^ -1927092425)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-1444363799 ^ 1442989394)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-658464561 ^ -657073221)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1720622389 ^ -1721493155)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1652372514 ^ 1651003288)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-208356474 - -524834382) ^ 315214422)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1641426846 - -2138110035) ^ 495956805)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1565111542 ^ 1566361812)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(94925626 ^ 96276330)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~850387443 ^ -851090818)),
    cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(288069740 ^ 289334512))
}.ToArray();
        }
        /// <summary>
        /// Fetches an existing element by id, casts its DOM object to IHTMLScriptElement and
        /// replaces its text with the DisableSelection resource. If the element is not a script
        /// element, the cast throws and the caller's catch logs it.
        /// </summary>
        private void InjectDisableSelectionScript() {
            HtmlElement htmlHead = webBrowser.Document.GetElementsByTagName(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1014890307 ^ -448432866 ^ -651423329))[0];
            HtmlElement htmlScript = webBrowser.Document.CreateElement(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1069202580 ^ -1068377950));
            var element = (IfacesEnumsStructsClasses.IHTMLScriptElement)webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-517223435 ^ -515944405)).DomElement;
            element.text = Properties.Resources.DisableSelection;
        }
        /// <summary>
        /// Called from the page. It reads the key from a page element, trims it and rejects empty
        /// or invalid keys with a message box before any background work starts. sAmount stays
        /// empty and is passed only to fill the first slot of the worker argument.
        /// </summary>
        public void RegisterNow() {
            try {
                string sAmount = string.Empty;

                string sKey = Convert.ToString(webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1723261142 ^ 1721997958)).GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1955968834)) ^ 1954597778))).Trim();
                if (string.IsNullOrEmpty(sKey)) {
                    MessageBoxEx.Show(this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-1298494791 ^ 1299188120)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (!APIControllerNew.IsValidKey(sKey)) {
                    MessageBoxEx.Show(this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-549374222 ^ -548124116)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // RunWorkerAsync throws InvalidOperationException if a registration is already
                // running. That exception lands in the catch below and is only logged, so a second
                // click does nothing visible.
                registerWorker.RunWorkerAsync(new string[2] { sAmount, sKey });
            } catch (Exception ex) {
                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1817516439 - -141108119) ^ 1957380142), Name, ex.Message));
            }
        }
        public void BuyNow() {
            cGlobal.BuyNow();
        }
        /// <summary>
        /// Rebuilds clipboard and edit shortcuts through Document.ExecCommand, because the
        /// constructor turned off the browser's own shortcuts. Control is tested before Shift, so
        /// Ctrl+Shift combinations go to the Control branch. A null ActiveElement throws here and
        /// is logged.
        /// </summary>
        private void WebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            try {
                if (e.Control) {
                    HtmlElement activeElement = webBrowser.Document.ActiveElement;
                    // Control shortcuts act only when the focused element's tag matches this one
                    // value. Other keys with Control pressed fall through the switch without
                    // effect.
                    if (activeElement.TagName == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(536736701 ^ 535334535)) {
                        switch (e.KeyCode) {
                            case Keys.A:
                                webBrowser.Document.ExecCommand(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(321202048 ^ 321936108), true, activeElement.GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1307930628 ^ 1306636842)));
                                break;
                            case Keys.C:
                                webBrowser.Document.ExecCommand(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(859119163 + -204953382) ^ 652786269), true, activeElement.GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1955968834)) ^ 1954641260)));
                                break;
                            case Keys.V:
                                // Paste passes the current clipboard text as the command value.
                                // Copy, cut and select-all instead pass an attribute read from the
                                // focused element.
                                webBrowser.Document.ExecCommand(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-989304165 ^ -987949105), true, Clipboard.GetText());
                                break;
                            case Keys.X:
                                webBrowser.Document.ExecCommand(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1725786619 >> 3 ^ -214880350), true, activeElement.GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1206244955 + -2013895713) ^ 1074024362)));
                                break;
                        }
                    }
                    activeElement = null;
                } else if (e.Shift) {
                    // Shift is acted on only together with Insert, which runs an ExecCommand with
                    // the clipboard text.
                    Keys keyCode = e.KeyCode;
                    if (keyCode == Keys.Insert) {
                        webBrowser.Document.ExecCommand(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~850387443 ^ -851090600), true, Clipboard.GetText());
                    }
                } else {
                    HtmlElement activeElement = webBrowser.Document.ActiveElement;
                    // 46 is the numeric value of Keys.Delete.
                    if (e.KeyValue == 46) {
                        webBrowser.Document.ExecCommand(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(870732926 >> 5 ^ 25943181), true, activeElement.GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1216357645 ^ 1217718051)));
                    } else if (e.KeyCode == Keys.F1) {
                        // F1 opens the help URL built by cGlobal in the default handler through
                        // Process.Start.
                        Process.Start(cGlobal.BuildProductUrl(cGlobal.GetHelpUrl(), true));
                    }
                    activeElement = null;
                }
            } catch (Exception ex) {
                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1899684579 ^ 722704386 ^ 1513883491), Name, ex.Message));
            }
        }
        /// <summary>
        /// Runs on the worker thread. The form handle is read inside a UIThread delegate into a
        /// captured local, which HourGlass then stores for its cursor message. The page is disabled
        /// for the whole call and re-enabled on every path, including the outer catch.
        /// </summary>
        private void RegisterWorker_DoWork(object sender, DoWorkEventArgs e) {
            try {
                IntPtr Handle = IntPtr.Zero;
                ControlExtensions.UIThread(this, delegate
                {
                    Handle = this.Handle;
                });
                using (new HourGlass(ref Handle)) {
                    DisableEnableFrom(true);
                    string[] cArgs = (string[])e.Argument;
                    string sAmount = cArgs[0];
                    string sKey = cArgs[1];
                    // A fixed two-second pause comes before the licensing call, so every attempt
                    // takes at least that long.
                    Thread.Sleep(2000);
                    string oStatus = APIControllerNew.RegisterApplicationUsingKey(sKey);
                    // The status comes back as a string and is compared with the text form of the
                    // enum member, not parsed.
                    if (oStatus == Convert.ToString(LICENSE_STATUS.ACTIVE)) {
                        // The key-service upload happens only when a connection is reported, and
                        // its own catch logs failures without stopping activation.
                        if (cWin32APIs.IsInternetConnected()) {
                            try {
                                keyManager.Service keyService = new keyManager.Service();
                                keyService.InsertSecureKeyInformation(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-480935798 << 6 ^ -713728160), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1776626150 ^ 1777357832), Convert.ToByte(cGlobal.cRegDetails.IsExpired), sKey, Convert.ToInt32(APIControllerNew.nDaysLeft), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1341711527 ^ -1340878429));
                            } catch (Exception ex) {
                                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2082896905 ^ 2083717643), Name, ex.Message));
                            }
                        }
                        // The chained assignment sets both HostShieldEnabled and IEHomeScanEnabled
                        // to true. The two SetShieldSettings calls then switch on the matching
                        // monitors.
                        cGlobal.oScanSettings.HostShieldEnabled = (cGlobal.oScanSettings.IEHomeScanEnabled = true);
                        cGlobal.oScanSettings.SetShieldSettings(cEnums.eShieldType.HostFileMonitor, true);
                        cGlobal.oScanSettings.SetShieldSettings(cEnums.eShieldType.IEHomePageMonitor, true);
                        dtLyjvBfdZDW3bX3RGW.l0HdgUB3ACQwRAq7rys.xBZC601scF();
                        RestartApplication = true;
                        // Close is marshalled to the form's thread. The code after this if/else
                        // still runs, so DisableEnableFrom(false) follows a successful close
                        // request.
                        ControlExtensions.UIThread(this, delegate
{
Close();
});

                    } else {
                        // Maps the status text to an enum value: DISABLED gives 2, EXPIRED gives
                        // 3, FRAUD gives 4, and TRIAL or any other text gives 5. Both inner
                        // branches return 5, so TRIAL is not handled separately.
                        string sMsg = APIControllerNew.GetActivationMessage((LICENSE_STATUS)((oStatus == Convert.ToString(LICENSE_STATUS.DISABLED)) ? 2 : ((oStatus != Convert.ToString(LICENSE_STATUS.EXPIRED)) ? ((oStatus != Convert.ToString(LICENSE_STATUS.FRAUD)) ? ((oStatus != Convert.ToString(LICENSE_STATUS.TRIAL)) ? 5 : 5) : 4) : 3)));
                        // A registered but expired state shows a fixed resource message instead of
                        // the activation message computed above.
                        if (APIControllerNew.nRegistered && APIControllerNew.nIsExpired) {
                            ControlExtensions.UIThread(this, delegate
                            {
                                MessageBoxEx.Show(this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1725786619 >> 3 ^ -214838652)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            });
                        } else {
                            ControlExtensions.UIThread(this, delegate
                            {
                                MessageBoxEx.Show(this, sMsg, cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            });
                        }
                    }
                    DisableEnableFrom(false);
                }
            } catch (Exception ex) {
                DisableEnableFrom(false);
                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1307930628 ^ 1306529404), Name, ex.Message));
            }
        }
        /// <summary>
        /// Left empty, so completion adds nothing beyond what DoWork already did.
        /// </summary>
        private void RegisterWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
        }
        /// <summary>
        /// Callable from the worker thread, so every UI change is routed through UIThread. It casts
        /// the parent to frmMain and sets tray menu item index 2 to the opposite of bDisable. A
        /// parent of another type throws, and the exception is logged.
        /// </summary>
        public void DisableEnableFrom(bool bDisable) {
            try {
                if (parentForm != null) {
                    ControlExtensions.UIThread(parentForm, () =>
                    {
                        ((frmMain)(parentForm)).NotifyIconContextMenu.Items[2].Enabled = !bDisable;
                    });
                }
                // Disabling changes the style of two elements and sets one attribute on a third.
                // Enabling restores the other styles and sets that attribute back to an empty
                // string.
                if (bDisable) {
                    ControlExtensions.UIThread(webBrowser, delegate {
                        webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-112438070 ^ -111553346)).Style = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1776626150 ^ 1777379706);
                        webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1832777025 ^ 1831368097)).Style = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1106918233 ^ -1106229855);
                        webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1645478960 ^ 1644266870)).SetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(1925814281)) ^ -1927027031), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1307930628 ^ 1306587482));
                    });
                } else {
                    ControlExtensions.UIThread(webBrowser, delegate {
                        webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(216454540)) ^ -217273708)).Style = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1424673965 ^ 1426017329);
                        webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(15825961)) ^ -15006813)).Style = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1645478960 ^ 1644266806);
                        webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1076274193)) ^ 1077093719)).SetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(267519511 >> 4 ^ 15376703), "");
                    });
                }
            } catch (Exception ex) {
                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1325223323 ^ 1323840329), Name, ex.Message));
            }
        }
        /// <summary>
        /// Called from the page. It reads a flag attribute with Convert.ToBoolean and closes only
        /// when the flag is false. Text other than true or false throws FormatException, which is
        /// logged, and the form then stays open.
        /// </summary>
        public void frmClose() {
            try {
                bool bIsTransparent = false;
                ControlExtensions.UIThread(webBrowser, delegate {
                    bIsTransparent = Convert.ToBoolean(webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1206244955 + -2013895713) ^ 1074072770)).GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~850387443 ^ -851075246)));
                });
                if (!bIsTransparent) {
                    Close();
                }
            } catch (Exception ex) {
                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1881735812 ^ -1883012508), Name, ex.Message));
            }
        }
        /// <summary>
        /// Sets one element's attribute to the raw clipboard text without any key extraction or
        /// validation.
        /// </summary>
        private void PasteMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            try {
                HtmlElement element = webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(849421260 >> 5 ^ 25196114));
                element.SetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(109831030 ^ 111092056), Clipboard.GetText());
            } catch (Exception ex) {
                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1757083132 ^ 1756334754), Name, ex.Message));
            }
        }
        /// <summary>
        /// Has no try block, so a failed lookup or a flag that cannot be parsed reaches the script
        /// caller. When the flag is false, the raw clipboard text is written into an element
        /// attribute.
        /// </summary>
        public void frmPasteEmail() {
            bool bIsTransparent = false;
            ControlExtensions.UIThread(webBrowser, delegate {
                bIsTransparent = Convert.ToBoolean(webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(859119163 + -204953382) ^ 652756563)).GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-638020214 ^ -638774060)));
            });
            if (!bIsTransparent) {
                webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1865434237 - -915513506) ^ -1512793517)).SetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1723261142 ^ 1721901816), Clipboard.GetText());
            }
        }
        public void frmPasteKey() {
            bool bIsTransparent = false;
            ControlExtensions.UIThread(webBrowser, delegate {
                bIsTransparent = Convert.ToBoolean(webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-638020214 ^ -638774068)).GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-208356474 - -524834382) ^ 315134090)));
            });
            // The && short-circuits, so the clipboard is scanned only when the flag is false. The
            // raw clipboard text is pasted only when no valid key was found in it.
            if (!bIsTransparent && !SetKeyfromClipBoard()) {
                webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-746832335 ^ -748075935)).SetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2082896905 ^ 2083700263), Clipboard.GetText());
            }
        }
        /// <summary>
        /// Each time the form is activated, it checks whether one element lookup is non-null and
        /// whether an attribute from a second lookup passes IsValidKey. Only then does it rescan
        /// the clipboard, which can replace that value with the first valid key found there.
        /// </summary>
        private void frmRegisterNag_Activated(object sender, EventArgs e) {
            try {
                if (webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(849421260 >> 5 ^ 25195342)) != null && APIControllerNew.IsValidKey(webBrowser.Document.GetElementById(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-115037 ^ -1358605)).GetAttribute(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(416210324 ^ -540308836 ^ -955149018)))) {
                    SetKeyfromClipBoard();
                }
            } catch (Exception ex) {
                utils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1899684579 ^ 722704386 ^ 1513882961), Name, ex.Message));
            }
        }
        /// <summary>
        /// Disposes only the designer container, which holds nothing here because both controls are
        /// created directly, then defers to Form.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds a fixed 536 by 517 borderless form with a docked, non-scrolling browser, hidden
        /// from the taskbar and centered on its parent. The key-preview, worker and Activated
        /// handlers are wired here, while DocumentCompleted is wired in the constructor.
        /// </summary>
        private void InitializeComponent() {
            this.webBrowser = new WebBrowser();
            this.registerWorker = new BackgroundWorker();
            this.SuspendLayout();
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.Margin = new Padding(0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-419682219 << 5 ^ -544175452);
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(536, 517);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.PreviewKeyDown += this.WebBrowser_PreviewKeyDown;
            this.registerWorker.WorkerSupportsCancellation = true;
            this.registerWorker.DoWork += new DoWorkEventHandler(this.RegisterWorker_DoWork);
            this.registerWorker.RunWorkerCompleted += this.RegisterWorker_RunWorkerCompleted;
            this.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new System.Drawing.Size(536, 517);
            base.Controls.Add(this.webBrowser);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1982643503 ^ 1983462667);
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1014890307 ^ -448432866 ^ -651359623);
            base.Activated += this.frmRegisterNag_Activated;
            this.ResumeLayout(false);
        }
    }
}
