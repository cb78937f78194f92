/*
 * A small borderless, always-on-top popup slides in beside the taskbar and asks when the scan
 * program should run: now, on one of several fixed schedules, or not at all. The constructor fills
 * the shared language list, picks the current language from the global scan settings, loads
 * localized strings into the label and combo box texts, and starts a one-minute auto-close timer.
 * OnLoad either forwards the arguments to an instance that is already running and exits, or places
 * the popup and animates it into view. SetSchedule acts on the combo box choice and ends by
 * closing the form and exiting the application; the button click calls it directly, and the timer
 * calls it through CloseApp.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using System.Threading;
using ScanEngine.Core;
using ScanEngine.Utils;
using Microsoft.Win32.TaskScheduler;

namespace AppManager
{
    public class frmScheduleNag : Form
    {

        #region Fields

        /// <summary>
        /// Writes the error log used by every catch block here except SetupLabels, which shows a
        /// message box instead.
        /// </summary>
        private CUtils oUtility = new CUtils();
        /// <summary>
        /// Starts as an empty array, so string.Join gives an empty argument string when the
        /// parameterless constructor is used on its own.
        /// </summary>
        private string[] _args = new string[0];

        private cTaskbar Taskbar = new cTaskbar();
        /// <summary>
        /// Read once in OnLoad; while it stays Unknown, the designer location is left unchanged.
        /// </summary>
        private cTaskbar.TaskbarPosition taskbarPosition = cTaskbar.TaskbarPosition.Unknown;

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, which
        /// is why CloseApp checks InvokeRequired.
        /// </summary>
        private System.Timers.Timer oAutoClose = new System.Timers.Timer();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ComboBox cmbFrequency;
        private System.Windows.Forms.Label lblMessage1;
        private System.Windows.Forms.Label lblMessage2;
        private cMultiResButton btnRemindMeLater;

        #endregion

        /// <summary>
        /// One combo box entry. ToString returns Value, so the list shows the localized text while
        /// Key holds the string that SetSchedule converts to an int for ApplySchedule.
        /// </summary>
        public class cKeyValuePair
        {
            public object Key; public string Value;

            public cKeyValuePair(object NewValue, string NewDescription)
            {
                this.Key = NewValue;
                this.Value = NewDescription;
            }
            public override string ToString()
            {
                return Value;
            }
        }


        private ScanEngine.Core.cResourceManager MyResourceManager;


        public frmScheduleNag()
        {
            try
            {
              
                // The controls must exist before SetupLabels writes their text.
                InitializeComponent();

                // Runs before the lookups below because they search LanguageDetails, and First()
                // throws on an empty list.
                LoadLanguageDetails();

                ScanEngine.cGlobal.oScanSettings.ShowGeneralSettings();
                ScanEngine.cGlobal.oScanSettings.GetLanguageFromRegistry();

                // With no stored language code, LanguagePref's text is parsed as a
                // LanguageIdentifier enum name, and Enum.Parse throws for an unknown name.
                // Otherwise the code is matched to NameAbbv without regard to case, so "en" finds
                // the "EN" entry. If either lookup fails, the catch below logs it, and the
                // resource manager, labels and timer are all skipped.
                if (string.IsNullOrEmpty(ScanEngine.cGlobal.oScanSettings.LanguageCode))
                {
                    ScanEngine.cGlobal.oScanSettings.CurrentLangSettings = ScanEngine.cGlobal.oScanSettings.LanguageDetails.Where(x => x.LangIdentifier == (ScanEngine.Core.cEnums.LanguageIdentifier)Enum.Parse(typeof(ScanEngine.Core.cEnums.LanguageIdentifier), ScanEngine.cGlobal.oScanSettings.LanguagePref.ToString())).First();
                }
                else
                {
                    ScanEngine.cGlobal.oScanSettings.CurrentLangSettings = ScanEngine.cGlobal.oScanSettings.LanguageDetails.Where(x => x.NameAbbv.ToLower() == ScanEngine.cGlobal.oScanSettings.LanguageCode.ToLower()).First();
                }

                

                // The strings are loaded from the ini file before SetupLabels reads them through
                // the static LoadString.
                MyResourceManager = new ScanEngine.Core.cResourceManager(ScanEngine.cGlobal.oScanSettings.CurrentLangSettings); MyResourceManager.LoadStringsFromIni();

                SetupLabels();

                // 60000 ms gives the user one minute. After that, CloseApp applies whatever is
                // selected, which is "Now" unless the user changed it.
                oAutoClose.Interval = 60000;
                oAutoClose.Elapsed += oAutoClose_Elapsed;
                oAutoClose.Start();

            }
            catch (Exception exc)
            {
                oUtility.WriteToFile(string.Format("{0}() frmScheduleNag.New(): {1}", this.Name, exc.Message));
            }
        }

        /// <summary>
        /// The language code (last in part 1's own language class) goes second here, where the
        /// built cLanguageSettings keeps it as NameAbbv, which the constructor's lookup reads.
        /// </summary>
        public void LoadLanguageDetails()
        {
            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("English (US)", "EN", "English", "2.1.1000.0", "E", 0, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_English, null, "English - US (1033)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Dansk", "DA", "Dansk", "2.1.1001.0", "D", 11, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Danish, null, "Danish (1030)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Nederlands", "NL", "Nederlands", "2.1.1001.0", "N", 11, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Dutch__Standard_, null, "Dutch (Standard) (1043)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("French (Standard)", "FR", "Français", "2.1.1001.0", "F", 10, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_French__Standard_, null, "Français (France) (1036)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Deutsch (Hochdeutsch)", "DE", "Deutsch", "2.1.1001.0", "D", 11, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_German__Standard_, null, "German (Standard) (1031)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Italiano (Standard)", "IT", "Italiano", "2.1.1002.0", "I", 12, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Italian__Standard_, null, "Italian (Standard) (1040)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Japanese", "JP", "Japanese", "2.1.1002.0", "J", 12, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Japanese, null, "Japanese - Microsoft Input Method Editor (IME) format. (1041)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Nynorsk", "NO", "Nynorsk", "2.1.1002.0", "N", 12, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Norwegian__Nynorsk_, null, "Norwegian - Nynorsk (2068)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Português (Brazil)", "PT", "Português", "2.1.1001.0", "P", 11, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Portuguese__Brazil_, null, "Portuguese - Brazil (1046)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Español (España)", "ES", "Español - España", "2.1.1001.0", "E", 11, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Spanish__Spain_, null, "Spanish - Spain (Traditional) (1034)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Svenska", "SV", "Svenska", "2.1.1001.0", "S", 11, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Swedish, null, "Swedish (1053)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Suomi", "FI", "Suomi", "2.1.1001.0", "S", 11, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Finnish, null, "Finnish (1035)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("Русский", "RU", "Русский", "2.1.1001.0", "Р", 11, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Russian, null, "Russian (1049)"));

            ScanEngine.cGlobal.oScanSettings.LanguageDetails.Add(new ScanEngine.Core.cLanguageSettings("繁體中文", "ZT", "繁體中文", "2.1.1002.0", "C", 12, ScanEngine.Core.cEnums.LanguageIdentifier.Lang_Chinese__Taiwan_, null, "Chinese - Taiwan (1028)"));
        }

        /// <summary>
        /// Item order matters to SetSchedule: index 0 means run now, and the last index means do
        /// not schedule. Only the items in between have their Key passed on as a schedule value.
        /// </summary>
        private void SetupLabels()
        {
            try
            {
                lblMessage1.Text = ScanEngine.Core.cResourceManager.LoadString("Text_TaskDetailsMessage1");

                lblMessage2.Text = ScanEngine.Core.cResourceManager.LoadString("Text_ScheduleWhen");

                this.cmbFrequency.Items.Add(new frmScheduleNag.cKeyValuePair("0", ScanEngine.Core.cResourceManager.LoadString("Text_Now")));
                // The %Time% placeholder in each localized template is filled with a fixed value;
                // the keys are passed on unchanged.
                this.cmbFrequency.Items.Add(new frmScheduleNag.cKeyValuePair("65536", ScanEngine.Core.cResourceManager.LoadString("Text_EveryDayAtTime").Replace("%Time%", "12:00 AM")));
                this.cmbFrequency.Items.Add(new frmScheduleNag.cKeyValuePair("98304", ScanEngine.Core.cResourceManager.LoadString("Text_EveryWeekAtTime").Replace("%Time%", "4:00 PM")));
                this.cmbFrequency.Items.Add(new frmScheduleNag.cKeyValuePair("114688", ScanEngine.Core.cResourceManager.LoadString("Text_EveryMonthOnTime").Replace("%Time%", "3:30 PM")));
                this.cmbFrequency.Items.Add(new frmScheduleNag.cKeyValuePair("131072", ScanEngine.Core.cResourceManager.LoadString("Text_EveryQuarterHourSeveralTimes").Replace("%Time%", "4")));
                this.cmbFrequency.Items.Add(new frmScheduleNag.cKeyValuePair("262144", ScanEngine.Core.cResourceManager.LoadString("Text_DoNotSchedule")));
                this.btnRemindMeLater.Text = ScanEngine.Core.cResourceManager.LoadString("CANCEL");
                

                // Preselects "Now", which is the choice applied if the timer closes the popup.
                this.cmbFrequency.SelectedIndex = 0;

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }


        /// <summary>
        /// this() runs the whole parameterless constructor first, including starting the timer, so
        /// _args is assigned after that. It is still in place before OnLoad reads it.
        /// </summary>
        public frmScheduleNag(string[] args)
            : this()
        {
            this._args = args;
        }

        void oAutoClose_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed repeats by default, so the timer is stopped first to make the close run only
            // once.
            oAutoClose.Stop();

            CloseApp();
        }

        public void CloseApp()
        {
            try
            {

                // When called from the timer thread, the call is passed to the UI thread and then
                // returns, so the steps below run only on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(CloseApp));

                    return;
                }

                // SetSchedule closes the form and calls Application.Exit in its finally block
                // before the next two lines run.
                this.SetSchedule();

                ScanEngine.Core.APIController.FinalizeLicensingAndUpdates();

                Application.Exit();
            }
            catch (Exception exc)
            {
                oUtility.WriteToFile(string.Format("{0}() frmScheduleNag.CloseApp(): {1}", this.Name, exc.Message));
            }
        }

        protected override void OnLoad(EventArgs e)
        {
			try
			{
				

				// When another instance is already running, this one hands its arguments on by
				// launching the startup executable and then exits without showing itself. The path
				// goes unquoted: the shell start takes it whole, spaces and all (Mono finds no file
				// by a quoted name).
				if (ScanEngine.Core.WinSingleInstance.isApplicationRunning())
				{
					string ExecutablePath = ScanEngine.cGlobal.GetStartupDataFilePath();

					string CommandLineArguments = string.Join(" ", _args);

					oUtility.ExecuteProcess(ExecutablePath, CommandLineArguments, true, false, false);

					Application.Exit();

				}
				else
				{

					int TaskbarSize = 0;
					// Placement example for a taskbar at the bottom with Bounds (0,1040,1920,40)
					// and this 254x193 form: x = 1920 - 254 = 1666 and y = (1040 + 40) - 193 - 40
					// = 847. At the top with height 40, it is x = 1666 and y = 40.
					taskbarPosition = Taskbar.Position;

					if (taskbarPosition == cTaskbar.TaskbarPosition.Bottom || taskbarPosition == cTaskbar.TaskbarPosition.Top)
					{
						TaskbarSize = Taskbar.Bounds.Height;

						if (taskbarPosition == cTaskbar.TaskbarPosition.Top)
						{
							this.Location = new System.Drawing.Point((Taskbar.Bounds.Width) - this.Width, TaskbarSize);
						}
						else
						{
							this.Location = new System.Drawing.Point((Taskbar.Bounds.Width) - this.Width, (Taskbar.Bounds.Y + Taskbar.Bounds.Height) - this.Height - TaskbarSize);
						}
					}
					else if (taskbarPosition == cTaskbar.TaskbarPosition.Left || taskbarPosition == cTaskbar.TaskbarPosition.Right)
					{
						// For a side taskbar, its width is the offset from that edge, and the form
						// sits at the bottom: y = Bounds.Height - Height.
						TaskbarSize = Taskbar.Bounds.Width;

						if (taskbarPosition == cTaskbar.TaskbarPosition.Right)
						{
							this.Location = new System.Drawing.Point((Taskbar.Bounds.X + Taskbar.Bounds.Width) - this.Width - TaskbarSize, (Taskbar.Bounds.Height) - this.Height);
						}
						else
						{
							this.Location = new System.Drawing.Point(TaskbarSize, (Taskbar.Bounds.Height) - this.Height);
						}
					}

					this.FormBorderStyle = FormBorderStyle.None;
					
					// AnimateWindow with AW_ACTIVATE shows a hidden window, so the form is hidden
					// before it slides upward (AW_VER_NEGATIVE) over 2000 ms.
					this.Hide();

					base.OnLoad(e);
					
					ScanEngine.Core.cWin32APIs.AnimateWindow(this.Handle, 2000, ScanEngine.Core.cEnums.AnimateWindowFlags.AW_VER_NEGATIVE | ScanEngine.Core.cEnums.AnimateWindowFlags.AW_ACTIVATE | ScanEngine.Core.cEnums.AnimateWindowFlags.AW_SLIDE);

				}

			}
			catch (Exception exc)
			{
				oUtility.WriteToFile(string.Format("{0}() {1}", this.Name, exc.ToString()));
			}
        }


        /// <summary>
        /// Every path ends in the finally block, which closes the form and exits the application,
        /// even after an exception. Menu clicks and the timer both end here.
        /// </summary>
        public void SetSchedule()
        {

            try
            {
                
                string sProgPath = ScanEngine.cGlobal.GetStartupDataFilePath();
                string sProgArgs = string.Join(" ", _args);

                // The single-instance check is made again here because another instance may have
                // started while the popup was showing. In that case the arguments are simply
                // passed on.
                if (!ScanEngine.Core.WinSingleInstance.isApplicationRunning())
                {

                    cTaskScheduler schedTask = new cTaskScheduler();

                    if (this.cmbFrequency.SelectedIndex == 0)
                    {
                        // Hiding and then pumping messages lets the popup vanish before the
                        // program is launched.
                        this.Hide();


                        System.Windows.Forms.Application.DoEvents();

                        oUtility.ExecuteProcess(sProgPath, sProgArgs, true, false, false);

                    }
                    else if (this.cmbFrequency.SelectedIndex == this.cmbFrequency.Items.Count - 1)
                    {
                        APIController.FinalizeLicensingAndUpdates();
                        Application.Exit();
                    }
                    else
                    {
                        // Items between the first and the last carry a numeric string Key, and
                        // Convert.ToInt32 turns it into the value given to ApplySchedule together
                        // with the original arguments.
                        cKeyValuePair item = (cKeyValuePair)this.cmbFrequency.SelectedItem;

                        schedTask.ApplySchedule(Convert.ToInt32(item.Key), sProgArgs);
                        ScanEngine.cGlobal.IsDebugMode = true;
                    }

                }
                else {

                    oUtility.ExecuteProcess(sProgPath, sProgArgs, true, false, false);
                   
                }

                
            }
            catch (Exception exc)
            {
                oUtility.WriteToFile(string.Format("{0}() SetSchedule: {1}", this.Name, exc.ToString()));
            }
            finally {
                this.Close();
                System.Windows.Forms.Application.Exit();

            }

           
        }

        /// <summary>
        /// This handler is wired to btnRemindMeLater, whose text is the localized CANCEL string. A
        /// click still applies whatever option is selected.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            this.SetSchedule();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the form is 254x193, the size that OnLoad's placement math uses. It
        /// stays above other windows, has no taskbar button, and the embedded browser is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblMessage1 = new System.Windows.Forms.Label();
            this.lblMessage2 = new System.Windows.Forms.Label();
            this.cmbFrequency = new System.Windows.Forms.ComboBox();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.btnRemindMeLater = new cMultiResButton();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemindMeLater)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackgroundImage = global::AppManager.Properties.Resources.toast_popup_icon;
            this.pnlMain.Controls.Add(this.btnRemindMeLater);
            this.pnlMain.Controls.Add(this.lblMessage1);
            this.pnlMain.Controls.Add(this.lblMessage2);
            this.pnlMain.Controls.Add(this.cmbFrequency);
            this.pnlMain.Controls.Add(this.webBrowser1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(254, 193);
            this.pnlMain.TabIndex = 0;
            // 
            // lblMessage1
            // 
            this.lblMessage1.AutoSize = true;
            this.lblMessage1.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage1.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMessage1.Location = new System.Drawing.Point(30, 83);
            this.lblMessage1.Name = "lblMessage1";
            this.lblMessage1.Size = new System.Drawing.Size(34, 17);
            this.lblMessage1.TabIndex = 3;
            this.lblMessage1.Text = "label1";
            this.lblMessage1.UseCompatibleTextRendering = true;
            // 
            // lblMessage2
            // 
            this.lblMessage2.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblMessage2.Location = new System.Drawing.Point(15, 56);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(227, 27);
            this.lblMessage2.TabIndex = 2;
            this.lblMessage2.Text = "label2";
            this.lblMessage2.UseCompatibleTextRendering = true;
            // 
            // cmbFrequency
            // 
            this.cmbFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrequency.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmbFrequency.FormattingEnabled = true;
            this.cmbFrequency.Location = new System.Drawing.Point(33, 104);
            this.cmbFrequency.Name = "cmbFrequency";
            this.cmbFrequency.Size = new System.Drawing.Size(186, 23);
            this.cmbFrequency.TabIndex = 1;
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowNavigation = false;
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.Location = new System.Drawing.Point(185, 163);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(61, 20);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Visible = false;
            // 
            // btnRemindMeLater
            // 
            this.btnRemindMeLater.DecreaseFontSizeAccordingToContent = true;
            this.btnRemindMeLater.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRemindMeLater.DisabledFont = null;
            this.btnRemindMeLater.DisabledForeColor = System.Drawing.Color.Black;
            this.btnRemindMeLater.DisabledIcon = null;
            this.btnRemindMeLater.DownFont = null;
            this.btnRemindMeLater.DownForeColor = System.Drawing.Color.White;
            this.btnRemindMeLater.DownIcon = null;
            this.btnRemindMeLater.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRemindMeLater.ForeColor = System.Drawing.Color.White;
            this.btnRemindMeLater.HoverFont = null;
            this.btnRemindMeLater.HoverForeColor = System.Drawing.Color.White;
            this.btnRemindMeLater.HoverIcon = null;
            this.btnRemindMeLater.IconLeft = 0F;
            this.btnRemindMeLater.IconTop = 0F;
            this.btnRemindMeLater.ImageContainsDisableImage = true;
            this.btnRemindMeLater.LeftImage = global::AppManager.Properties.Resources.greenbtn_left;
            this.btnRemindMeLater.Location = new System.Drawing.Point(69, 136);
            this.btnRemindMeLater.MiddleImage = global::AppManager.Properties.Resources.greenbtn_middle;
            this.btnRemindMeLater.MinimumFontSize = 7F;
            this.btnRemindMeLater.Name = "btnRemindMeLater";
            this.btnRemindMeLater.NormalFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnRemindMeLater.NormalForeColor = System.Drawing.Color.White;
            this.btnRemindMeLater.NormalIcon = null;
            this.btnRemindMeLater.RightImage = global::AppManager.Properties.Resources.greenbtn_right;
            this.btnRemindMeLater.Size = new System.Drawing.Size(110, 28);
            this.btnRemindMeLater.TabIndex = 22;
            this.btnRemindMeLater.TabStop = false;
            this.btnRemindMeLater.Text = "Cancel";
            this.btnRemindMeLater.TextLeft = 0F;
            this.btnRemindMeLater.TextTop = 0F;
            this.btnRemindMeLater.ThreePartImage = true;
            this.btnRemindMeLater.UseIconLeft = false;
            this.btnRemindMeLater.UseIconTop = false;
            this.btnRemindMeLater.UseTextLeft = false;
            this.btnRemindMeLater.UseTextTop = false;
            this.btnRemindMeLater.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // frmScheduleNag
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(254, 193);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmScheduleNag";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmScheduleNag";
            this.TopMost = true;
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnRemindMeLater)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
