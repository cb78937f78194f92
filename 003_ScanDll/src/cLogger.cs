/*
 * Appends timestamped log entries to a file named by cGlobal.LogFileName inside the log directory,
 * creating that directory when needed. Each entry carries the Area, ClassName and current method
 * name set on the instance. Logging can be switched off through Logging, and every write failure
 * is swallowed and reported only as a false return.
 */
using System;
using System.IO;

namespace ScanDll
{
    public class cLogger : IDisposable
    {
        string _logPath;
        string m_ClassName;
        string m_MethodName;
        bool m_LogFlag;
        string m_Area;
        private StreamWriter m_StreamWriter;

        #region construtor / destructors
        public cLogger()
        {
            // A failure while reading cGlobal.LogPath is swallowed, so the object is still usable
            // with logging on. The path is stored as it is, without the trailing-backslash rule of
            // the LogPath setter.
            try
            {
                m_LogFlag = true;
                _logPath = cGlobal.LogPath;
            }
            catch { }
        }

        ~cLogger()
        {
            Dispose(false);
        }
        #endregion

        #region properties
        public string LogPath
        {
            get { return _logPath; }
            // Appends a missing backslash, e.g. C:\logs becomes C:\logs\. An empty value has no
            // last character, so the index is -1 and the setter throws.
            set
            {
                _logPath = value;
                if (_logPath[_logPath.Length - 1].ToString() != @"\")
                    _logPath += @"\";
            }
        }

        public bool Logging
        {
            get { return m_LogFlag; }
            set { m_LogFlag = value; }
        }

        public string Area
        {
            get { return m_Area; }
            set { m_Area = value; }
        }
        
        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        public string FunctionName
        {
            get { return m_MethodName; }
            set { m_MethodName = value; }
        }
        #endregion

        #region functions
        public bool WriteLog( string sFunctionName, string sMessage)
        {
            bool boolRetValue = true;
            try
            {
                if (m_LogFlag)
                {
                    // The name stays in the field, so later single-argument calls are stamped with
                    // it until it is changed again.
                    m_MethodName = sFunctionName;
                    boolRetValue = WriteLog(sMessage);
                }
            }
            catch { boolRetValue = false; }

            return boolRetValue;
        }

        public bool WriteLog( string sMessage )
        {
            bool boolRetValue = true;
            try
            {
                if (m_LogFlag)
                {
                    string strLogFile = Path.Combine(_logPath, cGlobal.LogFileName);
                    if (!Directory.Exists(_logPath))
                        Directory.CreateDirectory(_logPath);

                    string sLogs = string.Empty;
                    // Entry layout: time :Area :ClassName :MethodName :message. WriteLine adds a
                    // second line break, so each entry is followed by a blank line.
                    sLogs = DateTime.Now + " :" + m_Area + " :" + m_ClassName + " :" + m_MethodName + " :" + sMessage + System.Environment.NewLine;
                    // The file is opened, appended and closed on each call, so no handle stays
                    // open between entries.
                    m_StreamWriter = System.IO.File.AppendText(strLogFile);
                    m_StreamWriter.WriteLine(sLogs);
                    m_StreamWriter.Close();
                }
            }
            catch { boolRetValue = false; }

            // False only when an exception was caught; with logging disabled the method does
            // nothing and still returns true.
            return boolRetValue;
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Dispose
        private void Dispose(bool isDisposing)
        {
            // After a normal write the field still holds the writer that was already closed, and
            // disposing it again has no further effect.
            if (m_StreamWriter != null)
            {
                m_StreamWriter.Dispose();
                m_StreamWriter = null;
            }
        }
        #endregion
    }
}
