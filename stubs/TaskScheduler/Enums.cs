// Stand-in for the enums of the NuGet package TaskScheduler (namespace Microsoft.Win32.TaskScheduler)
// that the code uses. The numbers are the ones the callers rely on: ucSettings casts 1/2/3 to
// TaskTriggerType (once/daily/weekly) and reads DaysOfTheWeek as a bit mask (Sunday 1 ... Saturday 64).
using System;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskTriggerType
    {
        Event = 0,
        Time = 1,
        Daily = 2,
        Weekly = 3,
        Monthly = 4,
        MonthlyDOW = 5,
        Logon = 9,
        SessionStateChange = 11
    }

    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        AllDays = 127
    }

    public enum TaskLogonType
    {
        InteractiveToken = 3,
        Group = 4
    }

    public enum TaskRunLevel
    {
        Highest = 1
    }
}
