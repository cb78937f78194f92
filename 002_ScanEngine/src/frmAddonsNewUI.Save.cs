/*
 * Applies the checked states in the addon tree to each browser, records each change in a SQLite
 * database, and then applies the home-page and search-engine choices. method_21 opens the database
 * through GClass38 and makes sure the tblAddons and tblAddonsBackupDetail tables exist. It loads
 * their joined rows once into a DataTable and walks the tvList browser, type and addon nodes,
 * calling method_22 for each addon. method_22 checks the wanted state against the scanned addon
 * collections held by gclass26_0. It then either saves backup data and makes the unchecked-state
 * calls, or makes the checked-state calls on live entries or from the stored backup, and updates
 * or deletes the matching database rows. The one GClass38 instance flows from method_21 into every
 * method_22 call and is closed only in method_21's finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public partial class frmAddonsNewUI : Form
{
	/// <summary>
	/// Returns true when every step in the try completes; an exception is logged and ends the whole
	/// save at that point. list_0 holds the browsers to leave untouched, both for their own tree
	/// nodes and as targets of the mirroring below.
	/// </summary>
	public bool method_21(List<GEnum37> list_0)
	{
		bool result = false;
		// Created before the try so the finally block can reach it even when configuration or
		// opening throws.
		GClass38 database = new GClass38();
		try
		{
			database.method_4(GClass82.string_5);
			database.method_6(GClass82.string_6);
			database.method_10(GClass82.string_3);
			database.method_8(GClass82.string_2);
			// When method_23 reports false, method_25 runs first. If method_27 then returns false,
			// all addon work is skipped, but the home-page, search-engine and process steps below
			// still run.
			if (!database.method_23())
			{
				database.method_25();
			}
			if (database.method_27())
			{
				// Tables are created only when absent, so rows from earlier saves survive and can
				// later drive restores.
				if (!database.method_21("tblAddons"))
				{
					database.method_19().CommandText = "create table tblAddons(nId  INTEGER  PRIMARY KEY,AddonName  TEXT  ,AddonType  INTEGER  ,Browser  INTEGER  ,Publisher  TEXT )";
					database.method_19().ExecuteNonQuery();
				}
				if (!database.method_21("tblAddonsBackupDetail"))
				{
					database.method_19().CommandText = "create table tblAddonsBackupDetail(nId  INTEGER  PRIMARY KEY,AddonId  INTEGER  ,AddonData  BLOB  ,Backupfilepath  TEXT  ,OriginalPath1  TEXT  ,OriginalPath2  TEXT )";
					database.method_19().ExecuteNonQuery();
				}
				// Both tables are checked again after the create attempts, so a create that did
				// not take effect skips the addon loop instead of failing mid-way.
				if (database.method_21("tblAddons") & database.method_21("tblAddonsBackupDetail"))
				{
					DataTable dataTable = new DataTable();
					// The left join keeps addons that have no detail row, giving DBNull in the
					// detail columns. The table is filled once, so rows written or deleted by
					// method_22 during this loop are not visible to later lookups in the same
					// save.
					string selectCommandText = "select addonname,addontype,browser,addondata,backupfilepath,originalpath1,originalpath2 from tbladdons left join tbladdonsbackupdetail on tbladdons.nid=tbladdonsbackupdetail.addonid";
					new SQLiteDataAdapter(selectCommandText, database.method_11()).Fill(dataTable);
					// Top-level node Names hold GEnum37 numbers and their children hold GEnum36
					// numbers. A non-numeric Name makes Convert.ToInt32 throw, which stops the
					// whole save in the catch below.
					foreach (TreeNode browserNode in tvList.Nodes)
					{
						foreach (TreeNode typeNode in browserNode.Nodes)
						{
							// Unnamed type nodes are skipped before parsing, so they never reach
							// Convert.ToInt32.
							if (string.IsNullOrEmpty(typeNode.Name))
							{
								continue;
							}
							GEnum36 addonType = (GEnum36)Convert.ToInt32(typeNode.Name);
							// The browser is parsed inside the type loop, so a browser node with
							// no named type children is never parsed at all.
							GEnum37 browser = (GEnum37)Convert.ToInt32(browserNode.Name);
							if (list_0.Contains(browser))
							{
								continue;
							}
							foreach (TreeNode addonNode in typeNode.Nodes)
							{
								// With no Tag the name stays empty, yet it is still used to build
								// the key and passed to method_22.
								string addonName = string.Empty;
								if (addonNode.Tag != null)
								{
									GClass0 addonInfo = (GClass0)addonNode.Tag;
									addonName = addonInfo.DisplayName;
								}
								string addonKey = gclass26_0.method_32(addonName, addonType);
								// Reset for every addon. method_22 only ever sets it to true, and
								// the mirrored calls below reuse the same variable.
								bool param_CheckOthersAlso = false;
								method_22(database, addonNode.Checked, addonName, addonType, addonKey, browser, dataTable, ref param_CheckOthersAlso);
								// Example: an unchecked addon under const_2, with
								// chkEnableDisableAll checked and list_0 = {const_5}. method_22
								// for const_2 sets the flag, then runs again for const_1, const_3
								// and const_4. const_2 is skipped as the current browser and
								// const_5 as excluded. The same name, type and key are used for
								// each.
								if (chkEnableDisableAll.Checked && param_CheckOthersAlso)
								{
									if (browser != GEnum37.const_1 && !list_0.Contains(GEnum37.const_1))
									{
										method_22(database, addonNode.Checked, addonName, addonType, addonKey, GEnum37.const_1, dataTable, ref param_CheckOthersAlso);
									}
									if (browser != GEnum37.const_2 && !list_0.Contains(GEnum37.const_2))
									{
										method_22(database, addonNode.Checked, addonName, addonType, addonKey, GEnum37.const_2, dataTable, ref param_CheckOthersAlso);
									}
									if (browser != GEnum37.const_3 && !list_0.Contains(GEnum37.const_3))
									{
										method_22(database, addonNode.Checked, addonName, addonType, addonKey, GEnum37.const_3, dataTable, ref param_CheckOthersAlso);
									}
									if (browser != GEnum37.const_4 && !list_0.Contains(GEnum37.const_4))
									{
										method_22(database, addonNode.Checked, addonName, addonType, addonKey, GEnum37.const_4, dataTable, ref param_CheckOthersAlso);
									}
									if (browser != GEnum37.const_5 && !list_0.Contains(GEnum37.const_5))
									{
										method_22(database, addonNode.Checked, addonName, addonType, addonKey, GEnum37.const_5, dataTable, ref param_CheckOthersAlso);
									}
								}
							}
						}
					}
					result = true;
				}
			}
			if (chkSetHomePage.Checked)
			{
				string homePage = txtHomePage.Text;
				if (!string.IsNullOrEmpty(homePage))
				{
					homePage = homePage.ToLower();
				}
				if (!string.IsNullOrEmpty(homePage) && !homePage.StartsWith("http://") && !homePage.Contains(":"))
				{
					homePage = "http://" + homePage;
				}
				// An empty text box passes an empty string straight through, with no prefix added.
				gclass26_0.method_44(homePage);
			}
			else
			{
				string homePage = txtHomePage.Text;
				if (!string.IsNullOrEmpty(homePage))
				{
					homePage = homePage.ToLower();
				}
				if (!string.IsNullOrEmpty(homePage) && !homePage.StartsWith("http://") && !homePage.Contains(":"))
				{
					homePage = "http://" + homePage;
				}
				// When the home-page box is unchecked, the normalised text is used only when
				// genum37_0 is const_3. method_49 is reached only when method_12 returns true and
				// GClass82.smethod_2("chrome") returns false.
				if (genum37_0 == GEnum37.const_3)
				{
					GClass25 chromeManager = new GClass25();
					if (chromeManager.method_12() && !GClass82.smethod_2("chrome"))
					{
						result = chromeManager.method_49(homePage, gclass26_0);
					}
					// Disposed whether or not method_49 ran.
					chromeManager.Dispose();
					chromeManager = null;
				}
			}
			// The null check matters because unboxing a null SelectedItem into the KeyValuePair
			// struct would throw.
			if (chkSetSearchengine.Checked && cmbSearchEngines.SelectedItem != null)
			{
				KeyValuePair<string, GClass8> searchEngine = (KeyValuePair<string, GClass8>)cmbSearchEngines.SelectedItem;
				gclass26_0.method_45(searchEngine.Value.DisplayName);
			}
			// Only when GClass82.smethod_25 returns 9: start a hidden iexplore, give it 500 ms,
			// kill it if it is still running, then kill every process named iexplore and wait two
			// more seconds.
			if (GClass82.smethod_25() == 9)
			{
				Process browserProcess = new Process();
				browserProcess.StartInfo = new ProcessStartInfo("iexplore");
				browserProcess.StartInfo.CreateNoWindow = true;
				browserProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				browserProcess.Start();
				Thread.Sleep(500);
				// HasExited is checked first so Kill is not called on a process that has already
				// ended.
				if (!browserProcess.HasExited)
				{
					browserProcess.Kill();
					browserProcess = null;
				}
				Process[] processesByName = Process.GetProcessesByName("iexplore");
				foreach (Process runningProcess in processesByName)
				{
					// A process that exits between listing and Kill can make Kill throw, which
					// lands in the catch below.
					runningProcess.Kill();
				}
				Thread.Sleep(2000);
			}
			// Reached only when every step above finished without an exception.
			result = true;
		}
		catch (Exception ex)
		{
			// Logs the full exception text. result keeps whatever value it had at the throw, which
			// is already true if the addon loop had finished.
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "Save", ex.ToString());
		}
		finally
		{
			// When the connection is missing or not open, database is neither closed nor disposed
			// here.
			if (database.method_11() != null && database.method_11().State == ConnectionState.Open)
			{
				database.method_11().Close();
				database.Dispose();
				database = null;
			}
		}
		return result;
	}

	/// <summary>
	/// Brings one addon for one browser (genum37_1) to the checked state bool_1 and records the
	/// outcome through the caller's open gclass38_0. string_0 is the display name stored in
	/// tblAddons, string_1 is the key into gclass26_0's per-browser dictionaries, and dataTable_4
	/// holds the backup rows loaded by method_21. bool_2 becomes true once the addon passes the
	/// early checks, which tells method_21 to mirror the change. Returns true only when the
	/// database step completes, which excludes GEnum36.const_7, early returns and exceptions.
	/// </summary>
	public bool method_22(GClass38 gclass38_0, bool bool_1, string string_0, GEnum36 genum36_0, string string_1, GEnum37 genum37_1, DataTable dataTable_4, ref bool bool_2)
	{
		bool result = false;
		string commandText = string.Empty;
		try
		{
			// These values fill tblAddonsBackupDetail. originalPath2 is never assigned, so it is
			// always stored empty.
			byte[] addonData = null;
			string backupFilePath = string.Empty;
			string originalPath1 = string.Empty;
			string originalPath2 = string.Empty;
			int browserId = (int)genum37_1;
			int addonTypeId = (int)genum36_0;
			string publisher = string.Empty;
			// GEnum37.const_0 does nothing here and goes straight to the database step.
			switch (genum37_1)
			{
			case GEnum37.const_1:
			{
				GClass33 ieAddon = null;
				// The first entry for the key decides the current state. When method_14 already
				// equals bool_1 the method returns false and touches nothing. A missing key with
				// bool_1 false also returns, while a missing key with bool_1 true continues to the
				// backup file.
				if (gclass26_0.method_20() != null && gclass26_0.method_20().ContainsKey(string_1))
				{
					ieAddon = gclass26_0.method_20()[string_1][0];
					if ((ieAddon.method_14() && bool_1) || (!ieAddon.method_14() && !bool_1))
					{
						return result;
					}
				}
				else if (!bool_1)
				{
					return result;
				}
				// Set only after the checks, so an addon already in the wanted state does not
				// trigger mirroring to other browsers.
				bool_2 = true;
				GClass3 ieManager = null;
				// ieAddon cannot be null here, because a missing key with bool_1 false has already
				// returned.
				if (!bool_1)
				{
					publisher = ieAddon.method_10();
					switch (genum36_0)
					{
					// Each type writes a ".reg" file in GClass82.string_7 named from a prefix and
					// method_6. const_1 and const_3 write the backup before the flag-1 call, while
					// const_2 and const_4 make the flag-1 call first. Other types make no
					// browser-side call but still reach the database step.
					case GEnum36.const_1:
						ieManager = new GClass3();
						backupFilePath = Path.Combine(GClass82.string_7, $"{"ActiveX"}_{ieAddon.method_6()}.reg");
						ieManager.method_45(ieAddon.method_6(), backupFilePath);
						ieManager.method_36(ieAddon.method_6(), 1, ieAddon.method_12());
						ieManager.Dispose();
						ieManager = null;
						break;
					case GEnum36.const_2:
						ieManager = new GClass3();
						backupFilePath = Path.Combine(GClass82.string_7, $"{"Bho"}_{ieAddon.method_6()}.reg");
						ieManager.method_22(ieAddon.method_6(), 1, ieAddon.method_12());
						ieManager.method_41(ieAddon.method_6(), backupFilePath);
						ieManager.Dispose();
						ieManager = null;
						break;
					case GEnum36.const_3:
						ieManager = new GClass3();
						backupFilePath = Path.Combine(GClass82.string_7, $"{"Extension"}_{ieAddon.method_6()}.reg");
						ieManager.method_42(ieAddon.method_6(), backupFilePath);
						ieManager.method_37(ieAddon.method_6(), 1, ieAddon.method_12());
						ieManager.Dispose();
						ieManager = null;
						break;
					case GEnum36.const_4:
						ieManager = new GClass3();
						backupFilePath = Path.Combine(GClass82.string_7, $"{"Toolbar"}_{ieAddon.method_6()}.reg");
						ieManager.method_23(ieAddon.method_6(), 1, ieAddon.method_12());
						ieManager.method_46(ieAddon.method_6(), backupFilePath);
						ieManager.Dispose();
						ieManager = null;
						break;
					}
				}
				else
				{
					// When live entries exist, all four flag-0 calls run on every entry whatever
					// genum36_0 is. Each call runs over the full list before the next one starts.
					ieManager = new GClass3();
					if (gclass26_0.method_20() != null && gclass26_0.method_20().ContainsKey(string_1))
					{
						foreach (GClass33 entry in gclass26_0.method_20()[string_1])
						{
							ieManager.method_37(entry.method_6(), 0, entry.method_12());
						}
						foreach (GClass33 entry in gclass26_0.method_20()[string_1])
						{
							ieManager.method_23(entry.method_6(), 0, entry.method_12());
						}
						foreach (GClass33 entry in gclass26_0.method_20()[string_1])
						{
							ieManager.method_22(entry.method_6(), 0, entry.method_12());
						}
						foreach (GClass33 entry in gclass26_0.method_20()[string_1])
						{
							ieManager.method_36(entry.method_6(), 0, entry.method_12());
						}
					}
					else
					{
						// Without live entries, method_23 supplies a file path from the backup
						// table. The file is deleted only when it exists and method_44 returns
						// true.
						string registryFile = method_23(dataTable_4, string_0, addonTypeId, browserId);
						if (File.Exists(registryFile) && ieManager.method_44(registryFile) && File.Exists(registryFile))
						{
							File.Delete(registryFile);
						}
					}
					ieManager.Dispose();
					ieManager = null;
				}
				break;
			}
			case GEnum37.const_2:
			{
				GClass11 firefoxAddon = null;
				// Unlike the const_1 branch, there is no state comparison here, so any addon found
				// always proceeds and sets bool_2.
				if (gclass26_0.method_19() != null && gclass26_0.method_19().ContainsKey(string_1))
				{
					firefoxAddon = gclass26_0.method_19()[string_1][0];
				}
				else if (!bool_1)
				{
					return result;
				}
				bool_2 = true;
				GClass9 firefoxManager = null;
				if (!bool_1)
				{
					switch (genum36_0)
					{
					// const_7 applies false to every entry under the key, whereas const_3 below
					// acts on the first entry only.
					case GEnum36.const_7:
						firefoxManager = new GClass9();
						if (gclass26_0.method_19() != null && gclass26_0.method_19().ContainsKey(string_1))
						{
							foreach (GClass11 entry in gclass26_0.method_19()[string_1])
							{
								firefoxManager.method_67(entry.method_8(), false);
							}
						}
						firefoxManager.Dispose();
						firefoxManager = null;
						break;
					case GEnum36.const_3:
					{
						// The backup is taken first. The ref data filled by method_49 becomes the
						// blob column, and method_8 becomes OriginalPath1 before method_59 and
						// method_47 run.
						publisher = firefoxAddon.method_12();
						byte[] data = null;
						firefoxManager = new GClass9();
						backupFilePath = Path.Combine(GClass82.string_7, $"{"ExtensionFF"}_{firefoxAddon.method_6()}.bak");
						firefoxManager.method_49(firefoxAddon.method_6(), firefoxAddon.method_8(), ref data, backupFilePath);
						addonData = data;
						originalPath1 = firefoxAddon.method_8();
						firefoxManager.method_59(firefoxAddon.method_8(), firefoxAddon.method_6(), false, true);
						firefoxManager.method_47(firefoxAddon.method_8(), firefoxAddon.method_6());
						firefoxManager.Dispose();
						firefoxManager = null;
						break;
					}
					}
				}
				else
				{
					switch (genum36_0)
					{
					case GEnum36.const_7:
						firefoxManager = new GClass9();
						if (gclass26_0.method_19() != null && gclass26_0.method_19().ContainsKey(string_1))
						{
							foreach (GClass11 entry in gclass26_0.method_19()[string_1])
							{
								firefoxManager.method_67(entry.method_8(), true);
							}
						}
						firefoxManager.Dispose();
						firefoxManager = null;
						break;
					case GEnum36.const_3:
						firefoxManager = new GClass9();
						// A first pass runs method_59 with bool_1 (true here) on every entry, and
						// only then does a second pass run method_47, so all method_59 calls
						// finish before any method_47.
						if (gclass26_0.method_19() != null && gclass26_0.method_19().ContainsKey(string_1))
						{
							foreach (GClass11 entry in gclass26_0.method_19()[string_1])
							{
								firefoxManager.method_59(entry.method_8(), entry.method_6(), bool_1, false);
							}
							foreach (GClass11 entry in gclass26_0.method_19()[string_1])
							{
								firefoxManager.method_47(entry.method_8(), entry.method_6());
							}
						}
						else
						{
							// With no live entries, the stored row is used. DBNull addondata
							// leaves addonData null. Convert.ToString of DBNull yields an empty
							// string, so a row with no detail data gives empty paths, and
							// File.Exists on them is false.
							DataRow backupRow = method_24(dataTable_4, string_0, addonTypeId, browserId);
							if (backupRow != null)
							{
								if (backupRow["addondata"] != null && backupRow["addondata"].GetType() != typeof(DBNull))
								{
									addonData = (byte[])backupRow["addondata"];
								}
								if (backupRow["originalpath1"] != null)
								{
									originalPath1 = Convert.ToString(backupRow["originalpath1"]);
								}
								if (backupRow["backupfilepath"] != null)
								{
									backupFilePath = Convert.ToString(backupRow["backupfilepath"]);
								}
								// The backup file is removed only after method_51 returns true, so
								// a failed call keeps it for another attempt.
								if (firefoxManager.method_51(originalPath1, ref addonData, backupFilePath) && File.Exists(backupFilePath))
								{
									File.Delete(backupFilePath);
								}
							}
						}
						firefoxManager.Dispose();
						firefoxManager = null;
						break;
					}
				}
				break;
			}
			case GEnum37.const_3:
			{
				GClass55 chromeAddon = null;
				// Like const_2, this branch has no current-state check.
				if (gclass26_0.method_21() != null && gclass26_0.method_21().ContainsKey(string_1))
				{
					chromeAddon = gclass26_0.method_21()[string_1][0];
				}
				else if (!bool_1)
				{
					return result;
				}
				bool_2 = true;
				GClass25 chromeManager = null;
				if (!bool_1)
				{
					switch (genum36_0)
					{
					// const_3 and const_5 share handling. method_52 is called with 1 before
					// method_45 writes the backup, and the file name uses method_12.
					case GEnum36.const_3:
					case GEnum36.const_5:
					{
						publisher = chromeAddon.method_16();
						byte[] data = null;
						chromeManager = new GClass25();
						backupFilePath = Path.Combine(GClass82.string_7, $"{"ExtensionChrome"}_{chromeAddon.method_12()}.bak");
						chromeManager.method_52(chromeAddon.method_12(), 1);
						chromeManager.method_45(chromeAddon.method_12(), chromeAddon.method_14(), ref data, backupFilePath);
						addonData = data;
						originalPath1 = chromeAddon.method_14();
						chromeManager.Dispose();
						chromeManager = null;
						break;
					}
					case GEnum36.const_7:
						chromeManager = new GClass25();
						if (gclass26_0.method_21() != null && gclass26_0.method_21().ContainsKey(string_1))
						{
							foreach (GClass55 entry in gclass26_0.method_21()[string_1])
							{
								// const_7 passes every entry's fields with false.
								chromeManager.method_44(entry.method_14(), entry.method_10(), entry.method_22(), false, entry.method_0(), entry.method_2(), entry.method_4());
							}
						}
						chromeManager.Dispose();
						chromeManager = null;
						break;
					}
				}
				else
				{
					switch (genum36_0)
					{
					case GEnum36.const_3:
					case GEnum36.const_5:
						chromeManager = new GClass25();
						if (gclass26_0.method_21() != null && gclass26_0.method_21().ContainsKey(string_1))
						{
							foreach (GClass55 entry in gclass26_0.method_21()[string_1])
							{
								chromeManager.method_52(entry.method_12(), 0);
							}
						}
						else
						{
							// Same stored-row pattern as above, using method_48. The backup file
							// goes only when method_48 returns true.
							DataRow backupRow = method_24(dataTable_4, string_0, addonTypeId, browserId);
							if (backupRow != null)
							{
								if (backupRow["addondata"] != null && backupRow["addondata"].GetType() != typeof(DBNull))
								{
									addonData = (byte[])backupRow["addondata"];
								}
								if (backupRow["originalpath1"] != null)
								{
									originalPath1 = Convert.ToString(backupRow["originalpath1"]);
								}
								if (backupRow["backupfilepath"] != null)
								{
									backupFilePath = Convert.ToString(backupRow["backupfilepath"]);
								}
								if (chromeManager.method_48(originalPath1, ref addonData, backupFilePath) && File.Exists(backupFilePath))
								{
									File.Delete(backupFilePath);
								}
							}
						}
						chromeManager.Dispose();
						chromeManager = null;
						break;
					case GEnum36.const_7:
						chromeManager = new GClass25();
						if (gclass26_0.method_21() != null && gclass26_0.method_21().ContainsKey(string_1))
						{
							foreach (GClass55 entry in gclass26_0.method_21()[string_1])
							{
								// Identical to the unchecked call except for the true flag.
								chromeManager.method_44(entry.method_14(), entry.method_10(), entry.method_22(), true, entry.method_0(), entry.method_2(), entry.method_4());
							}
						}
						chromeManager.Dispose();
						chromeManager = null;
						break;
					}
				}
				break;
			}
			case GEnum37.const_4:
			{
				GClass4 operaAddon = null;
				if (gclass26_0.method_22() != null && gclass26_0.method_22().ContainsKey(string_1))
				{
					// State is compared through method_26, and the method returns early as in the
					// const_1 branch.
					operaAddon = gclass26_0.method_22()[string_1][0];
					if ((operaAddon.method_26() && bool_1) || (!operaAddon.method_26() && !bool_1))
					{
						return result;
					}
				}
				else if (!bool_1)
				{
					return result;
				}
				bool_2 = true;
				GClass72 operaManager = null;
				if (!bool_1)
				{
					switch (genum36_0)
					{
					// const_3 calls method_67 with 1 and then backs up through method_60, naming
					// the file with method_16.
					case GEnum36.const_3:
					{
						publisher = operaAddon.method_14();
						byte[] data = null;
						operaManager = new GClass72();
						backupFilePath = Path.Combine(GClass82.string_7, $"{"ExtensionOpera"}_{operaAddon.method_16()}.bak");
						operaManager.method_67(operaAddon.method_16(), 1);
						operaManager.method_60(operaAddon.method_16(), operaAddon.method_12(), ref data, backupFilePath);
						addonData = data;
						originalPath1 = operaAddon.method_12();
						operaManager.Dispose();
						operaManager = null;
						break;
					}
					case GEnum36.const_6:
					{
						publisher = operaAddon.method_14();
						byte[] data = null;
						operaManager = new GClass72();
						// The widget backup file is named with method_10, not method_16, and the
						// backup via method_63 runs before method_62.
						backupFilePath = Path.Combine(GClass82.string_7, $"{"WidgetOpera"}_{operaAddon.method_10()}.bak");
						operaManager.method_63(operaAddon.method_12(), ref data, backupFilePath);
						addonData = data;
						originalPath1 = operaAddon.method_12();
						operaManager.method_62(operaAddon.method_12());
						operaManager.Dispose();
						operaManager = null;
						break;
					}
					case GEnum36.const_7:
						operaManager = new GClass72();
						if (gclass26_0.method_22() != null && gclass26_0.method_22().ContainsKey(string_1))
						{
							foreach (GClass4 entry in gclass26_0.method_22()[string_1])
							{
								// Each entry gets false, with method_16 as the last argument.
								operaManager.method_58(entry.method_12(), entry.method_10(), entry.method_24(), false, entry.method_0(), entry.method_2(), entry.method_16());
							}
						}
						operaManager.Dispose();
						operaManager = null;
						break;
					}
				}
				else
				{
					switch (genum36_0)
					{
					case GEnum36.const_3:
						operaManager = new GClass72();
						if (gclass26_0.method_22() != null && gclass26_0.method_22().ContainsKey(string_1))
						{
							foreach (GClass4 entry in gclass26_0.method_22()[string_1])
							{
								operaManager.method_67(entry.method_16(), 0);
							}
						}
						else
						{
							DataRow backupRow = method_24(dataTable_4, string_0, addonTypeId, browserId);
							if (backupRow != null)
							{
								if (backupRow["addondata"] != null && backupRow["addondata"].GetType() != typeof(DBNull))
								{
									addonData = (byte[])backupRow["addondata"];
								}
								if (backupRow["originalpath1"] != null)
								{
									originalPath1 = Convert.ToString(backupRow["originalpath1"]);
								}
								if (backupRow["backupfilepath"] != null)
								{
									backupFilePath = Convert.ToString(backupRow["backupfilepath"]);
								}
								if (operaManager.method_61(originalPath1, ref addonData, backupFilePath) && File.Exists(backupFilePath))
								{
									File.Delete(backupFilePath);
								}
							}
						}
						operaManager.Dispose();
						operaManager = null;
						break;
					// const_6 never consults live entries and always works from the stored backup
					// row through method_64.
					case GEnum36.const_6:
					{
						operaManager = new GClass72();
						DataRow backupRow = method_24(dataTable_4, string_0, addonTypeId, browserId);
						if (backupRow != null)
						{
							if (backupRow["addondata"] != null && backupRow["addondata"].GetType() != typeof(DBNull))
							{
								addonData = (byte[])backupRow["addondata"];
							}
							if (backupRow["originalpath1"] != null)
							{
								originalPath1 = Convert.ToString(backupRow["originalpath1"]);
							}
							if (backupRow["backupfilepath"] != null)
							{
								backupFilePath = Convert.ToString(backupRow["backupfilepath"]);
							}
							if (operaManager.method_64(originalPath1, ref addonData, backupFilePath) && File.Exists(backupFilePath))
							{
								File.Delete(backupFilePath);
							}
						}
						operaManager.Dispose();
						operaManager = null;
						break;
					}
					case GEnum36.const_7:
						operaManager = new GClass72();
						if (gclass26_0.method_22() != null && gclass26_0.method_22().ContainsKey(string_1))
						{
							foreach (GClass4 entry in gclass26_0.method_22()[string_1])
							{
								// Opera theme-type enable passes true for each entry, whatever
								// its current state.
								operaManager.method_58(entry.method_12(), entry.method_10(), entry.method_24(), true, entry.method_0(), entry.method_2(), entry.method_4());
							}
						}
						operaManager.Dispose();
						operaManager = null;
						break;
					}
				}
				break;
			}
			case GEnum37.const_5:
			{
				GClass83 safariAddon = null;
				if (gclass26_0.method_23() != null && gclass26_0.method_23().ContainsKey(string_1))
				{
					// State is compared through GClass83.method_22, and the method returns early
					// when it already matches bool_1.
					safariAddon = gclass26_0.method_23()[string_1][0];
					if ((safariAddon.method_22() && bool_1) || (!safariAddon.method_22() && !bool_1))
					{
						return result;
					}
				}
				else if (!bool_1)
				{
					return result;
				}
				bool_2 = true;
				GClass58 safariManager = null;
				if (!bool_1)
				{
					switch (genum36_0)
					{
					// const_7 makes a single method_41 call with no per-entry data.
					case GEnum36.const_7:
						safariManager = new GClass58();
						safariManager.method_41(false);
						safariManager.Dispose();
						safariManager = null;
						break;
					case GEnum36.const_3:
					{
						safariManager = new GClass58();
						publisher = safariAddon.method_10();
						byte[] data = null;
						// The backup file is named with method_8, and method_42 writes it before
						// method_44 is called with false.
						backupFilePath = Path.Combine(GClass82.string_7, $"{"ExtensionSafari"}_{safariAddon.method_8()}.bak");
						safariManager.method_42(safariAddon.method_8(), ref data, backupFilePath);
						addonData = data;
						originalPath1 = safariAddon.method_8();
						safariManager.method_44(safariAddon.method_8(), false);
						safariManager.Dispose();
						safariManager = null;
						break;
					}
					}
				}
				else
				{
					switch (genum36_0)
					{
					case GEnum36.const_7:
						safariManager = new GClass58();
						safariManager.method_41(true);
						safariManager.Dispose();
						safariManager = null;
						break;
					case GEnum36.const_3:
						safariManager = new GClass58();
						if (gclass26_0.method_23() != null && gclass26_0.method_23().ContainsKey(string_1))
						{
							foreach (GClass83 entry in gclass26_0.method_23()[string_1])
							{
								safariManager.method_44(entry.method_8(), true);
							}
						}
						else
						{
							// Stored-row pattern again, this time through method_43.
							DataRow backupRow = method_24(dataTable_4, string_0, addonTypeId, browserId);
							if (backupRow != null)
							{
								if (backupRow["addondata"] != null && backupRow["addondata"].GetType() != typeof(DBNull))
								{
									addonData = (byte[])backupRow["addondata"];
								}
								if (backupRow["originalpath1"] != null)
								{
									originalPath1 = Convert.ToString(backupRow["originalpath1"]);
								}
								if (backupRow["backupfilepath"] != null)
								{
									backupFilePath = Convert.ToString(backupRow["backupfilepath"]);
								}
								if (safariManager.method_43(originalPath1, ref addonData, backupFilePath) && File.Exists(backupFilePath))
								{
									File.Delete(backupFilePath);
								}
							}
						}
						safariManager.Dispose();
						safariManager = null;
						break;
					}
				}
				break;
			}
			case GEnum37.const_0:
				break;
			}
			// Skipped for const_7, so those changes are never recorded and the method returns
			// false even when they were applied.
			if (genum36_0 != GEnum36.const_7)
			{
				commandText = "select nId from tblAddons where AddonName=@AddonName and AddonType=@AddonType and Browser=@Browser";
				gclass38_0.method_19().CommandText = commandText;
				gclass38_0.method_19().Parameters.AddWithValue("@AddonName", string_0);
				gclass38_0.method_19().Parameters.AddWithValue("@AddonType", addonTypeId);
				gclass38_0.method_19().Parameters.AddWithValue("@Browser", browserId);
				object queryResult = gclass38_0.method_19().ExecuteScalar();
				// -1 means no matching row, because ExecuteScalar returns null when the select
				// finds nothing.
				int recordValue = -1;
				if (queryResult != null)
				{
					recordValue = Convert.ToInt32(queryResult);
				}
				// For an unchecked addon, update the existing row by nId or insert a new one.
				// recordValue is an int, so concatenating it adds only digits.
				if (!bool_1)
				{
					if (recordValue >= 0)
					{
						commandText = "update tblAddons set AddonName=@AddonName,AddonType=@AddonType,Browser=@Browser,Publisher=@Publisher where nId=" + recordValue;
					}
					else
					{
						commandText = "insert into tblAddons(AddonName,AddonType,Browser,Publisher) values(@AddonName,@AddonType,@Browser,@Publisher)";
					}
					// Cleared and rebuilt because the write also needs @Publisher.
					gclass38_0.method_19().Parameters.Clear();
					gclass38_0.method_19().Parameters.AddWithValue("@AddonName", string_0);
					gclass38_0.method_19().Parameters.AddWithValue("@AddonType", addonTypeId);
					gclass38_0.method_19().Parameters.AddWithValue("@Browser", browserId);
					gclass38_0.method_19().Parameters.AddWithValue("@Publisher", publisher);
					gclass38_0.method_19().CommandText = commandText;
					// ExecuteNonQuery returns the affected-row count boxed as an int, so the null
					// check always passes. A count of 0 skips the backup-detail write.
					queryResult = gclass38_0.method_19().ExecuteNonQuery();
					if (queryResult != null)
					{
						int affectedRows = 0;
						if (!string.IsNullOrEmpty(Convert.ToString(queryResult)))
						{
							affectedRows = Convert.ToInt32(queryResult);
						}
						if (affectedRows > 0)
						{
							// Selected again because, after an insert, the new nId is not known
							// yet.
							commandText = "select nId from tblAddons where AddonName=@AddonName and AddonType=@AddonType and Browser=@Browser";
							gclass38_0.method_19().CommandText = commandText;
							gclass38_0.method_19().Parameters.Clear();
							gclass38_0.method_19().Parameters.AddWithValue("@AddonName", string_0);
							gclass38_0.method_19().Parameters.AddWithValue("@AddonType", addonTypeId);
							gclass38_0.method_19().Parameters.AddWithValue("@Browser", browserId);
							queryResult = gclass38_0.method_19().ExecuteScalar();
							int addonId = -1;
							if (queryResult != null)
							{
								addonId = Convert.ToInt32(queryResult);
							}
							if (addonId != -1)
							{
								// @AddonId is added on top of the name, type and browser
								// parameters that are still set. This query uses only @AddonId.
								commandText = "select count(nId) from tblAddonsBackupDetail where AddonId=@AddonId";
								gclass38_0.method_19().CommandText = commandText;
								gclass38_0.method_19().Parameters.AddWithValue("@AddonId", addonId);
								queryResult = gclass38_0.method_19().ExecuteScalar();
								recordValue = -1;
								if (queryResult != null)
								{
									recordValue = Convert.ToInt32(queryResult);
								}
								if (recordValue > 0)
								{
									// Any existing detail rows for the addon are overwritten;
									// otherwise one row is inserted. For types without a backup
									// step, the data is null and the paths are empty.
									commandText = "update tblAddonsBackupDetail set AddonData=@AddonData,Backupfilepath=@Backupfilepath,OriginalPath1=@OriginalPath1,OriginalPath2=@OriginalPath2 where AddonId=@AddonId";
								}
								else
								{
									commandText = "insert into tblAddonsBackupDetail(AddonId,AddonData,Backupfilepath,OriginalPath1,OriginalPath2) values(@AddonId,@AddonData,@Backupfilepath,@OriginalPath1,@OriginalPath2)";
								}
								gclass38_0.method_19().Parameters.Clear();
								gclass38_0.method_19().Parameters.AddWithValue("@AddonId", addonId);
								gclass38_0.method_19().Parameters.AddWithValue("@AddonData", addonData);
								gclass38_0.method_19().Parameters.AddWithValue("@Backupfilepath", backupFilePath);
								gclass38_0.method_19().Parameters.AddWithValue("@OriginalPath1", originalPath1);
								gclass38_0.method_19().Parameters.AddWithValue("@OriginalPath2", originalPath2);
								gclass38_0.method_19().CommandText = commandText;
								queryResult = gclass38_0.method_19().ExecuteNonQuery();
							}
						}
					}
				}
				else
				{
					// For a checked addon, the detail rows go first, keyed by addonid, and then
					// the addon row. When no row was found, both deletes target -1.
					commandText = "delete from tblAddonsBackupDetail where addonid=" + recordValue;
					gclass38_0.method_19().Parameters.Clear();
					gclass38_0.method_19().CommandText = commandText;
					gclass38_0.method_19().ExecuteNonQuery();
					commandText = "delete from tblAddons where nid=" + recordValue;
					gclass38_0.method_19().Parameters.Clear();
					gclass38_0.method_19().CommandText = commandText;
					gclass38_0.method_19().ExecuteNonQuery();
				}
				result = true;
			}
		}
		catch (Exception ex)
		{
			// Only the message is logged. The exception does not reach method_21, so its loop
			// carries on with the next addon.
			GClass82.gclass48_0.method_11("frmAddonsNewUI", "SaveIndividual", ex.Message);
		}
		return result;
	}
}
