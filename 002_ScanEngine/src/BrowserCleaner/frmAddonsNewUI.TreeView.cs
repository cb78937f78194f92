/*
 * Code-behind for the add-on tree, home-page and search-engine controls of frmAddonsNewUI. Check
 * clicks in tvList cascade down to child nodes, recompute each ancestor's check state, gray out
 * unchecked rows and enable btnApply. Hovering a row shows a tooltip built from the live
 * per-browser add-on lists held by ODsPOIcUAj, falling back to the _dtAddons table through the
 * lookup helpers at the top. Two link handlers collect a list of running processes before
 * resetting the home page or reloading the list. Every method logs and swallows its own
 * exceptions.
 */
using Microsoft.Win32;
using ScanEngine;
using ScanEngine.Core;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BrowserCleaner
{
	public partial class frmAddonsNewUI : Form
	{
		/// <summary>
		/// Returns one column of the first _dtAddons-style row matching name, add-on type and
		/// browser, or an empty string when the table is null or empty, nothing matches, or the
		/// lookup throws. Convert.ToString turns a DBNull cell into an empty string too.
		/// </summary>
		private string GetBackupFileNameToRestore(DataTable oTable, string sName, int nAddonType, int nBrowser)
		{
			string text = string.Empty;
			try
			{
				if (oTable != null)
				{
					if (oTable.Rows.Count > 0)
					{
						// The name is spliced straight into the DataTable.Select filter, so one
						// fixed string in it is rewritten to another first. A null sName throws
						// here; the catch logs it and the method returns an empty string.
						sName = sName.Replace(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-419682219 << 5 ^ -544163952), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1313565168 - 1223430970) ^ 1759484846));
						// The filter is fixed text joined with sName, then the add-on type number,
						// then the browser number.
						DataRow[] array = oTable.Select(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1443090462 + 2018097826) ^ -832954370) + sName + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1747081524 - 478245951) ^ 2068555733) + nAddonType + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2123649077 ^ 2122564937) + nBrowser);
						if (array != null && array.Length > 0)
						{
							// When several rows match, only the first one counts.
							text = Convert.ToString(array[0][tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1526483858 ^ -1525401256)]);
						}
						array = null;
					}
				}
			}
			catch (Exception ex)
			{
				// Logging is the only failure signal; callers just see the empty default.
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1623038220 ^ -1893293943 ^ -275990025), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1720622389 ^ -1721305263), ex.Message);
			}
			return text;
		}

		/// <summary>
		/// Same filter as GetBackupFileNameToRestore, but returns the whole first matching row so
		/// callers can read any column. Returns null for a null or empty table, no match, or an
		/// exception.
		/// </summary>
		private DataRow GetAddonDetailToRestore(DataTable oTable, string sName, int nAddonType, int nBrowser)
		{
			DataRow result = null;
			try
			{
				if (oTable != null)
				{
					if (oTable.Rows.Count > 0)
					{
						// Uses the same fixed-string rewrite as GetBackupFileNameToRestore, so
						// both helpers match the same rows for the same name.
						sName = sName.Replace(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(416210324 ^ -540308836 ^ -955192776), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(536736701 ^ 535489221));
						DataRow[] array = oTable.Select(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1216357645 ^ 1217900595) + sName + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-(-1955968834) ^ 1954685466) + nAddonType + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1442760589 + 1476043599 ^ 32263870) + nBrowser);
						if (array != null && array.Length > 0)
						{
							// Later matches are ignored, so duplicate rows give the first row's
							// details.
							result = array[0];
						}
						array = null;
					}
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-1298494791 ^ 1299379508), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1704318935 ^ -1703035397), ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Runs for every check change, whether made by the user or set in code.
		/// </summary>
		private void tvList_AfterCheck(object sender, TreeViewEventArgs e)
		{
			try
			{
				// When Chek_Chrome_Extension returns true, the handler stops before btnApply is
				// enabled or any cascading happens.
				if (Chek_Chrome_Extension(e))
				{
					return;
				}
				// Any check change, including ones set in code during cascading, marks the form as
				// having pending changes.
				if (!btnApply.Enabled)
				{
					btnApply.Enabled = true;
				}
				// WinForms reports Checked changes made in code with TreeViewAction.Unknown.
				// Cascading only on user actions stops the Checked assignments in
				// CheckAllChildNodes and CheckUncheckAllParentNodes from re-entering this cascade.
				if (e.Action != TreeViewAction.Unknown)
				{
					if (e.Node.Nodes != null && e.Node.Nodes.Count > 0)
					{
						// Pushes the new state down to all descendants.
						CheckAllChildNodes(e.Node, e.Node.Checked);
					}
					if (e.Node.Parent != null)
					{
						// Goes up the tree, because a parent's state depends on all of its
						// children.
						CheckUncheckAllParentNodes(e.Node.Parent, e.Node.Checked);
					}
					if (!e.Node.Checked)
					{
						// Unchecked rows are drawn gray (108,108,108) and checked rows black. The
						// child helper applies the same colors, but parents updated upward are not
						// recolored here.
						e.Node.ForeColor = Color.FromArgb(108, 108, 108);
					}
					else
					{
						e.Node.ForeColor = Color.Black;
					}
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(216454540)) ^ -217142778), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(2082896905 ^ 2083645965), ex.Message);
			}
		}

		/// <summary>
		/// Recursive, depth first. Sets every descendant to nodeChecked and recolors it. Each
		/// assignment raises AfterCheck with Action Unknown, so only the Apply-enabling part of
		/// that handler runs for these nodes.
		/// </summary>
		private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
		{
			try
			{
				foreach (TreeNode node in treeNode.Nodes)
				{
					node.Checked = nodeChecked;
					if (!node.Checked)
					{
						node.ForeColor = Color.FromArgb(108, 108, 108);
					}
					else
					{
						node.ForeColor = Color.Black;
					}
					// Recursion stops at leaves, so nesting depth sets the call depth.
					if (node.Nodes.Count > 0)
					{
						CheckAllChildNodes(node, nodeChecked);
					}
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1069202580 ^ -1068317922), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1668700995 ^ -1667353961), ex.Message);
			}
		}

		/// <summary>
		/// Walks from the given node up to the root. A node with children becomes checked only when
		/// all of its direct children are checked. The nodeChecked argument only passes along
		/// unchanged to the next call.
		/// </summary>
		private void CheckUncheckAllParentNodes(TreeNode treeNode, bool nodeChecked)
		{
			try
			{
				if (treeNode.Nodes.Count > 0)
				{
					// Example: a parent with 3 children, 2 of them checked, gives num 2, which is
					// not 3, so the parent is unchecked. With all 3 checked it becomes checked.
					int num = 0;
					foreach (TreeNode node in treeNode.Nodes)
					{
						if (node.Checked)
						{
							num++;
						}
					}
					if (num == treeNode.Nodes.Count)
					{
						treeNode.Checked = true;
					}
					else
					{
						treeNode.Checked = false;
					}
				}
				// The level above is recomputed after this node's new state, so changes spread in
				// order from the bottom up to the root.
				if (treeNode.Parent != null)
				{
					CheckUncheckAllParentNodes(treeNode.Parent, nodeChecked);
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1180999015 ^ -1181949205), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(870732926 >> 5 ^ 25732337), ex.Message);
			}
		}

		/// <summary>
		/// Resets the home page to an empty value, then reports the result. The text lists a fixed
		/// message line for each of five processes found running.
		/// </summary>
		private void lblUseDefault_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				string text = string.Empty;
				// Each check adds one fixed line plus a newline. The collected text decides which
				// message is shown later.
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-455600160 ^ -456192558)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1623038220 ^ -1893293943 ^ -275988983) + Environment.NewLine;
				}
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1451986158 ^ 2076642126 ^ -760978918)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-1298494791 ^ 1299378932) + Environment.NewLine;
				}
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1757083132 ^ 1756229540)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(627601655 ^ 629143347) + Environment.NewLine;
				}
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1704318935 ^ -1703071167)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1216357645 ^ 1217897199) + Environment.NewLine;
				}
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1521556212 + 1266820562) ^ -1507566928)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1194530280 >> 6 ^ 17517479) + Environment.NewLine;
				}
				// For a registered, unexpired product the IE home-page monitor shield is turned
				// off before the change. Otherwise the shield could react to the program's own
				// reset.
				if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
				{
					cGlobal.oScanSettings.SetShieldSettings(cEnums.eShieldType.IEHomePageMonitor, false);
				}
				// Passing string.Empty selects the reset. What that resets to is decided inside
				// SetHomePage.
				ODsPOIcUAj.SetHomePage(string.Empty);
				string text2 = string.Empty;
				// Non-empty text fills the placeholder of one resource message. Empty text picks a
				// different resource message with no process list.
				text2 = ((!string.IsNullOrEmpty(text)) ? string.Format(cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1668700995 ^ -1667355459)), text) : cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(588500514)) ^ -587482630)));
				MessageBoxEx.Show(this, text2, cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// The text box is reloaded from the stored value rather than set directly, so it
				// shows what SetHomePage actually wrote.
				txtHomePage.Text = ODsPOIcUAj.GetHomePage();
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-366248360 ^ -365101526), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1881735812 ^ -1883149322), ex.Message);
			}
			finally
			{
				// Runs even after an exception, so the shield switched off above is turned back on
				// under the same registration test.
				if (cGlobal.cRegDetails.IsRegistered && !cGlobal.cRegDetails.IsExpired)
				{
					cGlobal.oScanSettings.SetShieldSettings(cEnums.eShieldType.IEHomePageMonitor, true);
				}
			}
		}

		/// <summary>
		/// Collects the same kind of running-process lines as the home-page reset and passes the
		/// text to LoadList, which rebuilds the list. An empty string means none of the five
		/// processes was found.
		/// </summary>
		private void lnkRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				string text = string.Empty;
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1180999015 ^ -1181976405)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(514275997 ^ 514899217) + Environment.NewLine;
				}
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-78648214 ^ -78055892)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-77901414 ^ -78850520) + Environment.NewLine;
				}
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(533012207 ^ 533857463)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1325223323 ^ 1324010079) + Environment.NewLine;
				}
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-208356474 - -524834382) ^ 315231164)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1521556212 + 1266820562) ^ -1507539164) + Environment.NewLine;
				}
				if (cBrowserCleanerGlobal.IsProcessRunning(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(15825961)) ^ -15099487)))
				{
					text = text + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1704318935 ^ -1703039015) + Environment.NewLine;
				}
				LoadList(text);
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-366248360 ^ -365101526), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(901384715 ^ 900570315), ex.Message);
			}
		}

		/// <summary>
		/// Builds and shows a tooltip for the row under the mouse. _iTooltipNodeTop and
		/// _iTooltipNodeBottom remember the vertical band of the last accepted row.
		/// </summary>
		private void tvList_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				// While the pointer stays inside the remembered band nothing is recomputed, so
				// moving along one row does not re-show the tooltip on every mouse move.
				if ((e.Y < _iTooltipNodeTop || e.Y > _iTooltipNodeBottom) ? true : false)
				{
					// Hit-testing at x = 0 finds the row by height alone. The horizontal position
					// is checked separately below.
					TreeViewHitTestInfo treeViewHitTestInfo = GB7P9YpiT2.HitTest(0, e.Y);
					if (treeViewHitTestInfo != null && treeViewHitTestInfo.Node != null)
					{
						int textWidth = 0;
						if (treeViewHitTestInfo.Node.Tag != null)
						{
							cNodeProperties cNodeProperties = (cNodeProperties)treeViewHitTestInfo.Node.Tag;
							textWidth = cNodeProperties.TextWidth;
						}
						// The accepted x range is the node bounds widened to the right by the
						// TextWidth stored in its cNodeProperties tag. Example: Bounds.X 40, Width
						// 100, TextWidth 30 accepts x from 40 to 170.
						if (e.X > treeViewHitTestInfo.Node.Bounds.X + treeViewHitTestInfo.Node.Bounds.Width + textWidth || e.X < treeViewHitTestInfo.Node.Bounds.X)
						{
							return;
						}
						// The band is stored only after the x test passes, and even when no
						// tooltip text results. A later move within a row with no tooltip text
						// therefore does nothing.
						_iTooltipNodeTop = treeViewHitTestInfo.Node.Bounds.Top;
						_iTooltipNodeBottom = treeViewHitTestInfo.Node.Bounds.Bottom;
						string text = string.Empty;
						string enumDescription = string.Empty;
						string text2 = string.Empty;
						if (treeViewHitTestInfo.Node.Tag != null)
						{
							text2 = ((cNodeProperties)treeViewHitTestInfo.Node.Tag).DisplayName;
						}
						// The tree has three levels. Level 0 nodes are named with a browser
						// number, level 1 with an add-on type number, and level 2 nodes are
						// individual add-ons. The parent and grandparent Name values are parsed
						// back into these enums.
						if (treeViewHitTestInfo.Node.Level == 2)
						{
							string text3 = string.Empty;
							string text4 = string.Empty;
							string text5 = string.Empty;
							enumAddonType enumAddonType = (enumAddonType)Convert.ToInt32(treeViewHitTestInfo.Node.Parent.Name);
							enumBrowser enumBrowser = (enumBrowser)Convert.ToInt32(treeViewHitTestInfo.Node.Parent.Parent.Name);
							enumDescription = cBrowserCleanerGlobal.GetEnumDescription(enumBrowser);
							// The key combines the display name with the add-on type and indexes
							// every per-browser list below.
							string keyFromNameAndType = ODsPOIcUAj.GetKeyFromNameAndType(text2, enumAddonType);
							switch (enumBrowser)
							{
							case enumBrowser.InternetExplorer:
								// A live add-on uses the first detail entry under its key. If the
								// key is missing, only the publisher comes from _dtAddons and the
								// status is a fixed resource string.
								if (ODsPOIcUAj.IEAddonList.ContainsKey(keyFromNameAndType))
								{
									// The IE branch reads no description, so IE tooltips never get
									// a description line.
									cAddonDetailIE cAddonDetailIE4 = ODsPOIcUAj.IEAddonList[keyFromNameAndType][0];
									text3 = cAddonDetailIE4.Publisher;
									text5 = ((!cAddonDetailIE4.AddonEnabled) ? cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1623038220 ^ -1893293943 ^ -275048545)) : cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-1188064758 ^ 1188052999)));
								}
								else
								{
									if (_dtAddons != null)
									{
										DataRow addonDetailToRestore = GetAddonDetailToRestore(_dtAddons, text2, (int)enumAddonType, (int)enumBrowser);
										if (addonDetailToRestore != null)
										{
											text3 = Convert.ToString(addonDetailToRestore[tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1213699818 ^ 619875790 ^ -1823492866)]);
										}
									}
									text5 = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1179074638 ^ -1179698446));
								}
								break;
							case enumBrowser.Firefox:
								if (ODsPOIcUAj.FFAddonList.ContainsKey(keyFromNameAndType))
								{
									cAddonDetailFF cAddonDetailFF = ODsPOIcUAj.FFAddonList[keyFromNameAndType][0];
									text3 = cAddonDetailFF.Publisher;
									text4 = cAddonDetailFF.Description;
									text5 = ((!cAddonDetailFF.AddonEnabled) ? cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1873212123 ^ 1873206465)) : cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1600915742 ^ -567625049 ^ 2126078391)));
									// When AppDisabled equals a fixed string, a separate status
									// message replaces the enabled or disabled text.
									if (cAddonDetailFF.AppDisabled == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1069202580 ^ -1069201370))
									{
										text5 = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-208356474 - -524834382) ^ 315266242));
									}
								}
								else
								{
									if (_dtAddons != null)
									{
										DataRow addonDetailToRestore2 = GetAddonDetailToRestore(_dtAddons, text2, (int)enumAddonType, (int)enumBrowser);
										if (addonDetailToRestore2 != null)
										{
											text3 = Convert.ToString(addonDetailToRestore2[tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(659811833 >> 3 ^ 83832217)]);
										}
									}
									text5 = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1649642342 ^ 1648627238));
								}
								break;
							case enumBrowser.GoogleChrome:
								if (ODsPOIcUAj.GoogleChromeAddonList.ContainsKey(keyFromNameAndType))
								{
									cAddonDetailGoogleChrome cAddonDetailGoogleChrome = ODsPOIcUAj.GoogleChromeAddonList[keyFromNameAndType][0];
									text3 = cAddonDetailGoogleChrome.Publisher;
									text4 = cAddonDetailGoogleChrome.Description;
									text5 = ((!cAddonDetailGoogleChrome.AddonEnabled) ? cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(823452472 ^ 823446818)) : cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1720622389 ^ -1720627399)));
								}
								else
								{
									if (_dtAddons != null)
									{
										DataRow addonDetailToRestore3 = GetAddonDetailToRestore(_dtAddons, text2, (int)enumAddonType, (int)enumBrowser);
										if (addonDetailToRestore3 != null)
										{
											text3 = Convert.ToString(addonDetailToRestore3[tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-77901414 ^ -78773828)]);
										}
									}
									text5 = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-941119366 ^ -940561094));
								}
								break;
							case enumBrowser.Opera:
								if (ODsPOIcUAj.OperaAddonList.ContainsKey(keyFromNameAndType))
								{
									cAddonDetailOpera cAddonDetailOpera = ODsPOIcUAj.OperaAddonList[keyFromNameAndType][0];
									text3 = cAddonDetailOpera.Publisher;
									text4 = cAddonDetailOpera.Description;
									text5 = ((!cAddonDetailOpera.AddonEnabled) ? cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1341711527 ^ -1341704893)) : cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1623038220 ^ -1893293943 ^ -275049353)));
								}
								else
								{
									if (_dtAddons != null)
									{
										DataRow addonDetailToRestore4 = GetAddonDetailToRestore(_dtAddons, text2, (int)enumAddonType, (int)enumBrowser);
										if (addonDetailToRestore4 != null)
										{
											text3 = Convert.ToString(addonDetailToRestore4[tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1881735812 ^ -1883001510)]);
										}
									}
									text5 = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(816363420 ^ 817836764));
								}
								break;
							case enumBrowser.Safari:
								if (ODsPOIcUAj.SafariAddonList.ContainsKey(keyFromNameAndType))
								{
									cAddonDetailSafari cAddonDetailSafari = ODsPOIcUAj.SafariAddonList[keyFromNameAndType][0];
									text3 = cAddonDetailSafari.Publisher;
									text4 = cAddonDetailSafari.Description;
									text5 = ((!cAddonDetailSafari.AddonEnabled) ? cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(972860915 ^ 972850153)) : cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1668700995 ^ -1668708017)));
								}
								else
								{
									if (_dtAddons != null)
									{
										DataRow addonDetailToRestore5 = GetAddonDetailToRestore(_dtAddons, text2, (int)enumAddonType, (int)enumBrowser);
										if (addonDetailToRestore5 != null)
										{
											text3 = Convert.ToString(addonDetailToRestore5[tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1899684579 ^ 722704386 ^ 1513892551)]);
										}
									}
									text5 = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-631123979 ^ -61384615 ^ 639701740));
								}
								// A browser value outside these five cases leaves publisher,
								// description and status empty.
								break;
							}
							text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(816363420 ^ 817756228)) + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1167010205 ^ 1167638381) + text2 + Environment.NewLine;
							// An empty publisher is replaced by a default resource string, so the
							// publisher line always appears. The description and status lines
							// appear only when they are non-empty.
							if (string.IsNullOrEmpty(text3))
							{
								text3 = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1430891025 ^ -1432177155));
							}
							text = text + cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-455600160 ^ -456338140)) + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1136185980 ^ 1135559820) + text3 + Environment.NewLine;
							if (!string.IsNullOrEmpty(text4))
							{
								text = text + cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(965088257 ^ 965837561)) + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(859119163 + -204953382 ^ 652890597) + text4 + Environment.NewLine;
							}
							if (!string.IsNullOrEmpty(text5))
							{
								// The status line uses a fixed format string with a label resource
								// and the status text.
								text = text + string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-300554159 ^ -301826237), cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1325223323 ^ 1323947035)), text5) + Environment.NewLine;
							}
						}
						else if (treeViewHitTestInfo.Node.Level == 1 && treeViewHitTestInfo.Node.Nodes.Count > 0)
						{
							enumDescription = cBrowserCleanerGlobal.GetEnumDescription((enumBrowser)Convert.ToInt32(treeViewHitTestInfo.Node.Parent.Name));
							int count = treeViewHitTestInfo.Node.Nodes.Count;
							int num = 0;
							foreach (TreeNode node in treeViewHitTestInfo.Node.Nodes)
							{
								if (node.Checked)
								{
									num++;
								}
							}
							text = cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1649642342 ^ 1648735504)) + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(1443090462 + 2018097826) ^ -832955344) + text2 + Environment.NewLine;
							text = text + cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-397945138 ^ -397935812)) + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1470256946 << 1 ^ -1353500524) + num + Environment.NewLine;
							text = text + cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-638020214 ^ -638771314)) + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-(-1076274193) ^ 1077043779) + count + Environment.NewLine;
						}
						// Level 0 rows, and level 1 rows with no children, produce no text and no
						// tooltip.
						if (!string.IsNullOrEmpty(text))
						{
							toolTip.ToolTipTitle = enumDescription;
							// The tooltip appears 100 pixels in, at the bottom edge of the row,
							// for 2500 milliseconds, titled with the browser's enum description.
							toolTip.Show(text, GB7P9YpiT2, 100, _iTooltipNodeBottom, 2500);
						}
					}
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(267519511 >> 4 ^ 15245331), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1652372514 ^ 1651155716), ex.Message);
			}
		}

		private void tvList_MouseLeave(object sender, EventArgs e)
		{
			try
			{
				// Hides the tooltip but does not reset the remembered band.
				toolTip.Hide(GB7P9YpiT2);
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(15825961)) ^ -15137883), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1451986158 ^ 2076642126 ^ -760942826), ex.Message);
			}
		}

		/// <summary>
		/// Changing the search engine only marks the form as having pending changes. The choice is
		/// read elsewhere.
		/// </summary>
		private void cmbSearchEngines_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				btnApply.Enabled = true;
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1462990784 ^ -1462040526), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1955968834)) ^ 1954684978), ex.Message);
			}
		}
	}
}
