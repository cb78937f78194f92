using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ScanEngine.StartupManager;

namespace ASP
{
    /// <summary>
    /// Read-only window of the startup manager with the details of one entry and of its file:
    /// path, company, version, description, size and dates. sMaxText, the longest of some
    /// localized strings, sets the width at which the values wrap.
    /// </summary>
    public class frmStartupViewDetails : Form
    {
        private const int MAX_VALUE_WIDTH = 640;
        private int m_iValueWidth;

        public frmStartupViewDetails(cSMGlobal.STARTUP_PROGRAM oProgram, string sMaxText)
        {
            InitializeComponent();
            this.Text = cSMGlobal.GetProductNameFromDesc();
            btnOK.Text = "OK";
            // Values wrap at the width of the longest localized string, between 300 and 640 pixels.
            m_iValueWidth = Math.Max(300, Math.Min(TextRenderer.MeasureText(sMaxText ?? string.Empty, this.Font).Width, MAX_VALUE_WIDTH));

            AddRow("Name", oProgram.Item);
            AddRow("Status", oProgram.Status.ToString());
            AddRow("Scan status", cSMGlobal.GetEnumDescription(oProgram.IsInfected) + (string.IsNullOrEmpty(oProgram.InfectionName) ? string.Empty : " (" + new ScanEngine.Utils.CUtils().EncryptString(oProgram.InfectionName) + ")"));
            AddRow("Command", oProgram.Command);
            AddRow("Location", oProgram.ScheduleLocation + ": " + oProgram.SchedulePath);
            AddRow("File path", oProgram.FilePath);
            if (!oProgram.InvalidPath && File.Exists(oProgram.FilePath))
            {
                FileVersionInfo oVersion = FileVersionInfo.GetVersionInfo(oProgram.FilePath);
                FileInfo oFile = new FileInfo(oProgram.FilePath);
                AddRow("Company", oVersion.CompanyName);
                AddRow("Description", oVersion.FileDescription);
                AddRow("Version", oVersion.FileVersion);
                AddRow("Platform", cSMGlobal.GetEnumDescription(oProgram.FilePlateformTarget));
                AddRow("Size", string.Format("{0:N0} bytes", oFile.Length));
                AddRow("Created", oFile.CreationTime.ToString());
                AddRow("Modified", oFile.LastWriteTime.ToString());
            }
            else
            {
                AddRow("File", "The file does not exist.");
            }
            tlpDetails.PerformLayout();
            btnOK.Location = new Point(tlpDetails.Right - btnOK.Width - 8, tlpDetails.Bottom + 4);
        }

        private void AddRow(string sCaption, string sValue)
        {
            Label lblCaption = new Label();
            lblCaption.AutoSize = true;
            lblCaption.Font = new Font(this.Font, FontStyle.Bold);
            lblCaption.Text = sCaption;
            Label lblValue = new Label();
            lblValue.AutoSize = true;
            lblValue.MaximumSize = new Size(m_iValueWidth, 0);
            lblValue.Text = sValue ?? string.Empty;
            tlpDetails.RowCount++;
            tlpDetails.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpDetails.Controls.Add(lblCaption, 0, tlpDetails.RowCount - 1);
            tlpDetails.Controls.Add(lblValue, 1, tlpDetails.RowCount - 1);
        }

        private void InitializeComponent()
        {
            this.tlpDetails = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tlpDetails
            // 
            this.tlpDetails.AutoSize = true;
            this.tlpDetails.ColumnCount = 2;
            this.tlpDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpDetails.Location = new System.Drawing.Point(0, 0);
            this.tlpDetails.Name = "tlpDetails";
            this.tlpDetails.Padding = new System.Windows.Forms.Padding(8);
            this.tlpDetails.RowCount = 0;
            this.tlpDetails.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            // 
            // frmStartupViewDetails
            // 
            this.AcceptButton = this.btnOK;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tlpDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStartupViewDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tlpDetails;
        private System.Windows.Forms.Button btnOK;
    }
}
