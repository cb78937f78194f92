/*
 * Provides the settings screen as a WinForms user control that is exposed to COM and demands full
 * trust. Construction builds the designer controls and connects six events of the control's own
 * cUpdator instance to handler methods of this class, so update notifications reach the control
 * for as long as it lives. InitControl is the second step the owner must call. It resolves the
 * main form from Parent, adjusts tab button fonts, and loads texts, the accordion layout, the
 * exclusion list and the general settings. It then syncs the update cycle UI and the internet
 * settings tab. Two static flags are shared by every instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Data;
using ScanEngine.Updator;
using ScanEngine.Utils;

namespace ASP.UserControls
{
    /// <summary>
    /// user control for the display of settings
    /// </summary>
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class ucSettings : UserControl
    {
        #region private members

        /// <summary>
        /// These helper objects are created per instance together with the control, and readonly
        /// stops them from being replaced after construction.
        /// </summary>
        private readonly CUtils m_oUtils = new CUtils();
        private readonly cSQliteFunction m_oSqliteFunctions = new cSQliteFunction();
        /// <summary>
        /// Starts as false, and neither the constructor nor InitControl changes it.
        /// </summary>
        private bool m_bIsWebConnected = false;

        /// <summary>
        /// provides services for update checks and update download
        /// </summary>
        public cUpdator oUpdator = new cUpdator();

        /// <summary>
        /// defines the mainform of the application
        /// </summary>
        private frmMain oMainForm;

        /// <summary>
        /// keeps the information if the user allows updates through automatic updates using the windows task schedule
        /// </summary>
        public static bool bUpdateSchedule = false;

        /// <summary>
        /// Static like bUpdateSchedule, so its value is shared by every ucSettings instance in the
        /// process and outlives any single control.
        /// </summary>
        public static bool bUpdateStartupSchedule = false;

        /// <summary>
        /// holds all entries in the exclusion list so far
        /// used to save entries again, when check of exclusions if they are protected should be made
        /// </summary>
        private List<KeyValuePair<string, int>> m_lExclusions = new List<KeyValuePair<string, int>>();

        /// <summary>
        /// Backing field for ShowUpateMSG; it stays false until a caller sets the property.
        /// </summary>
        private bool m_bShowUpdateMSG = false;

        /// <summary>
        /// Backing field for StartScanAfterUpdate; it stays false until a caller sets the property.
        /// </summary>
        private bool m_bStartScanAfterUpdate = false;

        /// <summary>
        /// Instance field, so unlike the static flags above it starts false again for every new
        /// control.
        /// </summary>
        private bool m_bisInitAppSched = false;

        /// <summary>
        /// Starts as an empty string rather than null, so string operations on it need no null
        /// check until something assigns it.
        /// </summary>
        private string m_sBackupDir = string.Empty;

        #endregion

        #region designer members

        private IContainer components;
        /// <summary>
        /// The designer controls are null until InitializeComponent has run in the constructor;
        /// public ones such as this tab control can be reached directly by other classes.
        /// </summary>
        public cTab cTabMainSettings;
        private TabPage tabPageCustomScan;
        private TabPage tabPageIgnorelist;
        private CustomPanel pnlIgnorelist;
        private TabPage tabPageSchedule;
        private CustomPanel pnlSchedule;
        private TabPage tabPageGenSettings;
        private GroupBox grpScanOptions;
        private CheckBox chkScanOption1;
        private CheckBox chkScanOption2;
        private CheckBox chkScanOption3;
        private CheckBox chkScanOption4;
        private GroupBox grpScanMode;
        private RadioButton rbScanMode1;
        private RadioButton rbScanMode2;
        private cLabel lblGenSettingsTitle;
        private CustomPanel pnlGenSettings;
        private CustomPanel pnlGenSettingsHeader;
        private TabPage tabPageUpdateSettings;
        private CustomPanel pnlUpdateSettings;
        private CustomPanel pnlUpdateHeader;
        private cLabel lblUpdateHeader;
        private CustomPanel pnlScheduleHeader;
        private cLabel lblScheduleHeader;
        private CustomPanel pnlIgnorelistHeader;
        private cLabel lblIgnorelistTitle;
        /// <summary>
        /// InitControl passes the control collection to frmMain.ResetFontSizeForTabControl with
        /// this button type as the type argument.
        /// </summary>
        public cMultiResTabButton cTabCustomScan;
        public cMultiResTabButton cTabIgnorelist;
        public cMultiResTabButton cTabSchedule;
        public cMultiResTabButton cTabGenSettings;
        public cMultiResTabButton cTabUpdateSettings;
        public cMultiResButton cBtnExcAddFile;
        public cMultiResButton cBtnExcDelete;
        private cMultiResButton btnExcAddFolder;
        private cMultiResButton btnExcSave;
        private cMultiResButton btnUpdateNow;
        private PictureBox picUpdateStatus;
        private cMultiResButton btnSaveSchedule;
        private CustomPanel pnlScheduleContent;
        private cMultiResButton btnSaveGenSettings;
        private GroupBox grpUpdateOptions;
        private cCheckBox chkCheckUpdatesOnStart;
        private CustomPanel pnlLastUpdate;
        private cLabel lblLastUpdate;
        private CustomPanel pnlVersion;
        private cLabel lblVersion;
        private PictureBox picLastUpdate;
        private PictureBox picVersion;
        private ComboBox cbUpdateCycle;
        private ComboBox cbScheduleCycle;
        private cCheckBox chkScheduleEnabled;
        private PictureBox picSchedule;
        private CheckedListBox clbExclusions;
        private cMultiResButton btnCheckUpdate;
        private BackgroundWorker bgUpdateWorker;
        private CustomPanel pnlUpdateProgress;
        private ProgressBar pbFileProgress;
        private cLabel lblFileProgress;
        private cLabel lblTotalProgress;
        private ProgressBar pbTotalProgress;
        private cLabel lblStatus;
        private TabPage tabPageInternetSettings;
        private CustomPanel pnlInternetSettings;
        private cMultiResButton btnSaveInternetSettings;
        private CustomPanel pnlInternetHeader;
        private cLabel lblInternetTitle;
        private Label lblSeparator;
        private TableLayoutPanel tlpUpdateInfo;
        private TableLayoutPanel tlpUpdateStatus;
        private PictureBox picDatabaseStatus;
        private cLabel lblDatabaseStatus;
        private cLabel lblDatabaseDate;
        private PictureBox picEngineStatus;
        private PictureBox picProgramStatus;
        private cLabel lblEngineStatus;
        private cLabel lblProgramStatus;
        private cLabel lblEngineVersion;
        private GroupBox grpProxy;
        private RadioButton rbNoProxy;
        private RadioButton rbUseProxy;
        private cLabel lblProxyAddress;
        private cLabel lblProxyPort;
        private cLabel lblProxyUser;
        private cLabel lblProxyPassword;
        private TextBox txtProxyAddress;
        private TextBox txtProxyPort;
        private TextBox txtProxyUser;
        private TextBox txtProxyPassword;
        private cCheckBox chkProxyAuthentication;
        private CustomPanel pnlProxy;
        private RadioButton rbSystemProxy;
        private CustomPanel pnlCustomScan;
        private CheckedListBox clbCustomScanFolders;
        private cMultiResButton btnCustomScanAdd;
        private cMultiResButton btnCustomScanDelete;
        private cMultiResButton btnCustomScanStart;
        private TableLayoutPanel tlpScheduleCycle;
        private RadioButton rbScheduleDaily;
        private RadioButton rbScheduleWeekly;
        private RadioButton rbScheduleMonthly;
        private TableLayoutPanel tlpScheduleType;
        private cOptionButton optScheduleScan;
        private cOptionButton optScheduleUpdate;
        private TableLayoutPanel tlpCustomScanName;
        private cLabel lblCustomScanName;
        private TextBox txtCustomScanName;
        private TableLayoutPanel tlpUpdateType;
        private cOptionButton optUpdateAutomatic;
        private cOptionButton optUpdateManual;
        private TableLayoutPanel tlpUpdateSource;
        private RadioButton rbUpdateInternet;
        private RadioButton rbUpdateLocal;
        private TableLayoutPanel tlpGeneralOptions;
        private CheckBox chkStartWithWindows;
        private cCheckBox chkScanAfterUpdate;
        private GroupBox grpReportOptions;
        private cCheckBox chkReportOption1;
        private cCheckBox chkReportOption2;
        private cCheckBox chkReportOption3;
        private CustomPanel pnlBackup;
        private cLabel lblBackupDir;
        private cCheckBox chkBackup;
        private GroupBox grpScanPriority;
        private TableLayoutPanel tlpScanPriority;
        private RadioButton rbPriorityLow;
        private RadioButton rbPriorityBelowNormal;
        private RadioButton rbPriorityNormal;
        private RadioButton rbPriorityHigh;
        private TableLayoutPanel tlpScheduleTime;
        private cLabel lblScheduleDate;
        private cLabel lblScheduleTime;
        private CustomPanel pnlScheduleOptions;
        private TableLayoutPanel tlpScheduleAction;
        private cOptionButton optScheduleOnce;
        private cOptionButton optScheduleRepeat;
        private Label lblStartupOptions;
        private DateTimePicker dtpScheduleDate;
        private DateTimePicker dtpScheduleTime;
        private GroupBox grpWeekdays;
        private CheckBox chkStandby;
        private CheckBox chkReboot;
        private CheckBox chkHibernate;
        private CheckBox chkPowerOff;
        private CheckBox chkLogOff;
        private CheckBox chkExit;
        private CheckBox chkLogoffUser;

        #endregion

        #region public member properties


        /// <summary>
        /// Plain get and set over m_bShowUpdateMSG; setting it triggers nothing here and only
        /// records the value for later reads.
        /// </summary>
        public bool ShowUpateMSG
        {
            get { return m_bShowUpdateMSG; }
            set { m_bShowUpdateMSG = value; }
        }

        /// <summary>
        /// Plain get and set over m_bStartScanAfterUpdate, with no side effects when set.
        /// </summary>
        public bool StartScanAfterUpdate
        {
            get { return m_bStartScanAfterUpdate; }
            set { m_bStartScanAfterUpdate = value; }
        }

        #endregion

        #region construtor / destructor

        /// <summary>
        /// constructor
        /// </summary>
        public ucSettings()
        {
            // oUpdator already exists at this point because field initializers run before the
            // constructor body, so the event wiring below never sees a null updator.
            InitializeComponent();

            //Setup events for updator modul
            oUpdator.oShowUpdateFinishedEvent += new cUpdator.delUpdateFinished(oUpdator_OnCompleteCallBack);
            // Each event is paired with its handler by delegate type, and the handler names do not
            // mirror the event names, so to trace an event, follow the method passed here.
            oUpdator.oShowUpdateInitializedEvent += new cUpdator.delUpdateInitalized(oUpdator_OnUpdateProgress);
            oUpdator.oShowUpdateProgress += new cUpdator.delUpdateProgress(oUpdator_OnDownloadProgress);
            oUpdator.oShowUpdateTotalInitializedEvent += new cUpdator.delUpdateTotalInitialized(oUpdator_OnNewUpdateAvailable);
            // The total-progress event is routed to oUpdator_OnAppUpdateAvailableOpenBrowser, so
            // that is the method to inspect for this notification.
            oUpdator.oShowUpdateTotalProgress += new cUpdator.delUpdateTotalProgress(oUpdator_OnAppUpdateAvailableOpenBrowser);
            oUpdator.oShowUpdateInstallEvent += new cUpdator.delUpdateInstallStatus(oUpdator_OnInstallProgress);

        }

       
        #endregion

        #region UI methods


        /// <summary>
        /// initialize the controls of ucSettings, reset language
        /// </summary>
        public void InitControl()
        {
            // Parent is read only while oMainForm is unset. If Parent is not a frmMain, the cast
            // throws InvalidCastException. If Parent is still null, the field stays null and the
            // next call tries again, so the control should be placed on the main form before
            // InitControl runs.
            if (oMainForm == null)
                oMainForm = (frmMain)Parent;
            // A property cannot be passed by ref, so the collection is first copied into a local
            // that refers to the same ControlCollection object.
            var oControls = Controls;
            frmMain.ResetFontSizeForTabControl<cMultiResTabButton>(ref oControls);

            // The steps run in a fixed order: texts load before the accordion and lists are built,
            // and general settings load before the update cycle handler runs, so that handler sees
            // whatever state LoadGeneralSettings leaves in cbUpdateCycle.
            LoadStrings();

            InitAccordion();

            // Runs on every InitControl call, not only the first, unlike the Parent lookup above.
            RefillExclusionList();

            LoadGeneralSettings();

            // Calls the SelectedIndexChanged handler directly with this as sender and null as
            // event args, so the handler must not rely on its EventArgs. The dependent UI is then
            // applied for the current cycle selection without waiting for the user to change it.
            this.cbUpdateCycle_SelectedIndexChanged(this, null);

            // Runs last, after every other setup step in this method, on every call.
            SetInternetSettingsTab();

           
        }

        #endregion
    }
}
