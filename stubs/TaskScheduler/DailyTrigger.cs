// Stand-in for Microsoft.Win32.TaskScheduler.DailyTrigger (NuGet package TaskScheduler): fires at the
// time of day of its start boundary, every DaysInterval days from it.
using System;
using System.Xml;

namespace Microsoft.Win32.TaskScheduler
{
    public class DailyTrigger : Trigger
    {
        public short DaysInterval { get; set; } = 1;

        public override TaskTriggerType TriggerType { get { return TaskTriggerType.Daily; } }

        internal override DateTime GetNextRunTime(DateTime now)
        {
            if (StartBoundary > now)
                return StartBoundary;
            int iPeriods = (int)Math.Floor((now - StartBoundary).TotalDays / DaysInterval) + 1;
            return StartBoundary.AddDays(iPeriods * DaysInterval);
        }

        internal override void WriteTo(XmlElement oNode)
        {
            base.WriteTo(oNode);
            oNode.SetAttribute("DaysInterval", DaysInterval.ToString());
        }

        internal override void ReadFrom(XmlElement oNode)
        {
            base.ReadFrom(oNode);
            DaysInterval = short.Parse(oNode.GetAttribute("DaysInterval"));
        }
    }
}
