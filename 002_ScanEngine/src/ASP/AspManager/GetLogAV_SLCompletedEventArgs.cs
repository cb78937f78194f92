using System;

namespace ASP.AspManager
{
    /// <summary>
    /// Outcome of cAspManager's GetLogAV_SL call.
    /// </summary>
    public class GetLogAV_SLCompletedEventArgs : AspManagerCompletedEventArgs
    {
        public GetLogAV_SLCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public delegate void GetLogAV_SLCompletedEventHandler(object sender, GetLogAV_SLCompletedEventArgs e);
}
