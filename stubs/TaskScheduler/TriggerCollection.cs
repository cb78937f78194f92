// Stand-in for Microsoft.Win32.TaskScheduler.TriggerCollection (NuGet package TaskScheduler):
// the triggers of a task definition.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Win32.TaskScheduler
{
    public class TriggerCollection : IEnumerable<Trigger>
    {
        private readonly List<Trigger> _triggers = new List<Trigger>();

        public int Count { get { return _triggers.Count; } }

        public Trigger this[int index] { get { return _triggers[index]; } }

        public Trigger Add(Trigger trigger)
        {
            _triggers.Add(trigger);
            return trigger;
        }

        public IEnumerator<Trigger> GetEnumerator() { return _triggers.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
