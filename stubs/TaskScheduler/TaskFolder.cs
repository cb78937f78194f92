// Stand-in for Microsoft.Win32.TaskScheduler.TaskFolder (NuGet package TaskScheduler): a folder of
// tasks, kept as a directory under TaskService.StoreRoot holding one <name>.xml per task. Task names
// are matched without regard to case, as Windows does.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskFolder
    {
        public string Path { get; }

        public TaskCollection Tasks { get { return new TaskCollection(this); } }

        internal TaskFolder(string sPath)
        {
            Path = sPath;
        }

        internal string Directory
        {
            get { return System.IO.Path.Combine(TaskService.StoreRoot, Path.Trim('\\').Replace('\\', System.IO.Path.DirectorySeparatorChar)); }
        }

        // The file of the task with this name, whatever its case; null when there is none.
        internal string FindFile(string sName)
        {
            if (!System.IO.Directory.Exists(Directory))
                return null;
            return System.IO.Directory.GetFiles(Directory, "*.xml")
                .FirstOrDefault(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), sName, StringComparison.OrdinalIgnoreCase));
        }

        // Saves the definition under this name, replacing a task of the same name.
        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            DeleteTask(path);
            System.IO.Directory.CreateDirectory(Directory);
            definition.Save(System.IO.Path.Combine(Directory, path + ".xml"));
            return Tasks[path];
        }

        public void DeleteTask(string name)
        {
            string sFile = FindFile(name);
            if (sFile != null)
                File.Delete(sFile);
        }
    }
}
