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
