/*
 * Holds the state of a running job for progress reporting: a counter and its limit, a start time,
 * and status, file and path text. Elapsed seconds, the elapsed clock string and the percentage are
 * computed on each read from StartTime, DateTime.Now, Progress and MaxLimit. StartTime must
 * therefore be set first; left at its default DateTime.MinValue, these values measure the whole
 * time since year 1.
 */
using System;

namespace BrowserCleaner
{
    public class cProgressEventArg
    {
        private long iProgress;
        private long iMaxLimit;
        private long iSecElapsed;
        private string sTimeElapsed;
        private string sCustomStatus;
        private string sFileName;
        private string sPath;
        private DateTime dtStartTime;
        public cProgressEventArg()
        {
            sTimeElapsed = string.Empty;
            sCustomStatus = string.Empty;
            sFileName = string.Empty;
            sPath = string.Empty;
        }
        public long Progress
        {
            get { return iProgress; }
            set { iProgress = value; }
        }

        public long SecElapsed
        {
            get
            {
                // The cast truncates toward zero, so 59.9 seconds reads as 59.
                iSecElapsed = (long)DateTime.Now.Subtract(dtStartTime).TotalSeconds;
                return iSecElapsed; 
            }
        }

        public string TimpElapsed
        {
            get
            {
                TimeSpan objTspan = DateTime.Now.Subtract(dtStartTime);
                // Only the Hours component is shown, so whole days are dropped: 26 h 5 min 9 s
                // reads as 02:05:09.
                sTimeElapsed = objTspan.Hours.ToString("00") + ":" + objTspan.Minutes.ToString("00") + ":" + objTspan.Seconds.ToString("00");
                return sTimeElapsed; 
            }
        }

        public string CustomStatus
        {
            get
            {
                return sCustomStatus;
            }
            set
            {
                sCustomStatus = value;
            }
        }
        public DateTime StartTime
        {
            get
            {
                return dtStartTime;
            }
            set
            {
                dtStartTime = value;
            }
        }
        
        public int ProgressPercentage
        {
            get
            {
                if (iMaxLimit != 0)
                {
                    // Integer arithmetic truncates: 37 of 200 gives 3700 / 200 = 18. Nothing
                    // clamps the result, so a Progress above MaxLimit gives more than 100.
                    return (int)((iProgress * 100) / iMaxLimit);
                }
    
                return 0;
            }
        }

        public long MaxLimit
        {
            get
            {
                return iMaxLimit;
            }
            set 
            {
                iMaxLimit = value;
            }
        }
        public string FileName
        {
            get
            {
                return sFileName;
            }
            set
            {
                sFileName = value;
            }
        }
        public string Path
        {
            get
            {
                return sPath;
            }
            set
            {
                sPath = value;
            }
        }
    }
}
