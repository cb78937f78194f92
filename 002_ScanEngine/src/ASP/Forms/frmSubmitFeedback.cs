/*
 * Shows a borderless dialog that either reports a scan finding as a false positive or uploads a
 * file the user picks as a sample, depending on the feedback type given to the constructor. The
 * constructor sets the label texts and, for a false positive, fills the sample box from the found
 * item. btnSubmit_Click checks the input, locks the form, starts an MCI animation and passes the
 * entered strings to one of two BackgroundWorkers. Each worker calls cServiceManager off the UI
 * thread and stores a boolean outcome in e.Result. The matching completion handler stops the
 * animation, clears the fields, shows a success or failure message and closes the form. The event
 * handlers write exceptions to a log through cGlobal.oUtils.WriteToFile, while the MCI helpers
 * discard theirs.
 */
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using ASP.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ASP.Forms
{
    /// <summary>
    /// A dialog with one of two working modes, chosen once at construction: reporting a false
    /// positive or submitting a sample. In the SubmitFeedback mode the constructor and
    /// btnSubmit_Click both do nothing.
    /// </summary>
    public class frmSubmitFeedback : Form
    {
        /// <summary>
        /// Set only by the parameterised constructor, and read again in btnSubmit_Click to pick the
        /// worker. With the parameterless constructor it keeps the enum's default value.
        /// </summary>
        private cEnums.eFeedbackType eFeedbackType;
        /// <summary>
        /// The finding being reported, passed unchanged to ReportFalsePositives. It can be null, in
        /// which case the sample box is left empty and Browse stays enabled.
        /// </summary>
        private cFoundItems oItems;
        private cWinResExtractor oResExtractor;
        private cServiceManager oSM;
        /// <summary>
        /// Upper limit in bytes for an uploaded sample: 5242880 = 5 × 1024 × 1024. A file of
        /// exactly that length is accepted, and one byte more is rejected. The rejection message is
        /// formatted with a literal 5, so the two values must be changed together.
        /// </summary>
        private long nSampleFileSize;
        public const string VideoAlias = "myScanVideo";
        /// <summary>
        /// True only between a PlayScanningAvi run that reached its end and the next
        /// StopScanningAvi. StopScanningAvi checks it so the stop commands are not sent when
        /// nothing was started.
        /// </summary>
        private bool bAviPlaying;
        private IContainer components;
        private CustomPanel BGpanel;
        private Button btnSubmit;
        private cLabel lblSubmit;
        private cLabel lblDesc;
        private cLabel lblSubject;
        private cLabel lblTitleDesc;
        private RichTextBox txtDesc;
        private TextBox txtSample;
        private TextBox txtSubject;
        private cLabel lblSample;
        private PictureBox pCorner_LT_0;
        private PictureBox pCorner_RT_0;
        private PictureBox pAreaL_0;
        private PictureBox pAreaR_0;
        private PictureBox pAreaLT;
        private PictureBox pAreaRT;
        private PictureBox pAreaTop;
        private Button btnBrowse;
        private TransparentLabel lblTitle;
        private Panel pAreaL1;
        private cButton btnClose;
        private PictureBox pIcon;
        private BackgroundWorker bwSubmitSamples;
        private cLabel lblSubmitting;
        private Panel pAreaProgress;
        private PictureBox pboxScanningAvi;
        private BackgroundWorker bwReportFalsePositive;

        /// <summary>
        /// Every other constructor chains here, so InitializeComponent has created the controls
        /// before any label text or icon is set. The sample size limit is set here as well.
        /// </summary>
        public frmSubmitFeedback()
        {
            U6TWTosDmB1T0huS4Kyg.FT0MUGsDPEsJ4oSoJYhc.p3hsXdgeLHC();
            this.oSM = new cServiceManager();
            this.nSampleFileSize = 5242880;
            this.InitializeComponent();
            this.pIcon.Image = (System.Drawing.Image)frmSubmitFeedback.ConvertFromIconToBitmap(Resources.ASP, new System.Drawing.Size(16, 16));
        }

        /// <summary>
        /// Draws the icon scaled into a new bitmap of the requested size, so a large icon becomes a
        /// 16×16 image. The Graphics object is disposed, but the returned bitmap belongs to the
        /// caller.
        /// </summary>
        public static Bitmap ConvertFromIconToBitmap(Icon ic, Size sz)
        {
            Bitmap bitmap = new Bitmap(sz.Width, sz.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.DrawIcon(ic, new Rectangle(0, 0, sz.Width, sz.Height));
            }
            return bitmap;
        }

        /// <summary>
        /// Runs after this() has built the controls. It then overwrites the designer texts with
        /// localized strings from cResourceManager.
        /// </summary>
        public frmSubmitFeedback(cFoundItems oItems, cEnums.eFeedbackType oFeedbackType) : this()
        {
            U6TWTosDmB1T0huS4Kyg.FT0MUGsDPEsJ4oSoJYhc.p3hsXdgeLHC();
            try
            {
                this.eFeedbackType = oFeedbackType;
                this.oItems = oItems;
                lblSample.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1443090462 + 2018097826) ^ -833093130));
                lblSubject.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~1849423229 ^ -1848544826));
                lblDesc.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1641426846 - -2138110035) ^ 495860963));
                lblSubmit.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-115037 ^ -1329665));
                btnSubmit.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-480935798 << 6 ^ -713709068));
                lblSubmitting.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1908265897 >> 2 ^ -477822833));
                // ReportFalsePositive sets its own titles and fills the sample from the finding.
                // SubmitSample changes lblDesc as well and leaves the sample empty for Browse to
                // fill. SubmitFeedback keeps the texts set above.
                switch (oFeedbackType)
                {
                    case cEnums.eFeedbackType.ReportFalsePositive:
                        this.lblTitle.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1213699818 ^ 619875790 ^ -1823510682));
                        this.lblTitleDesc.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(379158074 ^ 1311932519 ^ 1488876987));
                        if (oItems != null)
                        {
                            // Cookies, Memory and FileSystem findings show only Value_1. Registry
                            // findings join three values through a format string, and
                            // RegistryValueData findings join four. Any other scan area leaves the
                            // sample box empty.
                            switch (oItems.FoundArea)
                            {
                                case cEnums.eScanArea.Cookies:
                                    this.txtSample.Text = oItems.Value_1;
                                    break;
                                case cEnums.eScanArea.Memory:
                                    this.txtSample.Text = oItems.Value_1;
                                    break;
                                case cEnums.eScanArea.Registry:
                                    this.txtSample.Text = string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2123649077 ^ 2122356473), (object)oItems.Value_1, (object)oItems.Value_2, (object)oItems.Value_3);
                                    break;
                                case cEnums.eScanArea.FileSystem:
                                    this.txtSample.Text = oItems.Value_1;
                                    break;
                                case cEnums.eScanArea.RegistryValueData:
                                    this.txtSample.Text = string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1704318935 ^ -1702910939), (object)oItems.Value_1, (object)oItems.Value_2, (object)oItems.Value_3, (object)oItems.Value_4);
                                    break;
                            }
                            // Disabling Browse fixes the sample to the finding. Because txtSample
                            // is read-only, nothing else on the form can change it.
                            this.btnBrowse.Enabled = false;
                            break;
                        }
                        break;
                    case cEnums.eFeedbackType.SubmitSample:
                        this.lblTitle.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-227359562 + 1772410280) ^ 1543640684));
                        this.lblTitleDesc.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-999279716 + 2110489778) ^ 1110324256));
                        this.lblDesc.Text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-2044498685 ^ 2043223636));
                        break;
                    case cEnums.eFeedbackType.SubmitFeedback:
                        break;
                }
            }
            catch (Exception ex)
            {
                cGlobal.oUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-112438070 ^ -111552484), (object)this.ToString(), (object)ex.Message));
            }
        }

        /// <summary>
        /// Hides the progress area until a submission starts, then paints the frame images.
        /// InitializeResourceDll must come before the GetBMPFromResource calls, and FreeResourceDll
        /// releases the DLL only after the last image is loaded.
        /// </summary>
        private void frmSubmitFeedback_Load(object sender, EventArgs e)
        {
            try
            {
                this.pAreaProgress.Visible = false;
                this.oResExtractor = new cWinResExtractor();
                this.oResExtractor.InitializeResourceDll();
                this.pAreaL_0.Image = (System.Drawing.Image)this.oResExtractor.GetBMPFromResource(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1430891025 ^ -1432102709), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-78648214 ^ -77962974));
                this.pAreaR_0.Image = (System.Drawing.Image)this.oResExtractor.GetBMPFromResource(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-397945138 ^ -397255780), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1805159067 << 6 ^ 432591880));
                this.pAreaLT.Image = (System.Drawing.Image)this.oResExtractor.GetBMPFromResource(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(500177984 - -1476192498) ^ 1977124938), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(965088257 ^ 965974345));
                this.pAreaRT.BackgroundImage = (System.Drawing.Image)this.oResExtractor.GetBMPFromResource(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1674980172)) ^ 1673766624), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1470256946 << 1 ^ -1353637076));
                this.pAreaTop.Image = (System.Drawing.Image)this.oResExtractor.GetBMPFromResource(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(972860915 ^ 971579437), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~1849423229 ^ -1848539190));
                this.oResExtractor.FreeResourceDll();
            }
            catch (Exception ex)
            {
                cGlobal.oUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1442760589 + 1476043599) ^ 32396758), (object)this.ToString(), (object)ex.Message));
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The only way the user can fill txtSample, since the designer makes that box read-only.
        /// Cancelling the dialog keeps the previous path.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    this.txtSample.Text = openFileDialog.FileName;
            }
            catch (Exception ex)
            {
                cGlobal.oUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(267464777 ^ 266649125), (object)this.ToString(), (object)ex.Message));
            }
        }

        /// <summary>
        /// An empty txtSubject is allowed. Any other text must pass IsEmailAddressValid, otherwise
        /// nothing is submitted. For example, "  " trims to empty and passes, while "abc" fails and
        /// shows the message.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                string str = this.txtSubject.Text.Trim();
                if (!string.IsNullOrEmpty(str) && !cGlobal.oUtils.IsEmailAddressValid(str))
                {
                    MessageBoxEx.Show((IWin32Window)this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-746832335 ^ -748048249)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                switch (this.eFeedbackType)
                {
                    case cEnums.eFeedbackType.ReportFalsePositive:
                        // Disabling the panel and the button before starting the worker stops a
                        // second submission while the first is running. The completion handler
                        // undoes this.
                        this.BGpanel.Enabled = false;
                        this.btnSubmit.Enabled = false;
                        this.pAreaProgress.Visible = true;
                        this.PlayScanningAvi(this.pboxScanningAvi.Handle);
                        this.bwReportFalsePositive.RunWorkerAsync(new string[2]
                        {
              str,
              this.txtDesc.Text.Trim()
                        });
                        break;
                    case cEnums.eFeedbackType.SubmitSample:
                        // Three checks run in order before the upload: the path is not empty, the
                        // file exists, and the file is no longer than nSampleFileSize. Each
                        // failure shows a message and returns, leaving the form editable.
                        string text = this.txtSample.Text.Trim();
                        if (string.IsNullOrEmpty(text))
                        {
                            MessageBoxEx.Show((IWin32Window)this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1805159067 << 6 ^ 432592812)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (!System.IO.File.Exists(text))
                        {
                            MessageBoxEx.Show((IWin32Window)this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-517223435 ^ -516012825)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Opened with FileShare.ReadWrite so that a file another process has open
                        // for writing can still be measured. The stream is closed on both branches
                        // before the worker opens the file again.
                        FileStream fileStream = new FileStream(text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        if (fileStream.Length > this.nSampleFileSize)
                        {
                            fileStream.Close();
                            MessageBoxEx.Show((IWin32Window)this, string.Format(cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(109831030 ^ 111045684)), (object)5), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        fileStream.Close();
                        this.BGpanel.Enabled = false;
                        this.btnSubmit.Enabled = false;
                        this.pAreaProgress.Visible = true;
                        this.PlayScanningAvi(this.pboxScanningAvi.Handle);
                        // Argument order is file path, txtSubject text, description.
                        // bwSubmitSamples_DoWork reads the array by these indexes.
                        this.bwSubmitSamples.RunWorkerAsync(new string[3]
                        {
              text,
              str,
              this.txtDesc.Text.Trim()
                        });
                        break;
                    case cEnums.eFeedbackType.SubmitFeedback:
                        break;
                }
            }
            catch (Exception ex)
            {
                cGlobal.oUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-631123979 ^ -61384615 ^ 639834560), (object)this.ToString(), (object)ex.Message));
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs on a worker thread. It reads the whole file into memory and uploads the bytes with
        /// the bare file name, not the full path. On an exception, e.Result stays null, which the
        /// completion handler reads as failure.
        /// </summary>
        private void bwSubmitSamples_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string[] strArray = (string[])e.Argument;
                string empty = string.Empty;
                string sFileName = strArray[0];
                FileStream fileStream = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                long length = fileStream.Length;
                byte[] sContent = new byte[length];
                fileStream.Read(sContent, 0, (int)length);
                fileStream.Close();
                string fileName = System.IO.Path.GetFileName(sFileName);
                e.Result = this.oSM.SubmitSamplesOnServer(sContent, fileName, strArray[1], strArray[2], out empty);
                // The service manager reference is dropped once the upload returns. The completion
                // handler then closes the form.
                this.oSM = (cServiceManager)null;
            }
            catch (Exception ex)
            {
                cGlobal.oUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1131609745 ^ 1130852835), (object)this.ToString(), (object)ex.Message));
            }
        }

        /// <summary>
        /// Runs after the upload ends, on the thread that started the worker, so it may touch
        /// controls. It re-enables the form, clears the three text fields, reports the outcome and
        /// closes the dialog.
        /// </summary>
        private void bwSubmitSamples_RunWorkerCompleted(
          object sender,
          RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.StopScanningAvi();
                this.BGpanel.Enabled = true;
                this.btnSubmit.Enabled = true;
                this.pAreaProgress.Visible = false;
                RichTextBox richTextBox = this.txtDesc;
                string str;
                this.txtSubject.Text = str = this.txtSample.Text = string.Empty;
                richTextBox.Text = str;
                // Convert.ToBoolean(null) returns false, so a DoWork that failed and left Result
                // unset shows the failure message.
                if (Convert.ToBoolean(e.Result))
                {
                    MessageBoxEx.Show((IWin32Window)this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-746832335 ^ -748047879)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBoxEx.Show((IWin32Window)this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(849421260 >> 5 ^ 25200376)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                this.Close();
            }
            catch (Exception ex)
            {
                cGlobal.oUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1167010205 ^ 1167767967), (object)this.ToString(), (object)ex.Message));
            }
        }

        /// <summary>
        /// Sends the stored finding together with the txtSubject text and the description, in the
        /// order btnSubmit_Click packed them. An exception is logged and leaves Result null, which
        /// is read as failure.
        /// </summary>
        private void bwReportFalsePositive_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string[] strArray = (string[])e.Argument;
                string empty = string.Empty;
                e.Result = this.oSM.ReportFalsePositives(this.oItems, strArray[0], strArray[1], out empty);
            }
            catch (Exception ex)
            {
                cGlobal.oUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1076274193)) ^ 1077097569), (object)this.ToString(), (object)ex.Message));
            }
        }

        /// <summary>
        /// Follows the same order as the sample handler: stop the animation, unlock and clear the
        /// form, show the outcome message, then close.
        /// </summary>
        private void bwReportFalsePositive_RunWorkerCompleted(
          object sender,
          RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.StopScanningAvi();
                this.BGpanel.Enabled = true;
                this.btnSubmit.Enabled = true;
                this.pAreaProgress.Visible = false;
                RichTextBox richTextBox = this.txtDesc;
                string str;
                this.txtSubject.Text = str = this.txtSample.Text = string.Empty;
                richTextBox.Text = str;
                if (Convert.ToBoolean(e.Result))
                {
                    MessageBoxEx.Show((IWin32Window)this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1194530280 >> 6 ^ 17384351)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBoxEx.Show((IWin32Window)this, cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1307930628 ^ 1306591202)), cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                this.Close();
            }
            catch (Exception ex)
            {
                cGlobal.oUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(627601655 ^ 629006409), (object)this.ToString(), (object)ex.Message));
            }
        }

        /// <summary>
        /// Sends one command string through mciSendString with a 512-character reply buffer. On a
        /// nonzero code it fetches the error text into a new buffer and throws, but the empty catch
        /// absorbs that. The caller therefore gets the reply or the error text, and no exception
        /// escapes.
        /// </summary>
        private string mci(string sCommand, IntPtr hwndCallback)
        {
            StringBuilder sbReturn = new StringBuilder(512);
            try
            {
                int errorCode = cWin32APIs.mciSendString(sCommand, sbReturn, sbReturn.Capacity, hwndCallback);
                if (errorCode != 0)
                {
                    sbReturn = new StringBuilder(256);
                    cWin32APIs.mciGetErrorString(errorCode, sbReturn, sbReturn.Capacity);
                    throw new ApplicationException(sbReturn.ToString());
                }
            }
            catch (Exception)
            {
            }
            return sbReturn.ToString();
        }

        /// <summary>
        /// Plays the default animation file, whose name is chosen by the overload below.
        /// </summary>
        public void PlayScanningAvi(IntPtr PictureBoxHandle)
        {
            this.PlayScanningAvi(PictureBoxHandle, tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1668700995 ^ -1667484263));
        }

        /// <summary>
        /// Sends four MCI commands in order. The first opens the file found under
        /// Application.StartupPath, the second draws into the given window handle, the third sizes
        /// the output to 0,0 by the pboxScanningAvi width and height, and the fourth plays it. The
        /// order matters because the later commands act on the device the first one opens.
        /// </summary>
        public void PlayScanningAvi(IntPtr PictureBoxHandle, string sAviName)
        {
            string sCommand = string.Empty;
            try
            {
                sCommand = string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1136185980 ^ 1135428394), (object)System.IO.Path.Combine(Application.StartupPath, sAviName), (object)tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(774385564 ^ 775798288));
                this.mci(sCommand, IntPtr.Zero);
                sCommand = string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1462990784 ^ -1462167066), (object)tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1136185980 ^ 1135428592), (object)PictureBoxHandle);
                this.mci(sCommand, IntPtr.Zero);
                sCommand = string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1194530280 >> 6 ^ 17390985), new object[5]
                {
          (object) tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-208356474 - -524834382) ^ 315129944),
          (object) 0,
                    (object) 0,
                    (object) this.pboxScanningAvi.Width,
                    (object) this.pboxScanningAvi.Height
                });
                this.mci(sCommand, IntPtr.Zero);
                sCommand = string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1881735812 ^ -1883017404), (object)tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(588500514)) ^ -587620270));
                this.mci(sCommand, IntPtr.Zero);
                // mci swallows its own failures, so this flag is set even when the file could not
                // be opened. Only an exception raised here, such as one from Path.Combine, leaves
                // it false.
                this.bAviPlaying = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Does nothing unless a play has been recorded. Otherwise it sends two MCI commands and
        /// clears the flag, so calling it twice sends them once.
        /// </summary>
        public void StopScanningAvi()
        {
            try
            {
                if (!this.bAviPlaying)
                    return;
                string sCommand = string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(901384715 ^ 900700241), (object)tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1645478960 ^ 1644271036));
                this.mci(sCommand, IntPtr.Zero);
                sCommand = string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-188869443 ^ -190085421), (object)tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-701963193)) ^ 700615221));
                this.mci(sCommand, IntPtr.Zero);
                this.bAviPlaying = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disposes the designer container only during an explicit dispose, not during
        /// finalization, and then lets Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control of the 618×427 borderless window. Small picture boxes
        /// form the corners and edges around a title strip holding the icon, title and close
        /// button. It wires the Click handlers for Submit, Close and Browse, both workers' DoWork
        /// and RunWorkerCompleted handlers, and the Load event. It also caps the description at 255
        /// characters and makes txtSample read-only. Layout is suspended while the controls are
        /// built and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSubmit = new Button();
            this.pCorner_LT_0 = new PictureBox();
            this.pCorner_RT_0 = new PictureBox();
            this.pAreaL_0 = new PictureBox();
            this.pAreaR_0 = new PictureBox();
            this.pAreaLT = new PictureBox();
            this.pAreaRT = new PictureBox();
            this.pAreaTop = new PictureBox();
            this.pAreaL1 = new Panel();
            this.pIcon = new PictureBox();
            this.btnClose = new cButton();
            this.bwSubmitSamples = new BackgroundWorker();
            this.pAreaProgress = new Panel();
            this.pboxScanningAvi = new PictureBox();
            this.lblSubmitting = new cLabel();
            this.lblTitle = new TransparentLabel();
            this.lblSample = new cLabel();
            this.BGpanel = new CustomPanel();
            this.btnBrowse = new Button();
            this.txtDesc = new RichTextBox();
            this.txtSample = new TextBox();
            this.txtSubject = new TextBox();
            this.lblSubmit = new cLabel();
            this.lblDesc = new cLabel();
            this.lblSubject = new cLabel();
            this.lblTitleDesc = new cLabel();
            this.bwReportFalsePositive = new BackgroundWorker();
            ((ISupportInitialize)this.pCorner_LT_0).BeginInit();
            ((ISupportInitialize)this.pCorner_RT_0).BeginInit();
            ((ISupportInitialize)this.pAreaL_0).BeginInit();
            ((ISupportInitialize)this.pAreaR_0).BeginInit();
            ((ISupportInitialize)this.pAreaLT).BeginInit();
            ((ISupportInitialize)this.pAreaRT).BeginInit();
            ((ISupportInitialize)this.pAreaTop).BeginInit();
            this.pAreaL1.SuspendLayout();
            ((ISupportInitialize)this.pIcon).BeginInit();
            ((ISupportInitialize)this.btnClose).BeginInit();
            this.pAreaProgress.SuspendLayout();
            ((ISupportInitialize)this.pboxScanningAvi).BeginInit();
            this.BGpanel.SuspendLayout();
            this.SuspendLayout();
            this.btnSubmit.Location = new Point(489, 382);
            this.btnSubmit.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(514275997 ^ 515024921);
            this.btnSubmit.Size = new Size(105, 23);
            this.btnSubmit.TabIndex = 0;
            this.btnSubmit.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(859119163 + -204953382) ^ 652760463);
            this.btnSubmit.UseCompatibleTextRendering = true;
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            this.pCorner_LT_0.Image = (System.Drawing.Image)Resources.Top_Left_Corner;
            this.pCorner_LT_0.Location = new Point(0, 0);
            this.pCorner_LT_0.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1747081524 - 478245951) ^ 2068334561);
            this.pCorner_LT_0.Size = new Size(6, 28);
            this.pCorner_LT_0.TabIndex = 8;
            this.pCorner_LT_0.TabStop = false;
            this.pCorner_RT_0.Image = (System.Drawing.Image)Resources.Top_Right_Corner;
            this.pCorner_RT_0.Location = new Point(612, 0);
            this.pCorner_RT_0.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2082896905 ^ 2083654241);
            this.pCorner_RT_0.Size = new Size(6, 28);
            this.pCorner_RT_0.TabIndex = 10;
            this.pCorner_RT_0.TabStop = false;
            this.pAreaL_0.BackColor = Color.Transparent;
            this.pAreaL_0.Location = new Point(0, 27);
            this.pAreaL_0.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(15825961)) ^ -15003267);
            this.pAreaL_0.Size = new Size(6, 394);
            this.pAreaL_0.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pAreaL_0.TabIndex = 11;
            this.pAreaL_0.TabStop = false;
            this.pAreaR_0.Location = new Point(612, 27);
            this.pAreaR_0.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(267464777 ^ 266642063);
            this.pAreaR_0.Size = new Size(6, 394);
            this.pAreaR_0.TabIndex = 12;
            this.pAreaR_0.TabStop = false;
            this.pAreaLT.Location = new Point(0, 421);
            this.pAreaLT.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-947459109)) ^ 946636481);
            this.pAreaLT.Size = new Size(6, 6);
            this.pAreaLT.TabIndex = 13;
            this.pAreaLT.TabStop = false;
            this.pAreaRT.BackColor = Color.Transparent;
            this.pAreaRT.BackgroundImageLayout = ImageLayout.Stretch;
            this.pAreaRT.Location = new Point(6, 421);
            this.pAreaRT.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1020427814 ^ -1019735334);
            this.pAreaRT.Size = new Size(606, 6);
            this.pAreaRT.TabIndex = 14;
            this.pAreaRT.TabStop = false;
            this.pAreaTop.Location = new Point(612, 421);
            this.pAreaTop.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(859119163 + -204953382) ^ 652760117);
            this.pAreaTop.Size = new Size(6, 6);
            this.pAreaTop.TabIndex = 15;
            this.pAreaTop.TabStop = false;
            this.pAreaL1.BackColor = Color.Transparent;
            this.pAreaL1.BackgroundImage = (System.Drawing.Image)Resources.top_middle;
            this.pAreaL1.Controls.Add(this.pIcon);
            this.pAreaL1.Controls.Add(this.btnClose);
            this.pAreaL1.Location = new Point(6, 0);
            this.pAreaL1.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1526483858 ^ -1525193640);
            this.pAreaL1.Size = new Size(606, 28);
            this.pAreaL1.TabIndex = 1;
            this.pIcon.Location = new Point(9, 7);
            this.pIcon.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1575005975 ^ -1576327843);
            this.pIcon.Size = new Size(16, 16);
            this.pIcon.TabIndex = 18;
            this.pIcon.TabStop = false;
            this.btnClose.DialogResult = DialogResult.None;
            this.btnClose.DisabledFont = null;
            this.btnClose.DisabledForeColor = Color.Empty;
            this.btnClose.DisabledIcon = null;
            this.btnClose.DisabledImage = null;
            this.btnClose.DownFont = null;
            this.btnClose.DownForeColor = Color.Empty;
            this.btnClose.DownIcon = null;
            this.btnClose.DownImage = Resources.btn_close_d;
            this.btnClose.HoverFont = null;
            this.btnClose.HoverForeColor = Color.Empty;
            this.btnClose.HoverIcon = null;
            this.btnClose.HoverImage = Resources.btn_close_h;
            this.btnClose.IconLeft = 0f;
            this.btnClose.IconTop = 0f;
            this.btnClose.Location = new Point(575, 5);
            this.btnClose.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-549374222 ^ -548030806);
            this.btnClose.NormalFont = null;
            this.btnClose.NormalForeColor = Color.Empty;
            this.btnClose.NormalIcon = null;
            this.btnClose.NormalImage = Resources.btn_close_n;
            this.btnClose.Size = new Size(31, 17);
            this.btnClose.TabIndex = 18;
            this.btnClose.TabStop = false;
            this.btnClose.TextLeft = 0f;
            this.btnClose.TextTop = 0f;
            this.btnClose.UseIconLeft = false;
            this.btnClose.UseIconTop = false;
            this.btnClose.UseTextLeft = false;
            this.btnClose.UseTextTop = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.bwSubmitSamples.DoWork += new DoWorkEventHandler(this.bwSubmitSamples_DoWork);
            this.bwSubmitSamples.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwSubmitSamples_RunWorkerCompleted);
            this.pAreaProgress.Controls.Add(this.pboxScanningAvi);
            this.pAreaProgress.Controls.Add(this.lblSubmitting);
            this.pAreaProgress.Location = new Point(19, 365);
            this.pAreaProgress.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-148784724 ^ -147576174);
            this.pAreaProgress.Size = new Size(355, 48);
            this.pAreaProgress.TabIndex = 19;
            this.pboxScanningAvi.Location = new Point(14, 7);
            this.pboxScanningAvi.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1180999015 ^ -1181814323);
            this.pboxScanningAvi.Size = new Size(25, 36);
            this.pboxScanningAvi.TabIndex = 18;
            this.pboxScanningAvi.TabStop = false;
            this.lblSubmitting.AlternateFont = null;
            this.lblSubmitting.AutoSize = true;
            this.lblSubmitting.Location = new Point(46, 18);
            this.lblSubmitting.MainFont = null;
            this.lblSubmitting.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(321202048 ^ 321959146);
            this.lblSubmitting.Size = new Size(155, 18);
            this.lblSubmitting.TabIndex = 17;
            this.lblSubmitting.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1668700995 ^ -1667483849);
            this.lblSubmitting.UseCompatibleTextRendering = true;
            this.lblTitle.Font = new Font(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(859119163 + -204953382) ^ 652849883), 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(37, 8);
            this.lblTitle.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-926537633 + -320776202) ^ -1246620771);
            this.lblTitle.Size = new Size(524, 19);
            this.lblTitle.TabIndex = 16;
            this.lblTitle.TabStop = false;
            this.lblTitle.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1500486064 ^ -1501170252);
            this.lblSample.AlternateFont = null;
            this.lblSample.AutoEllipsis = true;
            this.lblSample.Location = new Point(26, 39);
            this.lblSample.MainFont = null;
            this.lblSample.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1955968834)) ^ 1954554734);
            this.lblSample.Size = new Size(562, 46);
            this.lblSample.TabIndex = 7;
            this.lblSample.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-701963193)) ^ 700616703);
            this.lblSample.UseCompatibleTextRendering = true;
            this.BGpanel.BackColor = Color.WhiteSmoke;
            this.BGpanel.BorderColor = Color.DarkGray;
            this.BGpanel.BorderStyle = BorderStyle.FixedSingle;
            this.BGpanel.Controls.Add(this.btnBrowse);
            this.BGpanel.Controls.Add(this.txtDesc);
            this.BGpanel.Controls.Add(this.txtSample);
            this.BGpanel.Controls.Add(this.txtSubject);
            this.BGpanel.Controls.Add(this.lblSubmit);
            this.BGpanel.Controls.Add(this.lblDesc);
            this.BGpanel.Controls.Add(this.lblSubject);
            this.BGpanel.Controls.Add(this.lblTitleDesc);
            this.BGpanel.Curvature = 1;
            this.BGpanel.Location = new Point(25, 91);
            this.BGpanel.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-1188064758 ^ 1187379307);
            this.BGpanel.Size = new Size(569, 267);
            this.BGpanel.TabIndex = 0;
            this.btnBrowse.Location = new Point(520, 52);
            this.btnBrowse.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1131609745 ^ 1130851105);
            this.btnBrowse.Size = new Size(29, 23);
            this.btnBrowse.TabIndex = 0;
            this.btnBrowse.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-78648214 ^ -77894592);
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.txtDesc.Location = new Point(21, 161);
            this.txtDesc.MaxLength = 255;
            this.txtDesc.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1112218795 ^ -1113491821);
            this.txtDesc.Size = new Size(528, 87);
            this.txtDesc.TabIndex = 2;
            this.txtDesc.Text = "";
            this.txtSample.Location = new Point(180, 54);
            this.txtSample.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1725786619 >> 3 ^ -214841562);
            this.txtSample.ReadOnly = true;
            this.txtSample.Size = new Size(334, 21);
            this.txtSample.TabIndex = 5;
            this.txtSubject.Location = new Point(180, 88);
            this.txtSubject.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-947459109)) ^ 946635229);
            this.txtSubject.Size = new Size(369, 21);
            this.txtSubject.TabIndex = 1;
            this.lblSubmit.AlternateFont = null;
            this.lblSubmit.AutoSize = true;
            this.lblSubmit.ForeColor = SystemColors.HotTrack;
            this.lblSubmit.Location = new Point(18, 138);
            this.lblSubmit.MainFont = null;
            this.lblSubmit.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(588500514)) ^ -587618350);
            this.lblSubmit.Size = new Size(184, 18);
            this.lblSubmit.TabIndex = 3;
            this.lblSubmit.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2038901960 << 4 ^ -1738057056);
            this.lblSubmit.UseCompatibleTextRendering = true;
            this.lblDesc.AlternateFont = null;
            this.lblDesc.Location = new Point(18, 57);
            this.lblDesc.MainFont = null;
            this.lblDesc.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(500177984 - -1476192498) ^ 1977127766);
            this.lblDesc.Size = new Size(156, 28);
            this.lblDesc.TabIndex = 2;
            this.lblDesc.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(109831030 ^ 111048178);
            this.lblDesc.UseCompatibleTextRendering = true;
            this.lblSubject.AlternateFont = null;
            this.lblSubject.Location = new Point(18, 94);
            this.lblSubject.MainFont = null;
            this.lblSubject.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(901384715 ^ 900701333);
            this.lblSubject.Size = new Size(156, 34);
            this.lblSubject.TabIndex = 1;
            this.lblSubject.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1487073867 >> 2 ^ 373107238);
            this.lblSubject.UseCompatibleTextRendering = true;
            this.lblTitleDesc.AlternateFont = null;
            this.lblTitleDesc.ForeColor = SystemColors.HotTrack;
            this.lblTitleDesc.Location = new Point(18, 12);
            this.lblTitleDesc.MainFont = null;
            this.lblTitleDesc.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1194530280 >> 6 ^ 17390219);
            this.lblTitleDesc.Size = new Size(531, 29);
            this.lblTitleDesc.TabIndex = 0;
            this.lblTitleDesc.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(536736701 ^ 535323979);
            this.lblTitleDesc.UseCompatibleTextRendering = true;
            this.bwReportFalsePositive.DoWork += new DoWorkEventHandler(this.bwReportFalsePositive_DoWork);
            this.bwReportFalsePositive.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwReportFalsePositive_RunWorkerCompleted);
            this.AutoScaleDimensions = new SizeF(7f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(618, 427);
            this.Controls.Add(this.pAreaProgress);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pAreaTop);
            this.Controls.Add(this.pAreaRT);
            this.Controls.Add(this.pAreaLT);
            this.Controls.Add(this.pAreaR_0);
            this.Controls.Add(this.pAreaL_0);
            this.Controls.Add(this.pCorner_RT_0);
            this.Controls.Add(this.pCorner_LT_0);
            this.Controls.Add(this.lblSample);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.BGpanel);
            this.Controls.Add(this.pAreaL1);
            this.Font = new Font(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1442760589 + 1476043599) ^ 32484876), 12f, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1668700995 ^ -1667484887);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(972860915 ^ 971586151);
            this.Load += new EventHandler(this.frmSubmitFeedback_Load);
            ((ISupportInitialize)this.pCorner_LT_0).EndInit();
            ((ISupportInitialize)this.pCorner_RT_0).EndInit();
            ((ISupportInitialize)this.pAreaL_0).EndInit();
            ((ISupportInitialize)this.pAreaR_0).EndInit();
            ((ISupportInitialize)this.pAreaLT).EndInit();
            ((ISupportInitialize)this.pAreaRT).EndInit();
            ((ISupportInitialize)this.pAreaTop).EndInit();
            this.pAreaL1.ResumeLayout(false);
            ((ISupportInitialize)this.pIcon).EndInit();
            ((ISupportInitialize)this.btnClose).EndInit();
            this.pAreaProgress.ResumeLayout(false);
            this.pAreaProgress.PerformLayout();
            ((ISupportInitialize)this.pboxScanningAvi).EndInit();
            this.BGpanel.ResumeLayout(false);
            this.BGpanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
