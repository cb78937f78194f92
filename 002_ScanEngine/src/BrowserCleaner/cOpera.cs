/*
 * Finds an installed Opera browser and reports its add-ons to subscribers through events. The
 * constructor works out the profile paths and the launcher path under Program Files, then sets
 * Installed and loads the icon. ListAddon runs the extension, widget and plugin stages in that
 * order, raises ShowProgress before each one and checks the shared Stop flag between them. Widgets
 * are found by walking the per-domain registry keys in the current user's zone map and reading
 * each widget folder's config.xml. Each widget found is raised twice, once as an object array and
 * once as a cAddonDetailOpera. Exceptions in the constructor and in ListAddon are logged rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Win32;
using Xceed.Compression;
using Xceed.Zip;
using System.Windows;
using System.Data;
using System.Data.SQLite;

namespace BrowserCleaner
{
	public partial class cOpera : IDisposable
	{
		private string _sExtensionFolder = string.Empty;

		/// <summary>
		/// Path of the Opera launcher, taken from the quoted part of the resolved path or from the
		/// path itself; it stays empty when the launcher file does not exist.
		/// </summary>
		private string _sExePath = string.Empty;
		private List<string> _arrNTUserFiles = new List<string>();

		/// <summary>
		/// Set from outside through Stop; ListAddon checks it between stages and GetWidgets checks
		/// it between registry keys, so a running scan can end early.
		/// </summary>
		private bool _StopIt;
		/// <summary>
		/// Becomes true only when the constructor finds the launcher file; while it is false,
		/// ListAddon and GetExtensions do nothing.
		/// </summary>
		private bool _Installed;
		private string _sProfilePath = string.Empty;

		private string _sLocalLowProfilePath = string.Empty;
		private string _sAppDataPath = string.Empty;
		private string _sVersion = string.Empty;
		private Icon _icon;
		private bool _IsServiceAvail;
		/// <summary>
		/// Maps lowercase language or language-region codes to culture names, e.g. "ar-bh" to
		/// "ar-SA"; filled by InitializeRegionLanguageList.
		/// </summary>
		private Dictionary<string, string> _RegionLanguagesList = new Dictionary<string, string>();

		private bool _AllPluginsDisabledFromTop;

		// Delegate declaration.
		public delegate void delShowProgress(cProgressEventArg oArgs);

		// Declare the event: When first delegate is provided for an event
		// 1. CLR first create the event object
		// 2. It then combined the delegates into another deleagte
		// 3. It stores that delegate(testT) into event object
		public event delShowProgress ShowProgress;

		// Delegate declaration for item found
		public delegate void delItemFoundProgress(params object[] args);

		/// <summary>
		/// Raised with a params object array; for widgets the array holds name, folder and
		/// publisher in that order.
		/// </summary>
		public event delItemFoundProgress ExtensionFoundProgress;
		public event delItemFoundProgress WidgetFoundProgress;
		public event delItemFoundProgress PluginFoundProgress;
		public event delItemFoundProgress AppFoundProgress;

		// Delegate declaration for addon found
		public delegate void delAddonFoundProgress(cAddonDetailOpera sAddonDetailOpera);

		/// <summary>
		/// Receives the same widget data as WidgetFoundProgress, but as a cAddonDetailOpera with
		/// its Type set.
		/// </summary>
		public event delAddonFoundProgress AddonFoundProgress;

		private Dictionary<string, string> _dicPluginStates;
		private List<string> _serviceArray;
		private Dictionary<int, int> _dicIndexes;

		/// <summary>
		///
		/// </summary>
		/// <returns>Value of AllPluginsDisabledFromTop</returns>
		public bool AllPluginsDisabledFromTop
		{
			get
			{
				return _AllPluginsDisabledFromTop;
			}
			set
			{
				_AllPluginsDisabledFromTop = value;
			}
		}

		/// <summary>
		///
		/// </summary>
		/// <returns></returns>
		public string OperaVersion
		{
			get
			{
				return _sVersion;
			}
		}

		/// <summary>
		///
		/// </summary>
		public cOpera()
		{
			_sExtensionFolder = string.Empty;
			_sExePath = string.Empty;
			_arrNTUserFiles = new List<string>();
			_sProfilePath = string.Empty;
			_sLocalLowProfilePath = string.Empty;
			_sAppDataPath = string.Empty;
			_sVersion = string.Empty;
			_RegionLanguagesList = new Dictionary<string, string>();

			try
			{
				var sPath = string.Empty;
				// Both profile paths end in "Opera Software\Opera Stable"; one sits under local
				// application data and the other under roaming application data.
				_sProfilePath = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
					@"Opera Software\Opera Stable");
				_sLocalLowProfilePath = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
					@"Opera Software\Opera Stable");

                // The Xceed licence key is set here, before this instance makes any Xceed.Zip
                // call.
                Xceed.Zip.Licenser.LicenseKey = "XXXXX-XXXXX-XXXXX-XXXX";

                var sName = @"SOFTWARE\Clients\StartMenuInternet";
                var rkApp = Registry.LocalMachine.OpenSubKey(sName, false);
                if (rkApp != null)
                {
                    sPath = cBrowserCleanerGlobal.GetValueOfRegistryKey(rkApp, string.Empty);
                    rkApp.Close();
                    rkApp = null;
                }

                // Get the application executable path
                sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Opera\Launcher.exe");

                // Installed is set only inside this branch, so a missing launcher leaves the
                // instance reporting not installed, with a null icon and an empty exe path.
                if (!string.IsNullOrEmpty(sPath) && File.Exists(sPath))
                {
                    // create the pattern
                    string sPattern = @"(""+?)([\w-:,\/\\\s\.]+)(""+?)";

                    // create the regex object and pass the pattern
                    var tempRegex = new Regex(sPattern, RegexOptions.IgnoreCase);

                    // get matches to expression
                    Match oMatches = tempRegex.Match(sPath);

                    // Group 2 is the text between the double quotes. A path with no quotes gives
                    // no match, so the path itself is used as the executable path.
                    if (oMatches != null && !string.IsNullOrEmpty(oMatches.Value) && oMatches.Groups.Count > 2)
                    {
                        _sExePath = oMatches.Groups[2].Value;
                    }
                    else
                    {
                        _sExePath = sPath;
                    }

                    // get the application icon
                    if (File.Exists(_sExePath))
                    {
                        // The icon is loaded only when the chosen exe path exists, so
                        // ApplicationIcon can be null even though Installed is true.
                        _icon = cIcon.GetIcon(_sExePath, cIcon.IconSize.Small);
                    }

                    _Installed = true;
                }
            }
            catch (Exception err)
			{
                // The constructor never throws: an exception leaves every field not yet assigned
                // at its empty default and Installed false.
                cBrowserCleanerGlobal.oLogger.WriteLog(enumLogType.Error, "Fail to initiate default variable", err.Message);
			}
		}

		/// <summary>
		/// Build list
		/// </summary>
		private void InitializeRegionLanguageList()
		{
			try
			{
				// A new dictionary on each call keeps repeated calls from hitting duplicate-key
				// errors in Add; a repeated key inside the list would throw, be logged, and keep
				// only the entries added before it.
				_RegionLanguagesList = new Dictionary<string, string>();
				_RegionLanguagesList.Add("af-na", "af-ZA");
				_RegionLanguagesList.Add("af", "af-ZA");
				_RegionLanguagesList.Add("am-et", "am-ET");
				_RegionLanguagesList.Add("am", "am-ET");
				_RegionLanguagesList.Add("ar-aa", "ar-ZA");
				_RegionLanguagesList.Add("ar-ae", "ar-KW");
				_RegionLanguagesList.Add("ar-bh", "ar-SA");
				_RegionLanguagesList.Add("ar-dz", "ar-MA");
				_RegionLanguagesList.Add("ar-eg", "ar-EG");
				_RegionLanguagesList.Add("ar-iq", "ar-IQ");
				_RegionLanguagesList.Add("ar-jo", "ar-SA");
				_RegionLanguagesList.Add("ar-kw", "ar-KW");
				_RegionLanguagesList.Add("ar-lb", "ar-LY");
				_RegionLanguagesList.Add("ar-ly", "ar-LY");
				_RegionLanguagesList.Add("ar-ma", "ar-MA");
				_RegionLanguagesList.Add("ar-om", "ar-OM");
				_RegionLanguagesList.Add("ar-qa", "ar-QA");
				_RegionLanguagesList.Add("ar-sa", "ar-SA");
				_RegionLanguagesList.Add("ar-sy", "ar-SY");
				_RegionLanguagesList.Add("ar-tn", "ar-TN");
            }
			catch (Exception err)
			{
                cBrowserCleanerGlobal.oLogger.WriteLog(enumLogType.Error, "Failed to InitializeRegionLanguageList", err.Message);
			}
		}

		/// <summary>
		/// GetValueOfRegistryKey
		/// </summary>
		/// <param name="regSubKey"></param>
		/// <param name="sValueName"></param>
		/// <returns></returns>
		private string GetValueOfRegistryKey(RegistryKey regSubKey, string sValueName)
		{
			// Stays empty when the value is absent or reading it throws; otherwise the value is
			// converted to text, so a DWORD of 5 becomes "5".
			string sOutPut = string.Empty;
			try
			{
				object objValue = regSubKey.GetValue(sValueName);
				if (objValue != null) sOutPut = Convert.ToString(objValue);
			}
			catch (Exception err) { cBrowserCleanerGlobal.oLogger.WriteLog(enumLogType.Error, "Fail to get value of registry key", err.Message); }
			return sOutPut;
		}

		/****************************************************************/
		/// <summary>
		/// check this can not be remove
		/// </summary>
		/// <returns></returns>
		public bool Stop
		{
			get { return _StopIt; }
			set { _StopIt = value; }
		}

		/// <summary>
		/// check this application installed
		/// </summary>
		/// <returns></returns>
		public bool Installed
		{
			get { return _Installed; }
		}

		/// <summary>
		///
		/// </summary>
		/// <returns></returns>
		public Icon ApplicationIcon
		{
			get { return _icon; }
		}

		/// <summary>
		/// List all applications
		/// </summary>
		/// <returns></returns>
		public bool ListAddon()
		{
			// Never changed, so the method returns true whether or not Opera is installed and even
			// when a stage fails.
			bool bReturnValue = true;

			if (_Installed)
			{
				try
				{
					// Extension and addin
					var oArgs = new cProgressEventArg();
					// The same argument object is reused for every status, so StartTime keeps the
					// scan's start time while CustomStatus changes; a handler that holds on to the
					// object will see later statuses.
					oArgs.StartTime = DateTime.Now;
                    oArgs.CustomStatus = "Loading browser extension list";

					if (ShowProgress != null) ShowProgress(oArgs);

					// get wiget list
					oArgs.CustomStatus = "Loading widget list";
					if (ShowProgress != null) ShowProgress(oArgs);

					// extension, addin
					if (!_StopIt) GetExtensions();

					oArgs.CustomStatus = "Loading browser widget list";
					if (ShowProgress != null) ShowProgress(oArgs);

					// Each stage is skipped once Stop is set, but the status message before it is
					// still raised.
					if (!_StopIt) GetWidgets();

					// get plugin list
					oArgs.CustomStatus = "Loading addons list";
					if (ShowProgress != null) ShowProgress(oArgs);

					if (!_StopIt) GetPlugins();

					// The completion message is raised only when no stop was requested.
					if (!_StopIt)
					{
						oArgs.CustomStatus = "List loading successfully completed";
						if (ShowProgress != null) ShowProgress(oArgs);
					}

					if (oArgs != null) oArgs = null;
				}
				catch (Exception err) { cBrowserCleanerGlobal.oLogger.WriteLog(enumLogType.Error, "Failed to Listaddon", err.Message); }
			}
			return bReturnValue;
		}

		// Get Opera extentension
		/// <summary>
		/// Get extensions
		/// </summary>
		/// <returns></returns>
		private void GetExtensions()
		{
			// Exceptions from GetOperaExtensions are caught and logged here, so ListAddon still
			// goes on to the widget and plugin stages.
			if (_Installed)
			{
				try
				{
					if (!_StopIt)
					{
						GetOperaExtensions();
					}
				}
				catch (Exception err) { cBrowserCleanerGlobal.oLogger.WriteLog(enumLogType.Error, "Fail to get extension", err.Message); }
			}
		}

		/// <summary>
		/// Get Widgets
		/// </summary>
		/// <returns></returns>
		private void GetWidgets()
		{
			try
			{
				// Every subkey of the current user's zone map domains is a candidate widget;
				// read-only access is enough, because nothing is written.
				RegistryKey rkUsers = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains", false);
				if (rkUsers != null)
				{
					var rkUserNames = rkUsers.GetSubKeyNames();

					foreach (string sUserName in rkUserNames)
					{
						if (_StopIt) break;

						RegistryKey rkUser = rkUsers.OpenSubKey(sUserName);
						if (rkUser != null)
						{
							object objWidgetType = rkUser.GetValue("://");
							if (objWidgetType != null)
							{
								string sWidgetType = Convert.ToString(objWidgetType);
								if (!string.IsNullOrEmpty(sWidgetType) && sWidgetType == "widget://")
								{
									object objWidgetLocation = rkUser.GetValue("file");
									if (objWidgetLocation != null)
									{
										string sWidgetLocation = Convert.ToString(objWidgetLocation);
										if (!string.IsNullOrEmpty(sWidgetLocation))
										{
											string sConfigFile = Path.Combine(sWidgetLocation, @"config.xml");
											string sBinaryStateFile = Path.Combine(sWidgetLocation, "state");
											string sTextStateFile = Path.Combine(sWidgetLocation, "state.txt");

											// The folder must hold config.xml, the binary state
											// file and state.txt, and state.txt must split on '\n'
											// into at least two parts, which means it holds at
											// least one newline; a state.txt of just "a" gives one
											// part and the widget is skipped.
											if (File.Exists(sConfigFile) && File.Exists(sBinaryStateFile) && File.Exists(sTextStateFile) && File.ReadAllText(sTextStateFile).Split('\n').Length >= 2)
											{
												XmlDocument xdoc = new XmlDocument();
												// A malformed config.xml throws here and ends the
												// whole widget scan at the outer catch, not just
												// this widget.
												xdoc.Load(sConfigFile);
												if (xdoc.ChildNodes.Count > 0)
												{
													foreach (XmlNode oNode in xdoc.ChildNodes)
													{
														// Only top-level nodes are checked, so the root
														// element must be named widget in any letter case
														// and must have children.
														if (oNode.Name.ToLower() == "widget" && oNode.ChildNodes.Count > 0)
														{
															// Set when an author or id child has content; if
															// neither has any, the widget is not reported.
															bool bWidgetNameAvailable = false;
															string sPublisherName = string.Empty;

															for (int iIndex = 0; iIndex < oNode.ChildNodes.Count; iIndex++)
															{
																XmlNode oChildNode = oNode.ChildNodes[iIndex];
																switch (oChildNode.Name.ToLower())
																{
																	case "author":
																		if (oChildNode.FirstChild != null)
																		{
																			bWidgetNameAvailable = true;
																		}
																		break;

																	case "id":
																		if (oChildNode.FirstChild != null)
																		{
																			bWidgetNameAvailable = true;
																		}
																		break;

																	case "description":
																		// A publisher child inside description with content
																		// is used first; if that gives no text, the value of
																		// description's own first child is used instead.
																		for (int i = 0; i < oChildNode.ChildNodes.Count; i++)
																		{
																			if (oChildNode.ChildNodes[i].Name.ToLower() == "publisher" && oChildNode.ChildNodes[i].FirstChild != null)
																			{
																				sPublisherName = oChildNode.ChildNodes[i].FirstChild.Value;
																			}
																		}
																		if (string.IsNullOrEmpty(sPublisherName))
																		{
																			if (oChildNode.FirstChild != null) sPublisherName = oChildNode.FirstChild.Value;
																		}
																		break;
																}
															}
															if (bWidgetNameAvailable)
															{
																// The reported name is the key's "http" value; a key
																// without one is skipped even when its config
																// qualified.
																object objWidget = rkUser.GetValue("http");
																if (objWidget != null)
																{
																	string sWidget = Convert.ToString(objWidget);
																	// Positions 0, 1 and 2 hold the name, the folder
																	// path and the publisher; WidgetFoundProgress
																	// listeners read them by index.
																	object[] oItem = new object[3];
																	oItem.SetValue(sWidget, 0);
																	oItem.SetValue(sWidgetLocation, 1);
																	oItem.SetValue(sPublisherName, 2);

																	if (WidgetFoundProgress != null) WidgetFoundProgress(oItem);

																	// get extension detail and raise the event
																	if (AddonFoundProgress != null)
																	{
																		var oItem1 = new cAddonDetailOpera();
																		oItem1.Name = sWidget;
																		oItem1.Path = sWidgetLocation;
																		oItem1.Publisher = sPublisherName;
																		oItem1.Type = enumAddonType.AddonTypeWidget;
																		AddonFoundProgress(oItem1);
																	}
																}
															}
														}
													}
												}
												xdoc = null;
											}
										}
									}
								}
							}
							// Each opened key is closed before the next subkey is read; an
							// exception skips these closes and goes straight to the log.
							rkUser.Close();
						}
						rkUser = null;
					}
					rkUsers.Close();
				}
				rkUsers = null;
			}
			catch (Exception err) { cBrowserCleanerGlobal.oLogger.WriteLog(enumLogType.Error, "Fail to get widgets", err.Message); }
		}
	}
}
