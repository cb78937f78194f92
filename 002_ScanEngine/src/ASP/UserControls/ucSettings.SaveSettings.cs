/*
 * Reads the scan, exclusion and schedule controls of a settings control hosted in frmMain and
 * writes them to shared scan state, to the scan engine's ignore list, and to the ScheduleDetail
 * table in ScanSchedule.db. SaveScanSettings copies the controls into
 * ScanEngine.cGlobal.oCustomScanOptions and persists them, and the Save, Apply and option-click
 * handlers all route through it. The exclusion handlers edit the ignore list on the parent's
 * oScannerUI.oScanEngine and then call RefillExclusionList to rebuild the visible list from it.
 * Schedule data reaches the table either from the form controls or from the Task Scheduler task
 * that DisplayPresentSchedules finds by product name. Every handler casts base.Parent to frmMain,
 * so the control must sit directly on that form.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32.TaskScheduler;
using System.IO;
using ScanDll;
using System.ServiceProcess;
using ScanEngine.Data;
using ScanEngine.Core;
namespace ASP.UserControls
{
	public partial class ucSettings : UserControl
	{
		public void SaveScanSettings()
		{
			// Any exception is logged and swallowed, so options assigned before the failure stay
			// changed in memory while SaveCustomScanSettings is never reached.
			try
			{

			// Each scan area flag is taken from the checkbox paired with it here, so
			// ScanFileSystem follows chkRunInBackground, ScanMemory follows chkStartup, and so on
			// down the list.
			ScanEngine.cGlobal.oCustomScanOptions.ScanFileSystem = chkRunInBackground.Checked;
			ScanEngine.cGlobal.oCustomScanOptions.ScanMemory = chkStartup.Checked;
			ScanEngine.cGlobal.oCustomScanOptions.ScanRegistry = chkSystem.Checked;
			ScanEngine.cGlobal.oCustomScanOptions.ScanCookies = chkDesktop.Checked;
			ScanEngine.cGlobal.oCustomScanOptions.ScanWindowsSettings = chkStartMenu.Checked;

			  // Radio buttons are checked in order Custom, Deep, Quick; if none is checked the
			  // scan type falls back to DeepScan.
			  if (rbCustomScan.Checked)
               {
                ScanEngine.cGlobal.oCustomScanOptions.ScanType = ScanEngine.Core.cEnums.eScanType.CustomScan;
              }
              else if (rbDeepScan.Checked)
              { 
                ScanEngine.cGlobal.oCustomScanOptions.ScanType = ScanEngine.Core.cEnums.eScanType.DeepScan;
              }
              else if (rbQuickScan.Checked)
              {
                ScanEngine.cGlobal.oCustomScanOptions.ScanType = ScanEngine.Core.cEnums.eScanType.QuickScan;
              }
			  else
              {
                ScanEngine.cGlobal.oCustomScanOptions.ScanType = ScanEngine.Core.cEnums.eScanType.DeepScan;
              }

    		// The list is cleared first, so it always mirrors clbMainList exactly rather than
    		// growing with every save.
    		ScanEngine.cGlobal.oCustomScanOptions.CustomScanItems.Clear();
			for (int i = 0; i < clbMainList.Items.Count; i++)
			{
					// Each entry pairs the item text with 1 when checked and 0 when not, because
					// Convert.ToInt32(bool) maps true to 1; a checked "C:\Data" becomes
					// ("C:\Data", 1).
					ScanEngine.cGlobal.oCustomScanOptions.CustomScanItems.Add(new KeyValuePair<string, int>(clbMainList.Items[i].ToString(), Convert.ToInt32(clbMainList.GetItemChecked(i))));
			}

			// Only a deep scan also refreshes lstScanPath, with the same path/flag pairs; for
			// other scan types it keeps its previous contents.
			if (ScanEngine.cGlobal.oCustomScanOptions.ScanType == ScanEngine.Core.cEnums.eScanType.DeepScan)
			{
				this.lstScanPath.Clear();
				for (int i = 0; i < clbMainList.Items.Count; i++)
				{
					this.lstScanPath.Add(new KeyValuePair<string, int>(clbMainList.Items[i].ToString(), Convert.ToInt32(clbMainList.GetItemChecked(i))));
				}
			}

			// Persisting comes last so the stored settings reflect all the in-memory assignments
			// above.
			ScanEngine.cGlobal.oScanSettings.SaveCustomScanSettings();
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> SaveScanSettings. ERROR = [{0}]", Ex.Message));
			}
		}

		/// <summary>
		/// Refuses to save when no main-list item is checked, showing a message instead; otherwise
		/// it saves.
		/// </summary>
		private void cBtnSaveMain_Click(object sender, EventArgs e)
		{
			try{
				if (clbMainList.CheckedItems.Count == 0)
				{
					MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("uaDeRmSdB5Cc"), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else

				{
					this.SaveScanSettings();
				}		
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> btnSave_Click. ERROR = [{0}]", Ex.Message));
			}
		}
		
		
		private void cBtnApplyMain_Click(object sender, EventArgs e)
		{
			try{
				// Settings are saved before the checks below, so an apply that is then rejected
				// with a message has still stored the new options.
				this.SaveScanSettings();
				// A custom scan with all five area checkboxes cleared has nothing to scan and is
				// stopped here.
				if (rbCustomScan.Checked && !chkDesktop.Checked && !chkRunInBackground.Checked && !chkSystem.Checked && !chkStartup.Checked && !chkStartMenu.Checked)
				{
					MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("GMLdp2ZJMW"), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// A custom or deep scan with the file-system option on needs at least one checked
				// path in clbMainList.
				if ((rbCustomScan.Checked || rbDeepScan.Checked) && chkRunInBackground.Checked && (this.clbMainList.Items.Count == 0 || this.clbMainList.CheckedItems.Count == 0))
				{
					MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("uaDeRmSdB5Cc"), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				((frmMain)base.Parent).oScannerUI.UseCustomScanSettings = true;
				((frmMain)base.Parent).ShowScanner(false);

			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> btnStartScan_Click. ERROR = [{0}]", Ex.Message));				
			}
		}

		/// <summary>
		/// The sender must be a CheckBox, since its Checked state is read through an as-cast.
		/// Clearing any general option switches the scan type to custom and runs the custom radio's
		/// click logic before saving.
		/// </summary>
		private void GeneralOption_Click(object sender, EventArgs e)
		{
			if (!(sender as CheckBox).Checked)
			{
				if (!rbCustomScan.Checked)
				{
					rbCustomScan.Checked = true;
					this.rbCustomScan_Click(sender, e);        
				}
			}
			this.SaveScanSettings();
		}

		/// <summary>
		/// Lets the user choose a folder and adds it to the folder ignore list. This happens only
		/// when the dialog returns OK and both CheckForExistingParentPath calls, one against
		/// ignored folders and one against clbMainList, return false.
		/// </summary>
		private void cBtnExcRemove_Click(object sender, EventArgs e)
		{
			try{
				bool alreadyExists = false;
				FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
				if (folderBrowserDialog.ShowDialog() == DialogResult.OK && !((frmMain)base.Parent).CheckForExistingParentPath(folderBrowserDialog.SelectedPath, ((frmMain)base.Parent).oScannerUI.oScanEngine.GetFromIgnoreList(ScanEngine.Core.cEnums.eIgnoreListType.Folder), false) && !((frmMain)base.Parent).CheckForExistingParentPath(folderBrowserDialog.SelectedPath, this.clbMainList.Items.Cast<string>().ToList<string>(), true, true))
				{
					((frmMain)base.Parent).oScannerUI.oScanEngine.AddToIgnoreList(folderBrowserDialog.SelectedPath, ScanEngine.Core.cEnums.eIgnoreListType.Folder, true, out alreadyExists);
					// AddToIgnoreList reports a duplicate through alreadyExists; only a new entry
					// triggers a rebuild of the visible list.
					if (!alreadyExists)
					{
						this.RefillExclusionList();
					}
					else
					{
						MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("isdDPQfmIf"), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> btnIgnoreFolder_Click. ERROR = [{0}]", Ex.Message));
			}
		}

		/// <summary>
		/// Adds a chosen file to the Files ignore list, with the same duplicate handling as the
		/// folder case.
		/// </summary>
		private void cBtnExcAddFile_Click(object sender, EventArgs e)
		{
			try{
				bool alreadyExists = false;
				OpenFileDialog openFileDialog = new OpenFileDialog();
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					((frmMain)base.Parent).oScannerUI.oScanEngine.AddToIgnoreList(openFileDialog.FileName, ScanEngine.Core.cEnums.eIgnoreListType.Files, true, out alreadyExists);
					if (!alreadyExists)
					{
						this.RefillExclusionList();
					}
					else
					{
						MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("XjtuYdeOp8"), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				openFileDialog.Dispose();
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> btnIgnoreFile_Click. ERROR = [{0}]", Ex.Message));
			}
		}
		
		private void cBtnExcDelete_Click(object sender, EventArgs e)
		{
			try{
				// WriteLogLine runs over a copied array of every exclusion entry; Enumerable.All
				// stops at the first entry for which it returns false.
				this.clbExclusions.Items.Cast<string>().ToArray<string>().All(this.WriteLogLine);
				// Deletion needs at least one checked entry and a Yes answer; with nothing checked
				// only a message is shown.
				if (this.clbExclusions.CheckedItems.Count > 0)
				{
					DialogResult dialogResult = MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("zHwG3llBeN"), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (DialogResult.Yes == dialogResult)
					{
						((frmMain)base.Parent).oScannerUI.oScanEngine.RemoveFromIgnoreList(this.clbExclusions.CheckedItems.Cast<string>().ToArray<string>(), ScanEngine.Core.cEnums.eIgnoreListType.Any);
						// The same strings are removed from clbMainList, so a deleted exclusion no
						// longer appears among the scan paths either.
						foreach (string path in this.clbExclusions.CheckedItems)
						{
							this.clbMainList.Items.Remove(path);
						}
						// The rebuild happens last because RefillExclusionList clears the list and
						// reloads it from the engine.
						this.RefillExclusionList();
					}
				}
				else
				{
					MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("AOfzbcwtKV"), ScanEngine.cGlobal.GetProductNameFromDesc(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> btnRemoveIgnore_Click. ERROR = [{0}]", Ex.Message));
			}
		}

		/// <summary>
		/// Rebuilds clbExclusions from the engine, folders first and then files, and checks every
		/// entry. A delete therefore acts on all exclusions unless the user unchecks some. The
		/// delete button is enabled only when the list is not empty.
		/// </summary>
		public void RefillExclusionList()
		{
			try{
				this.clbExclusions.Items.Clear();
				this.clbExclusions.Items.AddRange(((frmMain)base.Parent).oScannerUI.oScanEngine.GetFromIgnoreList(ScanEngine.Core.cEnums.eIgnoreListType.Folder).ToArray<object>());
				this.clbExclusions.Items.AddRange(((frmMain)base.Parent).oScannerUI.oScanEngine.GetFromIgnoreList(ScanEngine.Core.cEnums.eIgnoreListType.Files).ToArray<object>());
				for (int i = 0; i < this.clbExclusions.Items.Count; i++)
				{
					this.clbExclusions.SetItemChecked(i, true);
				}
				this.cBtnExcDelete.Enabled = this.clbExclusions.Items.Count > 0;
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> RefillExclusionList. ERROR = [{0}]", Ex.Message));				
			}
		}
		
		/// <summary>
		/// The table the schedule is kept in (ScanSchedule.db), made where it is found missing.
		/// </summary>
		private const string CreateScheduleDetailTable = "CREATE TABLE ScheduleDetail (ID INTEGER PRIMARY KEY, ScheduleType INTEGER, Monday INTEGER, Tuesday INTEGER, Wednesday INTEGER, Thursday INTEGER, Friday INTEGER, Saturday INTEGER, Sunday INTEGER, SpecificDate INTEGER, TriggerType INTEGER, ScheduleTime TEXT, ScanType INTEGER, CreatedOn TEXT)";

		/// <summary>
		/// Writes the schedule chosen in the form as a single ScheduleDetail row and creates the
		/// table when it is missing.
		/// </summary>
		private void SaveSchedule(int specificDate, DateTime scheduleTime)
		{
			try{
				this.m_oSqliteFunctions.CreateConnection(this.m_oUtils.getAppDataApplicationPath(), "ScanSchedule.db", false, true);
				// Schedule type codes are 0 disabled, 1 monthly, 2 every day and 3 every seven
				// days, with 4 used when none of those radios is checked.
				int scheduleType = 4;
				if (this.rbDisableSchedule.Checked)
				{
					scheduleType = 0;
				}
				else if (this.rbMonthly.Checked)
				{
					scheduleType = 1;
				}
				else if (this.rbEveryday.Checked)
				{
					scheduleType = 2;
				}
				else if (this.rbEvery7Days.Checked)
				{
					scheduleType = 3;
				}
				// The seven day columns are filled from the checkboxes in this fixed order,
				// chkStandby to Monday through chkLogoffUser to Sunday, each as 1 when checked and
				// 0 otherwise.
				int monday = 0;
				if (this.chkStandby.Checked)
				{
					monday = 1;
				}
				int tuesday = 0;
				if (this.chkReboot.Checked)
				{
					tuesday = 1;
				}
				int wednesday = 0;
				if (this.chkHibernate.Checked)
				{
					wednesday = 1;
				}
				int thursday = 0;
				if (this.chkPowerOff.Checked)
				{
					thursday = 1;
				}
				int friday = 0;
				if (this.chkLogOff.Checked)
				{
					friday = 1;
				}
				int saturday = 0;
				if (this.chkExit.Checked)
				{
					saturday = 1;
				}
				int sunday = 0;
				if (this.chkLogoffUser.Checked)
				{
					sunday = 1;
				}
				int triggerType = 0;
				if (this.optAtGivenTime.Checked)
				{
					triggerType = 1;
				}
				if (!this.m_oSqliteFunctions.doesTableExist("ScheduleDetail"))
				{
					this.m_oSqliteFunctions.deleteData(CreateScheduleDetailTable);
					string sql = "UPDATE ScheduleDetail SET [ScheduleType]= " + monday.ToString() + " WHERE ID=7002";
					this.m_oSqliteFunctions.deleteData(sql);
				}
				// Existence is tested again so that a table created just above also gets its row
				// in the same call.
				if (this.m_oSqliteFunctions.doesTableExist("ScheduleDetail"))
				{
					// All rows are deleted first, so after this method the table holds at most the
					// row inserted below, and a disabled schedule (type 0) leaves it empty.
					this.m_oSqliteFunctions.deleteData("DELETE FROM ScheduleDetail");
					if (scheduleType != 0)
					{
						// SpecificDate is written as a quoted literal, ScanType as 0, and the time
						// via DateTime.ToString in the current culture. Every-day, Monday-only,
						// specificDate 0, given-time gives VALUES(2, 1, 0, 0, 0, 0, 0, 0, '0', 1,
						// '<time>',0, CURRENT_TIMESTAMP).
						string sql = string.Concat(new object[]
						{
							"INSERT INTO ScheduleDetail (ScheduleType,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,SpecificDate,TriggerType,ScheduleTime, ScanType, CreatedOn) VALUES(",
							scheduleType,
							", ",
							monday,
							", ",
							tuesday,
							", ",
							wednesday,
							", ",
							thursday,
							", ",
							friday,
							", ",
							saturday,
							", ",
							sunday,
							", '",
							specificDate,
							"', ",
							triggerType,
							", '",
							scheduleTime.ToString(),
							"',0, CURRENT_TIMESTAMP)"
						});
						this.m_oSqliteFunctions.deleteData(sql);
					}
				}
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> SaveSchedule. ERROR = [{0}]", Ex.Message));								
			}
		}

		/// <summary>
		/// Mirrors the product's Task Scheduler task into ScheduleDetail, or clears the table when
		/// no such task is found, and then calls LoadScheduleData.
		/// </summary>
		public void SaveScheduleFromTaskScheduler()
		{
			try{
				int specificDays = 0;
				DateTime runtime = default(DateTime);
				ScanEngine.Core.cEnums.eScanType eScanType = ScanEngine.Core.cEnums.eScanType.None;
				Trigger trigger = this.DisplayPresentSchedules(ref eScanType);
				if (trigger != null)
				{
					this.m_oSqliteFunctions.CreateConnection(this.m_oUtils.getAppDataApplicationPath(), "ScanSchedule.db", false, true);
					int monday = 0;
					int tuesday = 0;
					int wednesday = 0;
					int thursday = 0;
					int friday = 0;
					int saturday = 0;
					int sunday = 0;
					// In this method the ScheduleType column receives the trigger kind as its
					// integer value, and the start boundary becomes the stored time.
					int triggerType = (int)trigger.TriggerType;
					runtime = trigger.StartBoundary;
					// Daily and one-time triggers mark only the weekday on which the start
					// boundary falls.
					if (trigger.TriggerType == TaskTriggerType.Daily || trigger.TriggerType == TaskTriggerType.Time)
					{
						switch (runtime.DayOfWeek)
						{
						case DayOfWeek.Sunday:
							sunday = 1;
							break;
						case DayOfWeek.Monday:
							monday = 1;
							break;
						case DayOfWeek.Tuesday:
							tuesday = 1;
							break;
						case DayOfWeek.Wednesday:
							wednesday = 1;
							break;
						case DayOfWeek.Thursday:
							thursday = 1;
							break;
						case DayOfWeek.Friday:
							friday = 1;
							break;
						case DayOfWeek.Saturday:
							saturday = 1;
							break;
						}
					}
					else
					{
						// Any other trigger kind is treated as WeeklyTrigger; if it is not one,
						// the as-cast yields null, the exception is logged below, and nothing is
						// written.
						string days = (trigger as WeeklyTrigger).DaysOfWeek.ToString();
						// When every day is set, DaysOfWeek.ToString() gives "AllDays", and
						// specificDays is stored as 1 rather than as a bit sum.
						if (days.Equals("AllDays"))
						{
							sunday = 1;
							saturday = 1;
							friday = 1;
							thursday = 1;
							wednesday = 1;
							tuesday = 1;
							monday = 1;
							specificDays = 1;
						}
						else
						{
							// Otherwise the flag names are comma-separated and summed as a bitmask
							// with Sunday 1, Monday 2 and so on up to Saturday 64. For example,
							// "Monday, Friday" gives 2 + 32 = 34.
							if (days.Contains(DaysOfTheWeek.Monday.ToString()))
							{
								specificDays += 2;
							}
							if (days.Contains(DaysOfTheWeek.Tuesday.ToString()))
							{
								specificDays += 4;
							}
							if (days.Contains(DaysOfTheWeek.Wednesday.ToString()))
							{
								specificDays += 8;
							}
							if (days.Contains(DaysOfTheWeek.Thursday.ToString()))
							{
								specificDays += 16;
							}
							if (days.Contains(DaysOfTheWeek.Friday.ToString()))
							{
								specificDays += 32;
							}
							if (days.Contains(DaysOfTheWeek.Saturday.ToString()))
							{
								specificDays += 64;
							}
							if (days.Contains(DaysOfTheWeek.Sunday.ToString()))
							{
								specificDays++;
							}
							monday = Convert.ToInt32(days.Contains(DaysOfTheWeek.Monday.ToString()));
							tuesday = Convert.ToInt32(days.Contains(DaysOfTheWeek.Tuesday.ToString()));
							wednesday = Convert.ToInt32(days.Contains(DaysOfTheWeek.Wednesday.ToString()));
							thursday = Convert.ToInt32(days.Contains(DaysOfTheWeek.Thursday.ToString()));
							friday = Convert.ToInt32(days.Contains(DaysOfTheWeek.Friday.ToString()));
							saturday = Convert.ToInt32(days.Contains(DaysOfTheWeek.Saturday.ToString()));
							sunday = Convert.ToInt32(days.Contains(DaysOfTheWeek.Sunday.ToString()));
						}
					}
					// The deep-scan flag (1 or 0) is what this method writes into the TriggerType
					// column.
					int deepScan = Convert.ToInt32(eScanType == ScanEngine.Core.cEnums.eScanType.DeepScan);
					if (!this.m_oSqliteFunctions.doesTableExist("ScheduleDetail"))
					{
						this.m_oSqliteFunctions.deleteData(CreateScheduleDetailTable);
						string sql = "UPDATE ScheduleDetail SET [ScheduleType]= " + deepScan.ToString() + " WHERE ID=7002";
						this.m_oSqliteFunctions.deleteData(sql);
					}
					if (this.m_oSqliteFunctions.doesTableExist("ScheduleDetail"))
					{
						this.m_oSqliteFunctions.deleteData("DELETE FROM ScheduleDetail");
						// A trigger kind whose numeric value is 0 leaves the table empty after the
						// delete above. ScanType is written as 1 here, where SaveSchedule writes
						// 0.
						if (triggerType != 0)
						{
							string sql = string.Concat(new object[]
							{
								"INSERT INTO ScheduleDetail (ScheduleType,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,SpecificDate,TriggerType,ScheduleTime, ScanType, CreatedOn) VALUES(",
								triggerType,
								", ",
								monday,
								", ",
								tuesday,
								", ",
								wednesday,
								", ",
								thursday,
								", ",
								friday,
								", ",
								saturday,
								", ",
								sunday,
								", '",
								specificDays,
								"', ",
								deepScan,
								", '",
								runtime.ToString(),
								"',1, CURRENT_TIMESTAMP)"
							});
							this.m_oSqliteFunctions.deleteData(sql);
						}
					}
				}
				else
				{
					this.m_oSqliteFunctions.CreateConnection(this.m_oUtils.getAppDataApplicationPath(), "ScanSchedule.db", false, true);
					if (this.m_oSqliteFunctions.doesTableExist("ScheduleDetail"))
					{
						this.m_oSqliteFunctions.deleteData("DELETE FROM ScheduleDetail");
					}
				}
				this.LoadScheduleData();
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> SaveSchedule. ERROR = [{0}]", Ex.Message));										
			}
		}

		/// <summary>
		/// Returns the first trigger of the first root-folder task whose path contains the product
		/// name and whose name equals it, ignoring case. It also sets oScanType, which defaults to
		/// QuickScan, from the task's first action. If none matches, or the lookup fails before a
		/// match, the result is null.
		/// </summary>
		public Trigger DisplayPresentSchedules(ref ScanEngine.Core.cEnums.eScanType oScanType)
		{
			Trigger result = null;
			try{
				bool found = false;
				oScanType = ScanEngine.Core.cEnums.eScanType.QuickScan;
				TaskService taskService = new TaskService();
				TaskFolder rootFolder = taskService.RootFolder;
				foreach (Task task in rootFolder.Tasks)
				{
					foreach (Trigger trigger in task.Definition.Triggers)
					{
						// The test does not depend on the trigger, so a matching task always
						// yields its first trigger.
						if (task.Path.ToLower().Contains(ScanEngine.cGlobal.GetProductNameFromDesc().ToLower()) && task.Name.ToLower() == ScanEngine.cGlobal.GetProductNameFromDesc().ToLower())
						{
							result = trigger;
			
							if (task.Definition.Actions.Count > 0)
							{
								string action = task.Definition.Actions[0].ToString().ToLower();
								// The longer "isolationscanui" must be tested first, because it
								// also contains "isolation" and would otherwise be read as a
								// custom scan.
								if (action.Contains("isolationscanui"))
								{
									oScanType = ScanEngine.Core.cEnums.eScanType.DeepScan;
								}
								else if (action.Contains("isolation"))
								{
									oScanType = ScanEngine.Core.cEnums.eScanType.CustomScan;
								}
								// The next run time is read from the task named by
								// GetScheduledScanTaskName, which is looked up separately from the
								// task matched above.
								ScanEngine.cGlobal.oRegistrySettings.PbScheduleTime = rootFolder.Tasks[ScanEngine.cGlobal.GetScheduledScanTaskName()].NextRunTime;
							}
							found = true;
							break;
						}
					}
					if (found)
					{
						break;
					}
				}
				rootFolder = null;
			}catch(Exception Ex){
				m_oUtils.WriteToFile(string.Format("Error in ucSettings.cs --> DisplayPresentSchedules. ERROR = [{0}]", Ex.Message));														
			}
			// A trigger assigned before a later exception is still returned, because result is set
			// before the code that can throw.
			return result;
		}
	}
}
