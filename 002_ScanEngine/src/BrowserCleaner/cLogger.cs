/*
 * Appends one pipe-separated line per call to a text log file, holding the timestamp, area, class,
 * function and message. The overloads that take a class or function name store it in instance
 * fields before calling the single-message overload, so those names carry over to later calls that
 * omit them. Each write opens, appends to and closes the file, and any exception becomes a false
 * return. With Logging set to false, every write returns true and leaves the file untouched.
 */
using System;
using System.IO;

namespace BrowserCleaner
{
#pragma warning disable CA1063 // Implement IDisposable Correctly
    public class cLogger : System.IDisposable
    {
        private string _LogFileName;
        private string _Area;
        private string _ClassName;
        private string _FunctionName;
        private bool _Logging;
        private StreamWriter _Sw = null;

        /// <summary>
        /// Logging starts enabled, but LogFileName stays null until it is set, so a write before
        /// then throws inside the try and returns false.
        /// </summary>
        public cLogger()
        {
            try
            {
                _Logging = true;
            }
            catch {}
        }
        public string LogFileName
        {
            get { return _LogFileName; }
            set { _LogFileName = value; }
        }
        public bool Logging
        {
            get { return _Logging; }
            set { _Logging = value; }
        }
        public string Area
        {
            get { return _Area; }
            set { _Area = value; }
        }
        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }
        public string FunctionName
        {
            get { return _FunctionName; }
            set { _FunctionName = value; }
        }
        public bool WriteLog(string sFunctionName, string sMessage)
        {
            bool b = true;
            try
            {
                if (_Logging == true)
                {
                    // The name is stored rather than passed, so it stays in effect for later
                    // WriteLog(sMessage) calls until it is replaced.
                    _FunctionName = sFunctionName;
                    b = WriteLog(sMessage);
                }
            }
            catch
            {
                b = false;
            }
            return b;
        }
        public bool WriteLog(string sClassName, string sFunctionName, string sMessage)
        {
            bool b = true;
            try
            {
                if (_Logging == true)
                {
                    _ClassName = sClassName;
                    _FunctionName = sFunctionName;
                    b = WriteLog(sMessage);
                }
            }
            catch
            {
                b = false;
            }

            return b;
        }
        /// <summary>
        /// Writes the level in the function column, after the class name.
        /// </summary>
        public bool WriteLog(Logger.Level oLevel, string sClassName, string sMessage)
        {
            return WriteLog(sClassName, oLevel.ToString(), sMessage);
        }
        /// <summary>
        /// Writes the log type in the class column, before the function or step name.
        /// </summary>
        public bool WriteLog(enumLogType oLogType, string sFunctionName, string sMessage)
        {
            return WriteLog(oLogType.ToString(), sFunctionName, sMessage);
        }
        public bool WriteLog(string sMessage)
        {
            bool b = true;
            try
            {
                if (_Logging == true)
                {
                    string LogFileName = _LogFileName;
                    // A bare file name gives an empty directory, so no directory is created and
                    // the file is resolved against the current directory.
                    string logDir = Path.GetDirectoryName(_LogFileName);
                    if (string.IsNullOrEmpty(logDir) == false && Directory.Exists(logDir) == false)
                    {
                        Directory.CreateDirectory(logDir);
                    }

                    string LogLine = string.Empty;

                    // Example: Area "Scan", class "Main", function "Run" and message "started"
                    // give "<now> | Scan | Main | Run | started" plus a newline; WriteLine adds a
                    // second one, so a blank line follows each entry.
                    LogLine = DateTime.Now + " | " + _Area + " | " + _ClassName + " | " +
                        _FunctionName + " | " + sMessage + Environment.NewLine;

                    // The writer is opened and closed within each call, so the file is not held
                    // open between writes.
                    _Sw = File.AppendText(LogFileName);
                    _Sw.WriteLine(LogLine);
                    _Sw.Close();
                }
            }
            catch
            {
                b = false;
            }
            return b;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~cLogger()
        {
            Dispose(false);
        }
        // Private stuff ---------------------------------
        private void Dispose(bool disposing)
        {
            // This only has work to do when a write threw before Close ran and left _Sw holding an
            // open writer.
            if (this._Sw != null)
            {
                _Sw.Dispose();
                _Sw = null;
            }
        }
    }
#pragma warning restore CA1063 // Implement IDisposable Correctly
}
