// Stand-in for Microsoft.Win32.TaskScheduler.TaskPrincipal (NuGet package TaskScheduler):
// the account a task runs as, and with which rights.
namespace Microsoft.Win32.TaskScheduler
{
    public class TaskPrincipal
    {
        public TaskLogonType LogonType { get; set; }
        public TaskRunLevel RunLevel { get; set; }
        public string GroupId { get; set; }
    }
}
