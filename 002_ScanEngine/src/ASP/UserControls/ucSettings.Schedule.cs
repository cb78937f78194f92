/*
 * Loads the saved scan schedule from the ScheduleDetail table of a SQLite file into radio buttons,
 * checkboxes and date/time pickers, and turns it into a localized status line. On save, it builds
 * a Windows Task Scheduler task from those controls, registers or deletes it, and stores the
 * choice through SaveSchedule. GetScheduleStatus also writes the schedule type and this control's
 * window handle to the registry settings and may report completion over RPC. The flag
 * m_bisInitAppSched connects the two paths: loading sets it when a schedule exists, and saving
 * uses it to decide whether turning the schedule off must delete a task. The flags bUpdateSchedule
 * and bUpdateStartupSchedule choose which parts of a save run.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Permissions;
using ScanEngine;
using System.Data;
using Microsoft.Win32.TaskScheduler;
using System.ComponentModel;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ScanEngine.Utils;
using ScanEngine.Data;

#endregion

namespace ASP.UserControls
{
    /// <summary>
    ///     Summary information for <see cref="ucSettings" />.
    /// </summary>
    public partial class ucSettings : UserControl
    {
        /// <summary>
        /// Rebuilds the schedule controls from the database and sets the status label. An expired
        /// one-time schedule is switched off and reloaded. It clears the save button and
        /// bUpdateSchedule at the end, so freshly loaded values never count as pending edits.
        /// </summary>
        private void LoadScheduleData()
        {
            int TaskType = 0;
            // These defaults stay in place when the table is missing, holds no rows or reading
            // fails, so the form then shows schedule off.
            rbDisableSchedule.Checked = true;
            optAtGivenTime.Checked = true;
            try
            {
                // The connection stays open while the reader is used, and is closed at the end of
                // the pass or just before the early return.
                m_oSqliteFunctions.CreateConnection(m_oUtils.getAppDataApplicationPath(), "ScanSchedule.db", false, true);
                // If the table is missing, nothing is read and TaskType stays 0, which leads to
                // the "no schedule" status further down.
                if (m_oSqliteFunctions.doesTableExist("ScheduleDetail"))
                {                    
                    string getMachineInfoQuery = string.Format("SELECT ID, ScheduleType, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday, SpecificDate, TriggerType, ScheduleTime FROM ScheduleDetail");                
                    SQLiteDataReader getMachineInfoData = m_oSqliteFunctions.SelectDataReader(getMachineInfoQuery);
                    // Each row is applied in turn and rewrites the controls and the label, so with
                    // several rows the last one decides what is shown.
                    while (getMachineInfoData.Read())
                    {
                        if (getMachineInfoData[1] != null)
                        {
                            TaskType = Convert.ToInt32(getMachineInfoData[1]);
                            // Any positive type marks an existing schedule. The save handler then
                            // knows that choosing "disable" must delete the registered task.
                            if (TaskType > 0) { m_bisInitAppSched = true; }
                            // Stored type 1 is the one-time schedule, held by rbMonthly; 2 is
                            // daily, 3 is weekly (rbEvery7Days), and any other value means off.
                            switch (TaskType)
                            {
                                case 1:
                                    rbMonthly.Checked = true;
                                    break;
                                case 2:
                                    rbEveryday.Checked = true;
                                    break;
                                case 3:
                                    rbEvery7Days.Checked = true;
                                    break;
                                default:
                                    rbDisableSchedule.Checked = true;
                                    break;
                            }
                        }

                        // This stays 0 for anything but a weekly schedule, so the status text gets
                        // no weekday mask in that case.
                        int iWeekCount = 0;
                        if (rbEvery7Days.Checked)
                        {
                            // The Monday through Sunday columns go, in that order, to chkStandby
                            // through chkLogoffUser. This is the same order the save handler uses
                            // for bits 2, 4, 8, 16, 32, 64 and 1.
                            if (getMachineInfoData[2] != null) chkStandby.Checked = (Convert.ToInt32(getMachineInfoData[2]) == 1 ? true : false);
                            if (getMachineInfoData[3] != null) chkReboot.Checked = (Convert.ToInt32(getMachineInfoData[3]) == 1 ? true : false);
                            if (getMachineInfoData[4] != null) chkHibernate.Checked = (Convert.ToInt32(getMachineInfoData[4]) == 1 ? true : false);
                            if (getMachineInfoData[5] != null) chkPowerOff.Checked = (Convert.ToInt32(getMachineInfoData[5]) == 1 ? true : false);
                            if (getMachineInfoData[6] != null) chkLogOff.Checked = (Convert.ToInt32(getMachineInfoData[6]) == 1 ? true : false);
                            if (getMachineInfoData[7] != null) chkExit.Checked = (Convert.ToInt32(getMachineInfoData[7]) == 1 ? true : false);
                            if (getMachineInfoData[8] != null) chkLogoffUser.Checked = (Convert.ToInt32(getMachineInfoData[8]) == 1 ? true : false);
                            // The SpecificDate column carries the weekday bit mask for a weekly
                            // plan. For example, 34 means Monday (2) plus Friday (32).
                            iWeekCount = Convert.ToInt32(getMachineInfoData[9]);
                        }

                        // The flag is inverted: a stored 1 unchecks the box and any other value
                        // checks it. The save handler's ESM/ESD choice follows this checkbox.
                        if (getMachineInfoData[10] != null) chkShutdownAfterDelay.Checked = (Convert.ToInt32(getMachineInfoData[10]) == 1 ? false : true);

                        // Now is the fallback time when the row has no ScheduleTime, so an expiry
                        // check against it finds no gap.
                        DateTime scheduleDate = DateTime.Now;
                        if (getMachineInfoData[11] != null)
                        {
                            scheduleDate = Convert.ToDateTime(getMachineInfoData[11]);
                            dtpScheduleDate.Value = scheduleDate;
                            dtpScheduleTime.Value = scheduleDate;
                        }

                        if (TaskType == 1)
                        {
                            try 
                            {
                                // A positive difference means the one-time run is already in the
                                // past. Example: a time stored as 09:00 with the clock at 09:05
                                // gives 300 seconds.
                                if (DateTime.Now.Subtract(scheduleDate).TotalSeconds > 0)
                                {
                                    ScanEngine.Core.cTaskScheduler cTaskScheduler = new ScanEngine.Core.cTaskScheduler();
                                    // The expired task is removed from Task Scheduler before the
                                    // stored row is rewritten, so the two do not disagree.
                                    cTaskScheduler.DeleteSchedule(ScanEngine.cGlobal.GetScheduledScanTaskName());


                                    rbDisableSchedule.Checked = true;
                                    SaveSchedule(0, scheduleDate);
                                    // The recursive call reads the table again after SaveSchedule
                                    // and rebuilds the controls and the label. Returning
                                    // afterwards keeps this stale row from overwriting that
                                    // result.
                                    LoadScheduleData();
                                    // The inner call opened and closed its own connection; this
                                    // close belongs to the outer pass before it leaves early.
                                    m_oSqliteFunctions.oConnection.Close();
                                    return;
                                }
                            }
                            catch (Exception ex) { m_oUtils.WriteToFile(String.Format("Failed to target the create one-time schedule ! {0}", ex.Message)); }
                        }
                        // A period is added only here, for statuses built from a stored row.
                        lblScheduleStatus.Text = GetScheduleStatus(TaskType, iWeekCount, scheduleDate) + ".";
                    }
                    m_oSqliteFunctions.oConnection.Close();
                }

                // The time panel is editable only while a schedule is active.
                pnlScheduleTime.Enabled = !rbDisableSchedule.Checked;
                cBtnSaveSchedule.Enabled = false;
                bUpdateSchedule = false;

                // Type 0 covers a missing table, no rows and a stored "off". Passing 8 reaches the
                // default branch of GetScheduleStatus, which returns the plain "next scan" text
                // and records SCHEDULE_NEVER.
                if (TaskType == 0) { lblScheduleStatus.Text = GetScheduleStatus(8, 0, DateTime.MinValue); }
            }
            catch (Exception ex)
            {
                // A failure part way through leaves the controls as far as they were set and
                // leaves the label unchanged.
                m_oUtils.WriteToFile(String.Format("Failed to retrieve schedule information ! {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns the status text for a stored type (1 once, 2 daily, 3 weekly). aValue is the
        /// weekday mask and is used only for type 3. Every call also saves the schedule type and
        /// window handle to the registry settings, so refreshing the label has persistent side
        /// effects.
        /// </summary>
        private string GetScheduleStatus(int TaskType, int aValue, DateTime dateTimeInfo)
        {
            // Kept as the result for every type other than 1 to 3, including the 8 used when
            // nothing is scheduled.
            string ReturnStatus = ScanEngine.Core.cResourceManager.LoadString("HCONLY_SECT_06_Next_Scan");
            try
            {
                switch (TaskType)
                {
                    case 2: //daily
                        ReturnStatus = String.Format(ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_10_Next_Scan"), ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_13_Daily"), dateTimeInfo.ToShortTimeString());
                        ScanEngine.cGlobal.oRegistrySettings.ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_DAILY;
                        break;
                    case 1://once
                        // A one-time run shows its full date and time in the current culture's
                        // long pattern, while daily and weekly plans show only the short time.
                        string timeformat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FullDateTimePattern;
                        ReturnStatus = String.Format(ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_10_Once"), ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_11_On"), dateTimeInfo.ToString(timeformat));
                        ScanEngine.cGlobal.oRegistrySettings.ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_RUNONCE;
                        break;
                    case 3://weekly
                        string Weeks = string.Empty;
                        WeeklyTrigger trigger = new WeeklyTrigger();
                        // The mask is cast to the library's DaysOfTheWeek flags through a
                        // WeeklyTrigger. For example, 34 becomes Monday and Friday, which
                        // GetWeekDaysString then localizes.
                        trigger.DaysOfWeek = (DaysOfTheWeek)(short)aValue;
                        Weeks = GetWeekDaysString(trigger.DaysOfWeek);
                        ReturnStatus = String.Format(ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_10_Weekly"), ScanEngine.Core.cResourceManager.LoadString("HCONLY_SECT_16_Every"), dateTimeInfo.ToShortTimeString(), Weeks);
                        ScanEngine.cGlobal.oRegistrySettings.ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_WEEKLY;
                        break;
                    default:
                        ScanEngine.cGlobal.oRegistrySettings.ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_NEVER;
                        break;
                }

                // The type number is parsed as a TaskTriggerType and mapped twice, which
                // overwrites the value the switch set. With the library's numbering, 2 is Daily,
                // giving TASK_TIME_TRIGGER_DAILY and then SCHEDULE_DAILY again. 0 (Event) and 8
                // (Boot) give TASK_EVENT_TRIGGER_AT_NEVER and then SCHEDULE_NEVER.
                TaskTriggerType itrigTp = (TaskTriggerType)System.Enum.Parse(typeof(TaskTriggerType), TaskType.ToString());
                TASK_TRIGGER_TYPE ct = ConvertCHashEnumToCppScheduleType(itrigTp);
                ScanEngine.cGlobal.oRegistrySettings.ScheduleType = ConvertTaskTypeToComboIndex((int)ct);

                // Reading Handle creates the control's window if it does not exist yet.
                ScanEngine.cGlobal.oRegistrySettings.TOOLHWND = Convert.ToUInt32(this.Handle.ToInt32());
                ScanEngine.cGlobal.oRegistrySettings.SaveScheduleSettings();
                // The completion state is sent over RPC only for a plain start with no arguments,
                // or when the arguments include SCHEDULE_SCAN.
                if (ScanEngine.cGlobal.CommandLineArgs.Count == 0 || ScanEngine.cGlobal.CommandLineArgs.Contains("SCHEDULE_SCAN"))
                    HomeClientExports.HomeClient.RpcSetStateInfo_(0, HomeClientExports.HomeClient.RPC_STATES.RPC_STATE_SET_SCHEDULE_COMPLETED, HomeClientExports.HomeClient.EXIT_CODES.EXIT_CODE_OK, 0);
            }
            catch (Exception ex)
            {
                // On an exception, the text chosen before the failure is still returned, so the
                // label updates even if the registry save failed.
                m_oUtils.WriteToFile(String.Format("Failed to process your selection! {0}", ex.Message));
            }
            return ReturnStatus;
        }

        /// <summary>
        /// Maps the managed trigger type onto the TASK_TRIGGER_TYPE values used by the settings
        /// code. Event, SessionStateChange and every type not listed, such as Boot or Idle, keep
        /// TASK_EVENT_TRIGGER_AT_NEVER.
        /// </summary>
        public TASK_TRIGGER_TYPE ConvertCHashEnumToCppScheduleType(TaskTriggerType nScheduleType)
        {
            TASK_TRIGGER_TYPE eScheduleType = TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_AT_NEVER;
            switch (nScheduleType)
            {
                case TaskTriggerType.Daily:
                    eScheduleType = TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY;
                    break;
                case TaskTriggerType.Logon:
                    eScheduleType = TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_AT_LOGON;
                    break;
                case TaskTriggerType.Monthly:
                    eScheduleType = TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDATE;
                    break;
                case TaskTriggerType.MonthlyDOW:
                    eScheduleType = TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDOW;
                    break;
                case TaskTriggerType.Time:
                    eScheduleType = TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_ONCE;
                    break;
                case TaskTriggerType.Weekly:
                    eScheduleType = TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY;
                    break;
                case TaskTriggerType.Event:
                    break;
                case TaskTriggerType.SessionStateChange:
                    break;
            }
            return eScheduleType;
        }

        /// <summary>
        /// Converts a TASK_TRIGGER_TYPE number into a settings option. Enum.Parse accepts any
        /// numeric string, even one with no named member, and such a value falls through to
        /// SCHEDULE_NEVER, as does AT_NEVER.
        /// </summary>
        public ScanEngine.Core.cEnums.SCHEDULE_OPTIONS ConvertTaskTypeToComboIndex(int nScheduleType)
        {
            ScanEngine.Core.cEnums.SCHEDULE_OPTIONS ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_NEVER;
            switch ((TASK_TRIGGER_TYPE)System.Enum.Parse(typeof(TASK_TRIGGER_TYPE), nScheduleType.ToString()))
            {
                case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_ONCE:
                    ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_RUNONCE;
                    break;
                case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY:
                    ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_DAILY;
                    break;
                case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY:
                    ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_WEEKLY;
                    break;
                // Monthly, idle, system-start and logon triggers have no option of their own here,
                // so they are all reported as SCHEDULE_CUSTOM.
                case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDATE:
                case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDOW:
                case TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_ON_IDLE:
                case TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_AT_SYSTEMSTART:
                case TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_AT_LOGON:
                    ScheduleType = ScanEngine.Core.cEnums.SCHEDULE_OPTIONS.SCHEDULE_CUSTOM;
                    break;
            }
            return ScheduleType;
        }

        public string GetWeekDaysString(DaysOfTheWeek oDaysofWeek)
        {
            // Enum ToString on a flags value gives names joined by ", ", for example "Monday,
            // Friday". The split on ',' leaves a leading space on every name after the first, so
            // each name is trimmed before it is matched against a case below.
            string Weeks = oDaysofWeek.ToString();
            try
            {
                // The full week uses all seven localized names joined by commas, starting with
                // Sunday. Partial weeks are joined by spaces below.
                if (oDaysofWeek == DaysOfTheWeek.AllDays)
                {
                    Weeks = string.Format("{0},{1},{2},{3},{4},{5},{6}",
                        ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Sun"),
                        ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Mon"),
                        ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Tue"),
                        ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Wed"),
                        ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Thu"),
                        ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Fri"),
                        ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Sat"));
                }
                else
                {
                    List<string> WeekList = new List<string>();
                    string[] weekDays = Weeks.Split(',').Select(d => d.Trim()).ToArray();

                    // All is used as a loop here: the lambda always returns true, so every name is
                    // visited. Names outside the seven cases are skipped.
                    weekDays.All(item =>
                    {

                        switch (item)
                        {
                            case "Sunday":
                                WeekList.Add(ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Sun"));
                                break;
                            case "Monday":
                                WeekList.Add(ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Mon"));
                                break;
                            case "Tuesday":
                                WeekList.Add(ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Tue"));
                                break;
                            case "Wednesday":
                                WeekList.Add(ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Wed"));
                                break;
                            case "Thursday":
                                WeekList.Add(ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Thu"));
                                break;
                            case "Friday":
                                WeekList.Add(ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Fri"));
                                break;
                            case "Saturday":
                                WeekList.Add(ScanEngine.Core.cResourceManager.LoadString("SCHED_SECT_16_Days_Sat"));
                                break;
                        }
                        return true;

                    });

                    // If no name matched, Weeks keeps the raw enum text from ToString.
                    if (WeekList.Count > 0)
                        Weeks = string.Join(" ", WeekList.ToArray());

                }
            }
            catch (Exception ex)
            {
                // After an error, whatever Weeks held at that point is returned, at worst the raw
                // enum text.
                m_oUtils.WriteToFile(String.Format("{0}, {1}", this, ex.Message));
            }

            return Weeks;
        }
        //to start service
        public bool StartService(string serviceName, int timeoutMilliseconds)
        {
            // Returns true only when the service reaches Running within the timeout. Before that,
            // a service marked disabled in the registry is switched to automatic start through sc.
            bool blValve = false;
            try
            {
                ///to change service state
                RegistryKey rkRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName, true);
                if (rkRegKey != null)
                {
                    // A Start value of 4 is the Windows "disabled" start type, which would stop
                    // the Start call below from working.
                    if (Convert.ToInt32(rkRegKey.GetValue("Start")) == 4)
                        m_oUtils.ExecuteProcess("sc", "config \"" + serviceName + "\"" + " start= auto", false, true, true);
                    rkRegKey.Close();
                }

                ServiceController service = new ServiceController(serviceName);
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                service.Start();
                // If the timeout passes first, WaitForStatus throws. The catch logs it, and
                // blValve stays false.
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                blValve = true;
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile(String.Format("{0}, {1}", this, ex.Message));
            }
            return blValve;
        }


        /// <summary>
        /// Saves the schedule and/or the startup option, depending on which change flags are set. A
        /// schedule change can end early: when the Task Scheduler service is down and not started,
        /// when a weekly plan has no day, or when a one-time plan is in the past. Those early exits
        /// skip the startup step and leave both flags set.
        /// </summary>
        private void cBtnSaveSchedule_Click(object sender, EventArgs e)
        {
            try
            {
                bool runAtStartup = false;
                // This is true only when the startup option changed by itself. If the schedule
                // changed too, TakeAction later receives false.
                if (!bUpdateSchedule && bUpdateStartupSchedule == true)
                {
                    runAtStartup = true;
                }

                if (bUpdateSchedule)
                {
                    // Registering a task needs the Task Scheduler service. The user is asked
                    // before any attempt to start it.
                    if (ScanEngine.Core.cTaskScheduler.GetSchedulerServiceStatus() != ServiceControllerStatus.Running)
                    {
                        bool bServiceStarted = false;
                        if (DialogResult.Yes == MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_24_Schedule"),
                                                   ScanEngine.cGlobal.GetProductNameFromDesc(),
                                                   MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Information)
                           )
                        {
                            // The service gets only 500 ms to reach Running before this counts as
                            // a failure.
                            bServiceStarted = StartService("Schedule", 500);
                            if (bServiceStarted == false)
                            {
                                MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_25_Schedule"),
                                                   ScanEngine.cGlobal.GetProductNameFromDesc(),
                                                   MessageBoxButtons.OK,
                                                   MessageBoxIcon.Error);
                            }
                        }
                        // Reached when the user declined or starting failed. Returning here leaves
                        // bUpdateSchedule and bUpdateStartupSchedule set, so the edit remains
                        // pending.
                        if (bServiceStarted == false)
                        {
                            return;
                        }
                    }

                    TaskService taskSvr = new TaskService();
                    string taskName = string.Empty;
                    int itrigWeek = 0;
                    try
                    {
                        taskName = ScanEngine.cGlobal.GetScheduledScanTaskName();
                        // The run moment takes the day from the date picker and the clock time
                        // from the time picker.
                        DateTime dt = new DateTime(dtpScheduleDate.Value.Year, dtpScheduleDate.Value.Month, dtpScheduleDate.Value.Day, dtpScheduleTime.Value.Hour, dtpScheduleTime.Value.Minute, dtpScheduleTime.Value.Second);


                        TaskDefinition td = taskSvr.NewTask();
                        td.RegistrationInfo.Author = Environment.UserName;
                        td.RegistrationInfo.Description = taskName;
                        // The task runs in the signed-in user's interactive session.
                        td.Principal.LogonType = TaskLogonType.InteractiveToken;

                        ScanEngine.Core.cTaskScheduler sTaskScheduler = new ScanEngine.Core.cTaskScheduler();
                        // The time picker value is shared through a static field of cTaskScheduler
                        // before CreateSchedule is called.
                        ScanEngine.Core.cTaskScheduler.timePicker = dtpScheduleTime.Value;
                        ScanEngine.Core.cTaskScheduler.TriggerSettings oTrigger = new ScanEngine.Core.cTaskScheduler.TriggerSettings();

                        // Weekly days are kept both as a bool array indexed 0 to 6 and as the
                        // library's flag mask in itrigWeek. For example, chkStandby and
                        // chkPowerOff give 2 + 16 = 18, that is Monday and Thursday, the same
                        // value LoadScheduleData reads back.
                        if (rbEvery7Days.Checked == true) //weekly
                        {
                            oTrigger.Weekly.DaysOfWeek[0] = chkStandby.Checked;
                            oTrigger.Weekly.DaysOfWeek[1] = chkReboot.Checked;
                            oTrigger.Weekly.DaysOfWeek[2] = chkHibernate.Checked;
                            oTrigger.Weekly.DaysOfWeek[3] = chkPowerOff.Checked;
                            oTrigger.Weekly.DaysOfWeek[4] = chkLogOff.Checked;
                            oTrigger.Weekly.DaysOfWeek[5] = chkExit.Checked;
                            oTrigger.Weekly.DaysOfWeek[6] = chkLogoffUser.Checked;
                            if (chkStandby.Checked) { itrigWeek += 2; }
                            if (chkReboot.Checked) { itrigWeek += 4; }
                            if (chkHibernate.Checked) { itrigWeek += 8; }
                            if (chkPowerOff.Checked) { itrigWeek = itrigWeek + 16; }
                            if (chkLogOff.Checked) { itrigWeek = itrigWeek + 32; }
                            if (chkExit.Checked) { itrigWeek = itrigWeek + 64; }
                            if (chkLogoffUser.Checked) { itrigWeek = itrigWeek + 1; }
                            oTrigger.iWeekCount = itrigWeek;
                            // The weekly branch also places dt's hour (0 to 23) into the daily
                            // interval field.
                            oTrigger.Daily.Interval = ushort.Parse(dt.Hour.ToString());
                        }

                        // rbMonthly is the one-time option, as the stored type 1 mapping in
                        // LoadScheduleData shows.
                        if (rbMonthly.Checked == true) //once
                        {
                            oTrigger.OneTimeOnly.Active = rbMonthly.Checked;
                            oTrigger.OneTimeOnly.Date = dt;
                        }

                        oTrigger.b_Daily = rbEveryday.Checked;
                        oTrigger.b_Weekly = rbEvery7Days.Checked;
                        oTrigger.b_Once = rbMonthly.Checked;
                        oTrigger.b_NoTask = rbDisableSchedule.Checked;

                        bool create = true;
                                                
                        // Turning the schedule off deletes the task and rewrites the row only when
                        // a schedule was active. Otherwise nothing is deleted, and only the
                        // general settings below are saved.
                        if (rbDisableSchedule.Checked == true)
                        {
                            if (m_bisInitAppSched)
                            {
                                sTaskScheduler.DeleteSchedule(taskName);
                                create = m_bisInitAppSched = false;
                                SaveSchedule(itrigWeek, dt);
                                ScanEngine.cGlobal.oRegistrySettings.PbScheduleTime = DateTime.MinValue;///Resetting Datetime made us enable for next schedule
                                MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_27_Scheduler"),
                                                   ScanEngine.cGlobal.GetProductNameFromDesc(),
                                                   MessageBoxButtons.OK,
                                                   MessageBoxIcon.Information);
                            }
                        }
                        else if (IsSchedTimeFuture(dt) == true)
                        {
                            // A weekly plan with no day selected would give a mask of 0, so the
                            // save stops with a message.
                            if (itrigWeek.Equals(0) && oTrigger.b_Weekly == true)
                            {
                                MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_28_Schedule"),
                                                   ScanEngine.cGlobal.GetProductNameFromDesc(),
                                                   MessageBoxButtons.OK,
                                                   MessageBoxIcon.Information);
                                return;
                            }


                            if (m_bisInitAppSched) { create = true; }
                            if (create == true)
                            {
                                td.Principal.LogonType = TaskLogonType.InteractiveToken;
                                // Set the task to run with the highest privileges.
                                if (System.Environment.OSVersion.Version.Major > 5)
                                {
                                    td.Principal.RunLevel = TaskRunLevel.Highest;
                                }

                                #region Create the schdule
                                // The launch action is added, and the task registered, only if
                                // CreateSchedule accepts the trigger and definition.
                                if (sTaskScheduler.CreateSchedule(ref oTrigger, ref td, false))
                                {
                                    string sParam = ScanEngine.cGlobal.GetAsulaunchExecutableFilePath();
                                    string sCmd = "ESM";
                                    // ESD is passed when chkShutdownAfterDelay is checked;
                                    // otherwise ESM is passed.
                                    if (chkShutdownAfterDelay.Checked == true)
                                    {
                                        sCmd = "ESD";
                                    }
                                    td.Actions.Add(new ExecAction(sParam, sCmd, null));


                                    string strguid = taskName;
                                    // Encoding and then decoding as UTF-16 gives back the same
                                    // text for any well-formed string, so the task is registered
                                    // under taskName.
                                    byte[] bytes = Encoding.Unicode.GetBytes(strguid.ToCharArray());
                                    String str1 = Encoding.Unicode.GetString(bytes);

                                    taskSvr.RootFolder.RegisterTaskDefinition(str1, td);
                                    m_bisInitAppSched = true;

                                    SaveSchedule(itrigWeek, dt);
                                    // The task is read back by name so that the scheduler's own
                                    // NextRunTime is what gets stored.
                                    Task oScheduleInfo = taskSvr.RootFolder.Tasks[taskName];
                                    ScanEngine.cGlobal.oRegistrySettings.PbScheduleTime = oScheduleInfo.NextRunTime;
                                    MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_26_Unable"),
                                                   ScanEngine.cGlobal.GetProductNameFromDesc(),
                                                   MessageBoxButtons.OK,
                                                   MessageBoxIcon.Information);
                                }
                                #endregion

                            }
                        }
                        else
                        {
                            // IsSchedTimeFuture returned false here. Only a one-time schedule aborts the
                            // save, while daily and weekly plans continue to the general settings.
                            if (rbMonthly.Checked == true)
                            {
                                MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_29_Scheduling"),
                                                   ScanEngine.cGlobal.GetProductNameFromDesc(),
                                                   MessageBoxButtons.OK,
                                                   MessageBoxIcon.Error);
                                return;
                            }
                        }

                       
                        //update default settings global variables
                        ScanEngine.cGlobal.oScanSettings.AutoScan = chkShutdownAfterScan.Checked;
                        // The general settings are saved on every path that gets this far. That
                        // includes turning the schedule off and a daily or weekly time that is
                        // already past.
                        ScanEngine.cGlobal.oScanSettings.AutoLaunch = chkDisableOnBattery.Checked;
                        ScanEngine.cGlobal.oScanSettings.ProductMessages = chkLockComputer.Checked;
                        bool bSaveDefaultSettings = ScanEngine.cGlobal.oScanSettings.SaveGeneralSettings();
                        // This message appears only when no schedule remains active and the
                        // settings were saved.
                        if (m_bisInitAppSched == false && bSaveDefaultSettings == true)
                        {
                            MessageBoxEx.Show(this, ScanEngine.Core.cResourceManager.LoadString("MASTER_SECT_30_Scheduler"),
                                                   ScanEngine.cGlobal.GetProductNameFromDesc(),
                                                   MessageBoxButtons.OK,
                                                   MessageBoxIcon.Information);
                        }

                        UpdateUI();
                    }
                    catch (Exception ex)
                    {
                        m_oUtils.WriteToFile(String.Format("{0}, {1}", this, ex.Message));
                    }
                    finally
                    {
                        // The finally block disposes of the TaskService on every exit from this
                        // block, including the early returns for an empty week and a past one-time
                        // date.
                        taskSvr.Dispose();
                        taskSvr = null;
                    }
                }

                if (bUpdateStartupSchedule)
                {
                    // The startup option is applied after the schedule work, and only when it
                    // changed.
                    TakeAction(runAtStartup);
                }
                // Both flags are cleared only when the handler runs to this point. The early
                // returns above leave them set.
                bUpdateStartupSchedule = false;
                bUpdateSchedule = false;
            }
            catch (Exception ex)
            {
                // An error in the service check or the startup step is logged, and the flags are
                // left as they were.
                m_oUtils.WriteToFile(String.Format("{0}, {1}", this, ex.Message));
            }
        }
    }
}
