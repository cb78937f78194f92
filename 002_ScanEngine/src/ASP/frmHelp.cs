/*
 * Shows a borderless pop-up menu of help-related buttons and reports which one the user picked.
 * The constructor builds the controls, loads localised captions (shrinking fonts for some
 * languages), then shows or hides the register button from the registration state, closing the gap
 * when it is hidden. Each of the six menu buttons clears its Selected flag and raises
 * oOpenForm_CloseMe_Event with a cEnums.eOpenHelpMenuItem value, so the subscriber decides what to
 * open. The form closes itself as soon as it loses activation. Two helpers show another form
 * through the single oTransDialog instance this form creates.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using ScanEngine.Core;
using ScanEngine.Utils;


namespace ASP
{
    public class frmHelp : Form
    {

        # region START OF: >> PRIVATE VARIABLES AND FUNCTIONS <<

        #region PRIVATE VARIABLES -->
        /// <summary>
        /// Used only to write caught exception messages to a file, prefixed with this form's Name.
        /// </summary>
        private CUtils sAppException = new CUtils();
        /// <summary>
        /// Set to 0 when the form deactivates; otherwise it changes only through OpenFormNo.
        /// </summary>
        private int iOpenFormNo = 0;
        /// <summary>
        /// Created once per menu form and shared by ShowExternalForm and ShowExternalFormV2, so
        /// both re-show the same dialog object.
        /// </summary>
        private frmShowTransDialog oTransDialog = new frmShowTransDialog();

        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlMenu;
        private System.Windows.Forms.cNavigateButton btnHelp;
        private System.Windows.Forms.cNavigateButton btnUpdate;
        private System.Windows.Forms.cNavigateButton btnAbout;
        private System.Windows.Forms.cNavigateButton btnRegister;
        private System.Windows.Forms.PictureBox picBottomBorder;
        private System.Windows.Forms.PictureBox picRightBorder;
        private System.Windows.Forms.PictureBox picLeftBorder;
        private System.Windows.Forms.PictureBox picTopBorder;
        private System.Windows.Forms.cNavigateButton btnCompanyWebsite;
        private System.Windows.Forms.cNavigateButton btnReportBug;
        #endregion PRIVATE VARIABLES -->

        #region DEFINE DELEGATE -->
        /// <summary>
        /// Signature of oOpenForm_CloseMe_Event; the argument names the menu entry that was
        /// clicked.
        /// </summary>
        public delegate void delOpenForm(cEnums.eOpenHelpMenuItem eFromName);
        # endregion DEFINE DELEGATE -->

        # region DEFINE EVENTS -->
        /// <summary>
        /// ADD THIS EVENT INSIDE CLASS FOR FORM EXCHANGE FUNCTIONALITY
        /// </summary>
        public event delOpenForm oOpenForm_CloseMe_Event;
        # endregion DEFINE EVENTS -->

        #endregion END OF: >> PRIVATE VARIABLES AND FUNCTIONS <<

        #region START OF: >> CONSTRUCTOR AND INITIALISER ADDED FOR FORMS EXCHANGE <<

        #region FORM CONSTRUCTORS

        public frmHelp()
        {
            // Must run before LoadStrings and the layout code below, which read and move controls
            // created here.
            InitializeComponent();


        

            LoadStrings();

            // Unregistered or expired copies always show the register button; a registered copy
            // shows it only while DaysLeft <= 9. For example, DaysLeft 9 keeps it visible and
            // DaysLeft 10 hides it.
            bool IsAd = true;
            if (!ScanEngine.cGlobal.cRegDetails.IsRegistered || ScanEngine.cGlobal.cRegDetails.IsExpired)
            {
                IsAd = true;
            }
            else if (ScanEngine.cGlobal.cRegDetails.IsRegistered)
            {
                if (ScanEngine.cGlobal.cRegDetails.DaysLeft <= 9)
                {
                    IsAd = true;
                }
                else
                {
                    IsAd = false;
                }
            }
            else
            {
                IsAd = false;
            }

            btnRegister.Visible = IsAd;

            // With btnRegister.Height at its designer value of 25, the buttons below it move up:
            // btnUpdate from y 82 to 57, btnReportBug from 108 to 83 and btnAbout from 134 to 109.
            // The panel shrinks from 164 to 139 and the form by 25. btnHelp and btnCompanyWebsite
            // sit above y 56 and are not moved.
            if (!IsAd)
            {
                btnUpdate.Location = new System.Drawing.Point(btnUpdate.Location.X, btnUpdate.Location.Y - btnRegister.Height);
                btnReportBug.Location = new System.Drawing.Point(btnReportBug.Location.X, btnReportBug.Location.Y - btnRegister.Height);
                btnAbout.Location = new System.Drawing.Point(btnAbout.Location.X, btnAbout.Location.Y - btnRegister.Height);

                pnlMenu.Height = pnlMenu.Height - btnRegister.Height;

                this.Height -= btnRegister.Height;
            }
        }
        #endregion CONSTRUCTORS

        #region OPEN SUB FORM
        /// <summary>
        /// Read and written by callers; inside this form it is only reset to 0 on deactivation.
        /// </summary>
        public int OpenFormNo
        {
            get { return iOpenFormNo; }
            set { iOpenFormNo = value; }
        }
        #endregion OPEN SUB FORM

        #endregion END OF: >> CONSTRUCTOR AND INITIALISER ADDED FOR FORMS EXCHANGE <<

        # region LOAD DEFAULT FORM VALUES

        #region START OFLOAD STRING

        /// <summary>
        /// Fonts are reduced before the captions are set, and only for buttons directly inside
        /// pnlMenu. Each caption comes from cResourceManager by key, so the designer text is
        /// replaced on every call.
        /// </summary>
        public void LoadStrings()
        {
            
            // Getting all controls to load values.
            System.Windows.Forms.Control.ControlCollection oColl = this.pnlMenu.Controls;

            // Calling this function to reduce the font size if needed.
            ResetFontSizeForTabControl<cNavigateButton>(ref oColl);            

            btnReportBug.Text = cResourceManager.LoadString("BUGREPORTFORM_TEXT");
            btnRegister.Text = cResourceManager.LoadString("HELPMENU_LBL_REGISTER");
            btnHelp.Text = cResourceManager.LoadString("HELPMENU_LBL_HELP");
            btnAbout.Text = cResourceManager.LoadString("HELPMENU_LBL_ABOUT");
            btnUpdate.Text = cResourceManager.LoadString("HELPMENU_LBL_UPDATE");
            btnCompanyWebsite.Text = cResourceManager.LoadString("HELPMENU_LBL_COMPANY_NAME");
        }
        #endregion START OFLOAD STRING

        #endregion LOAD DEFAULT FORM VALUES

        # region START OF: >> EVENTS OF FORM <<

        # region FORM EVENTS

        #region FORM EVENTS

        /// <summary>
        /// Closing on deactivation makes the form act like a drop-down: clicking anywhere else
        /// dismisses it. Any exception is logged and not rethrown.
        /// </summary>
        private void frmHelp_Deactivate(object sender, System.EventArgs e)
        {
            try
            {
                iOpenFormNo = 0;
                this.Close();
            }
            catch (System.Exception ex)
            {
                // Passing exception to handle
                sAppException.WriteToFile(string.Format("Error : {0} Msg : {1}", this.Name, ex.Message));

            }
        }

        /// <summary>
        /// Help entry. Clearing Selected stops the button staying highlighted. Without a subscriber
        /// the click does nothing beyond that.
        /// </summary>
        private void cNavigateButton1_Click(object sender, System.EventArgs e)
        {
            try
            {
                btnHelp.Selected = false;
                if (oOpenForm_CloseMe_Event != null)
                {
                    oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.HelpFile);
                }
                
            }
            catch (System.Exception ex)
            {
                // Passing exception to handle
                sAppException.WriteToFile(string.Format("Error : {0} Msg : {1}", this.Name, ex.Message));

            }
        }

        /// <summary>
        /// Register entry, reachable only when the constructor left btnRegister visible. It raises
        /// RegistrationDialog.
        /// </summary>
        private void cNavigateButton3_Click(object sender, System.EventArgs e)
        {
            try
            {
                btnRegister.Selected = false;
                if (oOpenForm_CloseMe_Event != null)
                {
                    oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.RegistrationDialog);
                }
                
            }
            catch (System.Exception ex)
            {
                // Passing exception to handle
                sAppException.WriteToFile(string.Format("Error : {0} Msg : {1}", this.Name, ex.Message));

            }

        }

        /// <summary>
        /// Update entry; raises UpdateDialog in the same way as the other menu buttons.
        /// </summary>
        private void cNavigateButton4_Click(object sender, System.EventArgs e)
        {
            try
            {
                btnUpdate.Selected = false;
                if (oOpenForm_CloseMe_Event != null)
                {
                    oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.UpdateDialog);
                }
                
            }
            catch (System.Exception ex)
            {
                // Passing exception to handle
                sAppException.WriteToFile(string.Format("Error : {0} Msg : {1}", this.Name, ex.Message));

            }
        }

        /// <summary>
        /// About entry; raises AboutDialog.
        /// </summary>
        private void cNavigateButton5_Click(object sender, System.EventArgs e)
        {
            try
            {
                btnAbout.Selected = false;
                if (oOpenForm_CloseMe_Event != null)
                {
                    oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.AboutDialog);
                }
                
            }
            catch (System.Exception ex)
            {
                // Passing exception to handle
                sAppException.WriteToFile(string.Format("Error : {0} Msg : {1}", this.Name, ex.Message));

            }
        }

        /// <summary>
        /// Both handlers are empty but are wired in InitializeComponent; removing them also
        /// requires removing those subscriptions.
        /// </summary>
        private void frmHelp_Load(object sender, EventArgs e)
        {
        }
        private void frmHelp_Activated(object sender, EventArgs e)
        {
        }

        #endregion OTHER FORMS

        #endregion FORM EVENTS

        # endregion END OF: >> EVENTS OF FORM <<

        # region START OF: >> HELPER METHODS <<

        #region SHOW EXTERNAL FORM, PANELS AND CONTAINERS

        /// <summary>
        /// The dialog is owned by this form's Owner, not by the menu, and true is always passed as
        /// Show's third argument. Hide and Close run once Show returns, so the form handed in comes
        /// back closed. DoEvents then lets pending window messages process.
        /// </summary>
        public void ShowExternalForm(Form oFormToShow, bool ShowAsDialog)
        {
            System.Windows.Forms.Form OFRM = oFormToShow;

            oTransDialog.Owner = Owner;
            oTransDialog.Show((IWin32Window)Owner, ref OFRM, true);
            oTransDialog.Hide();
            OFRM.Close();

            Application.DoEvents();
        }
        #endregion SHOW EXTERNAL FORM, PANELS AND CONTAINERS

        #region PRIVATE SHOW AND HIDE FUNCTIONS
        /// <summary>
        /// Unlike ShowExternalForm, this version owns the dialog itself and passes ShowAsDialog
        /// through. Only in the dialog case does it bring the menu back to the front and hide the
        /// dialog afterwards.
        /// </summary>
        private void ShowExternalFormV2(System.Windows.Forms.Form oFormToShow, bool ShowAsDialog)
        {
            System.Windows.Forms.Form OFRM = oFormToShow;
            oTransDialog.Owner = this;
            oTransDialog.Show((IWin32Window)this, ref OFRM, ShowAsDialog);
            if (ShowAsDialog)
            {
                this.Activate();
                oTransDialog.Hide();
            }
        }
        #endregion PRIVATE SHOW AND HIDE FUNCTIONS

        #region OTHER FUNCTIONS
        private void cNavigateButton6_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                // Passing exception to handle
                sAppException.WriteToFile(string.Format("Error : {0} Msg : {1}", this.Name, ex.Message));

            }
        }

        /// <summary>
        /// Company website entry. Unlike the other handlers, it has no try/catch, so exceptions
        /// from subscribers propagate.
        /// </summary>
        private void cNavigateButton4_Click_1(object sender, EventArgs e)
        {
            btnCompanyWebsite.Selected = false;
            if (oOpenForm_CloseMe_Event != null)
            {
                oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.CompanyWebsite);
            }
        }

        /// <summary>
        /// Works only when the current language abbreviation, lower-cased, exactly matches one in
        /// the list. For example, "RU" becomes "ru" and matches, while "ru-ru" does not. Each
        /// matching control gets a new regular font with the same face, sized ReduceFontSize in
        /// pixels. The type checks use exact typeof equality, so T must be cMultiResTabButton,
        /// cNavigateButton or cCheckBox itself; any other T changes nothing.
        /// </summary>
        public static void ResetFontSizeForTabControl<T>(ref Control.ControlCollection oCollection)
        {
            String sLanguageName = ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToLower();
            if ((sLanguageName == "ar") ||
            (sLanguageName == "ar-ae") ||
            (sLanguageName == "hr") ||
            (sLanguageName == "da") ||
            (sLanguageName == "nl") ||
            (sLanguageName == "no") ||
            (sLanguageName == "pl") ||
            (sLanguageName == "ro") ||
            (sLanguageName == "ru") ||
            (sLanguageName == "sr") ||
            (sLanguageName == "sv") ||
            (sLanguageName == "th") ||
            (sLanguageName == "ar-sa"))
            {
                // Only direct children of the collection are visited; controls nested inside child
                // containers keep their fonts.
                foreach (System.Windows.Forms.Control oControl in oCollection)
                {
                    if (oControl is T)
                    {
                        // Check control is cMultiResTabButton
                        if (typeof(T) == typeof(cMultiResTabButton))
                        {
                            System.Windows.Forms.cMultiResTabButton oTempMultiResBtnControl = oControl as cMultiResTabButton;
                            System.Windows.Forms.cMultiResTabButton oTempMultiResBtnControl1 = oControl as cMultiResTabButton;
                            System.Windows.Forms.cMultiResTabButton oTempMultiResBtnControl2 = oControl as cMultiResTabButton;
                            (oControl as System.Windows.Forms.cMultiResTabButton).DisabledFont = (oControl as System.Windows.Forms.cMultiResTabButton).HoverFont = oTempMultiResBtnControl2.DownFont = oTempMultiResBtnControl1.NormalFont = oTempMultiResBtnControl.Font = new System.Drawing.Font(oControl.Font.Name, ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.ReduceFontSize, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
                        }

                        // Uses a separate if rather than else-if, but the typeof tests are
                        // mutually exclusive, so at most one branch runs. Navigate buttons get
                        // both Font and NormalFont replaced.
                        if (typeof(T) == typeof(cNavigateButton))
                        {
                            System.Windows.Forms.cNavigateButton oTempNavBtnControl = oControl as cNavigateButton;
                            (oControl as System.Windows.Forms.cNavigateButton).NormalFont = oTempNavBtnControl.Font = new System.Drawing.Font(oControl.Font.Name, ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.ReduceFontSize, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
                        }
                        else if (typeof(T) == typeof(cCheckBox))
                        {
                            (oControl as System.Windows.Forms.cCheckBox).Font = new System.Drawing.Font(oControl.Font.Name, ScanEngine.cGlobal.oScanSettings.CurrentLangSettings.ReduceFontSize, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
                        }
                    }
                }
            }
        }

        #endregion OTHER FUNCTIONS

        /// <summary>
        /// Report-bug entry; raises SendFeedback.
        /// </summary>
        private void cNavigateButton2_Click(object sender, EventArgs e)
        {
            try
            {
                btnReportBug.Selected = false;
                if (oOpenForm_CloseMe_Event != null)
                {
                    oOpenForm_CloseMe_Event(cEnums.eOpenHelpMenuItem.SendFeedback);
                }
            }
            catch (System.Exception ex)
            {
                // Passing exception to handle
                sAppException.WriteToFile(string.Format("Error : {0} Msg : {1}", this.Name, ex.Message));

            }
        }

        # endregion END OF: >> HELPER METHODS <<

        #region DESIGNER CODE

        /// <summary>
        /// Disposes the designer's component container before the base form cleans up its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The register button's designer position (y 56, between y 30 and 82) and its 25-pixel
        /// height are what the constructor relies on when it collapses the menu. The form is
        /// borderless, stays off the taskbar and uses a manual start position, so the caller must
        /// set its location.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHelp));
            this.picRightBorder = new System.Windows.Forms.PictureBox();
            this.picLeftBorder = new System.Windows.Forms.PictureBox();
            this.picTopBorder = new System.Windows.Forms.PictureBox();
            this.pnlMenu = new CustomPanel();
            this.btnReportBug = new System.Windows.Forms.cNavigateButton();
            this.btnCompanyWebsite = new System.Windows.Forms.cNavigateButton();
            this.picBottomBorder = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.cNavigateButton();
            this.btnAbout = new System.Windows.Forms.cNavigateButton();
            this.btnRegister = new System.Windows.Forms.cNavigateButton();
            this.btnUpdate = new System.Windows.Forms.cNavigateButton();
            ((System.ComponentModel.ISupportInitialize)(this.picRightBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLeftBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTopBorder)).BeginInit();
            this.pnlMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnReportBug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCompanyWebsite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRegister)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdate)).BeginInit();
            this.SuspendLayout();
            // 
            // picRightBorder
            // 
            this.picRightBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.picRightBorder.Location = new System.Drawing.Point(181, 0);
            this.picRightBorder.Name = "picRightBorder";
            this.picRightBorder.Size = new System.Drawing.Size(1, 138);
            this.picRightBorder.TabIndex = 114;
            this.picRightBorder.TabStop = false;
            // 
            // picLeftBorder
            // 
            this.picLeftBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.picLeftBorder.Location = new System.Drawing.Point(0, 0);
            this.picLeftBorder.Name = "picLeftBorder";
            this.picLeftBorder.Size = new System.Drawing.Size(1, 134);
            this.picLeftBorder.TabIndex = 113;
            this.picLeftBorder.TabStop = false;
            // 
            // picTopBorder
            // 
            this.picTopBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.picTopBorder.Location = new System.Drawing.Point(0, 0);
            this.picTopBorder.Name = "picTopBorder";
            this.picTopBorder.Size = new System.Drawing.Size(179, 1);
            this.picTopBorder.TabIndex = 112;
            this.picTopBorder.TabStop = false;
            // 
            // pnlMenu
            // 
            this.pnlMenu.BackColor = System.Drawing.Color.White;
            this.pnlMenu.BackColor2 = System.Drawing.Color.White;
            this.pnlMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlMenu.BorderColor = System.Drawing.Color.Empty;
            this.pnlMenu.BorderWidth = 0;
            this.pnlMenu.Controls.Add(this.btnReportBug);
            this.pnlMenu.Controls.Add(this.btnCompanyWebsite);
            this.pnlMenu.Controls.Add(this.picBottomBorder);
            this.pnlMenu.Controls.Add(this.btnHelp);
            this.pnlMenu.Controls.Add(this.btnAbout);
            this.pnlMenu.Controls.Add(this.btnRegister);
            this.pnlMenu.Controls.Add(this.btnUpdate);
            this.pnlMenu.Curvature = 1;
            this.pnlMenu.Location = new System.Drawing.Point(1, 1);
            this.pnlMenu.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(180, 164);
            this.pnlMenu.TabIndex = 105;
            // 
            // btnReportBug
            // 
            this.btnReportBug.BackColor = System.Drawing.Color.Transparent;
            this.btnReportBug.CaptionLeft = 30;
            this.btnReportBug.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnReportBug.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnReportBug.DisabledImage = null;
            this.btnReportBug.DownForeColor = System.Drawing.Color.Empty;
            this.btnReportBug.DownImage = null;
            this.btnReportBug.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReportBug.ForeColor = System.Drawing.Color.Black;
            this.btnReportBug.GroupName = "HelpMenu";
            this.btnReportBug.HoverForeColor = System.Drawing.Color.Empty;
            this.btnReportBug.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnReportBug.HoverImage")));
            this.btnReportBug.IconImage = global::ASP.Properties.Resources.report_infection;
            this.btnReportBug.IconLeft = 10;
            this.btnReportBug.IconNormalImage = global::ASP.Properties.Resources.report_infection;
            this.btnReportBug.IconSelectedImage = global::ASP.Properties.Resources.report_infection;
            this.btnReportBug.IconTop = 3;
            this.btnReportBug.Location = new System.Drawing.Point(2, 108);
            this.btnReportBug.Name = "btnReportBug";
            this.btnReportBug.NormalFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReportBug.NormalForeColor = System.Drawing.Color.Black;
            this.btnReportBug.NormalImage = null;
            this.btnReportBug.Selected = false;
            this.btnReportBug.SelectedFont = new System.Drawing.Font("Segoe UI", 9F);
            this.btnReportBug.SelectedForeColor = System.Drawing.Color.Black;
            this.btnReportBug.SelectedImage = null;
            this.btnReportBug.Size = new System.Drawing.Size(175, 25);
            this.btnReportBug.TabIndex = 119;
            this.btnReportBug.TabStop = false;
            this.btnReportBug.Text = "Report a Bug";
            this.btnReportBug.UseCaptionLeft = true;
            this.btnReportBug.UseIcon = true;
            this.btnReportBug.Click += new System.EventHandler(this.cNavigateButton2_Click);
            // 
            // btnCompanyWebsite
            // 
            this.btnCompanyWebsite.BackColor = System.Drawing.Color.Transparent;
            this.btnCompanyWebsite.CaptionLeft = 30;
            this.btnCompanyWebsite.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCompanyWebsite.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnCompanyWebsite.DisabledImage = null;
            this.btnCompanyWebsite.DownForeColor = System.Drawing.Color.Empty;
            this.btnCompanyWebsite.DownImage = null;
            this.btnCompanyWebsite.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCompanyWebsite.ForeColor = System.Drawing.Color.Black;
            this.btnCompanyWebsite.GroupName = "HelpMenu";
            this.btnCompanyWebsite.HoverForeColor = System.Drawing.Color.Empty;
            this.btnCompanyWebsite.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnCompanyWebsite.HoverImage")));
            this.btnCompanyWebsite.IconImage = global::ASP.Properties.Resources.ASP1;
            this.btnCompanyWebsite.IconLeft = 8;
            this.btnCompanyWebsite.IconNormalImage = global::ASP.Properties.Resources.ASP1;
            this.btnCompanyWebsite.IconSelectedImage = global::ASP.Properties.Resources.ASP1;
            this.btnCompanyWebsite.IconTop = 3;
            this.btnCompanyWebsite.Location = new System.Drawing.Point(2, 30);
            this.btnCompanyWebsite.Name = "btnCompanyWebsite";
            this.btnCompanyWebsite.NormalFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCompanyWebsite.NormalForeColor = System.Drawing.Color.Black;
            this.btnCompanyWebsite.NormalImage = null;
            this.btnCompanyWebsite.Selected = false;
            this.btnCompanyWebsite.SelectedFont = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCompanyWebsite.SelectedForeColor = System.Drawing.Color.Black;
            this.btnCompanyWebsite.SelectedImage = ((System.Drawing.Image)(resources.GetObject("btnCompanyWebsite.SelectedImage")));
            this.btnCompanyWebsite.Size = new System.Drawing.Size(175, 25);
            this.btnCompanyWebsite.TabIndex = 118;
            this.btnCompanyWebsite.TabStop = false;
            this.btnCompanyWebsite.Text = "Visit Website";
            this.btnCompanyWebsite.UseCaptionLeft = true;
            this.btnCompanyWebsite.UseIcon = true;
            this.btnCompanyWebsite.Click += new System.EventHandler(this.cNavigateButton4_Click_1);
            // 
            // picBottomBorder
            // 
            this.picBottomBorder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.picBottomBorder.Location = new System.Drawing.Point(1, 161);
            this.picBottomBorder.Name = "picBottomBorder";
            this.picBottomBorder.Size = new System.Drawing.Size(177, 1);
            this.picBottomBorder.TabIndex = 115;
            this.picBottomBorder.TabStop = false;
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.Color.Transparent;
            this.btnHelp.CaptionLeft = 30;
            this.btnHelp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnHelp.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnHelp.DisabledImage = null;
            this.btnHelp.DownForeColor = System.Drawing.Color.Empty;
            this.btnHelp.DownImage = null;
            this.btnHelp.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.ForeColor = System.Drawing.Color.Black;
            this.btnHelp.GroupName = "HelpMenu";
            this.btnHelp.HoverForeColor = System.Drawing.Color.Empty;
            this.btnHelp.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnHelp.HoverImage")));
            this.btnHelp.IconImage = global::ASP.Properties.Resources.Help_icon;
            this.btnHelp.IconLeft = 8;
            this.btnHelp.IconNormalImage = global::ASP.Properties.Resources.Help_icon;
            this.btnHelp.IconSelectedImage = global::ASP.Properties.Resources.Help_icon;
            this.btnHelp.IconTop = 3;
            this.btnHelp.Location = new System.Drawing.Point(2, 4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.NormalFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.NormalForeColor = System.Drawing.Color.Black;
            this.btnHelp.NormalImage = null;
            this.btnHelp.Selected = false;
            this.btnHelp.SelectedFont = new System.Drawing.Font("Segoe UI", 9F);
            this.btnHelp.SelectedForeColor = System.Drawing.Color.Black;
            this.btnHelp.SelectedImage = null;
            this.btnHelp.Size = new System.Drawing.Size(175, 25);
            this.btnHelp.TabIndex = 105;
            this.btnHelp.TabStop = false;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseCaptionLeft = true;
            this.btnHelp.UseIcon = true;
            this.btnHelp.Click += new System.EventHandler(this.cNavigateButton1_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.BackColor = System.Drawing.Color.Transparent;
            this.btnAbout.CaptionLeft = 30;
            this.btnAbout.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAbout.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnAbout.DisabledImage = null;
            this.btnAbout.DownForeColor = System.Drawing.Color.Empty;
            this.btnAbout.DownImage = null;
            this.btnAbout.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAbout.ForeColor = System.Drawing.Color.Black;
            this.btnAbout.GroupName = "HelpMenu";
            this.btnAbout.HoverForeColor = System.Drawing.Color.Empty;
            this.btnAbout.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnAbout.HoverImage")));
            this.btnAbout.IconImage = global::ASP.Properties.Resources.about_icon;
            this.btnAbout.IconLeft = 8;
            this.btnAbout.IconNormalImage = global::ASP.Properties.Resources.about_icon;
            this.btnAbout.IconSelectedImage = global::ASP.Properties.Resources.about_icon;
            this.btnAbout.IconTop = 3;
            this.btnAbout.Location = new System.Drawing.Point(3, 134);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.NormalFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAbout.NormalForeColor = System.Drawing.Color.Black;
            this.btnAbout.NormalImage = null;
            this.btnAbout.Selected = false;
            this.btnAbout.SelectedFont = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAbout.SelectedForeColor = System.Drawing.Color.Black;
            this.btnAbout.SelectedImage = null;
            this.btnAbout.Size = new System.Drawing.Size(175, 25);
            this.btnAbout.TabIndex = 107;
            this.btnAbout.TabStop = false;
            this.btnAbout.Text = "About";
            this.btnAbout.UseCaptionLeft = true;
            this.btnAbout.UseIcon = true;
            this.btnAbout.Click += new System.EventHandler(this.cNavigateButton5_Click);
            // 
            // btnRegister
            // 
            this.btnRegister.BackColor = System.Drawing.Color.Transparent;
            this.btnRegister.CaptionLeft = 30;
            this.btnRegister.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRegister.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnRegister.DisabledImage = null;
            this.btnRegister.DownForeColor = System.Drawing.Color.Empty;
            this.btnRegister.DownImage = null;
            this.btnRegister.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRegister.ForeColor = System.Drawing.Color.Black;
            this.btnRegister.GroupName = "HelpMenu";
            this.btnRegister.HoverForeColor = System.Drawing.Color.Empty;
            this.btnRegister.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnRegister.HoverImage")));
            this.btnRegister.IconImage = global::ASP.Properties.Resources.unlock_icon;
            this.btnRegister.IconLeft = 8;
            this.btnRegister.IconNormalImage = global::ASP.Properties.Resources.unlock_icon;
            this.btnRegister.IconSelectedImage = global::ASP.Properties.Resources.unlock_icon;
            this.btnRegister.IconTop = 3;
            this.btnRegister.Location = new System.Drawing.Point(2, 56);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.NormalFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRegister.NormalForeColor = System.Drawing.Color.Black;
            this.btnRegister.NormalImage = null;
            this.btnRegister.Selected = false;
            this.btnRegister.SelectedFont = new System.Drawing.Font("Segoe UI", 9F);
            this.btnRegister.SelectedForeColor = System.Drawing.Color.Black;
            this.btnRegister.SelectedImage = ((System.Drawing.Image)(resources.GetObject("btnRegister.SelectedImage")));
            this.btnRegister.Size = new System.Drawing.Size(175, 25);
            this.btnRegister.TabIndex = 106;
            this.btnRegister.TabStop = false;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseCaptionLeft = true;
            this.btnRegister.UseIcon = true;
            this.btnRegister.Click += new System.EventHandler(this.cNavigateButton3_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.BackColor = System.Drawing.Color.Transparent;
            this.btnUpdate.CaptionLeft = 30;
            this.btnUpdate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnUpdate.DisabledForeColor = System.Drawing.Color.Empty;
            this.btnUpdate.DisabledImage = null;
            this.btnUpdate.DownForeColor = System.Drawing.Color.Empty;
            this.btnUpdate.DownImage = null;
            this.btnUpdate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.ForeColor = System.Drawing.Color.Black;
            this.btnUpdate.GroupName = "HelpMenu";
            this.btnUpdate.HoverForeColor = System.Drawing.Color.Empty;
            this.btnUpdate.HoverImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.HoverImage")));
            this.btnUpdate.IconImage = global::ASP.Properties.Resources.Update_icon;
            this.btnUpdate.IconLeft = 8;
            this.btnUpdate.IconNormalImage = global::ASP.Properties.Resources.Update_icon;
            this.btnUpdate.IconSelectedImage = global::ASP.Properties.Resources.Update_icon;
            this.btnUpdate.IconTop = 3;
            this.btnUpdate.Location = new System.Drawing.Point(2, 82);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.NormalFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdate.NormalForeColor = System.Drawing.Color.Black;
            this.btnUpdate.NormalImage = null;
            this.btnUpdate.Selected = false;
            this.btnUpdate.SelectedFont = new System.Drawing.Font("Segoe UI", 9F);
            this.btnUpdate.SelectedForeColor = System.Drawing.Color.Black;
            this.btnUpdate.SelectedImage = ((System.Drawing.Image)(resources.GetObject("btnUpdate.SelectedImage")));
            this.btnUpdate.Size = new System.Drawing.Size(175, 25);
            this.btnUpdate.TabIndex = 108;
            this.btnUpdate.TabStop = false;
            this.btnUpdate.Text = "Check for Updates";
            this.btnUpdate.UseCaptionLeft = true;
            this.btnUpdate.UseIcon = true;
            this.btnUpdate.Click += new System.EventHandler(this.cNavigateButton4_Click);
            // 
            // frmHelp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(182, 165);
            this.Controls.Add(this.picRightBorder);
            this.Controls.Add(this.picLeftBorder);
            this.Controls.Add(this.picTopBorder);
            this.Controls.Add(this.pnlMenu);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmHelp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Help";
            this.Deactivate += new System.EventHandler(this.frmHelp_Deactivate);
            this.Load += new System.EventHandler(this.frmHelp_Load);
            this.Activated += new System.EventHandler(this.frmHelp_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.picRightBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLeftBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTopBorder)).EndInit();
            this.pnlMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnReportBug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCompanyWebsite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBottomBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAbout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRegister)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUpdate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion DESIGNER CODE
    }
}
