namespace BrowserCleaner
{
    /// <summary>
    /// Holds the log levels taken by cLogger.WriteLog(Logger.Level, ...).
    /// </summary>
    public class Logger
    {
        public enum Level
        {
            Error
        }
    }
}
