using System;

namespace ASP.AspManager
{
    /// <summary>
    /// Outcome of cAspManager's GetLogXmlIP call.
    /// </summary>
    public class GetLogXmlIPCompletedEventArgs : AspManagerCompletedEventArgs
    {
        public GetLogXmlIPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }
}
