/*
 * Two static helpers that catch every exception, report its message through
 * cBrowserCleanerGlobal.oLogger and still return what they have. One picks the shared profile
 * folder from an environment variable by Windows version. The other collects every file path under
 * a folder tree into the caller's list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BrowserCleaner
{
    public static class cCommon
    {
        #region Public Methods

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the test reads as (5.1 or 5.2) or 6.0 and
        /// takes ALLUSERSPROFILE; any other version, for example 6.1, takes PUBLIC. The returned
        /// value is the variable's text as is, or empty if reading it throws.
        /// </summary>
        public static string Get_CommonDesktopDir()
        {
            string sDesktopPath = string.Empty;

            try
            {
                OperatingSystem osInfo = Environment.OSVersion;
                if (osInfo.Version.Major == 5 && (osInfo.Version.Minor == 1 || osInfo.Version.Minor == 2)
                        || osInfo.Version.Major == 6 && osInfo.Version.Minor == 0) // Windows XP & Windows Vista
                {
                    sDesktopPath = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
                }
                else // Windows 7, Windows Server 2008 R2
                {
                    sDesktopPath = Environment.GetEnvironmentVariable("PUBLIC");
                }
            }
            catch (Exception ex)
            {
                string szMessage = ex.Message;
                cBrowserCleanerGlobal.oLogger.WriteLog("", "", szMessage);
            }
            return sDesktopPath;
        }

        /// <summary>
        /// Walks depth-first, adding a folder's files before descending into its subfolders. A
        /// failure in one subfolder is caught inside that call, so its parent goes on with the
        /// remaining siblings. The returned list is the same object passed by ref.
        /// </summary>
        public static List<string> GetFilesList(string sDir, ref List<string> files)
        {
            try
            {
                if (Directory.Exists(sDir))
                {
                    foreach (string f in Directory.GetFiles(sDir))
                    {
                        files.Add(f);
                    }
                    foreach (string d in Directory.GetDirectories(sDir))
                    {
                        GetFilesList(d, ref files);
                    }
                }
            }
            catch (Exception ex)
            {
                string szMessage = ex.Message;
                cBrowserCleanerGlobal.oLogger.WriteLog("", "", szMessage);
            }
            return files;
        }
        #endregion
    }
}
