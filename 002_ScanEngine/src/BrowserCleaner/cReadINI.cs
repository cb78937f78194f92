/*
 * Reads and writes INI entries through the Win32 profile-string functions, for the file named by
 * FileName, which every call passes. Setting FileName also picks the encoding used to decode the
 * bytes that reads return. ReadFromIni first lists the section's key names to confirm the key
 * exists, ignoring case, and only then reads the value; GetSectionNames and GetValue wrap it and
 * swallow exceptions.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
namespace BrowserCleaner
{
    public class cReadINI
    {
        private String sIniFileName;
        private System.Text.Encoding oIniEncoding;

        [DllImport("kernel32", SetLastError = true)]
        private static extern int GetPrivateProfileString(
                string lpApplicationName,
                string lpKeyName,
                string lpDefault,
                byte[] lpReturnedString,
                int nSize,
                string lpFileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        public cReadINI()
        {
            sIniFileName = string.Empty;
        }

        public string FileName
        {
            get
            {
                return sIniFileName;

            }
            set
            {
                // Only an existing file updates oIniEncoding, so switching to a missing file keeps
                // the encoding found for the previous one.
                sIniFileName = value;

                // The ANSI profile API returns ANSI bytes, also for a UTF-16 file, so only a file
                // with a UTF-8 byte order mark is read as UTF-8, and any other as the system
                // default. For a missing file, ReadFromIni falls back to the system default encoding.
                if (File.Exists(sIniFileName))
                {
                    StreamReader objReader = new StreamReader(sIniFileName, System.Text.Encoding.Default, true);
                    // CurrentEncoding reflects a byte order mark only after the reader has read,
                    // so Peek forces the detection.
                    objReader.Peek();
                    oIniEncoding = objReader.CurrentEncoding is UTF8Encoding ? objReader.CurrentEncoding : System.Text.Encoding.Default;
                    objReader.Close();
                    objReader.Dispose();
                    objReader = null;
                }
            }
        }

        /// <summary>
        /// With null for both section and key, the read returns every section name, each ended by a
        /// null character. After the trailing nulls are trimmed, the names remain separated by \0,
        /// for example "a\0b".
        /// </summary>
        public string GetSectionNames()
        {
            string sBuffer = string.Empty;

            try
            {
                ReadFromIni(null, null, ref sBuffer);
            }
            catch
            { }
            finally
            { }


            return sBuffer;

        }

        public bool GetValue(string sSection, string sKeyName, out string sValue)
        {
            bool bFound = false;
            sValue = string.Empty;

            try
            {
                bFound = ReadFromIni(sSection, sKeyName, ref sValue);
            }
            catch
            { }
            finally
            { }

            return bFound;
        }

        /// <summary>
        /// Returns true only when sKeyName is null or names a key that exists in sSection. Each
        /// call reads at most 32767 bytes. sValue is left unchanged when the stored value is empty,
        /// so a key that exists with an empty value returns true and the caller's value.
        /// </summary>
        public bool ReadFromIni(string sSection, string sKeyName, ref string sValue)
        {
            Byte[] objBuffer = new Byte[32767];
            bool retVal = false;
            int bytesRet = -1;

            try
            {
                if(oIniEncoding == null)
                {
                    oIniEncoding = System.Text.Encoding.Default;
                }

                if (sKeyName != null)
                {
                    // A null key name makes the read return the section's key names, each
                    // null-terminated. They are split on \0 and compared ignoring case, so "Name"
                    // matches "name".
                    bytesRet = GetPrivateProfileString(sSection, null, string.Empty, objBuffer, 32767, sIniFileName);
                    if (bytesRet > 0)
                    { 
                        string sFulltxt = oIniEncoding.GetString(objBuffer, 0, bytesRet).TrimEnd('\0');
                        string[] arrTxt = sFulltxt.Split('\0');

                        foreach (string item in arrTxt)
                        {
                            if (item.ToLower() == sKeyName.ToLower())
                            {
                                retVal = true;
                            }
                        }
                    }
                }
                else
                {
                    retVal = true;
                }

                if (retVal)
                {
                    bytesRet = GetPrivateProfileString(sSection, sKeyName, string.Empty, objBuffer, 32767, sIniFileName);

                    if (bytesRet > 0)
                    {
                        sValue = oIniEncoding.GetString(objBuffer, 0, bytesRet).TrimEnd('\0');
                    }
                }
            }
            catch
            { }
            finally
            { }

            return retVal;
        }

        public bool SetValue(string sSection, string sKeyName, string sValue)
        {
            bool retVal = false;

            try
            {
                // In the Win32 call, a null key deletes the whole section and a null value deletes
                // the key.
                retVal = WritePrivateProfileString(sSection, sKeyName, sValue, sIniFileName);
            }
            catch (Exception ex)
            {
                ex.GetType();
            }

            return retVal;
        }
    }
}
