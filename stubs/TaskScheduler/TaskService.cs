// Stand-in for Microsoft.Win32.TaskScheduler.TaskService (NuGet package TaskScheduler). This machine
// has no Windows Task Scheduler, so the tasks are kept as files: one XML file per task (format in
// TaskDefinition.cs) named <task name>.xml, in the folder
// <ApplicationData>/TaskScheduler-standin/<task folder path>; the root folder "\" is that folder itself.
using System;
using System.IO;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskService : IDisposable
    {
        internal static string StoreRoot
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TaskScheduler-standin"); }
        }

        public TaskFolder RootFolder { get { return new TaskFolder(@"\"); } }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        // taskPath is a task name in the root folder or a path such as "\Folder\Name"; null when there is no such task.
        public Task GetTask(string taskPath)
        {
            int iSep = taskPath.LastIndexOf('\\');
            TaskFolder oFolder = new TaskFolder(iSep > 0 ? taskPath.Substring(0, iSep) : @"\");
            return oFolder.Tasks[taskPath.Substring(iSep + 1)];
        }

        public void Dispose() { }
    }
}
