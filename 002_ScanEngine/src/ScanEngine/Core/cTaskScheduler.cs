using System;
using System.ServiceProcess;
using Microsoft.Win32.TaskScheduler;

namespace ScanEngine.Core
{
    /// <summary>
    /// Turns the schedule chosen in the settings screen into Task Scheduler triggers, and checks,
    /// deletes and reports on the Task Scheduler service and its tasks.
    /// </summary>
    public class cTaskScheduler
    {
        /// <summary>
        /// The start time of the daily and weekly triggers; callers set it before CreateSchedule.
        /// </summary>
        public static DateTime timePicker;

        /// <summary>
        /// The schedule to build: b_Daily, b_Weekly and b_Once each add their trigger, b_NoTask adds none.
        /// </summary>
        public class TriggerSettings
        {
            public class cDaily
            {
                // Days between two runs of the daily trigger.
                public ushort Interval = 1;
            }

            public class cWeekly
            {
                // Index 0 is Monday, 1 Tuesday ... 6 Sunday.
                public bool[] DaysOfWeek = new bool[7];
            }

            public class cOneTimeOnly
            {
                public bool Active;
                public DateTime Date;
            }

            public bool b_Daily;
            public bool b_Weekly;
            public bool b_Once;
            public bool b_NoTask;
            // The day mask of the weekly schedule as the caller stores it (Sunday 1, Monday 2 ... Saturday 64).
            public int iWeekCount;
            public cDaily Daily = new cDaily();
            public cWeekly Weekly = new cWeekly();
            public cOneTimeOnly OneTimeOnly = new cOneTimeOnly();
        }

        /// <summary>
        /// Adds to td the triggers that oTrigger asks for; triggers already in td stay. Returns true
        /// when td then holds at least one trigger, so it can be registered.
        /// </summary>
        public bool CreateSchedule(ref TriggerSettings oTrigger, ref TaskDefinition td, bool bStartWhenAvailable)
        {
            if (oTrigger.b_NoTask)
                return false;
            if (oTrigger.b_Daily)
            {
                DailyTrigger oDaily = new DailyTrigger();
                oDaily.StartBoundary = timePicker;
                oDaily.DaysInterval = (short)oTrigger.Daily.Interval;
                td.Triggers.Add(oDaily);
            }
            if (oTrigger.b_Weekly)
            {
                DaysOfTheWeek eDays = 0;
                for (int i = 0; i < 7; i++)
                {
                    // Monday (index 0) is bit 2, ..., Saturday (index 5) bit 64, Sunday (index 6) bit 1.
                    if (oTrigger.Weekly.DaysOfWeek[i]) { eDays |= (DaysOfTheWeek)(1 << ((i + 1) % 7)); }
                }
                if (eDays != 0)
                {
                    WeeklyTrigger oWeekly = new WeeklyTrigger();
                    oWeekly.StartBoundary = timePicker;
                    oWeekly.DaysOfWeek = eDays;
                    td.Triggers.Add(oWeekly);
                }
            }
            if (oTrigger.b_Once && oTrigger.OneTimeOnly.Active)
            {
                TimeTrigger oOnce = new TimeTrigger();
                oOnce.StartBoundary = oTrigger.OneTimeOnly.Date;
                td.Triggers.Add(oOnce);
            }
            // A run missed while the machine was off starts as soon as it can.
            td.Settings.StartWhenAvailable = bStartWhenAvailable;
            return td.Triggers.Count > 0;
        }

        /// <summary>
        /// Registers the scheduled scan's task (named as the settings screen names it) that runs
        /// the program (cGlobal.GetStartupDataFilePath) with sArgs, on the schedule of iCode, a key
        /// of AppManager's frequency list: 65536 every day at 12:00 AM, 98304 every week at 4:00 PM
        /// (on today's weekday), 114688 every month at 3:30 PM (as the settings screen's monthly
        /// choice: one run on a date, a month from today), 131072 every quarter hour, 4 times.
        /// Any other code registers nothing.
        /// </summary>
        public void ApplySchedule(int iCode, string sArgs)
        {
            TriggerSettings oTrigger = new TriggerSettings();
            using (TaskService oTaskService = new TaskService())
            {
                TaskDefinition td = oTaskService.NewTask();
                td.RegistrationInfo.Author = Environment.UserName;
                td.RegistrationInfo.Description = cGlobal.GetScheduledScanTaskName();
                td.Principal.LogonType = TaskLogonType.InteractiveToken;
                if (Environment.OSVersion.Version.Major > 5)
                {
                    td.Principal.RunLevel = TaskRunLevel.Highest;
                }
                switch (iCode)
                {
                    case 65536:
                        timePicker = DateTime.Today;
                        oTrigger.b_Daily = true;
                        break;
                    case 98304:
                        timePicker = DateTime.Today.AddHours(16);
                        oTrigger.b_Weekly = true;
                        oTrigger.Weekly.DaysOfWeek[((int)DateTime.Today.DayOfWeek + 6) % 7] = true;
                        break;
                    case 114688:
                        oTrigger.b_Once = oTrigger.OneTimeOnly.Active = true;
                        oTrigger.OneTimeOnly.Date = DateTime.Today.AddMonths(1).AddHours(15.5);
                        break;
                    case 131072:
                        // CreateSchedule keeps the triggers td already holds.
                        for (int i = 1; i <= 4; i++)
                        {
                            td.Triggers.Add(new TimeTrigger { StartBoundary = DateTime.Now.AddMinutes(15 * i) });
                        }
                        break;
                }
                if (CreateSchedule(ref oTrigger, ref td, false))
                {
                    td.Actions.Add(new ExecAction(cGlobal.GetStartupDataFilePath(), sArgs, null));
                    oTaskService.RootFolder.RegisterTaskDefinition(cGlobal.GetScheduledScanTaskName(), td);
                }
            }
        }

        /// <summary>
        /// Deletes the task of that name from the root folder; nothing happens when there is none.
        /// </summary>
        public void DeleteSchedule(string sTaskName)
        {
            using (TaskService oTaskService = new TaskService())
            {
                if (oTaskService.GetTask(sTaskName) != null)
                {
                    oTaskService.RootFolder.DeleteTask(sTaskName);
                }
            }
        }

        /// <summary>
        /// The state of the Task Scheduler service; Stopped when it can't be queried (not installed).
        /// Where the platform has no service control at all (Mono: NotImplementedException) the
        /// tasks are kept by the TaskService stand-in, which needs no service: Running.
        /// </summary>
        public static ServiceControllerStatus GetSchedulerServiceStatus()
        {
            try
            {
                using (ServiceController oService = new ServiceController(cGlobal.SR_TASKSCHEDULER))
                {
                    return oService.Status;
                }
            }
            catch (NotImplementedException)
            {
                return ServiceControllerStatus.Running;
            }
            catch (Exception)
            {
                return ServiceControllerStatus.Stopped;
            }
        }

        /// <summary>
        /// True when the Task Scheduler service runs, so tasks can be used.
        /// </summary>
        public bool IsSchedulerService()
        {
            return GetSchedulerServiceStatus() == ServiceControllerStatus.Running;
        }
    }
}
