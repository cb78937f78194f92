// Stand-in for Microsoft.Win32.TaskScheduler.TimeTrigger (NuGet package TaskScheduler): fires once,
// at its start boundary.
using System;

namespace Microsoft.Win32.TaskScheduler
{
    public class TimeTrigger : Trigger
    {
        public override TaskTriggerType TriggerType { get { return TaskTriggerType.Time; } }

        internal override DateTime GetNextRunTime(DateTime now)
        {
            return StartBoundary > now ? StartBoundary : DateTime.MinValue;
        }
    }
}
