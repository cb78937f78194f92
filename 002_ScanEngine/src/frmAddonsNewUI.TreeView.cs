/*
 * Keeps a three-level browser addon tree (browser, addon-type category, addon) in step with the
 * user, and cleans and rescans the addons it lists. Check changes cascade down to children and up
 * to ancestors, recolor nodes and enable the Apply button. Hover tooltips read the live scan held
 * in gclass26_0, or a row of dataTable_0 when the addon is no longer found there. Several handlers
 * first list which browser processes are running and pass that list on, or refuse to clean while
 * any is open. ScanAddons replaces gclass26_0 with a fresh scan object, which the tooltip and
 * cleaning code read afterward.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Management;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Web.Services;
using ASP;
using ScanEngine.Core;

public partial class frmAddonsNewUI : Form
{
	/// <summary>
	/// Returns the backupfilepath of the first row in addons that matches name, type and browser.
	/// It returns an empty string when the table is null or empty, when nothing matches, or when
	/// the lookup throws, in which case the error is logged.
	/// </summary>
	private string GetBackupFileNameToRestore(DataTable addons, string addonName, int addonType, int browser)
	{
		string result = string.Empty;
		try
		{
			if (addons != null && addons.Rows.Count > 0)
			{
				// Single quotes are doubled so the name stays one string literal in the Select
				// filter; for example O'Reilly becomes O''Reilly.
				addonName = addonName.Replace("'", "''");
				// Builds a filter such as AddonName='Toolbar' and AddonType=2 and browser=1; when
				// several rows match, only rows[0] is used.
				DataRow[] rows = addons.Select(string.Concat(new object[]
				{
					"AddonName='",
					addonName,
					"' and AddonType=",
					addonType,
					" and browser=",
					browser
				}));
				if (rows != null && rows.Length > 0)
				{
					result = Convert.ToString(rows[0]["backupfilepath"]);
				}
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "GetBackupFileNameToRestore", ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Same lookup as GetBackupFileNameToRestore, but it returns the whole first matching row, or
	/// null on no match, an empty table or an exception. The tooltip code reads Publisher from this
	/// row for addons the live scan no longer holds.
	/// </summary>
	private DataRow GetAddonDetailToRestore(DataTable addons, string addonName, int addonType, int browser)
	{
		DataRow result = null;
		try
		{
			if (addons != null && addons.Rows.Count > 0)
			{
				addonName = addonName.Replace("'", "''");
				DataRow[] rows = addons.Select(string.Concat(new object[]
				{
					"AddonName='",
					addonName,
					"' and AddonType=",
					addonType,
					" and browser=",
					browser
				}));
				if (rows != null && rows.Length > 0)
				{
					result = rows[0];
				}
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "GetAddonDetailToRestore", ex.Message);
		}
		return result;
	}

	private void tvList_AfterCheck(object sender, TreeViewEventArgs e)
	{
		try
		{
			// Change handling only runs when method_41 returns false for this event.
			if (!this.method_41(e))
			{
				// Every check change that passes method_41 enables Apply, including the
				// programmatic ones raised by the cascades below.
				if (!this.btnApply.Enabled)
				{
					this.btnApply.Enabled = true;
				}
				// Setting Checked in code raises AfterCheck again with TreeViewAction.Unknown.
				// Skipping those events stops the child and parent cascades from re-entering this
				// handler and looping.
				if (e.Action != TreeViewAction.Unknown)
				{
					if (e.Node.Nodes != null && e.Node.Nodes.Count > 0)
					{
						this.CheckAllChildNodes(e.Node, e.Node.Checked);
					}
					if (e.Node.Parent != null)
					{
						this.CheckUncheckAllParentNodes(e.Node.Parent, e.Node.Checked);
					}
					if (!e.Node.Checked)
					{
						// Unchecked nodes are drawn grey (108,108,108) and checked nodes black.
						// Parents changed by CheckUncheckAllParentNodes keep whatever color they
						// had.
						e.Node.ForeColor = Color.FromArgb(108, 108, 108);
					}
					else
					{
						e.Node.ForeColor = Color.Black;
					}
				}
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "tvList_AfterCheck", ex.Message);
		}
	}

	/// <summary>
	/// Sets every descendant of parentNode to isChecked, depth first, and colors each one as the
	/// AfterCheck handler would.
	/// </summary>
	private void CheckAllChildNodes(TreeNode parentNode, bool isChecked)
	{
		try
		{
			foreach (TreeNode childNode in parentNode.Nodes)
			{
				// This assignment raises AfterCheck with an Unknown action, so that handler only
				// enables Apply; the coloring and the recursion are done here instead.
				childNode.Checked = isChecked;
				if (!childNode.Checked)
				{
					childNode.ForeColor = Color.FromArgb(108, 108, 108);
				}
				else
				{
					childNode.ForeColor = Color.Black;
				}
				if (childNode.Nodes.Count > 0)
				{
					this.CheckAllChildNodes(childNode, isChecked);
				}
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "CheckAllChildNodes", ex.Message);
		}
	}

	/// <summary>
	/// Recomputes each ancestor's check from its own children, walking up to the root. A node ends
	/// up checked only if all of its children are checked.
	/// </summary>
	private void CheckUncheckAllParentNodes(TreeNode parentNode, bool isChecked)
	{
		try
		{
			if (parentNode.Nodes.Count > 0)
			{
				int checkedCount = 0;
				foreach (TreeNode childNode in parentNode.Nodes)
				{
					if (childNode.Checked)
					{
						checkedCount++;
					}
				}
				// Example: with 3 children of which 2 are checked, the parent is unchecked. On the
				// next level up, that unchecked parent then counts against the grandparent.
				if (checkedCount == parentNode.Nodes.Count)
				{
					parentNode.Checked = true;
				}
				else
				{
					parentNode.Checked = false;
				}
			}
			// Each ancestor is evaluated only after the level below it has been updated, so the
			// counts at every level see the new state.
			if (parentNode.Parent != null)
			{
				this.CheckUncheckAllParentNodes(parentNode.Parent, isChecked);
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "CheckUncheckAllParentNodes", ex.Message);
		}
	}

	/// <summary>
	/// Resets settings through gclass26_0.method_44, tells the user which browsers are open, and
	/// reloads the home page box from method_42. Under a condition, the IE home page monitor shield
	/// is switched off around the reset.
	/// </summary>
	private void lblUseDefault_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			// Errors are caught and logged in the inner block, so the outer finally can still
			// switch the monitor back on.
			try
			{
				string openBrowsers = string.Empty;
				// Process names are tested in a fixed order, and each running one adds a display
				// name and a newline. For example, Firefox and Chrome running give "Firefox" +
				// NewLine + "Google Chrome" + NewLine.
				if (GClass82.smethod_2("iexplore"))
				{
					openBrowsers = openBrowsers + "Internet Explorer" + Environment.NewLine;
				}
				if (GClass82.smethod_2("firefox"))
				{
					openBrowsers = openBrowsers + "Firefox" + Environment.NewLine;
				}
				if (GClass82.smethod_2("chrome"))
				{
					openBrowsers = openBrowsers + "Google Chrome" + Environment.NewLine;
				}
				if (GClass82.smethod_2("opera"))
				{
					openBrowsers = openBrowsers + "Opera" + Environment.NewLine;
				}
				if (GClass82.smethod_2("safari"))
				{
					openBrowsers = openBrowsers + "Safari" + Environment.NewLine;
				}
				// The monitor is disabled before method_44 runs, and only under the same condition
				// that the finally block uses to re-enable it.
				if (GClass52.GClass53.smethod_0() && !GClass52.GClass53.smethod_4())
				{
					GClass52.cScanSettings_0.SetShieldSettings(cEnums.eShieldType.IEHomePageMonitor, false);
				}
				this.gclass26_0.method_44(string.Empty);
				string message = string.Empty;
				// When any browser is open, its names are formatted into IDS_BC_AFTER_MSG;
				// otherwise the plain apply message is shown.
				if (!string.IsNullOrEmpty(openBrowsers))
				{
					message = string.Format(cResourceManager.LoadString("IDS_BC_AFTER_MSG"), openBrowsers);
				}
				else
				{
					message = cResourceManager.LoadString("IDS_BC_APPLYMESSAGE");
				}
				MessageBoxEx.Show(this, message, GClass52.smethod_64(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.txtHomePage.Text = this.gclass26_0.method_42();
			}
			catch (Exception ex)
			{
				GClass82.gclass48_0.method_11("frmAddonsNewUI", "lblUseDefault_LinkClicked", ex.Message);
			}
		}
		finally
		{
			// The condition is evaluated again here rather than remembered from before, so the
			// monitor is turned back on whenever it holds now.
			if (GClass52.GClass53.smethod_0() && !GClass52.GClass53.smethod_4())
			{
				GClass52.cScanSettings_0.SetShieldSettings(cEnums.eShieldType.IEHomePageMonitor, true);
			}
		}
	}

	/// <summary>
	/// Builds the same open-browser list as the other handlers and hands it to method_13.
	/// </summary>
	private void lnkRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		try
		{
			string openBrowsers = string.Empty;
			if (GClass82.smethod_2("iexplore"))
			{
				openBrowsers = openBrowsers + "Internet Explorer" + Environment.NewLine;
			}
			if (GClass82.smethod_2("firefox"))
			{
				openBrowsers = openBrowsers + "Firefox" + Environment.NewLine;
			}
			if (GClass82.smethod_2("chrome"))
			{
				openBrowsers = openBrowsers + "Google Chrome" + Environment.NewLine;
			}
			if (GClass82.smethod_2("opera"))
			{
				openBrowsers = openBrowsers + "Opera" + Environment.NewLine;
			}
			if (GClass82.smethod_2("safari"))
			{
				openBrowsers = openBrowsers + "Safari" + Environment.NewLine;
			}
			this.method_13(openBrowsers);
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "lnkRefresh_LinkClicked", ex.Message);
		}
	}

	private void tvList_MouseMove(object sender, MouseEventArgs e)
	{
		try
		{
			// int_4 and int_5 hold the top and bottom of the row whose tooltip was last shown.
			// Moving inside that band does nothing, so the tooltip is not rebuilt on every pixel.
			if (e.Y < this.int_4 || e.Y > this.int_5)
			{
				string toolTipText = string.Empty;
				string displayName = string.Empty;
				string toolTipTitle = string.Empty;
				int extraWidth = 0;
				// The hit test uses x = 0, so the row is found from the pointer's height alone;
				// the horizontal position is checked against the node bounds below.
				TreeViewHitTestInfo hitInfo = this.tvList.HitTest(0, e.Y);
				if (hitInfo != null && hitInfo.Node != null)
				{
					if (hitInfo.Node.Tag != null)
					{
						GClass0 nodeInfo = (GClass0)hitInfo.Node.Tag;
						// The tag's method_0 value widens the hover zone to the right. For
						// example, bounds X=40, Width=100 and method_0 returning 20 give a zone of
						// 40 ≤ X ≤ 160.
						extraWidth = nodeInfo.method_0();
					}
					Rectangle bounds;
					if (e.X <= hitInfo.Node.Bounds.X + hitInfo.Node.Bounds.Width + extraWidth)
					{
						int x = e.X;
						bounds = hitInfo.Node.Bounds;
						if (x >= bounds.X)
						{
							bounds = hitInfo.Node.Bounds;
							// The band is stored only once the pointer is inside the zone, so
							// moving beside a node keeps testing it on each move.
							this.int_4 = bounds.Top;
							bounds = hitInfo.Node.Bounds;
							this.int_5 = bounds.Bottom;
							toolTipText = string.Empty;
							toolTipTitle = string.Empty;
							displayName = string.Empty;
							if (hitInfo.Node.Tag != null)
							{
								GClass0 taggedInfo = (GClass0)hitInfo.Node.Tag;
								displayName = taggedInfo.DisplayName;
							}
							// An addon node's parent name parses as the addon type and its
							// grandparent name as the browser; a non-numeric name throws, and the
							// error is logged.
							if (hitInfo.Node.Level == 2)
							{
								string publisher = string.Empty;
								string description = string.Empty;
								string status = string.Empty;
								GEnum36 addonType = (GEnum36)Convert.ToInt32(hitInfo.Node.Parent.Name);
								GEnum37 browser = (GEnum37)Convert.ToInt32(hitInfo.Node.Parent.Parent.Name);
								toolTipTitle = GClass82.smethod_4(browser);
								// The key built from display name and type indexes the per-browser
								// dictionary, and the first addon in the matching list is
								// described.
								string addonKey = this.gclass26_0.method_32(displayName, addonType);
								switch (browser)
								{
								// Each case reads publisher and enabled state from the live scan;
								// every browser except IE also reads a description. A key that is
								// not found means the addon is gone, so its publisher comes from
								// dataTable_0 and its status reads removed.
								case GEnum37.const_1:
									if (this.gclass26_0.method_20().ContainsKey(addonKey))
									{
										GClass33 ieAddon = this.gclass26_0.method_20()[addonKey][0];
										publisher = ieAddon.method_10();
										if (ieAddon.method_14())
										{
											status = cResourceManager.LoadString("IDS_SHIELD_ENABLED");
										}
										else
										{
											status = cResourceManager.LoadString("IDS_SHIELD_DISABLED");
										}
									}
									else
									{
										if (this.dataTable_0 != null)
										{
											DataRow removedRow = this.GetAddonDetailToRestore(this.dataTable_0, displayName, (int)addonType, (int)browser);
											if (removedRow != null)
											{
												publisher = Convert.ToString(removedRow["Publisher"]);
											}
										}
										status = cResourceManager.LoadString("IDS_BC_REMOVED");
									}
									break;
								case GEnum37.const_2:
									if (this.gclass26_0.method_19().ContainsKey(addonKey))
									{
										GClass11 firefoxAddon = this.gclass26_0.method_19()[addonKey][0];
										publisher = firefoxAddon.method_12();
										description = firefoxAddon.method_10();
										if (firefoxAddon.method_32())
										{
											status = cResourceManager.LoadString("IDS_SHIELD_ENABLED");
										}
										else
										{
											status = cResourceManager.LoadString("IDS_SHIELD_DISABLED");
										}
										// For Firefox, a method_24 value of "1" overrides the
										// enabled or disabled status with the incompatible text.
										if (firefoxAddon.method_24() == "1")
										{
											status = cResourceManager.LoadString("IDS_BC_INCOMPATIBLE");
										}
									}
									else
									{
										if (this.dataTable_0 != null)
										{
											DataRow removedRow = this.GetAddonDetailToRestore(this.dataTable_0, displayName, (int)addonType, (int)browser);
											if (removedRow != null)
											{
												publisher = Convert.ToString(removedRow["Publisher"]);
											}
										}
										status = cResourceManager.LoadString("IDS_BC_REMOVED");
									}
									break;
								case GEnum37.const_3:
									if (this.gclass26_0.method_21().ContainsKey(addonKey))
									{
										GClass55 chromeAddon = this.gclass26_0.method_21()[addonKey][0];
										publisher = chromeAddon.method_16();
										description = chromeAddon.method_18();
										if (chromeAddon.method_28())
										{
											status = cResourceManager.LoadString("IDS_SHIELD_ENABLED");
										}
										else
										{
											status = cResourceManager.LoadString("IDS_SHIELD_DISABLED");
										}
									}
									else
									{
										if (this.dataTable_0 != null)
										{
											DataRow removedRow = this.GetAddonDetailToRestore(this.dataTable_0, displayName, (int)addonType, (int)browser);
											if (removedRow != null)
											{
												publisher = Convert.ToString(removedRow["Publisher"]);
											}
										}
										status = cResourceManager.LoadString("IDS_BC_REMOVED");
									}
									break;
								case GEnum37.const_4:
									if (this.gclass26_0.method_22().ContainsKey(addonKey))
									{
										GClass4 operaAddon = this.gclass26_0.method_22()[addonKey][0];
										publisher = operaAddon.method_14();
										description = operaAddon.method_20();
										if (operaAddon.method_26())
										{
											status = cResourceManager.LoadString("IDS_SHIELD_ENABLED");
										}
										else
										{
											status = cResourceManager.LoadString("IDS_SHIELD_DISABLED");
										}
									}
									else
									{
										if (this.dataTable_0 != null)
										{
											DataRow removedRow = this.GetAddonDetailToRestore(this.dataTable_0, displayName, (int)addonType, (int)browser);
											if (removedRow != null)
											{
												publisher = Convert.ToString(removedRow["Publisher"]);
											}
										}
										status = cResourceManager.LoadString("IDS_BC_REMOVED");
									}
									break;
								case GEnum37.const_5:
									if (this.gclass26_0.method_23().ContainsKey(addonKey))
									{
										GClass83 safariAddon = this.gclass26_0.method_23()[addonKey][0];
										publisher = safariAddon.method_10();
										description = safariAddon.method_14();
										if (safariAddon.method_22())
										{
											status = cResourceManager.LoadString("IDS_SHIELD_ENABLED");
										}
										else
										{
											status = cResourceManager.LoadString("IDS_SHIELD_DISABLED");
										}
									}
									else
									{
										if (this.dataTable_0 != null)
										{
											DataRow removedRow = this.GetAddonDetailToRestore(this.dataTable_0, displayName, (int)addonType, (int)browser);
											if (removedRow != null)
											{
												publisher = Convert.ToString(removedRow["Publisher"]);
											}
										}
										status = cResourceManager.LoadString("IDS_BC_REMOVED");
									}
									break;
								}
								// Lines are added in order: name, publisher (Unknown when empty),
								// description only if present, then status.
								toolTipText = cResourceManager.LoadString("IDS_NAME") + ": " + displayName + Environment.NewLine;
								if (string.IsNullOrEmpty(publisher))
								{
									publisher = cResourceManager.LoadString("IDS_UNKNOWN");
								}
								toolTipText = toolTipText + cResourceManager.LoadString("IDC_ST_COMPANY_VAL") + ": " + publisher + Environment.NewLine;
								if (!string.IsNullOrEmpty(description))
								{
									toolTipText = toolTipText + cResourceManager.LoadString("IDS_JOBDESC") + ": " + description + Environment.NewLine;
								}
								if (!string.IsNullOrEmpty(status))
								{
									toolTipText = toolTipText + string.Format("{0}: {1}", cResourceManager.LoadString("string21"), status) + Environment.NewLine;
								}
							}
							else if (hitInfo.Node.Level == 1 && hitInfo.Node.Nodes.Count > 0)
							{
								// A category node with children shows its browser as the title and
								// counts its checked children; for example, 3 of 5 checked gives
								// enabled 3 and total 5. Childless categories and browser nodes
								// build no text, so no tooltip is shown for them.
								GEnum37 categoryBrowser = (GEnum37)Convert.ToInt32(hitInfo.Node.Parent.Name);
								toolTipTitle = GClass82.smethod_4(categoryBrowser);
								int total = hitInfo.Node.Nodes.Count;
								int checkedCount = 0;
								foreach (TreeNode childNode in hitInfo.Node.Nodes)
								{
									if (childNode.Checked)
									{
										checkedCount++;
									}
								}
								toolTipText = cResourceManager.LoadString("IDS_CATEGORY") + ": " + displayName + Environment.NewLine;
								toolTipText = toolTipText + cResourceManager.LoadString("IDS_SHIELD_ENABLED") + ": " + checkedCount + Environment.NewLine;
								toolTipText = toolTipText + cResourceManager.LoadString("IDS_RESCT_REVERT_TOTAL") + " " + total + Environment.NewLine;
							}
							if (!string.IsNullOrEmpty(toolTipText))
							{
								this.toolTip_0.ToolTipTitle = toolTipTitle;
								// The tooltip appears at x 100 just under the node (int_5) and
								// stays for 2500 ms.
								this.toolTip_0.Show(toolTipText, this.tvList, 100, this.int_5, 2500);
							}
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "tvList_MouseMove", ex.Message);
		}
	}

	private void tvList_MouseLeave(object sender, EventArgs e)
	{
		try
		{
			this.toolTip_0.Hide(this.tvList);
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "tvList_MouseLeave", ex.Message);
		}
	}

	private void cmbSearchEngines_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			// Any change of selection, including one made in code, enables Apply.
			this.btnApply.Enabled = true;
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "cmbSearchEngines_SelectedIndexChanged", ex.Message);
		}
	}

	private void btnCleanInfections_Click(object sender, EventArgs e)
	{
		try
		{
			// Cleaning only runs when GClass53.smethod_0 is true and smethod_4 is false; otherwise
			// the trial nag is shown.
			if (GClass52.GClass53.smethod_0() && !GClass52.GClass53.smethod_4())
			{
				string openBrowsers = string.Empty;
				if (GClass82.smethod_2("iexplore"))
				{
					openBrowsers = openBrowsers + "Internet Explorer" + Environment.NewLine;
				}
				if (GClass82.smethod_2("firefox"))
				{
					openBrowsers = openBrowsers + "Firefox" + Environment.NewLine;
				}
				if (GClass82.smethod_2("chrome"))
				{
					openBrowsers = openBrowsers + "Google Chrome" + Environment.NewLine;
				}
				if (GClass82.smethod_2("opera"))
				{
					openBrowsers = openBrowsers + "Opera" + Environment.NewLine;
				}
				if (GClass82.smethod_2("safari"))
				{
					openBrowsers = openBrowsers + "Safari" + Environment.NewLine;
				}
				// If any browser is running, the user is told to close it and nothing is cleaned.
				if (!string.IsNullOrEmpty(openBrowsers))
				{
					MessageBoxEx.Show(this, cResourceManager.LoadString("IDS_BC_BROWSEROPENMESSAGE") + Environment.NewLine + openBrowsers, GClass52.smethod_64(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					// The finish message appears only when every browser cleaned without error,
					// but method_13 runs with an empty list either way.
					if (this.CleanInfections())
					{
						MessageBoxEx.Show(this, cResourceManager.LoadString("IDS_FINISH_TITLE"), GClass52.smethod_64(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					this.method_13(string.Empty);
				}
			}
			else
			{
				// The nag is shown and closed through the progress dialog. If the user chose to
				// register, method_2(true) runs and this form closes.
				ASP.Nags.frmTrailNag trialNag = new ASP.Nags.frmTrailNag(this.int_6, 2);
				trialNag.ShowLearnMore = false;
				this.ProgressShow(trialNag, true);
				this.ProgressClose(trialNag);
				if (trialNag.ShowRegistrationForm)
				{
					this.method_2(true);
					base.Close();
				}
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "btnCleanInfections_Click", ex.Message);
		}
	}

	/// <summary>
	/// Cleans IE, Firefox, Chrome, Opera and then Safari, each only if the one before returned
	/// true. For example, a failure in Chrome skips Opera and Safari and returns false. A null
	/// gclass26_0 also returns false.
	/// </summary>
	private bool CleanInfections()
	{
		bool result = false;
		try
		{
			if (this.gclass26_0 != null && (result = this.CleanIeInfections()))
			{
				result = this.CleanFFInfections();
				if (result)
				{
					result = this.CleanChromeInfections();
				}
				if (result)
				{
					result = this.CleanOperaInfections();
				}
				if (result)
				{
					result = this.CleanSafariInfections();
				}
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "CleanInfections", ex.Message);
		}
		return result;
	}

	/// <summary>
	/// For each IE addon whose method_0 equals GEnum38.const_1, a new GClass3 is created, its
	/// method_47 is run with three of the addon's values, and it is disposed. The result is true
	/// once the loops end, even when there is no dictionary; an exception stops the remaining
	/// addons and returns false.
	/// </summary>
	private bool CleanIeInfections()
	{
		bool result = false;
		try
		{
			if (this.gclass26_0.method_20() != null)
			{
				GClass3 cleaner = null;
				foreach (KeyValuePair<string, List<GClass33>> entry in this.gclass26_0.method_20())
				{
					if (entry.Value != null)
					{
						foreach (GClass33 addon in entry.Value)
						{
							if (addon.method_0() == GEnum38.const_1)
							{
								cleaner = new GClass3();
								cleaner.method_47(addon.method_12(), addon.method_6(), addon.method_8());
								cleaner.Dispose();
								cleaner = null;
							}
						}
					}
				}
			}
			result = true;
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "CleanIeInfections", ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Same pattern for Firefox, using GClass9.method_62; an exception ends the loop and returns
	/// false.
	/// </summary>
	private bool CleanFFInfections()
	{
		bool result = false;
		try
		{
			if (this.gclass26_0.method_19() != null)
			{
				GClass9 cleaner = null;
				foreach (KeyValuePair<string, List<GClass11>> entry in this.gclass26_0.method_19())
				{
					if (entry.Value != null)
					{
						foreach (GClass11 addon in entry.Value)
						{
							if (addon.method_0() == GEnum38.const_1)
							{
								cleaner = new GClass9();
								cleaner.method_62(addon.method_14(), addon.method_6(), addon.method_8());
								cleaner.Dispose();
								cleaner = null;
							}
						}
					}
				}
			}
			result = true;
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "CleanFFInfections", ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Chrome addons are selected by method_6 rather than method_0, and each one is passed to a
	/// fresh GClass25.method_54.
	/// </summary>
	private bool CleanChromeInfections()
	{
		bool result = false;
		try
		{
			if (this.gclass26_0.method_21() != null)
			{
				GClass25 cleaner = null;
				foreach (KeyValuePair<string, List<GClass55>> entry in this.gclass26_0.method_21())
				{
					if (entry.Value != null)
					{
						foreach (GClass55 addon in entry.Value)
						{
							if (addon.method_6() == GEnum38.const_1)
							{
								cleaner = new GClass25();
								cleaner.method_54(addon.method_26(), addon.method_12(), addon.method_14());
								cleaner.Dispose();
								cleaner = null;
							}
						}
					}
				}
			}
			result = true;
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "CleanChromeInfections", ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Opera also selects on method_6, and passes three addon values to a fresh GClass72.method_69
	/// for each match.
	/// </summary>
	private bool CleanOperaInfections()
	{
		bool result = false;
		try
		{
			if (this.gclass26_0.method_22() != null)
			{
				GClass72 cleaner = null;
				foreach (KeyValuePair<string, List<GClass4>> entry in this.gclass26_0.method_22())
				{
					if (entry.Value != null)
					{
						foreach (GClass4 addon in entry.Value)
						{
							if (addon.method_6() == GEnum38.const_1)
							{
								cleaner = new GClass72();
								cleaner.method_69(addon.method_18(), addon.method_16(), addon.method_12());
								cleaner.Dispose();
								cleaner = null;
							}
						}
					}
				}
			}
			result = true;
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "CleanOperaInfections", ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Safari selects on method_0 and passes the values to a fresh GClass58.method_45 for each
	/// match, then disposes it.
	/// </summary>
	private bool CleanSafariInfections()
	{
		bool result = false;
		try
		{
			if (this.gclass26_0.method_23() != null)
			{
				GClass58 cleaner = null;
				foreach (KeyValuePair<string, List<GClass83>> entry in this.gclass26_0.method_23())
				{
					if (entry.Value != null)
					{
						foreach (GClass83 addon in entry.Value)
						{
							if (addon.method_0() == GEnum38.const_1)
							{
								cleaner = new GClass58();
								cleaner.method_45(addon.method_12(), addon.method_8(), addon.method_20());
								cleaner.Dispose();
								cleaner = null;
							}
						}
					}
				}
			}
			result = true;
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "CleanSafariInfections", ex.Message);
		}
		return result;
	}

	/// <summary>
	/// Captures the text and this form in a Class4 and makes sure the transition dialog exists. It
	/// then passes Class4.method_0 to ControlExtensions.smethod_0 together with this form.
	/// </summary>
	public void InvokeWithText(string text)
	{
		frmAddonsNewUI.Class4 invoker = new frmAddonsNewUI.Class4();
		invoker.string_0 = text;
		invoker.frmAddonsNewUI_0 = this;
		if (this.frmShowTransDialog_0 == null || this.frmShowTransDialog_0.IsDisposed)
		{
			this.frmShowTransDialog_0 = new frmShowTransDialog();
		}
		ControlExtensions.smethod_0(this, new Action(invoker.method_0));
	}

	/// <summary>
	/// Creates the transition dialog again if it is null or disposed, makes this form its owner and
	/// shows the given form through it. With hideAfterShow set, this form is activated again and
	/// the dialog is hidden. Errors are logged as "Name|Progress_Show()|Error:message" through
	/// cutils_0.
	/// </summary>
	public void ProgressShow(object form, bool hideAfterShow)
	{
		try
		{
			Form shownForm = (Form)form;
			if (this.frmShowTransDialog_0 == null || this.frmShowTransDialog_0.IsDisposed)
			{
				this.frmShowTransDialog_0 = new frmShowTransDialog();
			}
			this.frmShowTransDialog_0.Owner = this;
			this.frmShowTransDialog_0.Show(this, ref shownForm, hideAfterShow);
			if (hideAfterShow)
			{
				this.Activate();
				this.frmShowTransDialog_0.Hide();
			}
		}
		catch (Exception ex)
		{
			this.cutils_0.method_14(string.Format("{0}|Progress_Show()|Error:{1}", this.Name, ex.Message));
		}
	}

	/// <summary>
	/// There is no null check here, so ProgressShow must have created frmShowTransDialog_0 first.
	/// btnCleanInfections_Click calls the two in that order.
	/// </summary>
	public void ProgressClose(object form)
	{
		this.Activate();
		Form shownForm = (Form)form;
		this.frmShowTransDialog_0.CloseShowedForm(ref shownForm);
	}

	public void InvokeOnUiThread()
	{
		// Passes method_42 to ControlExtensions.smethod_0 together with this form.
		ControlExtensions.smethod_0(this, new Action(this.method_42));
	}

	/// <summary>
	/// When the form is first shown, the open-browser list is passed to method_13, the same way as
	/// on refresh.
	/// </summary>
	private void frmAddonsNewUI_Shown(object sender, EventArgs e)
	{
		try
		{
			string openBrowsers = string.Empty;
			if (GClass82.smethod_2("iexplore"))
			{
				openBrowsers = openBrowsers + "Internet Explorer" + Environment.NewLine;
			}
			if (GClass82.smethod_2("firefox"))
			{
				openBrowsers = openBrowsers + "Firefox" + Environment.NewLine;
			}
			if (GClass82.smethod_2("chrome"))
			{
				openBrowsers = openBrowsers + "Google Chrome" + Environment.NewLine;
			}
			if (GClass82.smethod_2("opera"))
			{
				openBrowsers = openBrowsers + "Opera" + Environment.NewLine;
			}
			if (GClass82.smethod_2("safari"))
			{
				openBrowsers = openBrowsers + "Safari" + Environment.NewLine;
			}
			this.method_13(openBrowsers);
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "frmAddonsNewUI_Shown", ex.Message);
		}
	}

	private void txtHomePage_TextChanged(object sender, EventArgs e)
	{
		try
		{
			// Tag holds the text to compare against. Apply is enabled only when the text differs
			// from it, and typing the original back does not disable it again.
			if (this.txtHomePage.Text != Convert.ToString(this.txtHomePage.Tag))
			{
				this.btnApply.Enabled = true;
			}
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "txtHomePage_TextChanged", ex.Message);
		}
	}

	/// <summary>
	/// A new GClass26 replaces the previous scan, so tooltips and cleaning afterward read this
	/// scan's dictionaries. method_29 runs first, method_12(true) runs only when updateView is set,
	/// and the string from method_53(fullScan) is returned, or an empty string on an exception.
	/// </summary>
	public string ScanAddons(bool fullScan, bool updateView = true)
	{
		string result = string.Empty;
		try
		{
			this.gclass26_0 = new GClass26();
			this.gclass26_0.method_29();
			if (updateView)
			{
				this.method_12(true);
			}
			result = this.gclass26_0.method_53(fullScan);
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "ScanAddons", ex.Message);
		}
		return result;
	}

	private void backgroundWorker_0_DoWork(object sender, DoWorkEventArgs e)
	{
		try
		{
			// Runs method_10, then a full scan that also updates the view. The worker's argument
			// is passed through unchanged as its result, and errors are logged under the
			// backgroundWorker1_DoWork name.
			this.method_10();
			this.ScanAddons(true, true);
			e.Result = e.Argument;
		}
		catch (Exception ex)
		{
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "backgroundWorker1_DoWork", ex.Message);
		}
	}
}
