/*
 * Scans browser addon files with the signature engine and shows the addons in a tree, grouped by
 * addon type under a parent node. ScanObjects creates or reuses the shared _scanEngine field and
 * resets each addon's status. It then scans each addon file that exists, unless scanfiles is
 * false, and maps each found item back to the addons by case-insensitive path, setting Infected
 * and the malware name. The AddItemToList helpers read those statuses, filter addons against the
 * safe-list rules, add nodes under per-type group nodes and add infected entries to a ref counter.
 * Each method catches and logs its own exceptions instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32;
using ScanEngine;
using ScanEngine.Core;
using ScanEngine.Utils;
using eScanStatus = ScanEngine.StartupManager.cSMGlobal.eScanStatus;

namespace BrowserCleaner
{
    public partial class frmAddonsNewUI : Form
    {
		/// <summary>
		/// Reads a raw resource of name sName and type sType from the module in _ResourceDLLHandle
		/// and decodes it as an image. It returns null when the handle is zero or when any step
		/// throws, so callers must handle a missing image.
		/// </summary>
		private Image LoadResourceImage(string sName, string sType)
		{
			Image image = null;

			try
			{
				if (_ResourceDLLHandle != IntPtr.Zero)
				{
					// The resource is located, sized and loaded through three separate handles.
					// The size from SizeofResource sets how many bytes are copied out of the
					// loaded data.
					IntPtr hResInfo = FindResource(_ResourceDLLHandle, sName, sType);

					uint nSize = SizeofResource(_ResourceDLLHandle, hResInfo);

					IntPtr hResData = LoadResource(_ResourceDLLHandle, hResInfo);

					// The uint size is cast to int for the managed buffer and Marshal.Copy. The
					// bytes are copied into managed memory so the image no longer depends on the
					// native resource pointer.
					byte[] buffer = new byte[(int)nSize];

					Marshal.Copy(hResData, buffer, 0, (int)nSize);

					// The stream stays open for the lifetime of the image, which reads from it.
					MemoryStream stream = new MemoryStream(buffer);
					image = Image.FromStream(stream);
				}
			}
			catch (Exception ex)
			{
				// Failures are only logged, and image keeps its initial null.
				cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
			}

			return image;
		}

		/// <summary>
		/// Builds the engine only once: a second call while _scanEngine is set does nothing. With a
		/// database version of 0 no engine is built, and ScanObjects then does nothing either.
		/// </summary>
		public void InitializeScanner()
		{
			try
			{
				if (this._scanEngine == null && cGlobal.DATABASE_VERSION > 0U)
				{
					// The three setup calls follow the same order used in ScanObjects, so an
					// engine from either path is prepared the same way.
					this._scanEngine = new cScanEngine();
					this._scanEngine.LoadPrerequisites();
					this._scanEngine.InitializeSpywareDetails();
					this._scanEngine.InitializeFileSystemDB();
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
			}
		}

		/// <summary>
		/// Releases the engine's file arrays and clears the field, so the next InitializeScanner or
		/// ScanObjects call builds a new engine from scratch.
		/// </summary>
		public void DisposeScanner()
		{
			try
			{
				if (this._scanEngine != null)
				{
					this._scanEngine.DisposeFileArrays();
					this._scanEngine = null;
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
			}
		}

		/// <summary>
		/// Returns with nothing done when the database version is 0. In that case addon statuses
		/// are not even reset to NotScanned.
		/// </summary>
		public void ScanObjects(bool scanfiles = true)
		{
			try
			{
				if (cGlobal.DATABASE_VERSION > 0U)
				{
					if (this._scanEngine != null)
					{
						// An existing engine is reused with its results cleared. A new one is
						// created here with the same LoadPrerequisites, InitializeSpywareDetails and
						// InitializeFileSystemDB calls that InitializeScanner makes.
						this._scanEngine.ResetAllResults();
					}
					else
					{
						this._scanEngine = new cScanEngine();
						this._scanEngine.LoadPrerequisites();
						this._scanEngine.InitializeSpywareDetails();
						this._scanEngine.InitializeFileSystemDB();
					}
					// First pass, browser by browser: every addon is reset to NotScanned, and its
					// file is handed to the engine. Scan findings are kept inside the engine and
					// read back only after LoadResults.
					if (this.ODsPOIcUAj.IEAddonList != null && this.ODsPOIcUAj.IEAddonList.Count > 0)
					{
						foreach (KeyValuePair<string, List<cAddonDetailIE>> eKeyValuePair in this.ODsPOIcUAj.IEAddonList)
						{
							foreach (cAddonDetailIE cAddonDetailIE in eKeyValuePair.Value)
							{
								cAddonDetailIE.Infected = eScanStatus.NotScanned;
								// The non-short-circuit & means IsNullOrEmpty and File.Exists are
								// still evaluated when scanfiles is false. With scanfiles false no
								// file is scanned, but statuses are still reset.
								if ((!string.IsNullOrEmpty(cAddonDetailIE.Path) && File.Exists(cAddonDetailIE.Path)) & scanfiles)
								{
									this._scanEngine.ScanFile(new FileInfo(cAddonDetailIE.Path), string.Empty, false);
								}
								// Lets the form process pending window messages between addons,
								// since this loop runs on the calling thread and may take a while.
								Application.DoEvents();
							}
						}
					}
					if (this.ODsPOIcUAj.FFAddonList != null && this.ODsPOIcUAj.FFAddonList.Count > 0)
					{
						foreach (KeyValuePair<string, List<cAddonDetailFF>> kvPair in this.ODsPOIcUAj.FFAddonList)
						{
							foreach (cAddonDetailFF cAddonDetailFF in kvPair.Value)
							{
								cAddonDetailFF.Infected = eScanStatus.NotScanned;
								if ((!string.IsNullOrEmpty(cAddonDetailFF.Path) && File.Exists(cAddonDetailFF.Path)) & scanfiles)
								{
									this._scanEngine.ScanFile(new FileInfo(cAddonDetailFF.Path), string.Empty, false);
								}
								Application.DoEvents();
							}
						}
					}
					if (this.ODsPOIcUAj.GoogleChromeAddonList != null && this.ODsPOIcUAj.GoogleChromeAddonList.Count > 0)
					{
						foreach (KeyValuePair<string, List<cAddonDetailGoogleChrome>> kvPair2 in this.ODsPOIcUAj.GoogleChromeAddonList)
						{
							foreach (cAddonDetailGoogleChrome cAddonDetailGoogleChrome in kvPair2.Value)
							{
								cAddonDetailGoogleChrome.Infected = eScanStatus.NotScanned;
								if ((!string.IsNullOrEmpty(cAddonDetailGoogleChrome.Path) && File.Exists(cAddonDetailGoogleChrome.Path)) & scanfiles)
								{
									this._scanEngine.ScanFile(new FileInfo(cAddonDetailGoogleChrome.Path), string.Empty, false);
								}
								Application.DoEvents();
							}
						}
					}
					if (this.ODsPOIcUAj.OperaAddonList != null && this.ODsPOIcUAj.OperaAddonList.Count > 0)
					{
						foreach (KeyValuePair<string, List<cAddonDetailOpera>> eKeyValuePair2 in this.ODsPOIcUAj.OperaAddonList)
						{
							foreach (cAddonDetailOpera cAddonDetailOpera in eKeyValuePair2.Value)
							{
								cAddonDetailOpera.Infected = eScanStatus.NotScanned;
								if ((!string.IsNullOrEmpty(cAddonDetailOpera.Path) && File.Exists(cAddonDetailOpera.Path)) & scanfiles)
								{
									this._scanEngine.ScanFile(new FileInfo(cAddonDetailOpera.Path), string.Empty, false);
								}
								Application.DoEvents();
							}
						}
					}
					if (this.ODsPOIcUAj.SafariAddonList != null && this.ODsPOIcUAj.SafariAddonList.Count > 0)
					{
						foreach (KeyValuePair<string, List<cAddonDetailSafari>> eKeyValuePair3 in this.ODsPOIcUAj.SafariAddonList)
						{
							foreach (cAddonDetailSafari cAddonDetailSafari in eKeyValuePair3.Value)
							{
								// Unlike the other browsers, the Safari loop calls DoEvents only
								// after a file has actually been scanned.
								cAddonDetailSafari.Infected = eScanStatus.NotScanned;
								if ((!string.IsNullOrEmpty(cAddonDetailSafari.Path) && File.Exists(cAddonDetailSafari.Path)) & scanfiles)
								{
									this._scanEngine.ScanFile(new FileInfo(cAddonDetailSafari.Path), string.Empty, false);
									Application.DoEvents();
								}
							}
						}
					}

					// Collects the engine's findings into DFinalResultList, keyed by a name that
					// is copied into MalwareName below.
					this._scanEngine.LoadResults();

					// Second pass: each found item is compared against every addon list of every
					// browser. One infected file can therefore mark addons in several browsers.
					foreach (KeyValuePair<string, List<cFoundItems>> eKeyValuePair4 in this._scanEngine.DFinalResultList)
					{

						foreach (cFoundItems cFoundItems in eKeyValuePair4.Value)
						{
							if (this.ODsPOIcUAj.IEAddonList != null && this.ODsPOIcUAj.IEAddonList.Count > 0)
							{
								foreach (KeyValuePair<string, List<cAddonDetailIE>> eKeyValuePair5 in this.ODsPOIcUAj.IEAddonList)
								{
									// FindIndex returns only the first addon in each list whose
									// Path equals the found location, ignoring case. For example,
									// "C:\X\a.dll" matches an addon with path "c:\x\A.DLL", while
									// a second addon with that path in the same list stays
									// unmarked.
									int num = eKeyValuePair5.Value.FindIndex((cAddonDetailIE p) => string.Equals(p.Path, cFoundItems.sLocation, StringComparison.OrdinalIgnoreCase));
									if (num > -1)
									{
										eKeyValuePair5.Value[num].Infected = eScanStatus.Infected;
										eKeyValuePair5.Value[num].MalwareName = eKeyValuePair4.Key;
										Application.DoEvents();
									}
								}
							}
							if (this.ODsPOIcUAj.FFAddonList != null && this.ODsPOIcUAj.FFAddonList.Count > 0)
							{
								foreach (KeyValuePair<string, List<cAddonDetailFF>> eKeyValuePair6 in this.ODsPOIcUAj.FFAddonList)
								{
									int num2 = eKeyValuePair6.Value.FindIndex((cAddonDetailFF p) => string.Equals(p.Path, cFoundItems.sLocation, StringComparison.OrdinalIgnoreCase));
									if (num2 > -1)
									{
										eKeyValuePair6.Value[num2].Infected = eScanStatus.Infected;
										eKeyValuePair6.Value[num2].MalwareName = eKeyValuePair4.Key;
										Application.DoEvents();
									}
								}
							}
							if (this.ODsPOIcUAj.GoogleChromeAddonList != null && this.ODsPOIcUAj.GoogleChromeAddonList.Count > 0)
							{
								foreach (KeyValuePair<string, List<cAddonDetailGoogleChrome>> eKeyValuePair7 in this.ODsPOIcUAj.GoogleChromeAddonList)
								{
									int num3 = eKeyValuePair7.Value.FindIndex((cAddonDetailGoogleChrome p) => string.Equals(p.Path, cFoundItems.sLocation, StringComparison.OrdinalIgnoreCase));

									if (num3 > -1)
									{
										eKeyValuePair7.Value[num3].Infected = eScanStatus.Infected;
										eKeyValuePair7.Value[num3].MalwareName = eKeyValuePair4.Key;
										Application.DoEvents();
									}
								}
							}
							if (this.ODsPOIcUAj.OperaAddonList != null && this.ODsPOIcUAj.OperaAddonList.Count > 0)
							{
								foreach (KeyValuePair<string, List<cAddonDetailOpera>> eKeyValuePair8 in this.ODsPOIcUAj.OperaAddonList)
								{
									int num4 = eKeyValuePair8.Value.FindIndex((cAddonDetailOpera p) => string.Equals(p.Path, cFoundItems.sLocation, StringComparison.OrdinalIgnoreCase));

									if (num4 > -1)
									{
										eKeyValuePair8.Value[num4].Infected = eScanStatus.Infected;
										eKeyValuePair8.Value[num4].MalwareName = eKeyValuePair4.Key;
										Application.DoEvents();
									}
								}
							}
							if (this.ODsPOIcUAj.SafariAddonList != null && this.ODsPOIcUAj.SafariAddonList.Count > 0)
							{
								foreach (KeyValuePair<string, List<cAddonDetailSafari>> eKeyValuePair9 in this.ODsPOIcUAj.SafariAddonList)
								{
									int num5 = eKeyValuePair9.Value.FindIndex((cAddonDetailSafari p) => string.Equals(p.Path, cFoundItems.sLocation, StringComparison.OrdinalIgnoreCase));

									if (num5 > -1)
									{
										eKeyValuePair9.Value[num5].Infected = eScanStatus.Infected;
										eKeyValuePair9.Value[num5].MalwareName = eKeyValuePair4.Key;
										Application.DoEvents();
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// This method writes its errors through _utils with a "ScanAddons():" prefix
				// instead of the logger the other methods use.
				this._utils.WriteToFile("ScanAddons():" + ex.Message);
			}
		}

		/// <summary>
		/// Empties the tree, search engine list and home page box, shows the wait message, then
		/// passes sBrowsers to backgroundWorker1. Starting the worker while it is still busy throws
		/// InvalidOperationException, which the catch only logs.
		/// </summary>
		private void LoadList(string sBrowsers)
		{
			try
			{
				this.GB7P9YpiT2.Nodes.Clear();
				this.cmbSearchEngines.DataSource = null;
				this.txtHomePage.Text = string.Empty;
				this.Progress_Show(cResourceManager.LoadString("PleaseWait"));
				this.backgroundWorker1.RunWorkerAsync(sBrowsers);
			}
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }

		/// <summary>
		/// Returns null when the database file or tblIntegrityCheck is missing, or when opening
		/// fails. It returns an empty table when no row matches.
		/// </summary>
		private System.Data.DataTable GetDisableItemsList()
		{
			System.Data.DataTable dataTable = null;
			try
			{
				cData cData = new cData();
				cData.UserName = cBrowserCleanerGlobal.m_DatabaseUserName;
				cData.Password = cBrowserCleanerGlobal.m_DatabasePassword;
				cData.DatabaseName = cBrowserCleanerGlobal.sDatabaseName;
				cData.DatabasePath = cBrowserCleanerGlobal.sDatabasePath;
				if (cData.IsDatabaseExists())
				{
					if (cData.OpenDatabase())
					{
						if (cData.IsTableExists("tblIntegrityCheck"))
						{
							// Selects only rows whose enumIntegrityCheckType equals the hash code
							// that GetEnumHashCode returns for the "Manual" member of
							// eIntegrityCheckType.
							string selectCommandText = "SELECT * FROM tblIntegrityCheck where enumIntegrityCheckType = " + cBrowserCleanerGlobal.GetEnumHashCode(typeof(eIntegrityCheckType), "Manual").ToString();
							dataTable = new System.Data.DataTable();
							System.Data.SQLite.SQLiteDataAdapter sqliteDataAdapter = new System.Data.SQLite.SQLiteDataAdapter(selectCommandText, cData.oSQLiteConnection);
							sqliteDataAdapter.Fill(dataTable);
							sqliteDataAdapter.Dispose();
						}
						// The connection is closed only after a successful open, and the cData
						// object is disposed only when the database exists.
						cData.CloseDatabase();
					}
					cData.Dispose();
					cData = null;
				}
			}
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
            return dataTable;
		}

		/// <summary>
		/// The first entry of each key's list decides whether the group is shown and supplies its
		/// name, type and enabled state. Infections are counted across all entries of the list, but
		/// only when that first entry passes CanAddItemToList. Lists that are null or empty are
		/// skipped.
		/// </summary>
		private void AddItemToListIE(TreeNode tParentNode, Dictionary<string, List<cAddonDetailIE>> oIEAddonList, ref int nInfectionCount)
		{
			try
			{
				if (oIEAddonList != null)
				{
					foreach (KeyValuePair<string, List<cAddonDetailIE>> eKeyValuePair in oIEAddonList)
					{
						if (eKeyValuePair.Value != null && eKeyValuePair.Value.Count > 0)
						{
							cAddonDetailIE cAddonDetailIE = eKeyValuePair.Value[0];
							bool flag = false;
							if (cAddonDetailIE != null)
							{
								enumSafeListType enumSafeListType;
								flag = cBrowserCleanerGlobal.CanAddItemToList(tParentNode.Name, cAddonDetailIE.Type, cAddonDetailIE.Name, out enumSafeListType);
								if (flag)
								{
									// Addons on either Top50 safe list have their first entry
									// forced to Clean, overriding a scan result. Example: a list
									// of three entries, all Infected, whose first entry is on
									// Top50List is counted as 2, not 3.
									if (enumSafeListType == enumSafeListType.Top50List || enumSafeListType == enumSafeListType.Top50ListLike)
									{
										cAddonDetailIE.Infected = eScanStatus.Clean;
									}
									this.AddItemToList(tParentNode, cAddonDetailIE.Name, cAddonDetailIE.Type, cAddonDetailIE.AddonEnabled);
								}
							}
							// The count depends on the display decision: an addon hidden by the
							// safe-list check adds nothing to nInfectionCount, however many of its
							// entries are infected.
							if (flag)
							{
								foreach (cAddonDetailIE cAddonDetailIE2 in eKeyValuePair.Value)
								{
									if (cAddonDetailIE2.Infected == eScanStatus.Infected)
									{
										nInfectionCount++;
									}
								}
							}
						}
					}
				}
			}
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }

		/// <summary>
		/// Follows the same per-key logic as the Internet Explorer variant. Here the enabled state
		/// comes from converting Active to bool.
		/// </summary>
		private void AddItemToListFF(TreeNode tParentNode, Dictionary<string, List<cAddonDetailFF>> oFFAddonList, ref int nInfectionCount)
		{
			try
			{
				if (oFFAddonList != null)
				{
					foreach (KeyValuePair<string, List<cAddonDetailFF>> eKeyValuePair in oFFAddonList)
					{
						if (eKeyValuePair.Value != null && eKeyValuePair.Value.Count > 0)
						{
							cAddonDetailFF cAddonDetailFF = eKeyValuePair.Value[0];
							bool flag = false;
							if (cAddonDetailFF != null)
							{
								enumSafeListType enumSafeListType;
								flag = cBrowserCleanerGlobal.CanAddItemToList(tParentNode.Name, cAddonDetailFF.Type, cAddonDetailFF.Name, out enumSafeListType);
								if (flag)
								{
									if (enumSafeListType == enumSafeListType.Top50List || enumSafeListType == enumSafeListType.Top50ListLike)
									{
										cAddonDetailFF.Infected = eScanStatus.Clean;
									}
									// Convert.ToBoolean on Active can throw for a value it cannot
									// convert. The catch then logs the error and skips the
									// remaining Firefox addons.
									this.AddItemToList(tParentNode, cAddonDetailFF.Name, cAddonDetailFF.Type, Convert.ToBoolean(cAddonDetailFF.Active));
								}
							}
							if (flag)
							{
								foreach (cAddonDetailFF cAddonDetailFF2 in eKeyValuePair.Value)
								{
									if (cAddonDetailFF2.Infected == eScanStatus.Infected)
									{
										nInfectionCount++;
									}
								}
							}
						}
					}
				}
			}
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }

		/// <summary>
		/// Unlike the other browsers, Chrome addons skip the CanAddItemToList check. Every key with
		/// a non-empty list is shown, no entry is forced to Clean, and all infected entries are
		/// counted.
		/// </summary>
		private void AddItemToListChrome(TreeNode tParentNode, Dictionary<string, List<cAddonDetailGoogleChrome>> oGoogleChromeAddonList, ref int nInfectionCount)
		{
			try
			{
				if (oGoogleChromeAddonList != null)
				{
					foreach (KeyValuePair<string, List<cAddonDetailGoogleChrome>> eKeyValuePair in oGoogleChromeAddonList)
					{
						if (eKeyValuePair.Value != null && eKeyValuePair.Value.Count > 0)
						{
							cAddonDetailGoogleChrome cAddonDetailGoogleChrome = eKeyValuePair.Value[0];
							if (cAddonDetailGoogleChrome != null)
							{
								this.AddItemToList(tParentNode, cAddonDetailGoogleChrome.Name, cAddonDetailGoogleChrome.Type, cAddonDetailGoogleChrome.AddonEnabled);
							}
							// Counting runs even when the first entry is null, so that key's
							// infections still add to the total without a node being shown.
							foreach (cAddonDetailGoogleChrome cAddonDetailGoogleChrome2 in eKeyValuePair.Value)
							{
								if (cAddonDetailGoogleChrome2.Infected == eScanStatus.Infected)
								{
									nInfectionCount++;
								}
							}
						}
					}
				}
			}
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }

		/// <summary>
		/// Follows the same safe-list filtering, Clean override and conditional counting as the
		/// Internet Explorer variant, applied to Opera addons.
		/// </summary>
		private void AddItemToListOpera(TreeNode tParentNode, Dictionary<string, List<cAddonDetailOpera>> oOperaAddonList, ref int nInfectionCount)
		{
			try
			{
				if (oOperaAddonList != null)
				{
					foreach (KeyValuePair<string, List<cAddonDetailOpera>> eKeyValuePair in oOperaAddonList)
					{
						if (eKeyValuePair.Value != null && eKeyValuePair.Value.Count > 0)
						{
							cAddonDetailOpera cAddonDetailOpera = eKeyValuePair.Value[0];
							bool flag = false;
							if (cAddonDetailOpera != null)
							{
								enumSafeListType enumSafeListType;
								flag = cBrowserCleanerGlobal.CanAddItemToList(tParentNode.Name, cAddonDetailOpera.Type, cAddonDetailOpera.Name, out enumSafeListType);
								if (flag)
								{
									if (enumSafeListType == enumSafeListType.Top50List || enumSafeListType == enumSafeListType.Top50ListLike)
									{
										cAddonDetailOpera.Infected = eScanStatus.Clean;
									}
									this.AddItemToList(tParentNode, cAddonDetailOpera.Name, cAddonDetailOpera.Type, cAddonDetailOpera.AddonEnabled);
								}
							}
							if (flag)
							{
								foreach (cAddonDetailOpera cAddonDetailOpera2 in eKeyValuePair.Value)
								{
									if (cAddonDetailOpera2.Infected == eScanStatus.Infected)
									{
										nInfectionCount++;
									}
								}
							}
						}
					}
				}
			}
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }

		/// <summary>
		/// Follows the same safe-list filtering, Clean override and conditional counting as the
		/// Internet Explorer variant, applied to Safari addons.
		/// </summary>
		private void AddItemToListSafari(TreeNode tParentNode, Dictionary<string, List<cAddonDetailSafari>> oSafariAddonList, ref int nInfectionCount)
		{
			try
			{
				if (oSafariAddonList != null)
				{
					foreach (KeyValuePair<string, List<cAddonDetailSafari>> eKeyValuePair in oSafariAddonList)
					{
						if (eKeyValuePair.Value != null && eKeyValuePair.Value.Count > 0)
						{
							cAddonDetailSafari cAddonDetailSafari = eKeyValuePair.Value[0];
							bool flag = false;
							if (cAddonDetailSafari != null)
							{
								enumSafeListType enumSafeListType;
								flag = cBrowserCleanerGlobal.CanAddItemToList(tParentNode.Name, cAddonDetailSafari.Type, cAddonDetailSafari.Name, out enumSafeListType);
								if (flag)
								{
									if (enumSafeListType == enumSafeListType.Top50List || enumSafeListType == enumSafeListType.Top50ListLike)
									{
										cAddonDetailSafari.Infected = eScanStatus.Clean;
									}
									this.AddItemToList(tParentNode, cAddonDetailSafari.Name, cAddonDetailSafari.Type, cAddonDetailSafari.AddonEnabled);
								}
							}
							if (flag)
							{
								foreach (cAddonDetailSafari cAddonDetailSafari2 in eKeyValuePair.Value)
								{
									if (cAddonDetailSafari2.Infected == eScanStatus.Infected)
									{
										nInfectionCount++;
									}
								}
							}
						}
					}
				}
			}
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }

		/// <summary>
		/// Adds one addon node under a group node for its type, creating that group node the first
		/// time a type appears under tParentNode.
		/// </summary>
		private void AddItemToList(TreeNode tParentNode, string sAddonName, enumAddonType oAddonType, bool bAddonEnabled)
		{
			try
			{
				string displayName = cResourceManager.LoadString(cBrowserCleanerGlobal.GetEnumDescription(oAddonType));
				// The group key is the enum's integer value as text. For example, a type whose
				// value is 3 gets the key "3", so every addon of that type under the same parent
				// shares one group node.
				string text = Convert.ToString(Convert.ToInt32(oAddonType));
				TreeNode treeNode = null;
				if (tParentNode.Nodes.ContainsKey(text))
				{
					treeNode = tParentNode.Nodes[text];
				}
				else
				{
					treeNode = new TreeNode();
					cNodeProperties tag = new cNodeProperties
					{
						DisplayName = displayName
					};
					treeNode.Tag = tag;
					treeNode.Name = text;
					treeNode.ToolTipText = displayName;
					treeNode.SelectedImageKey = (treeNode.ImageKey = "Folder");
					treeNode.NodeFont = this._fontBold;
					tParentNode.Nodes.Add(treeNode);
				}
				// A new node is added for each call, even when a node with the same addon name
				// already sits in the group.
				TreeNode treeNode2 = new TreeNode();
				cNodeProperties tag2 = new cNodeProperties
				{
					DisplayName = sAddonName
				};
				treeNode2.Tag = tag2;
				treeNode2.Name = sAddonName;
				treeNode2.SelectedImageKey = (treeNode2.ImageKey = "Addon");
				treeNode2.NodeFont = this._fontRegular;
				// The checkbox mirrors the addon's enabled state, and disabled addons are drawn in
				// grey.
				treeNode2.Checked = bAddonEnabled;
				treeNode2.ToolTipText = sAddonName;
				if (!treeNode2.Checked)
				{
					treeNode2.ForeColor = Color.FromArgb(108, 108, 108);
				}
				treeNode.Nodes.Add(treeNode2);
			}
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(base.GetType().FullName, MethodInfo.GetCurrentMethod().Name, ex.Message);
            }
        }
	}
}
