/*
 * Builds a borderless form around a checkbox tree, with home-page and search-engine controls below
 * it, and binds each control event to handlers in the rest of the partial class. The window frame
 * is made of anchored picture boxes, and the title pieces and help labels all send MouseDown to
 * the same handler as the form. Apply starts disabled, Clean Infections starts hidden and Minimize
 * is invisible.
 */
using System;
using System.IO.Compression;
using System.Windows.Forms;
using NordeZo.Features;
using System.ComponentModel;
using NordeZo.User_Control;
using System.Drawing;

namespace NordeZo
{
    public partial class frmAddonsNewUI : Form
    {
        /// <summary>
        /// Owns the image list and tool tip, so disposing it releases both.
        /// </summary>
        private IContainer components;

        private ImageList imageList;

        private PictureBox picHomePage;

        private TextBox txtHomePage;

        private ToolTip toolTip;

        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Sits in row 0, column 2 of the table and holds the home-page icon and borderless text
        /// box.
        /// </summary>
        private Panel pContainer;
        private PictureBox picGrid;
        private LinkLabel lnkRefresh;
        private PictureBox pictureBox4;
        private PictureBox pictureBox3;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private PictureBox picButtonBackground;
        private cMultiResButton btnApply;
        private PictureBox picLogo;
        private PictureBox picTopMiddleDown;
        private cMultiResButton btnMaximize;
        private cMultiResButton btnMinimize;
        private cMultiResButton btnClose;
        private PictureBox picTopRight;
        private PictureBox picTopLeft;
        private PictureBox picBottomRight;
        private PictureBox picBottomLeft;
        private PictureBox picRightMiddle;
        private PictureBox picLeftMiddle;
        private PictureBox picTopMiddle;
        private Label lblLiveHelp;
        private Label lblPhoneNo;
        private PictureBox picBottomMiddle;
        private cTreeView tvList;
        private Label lblDesc;
        private Label lblBrowsersAddonsText;
        private Label lblSetHomePage;
        private Label lblSearchEngine;
        private ComboBox cmbSearchEngines;
        private LinkLabel lblUseDefault;
        private Label lblDescSetting;
        private CheckBox chkEnableDisableAll;
        private cMultiResButton btnCleanInfections;
        private TableLayoutPanel tableLayoutPanel1;
        private CheckBox chkSetSearchengine;
        private CheckBox chkSetHomePage;

        /// <summary>
        /// Layout is suspended and init begun on each control before its properties are set, then
        /// ended and resumed afterwards, so layout runs once with every size in place.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pContainer = new Panel();
            this.picHomePage = new PictureBox();
            this.txtHomePage = new TextBox();
            this.lblSetHomePage = new Label();
            this.lblSearchEngine = new Label();
            this.cmbSearchEngines = new ComboBox();
            this.imageList = new ImageList(this.components);
            this.lblUseDefault = new LinkLabel();
            this.lblDesc = new Label();
            this.picGrid = new PictureBox();
            this.lblBrowsersAddonsText = new Label();
            this.lnkRefresh = new LinkLabel();
            this.pictureBox4 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.picButtonBackground = new PictureBox();
            this.btnApply = new cMultiResButton();
            this.btnCleanInfections = new cMultiResButton();
            this.chkEnableDisableAll = new CheckBox();
            this.lblDescSetting = new Label();
            this.picLogo = new PictureBox();
            this.picTopMiddleDown = new PictureBox();
            this.picTopRight = new PictureBox();
            this.picTopLeft = new PictureBox();
            this.picBottomRight = new PictureBox();
            this.picBottomLeft = new PictureBox();
            this.picRightMiddle = new PictureBox();
            this.picLeftMiddle = new PictureBox();
            this.picTopMiddle = new PictureBox();
            this.lblLiveHelp = new Label();
            this.lblPhoneNo = new Label();
            this.picBottomMiddle = new PictureBox();
            this.toolTip = new ToolTip(this.components);
            this.backgroundWorker = new BackgroundWorker();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.chkSetSearchengine = new CheckBox();
            this.chkSetHomePage = new CheckBox();
            this.btnMaximize = new cMultiResButton();
            this.btnMinimize = new cMultiResButton();
            this.btnClose = new cMultiResButton();
            this.tvList = new cTreeView();
            this.pContainer.SuspendLayout();
            ((ISupportInitialize)this.picHomePage).BeginInit();
            ((ISupportInitialize)this.picGrid).BeginInit();
            this.picGrid.SuspendLayout();
            ((ISupportInitialize)this.pictureBox4).BeginInit();
            ((ISupportInitialize)this.pictureBox3).BeginInit();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            ((ISupportInitialize)this.picButtonBackground).BeginInit();
            this.picButtonBackground.SuspendLayout();
            ((ISupportInitialize)this.btnApply).BeginInit();
            ((ISupportInitialize)this.btnCleanInfections).BeginInit();
            ((ISupportInitialize)this.picLogo).BeginInit();
            ((ISupportInitialize)this.picTopMiddleDown).BeginInit();
            ((ISupportInitialize)this.picTopRight).BeginInit();
            ((ISupportInitialize)this.picTopLeft).BeginInit();
            ((ISupportInitialize)this.picBottomRight).BeginInit();
            ((ISupportInitialize)this.picBottomLeft).BeginInit();
            ((ISupportInitialize)this.picRightMiddle).BeginInit();
            ((ISupportInitialize)this.picLeftMiddle).BeginInit();
            ((ISupportInitialize)this.picTopMiddle).BeginInit();
            this.picTopMiddle.SuspendLayout();
            ((ISupportInitialize)this.picBottomMiddle).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.btnMaximize).BeginInit();
            ((ISupportInitialize)this.btnMinimize).BeginInit();
            ((ISupportInitialize)this.btnClose).BeginInit();
            this.SuspendLayout();
            // 
            // pContainer
            // 
            this.pContainer.Controls.Add(this.picHomePage);
            this.pContainer.Controls.Add(this.txtHomePage);
            this.pContainer.Location = new Point(94, 0);
            this.pContainer.Margin = new Padding(0);
            this.pContainer.Name = "pContainer";
            this.pContainer.Size = new Size(330, 23);
            this.pContainer.TabIndex = 27;
            this.pContainer.Paint += new PaintEventHandler(this.pContainer_Paint);
            // 
            // picHomePage
            // 
            this.picHomePage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.picHomePage.BackColor = Color.Transparent;
            this.picHomePage.BackgroundImageLayout = ImageLayout.Stretch;
            this.picHomePage.Location = new Point(9, 4);
            this.picHomePage.Name = "picHomePage";
            this.picHomePage.Size = new Size(15, 15);
            this.picHomePage.TabIndex = 31;
            this.picHomePage.TabStop = false;
            // 
            // txtHomePage
            // 
            this.txtHomePage.BorderStyle = BorderStyle.None;
            this.txtHomePage.Location = new Point(36, 4);
            this.txtHomePage.Name = "txtHomePage";
            this.txtHomePage.Size = new Size(288, 16);
            this.txtHomePage.TabIndex = 30;
            this.txtHomePage.TextChanged += new EventHandler(this.txtHomePage_TextChanged);
            // 
            // lblSetHomePage
            // 
            this.lblSetHomePage.AutoSize = true;
            this.lblSetHomePage.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSetHomePage.Location = new Point(20, 7);
            this.lblSetHomePage.Margin = new Padding(0, 7, 0, 0);
            this.lblSetHomePage.Name = "lblSetHomePage";
            this.lblSetHomePage.Size = new Size(37, 15);
            this.lblSetHomePage.TabIndex = 28;
            this.lblSetHomePage.Text = "aaaaa";
            // 
            // lblSearchEngine
            // 
            this.lblSearchEngine.AutoSize = true;
            this.lblSearchEngine.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblSearchEngine.Location = new Point(20, 35);
            this.lblSearchEngine.Margin = new Padding(0, 6, 0, 0);
            this.lblSearchEngine.Name = "lblSearchEngine";
            this.lblSearchEngine.Size = new Size(74, 15);
            this.lblSearchEngine.TabIndex = 29;
            this.lblSearchEngine.Text = "aassaasasasa";
            // 
            // cmbSearchEngines
            // 
            this.cmbSearchEngines.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbSearchEngines.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSearchEngines.FormattingEnabled = true;
            this.cmbSearchEngines.ItemHeight = 18;
            this.cmbSearchEngines.Location = new Point(94, 29);
            this.cmbSearchEngines.Margin = new Padding(0);
            this.cmbSearchEngines.Name = "cmbSearchEngines";
            this.cmbSearchEngines.Size = new Size(330, 24);
            this.cmbSearchEngines.TabIndex = 30;
            this.cmbSearchEngines.DrawItem += new DrawItemEventHandler(this.cmbSearchEngines_DrawItem);
            this.cmbSearchEngines.SelectedIndexChanged += new EventHandler(this.cmbSearchEngines_SelectedIndexChanged);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new Size(16, 16);
            this.imageList.TransparentColor = Color.Transparent;
            // 
            // lblUseDefault
            // 
            this.lblUseDefault.AutoSize = true;
            this.lblUseDefault.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.lblUseDefault.Location = new Point(428, 8);
            this.lblUseDefault.Margin = new Padding(4, 8, 0, 0);
            this.lblUseDefault.Name = "lblUseDefault";
            this.lblUseDefault.Size = new Size(49, 15);
            this.lblUseDefault.TabIndex = 32;
            this.lblUseDefault.TabStop = true;
            this.lblUseDefault.Text = "bbbbbb";
            this.lblUseDefault.MouseLeave += new EventHandler(this.lblUseDefault_MouseLeave);
            this.lblUseDefault.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblUseDefault_LinkClicked);
            this.lblUseDefault.MouseEnter += new EventHandler(this.lblUseDefault_MouseEnter);
            // 
            // lblDesc
            // 
            this.lblDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDesc.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblDesc.Location = new Point(24, 66);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new Size(715, 46);
            this.lblDesc.TabIndex = 33;
            this.lblDesc.TextAlign = ContentAlignment.BottomLeft;
            // 
            // picGrid
            // 
            this.picGrid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.picGrid.BackColor = Color.Transparent;
            this.picGrid.BackgroundImageLayout = ImageLayout.Stretch;
            this.picGrid.Controls.Add(this.lblBrowsersAddonsText);
            this.picGrid.Controls.Add(this.lnkRefresh);
            this.picGrid.Location = new Point(24, 129);
            this.picGrid.Name = "picGrid";
            this.picGrid.Size = new Size(722, 21);
            this.picGrid.TabIndex = 31;
            this.picGrid.TabStop = false;
            // 
            // lblBrowsersAddonsText
            // 
            this.lblBrowsersAddonsText.AutoSize = true;
            this.lblBrowsersAddonsText.BackColor = Color.Transparent;
            this.lblBrowsersAddonsText.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblBrowsersAddonsText.ForeColor = Color.Black;
            this.lblBrowsersAddonsText.Location = new Point(11, 3);
            this.lblBrowsersAddonsText.Name = "lblBrowsersAddonsText";
            this.lblBrowsersAddonsText.Size = new Size(0, 15);
            this.lblBrowsersAddonsText.TabIndex = 32;
            // 
            // lnkRefresh
            // 
            this.lnkRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lnkRefresh.AutoSize = true;
            this.lnkRefresh.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.lnkRefresh.Location = new Point(666, 2);
            this.lnkRefresh.Name = "lnkRefresh";
            this.lnkRefresh.Size = new Size(0, 15);
            this.lnkRefresh.TabIndex = 34;
            this.lnkRefresh.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkRefresh_LinkClicked);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.pictureBox4.BackColor = Color.FromArgb(173, 173, 173);
            this.pictureBox4.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox4.Location = new Point(746, 128);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(1, 302);
            this.pictureBox4.TabIndex = 26;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.pictureBox3.BackColor = Color.FromArgb(173, 173, 173);
            this.pictureBox3.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox3.Location = new Point(23, 128);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(1, 302);
            this.pictureBox3.TabIndex = 25;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBox2.BackColor = Color.FromArgb(173, 173, 173);
            this.pictureBox2.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox2.Location = new Point(24, 429);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(722, 1);
            this.pictureBox2.TabIndex = 24;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBox1.BackColor = Color.FromArgb(173, 173, 173);
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.Location = new Point(23, 128);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(723, 1);
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            // 
            // picButtonBackground
            // 
            this.picButtonBackground.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.picButtonBackground.BackColor = Color.Transparent;
            this.picButtonBackground.BackgroundImageLayout = ImageLayout.Stretch;
            this.picButtonBackground.Controls.Add(this.btnApply);
            this.picButtonBackground.Controls.Add(this.btnCleanInfections);
            this.picButtonBackground.Controls.Add(this.chkEnableDisableAll);
            this.picButtonBackground.Controls.Add(this.lblDescSetting);
            this.picButtonBackground.Location = new Point(6, 508);
            this.picButtonBackground.Name = "picButtonBackground";
            this.picButtonBackground.Size = new Size(758, 56);
            this.picButtonBackground.TabIndex = 22;
            this.picButtonBackground.TabStop = false;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnApply.DecreaseFontSizeAccordingToContent = true;
            this.btnApply.DialogResult = DialogResult.None;
            this.btnApply.DisabledFont = null;
            this.btnApply.DisabledForeColor = Color.Black;
            this.btnApply.DisabledIcon = null;
            this.btnApply.DownFont = null;
            this.btnApply.DownForeColor = Color.White;
            this.btnApply.DownIcon = null;
            this.btnApply.Enabled = false;
            this.btnApply.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.btnApply.ForeColor = Color.White;
            this.btnApply.HoverFont = null;
            this.btnApply.HoverForeColor = Color.White;
            this.btnApply.HoverIcon = null;
            this.btnApply.IconLeft = 0f;
            this.btnApply.IconTop = 0f;
            this.btnApply.ImageContainsDisableImage = true;
            this.btnApply.LeftImage = null;
            this.btnApply.Location = new Point(641, 14);
            this.btnApply.MiddleImage = null;
            this.btnApply.MinimumFontSize = 7f;
            this.btnApply.Name = "btnApply";
            this.btnApply.NormalFont = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.btnApply.NormalForeColor = Color.White;
            this.btnApply.NormalIcon = null;
            this.btnApply.RightImage = null;
            this.btnApply.Size = new Size(100, 28);
            this.btnApply.TabIndex = 23;
            this.btnApply.TabStop = false;
            this.btnApply.TextLeft = 0f;
            this.btnApply.TextTop = 0f;
            this.btnApply.ThreePartImage = true;
            this.btnApply.UseIconLeft = false;
            this.btnApply.UseIconTop = false;
            this.btnApply.UseTextLeft = false;
            this.btnApply.UseTextTop = false;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // btnCleanInfections
            // 
            this.btnCleanInfections.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCleanInfections.DecreaseFontSizeAccordingToContent = true;
            this.btnCleanInfections.DialogResult = DialogResult.None;
            this.btnCleanInfections.DisabledFont = null;
            this.btnCleanInfections.DisabledForeColor = Color.Black;
            this.btnCleanInfections.DisabledIcon = null;
            this.btnCleanInfections.DownFont = null;
            this.btnCleanInfections.DownForeColor = Color.White;
            this.btnCleanInfections.DownIcon = null;
            this.btnCleanInfections.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.btnCleanInfections.ForeColor = Color.White;
            this.btnCleanInfections.HoverFont = null;
            this.btnCleanInfections.HoverForeColor = Color.White;
            this.btnCleanInfections.HoverIcon = null;
            this.btnCleanInfections.IconLeft = 0f;
            this.btnCleanInfections.IconTop = 0f;
            this.btnCleanInfections.ImageContainsDisableImage = true;
            this.btnCleanInfections.LeftImage = null;
            this.btnCleanInfections.Location = new Point(630, 14);
            this.btnCleanInfections.MiddleImage = null;
            this.btnCleanInfections.MinimumFontSize = 7f;
            this.btnCleanInfections.Name = "btnCleanInfections";
            this.btnCleanInfections.NormalFont = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.btnCleanInfections.NormalForeColor = Color.White;
            this.btnCleanInfections.NormalIcon = null;
            this.btnCleanInfections.RightImage = null;
            this.btnCleanInfections.Size = new Size(111, 28);
            this.btnCleanInfections.TabIndex = 34;
            this.btnCleanInfections.TabStop = false;
            this.btnCleanInfections.TextLeft = 0f;
            this.btnCleanInfections.TextTop = 0f;
            this.btnCleanInfections.ThreePartImage = true;
            this.btnCleanInfections.UseIconLeft = false;
            this.btnCleanInfections.UseIconTop = false;
            this.btnCleanInfections.UseTextLeft = false;
            this.btnCleanInfections.UseTextTop = false;
            this.btnCleanInfections.Visible = false;
            this.btnCleanInfections.MouseLeave += new EventHandler(this.btnCleanInfections_MouseLeave);
            this.btnCleanInfections.Click += new EventHandler(this.btnCleanInfections_Click);
            this.btnCleanInfections.MouseEnter += new EventHandler(this.btnCleanInfections_MouseEnter);
            // 
            // chkEnableDisableAll
            // 
            this.chkEnableDisableAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkEnableDisableAll.AutoSize = true;
            this.chkEnableDisableAll.Location = new Point(16, 9);
            this.chkEnableDisableAll.Name = "chkEnableDisableAll";
            this.chkEnableDisableAll.Size = new Size(15, 14);
            this.chkEnableDisableAll.TabIndex = 34;
            this.chkEnableDisableAll.UseVisualStyleBackColor = true;
            // 
            // lblDescSetting
            // 
            this.lblDescSetting.BackColor = Color.Transparent;
            this.lblDescSetting.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblDescSetting.Location = new Point(13, 27);
            this.lblDescSetting.Margin = new Padding(0, 3, 0, 0);
            this.lblDescSetting.Name = "lblDescSetting";
            this.lblDescSetting.Size = new Size(507, 32);
            this.lblDescSetting.TabIndex = 33;
            this.lblDescSetting.Text = "aaaaa";
            // 
            // picLogo
            // 
            this.picLogo.BackColor = Color.Transparent;
            this.picLogo.BackgroundImageLayout = ImageLayout.Stretch;
            this.picLogo.Location = new Point(9, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(407, 56);
            this.picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 18;
            this.picLogo.TabStop = false;
            this.picLogo.MouseDown += new MouseEventHandler(this.frmAddonsNewUI_MouseDown);
            // 
            // picTopMiddleDown
            // 
            this.picTopMiddleDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.picTopMiddleDown.BackColor = Color.Black;
            this.picTopMiddleDown.BackgroundImageLayout = ImageLayout.Stretch;
            this.picTopMiddleDown.Location = new Point(6, 56);
            this.picTopMiddleDown.Name = "picTopMiddleDown";
            this.picTopMiddleDown.Size = new Size(758, 1);
            this.picTopMiddleDown.TabIndex = 17;
            this.picTopMiddleDown.TabStop = false;
            // 
            // picTopRight
            // 
            this.picTopRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picTopRight.BackColor = Color.Transparent;
            this.picTopRight.BackgroundImageLayout = ImageLayout.Stretch;
            this.picTopRight.Location = new Point(720, 0);
            this.picTopRight.Name = "picTopRight";
            this.picTopRight.Size = new Size(50, 56);
            this.picTopRight.TabIndex = 16;
            this.picTopRight.TabStop = false;
            this.picTopRight.MouseDown += new MouseEventHandler(this.frmAddonsNewUI_MouseDown);
            // 
            // picTopLeft
            // 
            this.picTopLeft.BackColor = Color.Transparent;
            this.picTopLeft.BackgroundImageLayout = ImageLayout.Stretch;
            this.picTopLeft.Location = new Point(0, 0);
            this.picTopLeft.Name = "picTopLeft";
            this.picTopLeft.Size = new Size(9, 56);
            this.picTopLeft.TabIndex = 15;
            this.picTopLeft.TabStop = false;
            this.picTopLeft.MouseDown += new MouseEventHandler(this.frmAddonsNewUI_MouseDown);
            // 
            // picBottomRight
            // 
            this.picBottomRight.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.picBottomRight.BackColor = Color.Transparent;
            this.picBottomRight.BackgroundImageLayout = ImageLayout.Stretch;
            this.picBottomRight.Location = new Point(620, 564);
            this.picBottomRight.Name = "picBottomRight";
            this.picBottomRight.Size = new Size(150, 29);
            this.picBottomRight.TabIndex = 14;
            this.picBottomRight.TabStop = false;
            // 
            // picBottomLeft
            // 
            this.picBottomLeft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.picBottomLeft.BackColor = Color.Transparent;
            this.picBottomLeft.BackgroundImageLayout = ImageLayout.Stretch;
            this.picBottomLeft.Location = new Point(0, 564);
            this.picBottomLeft.Name = "picBottomLeft";
            this.picBottomLeft.Size = new Size(49, 29);
            this.picBottomLeft.TabIndex = 13;
            this.picBottomLeft.TabStop = false;
            // 
            // picRightMiddle
            // 
            this.picRightMiddle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.picRightMiddle.BackColor = Color.Transparent;
            this.picRightMiddle.BackgroundImageLayout = ImageLayout.Stretch;
            this.picRightMiddle.Location = new Point(764, 56);
            this.picRightMiddle.Name = "picRightMiddle";
            this.picRightMiddle.Size = new Size(6, 508);
            this.picRightMiddle.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picRightMiddle.TabIndex = 12;
            this.picRightMiddle.TabStop = false;
            // 
            // picLeftMiddle
            // 
            this.picLeftMiddle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.picLeftMiddle.BackColor = Color.Transparent;
            this.picLeftMiddle.BackgroundImageLayout = ImageLayout.Stretch;
            this.picLeftMiddle.Location = new Point(0, 56);
            this.picLeftMiddle.Name = "picLeftMiddle";
            this.picLeftMiddle.Size = new Size(6, 508);
            this.picLeftMiddle.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picLeftMiddle.TabIndex = 11;
            this.picLeftMiddle.TabStop = false;
            // 
            // picTopMiddle
            // 
            this.picTopMiddle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.picTopMiddle.BackColor = Color.Transparent;
            this.picTopMiddle.BackgroundImageLayout = ImageLayout.Stretch;
            this.picTopMiddle.Controls.Add(this.lblLiveHelp);
            this.picTopMiddle.Controls.Add(this.lblPhoneNo);
            this.picTopMiddle.Location = new Point(9, 0);
            this.picTopMiddle.Name = "picTopMiddle";
            this.picTopMiddle.Size = new Size(711, 56);
            this.picTopMiddle.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picTopMiddle.TabIndex = 8;
            this.picTopMiddle.TabStop = false;
            this.picTopMiddle.MouseDown += new MouseEventHandler(this.frmAddonsNewUI_MouseDown);
            // 
            // lblLiveHelp
            // 
            this.lblLiveHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblLiveHelp.AutoSize = true;
            this.lblLiveHelp.BackColor = Color.Transparent;
            this.lblLiveHelp.Font = new Font("Arial", 13f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblLiveHelp.ForeColor = Color.FromArgb(255, 210, 0);
            this.lblLiveHelp.Location = new Point(436, 6);
            this.lblLiveHelp.Name = "lblLiveHelp";
            this.lblLiveHelp.Size = new Size(42, 16);
            this.lblLiveHelp.TabIndex = 21;
            this.lblLiveHelp.Text = "label1";
            this.lblLiveHelp.MouseDown += new MouseEventHandler(this.frmAddonsNewUI_MouseDown);
            // 
            // lblPhoneNo
            // 
            this.lblPhoneNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblPhoneNo.AutoSize = true;
            this.lblPhoneNo.BackColor = Color.Transparent;
            this.lblPhoneNo.Font = new Font("Arial", 21f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblPhoneNo.ForeColor = Color.FromArgb(255, 210, 0);
            this.lblPhoneNo.Location = new Point(433, 26);
            this.lblPhoneNo.Name = "lblPhoneNo";
            this.lblPhoneNo.Size = new Size(69, 24);
            this.lblPhoneNo.TabIndex = 22;
            this.lblPhoneNo.Text = "label2";
            this.lblPhoneNo.MouseDown += new MouseEventHandler(this.frmAddonsNewUI_MouseDown);
            // 
            // picBottomMiddle
            // 
            this.picBottomMiddle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.picBottomMiddle.BackColor = Color.Transparent;
            this.picBottomMiddle.BackgroundImageLayout = ImageLayout.Stretch;
            this.picBottomMiddle.Location = new Point(49, 564);
            this.picBottomMiddle.Name = "picBottomMiddle";
            this.picBottomMiddle.Size = new Size(571, 29);
            this.picBottomMiddle.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picBottomMiddle.TabIndex = 5;
            this.picBottomMiddle.TabStop = false;
            // 
            // toolTip
            // 
            this.toolTip.UseAnimation = false;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.chkSetSearchengine, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblUseDefault, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSearchEngine, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbSearchEngines, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.pContainer, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSetHomePage, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkSetHomePage, 0, 0);
            this.tableLayoutPanel1.Location = new Point(23, 440);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tableLayoutPanel1.Size = new Size(724, 58);
            this.tableLayoutPanel1.TabIndex = 36;
            // 
            // chkSetSearchengine
            // 
            this.chkSetSearchengine.Anchor = AnchorStyles.None;
            this.chkSetSearchengine.AutoSize = true;
            this.chkSetSearchengine.Location = new Point(2, 36);
            this.chkSetSearchengine.Margin = new Padding(0);
            this.chkSetSearchengine.Name = "chkSetSearchengine";
            this.chkSetSearchengine.Size = new Size(15, 14);
            this.chkSetSearchengine.TabIndex = 36;
            this.chkSetSearchengine.UseVisualStyleBackColor = true;
            this.chkSetSearchengine.CheckedChanged += new EventHandler(this.chkSetSearchengine_CheckedChanged);
            // 
            // chkSetHomePage
            // 
            this.chkSetHomePage.Anchor = AnchorStyles.None;
            this.chkSetHomePage.AutoSize = true;
            this.chkSetHomePage.Location = new Point(2, 7);
            this.chkSetHomePage.Margin = new Padding(0);
            this.chkSetHomePage.Name = "chkSetHomePage";
            this.chkSetHomePage.Size = new Size(15, 14);
            this.chkSetHomePage.TabIndex = 35;
            this.chkSetHomePage.UseVisualStyleBackColor = true;
            this.chkSetHomePage.CheckedChanged += new EventHandler(this.chkSetHomePage_CheckedChanged);
            // 
            // btnMaximize
            // 
            this.btnMaximize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMaximize.DecreaseFontSizeAccordingToContent = false;
            this.btnMaximize.DialogResult = DialogResult.None;
            this.btnMaximize.DisabledFont = null;
            this.btnMaximize.DisabledForeColor = Color.Empty;
            this.btnMaximize.DisabledIcon = null;
            this.btnMaximize.DownFont = null;
            this.btnMaximize.DownForeColor = Color.Empty;
            this.btnMaximize.DownIcon = null;
            this.btnMaximize.HoverFont = null;
            this.btnMaximize.HoverForeColor = Color.Empty;
            this.btnMaximize.HoverIcon = null;
            this.btnMaximize.IconLeft = 0f;
            this.btnMaximize.IconTop = 0f;
            this.btnMaximize.ImageContainsDisableImage = false;
            this.btnMaximize.LeftImage = null;
            this.btnMaximize.Location = new Point(702, 6);
            this.btnMaximize.MiddleImage = null;
            this.btnMaximize.MinimumFontSize = 7f;
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.NormalFont = null;
            this.btnMaximize.NormalForeColor = Color.Empty;
            this.btnMaximize.NormalIcon = null;
            this.btnMaximize.RightImage = null;
            this.btnMaximize.Size = new Size(28, 15);
            this.btnMaximize.TabIndex = 21;
            this.btnMaximize.TabStop = false;
            this.btnMaximize.TextLeft = 0f;
            this.btnMaximize.TextTop = 0f;
            this.btnMaximize.ThreePartImage = false;
            this.btnMaximize.UseIconLeft = false;
            this.btnMaximize.UseIconTop = false;
            this.btnMaximize.UseTextLeft = false;
            this.btnMaximize.UseTextTop = false;
            this.btnMaximize.Click += new EventHandler(this.btnMaximize_Click);
            // 
            // btnMinimize
            // 
            this.btnMinimize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMinimize.DecreaseFontSizeAccordingToContent = false;
            this.btnMinimize.DialogResult = DialogResult.None;
            this.btnMinimize.DisabledFont = null;
            this.btnMinimize.DisabledForeColor = Color.Empty;
            this.btnMinimize.DisabledIcon = null;
            this.btnMinimize.DownFont = null;
            this.btnMinimize.DownForeColor = Color.Empty;
            this.btnMinimize.DownIcon = null;
            this.btnMinimize.HoverFont = null;
            this.btnMinimize.HoverForeColor = Color.Empty;
            this.btnMinimize.HoverIcon = null;
            this.btnMinimize.IconLeft = 0f;
            this.btnMinimize.IconTop = 0f;
            this.btnMinimize.ImageContainsDisableImage = false;
            this.btnMinimize.LeftImage = null;
            this.btnMinimize.Location = new Point(672, 6);
            this.btnMinimize.MiddleImage = null;
            this.btnMinimize.MinimumFontSize = 7f;
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.NormalFont = null;
            this.btnMinimize.NormalForeColor = Color.Empty;
            this.btnMinimize.NormalIcon = null;
            this.btnMinimize.RightImage = null;
            this.btnMinimize.Size = new Size(28, 15);
            this.btnMinimize.TabIndex = 20;
            this.btnMinimize.TabStop = false;
            this.btnMinimize.TextLeft = 0f;
            this.btnMinimize.TextTop = 0f;
            this.btnMinimize.ThreePartImage = false;
            this.btnMinimize.UseIconLeft = false;
            this.btnMinimize.UseIconTop = false;
            this.btnMinimize.UseTextLeft = false;
            this.btnMinimize.UseTextTop = false;
            this.btnMinimize.Visible = false;
            this.btnMinimize.Click += new EventHandler(this.btnMinimize_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.DecreaseFontSizeAccordingToContent = false;
            this.btnClose.DialogResult = DialogResult.None;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForeColor = Color.Empty;
            this.btnClose.DisabledIcon = null;
            this.btnClose.DownFont = null;
            this.btnClose.DownForeColor = Color.Empty;
            this.btnClose.DownIcon = null;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForeColor = Color.Empty;
            this.btnClose.HoverIcon = null;
            this.btnClose.IconLeft = 0f;
            this.btnClose.IconTop = 0f;
            this.btnClose.ImageContainsDisableImage = false;
            this.btnClose.LeftImage = null;
            this.btnClose.Location = new Point(732, 6);
            this.btnClose.MiddleImage = null;
            this.btnClose.MinimumFontSize = 7f;
            this.btnClose.Name = "btnClose";
            this.btnClose.NormalFont = null;
            this.btnClose.NormalForeColor = Color.Empty;
            this.btnClose.NormalIcon = null;
            this.btnClose.RightImage = null;
            this.btnClose.Size = new Size(28, 15);
            this.btnClose.TabIndex = 19;
            this.btnClose.TabStop = false;
            this.btnClose.TextLeft = 0f;
            this.btnClose.TextTop = 0f;
            this.btnClose.ThreePartImage = false;
            this.btnClose.UseIconLeft = false;
            this.btnClose.UseIconTop = false;
            this.btnClose.UseTextLeft = false;
            this.btnClose.UseTextTop = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // tvList
            // 
            this.tvList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tvList.BackColor = Color.White;
            this.tvList.BorderStyle = BorderStyle.None;
            this.tvList.CheckBoxes = true;
            this.tvList.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.tvList.Font = new Font("Segoe UI", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.tvList.ForeColor = Color.Black;
            this.tvList.HideSelection = false;
            this.tvList.ItemHeight = 25;
            this.tvList.Location = new Point(28, 152);
            this.tvList.Margin = new Padding(10, 5, 5, 5);
            this.tvList.Name = "tvList";
            this.tvList.Size = new Size(716, 275);
            this.tvList.TabIndex = 0;
            this.tvList.AfterCheck += new TreeViewEventHandler(this.tvList_AfterCheck);
            this.tvList.MouseClick += new MouseEventHandler(this.tvList_MouseClick);
            this.tvList.DrawNode += new DrawTreeNodeEventHandler(this.tvList_DrawNode);
            this.tvList.MouseMove += new MouseEventHandler(this.tvList_MouseMove);
            this.tvList.MouseLeave += new EventHandler(this.tvList_MouseLeave);
            // 
            // frmAddonsNewUI
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(770, 593);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.picGrid);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.picButtonBackground);
            this.Controls.Add(this.btnMaximize);
            this.Controls.Add(this.btnMinimize);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.picTopMiddleDown);
            this.Controls.Add(this.picTopRight);
            this.Controls.Add(this.picTopLeft);
            this.Controls.Add(this.picBottomRight);
            this.Controls.Add(this.picBottomLeft);
            this.Controls.Add(this.picRightMiddle);
            this.Controls.Add(this.picLeftMiddle);
            this.Controls.Add(this.picTopMiddle);
            this.Controls.Add(this.picBottomMiddle);
            this.Controls.Add(this.tvList);
            this.DoubleBuffered = true;
            this.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(2, 5, 2, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddonsNewUI";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Free Browser Cleaner";
            this.SizeChanged += new EventHandler(this.frmAddonsNewUI_SizeChanged);
            this.Shown += new EventHandler(this.frmAddonsNewUI_Shown);
            this.MouseDown += new MouseEventHandler(this.frmAddonsNewUI_MouseDown);
            this.FormClosing += new FormClosingEventHandler(this.frmAddonsNewUI_FormClosing);
            this.pContainer.ResumeLayout(false);
            this.pContainer.PerformLayout();
            ((ISupportInitialize)this.picHomePage).EndInit();
            ((ISupportInitialize)this.picGrid).EndInit();
            this.picGrid.ResumeLayout(false);
            this.picGrid.PerformLayout();
            ((ISupportInitialize)this.pictureBox4).EndInit();
            ((ISupportInitialize)this.pictureBox3).EndInit();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            ((ISupportInitialize)this.picButtonBackground).EndInit();
            this.picButtonBackground.ResumeLayout(false);
            this.picButtonBackground.PerformLayout();
            ((ISupportInitialize)this.btnApply).EndInit();
            ((ISupportInitialize)this.btnCleanInfections).EndInit();
            ((ISupportInitialize)this.picLogo).EndInit();
            ((ISupportInitialize)this.picTopMiddleDown).EndInit();
            ((ISupportInitialize)this.picTopRight).EndInit();
            ((ISupportInitialize)this.picTopLeft).EndInit();
            ((ISupportInitialize)this.picBottomRight).EndInit();
            ((ISupportInitialize)this.picBottomLeft).EndInit();
            ((ISupportInitialize)this.picRightMiddle).EndInit();
            ((ISupportInitialize)this.picLeftMiddle).EndInit();
            ((ISupportInitialize)this.picTopMiddle).EndInit();
            this.picTopMiddle.ResumeLayout(false);
            this.picTopMiddle.PerformLayout();
            ((ISupportInitialize)this.picBottomMiddle).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.btnMaximize).EndInit();
            ((ISupportInitialize)this.btnMinimize).EndInit();
            ((ISupportInitialize)this.btnClose).EndInit();
            this.ResumeLayout(false);
        }
    }
}
