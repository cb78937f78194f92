using System;
using System.Drawing;
using System.Windows.Forms;
using ScanEngine.StartupManager;

namespace ASP
{
    /// <summary>
    /// Dialog of the startup manager that adds a program to the Run or RunOnce key of the current
    /// user or of all users. It is created once and shown again for each addition; AddedItemName
    /// is the name added during the last showing, empty when nothing was added.
    /// </summary>
    public class frmAddStartupProgram : Form
    {
        private string m_sAddedItemName = string.Empty;

        public string AddedItemName
        {
            get { return m_sAddedItemName; }
        }

        public frmAddStartupProgram()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the captions and the choices of who the program starts for and how often.
        /// </summary>
        public void InitControl()
        {
            this.Text = ScanEngine.StartupManager.cSMGlobal.GetProductNameFromDesc();
            lblName.Text = "Name:";
            lblPath.Text = "Program:";
            lblArguments.Text = "Arguments:";
            lblUser.Text = "Start for:";
            lblStartType.Text = "Start:";
            btnBrowse.Text = "...";
            btnAdd.Text = "Add";
            btnCancel.Text = "Cancel";
            // Index order is that of cSMGlobal.eUserType and cSMGlobal.eStartType.
            cmbUser.Items.Clear();
            cmbUser.Items.AddRange(new object[] { "Current user", "All users" });
            cmbStartType.Items.Clear();
            cmbStartType.Items.AddRange(new object[] { "At every startup", "At the next startup only" });
            cmbUser.SelectedIndex = 0;
            cmbStartType.SelectedIndex = 0;
        }

        /// <summary>
        /// Each showing starts with empty fields and nothing added.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                m_sAddedItemName = string.Empty;
                txtName.Text = txtPath.Text = txtArguments.Text = string.Empty;
                txtName.Focus();
            }
            base.OnVisibleChanged(e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog oDialog = new OpenFileDialog())
            {
                oDialog.Filter = "Programs (*.exe)|*.exe|All files (*.*)|*.*";
                if (oDialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtPath.Text = oDialog.FileName;
                    if (txtName.Text.Trim().Length == 0)
                    {
                        txtName.Text = System.IO.Path.GetFileNameWithoutExtension(oDialog.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the entry and closes the dialog; an empty name or program, an entry of that name
        /// already there, or a failure is reported and the dialog stays open.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            string sName = txtName.Text.Trim();
            string sPath = txtPath.Text.Trim();
            if (sName.Length == 0 || sPath.Length == 0)
            {
                MessageBoxEx.Show(this, "Please enter the name and the program to start.", cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            using (cStartupManager objSM = new cStartupManager())
            {
                cSMGlobal.eResult eResult = objSM.AddItem(sName, sPath, txtArguments.Text.Trim(), (cSMGlobal.eUserType)cmbUser.SelectedIndex, (cSMGlobal.eStartType)cmbStartType.SelectedIndex);
                if (eResult == cSMGlobal.eResult.SUCCESS)
                {
                    m_sAddedItemName = sName;
                    // Closes the dialog, which is shown modally.
                    this.DialogResult = DialogResult.OK;
                }
                else if (eResult == cSMGlobal.eResult.ITEMEXISTS)
                {
                    MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_ITEM_EXIST"), cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("ID_MSG_STARTUP_ADD_FAILED"), cSMGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblArguments = new System.Windows.Forms.Label();
            this.txtArguments = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.cmbUser = new System.Windows.Forms.ComboBox();
            this.lblStartType = new System.Windows.Forms.Label();
            this.cmbStartType = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(100, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(12, 45);
            this.lblPath.Name = "lblPath";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(100, 42);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(262, 20);
            this.txtPath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(368, 41);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblArguments
            // 
            this.lblArguments.AutoSize = true;
            this.lblArguments.Location = new System.Drawing.Point(12, 75);
            this.lblArguments.Name = "lblArguments";
            // 
            // txtArguments
            // 
            this.txtArguments.Location = new System.Drawing.Point(100, 72);
            this.txtArguments.Name = "txtArguments";
            this.txtArguments.Size = new System.Drawing.Size(300, 20);
            this.txtArguments.TabIndex = 3;
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(12, 105);
            this.lblUser.Name = "lblUser";
            // 
            // cmbUser
            // 
            this.cmbUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUser.Location = new System.Drawing.Point(100, 102);
            this.cmbUser.Name = "cmbUser";
            this.cmbUser.Size = new System.Drawing.Size(300, 21);
            this.cmbUser.TabIndex = 4;
            // 
            // lblStartType
            // 
            this.lblStartType.AutoSize = true;
            this.lblStartType.Location = new System.Drawing.Point(12, 135);
            this.lblStartType.Name = "lblStartType";
            // 
            // cmbStartType
            // 
            this.cmbStartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartType.Location = new System.Drawing.Point(100, 132);
            this.cmbStartType.Name = "cmbStartType";
            this.cmbStartType.Size = new System.Drawing.Size(300, 21);
            this.cmbStartType.TabIndex = 5;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(244, 170);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 25);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(325, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            // 
            // frmAddStartupProgram
            // 
            this.AcceptButton = this.btnAdd;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(414, 207);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblArguments);
            this.Controls.Add(this.txtArguments);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.cmbUser);
            this.Controls.Add(this.lblStartType);
            this.Controls.Add(this.cmbStartType);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddStartupProgram";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblArguments;
        private System.Windows.Forms.TextBox txtArguments;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.ComboBox cmbUser;
        private System.Windows.Forms.Label lblStartType;
        private System.Windows.Forms.ComboBox cmbStartType;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCancel;
    }
}
