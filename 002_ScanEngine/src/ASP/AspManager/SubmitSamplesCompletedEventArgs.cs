using System;
using System.ComponentModel;

namespace ASP.AspManager
{
    /// <summary>
    /// Completion of cAspManager's SubmitSamples call (only the synchronous SubmitSamples is made,
    /// so nothing raises it).
    /// </summary>
    public class SubmitSamplesCompletedEventArgs : AsyncCompletedEventArgs
    {
        public SubmitSamplesCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    public delegate void SubmitSamplesCompletedEventHandler(object sender, SubmitSamplesCompletedEventArgs e);
}
