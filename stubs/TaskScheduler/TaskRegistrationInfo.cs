// Stand-in for Microsoft.Win32.TaskScheduler.TaskRegistrationInfo (NuGet package TaskScheduler):
// who made a task and what it is for.
namespace Microsoft.Win32.TaskScheduler
{
    public class TaskRegistrationInfo
    {
        public string Author { get; set; }
        public string Description { get; set; }
    }
}
