/*
 * Part of the add-ons form. It loads rows from a local SQLite list database into the form's
 * _dtTable3, shows and hides timed tooltips under two controls, and enables Apply when either of
 * two checkboxes gets checked. It also selects tree rows by hit test, releases the scanner when
 * the form closes, and reverts some tree check changes. Most handlers wrap their work in try/catch
 * and send ex.Message to cBrowserCleanerGlobal.oLogger with two strings from EMTsF2yiTkU, so an
 * error is logged instead of escaping the event. Chek_Chrome_Extension returns true when it has
 * undone a check change, and false otherwise.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using ScanEngine;
using ScanEngine.Core;

namespace BrowserCleaner
{
    public partial class frmAddonsNewUI : Form
    {
        public bool LoadSafeListForLikeDatabase()
        {
            // The result stays false unless the table exists and Fill completes, so a failed open,
            // a missing table or any exception all return false.
            bool m_blnFlag = false;
            cData oData = new cData();
            try
            {
                oData.DatabaseName = cBrowserCleanerGlobal.m_AddonWhitelistFileName;
                oData.DatabasePath = cBrowserCleanerGlobal.m_AddonWhitelistPath;
                oData.Password = string.Empty;
                oData.UserName = string.Empty;
                // Creating a missing file lets OpenDatabase run on first use. A new file still has
                // to pass the table check before any rows are read.
                if (!oData.IsDatabaseExists())
                {
                    oData.CreateDatabase();
                }
                if (oData.OpenDatabase())
                {
                    // The select only runs when the named table is present, so a database without
                    // it returns false instead of throwing from Fill.
                    if (oData.IsTableExists(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1865434237 - -915513506) ^ -1512636977)))
                    {
                        SQLiteDataAdapter da = new SQLiteDataAdapter(
                        tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-227359562 + 1772410280) ^ 1543537316), oData.oSQLiteConnection);
                        // Fill adds rows to whatever _dtTable3 already holds, so calling this
                        // again can add the same rows twice unless the table has a primary key.
                        da.Fill(_dtTable3);
                        // This is reached only after Fill returns without an exception.
                        m_blnFlag = true;
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~850387443 ^ -850944386), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-480935798 << 6 ^ -713606618), ex.Message);
            }
            finally
            {
                // This runs on both success and failure, but Close, Dispose and clearing oData
                // happen together, and only when the connection reports Open.
                if (oData.oSQLiteConnection != null && (oData.oSQLiteConnection.State ==
                ConnectionState.Open))
                {
                    oData.oSQLiteConnection.Close();
                    oData.Dispose();
                    oData = null;
                }
            }
            return m_blnFlag;
        }

        private void lblUseDefault_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // The tooltip text is cleared first because one toolTip serves both lblUseDefault
                // and btnCleanInfections, so this keeps a title set elsewhere from showing here.
                toolTip.ToolTipTitle = string.Empty;
                // The localized text appears just below the label: x offset 0 and y = Height + 1,
                // so a 20-pixel-high label puts the tip 21 pixels below its top edge, for 2500 ms.
                toolTip.Show(cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(934471034 + 1307833309) ^ -2051980769)),
                lblUseDefault, 0, lblUseDefault.Height + 1, 2500);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-746832335 ^ -747913661), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1430891025 ^ -1432236389), ex.Message);
            }
        }

        private void lblUseDefault_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Hiding by control removes the tip as soon as the pointer leaves, rather than
                // waiting out the 2500 ms.
                toolTip.Hide(lblUseDefault);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-2097149043 ^ -2095608833), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1112218795 ^ -1113360131), ex.Message);
            }
        }

        private void btnCleanInfections_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                toolTip.ToolTipTitle = string.Empty;
                // Same placement rule as the label tooltip, measured from the button's own height.
                toolTip.Show(cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1865434237 - -915513506) ^ -1512669501)), btnCleanInfections,
                0, btnCleanInfections.Height + 1, 2500);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1674980172)) ^ 1673636670), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1562254850 ^ -1560905216), ex.Message);
            }
        }

        private void btnCleanInfections_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                toolTip.Hide(btnCleanInfections);
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(965088257 ^ 965842035), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1579566067 ^ 1580326863), ex.Message);
            }
        }


        private void chkSetHomePage_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // This only enables Apply. Unchecking does nothing, so Apply stays enabled once
                // either checkbox has been checked.
                if (chkSetHomePage.Checked)
                {
                    btnApply.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1401531672 ^ -1402875238), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2082896905 ^ 2083643507), ex.Message);
            }
        }

        private void chkSetSearchEngine_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSetSearchEngine.Checked)
                {
                    btnApply.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-947459109) ^ 946771031)), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-926537633 + -320776202 ^ -1246749649)), ex.Message);
            }
        }

        private void tvList_MouseClick(object sender, MouseEventArgs e)
        {
            // The hit test uses x = 0 and the click's Y, so a click anywhere along a row's height
            // selects that row's node, even to the right of its text.
            TreeViewHitTestInfo oInfo = GB7P9YpiT2.HitTest(0, e.Y);
            if (oInfo != null)
            {
                if (oInfo.Node != null)
                {
                    GB7P9YpiT2.SelectedNode = oInfo.Node;
                }
            }
        }

        #region Utility Function
        private void frmAddonsNewUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Scanner resources are released before the form closes. An exception is logged
                // and the close still goes ahead.
                DisposeScanner();
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-397945138 ^ -397388100), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(603268148)) ^ -602060940), ex.Message);
            }
        }

        // Chrome infections cleaning
        private bool Chek_Chrome_Extension(TreeViewEventArgs treeargs)
        {
            try
            {
                // Check changes made from code arrive with Action Unknown. Skipping them stops the
                // revert below from re-entering this method and showing the message a second time.
                if (treeargs.Action != TreeViewAction.Unknown)
                {
                    cNodeProperties prop = new cNodeProperties();
                    // The node must have a parent whose Tag is a cNodeProperties. For a root node,
                    // Parent is null, so the exception is logged and false is returned.
                    String parentname = ((cNodeProperties)treeargs.Node.Parent.Tag).DisplayName;
                    // Nodes at least three levels deep are matched on parent and grandparent
                    // names, and nodes at the second level on their own name and parent name.
                    if(treeargs.Node.Parent.Parent != null)
                    {
                        string Grandparentname = ((cNodeProperties)treeargs.Node.Parent.Parent.Tag).DisplayName;

                        if (parentname == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(416210324 ^ -540308836 ^ -955065426) && (Grandparentname == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(588500514)) ^ -587483622) || Grandparentname == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1424673965 ^ 1425887325)))
                        {
                            MessageBoxEx.Show(this, string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1799332851 ^ 1797799633)),
                            cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Stop);

                            // The event comes after the check has already changed, so flipping it
                            // restores the state from before the click.
                            if (treeargs.Node.Checked)
                            {
                                treeargs.Node.Checked = false;
                            }
                            else
                            {
                                treeargs.Node.Checked = true;
                            }
                            // True tells the caller that the change was undone and should not be
                            // acted on.
                            return true;
                        }
                    }
                    else
                    {
                        string name = ((cNodeProperties)treeargs.Node.Tag).DisplayName;
                        if (parentname == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1723261142 ^ 1721853714) || parentname == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-926537633 + -320776202) ^ -1246749531))
                        {
                            // A match only blocks the change when the node has child nodes, so a
                            // childless node with this name can still be toggled.
                            if ((name == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1106918233 ^ -1106098175)) && treeargs.Node.Nodes.Count > 0)
                            {
                                MessageBoxEx.Show(this, string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1180999015 ^ -1181941829)),
                            cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Stop);

                                if (treeargs.Node.Checked)
                                {
                                    treeargs.Node.Checked = false;
                                }
                                else
                                {
                                    treeargs.Node.Checked = true;
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1131609745 ^ 1130725091), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-1444363799 ^ 1442882524), ex.Message);
            }
            // Reached when no rule matched or an exception was logged, meaning the check change
            // stands.
            return false;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            // The base Form dispose runs on both paths so it can release its own resources.
            base.Dispose(disposing);
        }
    }
}
