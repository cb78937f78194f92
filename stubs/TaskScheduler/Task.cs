// Stand-in for Microsoft.Win32.TaskScheduler.Task (NuGet package TaskScheduler): a registered task,
// read from its file. Changing Enabled rewrites the file; other changes to Definition are kept only
// when the definition is registered again (TaskFolder.RegisterTaskDefinition).
using System;

namespace Microsoft.Win32.TaskScheduler
{
    public class Task
    {
        private readonly string _file;

        public TaskFolder Folder { get; }
        public string Name { get; }
        public TaskDefinition Definition { get; }

        internal Task(TaskFolder oFolder, string sFile)
        {
            Folder = oFolder;
            _file = sFile;
            Name = System.IO.Path.GetFileNameWithoutExtension(sFile);
            Definition = TaskDefinition.Load(sFile);
        }

        public string Path
        {
            get { return Folder.Path.TrimEnd('\\') + @"\" + Name; }
        }

        public bool Enabled
        {
            get { return Definition.Settings.Enabled; }
            set
            {
                Definition.Settings.Enabled = value;
                Definition.Save(_file);
            }
        }

        // The earliest time a trigger fires after now; DateTime.MinValue when none will (disabled, logon-only or past).
        public DateTime NextRunTime
        {
            get
            {
                DateTime dtNow = DateTime.Now;
                DateTime dtNext = DateTime.MinValue;
                if (!Enabled)
                    return dtNext;
                foreach (Trigger oTrigger in Definition.Triggers)
                {
                    DateTime dtRun = oTrigger.GetNextRunTime(dtNow);
                    if (dtRun != DateTime.MinValue && (dtNext == DateTime.MinValue || dtRun < dtNext))
                        dtNext = dtRun;
                }
                return dtNext;
            }
        }
    }
}
