using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace BrowserCleaner
{
    public partial class frmAddonsNewUI : Form
    {
        // Controls that InitializeComponent (frmAddonsNewUI.InitializeComponent.cs) creates and that are not
        // declared in frmAddonsNewUI.cs.
        private Panel pContainer;
        private PictureBox picHomePageIcon;
        private TextBox txtHomePage;
        private Label lblHomePage;
        private Label lblSearchEngine;
        private ComboBox cmbSearchEngines;
        private LinkLabel lblUseDefault;
        private PictureBox picListHeader;
        private Label lblListHeader;
        private LinkLabel lnkRefresh;
        private PictureBox picListBorderRight;
        private PictureBox picListBorderLeft;
        private PictureBox picListBorderBottom;
        private PictureBox picListBorderTop;
        private PictureBox picFooter;
        private cMultiResButton btnApply;
        private cMultiResButton btnCleanInfections;
        private CheckBox chkFooterOption;
        private Label lblFooter;
        private PictureBox picLogo;
        private PictureBox picTitleSeparator;
        private PictureBox picTitleRight;
        private PictureBox picTitleLeft;
        private PictureBox picBottomRight;
        private PictureBox picBottomLeft;
        private PictureBox picRight;
        private PictureBox picLeft;
        private PictureBox picTitleMiddle;
        private Label lblTitleSmall;
        private Label lblTitleLarge;
        private PictureBox picBottomMiddle;
        private BackgroundWorker backgroundWorker1;
        private TableLayoutPanel tlpSettings;
        private CheckBox chkSetSearchEngine;
        private CheckBox chkSetHomePage;
        private cMultiResButton btnMaximize;
        private cMultiResButton btnMinimize;
        private cMultiResButton btnClose;

        // Top and bottom of the tree row whose tooltip was shown last (tvList_MouseMove).
        private int _iTooltipNodeTop;
        private int _iTooltipNodeBottom;

        /// <summary>
        /// SaveIndividual's name for the add-on lists that ScanAddons builds.
        /// </summary>
        private cBrowsers oAddonLists
        {
            get { return this.ODsPOIcUAj; }
        }

        private void Progress_CloseOnUIThread()
        {
            if (this._transDialog != null && !this._transDialog.IsDisposed)
            {
                this._transDialog.CloseAll();
            }
        }

        /// <summary>
        /// Applies the tree's check states to the add-ons of every browser that is not running
        /// (lstRunningBrowsers); SaveIndividual switches each changed add-on and records it in
        /// BC.s3d. Then the home page and the search engine are set for the browsers when their
        /// boxes are ticked. Returns true when the add-on states were applied, false when BC.s3d
        /// or its tables are missing or a step throws.
        /// </summary>
        private bool Save(List<enumBrowser> lstRunningBrowsers)
        {
            bool bResult = false;
            cData oData = new cData();
            try
            {
                oData.UserName = cBrowserCleanerGlobal.m_DatabaseUserName;
                oData.Password = cBrowserCleanerGlobal.m_DatabasePassword;
                oData.DatabaseName = cBrowserCleanerGlobal.sDatabaseName;
                oData.DatabasePath = cBrowserCleanerGlobal.sDatabasePath;
                if (oData.IsDatabaseExists() && oData.OpenDatabase() && oData.IsTableExists("disabled_addon_list") && oData.IsTableExists("disabled_addon_detail"))
                {
                    // Read once, before any change, so restores see the backups as they were.
                    DataTable oDisabledList = this.GetDisableItemsList();
                    foreach (TreeNode oBrowserNode in this.GB7P9YpiT2.Nodes)
                    {
                        enumBrowser oBrowser = (enumBrowser)Convert.ToInt32(oBrowserNode.Name);
                        if (lstRunningBrowsers.Contains(oBrowser))
                        {
                            continue;
                        }
                        foreach (TreeNode oTypeNode in oBrowserNode.Nodes)
                        {
                            // The message node of a browser without add-ons has no name.
                            if (string.IsNullOrEmpty(oTypeNode.Name))
                            {
                                continue;
                            }
                            enumAddonType oAddonType = (enumAddonType)Convert.ToInt32(oTypeNode.Name);
                            foreach (TreeNode oAddonNode in oTypeNode.Nodes)
                            {
                                string sName = (oAddonNode.Tag != null) ? ((cNodeProperties)oAddonNode.Tag).DisplayName : string.Empty;
                                bool bChanged = false;
                                this.SaveIndividual(oData, oAddonNode.Checked, sName, oAddonType, this.ODsPOIcUAj.GetKeyFromNameAndType(sName, oAddonType), oBrowser, oDisabledList, ref bChanged);
                            }
                        }
                    }
                    bResult = true;
                }
                if (this.chkSetHomePage.Checked)
                {
                    string sHomePage = this.txtHomePage.Text.Trim();
                    if (!string.IsNullOrEmpty(sHomePage) && !sHomePage.Contains(":"))
                    {
                        sHomePage = "http://" + sHomePage;
                    }
                    this.ODsPOIcUAj.SetHomePage(sHomePage);
                }
                if (this.chkSetSearchEngine.Checked && this.cmbSearchEngines.SelectedItem != null)
                {
                    KeyValuePair<string, cSearchengineDetail> oSearchEngine = (KeyValuePair<string, cSearchengineDetail>)this.cmbSearchEngines.SelectedItem;
                    this.ODsPOIcUAj.SetSearchEngine(oSearchEngine.Value.DisplayName);
                }
            }
            catch (Exception ex)
            {
                bResult = false;
                cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI", "Save", ex.Message);
            }
            finally
            {
                oData.Dispose();
            }
            return bResult;
        }
    }
}
