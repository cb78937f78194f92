using System;

namespace ASP.AspManager
{
    /// <summary>
    /// Outcome of cAspManager's GetActivationDetails call.
    /// </summary>
    public class GetActivationDetailsCompletedEventArgs : AspManagerCompletedEventArgs
    {
        public GetActivationDetailsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState)
        {
        }
    }

    public delegate void GetActivationDetailsCompletedEventHandler(object sender, GetActivationDetailsCompletedEventArgs e);
}
