using System;

namespace ASP.AspManager
{
    /// <summary>
    /// Outcome of cAspManager's ReportFalsePostive call.
    /// </summary>
    public class ReportFalsePostiveCompletedEventArgs : AspManagerCompletedEventArgs
    {
        public ReportFalsePostiveCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public delegate void ReportFalsePostiveCompletedEventHandler(object sender, ReportFalsePostiveCompletedEventArgs e);
}
