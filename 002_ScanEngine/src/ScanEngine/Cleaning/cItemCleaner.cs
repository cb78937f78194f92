/*
 * Deletes the items a scan found, walking a dictionary of item lists and acting on each item's
 * scan area. Cookie and file-system entries are deleted as paths. Memory entries first have their
 * process killed and then their file deleted. Registry entries are removed as a key tree or a
 * single value, and items in any other area are skipped. Progress goes out through
 * ProgressChanged. The Pause and Cancel flags are polled between dictionary entries.
 * lstDeletedItems stops one path from being deleted twice within a run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using ScanEngine.Core;
using ScanEngine.Data;
using ScanEngine.Utils;
using static tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe;
using U6TWTosDmB1T0huS4Kyg;

namespace ScanEngine.Cleaning
{
	internal class cItemCleaner
	{
		public bool Cancel
		{
			get
			{
				return this.bCancel;
			}
			set
			{
				this.bCancel = value;
			}
		}

		public bool Pause
		{
			get
			{
				return this.bPause;
			}
			set
			{
				this.bPause = value;
			}
		}

		public event ProgressChangedHandler ProgressChanged;

		public event CleanFinishedHandler CleanFinished;

		public event QuestionHandler AskQuestion;

		/// <summary>
		/// One cProgressArgs instance is created lazily and reused for every report. It is filled
		/// and raised only when a handler is attached, so a listener that keeps the object sees it
		/// change on the next report.
		/// </summary>
		public void ReportProgress(string sMessage, bool bNewLine, string sScanItem, int iProgress, int iMaxCount)
		{
			if (this.ProgressArgs == null)
			{
				this.ProgressArgs = new cProgressArgs();
			}
			if (this.ProgressChanged != null)
			{
				this.ProgressArgs.CustomMessage = sMessage;
				this.ProgressArgs.PrintOnNewLine = bNewLine;
				this.ProgressArgs.ScanItem = sScanItem;
				this.ProgressArgs.MaxCount = iMaxCount;
				this.ProgressArgs.Progress = iProgress;
				this.ProgressChanged(this.ProgressArgs);
			}
		}

		public void CleanItems<TKey>(ref Dictionary<TKey, List<cFoundItems>> dicItems, int iTotal)
		{
			try
			{
				int num = 0;
				foreach (KeyValuePair<TKey, List<cFoundItems>> keyValuePair in dicItems)
				{
					// Pause and Cancel are checked only once per dictionary entry, so a cancel
					// lands after the current list finishes. Returning here skips CleanFinished.
					while (this.bPause)
					{
						Thread.Sleep(200);
					}
					if (this.bCancel)
					{
						return;
					}
					foreach (cFoundItems cFoundItems in keyValuePair.Value)
					{
						// num counts across all lists, not per list. With lists of 2 and 3 items,
						// the first item of the second list is reported as 3 of iTotal.
						num++;
						if (cFoundItems.FoundArea.Equals(cEnums.eScanArea.Cookies) || cFoundItems.FoundArea.Equals(cEnums.eScanArea.FileSystem))
						{
							this.ReportProgress(string.Format(EMTsF2yiTkU(-78648214 ^ -78017742), cFoundItems.Value_1, num, iTotal), false, cFoundItems.Value_1, num, iTotal);
							this.DeleteFileSystemItem(cFoundItems.Value_1);
						}
						else
						{
							if (cFoundItems.FoundArea == cEnums.eScanArea.Memory)
							{
								this.ReportProgress(string.Format(cResourceManager.LoadString(EMTsF2yiTkU(-148784724 ^ -147333582)), cFoundItems.Value_1, num, iTotal), false, cFoundItems.Value_1, num, iTotal);
								this.oUtils.KillProcessSystemItem(cFoundItems);
								this.DeleteFileSystemItem(cFoundItems.Value_1);
							}
							else
							{
								// Items in areas not handled above still advanced num, so the
								// reported progress includes them.
								if (!(cFoundItems.FoundArea.Equals(cEnums.eScanArea.Registry) || cFoundItems.FoundArea.Equals(cEnums.eScanArea.RegistryValueData)))
								{
									continue;
								}
								this.ReportProgress(string.Format(cResourceManager.LoadString(EMTsF2yiTkU(-1401531672 ^ -1402981002)), cFoundItems.Value_1, num, iTotal), false, cFoundItems.Value_2, num, iTotal);
								this.DeleteRegistryItem(cFoundItems);
							}
						}
					}
				}
				// Raised only when every entry was processed. A cancel or an exception never
				// raises it.
				if (this.CleanFinished != null)
				{
					this.CleanFinished(true);
				}
			}
			catch (Exception ex)
			{
				this.oUtils.WriteToFile(EMTsF2yiTkU(883198627 ^ 118107613 ^ 867745974) + ex);
			}
			finally
			{
				// The list is replaced with an empty one here, so a second CleanItems call on the
				// same instance starts with no remembered paths.
				if (this.lstDeletedItems != null)
				{
					this.lstDeletedItems.Clear();
					this.lstDeletedItems = new List<string>();
				}
			}
		}

		/// <summary>
		/// The path is recorded before the delete is attempted, so a failed delete is not retried
		/// in the same run. The match is an exact, case-sensitive string comparison. This needs
		/// lstDeletedItems to be non-null, which the constructor sets up.
		/// </summary>
		internal void DeleteFileSystemItem(string sPath)
		{
			if (!this.lstDeletedItems.Contains(sPath))
			{
				this.lstDeletedItems.Add(sPath);
				this.oUtils.DeleteFileSystemItem(sPath);
			}
		}

		private void DeleteRegistryItem(cFoundItems oItem)
		{
			try
			{
				bool isParentId = oItem.IsParentId;
				// Only parent items are acted on. Value_1 picks the hive, Value_2 is the subkey
				// path and Value_3 is the value name.
				if (isParentId)
				{
					string text = Convert.ToString(oItem.Value_3);
					RegistryKey registryHive = this.oUtils.GetRegistryHive(oItem.Value_1);
					// An empty value name means the whole subkey tree goes. Otherwise the subkey
					// is opened writable and only the named value is deleted.
					if (string.IsNullOrEmpty(text))
					{
						if (registryHive != null && registryHive.OpenSubKey(oItem.Value_2) != null)
						{
							registryHive.DeleteSubKeyTree(oItem.Value_2);
							registryHive.Close();
						}
					}
					else
					{
						registryHive = this.oUtils.GetRegistryHive(oItem.Value_1).OpenSubKey(oItem.Value_2, true);
						if (registryHive != null && registryHive.GetValue(text) != null)
						{
							registryHive.DeleteValue(text);
							registryHive.Close();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The failure is logged with the subkey path, and cleaning of the remaining items
				// carries on.
				this.oUtils.WriteToFile(string.Format(EMTsF2yiTkU(unchecked(-999279716 + 2110489778) ^ 1110298706), oItem.Value_2, ex.Message));
			}
		}

		public cItemCleaner()
		{
			FT0MUGsDPEsJ4oSoJYhc.p3hsXdgeLHC();
			this.lstDeletedItems = new List<string>();
			this.oUtils = new CUtils();
			this.oSqlite = new cSQliteFunction();
		}

		private bool bCancel;

		private bool bPause;

		private List<string> lstDeletedItems;

		public cProgressArgs ProgressArgs;

		private CUtils oUtils;

		private cSQliteFunction oSqlite;

		public delegate bool QuestionHandler(string sQuestion);

		public delegate void CleanFinishedHandler(bool bFinished);

		public delegate void ProgressChangedHandler(cProgressArgs oProgressArgs);
	}
}
