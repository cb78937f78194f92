namespace ASP.UserControls
{
    partial class ucHome
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.wbcHome = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // wbcHome
            // 
            this.wbcHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbcHome.Location = new System.Drawing.Point(0, 0);
            this.wbcHome.Margin = new System.Windows.Forms.Padding(0);
            this.wbcHome.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbcHome.Name = "wbcHome";
            this.wbcHome.ScrollBarsEnabled = false;
            this.wbcHome.Size = new System.Drawing.Size(758, 436);
            this.wbcHome.TabIndex = 0;
            // 
            // ucHome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.wbcHome);
            this.Name = "ucHome";
            this.Size = new System.Drawing.Size(758, 436);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.WebBrowser wbcHome;
    }
}
