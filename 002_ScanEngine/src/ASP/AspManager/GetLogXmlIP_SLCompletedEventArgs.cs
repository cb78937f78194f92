using System;

namespace ASP.AspManager
{
    /// <summary>
    /// Outcome of cAspManager's GetLogXmlIP_SL call.
    /// </summary>
    public class GetLogXmlIP_SLCompletedEventArgs : AspManagerCompletedEventArgs
    {
        public GetLogXmlIP_SLCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public delegate void GetLogXmlIP_SLCompletedEventHandler(object sender, GetLogXmlIP_SLCompletedEventArgs e);
}
