/*
 * A borderless side panel that shows call-center contact text and slides out beside an owner form.
 * The owner constructor fills the labels from the resource manager and resizes their fonts. OnLoad
 * places the panel against the owner's right edge and animates it in. It then subscribes to the
 * owner's move, resize and close events, so the panel stays docked and closes together with the
 * owner.
 */
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ASP
{
	/// <summary>
	/// Summary description for frmLiveSupport.
	/// </summary>
	public class frmLiveSupport : Form
	{
		public string phoneNumber;
		/// <summary>
		/// Form this panel docks against. It stays null with the parameterless constructor, so
		/// setLocation fails there, logs the error and leaves the default position.
		/// </summary>
		protected Form _oOwner;
        /// <summary>
        /// Static flag shared by every instance; only the arrow button's click handler in this
        /// class writes it, setting it to false.
        /// </summary>
        public static bool IsOpen;

		//utilities
		private CUtils oUtilities = new CUtils();
		private System.ComponentModel.IContainer components;
        private Label CallCenter;
        private Label PhoneNo;
        private Label callAgent;
        private Label Hours;
        private Label pin;
        private Label label1;
        private Label label2;
        private Label label3;
        private cMultiResButton cMultiResButton1;

		public frmLiveSupport()
		{
			// InitializeComponent must run before the labels are touched, because loadStrings and
			// setFonts dereference controls that it creates.
			InitializeComponent();
			phoneNumber = "";
			}

		public frmLiveSupport(Form poOwner, float pfStep, string strPhoneNo)
		{
			InitializeComponent();
			phoneNumber = "";
			try
			{
				phoneNumber = strPhoneNo;
				// Strings are loaded before fonts are reset, so the font sizing works on the final
				// localized text.
				loadStrings();
				setFonts();
				_oOwner = poOwner;
				poOwner.Focus();
				poOwner.Activate();
			}
			catch(Exception exc)
			{
                oUtilities.WriteToFile(String.Format(@"{0}" + "Form load failed. Message: {1}", this, exc.Message));
			}		

		}

		public void setFonts()
		{
			try
			{
                // label3 is left out, so it keeps its designer font.
                frmMain.ResetFontSizeForTabControl(ref CallCenter);
                frmMain.ResetFontSizeForTabControl(ref PhoneNo);
                frmMain.ResetFontSizeForTabControl(ref callAgent);
                frmMain.ResetFontSizeForTabControl(ref Hours);
                frmMain.ResetFontSizeForTabControl(ref this.pin);
                frmMain.ResetFontSizeForTabControl(ref this.label1);
                frmMain.ResetFontSizeForTabControl(ref this.label2);
			}
			catch(Exception exc)
			{
                oUtilities.WriteToFile(String.Format(@"{0}" + "Form load failed. Message: {1}", this, exc.Message));
			}		

		}
		//load the strings of various languages
		//read the strings from string file and feed into control's property
		public void loadStrings()
		{
			try
			{
				// Everything runs in one try block, so the first failing lookup skips all later
				// assignments and leaves those labels with their designer text.
				label3.Text = cResourceManager.LoadString("IDS_NEEDHELP");
				CallCenter.Text = cResourceManager.LoadString("IDS_GHOSTVIEWCARETWO");
                PhoneNo.Text = cResourceManager.LoadString("IDS_GHOSTVIEWTOLLFREE");
                callAgent.Text = cResourceManager.LoadString("IDS_MESSAGEAPICONSULTTEXT");
				Hours.Text = Convert.ToString(cGlobal.chpNbmCreC("BKuBUk?Z]Ze", "_<:$5_+.&9>&_4;*"));
                pin.Text = cResourceManager.LoadString("IDS_PIN");
                label1.Text = cResourceManager.LoadString("IDS_ID");
                // label2 is filled here and later overwritten with the phone number by
                // updatePhoneNumber.
                label2.Text = cResourceManager.LoadString("ea07be3");

			}
			catch(Exception exc)
			{
                oUtilities.WriteToFile(String.Format(@"{0}" + "Form load failed. Message: {1}", this, exc.Message));
			}		

		}

        public void updatePhoneNumber(string sPhoneNo)
        {
            try
            {
                // The field and both labels are updated inside the lambda passed to UIThread, so
                // they change together. PhoneNo and label2 end up showing the same string.
                this.UIThread(() =>
                {
                    phoneNumber = sPhoneNo;
                    this.PhoneNo.Text = sPhoneNo;
                    this.label2.Text = sPhoneNo;
                });
            }
            catch (Exception ex)
            {
                oUtilities.WriteToFile(String.Format(@"{0}" + "Form load failed. Message: {1}", this, ex.Message));
            }

        }
		private void setLocation()
		{
			try
			{
				// The owner is found again through Application.OpenForms by its Name. If no open
				// form has that name, the indexer yields null and the resulting exception is only
				// logged.
				String locationForm = _oOwner.Name;
				// Get the current Width and Height
				int intWidth = Application.OpenForms[locationForm].Width;
				int intHeight = Application.OpenForms[locationForm].Height;

				// Take the Location of the owner
				int formLocationX = Application.OpenForms[locationForm].Location.X;
				// Centers vertically on the owner, with integer division. For example, an owner at
				// Y 50 and height 600 with this form's height of 551 gives 50 + 49/2 = 74.
				int formLocationY = Application.OpenForms[locationForm].Location.Y + Convert.ToInt32((intHeight - this.Height) / 2);

				// Set the new Location of the Form
				this.Location = new Point(formLocationX + intWidth, formLocationY);
			}
			catch(Exception exc)
			{
                oUtilities.WriteToFile(String.Format(@"{0}" + "Form load failed. Message: {1}", this, exc.Message));
			}		
		}

		private void DeskAlert_5(object sender, System.EventArgs e)
		{
			setLocation();
		}

		private void DeskAlert_6(object sender, System.EventArgs e)
		{
			setLocation();
		}

		private void DeskAlert_9(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch(Exception exc)
			{
                oUtilities.WriteToFile(String.Format(@"{0}" + "Form load failed. Message: {1}", this, exc.Message));
			}		
		}

        protected override void OnLoad(EventArgs e)
		{
			try
			{
				setLocation();
                // 512 is the AnimateWindow duration in milliseconds, and the flags slide the
                // window in left to right while activating it. It runs after setLocation so the
                // slide starts from the docked position.
                cWin32APIs.AnimateWindow(this.Handle, 512, cEnums.AnimateWindowFlags.AW_HOR_POSITIVE | cEnums.AnimateWindowFlags.AW_ACTIVATE | cEnums.AnimateWindowFlags.AW_SLIDE);
				if(_oOwner != null)
				{
					// Moving or resizing the owner re-runs setLocation to keep the panel docked,
					// and closing the owner closes this form.
					_oOwner.LocationChanged += new System.EventHandler(DeskAlert_5);
					_oOwner.Resize += new System.EventHandler(DeskAlert_6);
					_oOwner.Closed += new System.EventHandler(DeskAlert_9);
				}
			}
			catch(Exception exc)
			{
                oUtilities.WriteToFile(String.Format(@"{0}" + "Form load failed. Message: {1}", this, exc.Message));
			}		
		}		

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLiveSupport));
			this.CallCenter = new System.Windows.Forms.Label();
			this.PhoneNo = new System.Windows.Forms.Label();
			this.callAgent = new System.Windows.Forms.Label();
			this.Hours = new System.Windows.Forms.Label();
            this.pin = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cMultiResButton1 = new System.Windows.Forms.cMultiResButton();
            ((System.ComponentModel.ISupportInitialize)(this.cMultiResButton1)).BeginInit();
            this.SuspendLayout();
            // 
            // CallCenter
            // 
            this.CallCenter.BackColor = System.Drawing.Color.White;
            this.CallCenter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CallCenter.Location = new System.Drawing.Point(2, 241);
            this.CallCenter.Name = "CallCenter";
            this.CallCenter.Size = new System.Drawing.Size(206, 23);
            this.CallCenter.TabIndex = 0;
            this.CallCenter.Text = "Call Center";
            this.CallCenter.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // PhoneNo
            // 
            this.PhoneNo.BackColor = System.Drawing.Color.White;
            this.PhoneNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PhoneNo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(82)))), ((int)(((byte)(6)))));
            this.PhoneNo.Location = new System.Drawing.Point(2, 271);
            this.PhoneNo.Name = "PhoneNo";
            this.PhoneNo.Size = new System.Drawing.Size(220, 30);
            this.PhoneNo.TabIndex = 1;
            this.PhoneNo.Text = "1800";
            this.PhoneNo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // callAgent
            // 
            this.callAgent.BackColor = System.Drawing.Color.White;
            this.callAgent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.callAgent.Location = new System.Drawing.Point(2, 315);
            this.callAgent.Name = "callAgent";
            this.callAgent.Size = new System.Drawing.Size(220, 53);
            this.callAgent.TabIndex = 2;
            this.callAgent.Text = "Call an agent for a diagnostic exam to evaluate if your computer protection has f" +
                "ailed to stop malware penetration";
            this.callAgent.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Hours
            // 
            this.Hours.BackColor = System.Drawing.Color.White;
            this.Hours.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Hours.Location = new System.Drawing.Point(2, 371);
            this.Hours.Name = "Hours";
            this.Hours.Size = new System.Drawing.Size(220, 23);
            this.Hours.TabIndex = 3;
            this.Hours.Text = "9:00AM - 5:00PM, Monday - Friday";
            this.Hours.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pin
            // 
            this.pin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.pin.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(82)))), ((int)(((byte)(6)))));
            this.pin.Location = new System.Drawing.Point(2, 447);
            this.pin.Name = "pin";
            this.pin.Size = new System.Drawing.Size(220, 36);
            this.pin.TabIndex = 4;
            this.pin.Text = "0000 4000";
            this.pin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(116)))));
            this.label1.Location = new System.Drawing.Point(2, 488);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 23);
            this.label1.TabIndex = 5;
            this.label1.Text = "PIN";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(2, 521);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(220, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "supportid";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(35, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(187, 31);
            this.label3.TabIndex = 7;
            this.label3.Text = "Need Help ?";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cMultiResButton1
            // 
            this.cMultiResButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cMultiResButton1.DecreaseFontSizeAccordingToContent = true;
            this.cMultiResButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cMultiResButton1.DisabledFont = null;
            this.cMultiResButton1.DisabledForeColor = System.Drawing.Color.Empty;
            this.cMultiResButton1.DisabledIcon = null;
            this.cMultiResButton1.DownFont = null;
            this.cMultiResButton1.DownForeColor = System.Drawing.Color.Empty;
            this.cMultiResButton1.DownIcon = null;
            this.cMultiResButton1.DownShiftToBottom = 0;
            this.cMultiResButton1.DownShiftToRight = 0;
            this.cMultiResButton1.HoverFont = null;
            this.cMultiResButton1.HoverForeColor = System.Drawing.Color.Empty;
            this.cMultiResButton1.HoverIcon = null;
            this.cMultiResButton1.IconLeft = 0F;
            this.cMultiResButton1.IconTop = 0F;
            this.cMultiResButton1.ImageContainsDisableImage = false;
            this.cMultiResButton1.LeftImage = null;
            this.cMultiResButton1.Location = new System.Drawing.Point(6, 16);
            this.cMultiResButton1.MiddleImage = null;
            this.cMultiResButton1.MinimumFontSize = 7F;
            this.cMultiResButton1.Name = "cMultiResButton1";
            this.cMultiResButton1.NormalFont = null;
            this.cMultiResButton1.NormalForeColor = System.Drawing.Color.Empty;
            this.cMultiResButton1.NormalIcon = global::ASP.Properties.Resources.arrow_right_btn;
            this.cMultiResButton1.RightImage = null;
            this.cMultiResButton1.Size = new System.Drawing.Size(18, 15);
            this.cMultiResButton1.TabIndex = 8;
            this.cMultiResButton1.TabStop = false;
            this.cMultiResButton1.TextLeft = 0F;
            this.cMultiResButton1.TextTop = 0F;
            this.cMultiResButton1.ThreePartImage = false;
            this.cMultiResButton1.UseIconLeft = false;
            this.cMultiResButton1.UseIconTop = false;
            this.cMultiResButton1.UseTextLeft = false;
            this.cMultiResButton1.UseTextTop = false;
            this.cMultiResButton1.Click += new System.EventHandler(this.cMultiResButton1_Click);
            // 
            // frmLiveSupport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::ASP.Properties.Resources.call_nag_right;
            this.ClientSize = new System.Drawing.Size(228, 551);
            this.Controls.Add(this.cMultiResButton1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pin);
            this.Controls.Add(this.Hours);
            this.Controls.Add(this.callAgent);
            this.Controls.Add(this.PhoneNo);
            this.Controls.Add(this.CallCenter);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmLiveSupport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Play";
            ((System.ComponentModel.ISupportInitialize)(this.cMultiResButton1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
       private void cMultiResButton1_Click(object sender, EventArgs e)
        {
            // Clears the shared flag before closing, so code that reads IsOpen sees the panel as
            // gone.
            IsOpen = false;
            Close();
        }
    }
}
