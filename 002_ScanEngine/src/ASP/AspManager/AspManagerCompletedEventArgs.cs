using System;
using System.ComponentModel;

namespace ASP.AspManager
{
    /// <summary>
    /// Outcome of one of cAspManager's calls: the service's Result and sError. Reading them after a
    /// failed call throws, with the call's exception inside, as Error holds it.
    /// </summary>
    public class AspManagerCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public AspManagerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (bool)results[0];
            }
        }

        public string sError
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (string)results[1];
            }
        }
    }
}
