// Stand-in for Microsoft.Win32.TaskScheduler.ActionCollection (NuGet package TaskScheduler):
// the actions of a task definition.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Win32.TaskScheduler
{
    public class ActionCollection : IEnumerable<Action>
    {
        private readonly List<Action> _actions = new List<Action>();

        public int Count { get { return _actions.Count; } }

        public Action this[int index] { get { return _actions[index]; } }

        public Action Add(Action action)
        {
            _actions.Add(action);
            return action;
        }

        public IEnumerator<Action> GetEnumerator() { return _actions.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
