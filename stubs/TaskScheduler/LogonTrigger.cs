// Stand-in for Microsoft.Win32.TaskScheduler.LogonTrigger (NuGet package TaskScheduler): fires when a
// user logs on, from its start boundary on, so it has no next run time by the clock.
namespace Microsoft.Win32.TaskScheduler
{
    public class LogonTrigger : Trigger
    {
        public override TaskTriggerType TriggerType { get { return TaskTriggerType.Logon; } }
    }
}
