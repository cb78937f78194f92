// Stand-in for Microsoft.Win32.TaskScheduler.TaskSettings (NuGet package TaskScheduler):
// how a task runs. Enabled is the task's enabled state (Task.Enabled reads and writes it).
using System.Diagnostics;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskSettings
    {
        public bool Enabled { get; set; } = true;
        public ProcessPriorityClass Priority { get; set; } = ProcessPriorityClass.BelowNormal;
        public bool DisallowStartIfOnBatteries { get; set; } = true;
        public bool StopIfGoingOnBatteries { get; set; } = true;
        public bool StartWhenAvailable { get; set; }
    }
}
