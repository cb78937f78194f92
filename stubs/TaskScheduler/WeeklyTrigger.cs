// Stand-in for Microsoft.Win32.TaskScheduler.WeeklyTrigger (NuGet package TaskScheduler): fires at the
// time of day of its start boundary on each day set in DaysOfWeek, from the start boundary on.
using System;
using System.Xml;

namespace Microsoft.Win32.TaskScheduler
{
    public class WeeklyTrigger : Trigger
    {
        public DaysOfTheWeek DaysOfWeek { get; set; } = DaysOfTheWeek.Sunday;

        public override TaskTriggerType TriggerType { get { return TaskTriggerType.Weekly; } }

        internal override DateTime GetNextRunTime(DateTime now)
        {
            DateTime dtFrom = StartBoundary > now ? StartBoundary : now;
            for (int i = 0; i <= 7; i++)
            {
                DateTime dtRun = dtFrom.Date.AddDays(i) + StartBoundary.TimeOfDay;
                if (dtRun > now && dtRun >= StartBoundary && ((int)DaysOfWeek & (1 << (int)dtRun.DayOfWeek)) != 0)
                    return dtRun;
            }
            return DateTime.MinValue;
        }

        internal override void WriteTo(XmlElement oNode)
        {
            base.WriteTo(oNode);
            oNode.SetAttribute("DaysOfWeek", DaysOfWeek.ToString());
        }

        internal override void ReadFrom(XmlElement oNode)
        {
            base.ReadFrom(oNode);
            DaysOfWeek = (DaysOfTheWeek)Enum.Parse(typeof(DaysOfTheWeek), oNode.GetAttribute("DaysOfWeek"));
        }
    }
}
