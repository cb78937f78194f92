/*
 * Applies one add-on checkbox change from the add-on form to a browser and records it in the
 * SQLite disabled-add-on tables. SaveIndividual finds the add-on under sKey in the per-browser
 * lists held in oAddonLists. It then either disables the add-on, backing up its registry data or
 * zipping its files first, or re-enables it. When the key is no longer listed, re-enabling falls
 * back to a saved backup taken from oDisabledList. For every type except plugins it then inserts,
 * updates or deletes rows in disabled_addon_list and disabled_addon_detail, running each query in
 * turn on the one command object in oData and clearing its parameters between steps.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace BrowserCleaner
{
    public partial class frmAddonsNewUI : Form
    {
        /// <summary>
        /// bNodeChecked true asks for the add-on to be enabled and false for it to be disabled.
        /// Returns true only when the database step at the end completes. It returns false on an
        /// early no-op return, for plugin types, and when an exception is caught and logged.
        /// bChanged is only ever set to true, once a browser change is about to run, so the
        /// caller's value is kept when nothing happens.
        /// </summary>
        public bool SaveIndividual(cData oData, bool bNodeChecked, string sName, enumAddonType oAddonType, string sKey, enumBrowser oBrowser, DataTable oDisabledList, ref bool bChanged)
		{
			bool result = false;
			try
			{
				string commandText = string.Empty;
				// pData, oldPath and sBackupFileName are filled by the disable branches and
				// written to disabled_addon_detail below. On enable they are loaded from the
				// restore row instead, so they can feed the browser restore call.
				byte[] pData = null;
				string oldPath = string.Empty;
				string sBackupFileName = string.Empty;
				string sFullFileName = string.Empty;
				// The integer forms are passed both to the restore lookups and as SQL parameters,
				// so the stored type and browser columns hold these enum values.
				int nBrowser = (int)oBrowser;
				int nAddonType = (int)oAddonType;
				// Only the disable branches set the publisher. On enable it stays empty, which is
				// harmless because the enable database step only deletes rows.
				string sPublisher = string.Empty;
				switch (oBrowser)
				{
				case enumBrowser.InternetExplorer:
				{
					cAddonDetailIE oIEAddon = null;
					if (oAddonLists.IEAddonList != null && oAddonLists.IEAddonList.ContainsKey(sKey))
					{
						oIEAddon = oAddonLists.IEAddonList[sKey][0];
						// No-op guard: if the listed state already matches the checkbox, nothing
						// is done. For example, AddonEnabled true with bNodeChecked true returns
						// false and leaves bChanged untouched.
						if ((oIEAddon.AddonEnabled && bNodeChecked) || (!oIEAddon.AddonEnabled && !bNodeChecked))
						{
							return result;
						}
					}
					else if (!bNodeChecked)
					{
						// An unlisted add-on can only be re-enabled from a backup, so unchecking
						// it has nothing to act on.
						return result;
					}
					bChanged = true;
					if (!bNodeChecked)
					{
						// oIEAddon is non-null here, because an unlisted key with an unchecked
						// node has already returned above.
						sPublisher = oIEAddon.Publisher;
						switch (oAddonType)
						{
						case enumAddonType.AddonTypeActiveX:
						{
							cInternetExplorer oInternetExplorer = new cInternetExplorer();
							// The backup name joins the kind and the add-on Id, e.g. Id "{A1}"
							// gives "ActiveX_{A1}.bak" under sRegistryBackupPath.
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.bak", "ActiveX", oIEAddon.Id));
							oInternetExplorer.BackupActiveX(oIEAddon.Id, sBackupFileName);
							// IE calls take 1 when disabling and 0 when re-enabling, as the loops
							// below show.
							oInternetExplorer.EnableDisableActivex(oIEAddon.Id, 1, oIEAddon.Type);
							oInternetExplorer.Dispose();
							break;
						}
						case enumAddonType.AddonTypeBho:
						{
							cInternetExplorer oInternetExplorer = new cInternetExplorer();
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.bak", "BHO", oIEAddon.Id));
							// Unlike the ActiveX and extension cases, here the registry change
							// runs before the backup call, and the toolbar case does the same.
							oInternetExplorer.EnableDisableBHO(oIEAddon.Id, 1, oIEAddon.Type);
							oInternetExplorer.BackupBho(oIEAddon.Id, sBackupFileName);
							oInternetExplorer.Dispose();
							break;
						}
						case enumAddonType.AddonTypeExtension:
						{
							cInternetExplorer oInternetExplorer = new cInternetExplorer();
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.bak", "Extension", oIEAddon.Id));
							oInternetExplorer.BackupExtension(oIEAddon.Id, sBackupFileName);
							oInternetExplorer.EnableDisableAddon(oIEAddon.Id, 1, oIEAddon.Type);
							oInternetExplorer.Dispose();
							break;
						}
						case enumAddonType.AddonTypeToolbar:
						{
							cInternetExplorer oInternetExplorer = new cInternetExplorer();
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.bak", "Toolbar", oIEAddon.Id));
							oInternetExplorer.EnableDisableToolbar(oIEAddon.Id, 1, oIEAddon.Type);
							oInternetExplorer.BackupToolbar(oIEAddon.Id, sBackupFileName);
							oInternetExplorer.Dispose();
							break;
						}
						}
					}
					else
					{
						cInternetExplorer oInternetExplorer = new cInternetExplorer();
						// Re-enabling a listed IE add-on passes every detail under the key to all
						// four enable calls, whatever oAddonType is.
						if (oAddonLists.IEAddonList != null && oAddonLists.IEAddonList.ContainsKey(sKey))
						{
							foreach (cAddonDetailIE oDetail in oAddonLists.IEAddonList[sKey])
							{
								oInternetExplorer.EnableDisableAddon(oDetail.Id, 0, oDetail.Type);
							}
							foreach (cAddonDetailIE oDetail in oAddonLists.IEAddonList[sKey])
							{
								oInternetExplorer.EnableDisableToolbar(oDetail.Id, 0, oDetail.Type);
							}
							foreach (cAddonDetailIE oDetail in oAddonLists.IEAddonList[sKey])
							{
								oInternetExplorer.EnableDisableBHO(oDetail.Id, 0, oDetail.Type);
							}
							foreach (cAddonDetailIE oDetail in oAddonLists.IEAddonList[sKey])
							{
								oInternetExplorer.EnableDisableActivex(oDetail.Id, 0, oDetail.Type);
							}
						}
						else
						{
							// Without a listed entry, the add-on is restored from the backup file
							// recorded for this name, type and browser.
							string backupFileNameToRestore = GetBackupFileNameToRestore(oDisabledList, sName, nAddonType, nBrowser);
							// The backup file is deleted only after a successful restore, so a
							// failed restore leaves it in place for another attempt.
							if (File.Exists(backupFileNameToRestore) && oInternetExplorer.RestoreRegistryItem(backupFileNameToRestore) && File.Exists(backupFileNameToRestore))
							{
								File.Delete(backupFileNameToRestore);
							}
						}
						oInternetExplorer.Dispose();
						oInternetExplorer = null;
					}
					break;
				}
				case enumBrowser.Firefox:
				{
					cAddonDetailFF oFFAddon = null;
					// Firefox has no enabled-state guard, so checking a listed add-on always runs
					// the enable calls.
					if (oAddonLists.FFAddonList != null && oAddonLists.FFAddonList.ContainsKey(sKey))
					{
						// The disable path acts on the first detail under the key only, while the
						// enable paths loop over every detail.
						oFFAddon = oAddonLists.FFAddonList[sKey][0];
					}
					else if (!bNodeChecked)
					{
						return result;
					}
					bChanged = true;
					if (!bNodeChecked)
					{
						cFireFox oFireFox = null;
						switch (oAddonType)
						{
						case enumAddonType.AddonTypeExtension:
						{
							sPublisher = oFFAddon.Publisher;
							byte[] pZippedData = null;
							oFireFox = new cFireFox();
							// Firefox, Chrome and Opera extension backups are .zip files named
							// "Extension_" plus the add-on's Id or Key.
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.zip", "Extension", oFFAddon.Id));
							// The zipped bytes come back through the ref argument and are kept in
							// pData so they can be stored in zipped_code.
							oFireFox.BackupExtensions(oFFAddon.Id, oFFAddon.Path, ref pZippedData, sBackupFileName);
							pData = pZippedData;
							oldPath = oFFAddon.Path;
							// Disabling and removal run only after the backup call, so the saved
							// zip and path describe the add-on as it was before removal.
							oFireFox.EnableExtensions1(oFFAddon.Path, oFFAddon.Id, false, true);
							oFireFox.RemoveExtensionsp(oFFAddon.Path, oFFAddon.Id);
							oFireFox.Dispose();
							oFireFox = null;
							break;
						}
						case enumAddonType.AddonTypePlugin:
							oFireFox = new cFireFox();
							// Plugins are switched for every detail under the key, and no backup
							// or database row is kept for them.
							if (oAddonLists.FFAddonList != null && oAddonLists.FFAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailFF oDetail in oAddonLists.FFAddonList[sKey])
								{
									oFireFox.EnableDisablePlugins_new(oDetail.Path, blnEnable: false);
								}
							}
							oFireFox.Dispose();
							oFireFox = null;
							break;
						}
					}
					else
					{
						cFireFox oFireFox = null;
						switch (oAddonType)
						{
						case enumAddonType.AddonTypeExtension:
						{
							oFireFox = new cFireFox();
							if (oAddonLists.FFAddonList != null && oAddonLists.FFAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailFF oDetail in oAddonLists.FFAddonList[sKey])
								{
									oFireFox.EnableExtensions1(oDetail.Path, oDetail.Id, blnEnableStatus: true, blnNodeActive: false);
								}
								foreach (cAddonDetailFF oDetail in oAddonLists.FFAddonList[sKey])
								{
									oFireFox.RemoveExtensionsp(oDetail.Path, oDetail.Id);
								}
							}
							else
							{
								// When the key is no longer listed, the stored row supplies the
								// zipped bytes, original path and backup file name for the restore
								// call.
								DataRow oRestoreRow = GetAddonDetailToRestore(oDisabledList, sName, nAddonType, nBrowser);
								if (oRestoreRow != null)
								{
									// A null column comes back from a DataRow as DBNull, so this
									// check stops the byte[] cast from failing and leaves pData
									// null.
									if (oRestoreRow["zipped_code"] != null && oRestoreRow["zipped_code"].GetType() != typeof(DBNull))
									{
										pData = (byte[])oRestoreRow["zipped_code"];
									}
									// The DataRow indexer returns DBNull rather than null for an
									// empty column, and Convert.ToString turns DBNull into an
									// empty string.
									if (oRestoreRow["addon_path"] != null)
									{
										oldPath = Convert.ToString(oRestoreRow["addon_path"]);
									}
									if (oRestoreRow["backup_filename"] != null)
									{
										sBackupFileName = Convert.ToString(oRestoreRow["backup_filename"]);
									}
									// As in the IE case, the backup file is removed only when the
									// restore reports success.
									if (oFireFox.RestoreExtensions(oldPath, ref pData, sBackupFileName) && File.Exists(sBackupFileName))
									{
										File.Delete(sBackupFileName);
									}
								}
							}
							oFireFox.Dispose();
							oFireFox = null;
							break;
						}
						case enumAddonType.AddonTypePlugin:
							oFireFox = new cFireFox();
							if (oAddonLists.FFAddonList != null && oAddonLists.FFAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailFF oDetail in oAddonLists.FFAddonList[sKey])
								{
									oFireFox.EnableDisablePlugins_new(oDetail.Path, blnEnable: true);
								}
							}
							oFireFox.Dispose();
							oFireFox = null;
							break;
						}
					}
					break;
				}
				case enumBrowser.GoogleChrome:
				{
					cAddonDetailGoogleChrome oChromeAddon = null;
					if (oAddonLists.GoogleChromeAddonList != null && oAddonLists.GoogleChromeAddonList.ContainsKey(sKey))
					{
						oChromeAddon = oAddonLists.GoogleChromeAddonList[sKey][0];
					}
					else if (!bNodeChecked)
					{
						return result;
					}
					bChanged = true;
					cGoogleChrome oChrome = null;
					if (!bNodeChecked)
					{
						switch (oAddonType)
						{
						// Chrome extensions and apps take the same path, keyed by the add-on's
						// Key.
						case enumAddonType.AddonTypeExtension:
						case enumAddonType.AddonTypeApps:
						{
							sPublisher = oChromeAddon.Publisher;
							byte[] pZippedData = null;
							oChrome = new cGoogleChrome();
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.zip", "Extension", oChromeAddon.Key));
							// Here the extension is switched off through EnableExtensions with 1
							// before it is backed up. On re-enable, 0 is passed for each listed
							// detail.
							oChrome.EnableExtensions(oChromeAddon.Key, 1);
							oChrome.BackupChromeExtensions(oChromeAddon.Key, oChromeAddon.Path, ref pZippedData, sBackupFileName);
							pData = pZippedData;
							oldPath = oChromeAddon.Path;
							oChrome.Dispose();
							oChrome = null;
							break;
						}
						case enumAddonType.AddonTypePlugin:
							oChrome = new cGoogleChrome();
							if (oAddonLists.GoogleChromeAddonList != null && oAddonLists.GoogleChromeAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailGoogleChrome oDetail in oAddonLists.GoogleChromeAddonList[sKey])
								{
									// Chrome plugin toggles pass the name, version and the
									// extension-related fields of each detail along with the
									// enable flag.
									oChrome.EnableDisableChromePlugins(oDetail.Path, oDetail.Name, oDetail.Version, blnEnable: false, oDetail.PluginWithExtension, oDetail.PathWithForwardSlash, oDetail.KeyOfExtension);
								}
							}
							oChrome.Dispose();
							oChrome = null;
							break;
						}
					}
					else
					{
						switch (oAddonType)
						{
						case enumAddonType.AddonTypeExtension:
						case enumAddonType.AddonTypeApps:
						{
							oChrome = new cGoogleChrome();
							if (oAddonLists.GoogleChromeAddonList != null && oAddonLists.GoogleChromeAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailGoogleChrome oDetail in oAddonLists.GoogleChromeAddonList[sKey])
								{
									oChrome.EnableExtensions(oDetail.Key, 0);
								}
							}
							else
							{
								DataRow oRestoreRow = GetAddonDetailToRestore(oDisabledList, sName, nAddonType, nBrowser);
								if (oRestoreRow != null)
								{
									if (oRestoreRow["zipped_code"] != null && oRestoreRow["zipped_code"].GetType() != typeof(DBNull))
									{
										pData = (byte[])oRestoreRow["zipped_code"];
									}
									if (oRestoreRow["addon_path"] != null)
									{
										oldPath = Convert.ToString(oRestoreRow["addon_path"]);
									}
									if (oRestoreRow["backup_filename"] != null)
									{
										sBackupFileName = Convert.ToString(oRestoreRow["backup_filename"]);
									}
									if (oChrome.RestoreChromeExtensions(oldPath, ref pData, sBackupFileName) && File.Exists(sBackupFileName))
									{
										File.Delete(sBackupFileName);
									}
								}
							}
							oChrome.Dispose();
							oChrome = null;
							break;
						}
						case enumAddonType.AddonTypePlugin:
							oChrome = new cGoogleChrome();
							if (oAddonLists.GoogleChromeAddonList != null && oAddonLists.GoogleChromeAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailGoogleChrome oDetail in oAddonLists.GoogleChromeAddonList[sKey])
								{
									oChrome.EnableDisableChromePlugins(oDetail.Path, oDetail.Name, oDetail.Version, blnEnable: true, oDetail.PluginWithExtension, oDetail.PathWithForwardSlash, oDetail.KeyOfExtension);
								}
							}
							oChrome.Dispose();
							oChrome = null;
							break;
						}
					}
					break;
				}
				case enumBrowser.Opera:
				{
					cAddonDetailOpera oOperaAddon = null;
					if (oAddonLists.OperaAddonList != null && oAddonLists.OperaAddonList.ContainsKey(sKey))
					{
						oOperaAddon = oAddonLists.OperaAddonList[sKey][0];
						// Opera uses the same no-op guard as IE, comparing AddonEnabled with the
						// checkbox.
						if ((oOperaAddon.AddonEnabled && bNodeChecked) || (!oOperaAddon.AddonEnabled && !bNodeChecked))
						{
							return result;
						}
					}
					else if (!bNodeChecked)
					{
						return result;
					}
					bChanged = true;
					cOpera oOpera = null;
					if (!bNodeChecked)
					{
						switch (oAddonType)
						{
						case enumAddonType.AddonTypeExtension:
						{
							sPublisher = oOperaAddon.Publisher;
							byte[] pZippedData = null;
							oOpera = new cOpera();
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.zip", "Extension", oOperaAddon.Key));
							oOpera.EnDisExtensions(oOperaAddon.Key, 1);
							oOpera.BackupOperaExtensions(oOperaAddon.Key, oOperaAddon.Path, ref pZippedData, sBackupFileName);
							pData = pZippedData;
							oldPath = oOperaAddon.Path;
							oOpera.Dispose();
							oOpera = null;
							break;
						}
						case enumAddonType.AddonTypeWidget:
						{
							sPublisher = oOperaAddon.Publisher;
							byte[] pZippedData = null;
							oOpera = new cOpera();
							// Widget backups are named by the add-on's Name rather than its Key,
							// e.g. "Widget_" plus the Name with a .zip suffix.
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.zip", "Widget", oOperaAddon.Name));
							oOpera.BackupWidgets(oOperaAddon.Path, ref pZippedData, sBackupFileName);
							pData = pZippedData;
							oldPath = oOperaAddon.Path;
							// The widget is removed from its path after the zip backup is taken.
							oOpera.RemoveWidgets(oOperaAddon.Path);
							oOpera.Dispose();
							oOpera = null;
							break;
						}
						case enumAddonType.AddonTypePlugin:
							oOpera = new cOpera();
							if (oAddonLists.OperaAddonList != null && oAddonLists.OperaAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailOpera oDetail in oAddonLists.OperaAddonList[sKey])
								{
									oOpera.EnableDisableOperaPlugins(oDetail.Path, oDetail.Name, oDetail.Version, blnEnable: false, oDetail.PluginWithExtension, oDetail.PathWithForwardSlash, oDetail.Key);
								}
							}
							oOpera.Dispose();
							oOpera = null;
							break;
						}
					}
					else
					{
						DataRow oWidgetRow;
						switch (oAddonType)
						{
						case enumAddonType.AddonTypeExtension:
						{
							oOpera = new cOpera();
							if (oAddonLists.OperaAddonList != null && oAddonLists.OperaAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailOpera oDetail in oAddonLists.OperaAddonList[sKey])
								{
									oOpera.EnDisExtensions(oDetail.Key, 0);
								}
							}
							else
							{
								DataRow oRestoreRow = GetAddonDetailToRestore(oDisabledList, sName, nAddonType, nBrowser);
								if (oRestoreRow != null)
								{
									if (oRestoreRow["zipped_code"] != null && oRestoreRow["zipped_code"].GetType() != typeof(DBNull))
									{
										pData = (byte[])oRestoreRow["zipped_code"];
									}
									if (oRestoreRow["addon_path"] != null)
									{
										oldPath = Convert.ToString(oRestoreRow["addon_path"]);
									}
									if (oRestoreRow["backup_filename"] != null)
									{
										sBackupFileName = Convert.ToString(oRestoreRow["backup_filename"]);
									}
									if (oOpera.RestoreOperaExtensions(oldPath, ref pData, sBackupFileName) && File.Exists(sBackupFileName))
									{
										File.Delete(sBackupFileName);
									}
								}
							}
							oOpera.Dispose();
							oOpera = null;
							break;
						}
						case enumAddonType.AddonTypeWidget:
							oOpera = new cOpera();
							// Widgets are always re-enabled from the stored backup row, even when
							// the key is still listed, because disabling removed them.
							oWidgetRow = GetAddonDetailToRestore(oDisabledList, sName, nAddonType, nBrowser);
							if (oWidgetRow != null)
							{
								if (oWidgetRow["zipped_code"] != null && oWidgetRow["zipped_code"].GetType() != typeof(DBNull))
								{
									pData = (byte[])oWidgetRow["zipped_code"];
								}
								if (oWidgetRow["addon_path"] != null)
								{
									oldPath = Convert.ToString(oWidgetRow["addon_path"]);
								}
								if (oWidgetRow["backup_filename"] != null)
								{
									sBackupFileName = Convert.ToString(oWidgetRow["backup_filename"]);
								}
								if (oOpera.RestoreWidgets(oldPath, ref pData, sBackupFileName) && File.Exists(sBackupFileName))
								{
									File.Delete(sBackupFileName);
								}
							}
							oOpera.Dispose();
							oOpera = null;
							break;
						case enumAddonType.AddonTypePlugin:
							oOpera = new cOpera();
							if (oAddonLists.OperaAddonList != null && oAddonLists.OperaAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailOpera oDetail in oAddonLists.OperaAddonList[sKey])
								{
									// Here each plugin is enabled in the requested direction,
									// whatever its own current state.
									oOpera.EnableDisableOperaPlugins(oDetail.Path, oDetail.Name, oDetail.Version, blnEnable: true, oDetail.PluginWithExtension, oDetail.PathWithForwardSlash, oDetail.KeyOfExtension);
								}
							}
							oOpera.Dispose();
							oOpera = null;
							break;
						}
					}
					break;
				}
				case enumBrowser.Safari:
				{
					cAddonDetailSafari oSafariAddon = null;
					if (oAddonLists.SafariAddonList != null && oAddonLists.SafariAddonList.ContainsKey(sKey))
					{
						oSafariAddon = oAddonLists.SafariAddonList[sKey][0];
						if ((oSafariAddon.AddonEnabled && bNodeChecked) || (!oSafariAddon.AddonEnabled && !bNodeChecked))
						{
							return result;
						}
					}
					else if (!bNodeChecked)
					{
						return result;
					}
					bChanged = true;
					cSafari oSafari = null;
					if (!bNodeChecked)
					{
						switch (oAddonType)
						{
						case enumAddonType.AddonTypeExtension:
						{
							oSafari = new cSafari();
							sPublisher = oSafariAddon.Publisher;
							byte[] pZippedData = null;
							// Safari extensions use BundleDirectoryName both to name the backup
							// and as the path stored in addon_path.
							sBackupFileName = Path.Combine(cBrowserCleanerGlobal.sRegistryBackupPath, string.Format("{0}_{1}.zip", "Extension", oSafariAddon.BundleDirectoryName));
							oSafari.BackupSafariExtensions(oSafariAddon.BundleDirectoryName, ref pZippedData, sBackupFileName);
							pData = pZippedData;
							oldPath = oSafariAddon.BundleDirectoryName;
							oSafari.EnableDisableSafariExtensions(oSafariAddon.BundleDirectoryName, false);
							oSafari.Dispose();
							oSafari = null;
							break;
						}
						case enumAddonType.AddonTypePlugin:
							oSafari = new cSafari();
							// The Safari plugin call takes no add-on argument, so it does not
							// depend on sKey or the listed details.
							oSafari.EnableDisableSafariPlugin(false);
							oSafari.Dispose();
							oSafari = null;
							break;
						}
					}
					else
					{
						switch (oAddonType)
						{
						case enumAddonType.AddonTypeExtension:
						{
							oSafari = new cSafari();
							if (oAddonLists.SafariAddonList != null && oAddonLists.SafariAddonList.ContainsKey(sKey))
							{
								foreach (cAddonDetailSafari oDetail in oAddonLists.SafariAddonList[sKey])
								{
									oSafari.EnableDisableSafariExtensions(oDetail.BundleDirectoryName, true);
								}
							}
							else
							{
								DataRow oRestoreRow = GetAddonDetailToRestore(oDisabledList, sName, nAddonType, nBrowser);
								if (oRestoreRow != null)
								{
									if (oRestoreRow["zipped_code"] != null && oRestoreRow["zipped_code"].GetType() != typeof(DBNull))
									{
										pData = (byte[])oRestoreRow["zipped_code"];
									}
									if (oRestoreRow["addon_path"] != null)
									{
										oldPath = Convert.ToString(oRestoreRow["addon_path"]);
									}
									if (oRestoreRow["backup_filename"] != null)
									{
										sBackupFileName = Convert.ToString(oRestoreRow["backup_filename"]);
									}
									if (oSafari.RestoreSafariExtensions(oldPath, ref pData, sBackupFileName) && File.Exists(sBackupFileName))
									{
										File.Delete(sBackupFileName);
									}
								}
							}
							oSafari.Dispose();
							oSafari = null;
							break;
						}
						case enumAddonType.AddonTypePlugin:
							oSafari = new cSafari();
							oSafari.EnableDisableSafariPlugin(true);
							oSafari.Dispose();
							oSafari = null;
							break;
						}
					}
					break;
				}
				// None changes nothing in a browser, but it still falls through to the database
				// step below for non-plugin types.
				case enumBrowser.None:
					break;
				}
				// Plugin changes are not recorded in the database, so the method returns false
				// here even though bChanged may already be true.
				if (oAddonType == enumAddonType.AddonTypePlugin)
				{
					return result;
				}
				// Looks up an existing record for this name, type and browser, taking
				// IE_Firefox_detail_id or, when that is null, Opera_GoogleChrome_detail_id.
				commandText = "SELECT IFNULL(IE_Firefox_detail_id, Opera_GoogleChrome_detail_id) FROM disabled_addon_list WHERE addon_name = @addon_name and type = @addon_type and browser = @browser LIMIT 1";
				oData.oSQLitecommand.CommandText = commandText;
				oData.oSQLitecommand.Parameters.AddWithValue("@addon_name", sName);
				oData.oSQLitecommand.Parameters.AddWithValue("@addon_type", nAddonType);
				oData.oSQLitecommand.Parameters.AddWithValue("@browser", nBrowser);
				object oResult = oData.oSQLitecommand.ExecuteScalar();
				// -1 marks "no existing record" and decides between INSERT and UPDATE below.
				int nDisabledId = -1;
				if (oResult != null)
				{
					nDisabledId = Convert.ToInt32(oResult);
				}
				if (!bNodeChecked)
				{
					if (nDisabledId < 0)
					{
						commandText = "INSERT INTO disabled_addon_list (addon_name, type, browser, publisher) VALUES (@addon_name, @type, @browser, @publisher)";
					}
					else
					{
						commandText = "UPDATE disabled_addon_list SET  addon_name = @addon_name, type = @type, browser = @browser, publisher = @publisher WHERE id = @id";
					}
					// Clearing removes the lookup parameters, including @addon_type, before the
					// write. @id is added in both cases, and the INSERT does not reference it.
					oData.oSQLitecommand.Parameters.Clear();
					oData.oSQLitecommand.Parameters.AddWithValue("@addon_name", sName);
					oData.oSQLitecommand.Parameters.AddWithValue("@type", nAddonType);
					oData.oSQLitecommand.Parameters.AddWithValue("@browser", nBrowser);
					oData.oSQLitecommand.Parameters.AddWithValue("@publisher", sPublisher);
					oData.oSQLitecommand.Parameters.AddWithValue("@id", nDisabledId);
					oData.oSQLitecommand.CommandText = commandText;
					// ExecuteNonQuery returns the affected row count. A count of 0 skips the
					// detail write, so no backup data is saved for that change.
					oResult = oData.oSQLitecommand.ExecuteNonQuery();
					if (oResult != null)
					{
						int nRowsAffected = 0;
						if (!string.IsNullOrEmpty(Convert.ToString(oResult)))
						{
							nRowsAffected = Convert.ToInt32(oResult);
						}
						if (nRowsAffected > 0)
						{
							// LAST_INSERT_ROWID reports the last row inserted on this connection,
							// so after an UPDATE the looked-up id is kept instead. The
							// parameters added here are not used by the query.
							commandText = "SELECT LAST_INSERT_ROWID()";
							oData.oSQLitecommand.CommandText = commandText;
							oData.oSQLitecommand.Parameters.Clear();
							oData.oSQLitecommand.Parameters.AddWithValue("@addon_name", sName);
							oData.oSQLitecommand.Parameters.AddWithValue("@addon_type", nAddonType);
							oData.oSQLitecommand.Parameters.AddWithValue("@browser", nBrowser);
							oResult = oData.oSQLitecommand.ExecuteScalar();
							// With a new record, nDisabledId is -1 and LAST_INSERT_ROWID supplies
							// the id, e.g. 7. With an existing id such as 3, nLastId stays 3
							// whatever the query returns.
							int nLastId = nDisabledId;
							if (oResult != null && nLastId < 0)
							{
								nLastId = Convert.ToInt32(oResult);
							}
							if (nLastId != -1)
							{
								// nDisabledId is reused to hold the count of detail rows with this
								// id. More than zero updates that row, and zero inserts a new one.
								commandText = "SELECT COUNT(*) FROM disabled_addon_detail WHERE id = @id";
								oData.oSQLitecommand.CommandText = commandText;
								oData.oSQLitecommand.Parameters.AddWithValue("@id", nLastId);
								oResult = oData.oSQLitecommand.ExecuteScalar();
								nDisabledId = -1;
								if (oResult != null)
								{
									nDisabledId = Convert.ToInt32(oResult);
								}
								if (nDisabledId > 0)
								{
									commandText = "UPDATE disabled_addon_detail SET zipped_code = @zipped_code, backup_filename = @backup_filename, addon_path = @addon_path, addon_folder_delete = @addon_folder_delete WHERE id = @id";
								}
								else
								{
									commandText = "INSERT INTO disabled_addon_detail (id, zipped_code, backup_filename, addon_path, addon_folder_delete) values(@id,  @zipped_code, @backup_filename, @addon_path, @addon_folder_delete)";
								}
								oData.oSQLitecommand.Parameters.Clear();
								oData.oSQLitecommand.Parameters.AddWithValue("@id", nLastId);
								// The detail row stores the zipped bytes, backup file name and
								// original path that the enable branches later read back as the
								// restore row.
								oData.oSQLitecommand.Parameters.AddWithValue("@zipped_code", pData);
								oData.oSQLitecommand.Parameters.AddWithValue("@backup_filename", sBackupFileName);
								oData.oSQLitecommand.Parameters.AddWithValue("@addon_path", oldPath);
								oData.oSQLitecommand.Parameters.AddWithValue("@addon_folder_delete", sFullFileName);
								oData.oSQLitecommand.CommandText = commandText;
								oResult = oData.oSQLitecommand.ExecuteNonQuery();
							}
						}
					}
				}
				else
				{
					// Re-enabling deletes the detail row first and then the list row, both by the
					// looked-up id. When the lookup found nothing, the id stays -1.
					commandText = "DELETE FROM disabled_addon_detail WHERE id = @id";
					oData.oSQLitecommand.Parameters.Clear();
					oData.oSQLitecommand.Parameters.AddWithValue("@id", nDisabledId);
					oData.oSQLitecommand.CommandText = commandText;
					oData.oSQLitecommand.ExecuteNonQuery();
					commandText = "DELETE FROM disabled_addon_list WHERE id = @id";
					oData.oSQLitecommand.Parameters.Clear();
					oData.oSQLitecommand.Parameters.AddWithValue("@id", nDisabledId);
					oData.oSQLitecommand.CommandText = commandText;
					oData.oSQLitecommand.ExecuteNonQuery();
				}
				// Reached only after the database step for non-plugin types, so true means both
				// the browser change and the record update ran without throwing.
				result = true;
				return result;
			}
			catch (Exception exception)
			{
				// Any exception from the browser helpers or SQLite is logged with its message
				// only, and the method returns false. Steps already done are not undone.
				cBrowserCleanerGlobal.oLogger.WriteLog("frmAddonsNewUI->SaveIndividual", "", exception.Message);
				return result;
			}
		}
    }
}
