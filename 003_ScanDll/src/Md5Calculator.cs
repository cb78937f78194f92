/*
 * Computes the MD5 digest of a file's full contents. The file is opened read-only while other
 * processes may keep reading or writing it. CalculateMd5 hands an empty array to SafeFileHandle,
 * which opens the file through kernel32 CreateFile on Windows or a FileStream under Unix, then
 * hashes through a FileStream over that handle. Any failure leaves the empty array, so callers
 * test its length instead of catching exceptions.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Security.Cryptography;
using System.IO;

namespace ScanDll
{
    public class Md5Calculator
    {
        cLogger m_Logger;

        /// <summary>
        /// Native open used on Windows so the share mode can be Read | Write, letting a file be
        /// hashed while another process holds it open for writing.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern SafeFileHandle CreateFile(
        string lpFileName,
        PeFileReader.EFileAccess dwDesiredAccess,
        PeFileReader.EFileShare dwShareMode,
        IntPtr lpSecurityAttributes,
        PeFileReader.ECreationDisposition dwCreationDisposition,
        PeFileReader.EFileAttributes dwFlagsAndAttributes,
        IntPtr hTemplateFile);

        public Md5Calculator()
        {
            m_Logger = new cLogger();
            m_Logger.ClassName = "cMd5";
            m_Logger.Area = "ScanDLL";
            m_Logger.Logging = true;
        }

        /// <summary>
        /// Returns the 16-byte MD5 on success and a zero-length array when the file can't be opened
        /// or read.
        /// </summary>
        public byte[] CalculateMd5(string sFileName)
        {
            byte[] bRetValue = new byte[0];
            bRetValue = SafeFileHandle(bRetValue, sFileName);
            return bRetValue;
        }

        private byte[] SafeFileHandle(byte[] bReturnArray, string sFilenames)
        {
            try
            {
                // Both branches give an invalid handle rather than an exception when the file
                // can't be opened, so a single check below covers either platform.
                SafeFileHandle rawHandle = Environment.OSVersion.Platform == PlatformID.Unix ? OpenShared(sFilenames) :
                                                CreateFile(sFilenames, PeFileReader.EFileAccess.GenericRead, PeFileReader.EFileShare.Read
                                                                    | PeFileReader.EFileShare.Write, IntPtr.Zero, PeFileReader.ECreationDisposition.OpenExisting, 0, IntPtr.Zero);

                // Both flags are read, since | does not short-circuit; an unusable handle returns
                // the empty array that was passed in.
                if (rawHandle.IsClosed | rawHandle.IsInvalid)
                {
                    return bReturnArray;
                }

                FileStream stream = new FileStream(rawHandle, FileAccess.Read);
                MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
                bReturnArray = md5Provider.ComputeHash(stream);
                stream.Close();
                stream = null;
                rawHandle.Close();
                rawHandle.SetHandleAsInvalid();
            }
            catch (Exception E)
            {
                cGlobal.oLogger.WriteLog("SafeFileHandle : " + E.Message);
            }
            return bReturnArray;
        }

        /// <summary>
        /// kernel32's CreateFile is not there under Mono: the same shared read-only open through
        /// FileStream, with an invalid handle where the file can't be opened.
        /// </summary>
        private static SafeFileHandle OpenShared(string sFileName)
        {
            try
            {
                return new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite).SafeFileHandle;
            }
            catch (Exception)
            {
                // -1 is a value SafeFileHandle reports as IsInvalid, which makes the caller return
                // its empty array.
                return new SafeFileHandle(new IntPtr(-1), true);
            }
        }

        public void Dispose()
        {
            m_Logger = null;
        }
    }
}
