/*
 * Finds Opera extensions and browser plugins for one profile and passes what it finds to the
 * class's event handlers and its plugin parsers. GetOperaExtensions and GetPluginsStateList decode
 * the profile's Preferences JSON as nested Hashtable and ArrayList objects. GetPlugins first fills
 * _dicPluginStates, a map from lower-cased plugin path to enabled flag, and then walks several
 * sources in a fixed order: Opera's media player folder, the stored state map, the Mozilla plugin
 * registry keys, Java, QuickTime and Windows Media Player. _StopIt is polled between steps so a
 * scan can end early. Each method logs its exceptions through cBrowserCleanerGlobal.oLogger and
 * returns normally.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace BrowserCleaner
{
	/// <summary>
	/// Collects Opera extensions and plugins.
	/// </summary>
	public partial class cOpera : IDisposable
	{	
		//получаем списо плагинов Opera
		private void GetOperaExtensions()
		{
			// Reads Preferences under _sProfilePath and walks extensions.settings, whose keys are
			// extension ids. The casts expect JSON objects at each level, so a node of another
			// type throws, and the catch ends the whole walk; entries after it are not reported.
			try
			{
				if (Directory.Exists(_sProfilePath))
				{
					string sPreferencesPath = Path.Combine(_sProfilePath, "Preferences");
					if (File.Exists(sPreferencesPath))
					{
						object obj = JSON.JsonDecode(File.ReadAllText(sPreferencesPath));

						if (obj != null)
						{
							Hashtable rootHashTable = (Hashtable)obj;
							if (rootHashTable.ContainsKey("extensions"))
							{
								Hashtable extHashTable = (Hashtable)rootHashTable["extensions"];
								if (extHashTable.ContainsKey("settings"))
								{
									Hashtable settingsHashTable = (Hashtable)extHashTable["settings"];
									foreach (DictionaryEntry item in settingsHashTable)
									{
										// Checked per entry, so a stop request leaves the
										// remaining extensions unreported.
										if (_StopIt)
											break;
										Hashtable extDescrHashTable = (Hashtable)item.Value;
										// Entries holding a single key are skipped without a
										// manifest lookup, but their table is still cleared below.
										if (extDescrHashTable.Count > 1)
										{
											Hashtable manifestExtHashTable = (Hashtable)extDescrHashTable["manifest"];

											if (manifestExtHashTable != null)
											{
												// isAddon is set when the manifest has an
												// opera.addon object, and isAddonShit when that
												// object also carries update_url_data.
												bool isAddon = false;
												bool isAddonShit = false;
												Hashtable operaHashTable = (Hashtable)manifestExtHashTable["opera"];
												if (operaHashTable != null)
												{
													Hashtable addonHashTable = (Hashtable)operaHashTable["addon"];
													if (addonHashTable != null)
													{
														isAddon = true;
														if (addonHashTable.ContainsKey("update_url_data"))
														{
															isAddonShit = true;
														}
													}
												}
												string extName = System.Convert.ToString(manifestExtHashTable["name"]);
												string extState = System.Convert.ToString(extDescrHashTable["state"]);
												string extPath = System.Convert.ToString(extDescrHashTable["path"]);
												string extDescr = System.Convert.ToString(manifestExtHashTable["description"]);
												string extVersion = System.Convert.ToString(manifestExtHashTable["version"]);
												string extId = System.Convert.ToString(item.Key);
												// Resolved beside the Preferences file, e.g.
												// <profile>\Extensions\<path from the entry>.
												string extFullPath = Path.Combine(Path.GetDirectoryName(sPreferencesPath), Path.Combine("Extensions", extPath));

												// A state of "3" whose folder no longer exists on
												// disk is dropped before any event fires.
												if (extState == "3" && (!Directory.Exists(extFullPath)))
												{
													continue;
												}

												// Positional payload for ExtensionFoundProgress and
												// AppFoundProgress: 0 name, 1 state, 2 path, 3
												// description, 4 version, 6 id; slot 5 stays null.
												object [] arObj = new object[7];
												arObj[0] = extName;
												arObj[1] = extState;
												arObj[2] = extPath;
												arObj[3] = extDescr;
												arObj[4] = extVersion;
												arObj[6] = extId;

												// Two detail objects with the same fields are built;
												// addonDetailOpera is reported as an extension and
												// detailOpera as an app.
												cAddonDetailOpera detailOpera = new cAddonDetailOpera();
												cAddonDetailOpera addonDetailOpera = new cAddonDetailOpera();
												detailOpera.Name = addonDetailOpera.Name = extName;
												detailOpera.State = addonDetailOpera.State = extState;
												detailOpera.Path = addonDetailOpera.Path = extPath;
												detailOpera.Description = addonDetailOpera.Description = extDescr;
												detailOpera.Version = addonDetailOpera.Version = extVersion;
												detailOpera.Key = addonDetailOpera.Key = extId;
												// Only addonDetailOpera keeps this false, because
												// detailOpera.AddonEnabled is set to true a few
												// lines below whatever the state.
												if (extState != "3")
												{
													detailOpera.AddonEnabled = addonDetailOpera.AddonEnabled = false;
												}
												addonDetailOpera.Type = enumAddonType.AddonTypeExtension;
												detailOpera.Type = enumAddonType.AddonTypeApps;
												detailOpera.AddonEnabled = true;

												// Routing: a manifest without opera.addon goes only
												// to the extension events; opera.addon with
												// update_url_data goes to both the extension and the
												// app events; opera.addon without it goes only to
												// the app events.
												if (!isAddon || isAddonShit)
												{
													if (ExtensionFoundProgress != null)
													{
														ExtensionFoundProgress(arObj);
													}
													if (AddonFoundProgress != null)
													{
														AddonFoundProgress(addonDetailOpera);
													}
												}
												
												if (isAddon)
												{
													if (AppFoundProgress != null)
													{
														AppFoundProgress(arObj);
													}
													if (AddonFoundProgress != null)
													{
														AddonFoundProgress(detailOpera);
													}
												}
											}
										}
										extDescrHashTable.Clear();
										extDescrHashTable = null;
									}
									settingsHashTable.Clear();
									settingsHashTable = null;
								}
								extHashTable.Clear();
								extHashTable = null;
							}
							rootHashTable.Clear();
							rootHashTable = null;
						}
					}
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("GetOperaExtensions", "Exception", ex.Message);
			}
		}
	
		//путь до плугинов firefox
		private string GetFirefoxPluginsPath()
		{
			// Tries up to four HKLM locations for a MozillaPlugins key and takes the first one
			// found. Its default value names a subkey. The returned path is always read from
			// HKLM\SOFTWARE\MozillaPlugins\<name>\Plugins, whichever key matched. The result is
			// empty when any step is missing or throws.
			string sPluginsPath = string.Empty;
			RegistryKey rkPlugins = null;
			RegistryKey rkPluginsType = null;
			try
			{
				rkPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\MozillaPlugins", false);
				if (rkPlugins == null)
				{
					rkPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MozillaPlugins", false);
				}

				if (rkPlugins == null)
				{
					rkPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Wow6432Node\MozillaPlugins", false);
					if (rkPlugins == null)
					{
						rkPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Wow6432Node\MozillaPlugins", false);
					}
				}

				if (rkPlugins != null)
				{
					string MozillaPluginsKey = (string)rkPlugins.GetValue("");
					// With an empty or missing default value nothing more is read, and the empty
					// string is returned.
					if (!string.IsNullOrEmpty(MozillaPluginsKey))
					{
						rkPluginsType = rkPlugins.OpenSubKey(MozillaPluginsKey+@"\Plugins");
						if (rkPluginsType != null)
						{
							object defaultPlgPath = rkPluginsType.GetValue("PathToPlugins");
							rkPluginsType.Close();
							try
							{
								((string)defaultPlgPath).Trim(@"\".ToCharArray());
							}
							catch (System.Exception)
							{
							}
						}
						string mozillaPluginKeyDefault = (string)rkPlugins.GetValue("");
						string defaultPluginKey = string.Format(@"SOFTWARE\MozillaPlugins\{0}\Plugins", mozillaPluginKeyDefault);
						// This fixed path is opened even when rkPlugins came from a Wow6432Node
						// location; if it is absent, sPluginsPath stays empty.
						RegistryKey rkPluginsTypeDefault = Registry.LocalMachine.OpenSubKey(defaultPluginKey);
						if (rkPluginsTypeDefault != null)
						{
							object objPluginsTypeDefault = rkPluginsTypeDefault.GetValue("PathToPlugins");
							if (objPluginsTypeDefault != null)
							{
								sPluginsPath = Convert.ToString(objPluginsTypeDefault);
							}
							rkPluginsTypeDefault.Close();
						}
						rkPluginsTypeDefault = null;
					}
					rkPlugins.Close();
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("GetFirefoxPluginsPath", "Exception", ex.Message);
				// Closes whichever keys were left open when the exception was raised.
				if (rkPlugins != null)
				{
					rkPlugins.Close();
				}
				if (rkPluginsType != null)
				{
					rkPluginsType.Close();
				}
			}
			rkPluginsType = null;
			rkPlugins = null;
			return sPluginsPath;
		}

		//путь до плагинов Opera
		private string GetOperaPluginsPath()
		{
			string sPluginsPath = string.Empty;
			RegistryKey rkPlugins = null;
			try
			{
				// Uses the App Paths entry of OperaMediaPlayer.exe; its Path value is the folder
				// GetPlugins scans. Empty when the key or value is missing.
				rkPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\OperaMediaPlayer.exe",false);
				// read string value
				if (rkPlugins != null)
				{
					object objPath = rkPlugins.GetValue("Path");
					if (objPath != null)
					{
						sPluginsPath = Convert.ToString(objPath);
					}
					rkPlugins.Close();
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("GetOperaPluginsPath", "Exception", ex.Message);
				if (rkPlugins != null)
				{
					rkPlugins.Close();
				}
			}
			rkPlugins = null;
			return sPluginsPath;
		}

		#region Plugins
		/// <summary>
		/// Builds _dicPluginStates from plugin.content in the profile's Preferences file. The map
		/// is replaced only when _sProfilePath exists; otherwise any earlier map is kept.
		/// </summary>
		public void GetPluginsStateList()
		{
			try
			{
				if (Directory.Exists(_sProfilePath))
				{
					// Each subfolder is counted, but every pass reads the same Preferences file in
					// _sProfilePath, so the profile name is never used.
					string[] profilesPath = Directory.GetDirectories(_sProfilePath);

					_dicPluginStates = new Dictionary<string, string>();

					foreach (string profile in profilesPath)
					{
						// continue rather than break, so once a stop is requested the loop runs on
						// to its end without reading.
						if (_StopIt == true)
							continue;

						string sPreferencesPath = Path.Combine(_sProfilePath, "Preferences");
						if (File.Exists(sPreferencesPath))
						{
							Hashtable rootHashTable = (Hashtable)JSON.JsonDecode(File.ReadAllText(sPreferencesPath));

							if (rootHashTable != null)
							{
								Hashtable extHashTable = (Hashtable)rootHashTable["plugin"];

								if (extHashTable != null)
								{
									ArrayList settingsHashTable = (ArrayList)extHashTable["content"];

									if (settingsHashTable != null)
									{
										for (int i = 0; i < settingsHashTable.Count; i++)
										{
											Hashtable detailsHashTable = (Hashtable)settingsHashTable[i];

											// Entries with two keys or fewer are ignored.
											if (detailsHashTable.Count > 2)
											{
												// A missing path converts to an empty string, which
												// can become a key once.
												string pluginPath = System.Convert.ToString(detailsHashTable["path"]);

												if (!string.IsNullOrEmpty(pluginPath))
												{
													// FileInfo makes the path absolute and collapses
													// "..". For example, C:\Opera\..\Plugins\NPX.dll
													// becomes c:\plugins\npx.dll after lower-casing.
													// Illegal path characters throw, and the catch then
													// ends the whole scan.
													FileInfo fInfo = new FileInfo(pluginPath);
													pluginPath = fInfo.FullName;
													fInfo = null;
												}

												if (!string.IsNullOrEmpty(pluginPath))
												{
													pluginPath = pluginPath.ToLower();
												}

												// "0" marks a missing enabled flag. GetPlugins reads
												// it as enabled because it does not parse as a
												// boolean.
												string state = "0";

												if (detailsHashTable["enabled"] != null)
												{
													state = System.Convert.ToString(detailsHashTable["enabled"]);
												}
												//add unique to dictionary
												if (_dicPluginStates.Where(plugEnabled => plugEnabled.Key == pluginPath).Count() == 0)
												{
													_dicPluginStates.Add(pluginPath, state);
												}
											}
										}
										settingsHashTable.Clear();
										settingsHashTable = null;
									}
									extHashTable.Clear();
									extHashTable = null;
								}
								rootHashTable.Clear();
								rootHashTable = null;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("Opera GetPluginsStateList", "Exception", ex.Message);
			}
		}

		/// <summary>
		/// Order matters here: the state map must be filled before the loop that replays it.
		/// _lstReportedPlugins and _bAdobeAcrobatInstalled are reset before any source is parsed,
		/// so each run starts from fresh values.
		/// </summary>
		private void GetPlugins()
		{
			try
			{
				// The state map is filled only when _Installed is set; otherwise _dicPluginStates keeps
				// whatever it held before.
				if (_Installed)
				{
					// Runs before any other source is read.
					GetPluginsStateList();
				}

				_lstReportedPlugins = new List<string>();

				_bAdobeAcrobatInstalled = IsAdobeAcrobatInstalled();

				if (_StopIt == true)
					return;
				string operaPluginsPath = GetOperaPluginsPath();

				if (!string.IsNullOrEmpty(operaPluginsPath))
				{
					ParseDirectoryForPlugin(operaPluginsPath);
				}

				// Each stored state is read as a boolean; a value that is not "True" or "False",
				// such as the default "0" for a missing flag, counts as enabled, as in
				// ParseFileForPlugin.
				foreach (KeyValuePair<string, string> plugin in _dicPluginStates)
				{
					bool bEnabled;
					if (!bool.TryParse(plugin.Value, out bEnabled))
						bEnabled = true;
					ParseFileForPlugin(plugin.Key, string.Empty, false, false, bEnabled);
				}

				if (_StopIt == true)
					return;
				string firefoxPluginsPath = GetFirefoxPluginsPath();

				if (!string.IsNullOrEmpty(firefoxPluginsPath))
				{
					ParseDirectoryForPlugin(firefoxPluginsPath);
				}
				// _StopIt is checked between each source so a stop request takes effect before
				// the next registry or folder read.
				if (_StopIt == true)
					return;
				if (_StopIt == true)
					return;

				GetJavaPlugin();

				if (_StopIt == true)
					return;

				GetQTPlugin();

				if (_StopIt == true)
					return;
				// MozillaPlugins is enumerated under both HKLM and HKCU; a plugin registered in
				// both is passed to EnumeratePlugins once per hive.
				RegistryKey rkNPPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MozillaPlugins", false);
				if (rkNPPlugins != null)
				{
					EnumeratePlugins(rkNPPlugins);
					rkNPPlugins.Close();
				}
				rkNPPlugins = null;

				if (_StopIt == true)
					return;
				RegistryKey rkNPPluginsUser = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\MozillaPlugins", false);
				if (rkNPPluginsUser != null)
				{
					EnumeratePlugins(rkNPPluginsUser);
					rkNPPluginsUser.Close();
				}
				rkNPPluginsUser = null;

				if (_StopIt == true)
					return;
				bool isPluginWmp = true;
				// Only the major part of _sVersion counts. "10.63" gives 10 and skips Windows
				// Media Player; "12.16" gives 12 and calls GetWMPPlugin. A non-numeric major
				// throws, and the catch logs it; that check is the last step, so only the WMP step
				// is lost.
				if (!string.IsNullOrEmpty(_sVersion) && Convert.ToInt32(_sVersion.Split('.')[0]) < 11)
				{
					isPluginWmp = false;
				}
				if (isPluginWmp)
				{
					GetWMPPlugin();
				}

			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("GetPlugins", "Exception", ex.Message);
			}

		}

		/// <summary>
		/// True only when the App Paths default value for &lt;name&gt;.exe names a file that
		/// exists. A missing key, an empty value or an exception all give false.
		/// </summary>
		private bool CheckApplicationExists(string sApplicationName)
		{
			bool bRetVal = false;
			try
			{
				string sReg = string.Format(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\{0}.exe", sApplicationName);
				RegistryKey rkApp = Registry.LocalMachine.OpenSubKey(sReg);
				if (rkApp != null)
				{
					object objStr = rkApp.GetValue("");
					if (objStr != null)
					{
						string sAppPath = Convert.ToString(objStr);
						if (!string.IsNullOrEmpty(sAppPath) && File.Exists(sAppPath))
						{
							bRetVal = true;
						}
					}
					rkApp.Close();
				}
				rkApp = null;
			}
			catch(Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("CheckApplicationExists", "Exception", ex.Message);
			}
			return bRetVal;
		}

		//получить java как плагин для Opera
		private void GetJavaPlugin()
		{
			// Needs a non-empty Path value on the Java Plug-in key. After that, each subkey name
			// longer than three characters is opened for its JavaHome: "1.6.0_20" is opened, while
			// "1.6" is not.
			try
			{
				RegistryKey rkJavaPlugins = Registry.LocalMachine.OpenSubKey(@"Software\JavaSoft\Java Plug-in", false);

				if (rkJavaPlugins != null)
				{
					object obj = rkJavaPlugins.GetValue("Path");
					if (obj != null && !string.IsNullOrEmpty(Convert.ToString(obj)))
					{
						string[] keys = rkJavaPlugins.GetSubKeyNames();
						foreach (string sRKey in keys)
						{
							if (sRKey.Length > 3)
							{
								RegistryKey rkJavaKey = rkJavaPlugins.OpenSubKey(sRKey);
								if (rkJavaKey != null)
								{
									object objJavaPath = rkJavaKey.GetValue("JavaHome");
									if (objJavaPath != null)
									{
										string sJavaPath = Convert.ToString(objJavaPath);
										if (!string.IsNullOrEmpty(sJavaPath) && Directory.Exists(sJavaPath))
										{
											string sTest1 = Path.Combine(sJavaPath, "bin");
											string sTest2 = Path.Combine(sJavaPath, "lib");
											string[] paths = Directory.GetDirectories(sJavaPath);
											foreach (string sPath in paths)
											{
												// GetDirectories returns names in their on-disk
												// case, so both sides are lower-cased before
												// comparing.
												if (sPath.ToLower() == sTest1.ToLower())
												{
													string[] path2 = Directory.GetDirectories(sPath);
													foreach (string sPath2 in path2)
													{
														if (sPath2.ToLower() == sTest2.ToLower())
														{
															// The pattern selects names that start with "np" and
															// have no dot before ".dll", such as npjp2.dll.
															ParseDirectoryForPlugin(sPath2, @"np[^\.]*\.dll");
														}
													}
												}
											}
										}
									}
									rkJavaKey.Close();
								}
								rkJavaKey = null;
							}
						}
					}
					rkJavaPlugins.Close();
				}
				rkJavaPlugins = null;
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("GetJavaPlugin", "Exception", ex.Message);
			}
		}

		//узнать установлен ли Adobe Acrobat
		private bool IsAdobeAcrobatInstalled()
		{
			// Tries the native key first, then the Wow6432Node one. True only when ProductPath
			// names a directory that exists.
			bool bInstalled = false;
			try
			{
				RegistryKey rkAcrobatPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\7.0\Installer");
				if (rkAcrobatPlugins == null)
				{
					rkAcrobatPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Adobe\Acrobat Reader\7.0\Installer");
				}
				if (rkAcrobatPlugins != null)
				{
					object obj = rkAcrobatPlugins.GetValue("ProductPath");
					if (obj != null)
					{
						string sAcrobatPath = Convert.ToString(obj);
						if (!string.IsNullOrEmpty(sAcrobatPath) && Directory.Exists(sAcrobatPath))
						{
							bInstalled = true;
						}
					}
					rkAcrobatPlugins.Close();
				}
				rkAcrobatPlugins = null;
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("IsAdobeAcrobatInstalled", "Exception", ex.Message);
			}
			return bInstalled;
		}

		//получить плагин Adobe для Opera
		private void GetAdobeAcrobatPlugin()
		{
			try
			{
				// Reads the install folder from the InstallPath default value, native key first,
				// then Wow6432Node. It then looks among that folder's immediate subfolders for the
				// Browser targets.
				RegistryKey rkAcrobatPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader\5.0\InstallPath");
				if (rkAcrobatPlugins == null)
				{
					rkAcrobatPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Adobe\Acrobat Reader\5.0\InstallPath");
				}
				if (rkAcrobatPlugins != null)
				{
					object obj = rkAcrobatPlugins.GetValue("");
					if (obj != null)
					{
						string sAcrobatPath = Convert.ToString(obj);
						if (!string.IsNullOrEmpty(sAcrobatPath) && Directory.Exists(sAcrobatPath))
						{
							string sTest1 = Path.Combine(sAcrobatPath, "Browser");
							string[] paths = Directory.GetDirectories(sAcrobatPath);
							foreach (string sPath in paths)
							{
								if (sPath.ToLower() == sTest1.ToLower())
								{
									ParseDirectoryForPlugin(sPath, @"np[^\.]*\.dll");
								}
							}
							sTest1 = Path.Combine(sAcrobatPath, "Browser/Win");
							foreach (string sPath in paths)
							{
								if (sPath.ToLower() == sTest1.ToLower())
								{
									ParseDirectoryForPlugin(sPath, @"np[^\.]*\.dll");
								}
							}
						}
					}
					rkAcrobatPlugins.Close();
				}
				rkAcrobatPlugins = null;
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("GetAdobeAcrobatPlugin", "Exception", ex.Message);
			}
		}

		//получить плагин ВВП для Opera
		private void GetWMPPlugin()
		{
			// Runs only when wmplayer.exe resolves through App Paths and InstallationDirectory
			// exists.
			try
			{
				if (CheckApplicationExists("wmplayer"))
				{
					RegistryKey rkWMPlayerPlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\MediaPlayer");
					if (rkWMPlayerPlugins != null)
					{
						object obj = rkWMPlayerPlugins.GetValue("InstallationDirectory");
						if (obj != null)
						{
							string sWMPlayerPath = Convert.ToString(obj);
							if (!string.IsNullOrEmpty(sWMPlayerPath) && Directory.Exists(sWMPlayerPath))
							{
								string sTest1 = sWMPlayerPath;
								bool is_WmPlayer_Plugin = true;
								// When the Opera major version is below 12, NP*.dll files are
								// scanned. From 12 on, ViewPin*.dll files are scanned, but only on
								// Windows before major version 6. For example, "11.50" scans
								// NP*.dll, while "12.16" on Windows major 6 scans nothing.
								if (!string.IsNullOrEmpty(_sVersion) && Convert.ToInt32(_sVersion.Split('.')[0]) < 12)
								{
									is_WmPlayer_Plugin = false;
								}

								if (is_WmPlayer_Plugin)
								{
									if (Environment.OSVersion.Version.Major < 6)
									{
										ParseDirectoryForPlugin(sTest1, "ViewPin[^\\.]*\\.dll", true);
									}
								}
								else
								{
									ParseDirectoryForPlugin(sTest1, "NP[^\\.]*\\.dll", false);
								}
							}
						}
						rkWMPlayerPlugins.Close();
					}
					rkWMPlayerPlugins = null;
				}
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("GetWMPPlugin", "Exception", ex.Message);
			}
		}

		//получить плагин QuickTime для Opera
		private void GetQTPlugin()
		{
			try
			{
				// Scans QTInstallDir\Plugins for np*.dll when that subfolder exists; the folder
				// match ignores case.
				RegistryKey rkQuickTimePlugins = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Apple Computer, Inc.\QuickTime"); ;
				if (rkQuickTimePlugins != null)
				{
					object obj = rkQuickTimePlugins.GetValue("QTInstallDir");
					if (obj != null)
					{
						string sQTPath = Convert.ToString(obj);
						if (!string.IsNullOrEmpty(sQTPath) && Directory.Exists(sQTPath))
						{
							string sTest1 = Path.Combine(sQTPath, "Plugins");
							string[] paths = Directory.GetDirectories(sQTPath);
							foreach (string sPath in paths)
							{
								if (sPath.ToLower() == sTest1.ToLower())
								{
									ParseDirectoryForPlugin(sPath, @"np[^\.]*\.dll", true);
								}
							}
						}
					}
					rkQuickTimePlugins.Close();
				}
				rkQuickTimePlugins = null;
			}
			catch (Exception ex)
			{
				cBrowserCleanerGlobal.oLogger.WriteLog("GetQTPlugin", "Exception", ex.Message);
			}
		}
		#endregion
	}//end class
}//end namespace
