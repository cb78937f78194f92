// Stand-in for Microsoft.Win32.TaskScheduler.Trigger (NuGet package TaskScheduler): the base of a
// task's triggers. Each trigger stores itself as one element of the task's file (see TaskDefinition)
// and works out its next run time from its start boundary.
using System;
using System.Globalization;
using System.Xml;

namespace Microsoft.Win32.TaskScheduler
{
    public abstract class Trigger
    {
        public abstract TaskTriggerType TriggerType { get; }

        public DateTime StartBoundary { get; set; } = DateTime.MinValue;

        // DateTime.MinValue when the trigger never fires after 'now' by time (a logon trigger, a past one-time trigger).
        internal virtual DateTime GetNextRunTime(DateTime now)
        {
            return DateTime.MinValue;
        }

        internal virtual void WriteTo(XmlElement oNode)
        {
            oNode.SetAttribute("Type", TriggerType.ToString());
            oNode.SetAttribute("StartBoundary", StartBoundary.ToString("s", CultureInfo.InvariantCulture));
        }

        internal virtual void ReadFrom(XmlElement oNode)
        {
            StartBoundary = DateTime.ParseExact(oNode.GetAttribute("StartBoundary"), "s", CultureInfo.InvariantCulture);
        }

        internal static Trigger Create(XmlElement oNode)
        {
            Trigger oTrigger;
            switch ((TaskTriggerType)Enum.Parse(typeof(TaskTriggerType), oNode.GetAttribute("Type")))
            {
                case TaskTriggerType.Time: oTrigger = new TimeTrigger(); break;
                case TaskTriggerType.Daily: oTrigger = new DailyTrigger(); break;
                case TaskTriggerType.Weekly: oTrigger = new WeeklyTrigger(); break;
                default: oTrigger = new LogonTrigger(); break;
            }
            oTrigger.ReadFrom(oNode);
            return oTrigger;
        }
    }
}
