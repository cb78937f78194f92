/*
 * Builds the add-ons window of the browser cleaner. The constructor creates the designer controls,
 * loads a resource DLL as data, picks an installed font family and applies pixel-sized fonts. It
 * then fills texts and images and adjusts the layout for certain UI languages. Images and the
 * window icon are read from the DLL through Win32 FindResource, SizeofResource and LoadResource,
 * copied into managed memory and decoded from a MemoryStream. The DLL handle is shared state:
 * InitializeResourceDll must run before GetBMPFromResource or GetICOFromResource, which return
 * null while the handle is zero, and FreeResourceDll releases it. The constructor and the loading
 * methods catch their own exceptions and write them to the shared logger instead of throwing.
 */
using ASP;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xceed.Compression;
using Xceed.Compression.Formats;
using Xceed.FileSystem;
using Xceed.Zip;

namespace BrowserCleaner
{
    public partial class frmAddonsNewUI : System.Windows.Forms.Form
    {
        //放资源的地址
        private IntPtr _ResourceDLLHandle = IntPtr.Zero;

        private System.Data.DataTable _dtAddons;
        private cBrowsers ODsPOIcUAj;
        private int _iPosition;
        private int IIVPGqXpGN;
        private Font _fontBold;
        private Font _fontRegular;
        private Font _fontNormal;
        private CUtils _utils;
        private cScanEngine _scanEngine;
        private bool _NagShow;
        private cResourceManager _resourceManager;
        private enumBrowser _currentBrowser;
        private int _iBrowserIndex;
        private frmShowTransDialog _transDialog;
        /// <summary>
        /// Created empty in the constructor, together with the two tables below, before
        /// InitializeComponent runs.
        /// </summary>
        private System.Data.DataTable _dtWhiteList;
        private System.Data.DataTable _dtSafeList;
        private System.Data.DataTable _dtTable3;
        private IContainer components;
        private cTreeView GB7P9YpiT2;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private PictureBox pictureBox8;
        private PictureBox pictureBox9;
        private PictureBox pictureBox10;
        private Label lblTitle;
        private Label lblSubTitle;
        private cMultiResButton btnBrowser3;
        private cMultiResButton btnBrowser1;
        private cMultiResButton btnBrowser2;
        private PictureBox pictureBox11;
        private cMultiResButton btnPrimary;
        private PictureBox pictureBox12;
        private PictureBox pictureBox13;
        private PictureBox pictureBox14;
        private PictureBox pictureBox15;
        private Panel pnlSearch;
        private TextBox txtSearch;
        private Label lblDescription;
        private PictureBox pictureBox16;
        private Label lblInfo;
        private ComboBox cboFilter;
        private ImageList imageList;
        private PictureBox pictureBox17;
        private Label lblHeader;
        private LinkLabel lnkMoreInfo;
        private Label lblMessage;
        private LinkLabel lnkHelp;
        private ToolTip toolTip;
        private cMultiResButton btnSecondary;
        private CheckBox chkOption1;
        private BackgroundWorker backgroundWorker;
        private TableLayoutPanel tableLayoutPanel;
        private Label lblNote;
        private CheckBox chkOption2;
        private CheckBox chkOption3;

        /// <summary>
        /// SetLastError is on, so after a failed load the Win32 error code can be read with
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string Arg1, IntPtr Arg2, UInt32 Arg3);

        /// <summary>
        /// The three FindResource overloads allow the resource name and type to be passed as
        /// integer IDs or as strings. Only the string/string form is called in this class.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr FindResource(IntPtr Arg1, Int32 Arg2, String Arg3);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr FindResource(IntPtr Arg1, String Arg2, String Arg3);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr FindResource(IntPtr Arg1, String Arg2, UInt32 Arg3);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadResource(IntPtr Arg1, IntPtr Arg2);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern UInt32 SizeofResource(IntPtr Arg1, IntPtr Arg2);

        /// <summary>
        /// The tree item struct is passed by ref, so it is marshalled as a pointer in lParam, as
        /// tree-view item messages expect.
        /// </summary>
        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr Arg1, int Arg2, IntPtr Arg3, ref tagTV_ITEM Arg4);

        /// <summary>
        /// Sends a single synchronous message to the tree view that rewrites only the state-image
        /// bits of one node and sets them to zero. Whatever state image the node showed, such as a
        /// checkbox, is removed. Other state bits and the node text are left alone because of the
        /// mask.
        /// </summary>
        private void ShowTreeViewCheckNodeStyle(TreeView tvcIamDate, TreeNode tvNode)
        {
            tagTV_ITEM tagTV_ITEM = default(tagTV_ITEM);
            tagTV_ITEM.hItem = tvNode.Handle;
            // Mask 8 marks the state fields as valid. The state mask 61440 is 0xF000, the four
            // state-image bits. State 0 therefore clears the state image index.
            tagTV_ITEM.mask = 8u;
            tagTV_ITEM.stateMask = 61440u;
            tagTV_ITEM.state = 0u;
            frmAddonsNewUI.SendMessage(tvcIamDate.Handle, 4415, IntPtr.Zero, ref tagTV_ITEM);
        }

        /// <summary>
        /// Plain get/set over _NagShow with no side effects. The constructor sets it to false after
        /// the images are loaded.
        /// </summary>
        public bool ShowRegistrationNag
        {
            get
            {
                return this._NagShow;
            }
            set
            {
                this._NagShow = value;
            }
        }

        private void InitializeLanguages()
        {
            // Adds one language entry to the global scan settings, built from decrypted strings, a
            // size value of 12 and the English identifier.
            cGlobal.oScanSettings.LanguageDetails.Add(new cLanguageSettings(StringEncrypt.DecryptString(267519511 >> 4 ^ 15444941), StringEncrypt.DecryptString(1487073867 >> 2 ^ 373042662), StringEncrypt.DecryptString(~-1188064758 ^ 1187314803), StringEncrypt.DecryptString(-1112218795 ^ -1113558285), StringEncrypt.DecryptString(-1401531672 ^ -1402853594), 12, cEnums.LanguageIdentifier.Lang_English, null, StringEncrypt.DecryptString(-780945901 + -795488421 ^ -1575152426)));
        }

        public frmAddonsNewUI()
        {
            // Runs before any control is created, ahead of InitializeComponent.
            ReflectionRenamer.InitializeControlNames();
            this._utils = new CUtils();
            this._transDialog = new frmShowTransDialog();
            this._dtWhiteList = new System.Data.DataTable();
            this._dtSafeList = new System.Data.DataTable();
            this._dtTable3 = new System.Data.DataTable();
            // Stays outside the try so the controls exist before the font and image assignments
            // below touch them. A failure here propagates to the caller.
            this.InitializeComponent();
            try
            {
                // Must come before the GetICOFromResource and GetBMPFromResource calls. If the DLL
                // fails to load, the handle stays zero and each of those calls returns null, so
                // the images are simply left unset.
                this.InitializeResourceDll();
                string text = StringEncrypt.DecryptString(1982643503 ^ 1982631941);
                // A Font asked for a family that is not installed silently falls back to a default
                // family. Comparing the resulting Name case-insensitively with the request detects
                // that case, and the second family name is then used for every font below.
                Font font = new Font(text, 12f, FontStyle.Regular, GraphicsUnit.Pixel);
                if (font.Name.ToLower() != text.ToLower())
                {
                    text = StringEncrypt.DecryptString(-845423360 ^ -846223154);
                }
                // All sizes use GraphicsUnit.Pixel, so a 12f font is 12 pixels high at any DPI
                // rather than 12 points.
                this.Font = new Font(text, 12f, GraphicsUnit.Pixel);
                this.GB7P9YpiT2.Font = new Font(text, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
                this._fontBold = new Font(text, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
                this._fontRegular = new Font(text, 12f, GraphicsUnit.Pixel);
                this._fontNormal = new Font(text, 12f, GraphicsUnit.Pixel);
                this.lblMessage.Font = new Font(text, 12f, GraphicsUnit.Pixel);
                this.lblSubTitle.Font = new Font(text, 13f, GraphicsUnit.Pixel);
                this.lblTitle.Font = new Font(text, 21f, FontStyle.Bold, GraphicsUnit.Pixel);
                this.lblHeader.Font = new Font(text, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
                this.lblInfo.Font = new Font(text, 11f, FontStyle.Regular, GraphicsUnit.Pixel);
                this.lblDescription.Font = new Font(text, 11f, FontStyle.Regular, GraphicsUnit.Pixel);
                this.lnkMoreInfo.Font = new Font(text, 11f, GraphicsUnit.Pixel);
                this.lnkHelp.Font = new Font(text, 12f, GraphicsUnit.Pixel);
                this.btnPrimary.Font = new Font(text, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
                this.btnSecondary.Font = new Font(text, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
                this.cboFilter.Font = new Font(text, 12f, GraphicsUnit.Pixel);
                this.chkOption1.Font = new Font(text, 12f, GraphicsUnit.Pixel);
                // The first option starts checked whenever the constructor reaches this point.
                this.chkOption1.Checked = true;
                // LoadStrings has its own catch, so a missing string does not stop the image
                // loading that follows.
                this.LoadStrings();
                this.Icon = this.GetICOFromResource(StringEncrypt.DecryptString(-780945901 + -795488421 ^ -1575028556), StringEncrypt.DecryptString(-1297438602 ^ -1296181644));
                // Each loader call takes a resource name and then a resource type. The results are
                // assigned directly, so a failed lookup leaves a null image on that control.
                this.btnBrowser1.MiddleImage = this.GetBMPFromResource(StringEncrypt.DecryptString(-1180999015 ^ -1181999979), StringEncrypt.DecryptString(-631123979 ^ -61384615 ^ 639834852));
                this.btnBrowser2.MiddleImage = this.GetBMPFromResource(StringEncrypt.DecryptString(536736701 ^ 535465365), StringEncrypt.DecryptString(1832777025 ^ 1831368713));
                this.btnBrowser3.MiddleImage = this.GetBMPFromResource(StringEncrypt.DecryptString(-300554159 ^ -301820387), StringEncrypt.DecryptString(1776626150 ^ 1777378478));
                this.pictureBox5.Image = this.GetBMPFromResource(StringEncrypt.DecryptString(-1297438602 ^ -1296181732), StringEncrypt.DecryptString(-216454540 ^ -217274564));
                this.pictureBox6.Image = this.GetBMPFromResource(StringEncrypt.DecryptString(-148784724 ^ -147405024), StringEncrypt.DecryptString(659811833 >> 3 ^ 83882231));
                this.pictureBox1.BackgroundImage = this.GetBMPFromResource(StringEncrypt.DecryptString(823452472 ^ 822320520), StringEncrypt.DecryptString(-1604504848 ^ -1605845064));
                this.pictureBox7.Image = this.GetBMPFromResource(StringEncrypt.DecryptString(-845423360 ^ -846421032), StringEncrypt.DecryptString(1325223323 ^ 1323876563));
                this.pictureBox2.BackgroundImage = this.GetBMPFromResource(StringEncrypt.DecryptString(1723261142 ^ 1721867810), StringEncrypt.DecryptString(-658464561 ^ -657117817));
                this.pictureBox8.Image = this.GetBMPFromResource(StringEncrypt.DecryptString(1307930628 ^ 1306660626), StringEncrypt.DecryptString(321202048 ^ 321956552));
                this.pictureBox3.BackgroundImage = this.GetBMPFromResource(StringEncrypt.DecryptString(1325223323 ^ 1323971247), StringEncrypt.DecryptString(-658464561 ^ -657117817));
                this.pictureBox4.BackgroundImage = this.GetBMPFromResource(StringEncrypt.DecryptString(1873212123 ^ 1873907075), StringEncrypt.DecryptString(-549374222 ^ -548095046));
                this.pictureBox10.Image = this.GetBMPFromResource(StringEncrypt.DecryptString(-1118173518 ^ -1118996020), StringEncrypt.DecryptString(823452472 ^ 822177392));
                this.pictureBox11.BackgroundImage = this.GetBMPFromResource(StringEncrypt.DecryptString(710541055 ^ 709787983), StringEncrypt.DecryptString(-1106918233 ^ -1106068625));
                this.btnPrimary.LeftImage = this.GetBMPFromResource(StringEncrypt.DecryptString(2038901960 << 4 ^ -1738165422), StringEncrypt.DecryptString(-941119366 ^ -940432078));
                this.btnPrimary.MiddleImage = this.GetBMPFromResource(StringEncrypt.DecryptString(-1341711527 ^ -1341102943), StringEncrypt.DecryptString(972860915 ^ 971579579));
                this.btnPrimary.RightImage = this.GetBMPFromResource(StringEncrypt.DecryptString(1652372514 ^ 1651160064), StringEncrypt.DecryptString(-480935798 << 6 ^ -713707576));
                this.btnSecondary.LeftImage = this.GetBMPFromResource(StringEncrypt.DecryptString(416210324 ^ -540308836 ^ -955111206), StringEncrypt.DecryptString(-658464561 ^ -657117817));
                this.btnSecondary.MiddleImage = this.GetBMPFromResource(StringEncrypt.DecryptString(1565111542 ^ 1566493454), StringEncrypt.DecryptString(-1401531672 ^ -1402740832));
                this.btnSecondary.RightImage = this.GetBMPFromResource(StringEncrypt.DecryptString(1131609745 ^ 1130725043), StringEncrypt.DecryptString(1487073867 >> 2 ^ 373109210));
                this.pictureBox16.Image = this.GetBMPFromResource(StringEncrypt.DecryptString(-78648214 ^ -78091232), StringEncrypt.DecryptString(-1049262775 ^ -1050610847));
                this.pictureBox17.BackgroundImage = this.GetBMPFromResource(StringEncrypt.DecryptString(94925626 ^ 96465764), StringEncrypt.DecryptString(-419682219 << 5 ^ -544179064));
                this.ShowRegistrationNag = false;
                // Right-aligns the help link 11 pixels inside pictureBox17. For example, with a
                // 600 px picture box and an 80 px link, Left becomes 600 - 80 - 11 = 509.
                this.lnkHelp.Left = this.pictureBox17.Width - this.lnkHelp.Width - 11;
                // Loads the shared safe lists before the language-specific layout runs.
                cBrowserCleanerGlobal.LoadAllSafeLists();
                // Lowercases the current language abbreviation so the comparisons below do not
                // depend on case.
                string text2 = cGlobal.oScanSettings.CurrentLangSettings.NameAbbv.ToLower();
                // Compares the abbreviation against fourteen decrypted values. Any match switches
                // to the wider layout below, and other languages keep the designer sizes.
                if (text2 == StringEncrypt.DecryptString(823452472 ^ 822108196) || text2 == StringEncrypt.DecryptString(-603268148 ^ -601990936) || text2 == StringEncrypt.DecryptString(1565111542 ^ 1566390234) || text2 == StringEncrypt.DecryptString(1645478960 ^ 1644201732) || text2 == StringEncrypt.DecryptString(823452472 ^ 822108164) || text2 == StringEncrypt.DecryptString(-1881735812 ^ -1883079112) || text2 == StringEncrypt.DecryptString(-397945138 ^ -397191806) || text2 == StringEncrypt.DecryptString(94925626 ^ 96268398) || text2 == StringEncrypt.DecryptString(1652372514 ^ 1651095362) || text2 == StringEncrypt.DecryptString(unchecked(934471034 + 1307833309) ^ -2051909057) || text2 == StringEncrypt.DecryptString(-1925814281 ^ -1927093113) || text2 == StringEncrypt.DecryptString(1982643503 ^ 1983397463) || text2 == StringEncrypt.DecryptString(-1462990784 ^ -1462236224) || text2 == StringEncrypt.DecryptString(1623038220 ^ -1893293943 ^ -275796533))
                {
                    // Inside the wider layout, two further values also shrink the info and
                    // description fonts from 11 to 10 pixels.
                    if (text2 == StringEncrypt.DecryptString(1493040758 + -1578862481 ^ -84478579) || text2 == StringEncrypt.DecryptString(-638020214 ^ -638839114))
                    {
                        this.lblInfo.Font = new Font(text, 10f, FontStyle.Regular, GraphicsUnit.Pixel);
                        this.lblDescription.Font = new Font(text, 10f, FontStyle.Regular, GraphicsUnit.Pixel);
                    }
                    // The search panel, text box and filter are all widened to 250 px. The text
                    // box and filter keep their current heights, while the panel is fixed at 23
                    // px.
                    this.pnlSearch.Size = new System.Drawing.Size(250, 23);
                    this.txtSearch.Size = new System.Drawing.Size(250, this.txtSearch.Size.Height);
                    this.cboFilter.Size = new System.Drawing.Size(250, this.cboFilter.Size.Height);
                    this.chkOption1.Location = new System.Drawing.Point(16, 6);
                    this.lblNote.Location = new System.Drawing.Point(13, 22);
                    // Processes pending window messages so the resized and moved controls are laid
                    // out and painted at once.
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // Any exception after InitializeComponent lands here. It is logged, the remaining
                // setup steps are skipped, and the form is still constructed in its partly set up
                // state.
                cBrowserCleanerGlobal.oLogger.WriteLog(StringEncrypt.DecryptString(-1881735812 ^ -1883144946), StringEncrypt.DecryptString(267464777 ^ 266776635), ex.Message);
            }
        }

        /// <summary>
        /// Assigns localized texts to the labels, buttons and checkbox by looking up keys in
        /// cResourceManager. Because it is public, the texts can be refreshed after construction.
        /// </summary>
        public void LoadStrings()
        {
            try
            {
                this.btnPrimary.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(1982643503 ^ 1983495959));
                // The title and subtitle are cleared to empty strings through a chained assignment
                // instead of being loaded.
                this.lblSubTitle.Text = (this.lblTitle.Text = string.Empty);
                this.lblMessage.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(unchecked(1865434237 - -915513506) ^ -1512675955));
                this.lblHeader.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(-1430891025 ^ -1432234685));
                this.lblDescription.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(unchecked(-1206244955 + -2013895713) ^ 1074203988));
                this.lnkHelp.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(1487073867 >> 2 ^ 373158688));
                this.lnkMoreInfo.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(-1118173518 ^ -1118992818));
                this.lblInfo.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(1493040758 + -1578862481 ^ -84543545));
                this.chkOption1.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(-746832335 ^ -747913369));
                this.btnSecondary.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(1136185980 ^ 1135563760));
                // An exception on any lookup skips the assignments after it. Texts already set are
                // kept, and the error is logged below.
                this.lblNote.Text = cResourceManager.LoadString(StringEncrypt.DecryptString(-1604504848 ^ -1605717172));
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(StringEncrypt.DecryptString(94925626 ^ 96465736), StringEncrypt.DecryptString(-603268148 ^ -602011580), ex.Message);
            }
        }

        /// <summary>
        /// Releases the module loaded by InitializeResourceDll, and only when the handle is
        /// non-zero.
        /// </summary>
        private void FreeResourceDll()
        {
            try
            {
                if (this._ResourceDLLHandle != IntPtr.Zero)
                {
                    cWinApi.FreeLibrary(this._ResourceDLLHandle);
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(StringEncrypt.DecryptString(500177984 - -1476192498 ^ 1977255232), StringEncrypt.DecryptString(1817516439 - -141108119 ^ 1957280988), ex.Message);
            }
        }

        /// <summary>
        /// Loads the resource DLL from the application folder and stores the handle for the image
        /// and icon loaders. Returns true only when a non-zero handle was obtained, but the
        /// constructor does not check the result.
        /// </summary>
        private bool InitializeResourceDll()
        {
            bool result = false;
            // Resetting the handle first means a failed load leaves it at zero, and that zero is
            // what the loaders test.
            this._ResourceDLLHandle = IntPtr.Zero;
            try
            {
                // The path is built from Application.StartupPath, so the DLL is looked up next to
                // the executable and not along the search path. Flag 2 is
                // LOAD_LIBRARY_AS_DATAFILE, which maps the file for resource access without
                // running its code. On failure LoadLibraryEx returns zero rather than throwing.
                this._ResourceDLLHandle = frmAddonsNewUI.LoadLibraryEx(Path.Combine(Application.StartupPath, StringEncrypt.DecryptString(1131609745 ^ 1130673735)), IntPtr.Zero, 2u);
                if (this._ResourceDLLHandle != IntPtr.Zero)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(StringEncrypt.DecryptString(1955968834 ^ 1954690864), StringEncrypt.DecryptString(533012207 ^ 533896443), ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Reads a resource of the given name and type from the loaded DLL and decodes it as an
        /// image. Returns null when the DLL is not loaded or when any step throws, and the
        /// exception is logged.
        /// </summary>
        private Bitmap GetBMPFromResource(string sName, string sType)
        {
            Bitmap result = null;
            try
            {
                if (this._ResourceDLLHandle != IntPtr.Zero)
                {
                    // The resource handle from FindResource feeds both SizeofResource and
                    // LoadResource, so the byte count and the data come from the same entry.
                    IntPtr intPtr = frmAddonsNewUI.FindResource(this._ResourceDLLHandle, sName, sType);
                    uint num = frmAddonsNewUI.SizeofResource(this._ResourceDLLHandle, intPtr);
                    IntPtr source = frmAddonsNewUI.LoadResource(this._ResourceDLLHandle, intPtr);
                    // The unsigned size is cast to int both to allocate the buffer and to copy it,
                    // so the whole resource is copied into managed memory.
                    byte[] array = new byte[(int)num];
                    // The decoded image is cast to Bitmap. A resource that decodes to another
                    // Image type makes the cast throw, which is caught below and yields null.
                    Marshal.Copy(source, array, 0, (int)num);
                    // The stream stays open for the lifetime of the image, which reads from it.
                    result = (Bitmap)Image.FromStream(new MemoryStream(array));
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(StringEncrypt.DecryptString(109831030 ^ 110912260), StringEncrypt.DecryptString(-1562254850 ^ -1560910916), ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Reads an icon resource the same way as GetBMPFromResource: it finds the resource, sizes
        /// it, loads it, copies the bytes and decodes them. Returns null when the DLL is not loaded
        /// or on any exception.
        /// </summary>
        private Icon GetICOFromResource(string sName, string sType)
        {
            Icon result = null;
            try
            {
                if (this._ResourceDLLHandle != IntPtr.Zero)
                {
                    IntPtr intPtr = frmAddonsNewUI.FindResource(this._ResourceDLLHandle, sName, sType);
                    uint num = frmAddonsNewUI.SizeofResource(this._ResourceDLLHandle, intPtr);
                    IntPtr source = frmAddonsNewUI.LoadResource(this._ResourceDLLHandle, intPtr);
                    byte[] array = new byte[(int)num];
                    Marshal.Copy(source, array, 0, (int)num);
                    // Unlike the bitmap loader, this disposes the stream at once. The Icon
                    // constructor reads the icon data from the stream when it is called.
                    using (MemoryStream memoryStream = new MemoryStream(array))
                    {
                        result = new Icon(memoryStream);
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(StringEncrypt.DecryptString(659811833 >> 3 ^ 83754445), StringEncrypt.DecryptString(-1213699818 ^ 619875790 ^ -1823643982), ex.Message);
            }
            return result;
        }
    }
}
