// Stand-in for Microsoft.Win32.TaskScheduler.TaskCollection (NuGet package TaskScheduler): the tasks
// of one folder, read from its directory each time it is listed.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskCollection : IEnumerable<Task>
    {
        private readonly TaskFolder _folder;

        internal TaskCollection(TaskFolder oFolder)
        {
            _folder = oFolder;
        }

        public int Count { get { return this.Count<Task>(); } }

        // null when the folder holds no task of that name.
        public Task this[string name]
        {
            get
            {
                string sFile = _folder.FindFile(name);
                return sFile == null ? null : new Task(_folder, sFile);
            }
        }

        public IEnumerator<Task> GetEnumerator()
        {
            if (!Directory.Exists(_folder.Directory))
                return Enumerable.Empty<Task>().GetEnumerator();
            return Directory.GetFiles(_folder.Directory, "*.xml").OrderBy(f => f)
                .Select(f => new Task(_folder, f)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
