using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Permissions;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Configuration;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;
using System.Management;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Threading;
using ScanEngine.Core;
using ScanEngine.Utils;
using System.Globalization;
using System.ServiceProcess;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System.Data;
using System.Data.SQLite;
using System.Xml.Linq;

namespace ScanEngine.Utils
{

    [FileIOPermissionAttribute(SecurityAction.Demand, Unrestricted = true, AllFiles = FileIOPermissionAccess.AllAccess)]
    public class CUtils
    {
        /// <summary>
        /// Cache for MacAddress; it is filled on first read and refilled on any later read while it
        /// is still null or empty.
        /// </summary>
        private string _sMAC;
        /// <summary>
        /// Regex that IsPECheckForFiles matches lowercased paths against; the constructor sets it
        /// to an empty string.
        /// </summary>
        private string m_PERegexPattern;
        /// <summary>
        /// Regex used by MatchesPathPattern; it also starts as an empty string.
        /// </summary>
        private string regex_html;

        public System.Timers.Timer AutoHandleTimer;
        /// <summary>
        /// Static, so one lock is shared by every CUtils instance; GetRegistryExtWithValue holds it
        /// for the whole enumeration.
        /// </summary>
        public static object oLockObject = new object();

        /// <summary>
        /// Per-instance generator; GetTempExtPathWithRandID draws folder names from it.
        /// </summary>
        public Random oRandom;
        /// <summary>
        /// Cache for GetSystemInfo, refilled in the same way as _sMAC whenever it is still null or
        /// empty.
        /// </summary>
        private string _sgsInfo;

        public CUtils()
        {
            // The timer is only constructed here; it is neither configured nor started in this
            // constructor.
            AutoHandleTimer = new System.Timers.Timer();
            m_PERegexPattern = string.Empty;
            regex_html = string.Empty;
            oRandom = new Random();
        }

        public string MacAddress
        {
            get
            {

                // IsNullOrEmpty rather than a null check means a failed lookup, which returns an
                // empty string, is retried on the next read instead of being cached.
                if (string.IsNullOrEmpty(_sMAC))
                {

                    // Resolves the local machine by name, so the MAC reported is the one ARP
                    // returns for this host's first resolved address.
                    _sMAC = getMACAddress(Environment.MachineName);

                }

                return _sMAC;
            }
        }

        public string GetSystemInfo
        {
            get
            {
                // Same lazy pattern as MacAddress: an empty result from getNodeInfo leaves the
                // cache empty and the next read queries DNS again.
                if (string.IsNullOrEmpty(_sgsInfo))
                {
                    _sgsInfo = getNodeInfo(Environment.MachineName);
                }
                return _sgsInfo;
            }
        }

       

        /// <summary>
        /// Returns the Mac address from remote IP further can be used for getting info from it
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public string getMACAddress(string nodeName)
        {
            // Resolves the host name by DNS, asks ARP for the hardware address of the first
            // resolved address, and formats the six bytes as hyphen-separated uppercase hex, e.g.
            // bytes 00 1A 2B 3C 4D 5E become "00-1A-2B-3C-4D-5E".
            try
            {
                //Gets the Ip addresses for the given name exceptions if not found true

                IPHostEntry ipHostEntry = null;
                // A name that fails to resolve returns an empty string at once and is not logged;
                // only failures after resolution reach the outer catch and its log line.
                try
                {
                    ipHostEntry = Dns.GetHostByName(nodeName);
                }
                catch (System.Exception )
                {
                    return string.Empty;
                }
                //Gets the list of all IPaddress to the remote server by name 
                IPAddress[] addrList = ipHostEntry.AddressList;
                // Six bytes is the buffer SendARP fills; the length is passed by reference and the
                // formatting below always reads all six bytes.
                byte[] macAddress = new byte[6];
                int macAddrLen = macAddress.Length;
                // Only addrList[0] is used; IPAddress.Address yields an IPv4 address as an
                // integer, and any exception from this line lands in the outer catch, which logs
                // and returns an empty string.
                cWin32APIs.SendARP((int)addrList[0].Address, 0, macAddress, ref macAddrLen);
                return BitConverter.ToString(macAddress, 0, 6);
            }
            catch (System.Exception sendArpEe)
            {
                this.WriteToFile(string.Format("Error [getMACAddress_3] : Machine Name {0}, Message  {1}", nodeName, sendArpEe.Message));
                return string.Empty;
            }
        }



        public string getNodeInfo(string nodeName)
        {

            // Slot 0 holds the name, slot 1 the address list and slot 2 the MAC; String.Join turns
            // a null slot into an empty segment.
            string[] infoArray = new string[3];
            //Get m/c name
            try
            {
                infoArray[0] = nodeName;
                //Gets the Ip addresses for the given name exceptions if not found true

                IPHostEntry ipHostEntry = null;
                try
                {
                    ipHostEntry = Dns.GetHostByName(nodeName);
                }
                catch (System.Exception)
                {
                    // As in getMACAddress, a DNS failure returns an empty string without logging,
                    // which also leaves the GetSystemInfo cache empty.
                    return string.Empty;
                }
                //Gets the list of all IPaddress to the remote server by name 
                IPAddress[] addrList = ipHostEntry.AddressList;
                // Each address is appended with a "; " separator, so slot 1 grows as "a; b; " for
                // two addresses.
                foreach (IPAddress tAddress in addrList)
                {
                    infoArray[1] += tAddress.ToString() + "; ";
                }
                if (infoArray[1].EndsWith(";"))
                    infoArray[1] = infoArray[1].Substring(0, infoArray[1].Length - 1);
                byte[] macAddress = new byte[6];
                int macAddrLen = macAddress.Length;
                // Only the first address is sent to ARP even when several were listed above.
                cWin32APIs.SendARP((int)addrList[0].Address, 0, macAddress, ref macAddrLen);
                string macAddy = BitConverter.ToString(macAddress, 0, 6);

                infoArray[2] = macAddy;


                string sFullString = String.Join("_", infoArray);

                return sFullString;
            }
            catch (System.Exception getMACAddressEe)
            {
                this.WriteToFile(string.Format("Error [getNodeInfo] : Machine Name {0}, Message  {1}", nodeName, getMACAddressEe.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Get Unique File Signature for the specified file
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public string getFileSign(string filepath)
        {
            // Pass-through kept so callers using either name get the same native CRC signature.
            return getNewFileSign(filepath);
        }

        /// <summary>
        /// Asks the native signature routine to write into a 520-character buffer and returns
        /// whatever text it left there; any exception is swallowed without logging, so failure
        /// returns an empty string.
        /// </summary>
        public string getNewFileSign(string filepath)
        {
            StringBuilder _filepath = new StringBuilder();
            // The path is copied into a StringBuilder because the native call takes a mutable
            // character buffer rather than a string.
            _filepath.Append(filepath.ToCharArray());
            StringBuilder buffer = new StringBuilder(520);

            try
            {
                cWin32APIs.GetCRCSigNature(_filepath, ref buffer);
            }

            catch (Exception)
            {
            }
            finally
            {
                _filepath = null;
            }
            return buffer.ToString();
        }


        /// <summary>
        /// Generates unmanaged Hash value with CRC32
        /// </summary>
        /// <param name="sInput"></param>
        /// <returns></returns>
        public ulong getUnmanagedFileCrc(string sInput)
        {
            // Hashes the string's characters natively, passing the character count rather than a
            // byte count; a null input throws on Length inside the try, is logged, and the method
            // returns 0.
            try
            {
                return cWin32APIs.GetStringHash(sInput, (uint)sInput.Length);
            }

            catch (Exception ex)
            {
                WriteToFile(string.Format("Error [getUnmanagedFileCrc] : Utils : {0} : Message : {1}", this, ex.Message));
            }
            // 0 is the failure value, so callers cannot tell a failed hash from a string that
            // hashes to 0.
            return 0;
        }

        /// <summary>
        /// Streams the file through MD5 and returns the 16-byte digest as 32 lowercase hex
        /// characters; the file is opened with ReadWrite sharing so files other processes are
        /// writing can still be hashed.
        /// </summary>
        public string getMD5(String sFilepath)
        {
            try
            {
                FileStream file = new FileStream(sFilepath, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();
                StringBuilder sb = new StringBuilder(33);
                for (int i = 0; i < retVal.Length; i++)
                {
                    // Convert.ToString(b, 16) drops leading zeros, so PadLeft keeps each byte two
                    // characters wide: byte 0x0A gives "a", padded to "0a".
                    sb.Append(System.Convert.ToString(retVal[i], 16).PadLeft(2, '0'));
                }
                retVal = null;
                return sb.ToString();
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Error : [getMD5] :Filepath: {0} Message : {1}", sFilepath, ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Computes SHA-1, whose 20-byte digest gives 40 lowercase hex characters; the builder's
        /// 33-character capacity is only a starting size and grows as needed.
        /// </summary>
        public string getSha128(string sFilepath)
        {
            try
            {
                FileStream file = new FileStream(sFilepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                System.Security.Cryptography.SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                byte[] retVal = sha1.ComputeHash(file);
                file.Close();
                StringBuilder sb = new StringBuilder(33);
                for (int i = 0; i < retVal.Length; i++)
                {
                    // Same per-byte padding as getMD5, so every byte contributes exactly two
                    // characters.
                    sb.Append(System.Convert.ToString(retVal[i], 16).PadLeft(2, '0'));
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Error : [getSHA128] : Filepath: {0} Message : {1}", sFilepath, ex.Message));
                // On failure an empty string is returned.
                return string.Empty;
            }
        }

        /// <summary>
        /// Overload for callers that do not need the file size; the size is discarded.
        /// </summary>
        public cEnums.eFileType isFilePE(string sPath)
        {
            long nSize = 0;
            return isFilePE(sPath, out nSize);
        }

        /// <summary>
        /// Checks whether the file exists or not and check for its PE type by reading first 2 characters.
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="nSize"></param>
        /// <returns></returns>
        public cEnums.eFileType isFilePE(string sPath, out long nSize)
        {
            // Size is reset first so the out value is 0 if the open fails; if a later step fails,
            // it keeps the length already read.
            nSize = 0;
            FileStream fopen = null;
            try
            {
                // ReadWrite sharing lets files held open by other processes still be classified.
                fopen = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                nSize = fopen.Length;
                byte[] @sbyte = new byte[2];
                // Only the first two bytes are read; for a file shorter than two bytes the missing
                // bytes stay 0 and cannot match "MZ".
                fopen.Read(@sbyte, 0, 2);
                fopen.Close();
                fopen.Dispose();
                ASCIIEncoding temp = new ASCIIEncoding();
                string Value = temp.GetString(@sbyte);
                @sbyte = null;
                // ToUpper makes the header test case-insensitive, so a file starting with "mz"
                // also counts as PE.
                if (Value.ToUpper() != "MZ")
                {
                    // Files without the header are then tested by path against the extension
                    // pattern, giving three outcomes: PE by header, PE_BY_EXT by extension, or
                    // NONPE.
                    if (IsPECheckForFiles(sPath))
                    {
                        return cEnums.eFileType.PE_BY_EXT;
                    }
                    return cEnums.eFileType.NONPE;
                }
                return cEnums.eFileType.PE;
            }
            catch (System.Exception ex)
            {
                this.WriteToFile(string.Format("Error [isFilePE] : Filename {0}, Message  {1}", sPath, ex.Message));

                // Any failure, including a missing or locked file, is logged and reported as NONPE
                // rather than thrown.
                return cEnums.eFileType.NONPE;
            }

        }

        /// <summary>
        /// Checks for Regex matches based on file extension.
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        private bool IsPECheckForFiles(string sPath)
        {
            // The path is lowercased before matching, so m_PERegexPattern has to be written in
            // lowercase to match; ConvertListToRegexPattern builds this kind of anchored extension
            // pattern.
            return Regex.IsMatch(sPath.ToLower(), m_PERegexPattern);
        }

        /// <summary>
        /// Same lowercasing rule as IsPECheckForFiles, applied with regex_html instead.
        /// </summary>
        internal bool MatchesPathPattern(string sPath)
        {
            return Regex.IsMatch(sPath.ToLower(), regex_html);
        }






        /// <summary>
        /// Creates a Shortcut File
        /// Not Used
        /// </summary>
        /// <param name="shortcutDir"></param>
        /// <param name="shortcutName"></param>
        /// <param name="TargetPath"></param>
        private void CreateShortcut(String shortcutDir, String shortcutName, String TargetPath, string Description, string IconPath)
        {
            // Create the Shell object
            string sFilePath = System.IO.Path.Combine(shortcutDir, shortcutName + ".lnk");
            // Builds a .lnk through the Windows Script Host COM object: the shortcut object is
            // created for sFilePath, given target, description and icon, and written by Save;
            // every exception is swallowed, so failure leaves no file and no log.
            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                IWshRuntimeLibrary.IWshShortcut ourShortcut;

                // Create a Shortcut object
                ourShortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(sFilePath);

                // Set shortcut object properties
                ourShortcut.TargetPath = TargetPath;
                ourShortcut.Description = Description;
                ourShortcut.IconLocation = IconPath;
                // Save the shortcut
                ourShortcut.Save();
            }
            catch (System.Exception)
            {
            }


        }



        //this will return the target path of the given .lnk file
        public string GetShortcutTargetFile(string shortcutFilename)
        {
            // CreateShortcut on an existing .lnk path opens it rather than overwriting it, which
            // lets the target be read back; on any failure the error is logged and an empty string
            // returned.
            string sPathOnly = string.Empty;
            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                IWshRuntimeLibrary.IWshShortcut link = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutFilename);
                sPathOnly = link.TargetPath;
            }

            catch (System.Exception e)
            {
                WriteToFile(String.Format("Error Utils: {0}\nMessage  [GetShortcutTargetFile]  : Filename {1} Message {2}", this, shortcutFilename, e.Message));
            }
            return sPathOnly;

        }

        /// <summary>
        /// Tidies a detection name only when it contains "&gt;&gt;"; names without it are returned
        /// unchanged. Example: "Scan &gt;&gt; HKTL.Foo.Bar(x)" has "hktl", no "generic.", so the
        /// text after the last dot gives "bar(x)", and cutting at "(" leaves "bar".
        /// </summary>
        public string FixMalwareName(string detectedName)
        {
            //get values after "." and before "("
            string fixedName = detectedName;
            // fixedName still holds the original text here; the Replace below changes only
            // detectedName, and that change reaches the result only through the hktl branch.
            if (detectedName.ToLower().IndexOf(">>") != -1)
            {
                if (detectedName.ToLower().Contains("clean file, possibly virus infected"))
                {
                    if (detectedName.ToLower().Contains("smash:virus/post.infection!"))
                    {
                        // This marker overrides the whole name, and the chained assignment makes
                        // the checks below run on the replacement text.
                        fixedName = detectedName = "Virus Infection";
                    }
                    else
                    {
                        detectedName = detectedName.Replace("Clean file, possibly virus infected", "").Trim();
                    }
                }
                if (detectedName.ToLower().IndexOf("hktl") != -1)
                {
                    if (detectedName.ToLower().LastIndexOf("generic.") != -1)
                    {
                        // The +7 offset keeps the dot of "generic.", so "...generic.abc" gives
                        // ".abc" lowercased; the test is on the lowercased name, but LastIndexOf
                        // here searches the original casing.
                        fixedName = detectedName.Substring(detectedName.LastIndexOf("generic.") + 7).ToLower();
                    }
                    else if (detectedName.ToLower().LastIndexOf("generic.") != -1)
                    {
                        fixedName = detectedName.Substring(detectedName.LastIndexOf("generic.") + 6).ToLower();
                    }
                    else
                    {
                        // With no "generic." marker the name keeps only what follows the last dot,
                        // lowercased.
                        fixedName = detectedName.Substring(detectedName.LastIndexOf(".") + 1).ToLower();
                    }

                }

                if (fixedName.ToLower().IndexOf("(") != -1)
                {
                    // Drops everything from the first "(" onward, so "bar(x)" becomes "bar".
                    fixedName = fixedName.Substring(0, fixedName.IndexOf("("));
                }
                // Any name containing "#@" is mapped to a fixed family name regardless of the
                // earlier steps.
                if (fixedName.ToLower().IndexOf("#@") != -1)
                {
                    fixedName = "Nimda Virus";
                }
            }
            return fixedName;
        }
        /// <summary>
        /// Find all string occurences of the find character and returns the count
        /// </summary>
        /// <param name="src"></param>
        /// <param name="find"></param>
        /// <returns></returns>
        public static int stringCount(string src, char find)
        {
            // Counts exact character matches with a linear scan; for "a;b;c" and ';' it returns 2,
            // and a null src throws NullReferenceException to the caller.
            int i = 0;
            foreach (char tt in src)
            {
                if (tt == find)
                    i++;
            }
            return i;
        }



        /// <summary>
        /// Kills all running processes with the file name of the found item
        /// </summary>
        /// <param name="oFoundItem"></param>
        public void KillProcessSystemItem(cFoundItems oFoundItem)
        {
            // Turns the found item's path into a process name and kills every running process with
            // that name; a failure on one process is logged and the loop goes on to the next.
            try
            {
                string sPath = oFoundItem.Value_1;
                // "C:/Windows/app amanger.exe"

                sPath = sPath.Substring(sPath.LastIndexOf(@"\") + 1);
                //"app amanger.exe"

                string sCrunchedPath = sPath;
                // GetProcessesByName expects the name without its extension, so "app.exe" becomes
                // "app"; a name without a dot is used as is.
                if (sPath.LastIndexOf(".") != -1)
                    sCrunchedPath = sPath.Substring(0, sPath.LastIndexOf("."));

                foreach (Process p in Process.GetProcessesByName(sCrunchedPath))
                {
                    try
                    {
                        // CloseMainWindow is asked first, but Kill follows immediately, so the
                        // process is ended whether or not it responds.
                        p.CloseMainWindow();
                        p.Kill();
                        // The two 200 ms pauses add about 400 ms per killed process.
                        Thread.Sleep(200);
                        p.Dispose();
                        Thread.Sleep(200);
                    }
                    catch (Exception _ex)
                    {
                        WriteToFile(string.Format("Error [KillProcessSystemItem] : Filename {0} Message  {1}", sCrunchedPath, _ex.Message));
                    }

                }
            }
            catch (System.Exception e)
            {
                WriteToFile("Error [KillProcessSystemItem] Message  " + e.Message);
            }
        }


        /// <summary>
        /// Returns true only when the file existed and was deleted; a missing file gives false
        /// without logging, and a failed delete is logged and also gives false.
        /// </summary>
        public bool DeleteFileSystemItem(string sFilePath)
        {
            bool result = false;
            try
            {

                if (File.Exists(sFilePath))
                {
                    // Resetting attributes to Normal clears read-only and similar flags that would
                    // otherwise make File.Delete throw.
                    File.SetAttributes(sFilePath, FileAttributes.Normal);
                    File.Delete(sFilePath);
                    result = true;
                }

            }
            catch (System.Exception e)
            {
                WriteToFile("Error [DeleteFileSystemItem] Message  " + e.Message);
            }
            return result;
        }





        /// <summary>
        /// Splits a semicolon list and checks that every entry exists as a folder or file,
        /// returning false at the first missing one; the out array keeps every split entry. Empty
        /// entries, such as one from a trailing ";", fail because IsFolder("") is false and
        /// File.Exists("") is false.
        /// </summary>
        public bool ValidatePath(string m_CustomFilePath, out string[] CustomPathList)
        {
            bool m_bIsApiDisabled = false;
            CustomPathList = m_CustomFilePath.Split(new Char[] { ';' });
            for (int i = 0; i < CustomPathList.Length; i++)
            {
                // A trailing backslash gets "*" appended, and the changed entry is what the caller
                // receives. The existence checks test the entry without it.
                if (CustomPathList[i].EndsWith(@"\"))
                {
                    CustomPathList[i] = CustomPathList[i] + "*";
                }
                // Entries under the system folder are checked with 64-bit file-system redirection
                // turned off, so the real system directory is tested rather than the redirected
                // one.
                string strWin32FolderPath = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();

                if (CustomPathList[i].ToLower().StartsWith(strWin32FolderPath))
                {
                    m_bIsApiDisabled = cWin32APIs.DisableWin64FsRedirection();
                }
                // TrimEnd('*') removes the marker added above before the existence test; IsFolder
                // returns false for a missing path, so a missing folder is tested as a file.
                if (IsFolder(CustomPathList[i].TrimEnd('*')))
                {
                    if (!Directory.Exists(CustomPathList[i].TrimEnd('*')))
                    {
                        // Redirection is turned back on before each early return so the thread is
                        // not left with it disabled.
                        if (m_bIsApiDisabled)
                            cWin32APIs.EnableWin64FsRedirection();
                        return false;
                    }
                }
                else
                {
                    if (!File.Exists(CustomPathList[i].TrimEnd('*')))
                    {
                        if (m_bIsApiDisabled)
                            cWin32APIs.EnableWin64FsRedirection();
                        return false;
                    }
                }

                // Re-enabled after every entry that disabled it, so each iteration starts from
                // normal redirection.
                if (m_bIsApiDisabled)
                {
                    cWin32APIs.EnableWin64FsRedirection();
                }
            }
            return true;
        }

        /// <summary>
        /// Like the first ValidatePath, but every entry must exist as a file; a folder entry fails,
        /// and an entry ending in "\" is tested with the appended "*" kept.
        /// </summary>
        public bool ValidateFilePath(string m_CustomFilePath, out string[] CustomPathList)
        {
            bool m_bIsApiDisabled = false;
            CustomPathList = m_CustomFilePath.Split(new Char[] { ';' });
            for (int i = 0; i < CustomPathList.Length; i++)
            {
                // The system folder is resolved again on every iteration, and redirection is
                // toggled around system-folder entries as in ValidatePath.
                string strWin32FolderPath = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();
                if (CustomPathList[i].ToLower().StartsWith(strWin32FolderPath))
                {
                    m_bIsApiDisabled = cWin32APIs.DisableWin64FsRedirection();
                }

                if (CustomPathList[i].EndsWith(@"\"))
                {
                    CustomPathList[i] = CustomPathList[i] + "*";
                }

                if (!File.Exists(CustomPathList[i]))
                {
                    if (m_bIsApiDisabled)
                        cWin32APIs.EnableWin64FsRedirection();
                    return false;
                }
                if (m_bIsApiDisabled)
                {
                    cWin32APIs.EnableWin64FsRedirection();
                }
            }
            return true;
        }


        /// <summary>
        /// Filters the array in place, dropping entries that do not exist as a folder or file; it
        /// returns true whenever filtering completes, even if entries were removed, and false only
        /// on an exception.
        /// </summary>
        public bool ValidatePath(ref string[] CustomPathList)
        {
            try
            {
                bool m_bIsApiDisabled = false;
                List<string> oLsTempList = CustomPathList.ToList();
                // Walking backwards means removing the current item never shifts an index that has
                // yet to be visited.
                for (int i = oLsTempList.Count - 1; i >= 0; i--)
                {
                    if (oLsTempList[i].EndsWith(@"\"))
                    {
                        oLsTempList[i] = oLsTempList[i] + "*";
                    }

                    string strWin32FolderPath = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();

                    if (oLsTempList[i].ToLower().StartsWith(strWin32FolderPath))
                    {
                        m_bIsApiDisabled = cWin32APIs.DisableWin64FsRedirection();
                    }

                    if (IsFolder(oLsTempList[i]))
                    {
                        // Remove deletes the first entry equal to the value, which is the current
                        // one unless an earlier entry holds the same text.
                        if (!Directory.Exists(oLsTempList[i]))
                            oLsTempList.Remove(oLsTempList[i]);
                    }
                    else
                    {
                        if (!File.Exists(oLsTempList[i]))
                            oLsTempList.Remove(oLsTempList[i]);
                    }
                    
                }
                // The caller's reference is replaced with the filtered copy, so the array passed
                // in is not changed.
                CustomPathList = oLsTempList.ToArray();

                // Redirection is restored once, after the whole loop, rather than after each
                // entry.
                if (m_bIsApiDisabled)
                {
                    cWin32APIs.EnableWin64FsRedirection();
                }
                return true;
            }
            catch (System.Exception e)
            {
                WriteToFile("[ValidatePath] Error" + e.Message);
                return false;
            }
        }





        /// <summary>
        /// Checks whether the specified folder or file exists and creates it when requested.
        /// </summary>
        /// <param name="m_CustomFilePath"></param>
        /// <param name="CreateIfNotExists"></param>
        /// <param name="nType">0 = Folder Path, 1= File Path</param>
        /// <returns></returns>
        public bool ValidatePath(string m_CustomFilePath, bool CreateIfNotExists, int nType)
        {
            // For nType 1, an existing file returns true; otherwise, if creation is allowed, the
            // parent folder is created when missing and an empty file created, e.g.
            // "C:\Logs\a.txt" creates "C:\Logs" then the file. For nType 0 the folder is checked
            // and optionally created. Any other nType returns false.
            bool bSuccess = false;
            try
            {
                if (nType == 1)
                {
                    bSuccess = File.Exists(m_CustomFilePath);

                    if (!bSuccess)
                    {
                        if (CreateIfNotExists)
                        {
                            if (!m_CustomFilePath.Contains(@"\"))
                                m_CustomFilePath = m_CustomFilePath + @"\";
                            // The parent folder is the text before the last backslash.
                            string sPath = m_CustomFilePath.Substring(0, m_CustomFilePath.LastIndexOf(@"\"));
                            if (!Directory.Exists(sPath))
                            {
                                Directory.CreateDirectory(sPath);
                            }
                            // File.Create returns an open stream; closing it at once leaves an
                            // empty file that other code can open.
                            File.Create(m_CustomFilePath).Close();
                            bSuccess = true;
                        }
                    }
                }
                if (nType == 0)
                {
                    bSuccess = Directory.Exists(m_CustomFilePath);
                    if (!bSuccess)
                    {
                        if (CreateIfNotExists)
                        {
                            Directory.CreateDirectory(m_CustomFilePath);
                            bSuccess = true;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                WriteToFile(string.Format("Error [ValidatePath] : Filename {0} Message  {1}", m_CustomFilePath, e.Message));
                bSuccess = false;
            }
            return bSuccess;
        }



        /// <summary>
        /// Fills Exclude File List With Default Files
        /// </summary>
        /// <param name="oLsFileList"></param>
        public void FillDefaultExclusionFileList(ref List<string> oLsFileList)
        {
            // Appends fixed lowercase names and relative paths to the caller's list; nothing is
            // de-duplicated, so calling it twice on the same list adds every entry twice. A null
            // list throws inside the try, which is logged.
            try
            {
                oLsFileList.Add(@"desktop.ini");
                oLsFileList.Add(@"thumbs.db");
                oLsFileList.Add(@"pagefile.sys");
                oLsFileList.Add(@"ntldr");
                oLsFileList.Add(@"boot.ini");
                oLsFileList.Add(@"ntuser.dat");
                oLsFileList.Add(@"ntuser.dat.log");
                oLsFileList.Add(@"hiberfil.sys");
                oLsFileList.Add(@"ntuser.ini");
                oLsFileList.Add(@"index.dat");
                oLsFileList.Add(@"local settings\application data\microsoft\windows\usrclass.dat");
                oLsFileList.Add(@"docume~1\alluse~1\applic~1\microsoft\search\data\applications\windows\windows.edb");
                oLsFileList.Add(@"cookies");
                oLsFileList.Add(@"application data");
                oLsFileList.Add(@"local settings");
                oLsFileList.Add(@"local settings\application data");
                oLsFileList.Add(@"local settings\temporary internet files");
                oLsFileList.Add(@"local settings\temp");
            }
            catch (System.Exception e)
            {
                WriteToFile("Error [FillDefaultExclusionFileList] Message  " + e.Message);
            }
        }

        /// <summary>
        /// Fills Exclude File List With Default Directories
        /// </summary>
        /// <param name="oLsDirList"></param>
        public void FillDefaultExclusionDirectoryList(ref List<string> oLsDirList)
        {
            // A null list is replaced with a new one, and through ref the caller sees the
            // replacement.
            if (oLsDirList == null)
            {
                oLsDirList = new List<string>();
            }
            string machineName = Environment.MachineName;
            // Queries WMI Win32_PageFileSetting for entries whose Name equals the machine name;
            // WMI errors are not caught here and reach the caller.
            SelectQuery selQuery = new SelectQuery("Win32_PageFileSetting", string.Format("Name='{0}'", machineName));

            ManagementScope curScope = new ManagementScope(@"root\CIMV2");
            curScope.Connect();

            ManagementObjectSearcher mSearcher = new ManagementObjectSearcher(curScope, selQuery);
            ManagementObjectCollection instanceCollection = mSearcher.Get();
            foreach (ManagementObject tempObject in instanceCollection)
            {
                // find folder list
                oLsDirList.Add(tempObject["Name"].ToString().ToLower());
            }

            // The application's own data folders, its install folder, the network-neighbourhood
            // folder and the recycle bin under the Windows directory are always excluded.
            oLsDirList.Add(this.getAppDataApplicationPath().ToLower());
            oLsDirList.Add(this.getCommonAppDataApplicationPath().ToLower());
            oLsDirList.Add(GetApplicationExecutablePath().ToLower());
            oLsDirList.Add(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_NETHOOD).ToLower());
            oLsDirList.Add(string.Format(@"{0}\{1}", Environment.GetEnvironmentVariable("WinDir"), "$Recycle.Bin").ToLower());
        }


        /// <summary>
        /// Fills Quick Scan List With Default Directories
        /// </summary>
        /// <param name="oLsDirList"></param>
        public void FillDefaultQuickScanDirectoryList(ref List<string> oLsDirList)
        {
            // Builds the quick-scan roots: system folder, user profile and Program Files, plus the
            // 32-bit Program Files on 64-bit platforms. Unlike the exclusion list, these entries
            // keep their original casing.
            if (oLsDirList == null)
            {
                oLsDirList = new List<string>();
            }

            oLsDirList.Add(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM));
            oLsDirList.Add(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROFILE));
            oLsDirList.Add(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES));
            if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
            {
                oLsDirList.Add(Environment.GetEnvironmentVariable("ProgramFiles(x86)"));
            }
        }

        /// <summary>
        /// Get all the drives along with its details
        /// </summary>
        /// <returns></returns>
        public string[] GetSystemDrives()
        {
            // Collects root names such as "C:\" for fixed, network and removable drives that are
            // ready and formatted NTFS or any FAT variant.
            List<string> fixedDriveList = new List<string>();
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                Trace.WriteLine(drive.Name);
                if (drive.DriveType == DriveType.Fixed || drive.DriveType == DriveType.Network || drive.DriveType == DriveType.Removable)
                {
                    try
                    {
                        if (drive.IsReady)
                        {
                            // Contains("FAT") accepts FAT, FAT32 and exFAT alike.
                            if (drive.DriveFormat == "NTFS" || drive.DriveFormat.Contains("FAT"))
                            {
                                fixedDriveList.Add(drive.Name);
                            }
                        }
                        //could  be empty..
                    }
                    catch (System.Exception)
                    {
                        //just to remove CD/DVD DRIVE error ?
                    }

                }

            }
            return fixedDriveList.ToArray();
        }
        /// <summary>
        /// Generic Function to SET any properties with the given name and value
        /// There is NO Specific UI Control  param required because this is GENERIC and works with ALL CONTROLS , 
        /// this uses reflection and multithreads for execution , else it might throw exceptions while setting 
        /// Especially matters when  used with Child FORMS being used to set UI  Settings
        /// Used with CONTROLS
        /// </summary>
        /// <param name="oControl"></param>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        public void SetControlPropertyValue(Control oControl, string propName, object propValue)
        {
            // When called off the UI thread, the call re-enters itself on the control's thread
            // through the synchronous Invoke and returns; on the UI thread it sets every public
            // property whose name matches propName ignoring case.
            try
            {
                if (oControl.InvokeRequired)
                {
                    oControl.Invoke(new Action<Control, string, Object>(SetControlPropertyValue), new object[] { oControl, propName, propValue });
                    return;
                }
                else
                {
                    foreach (PropertyInfo pi in oControl.GetType().GetProperties())
                    {
                        if (pi.Name.ToUpper() == propName.ToUpper())
                        {
                            // SetValue throws if propValue's type does not fit the property; the
                            // catch logs it and the remaining properties are not visited.
                            pi.SetValue(oControl, propValue, null);
                            // DoEvents pumps pending messages so the change is painted before the
                            // caller continues.
                            Application.DoEvents();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Error [SetControlPropertyValue] : Utils : {0} : Control Name : {1} : Message : {2}", this, oControl.Name, ex.Message));
            }
        }


        public Dictionary<string, string> GetRegistryExtWithValue(string sPattern, RegistryKey oRegistryHive, string sSubKey)
        {
            // Passes empty strings for both the value name and the sub-subkey, so each entry is
            // read directly from the matching subkey.
            return GetRegistryExtWithValue(sPattern, oRegistryHive, sSubKey, string.Empty, string.Empty);

        }

        /// <summary>
        /// Get all registry with subkeys of limiting to Pattern Name : ALlOW COMMON SUBFIX
        /// EXAMPLE : Pattern = HKEY_CLASSES_ROOT\\bckfile and sSubKey= null then
        /// it returns   all subsamekeys with that pattern {key1.classname,classname}
        /// </summary>
        /// <param name="sPattern"></param>
        /// <param name="oRegistryHive"></param>
        /// <param name="sSubKey"></param>
        /// <param name="ValueNameToAdd"></param>
        /// <param name="SubKeyInExtension"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetRegistryExtWithValue(string sPattern, RegistryKey oRegistryHive, string sSubKey, string ValueNameToAdd, string SubKeyInExtension)
        {

            // Returns a dictionary from each subkey whose name starts with sPattern, compared
            // case-insensitively, to one string value read from it or from its SubKeyInExtension
            // child. Example: pattern ".ht" over subkeys ".htm", ".html" and ".txt" yields keys
            // ".htm" and ".html".
            lock (oLockObject)
            {
                RegistryKey oRegistry = oRegistryHive;
                HashSet<string> _extMatch = null;
                Dictionary<string, string> _dict = null;
                try
                {
                    if (!string.IsNullOrEmpty(sSubKey))
                    {
                        // On 64-bit platforms the subkey is opened through the 64-bit registry
                        // view so the native keys are read rather than the redirected 32-bit ones.
                        if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                        {
                            oRegistry = RegistryOperation._openSubKey(oRegistryHive, sSubKey, false, RegistryOperation.RegWow64Options.KEY_WOW64_64KEY);
                        }
                        else
                        {
                            oRegistry = oRegistryHive.OpenSubKey(sSubKey);
                        }
                    }
                    // If the subkey could not be opened it is created, so the enumeration below
                    // runs on an empty key instead of a null one.
                    if (oRegistry == null)
                    {
                        oRegistry = oRegistryHive.CreateSubKey(sSubKey);
                    }
                    if (oRegistry.GetSubKeyNames() == null)
                    {
                        MessageBox.Show("No Keys found in " + sSubKey+ "\t ValueName :"+ ValueNameToAdd + " \t SubKeyInExtension:" + SubKeyInExtension);
                        return new Dictionary<string, string>();
                    }
                    // Names are lowercased before filtering, so the dictionary keys are lowercase
                    // whatever the registry casing.
                    string[] _conSurvey = oRegistry.GetSubKeyNames().Select(x => x.ToLower()).ToArray();
                    _extMatch = new HashSet<string>(_conSurvey.Where(oItem => oItem.StartsWith(sPattern.ToLower())).ToList());
                    _dict = new Dictionary<string, string>();
                    if (string.IsNullOrEmpty(SubKeyInExtension))
                    {
                        foreach (string tempSub in _extMatch)
                        {
                            try
                            {
                                // Convert.ToString turns a missing value into an empty string; a
                                // subkey that fails to open is logged and left out of the
                                // dictionary.
                                _dict.Add(tempSub, Convert.ToString(oRegistry.OpenSubKey(tempSub).GetValue(ValueNameToAdd)));
                            }
                            catch (Exception ex)
                            {
                                WriteToFile(string.Format("Error [GetRegistryExtWithValue] Utils: {0} Message  {1} ValueName {2}", tempSub, ex.Message, ValueNameToAdd));
                            }
                        }
                    }
                    else
                    {
                        foreach (string temSubKeyinkey in _extMatch)
                        {
                            try
                            {
                                var strFileData = string.Empty;

                                // A subkey lacking the SubKeyInExtension child still gets an
                                // entry, with an empty string as its value.
                                if (oRegistry.OpenSubKey(string.Format(@"{0}\{1}", temSubKeyinkey, SubKeyInExtension)) != null)
                                {
                                    strFileData = Convert.ToString(oRegistry.OpenSubKey(string.Format(@"{0}\{1}", temSubKeyinkey, SubKeyInExtension)).GetValue(ValueNameToAdd));
                                }
                                _dict.Add(temSubKeyinkey, strFileData);
                                strFileData = null;
                            }
                            catch (Exception ex)
                            {
                                WriteToFile(string.Format("Error [GetRegistryExtWithValue] Utils : {0} Message :  {1}", SubKeyInExtension, ex.Message));
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Errors outside the per-entry loops end the enumeration; if one occurs before
                    // _dict is assigned, the method returns null.
                    WriteToFile(string.Format("Error [GetRegistryExtWithValue] Utils: {0} Message: {1}", new object[] { sPattern, oRegistryHive, sSubKey, ValueNameToAdd, SubKeyInExtension, ex.ToString() }));
                }
                finally
                {
                    if (oRegistry != null)
                        oRegistry.Close();
                    if (_extMatch != null)
                        _extMatch = null;
                }
                return _dict;

            }
        }



        public Dictionary<string, List<string>> MatchRegistryForHomePage(string sExtKey, string sValue)
        {
            Dictionary<string, List<string>> _dict = new Dictionary<string, List<string>>();
            try
            {
                // Groups[0] below is the whole match, which runs from the scheme through any
                // non-space characters after the host.
                string pattern = @"(?<protocol>\w+):\/\/(?<domain>[\w.]+\/?)\S*";
                MatchCollection matches = Regex.Matches(sValue, pattern);
                List<string> oUrlList = new List<string>();
                foreach (Match match in matches)
                {
                    GroupCollection groups = match.Groups;
                    oUrlList.Add(groups[0].Value);
                }
                _dict.Add(sExtKey, oUrlList);
            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Error [MatchRegistryForHomePage] : Utils : {0} : Message {1}", this, ex.Message));
            }
            return _dict;
        }
        /// <summary>
        /// Get all registry with subkeys of limiting to Pattern Name
        /// Example : Pattern = HKEY_CLASSES_ROOT\\bckfile and sSubKey= null then
        /// it returns   all subsamekeys with that pattern {key1.classname,classname}
        /// </summary>
        /// <param name="sPattern"></param>
        /// <param name="oRegistryHive"></param>
        /// <param name="sSubKey"></param>
        /// <returns></returns>

        public List<String> GetRegistryExt(string sPattern, RegistryKey oRegistryHive, string sSubKey)
        {

            // Lists subkey names starting with sPattern, compared with case and culture, unlike
            // the lowercased filter in GetRegistryExtWithValue. There is no catch: a missing
            // subkey makes OpenSubKey return null and the next call throws to the caller.
            RegistryKey oRegistry = oRegistryHive;
            if (!string.IsNullOrEmpty(sSubKey))
            {
                oRegistry = oRegistryHive.OpenSubKey(sSubKey);
            }
            String[] conSurvey = oRegistry.GetSubKeyNames();
            List<string> extMatch = new List<string>(conSurvey.Length);
            extMatch.AddRange(conSurvey);
            // RemoveAll drops every name that does not start with the pattern, leaving the matches
            // in registry order.
            extMatch.RemoveAll(item => !item.StartsWith(sPattern));
            conSurvey = null;
            oRegistry.Close();
            return extMatch;
        }

        /// <summary>
        /// Pattern Of Valid Email Address
        /// </summary>
        /// <param name="sEmailAddress"></param>
        /// <returns></returns>
        public bool IsEmailAddressValid(string sEmailAddress)
        {
            string EMAILPATTERN = @"^[a-z_A-Z0-9]+[.a-z0-9_-]+@[a-z0-9]+[a-z0-9_-]+\.+[a-z0-9]+$";
            return Regex.IsMatch(sEmailAddress, EMAILPATTERN);
        }

        /// <summary>
        /// Verifies whether the key fro email is seen Valid.
        /// </summary>
        /// <param name="sClipBoardData"></param>
        /// <returns></returns>
        public bool VerifyKeyFromClibBoard(string sClipBoardData)
        {
            // The pattern is unanchored, so it passes if any part of the text holds three
            // space-separated tokens, the last shaped like "12-34-abc-abcdef-1/2".
            string sPattern = @"([a-zA-Z90-9]{2,30}) (\w{2,15}) (\d{2}-\d\d-\w{3}-\w{6,200}-\d{1,2}/\d{1,2})";
            return Regex.IsMatch(sClipBoardData, sPattern);
        }

        /// <summary>
        /// Displays ALl keys found in the Clip board data type string
        /// </summary>
        /// <param name="sClipBoardData"></param>
        /// <returns></returns>
        public List<string> FindKeysFromClibBoard(string sClipBoardData)
        {
            // Runs the same pattern as VerifyKeyFromClibBoard and adds one list entry per match;
            // any error is logged and the entries gathered so far are returned.
            List<string> oList = new List<string>();
            try
            {
                string sPattern = @"([a-zA-Z90-9]{2,30}) (\w{2,15}) (\d{2}-\d\d-\w{3}-\w{6,200}-\d{1,2}/\d{1,2})";

                MatchCollection m = Regex.Matches(sClipBoardData, sPattern);
                foreach (Match result in m)
                {
                    oList.Add(result.Groups["KEY"].Value);

                }
            }
            catch (System.Exception ex)
            {
                WriteToFile(string.Format("Error [FindKeysFromClibBoard]: Message : {0}", ex.Message));
            }
            return oList;
        }


        /// <summary>
        /// Shuts Down system according to Type specified
        /// </summary>
        /// <param name="type"></param>
        public void SystemShutDown(int type)
        {
            // For shutdown, reboot or shutdown-and-power-off, cleaning is first scheduled for the
            // next startup, so pending removals happen after the restart; other types skip that
            // step.
            try
            {
                if (type == (int)cEnums.eShutDownType.SHUTDOWN || type == (int)cEnums.eShutDownType.REBOOT || type == (int)cEnums.eShutDownType.SHUTDOWN_AND_TURNOFF)
                {
                    cGlobal.oScanSettings.AddInStartupListForClean();
                }

                ManagementClass osClass = new ManagementClass("Win32_OperatingSystem");
                // EnablePrivileges lets the WMI call use the shutdown privilege, without which
                // Win32Shutdown is refused.
                osClass.Scope.Options.EnablePrivileges = true;
                foreach (ManagementObject obj in osClass.GetInstances())
                {
                    var mParam = obj.GetMethodParameters("Win32Shutdown");
                    // Flags is passed straight from type, so the eShutDownType values must equal
                    // the flag values Win32Shutdown expects.
                    mParam["Flags"] = type;
                    mParam["Reason"] = 0x00;

                    int invokeResult = Convert.ToInt32(
                      obj.InvokeMethod("Win32Shutdown", mParam, null)["ReturnValue"]);

                    if (invokeResult != 0)
                    {
                        // A non-zero WMI return is turned into a Win32Exception carrying that
                        // code, which the catch below logs.
                        throw new Win32Exception(invokeResult);
                    }

                }
            }
            catch (Exception ex1)
            {
                WriteToFile(string.Format("Error [SystemShutDown] : Message: {0}", ex1.Message));
            }
        }



        /// <summary>
        /// Generates Final Log XML
        /// </summary>
        /// <param name="DtLogFileName"></param>
        /// <param name="sFileToSave"></param>
        /// <returns></returns>
        public bool GenerateFinalLogXML(ref List<cLastScanLogDetails> DtLogFileName, string sFileToSave)
        {
            // Writes one UTF-8 XML report: a stylesheet instruction, the root element, three
            // header sections (localised labels, scan details and product details), then one
            // ReportOf element per log in DtLogFileName wrapping that log's own root element.
            // Returns true only when the writer reaches Close.
            bool bOP = false;
            try
            {
                string sSystemInfo = GetSystemInfo;
                string sEmail = cGlobal.cRegDetails.Key;
                XmlTextWriter xTextWriter = new XmlTextWriter(sFileToSave, Encoding.UTF8);

                xTextWriter.WriteStartDocument(true);


                #region Create Missing ASP Log Here

                string stylesheetLocation = System.IO.Path.Combine(this.getCommonAppDataApplicationPath(), "aspLog.xslt");
                // The stylesheet instruction points at aspLog.xslt in the common application data
                // folder, so that file must exist there for a browser to render the report.
                xTextWriter.WriteProcessingInstruction("xml-stylesheet", "type='text/xsl' href='" + stylesheetLocation + "'");



                #endregion

                xTextWriter.WriteStartElement(ScanEngine.Core.cConstants.sASApplicationNameASLog);

                // overall_info holds only localised label texts; the matching values are written
                // in scan_info.
                xTextWriter.WriteStartElement("overall_info");
                xTextWriter.WriteElementString("overall_info_ScanTotalScanTime", cResourceManager.LoadString("ScanTotalScanTime"));
                xTextWriter.WriteElementString("overall_info_ScanScannedObjets", cResourceManager.LoadString("ScanScannedObjets"));
                xTextWriter.WriteElementString("overall_info_ScanFolders", cResourceManager.LoadString("ScanFolders"));
                xTextWriter.WriteElementString("overall_info_ScanRegKeys", cResourceManager.LoadString("ScanRegKeys"));
                xTextWriter.WriteElementString("overall_info_ScanRegValues", cResourceManager.LoadString("ScanRegValues"));
                xTextWriter.WriteElementString("overall_info_ScanFiles", cResourceManager.LoadString("ScanFiles"));
                xTextWriter.WriteElementString("overall_info_ScanArchives", cResourceManager.LoadString("ScanArchives"));
                xTextWriter.WriteElementString("overall_info_ScanRuningProcesses", cResourceManager.LoadString("ScanRuningProcesses"));
                xTextWriter.WriteElementString("overall_info_ScanObjsFound", cResourceManager.LoadString("ScanObjsFound"));
                xTextWriter.WriteElementString("overall_info_ScanObjsFoundList", cResourceManager.LoadString("ScanObjsFoundList"));
                xTextWriter.WriteElementString("overall_info_ScanThreatsFound", cResourceManager.LoadString("ScanThreatsFound"));
                xTextWriter.WriteElementString("overall_info_ScanNameScanType", cResourceManager.LoadString("ScanNameScanType"));
                xTextWriter.WriteElementString("overall_info_ScanNameOSInfo", cResourceManager.LoadString("ScanNameOSInfo"));
                xTextWriter.WriteElementString("overall_info_ScanNameDBVersion", cResourceManager.LoadString("ScanNameDBVersion"));
                xTextWriter.WriteElementString("overall_info_TimeElapsed", cResourceManager.LoadString("TimeElapsed"));
                xTextWriter.WriteElementString("overall_info_ObjectScanned", cResourceManager.LoadString("ObjectScanned"));
                xTextWriter.WriteElementString("overall_info_FoundItem", cResourceManager.LoadString("FoundItem"));
                xTextWriter.WriteElementString("overall_info_CurrentUICulture", cResourceManager.LoadString("CurrentUICulture"));
                xTextWriter.WriteElementString("overall_info_CurrentVersion", cResourceManager.LoadString("CurrentVersion"));
                xTextWriter.WriteElementString("overall_info_Reserved", string.Empty);
                xTextWriter.WriteEndElement();

                // The latest scan summary supplies the time, object and found-item figures for
                // scan_info.
                cLastScanLogDetails oLastScan = cGlobal.oScanSettings.ShowLastScanLogDetails();
                xTextWriter.WriteStartElement("scan_info");
                xTextWriter.WriteElementString("scan_info_ScanDate", DateTime.Now.ToString());
                xTextWriter.WriteElementString("scan_info_Key", sEmail);
                xTextWriter.WriteElementString("scan_info_IsTrial", (!cGlobal.cRegDetails.IsRegistered).ToString());
                xTextWriter.WriteElementString("scan_info_SystemInfo", sSystemInfo);
                xTextWriter.WriteElementString("scan_info_ScanType", cGlobal.ScanParameters.ScanType.ToString());
                xTextWriter.WriteElementString("scan_info_OSInfo", string.Format("{0} {1} ({2})", OSInfo.Name, cWin32APIs.GetPlatform() == cEnums.Platform.X64 ? "64-bit" : "32-bit", Environment.OSVersion.VersionString));
                xTextWriter.WriteElementString("scan_info_DBVersion", cGlobal.DATABASE_VERSION.ToString());
                xTextWriter.WriteElementString("scan_info_TimeElapsed", oLastScan.TimeElapsed);
                xTextWriter.WriteElementString("scan_info_ObjectScanned", oLastScan.ObjectScanned.ToString());
                xTextWriter.WriteElementString("scan_info_FoundItem", oLastScan.FoundItem.ToString());
                xTextWriter.WriteElementString("scan_info_CurrentUICulture", CultureInfo.CurrentCulture.EnglishName);
                xTextWriter.WriteElementString("scan_info_CurrentVersion", cGlobal.GetApplicationVersion());
                xTextWriter.WriteEndElement();

                xTextWriter.WriteStartElement("sinfo");
                xTextWriter.WriteElementString("sinfo_CompanyName", cGlobal.GetCompanyName());
                xTextWriter.WriteElementString("sinfo_ProductName", cGlobal.GetProductNameFromDesc() + " " + cGlobal.GetApplicationVersion());
                xTextWriter.WriteElementString("sinfo_sProductCopyrights", cGlobal.GetCopyrightDetails());
                xTextWriter.WriteEndElement();


                foreach (cLastScanLogDetails tempLog in DtLogFileName)
                {
                    XmlDocument xDoc = new XmlDocument();

                    xDoc.Load(tempLog.LogPath);

                    //While exporting , we need to arrange the C# resource strings to NORMAL Values

                    //Icon Path
                    foreach (XmlNode xIconn in xDoc.GetElementsByTagName(cConstants.nReport_ICONN))
                    {
                        try
                        {
                            // Icon nodes hold a key into cGlobal.PairSettings and are replaced
                            // with that entry's Key; a key that is not found throws, is logged,
                            // and the node stays as it was.
                            xIconn.InnerXml = cGlobal.PairSettings[xIconn.InnerXml].Key;

                        }
                        catch (System.Exception ex)
                        {
                            WriteToFile(string.Format("Error [GenerateFinalLogXML] : Utils : {0} Message : {1}", this, ex.Message));
                        }
                    }

                    //Threat Level
                    foreach (XmlNode xTh_Level in xDoc.GetElementsByTagName(cConstants.nReport_TH_LEVEL))
                    {
                        try
                        {
                            // Threat-level nodes hold an enum name or number; Enum.Parse accepts
                            // either, so "2" becomes the name of the member with value 2 if one is
                            // defined.
                            xTh_Level.InnerXml =this.GetThreatLevelString((cEnums.eThreatLevel)Enum.Parse(typeof(cEnums.eThreatLevel), xTh_Level.InnerXml));


                        }
                        catch (System.Exception ex)
                        {
                            WriteToFile(string.Format("Error [GenerateFinalLogXML] : Utils : {0} Message : {1}", this, ex.Message));
                        }
                    }

                    // Only the document element is taken, dropping the log's XML declaration so it
                    // can be embedded inside ReportOf.
                    string xmlString = xDoc.DocumentElement.OuterXml;
                  
                    xDoc = null;
                    xTextWriter.WriteStartElement("ReportOf");
                    xTextWriter.WriteAttributeString("LastScanDate", tempLog.LastScanDate);
                    xTextWriter.WriteAttributeString("DbVersion", tempLog.DbVersion.ToString());
                    xTextWriter.WriteAttributeString("ObjectScanned", tempLog.ObjectScanned.ToString());
                    xTextWriter.WriteAttributeString("TimeElapsed", tempLog.TimeElapsed.ToString());
                    // WriteRaw inserts the markup without escaping, so each log file has to be
                    // well-formed for the combined report to be.
                    xTextWriter.WriteRaw(xmlString);
                    xTextWriter.WriteEndElement();
                }
                // Closes the root element opened before overall_info; every WriteStartElement
                // above is matched by a WriteEndElement.
                xTextWriter.WriteEndElement();
                xTextWriter.Close();
                xTextWriter = null;
                bOP = true;
            }
            catch (System.Exception ex)
            {
                WriteToFile(string.Format("Error [GenerateFinalLogXML] : Utils : {0} Message : {1}", this, ex.Message));
            }
            return bOP;
        }

        /// <summary>
        /// Converts XML to HTML using the XSL Transformer
        /// </summary>
        /// <param name="sXMLLogFilePath"></param>
        /// <param name="sXMLStylesheet"></param>
        public string TransformXML(string sXMLLogFilePath, string sXMLStylesheet, string sDestHTMLPath = "")
        {
            // Loads the XSLT stylesheet, loads the XML with DTDs ignored, and writes the
            // transformed output to sDestHTMLPath, returning that path, or null after logging on
            // failure. Example: "C:\logs\scan.xml" with no destination writes "C:\logs\scan.html".
            try
            {
                if (string.IsNullOrEmpty(sDestHTMLPath))
                {
                    sDestHTMLPath = Path.ChangeExtension(sXMLLogFilePath, ".html");
                }

                //Create the XslTransform and load the stylesheet.
                XmlUrlResolver resolver = new XmlUrlResolver();
                // The resolver sends the current user's credentials when the stylesheet or its
                // includes are fetched from a URI.
                resolver.Credentials = System.Net.CredentialCache.DefaultCredentials;

                XslTransform transform = new XslTransform();
                transform.Load(sXMLStylesheet, resolver);

               
                XmlTextReader readerDoc = new XmlTextReader(sXMLLogFilePath);
                readerDoc.DtdProcessing = DtdProcessing.Ignore;
                XmlDocument oXmlDoc = new XmlDocument();
                oXmlDoc.Load(readerDoc);
                readerDoc.Close();
                // File.Create overwrites any existing output file.
                using (FileStream oOutput = File.Create(sDestHTMLPath))
                {
                    transform.Transform(oXmlDoc, null, oOutput, resolver);
                }
                return sDestHTMLPath;


            }
            catch (Exception ex)
            {
                WriteToFile(string.Format("Error : [TransformXML] : Utils {0} : Message : {1}", this, ex.Message));

                return null;

            }


        }



        /// <summary>
        /// Deletes temp directory on Exit , extracted RES files are removed automatically
        /// </summary>
        public void ClearTempDir()
        {
            // Deletes each subfolder of the temp extraction folder on its own, so one locked
            // folder is logged without stopping the rest, then removes the whole tree.
            // getTempExtractionPath creates the folder if it is missing, so on a fresh system it
            // is created and then deleted.
            try
            {
                string tempdir = getTempExtractionPath();
                if (Directory.Exists(tempdir))
                {
                    Directory.GetDirectories(tempdir).ToList().ForEach(DeleteBackups);
                    // If anything inside is still locked, this recursive delete throws and the
                    // catch logs it, leaving the remaining files in place.
                    Directory.Delete(tempdir, true);
                }
            }
            catch (System.Exception e)
            {
                WriteToFile(string.Format("Error : [ClearTempDir] : Utils {0} : Message : {1}", this, e.Message));
            }
        }
        /// <summary>
        /// Used as the per-folder callback in ClearTempDir; each failure is logged separately.
        /// </summary>
        private void DeleteBackups(String Dir)
        {
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (System.Exception ex1)
            {
                this.WriteToFile(string.Format("Error [DeleteBackups] : Utils {0} : Message : {1}", this, ex1.Message));
            }

        }

        /// <summary>
        /// Checks whether the OS is Windows 8 or above
        /// </summary>
        /// <returns></returns>
        public bool IsWindows8OrAbove()
        {
            // Version 6.2 and above counts; 6.0 and 6.1 do not. Environment.OSVersion reports the
            // version the process is allowed to see, which depends on the application manifest.
            return Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 2);
        }

        /// <summary>
        /// Checks whether the OS is Windows XP
        /// </summary>
        /// <returns></returns>
        public bool IsWindowsXP()
        {
            // Accepts 5.1 and 5.2; 5.0 is excluded.
            return Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 1;
        }

        /// <summary>
        /// Check whether the specified path is a Folder or folder
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool IsFolder(string path)
        {
            // A missing or inaccessible path throws inside GetAttributes and is reported as not a
            // folder, so callers then test it as a file.
            try
            {
                FileAttributes attr = File.GetAttributes(path);
                return (attr & FileAttributes.Directory) == FileAttributes.Directory;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the Edge browser cookie and cache paths
        /// </summary>
        /// <returns>List of paths</returns>
        public List<string> Get_EDGE_CookiePath()
        {
            // Returns three fixed Edge and web-cache locations under local application data plus
            // per-package paths from FillEdgeFiles; on failure the list holds whatever was added
            // before the error.
            List<string> oList = null;
            try
            {
                oList = new List<string>();
                string sLocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                oList.Add(Path.Combine(sLocalAppData, "Microsoft\\Windows\\WebCache\\WebCacheV01.dat"));
                oList.Add(Path.Combine(sLocalAppData, "Packages\\Microsoft.MicrosoftEdge_8wekyb3d8bbwe\\AC\\MicrosoftEdge\\Cookies\\Low\\"));
                oList.Add(Path.Combine(sLocalAppData, "Microsoft\\Edge\\User Data\\Default"));

                string sBaseDir = Path.Combine(sLocalAppData, "Packages");
                // Each of these entries is appended under every matching package folder by
                // FillEdgeFiles.
                var _conSurvey2 = new[] { "Internet Explorer", "{0}\\LocalState\\MicrosoftEdge\\Cookies", "Microsoft.MicrosoftEdge_8wekyb3d8bbwe\\AC\\#!001\\MicrosoftEdge\\Cache" };

                FillEdgeFiles(sBaseDir, ref oList, _conSurvey2);
            }
            catch (Exception e)
            {
                WriteToFile(String.Format("Error [{0}] : Message {1}", this, e.Message));
            }
            return oList;
        }

        /// <summary>
        /// For every folder under sBaseDir whose name, as text, starts with
        /// "Microsoft.MicrosoftEdge_", it adds one path per entry of _conSurvey2, as
        /// sBaseDir\package\entry. If sBaseDir is missing, the exception is logged and the list
        /// keeps its earlier entries.
        /// </summary>
        private void FillEdgeFiles(string sBaseDir, ref List<string> oList, string[] _conSurvey2)
        {
            try
            {
                var dirInfo = new DirectoryInfo(sBaseDir);

                foreach (var d in dirInfo.GetDirectories().Where(x => Convert.ToString(x).StartsWith("Microsoft.MicrosoftEdge_")))
                {

                    foreach (var v in _conSurvey2)
                    {
                        oList.Add(Path.Combine(sBaseDir, String.Format(@"{0}\{1}", d, v)));
                    }
                }

            }
            catch (Exception e)
            {
                WriteToFile(String.Format("Error [{0}] : Message {1}", this, e.Message));
            }

        }

        /// <summary>
        /// Whether the task defined is exissting ot Not
        /// </summary>
        /// <param name="nTaskName"></param>
        /// <returns></returns>
        public bool IsTaskExists(string nTaskName)
        {
            // Asks the local Task Scheduler for a task with this name; any scheduler error is
            // logged and reported as false, the same result as a missing task.
            bool bop = false;
            try
            {
                using (TaskService ts = new TaskService())
                {
                    if (ts.GetTask(nTaskName) != null)
                    {
                        bop = true;
                    }
                    else
                    {
                        bop = false;
                    }
                }
            }
            catch (Exception e)
            {
                bop = false;
                WriteToFile(string.Format("Error in Utils [{0}] IsTaskExists Message {1}", this, e.Message));
            }

            return bop;
        }







        #region File Operations


        /// <summary>
        /// Appends one line to the log file at cGlobal.AppDataConfigPath, prefixed with the current
        /// time in the culture's general "G" format, e.g. "1/2/2024 3:04:05 PM - message"; if
        /// writing fails, the exception goes to the Windows event log under cGlobal.AppName.
        /// </summary>
        public void WriteToFile(string msg)
        {
            try
            {
                // The file is created empty first, then reopened for append.
                if (!File.Exists(cGlobal.AppDataConfigPath))
                {
                    FileStream fsOutput = new FileStream(cGlobal.AppDataConfigPath, FileMode.CreateNew, FileAccess.Write);
                    fsOutput.Close();
                    fsOutput.Dispose();
                }

                StreamWriter m_streamWriter = new StreamWriter(cGlobal.AppDataConfigPath, true);
                m_streamWriter.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString("G"), msg));
                m_streamWriter.Close();
                m_streamWriter.Dispose();


            }
            catch (System.Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry(cGlobal.AppName, "WriteFileException : " + ex.ToString());
            }
        }

        /// <summary>
        /// Same pattern as WriteToFile but to cGlobal.AppDataCachePath, with bare "\n" characters
        /// turned into the platform line break so multi-line messages keep their layout.
        /// </summary>
        public void WriteToYARAFile(string msg)
        {
            try
            {
                if (!File.Exists(cGlobal.AppDataCachePath))
                {
                    FileStream fsOutput = new FileStream(cGlobal.AppDataCachePath, FileMode.CreateNew, FileAccess.Write);
                    fsOutput.Close();
                    fsOutput.Dispose();
                }

                StreamWriter m_streamWriter = new StreamWriter(cGlobal.AppDataCachePath, true);
                msg = string.Format("{0} - {1}", DateTime.Now.ToString("G"), msg);
                msg = msg.Replace("\n", Environment.NewLine);
                m_streamWriter.WriteLine(msg);
                m_streamWriter.Close();
                m_streamWriter.Dispose();


            }
            catch (System.Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), "WriteFileException : " + ex.ToString());
            }
        }

        /// <summary>
        /// Static twin of WriteToFile for callers without a CUtils instance; it writes to the same
        /// file in the same format, but its event log fallback uses the product name as source.
        /// </summary>
        public static void WriteStaticToFile(string msg)
        {
            try
            {
                if (!File.Exists(cGlobal.AppDataConfigPath))
                {
                    FileStream fsOutput = new FileStream(cGlobal.AppDataConfigPath, FileMode.CreateNew, FileAccess.Write);
                    fsOutput.Close();
                    fsOutput.Dispose();
                }

                StreamWriter m_streamWriter = new StreamWriter(cGlobal.AppDataConfigPath, true);
                m_streamWriter.WriteLine(string.Format("{0} - {1}", DateTime.Now.ToString("G"), msg));
                m_streamWriter.Close();
                m_streamWriter.Dispose();


            }
            catch (System.Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), "WriteFileException : " + ex.ToString());
            }
        }

        /// <summary>
        /// fetures different properties for the logging should be appended or not
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="ExcelPath"></param>
        public void WriteToFile(string msg, string ExcelPath)
        {
            // Shortcut that writes msg as a whole line and appends it to ExcelPath, with no
            // timestamp.
            WriteToFile(msg, ExcelPath, true, true);
        }
        /// <summary>
        /// Writes msg to any file as given, with no timestamp; Append false overwrites the file,
        /// and bWriteLine false omits the line terminator so consecutive calls join on one line.
        /// </summary>
        public void WriteToFile(string msg, string ExcelPath, bool bWriteLine, bool Append)
        {
            try
            {
                if (!File.Exists(ExcelPath))
                {
                    FileStream fsOutput = new FileStream(ExcelPath, FileMode.CreateNew, FileAccess.Write);
                    fsOutput.Close();
                    fsOutput.Dispose();
                }

                StreamWriter m_streamWriter = new StreamWriter(ExcelPath, Append);
                if (bWriteLine)
                {
                    m_streamWriter.WriteLine(msg);
                }
                else
                {
                    m_streamWriter.Write(msg);
                }

                m_streamWriter.Close();
                m_streamWriter.Dispose();


            }
            catch (System.Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), "WriteFileException : " + ex.ToString());
            }
        }

        /// <summary>
        /// Same as the four-argument overload but with an explicit encoding.
        /// </summary>
        public void WriteToFile(string msg, string ExcelPath, bool bWriteLine, bool Append, Encoding oEncoding)
        {
            try
            {
                if (!File.Exists(ExcelPath))
                {
                    FileStream fsOutput = new FileStream(ExcelPath, FileMode.CreateNew, FileAccess.Write);
                    fsOutput.Close();
                    fsOutput.Dispose();
                }

                StreamWriter m_streamWriter = new StreamWriter(ExcelPath, Append, oEncoding);
                if (bWriteLine)
                {
                    m_streamWriter.WriteLine(msg);
                }
                else
                {
                    m_streamWriter.Write(msg);
                }

                m_streamWriter.Close();
                m_streamWriter.Dispose();


            }
            catch (System.Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), "WriteFileException : " + ex.ToString());
            }
        }




        /// <summary>
        /// Reads the whole file and returns it lowercased, so callers compare against lowercase
        /// text; a failed read is logged and returns an empty string.
        /// </summary>
        public string ReadFromFile(string sFileName)
        {
            string op = string.Empty;
            try
            {

                StreamReader m_sReader = new StreamReader(sFileName);
                op = m_sReader.ReadToEnd().ToLower();
                m_sReader.Close();
                m_sReader.Dispose();



            }
            catch (System.Exception e)
            {
                WriteToFile(string.Format("Error [ReadFromFile] : Utils : {0} : Filename {1} : Message {2}", this, sFileName, e.Message));
            }
            return op;
        }

        /// <summary>
        /// Returns a buffer as long as the whole file. With SkipFirstLineIfFileExists it reads from
        /// byte 78, so the remaining bytes fill the start of the buffer and the last 78 stay 0: a
        /// 100-byte file gives 22 bytes of data followed by 78 zeros. Failure returns null.
        /// </summary>
        public byte[] ReadFromFileAsBinary(string sFileName, bool SkipFirstLineIfFileExists)
        {
            byte[] op = null;
            try
            {

                FileStream fPassword = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
                BinaryReader brPassword = new BinaryReader(fPassword);
                if (SkipFirstLineIfFileExists)
                {
                    fPassword.Position = 78;
                }



                op = new byte[fPassword.Length];
                brPassword.Read(op, 0, (int)fPassword.Length);

                brPassword.Close();
                fPassword.Close();

            }
            catch (System.Exception e)
            {
                WriteToFile(string.Format("Error [ReadFromFileAsBinary] : Utils : {0} : Filename {1} :  {2}", this, sFileName, e.Message));
            }
            return op;
        }



        /// <summary>
        /// Appends the raw bytes to ExcelPath, creating the file when it is missing; BinaryWriter
        /// writes a byte array with no length prefix.
        /// </summary>
        public void WriteToRegFile(byte[] msg, string ExcelPath, bool bWriteLine)
        {
            try
            {
                FileStream oFsOp = null;
                if (File.Exists(ExcelPath))
                {
                    oFsOp = File.Open(ExcelPath, FileMode.Open, FileAccess.Write);
                    // Moving to the end makes FileMode.Open behave as append without truncating.
                    oFsOp.Position = oFsOp.Length;
                }
                else
                {
                    oFsOp = File.Open(ExcelPath, FileMode.Create, FileAccess.Write);
                }

                BinaryWriter m_streamWriter = new BinaryWriter(oFsOp, Encoding.UTF8);

                m_streamWriter.Write(msg);
                m_streamWriter.Close();
                oFsOp.Close();
            }
            catch (System.Exception ex)
            {
                WriteToFile(string.Format("Error [WriteToFile] : Utils : {0} : Filename: {1} : Message {2}", this, ExcelPath, ex.Message));
            }
        }

        /// <summary>
        /// Appends msg in BinaryWriter string form: a 7-bit encoded length followed by UTF-8 bytes,
        /// so "abc" is stored as 0x03 'a' 'b' 'c' and must be read back with
        /// BinaryReader.ReadString.
        /// </summary>
        public void WriteToRegFile(string msg, string ExcelPath, bool bWriteLine)
        {
            try
            {
                FileStream oFsOp = null;
                if (File.Exists(ExcelPath))
                {
                    oFsOp = File.Open(ExcelPath, FileMode.Open, FileAccess.Write);
                    oFsOp.Position = oFsOp.Length;
                }
                else
                {
                    oFsOp = File.Open(ExcelPath, FileMode.Create, FileAccess.Write);
                }

                BinaryWriter m_streamWriter = new BinaryWriter(oFsOp);

                m_streamWriter.Write(Convert.ToString(msg));
                m_streamWriter.Close();
                oFsOp.Close();
            }
            catch (System.Exception ex)
            {
                WriteToFile(string.Format("Error [WriteToFile] : Utils : {0} : Filename: {1} : Message {2}", this, ExcelPath, ex.ToString()));
            }
        }
        #endregion


        /// <summary>
        /// Starts a process with a hidden window and returns its exit code when WaitForExit is
        /// true, otherwise 0 right after launch. There is no catch, so a missing executable throws
        /// to the caller.
        /// </summary>
        public int ExecuteProcess(string sProcName, string ProcArgs, bool shellExecute, bool CreateNoWindow, bool WaitForExit)
        {
            int exitCode = 0;
            Process proc = new Process();
            proc.StartInfo.FileName = sProcName;
            proc.StartInfo.Arguments = ProcArgs;
            proc.StartInfo.UseShellExecute = shellExecute;
            proc.StartInfo.CreateNoWindow = CreateNoWindow; //true
            proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            proc.StartInfo.RedirectStandardOutput = false;
            proc.StartInfo.ErrorDialog = false;

            proc.Start();
            if (WaitForExit)
            {
                proc.WaitForExit();
                exitCode = proc.ExitCode;
                // The Process object is closed only on the waiting path; otherwise it is left to
                // the garbage collector.
                proc.Close();
                proc.Dispose();
            }
            return exitCode;
        }

        #region Registry Operations

        /// <summary>
        /// Maps a full hive name to its root key, ignoring case; "HKEY_LOCAL_MACHINE" gives
        /// LocalMachine, while an unrecognised name such as "HKLM" falls through to Users.
        /// </summary>
        public RegistryKey GetRegistryHive(string sRegistryHive)
        {

            sRegistryHive = sRegistryHive.ToLower();
            RegistryKey oRegKey = null;
            if (sRegistryHive == "hkey_classes_root")
            {
                oRegKey = Microsoft.Win32.Registry.ClassesRoot;
            }
            else if (sRegistryHive == "hkey_current_user")
            {
                oRegKey = Microsoft.Win32.Registry.CurrentUser;
            }
            else if (sRegistryHive == "hkey_local_machine")
            {
                oRegKey = Microsoft.Win32.Registry.LocalMachine;
            }
            else if (sRegistryHive == "hkey_current_config")
            {
                oRegKey = Microsoft.Win32.Registry.CurrentConfig;
            }
            else if (sRegistryHive == "hkey_users")
            {
                oRegKey = Microsoft.Win32.Registry.Users;
            }
            else
            {
                oRegKey = Microsoft.Win32.Registry.Users;
            }
            return oRegKey;
        }


        #endregion








        #region FIXED

        /// <summary>
        /// Gets the company name
        /// </summary>
        /// <returns>string</returns>
        public string GetCompanyName()
        {
            // Fixed literal rather than assembly metadata; the path helpers below use
            // cGlobal.GetCompanyName instead.
            return "Alvozo";
        }

        public string GetProductName()
        {
            // Reads AssemblyProduct from the assembly containing this code, not from the entry
            // executable; if the attribute is absent, the [0] index throws.
            return ((System.Reflection.AssemblyProductAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), true)[0]).Product;
        }

        public string GetShortProductName()
        {
            // Convert.ToString turns a missing "product_name" setting into an empty string.
            return System.Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["product_name"]);
        }


        public string GetApplicationVersion()
        {
            // Uses AssemblyFileVersion, which can differ from the assembly version that binding
            // uses.
            return ((System.Reflection.AssemblyFileVersionAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), true)[0]).Version;
        }

        public string GetUpdateUrl()
        {
            // The appSettings key is the string held in URLEnum.PrimaryUpdateServerUrl.
            return System.Convert.ToString(System.Configuration.ConfigurationManager.AppSettings[URLEnum.PrimaryUpdateServerUrl]);
        }

        /// <summary>
        /// Returns update server URLs from appSettings keys "UpdateServerUrl1", "UpdateServerUrl2"
        /// and so on; any other enum value gives an empty list.
        /// </summary>
        public List<string> GetUpdateUrlCollection(cEnums.eCheckForUpdateType oCheckForUpdateType)
        {
            List<string> oUrlCollection = new List<string>();
            try
            {
                switch (oCheckForUpdateType)
                {
                    case cEnums.eCheckForUpdateType.Check_All_Servers:
                        // A missing count converts to 0 and gives an empty list; a non-numeric
                        // count throws FormatException, which is logged. A count of 3 reads keys 1
                        // to 3, and a missing key adds an empty string.
                        int ncount = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings[cntAppSettings.AppSettingsServerEntryCount]);
                        for (int iC = 1; iC <= ncount; iC++)
                        {
                            oUrlCollection.Add(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrl" + iC]));
                        }
                        break;
                    case cEnums.eCheckForUpdateType.Check_Primary_Server:
                        oUrlCollection.Add(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrl" + 1]));
                        break;
                    case cEnums.eCheckForUpdateType.Check_Alternate_Server_1:
                        oUrlCollection.Add(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateServerUrl" + 2]));
                        break;
                }
            }
            catch (System.Exception e)
            {
                this.WriteToFile(string.Format("Error [GetUpdateUrlCollection]  : Utilities {0} : Message {1}", this, e.Message));
            }
            return oUrlCollection;
        }

        /// <summary>
        /// Index 0 in the full server list means primary; any other position, including not found
        /// (-1), is treated as the alternate server.
        /// </summary>
        public cEnums.eCheckForUpdateType GetUrlServerType(string sUrl)
        {
            cEnums.eCheckForUpdateType sServerType = cEnums.eCheckForUpdateType.Check_Primary_Server;
            try
            {
                // Only the configured URLs are lowercased, so sUrl must be passed in lowercase to
                // be recognised as primary.
                if (GetUpdateUrlCollection(cEnums.eCheckForUpdateType.Check_All_Servers).FindIndex(x => x.ToLower() == sUrl) == 0)
                {
                    sServerType = cEnums.eCheckForUpdateType.Check_Primary_Server;
                }
                else
                {
                    sServerType = cEnums.eCheckForUpdateType.Check_Alternate_Server_1;
                }
            }
            catch (System.Exception e)
            {
                this.WriteToFile(string.Format("Error [GetUrlServerType] : Utils : {0} : Message {1} ", this, e.Message));
            }
            return sServerType;
        }

        /// <summary>
        /// Gets Update Paramters 
        /// </summary>
        /// <returns></returns>
        public string GetUpdateParamsBasic()
        {

            return Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateParamsBasic"]);


        }
        public string GetUpdateParamsBasic(string m_ApplicationId, string m_ProductName, uint m_CurrentUpdateVersion)
        {
            // The setting is a format string: {0} receives the product name, {1} the application
            // id and {2} the update version, in that order, which differs from the parameter
            // order.
            return string.Format(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateParamsBasic"]), m_ProductName, m_ApplicationId, m_CurrentUpdateVersion);
        }

        /// <summary>
        /// Gets UpdateParams  
        /// </summary>
        /// <returns></returns>
        public string GetUpdateParamsAdvanced()
        {

            return Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UpdateParamsAdv"]);


        }




        /// <summary>
        /// Returns Executable Application Path
        /// </summary>
        /// <returns></returns>
        public static string GetApplicationExecutablePath()
        {
            // Cuts the assembly location at its last backslash, so "C:\App\ScanEngine.dll" gives
            // "C:\App" with no trailing separator.
            string strLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
            strLocation = strLocation.Substring(0, strLocation.LastIndexOf("\\"));
            return strLocation;

        }
        #endregion
        /// <summary>
        /// Returns base user application data directory
        /// typically C:\ProgramData\User\Roaming
        /// </summary>
        /// <returns>string</returns>
        public string getAppDataApplicationPath()
        {
            // Resolves the roaming ApplicationData folder plus company and application subfolders
            // and creates it if needed.
            string sfolder = string.Empty;
            try
            {

                sfolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine(cGlobal.GetCompanyName(), cGlobal.DATABASE_DIR_APP_NAME));
                if (!Directory.Exists(sfolder))
                {
                    Directory.CreateDirectory(sfolder);
                }
            }
            catch (TypeInitializationException ex)
            {
                // A TypeInitializationException here wraps a failure in cGlobal's static
                // initialisation; the inner exception is traced before the original is rethrown
                // unchanged.
                Trace.WriteLine(ex.InnerException);
                throw;
            }
            return sfolder;
        }

        /// <summary>
        /// Temporary Extraction path for extracting resources and found items
        /// </summary>
        /// <returns></returns>
        public string getTempExtractionPath()
        {
            // Fixed-name folder under the user's temp directory, created on every call if missing;
            // GetTempExtPathWithRandID and ClearTempDir both go through it.
            string sfolder = Path.Combine(Path.GetTempPath(), cConstants.nTEMP_FOLDER_NAME);

            if (!Directory.Exists(sfolder))
            {
                Directory.CreateDirectory(sfolder);
            }
            return sfolder;
        }


        /// <summary>
        /// Gets the required folder name residing in the common ApplicationData folder.
        /// </summary>
        /// <returns>string</returns>
        public string getCommonAppDataApplicationPath()
        {
            // Machine-wide counterpart of getAppDataApplicationPath under CommonApplicationData;
            // the report stylesheet and several program folders live beneath it.
            string sfolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine(cGlobal.GetCompanyName(), cGlobal.DATABASE_DIR_APP_NAME));
            if (!Directory.Exists(sfolder))
            {
                Directory.CreateDirectory(sfolder);
            }
            return sfolder;
        }

        /// <summary>
        /// Gets the required folder name residing in ApplicationData folder of User environment . 
        /// </summary>
        /// <returns>string</returns>
        public string getCommonAppDataPath()
        {
            // Despite its name it combines the roaming ApplicationData folder, giving the same
            // path as getAppDataApplicationPath but without its exception tracing.
            string sfolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine(cGlobal.GetCompanyName(), cGlobal.DATABASE_DIR_APP_NAME));
            if (!Directory.Exists(sfolder))
            {
                Directory.CreateDirectory(sfolder);
            }
            return sfolder;
        }

        public string getUserAppDataLogPath()
        {
            // Subfolder named by cGlobal.ProductNameLabel under the per-user application folder,
            // created on demand.
            string sfolder = Path.Combine(this.getAppDataApplicationPath(), cGlobal.ProductNameLabel);
            if (!Directory.Exists(sfolder))
            {
                Directory.CreateDirectory(sfolder);
            }
            return sfolder;
        }

        public string getAppDataTempPath()
        {
            string sfolder = Path.Combine(this.getAppDataApplicationPath(), cGlobal.TEMP_DIR);
            if (!Directory.Exists(sfolder))
            {
                Directory.CreateDirectory(sfolder);
            }
            return sfolder;

        }

        public string GetDatabasePath()
        {
            // The subfolder name is taken from cGlobal.ScanTimeout under the common application
            // folder and is created on demand.
            string sfolder = Path.Combine(this.getCommonAppDataApplicationPath(), cGlobal.ScanTimeout);
            if (!Directory.Exists(sfolder))
            {
                Directory.CreateDirectory(sfolder);
            }
            return sfolder;
        }


        public string GetUpdatePath()
        {
            // The subfolder name is taken from cGlobal.ConfigBackupName under the common
            // application folder.
            string sfolder = Path.Combine(this.getCommonAppDataApplicationPath(), cGlobal.ConfigBackupName);
            if (!Directory.Exists(sfolder))
            {
                Directory.CreateDirectory(sfolder);
            }
            return sfolder;

        }

        public string GetASPStandAlonePath()
        {
            // Fixed executable name inside the application's folder under Program Files;
            // KillASPifExists and LaunchASPifExists both test this path first.
            return Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), cGlobal.DATABASE_DIR_APP_NAME + "\\b1QSyVJL.exe");
        }

        public void KillASPifExists()
        {
            try
            {
                if (File.Exists(GetASPStandAlonePath()))
                {
                    // All with a lambda that always returns true visits every matching process, so
                    // each one is killed; a failed Kill throws out of the loop and stops the rest.
                    Process.GetProcessesByName("b1QSyVJL").All(x => { x.Kill(); return true; });

                }
                // The 200 ms pause runs whether or not anything was killed; errors here go to a
                // message box rather than the log.
                Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error [...] " + ex.Message);
            }
        }
        public void LaunchASPifExists()
        {
            LaunchASPifExists(string.Empty);
        }
        /// <summary>
        /// Launches the executable through the shell without waiting, so nothing is known of its
        /// outcome; nothing happens when the file is absent.
        /// </summary>
        public void LaunchASPifExists(string sParams)
        {
            if (File.Exists(GetASPStandAlonePath()))
            {
                ExecuteProcess(GetASPStandAlonePath(), sParams, true, false, false);
            }
        }





















        public bool DoesASOExists()
        {
            try
            {
                // Only the file's presence under Program Files is checked; GetShFolderPath
                // failures are logged and reported as false.
                return File.Exists(Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), "EvraLio\\bpG1Ett.exe"));
            }
            catch (Exception e)
            {
                WriteToFile("Error [DoesASOExists] Message " + e.Message);
                return false;
            }
        }
        public bool ShowASOOffer()
        {
            // True only for registered copies with 8 to 367 days left, both ends included: 7 days
            // gives false, 8 true, 367 true, 368 false.
            return cGlobal.cRegDetails.DaysLeft > 7 && cGlobal.cRegDetails.DaysLeft < 368 && cGlobal.cRegDetails.IsRegistered;
        }



        public string GetTempExtPathWithRandID(bool CreateIfNotExists)
        {
            // Random.Next returns a non-negative int, so the folder name is a decimal number; two
            // calls can draw the same number and share a folder.
            string sfolder = Path.Combine(this.getTempExtractionPath(), oRandom.Next().ToString());
            // The non-short-circuit & evaluates both sides, which changes nothing here; the folder
            // is created only when it is missing and creation was requested.
            if (!Directory.Exists(sfolder) & CreateIfNotExists)
            {
                Directory.CreateDirectory(sfolder);
            }
            return sfolder;
        }


        #region String Manipulation



        /// <summary>
        /// Simple Encryption With NOT
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public string EncryptString(string Value)
        {
            // Flips every bit of each UTF-16 code unit, e.g. 'A' (0x0041) becomes 0xFFBE; applying
            // it twice restores the input, so the same method reverses itself.
            StringBuilder output = new StringBuilder(1024);
            Char[] chrs = Value.ToCharArray();
            foreach (Char x in chrs)
            {
                output.Append((Char)~x);
            }
            return output.ToString();


        }

        /// <summary>
        /// Simple Encryption With NOT
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public string EncryptAnsiString(string Value)
        {
            // Identical to EncryptString; characters are still treated as 16-bit units, not bytes.
            StringBuilder output = new StringBuilder(1024);
            Char[] chrs = Value.ToCharArray();
            foreach (Char x in chrs)
            {
                output.Append((Char)~x);
            }
            return output.ToString();


        }


        /// <summary>
        /// Converts a separated list of file extensions to a single regex pattern
        /// </summary>
        /// <param name="sCommaList"></param>
        /// <returns></returns>
        public string ConvertListToRegexPattern(string sCommaList)
        {
            // Turns "exe,.dll" into "\.exe$|\.dll$": each item gets an escaped dot unless it
            // already starts with one, is anchored to the end of the string, and is joined with
            // "|".
            string sPattern = string.Empty;
            string[] oItems = Regex.Split(sCommaList, ",");
            for (int i = 0; i < oItems.Length; i++)
            {
                if (oItems[i].StartsWith("."))
                {
                    sPattern = sPattern + "\\" + oItems[i] + "$|";
                }
                else
                {
                    sPattern = sPattern + "\\." + oItems[i] + "$|";
                }
            }
            if (sPattern.EndsWith("|"))
            {
                // Removes only the final separator added by the last item.
                sPattern = sPattern.Remove(sPattern.LastIndexOf("|"), 1);
            }
            return sPattern;
        }



        /// <summary>
        /// Converts the List to XML with the same specified nodes with the attribs specified
        /// with ParseXML()
        /// </summary>
        /// <param name="args"></param>
        /// <param name="rootName"></param>
        /// <param name="elemName"></param>
        /// <param name="attribName"></param>
        /// <returns></returns>
        public string ConvertToXMLAttributes<T>(List<T> args, string rootName, string elemName, string attribName)
        {
            // Builds flat XML from ToString of each item: [1, 2] with root "r", element "e" and
            // attribute "v" gives <r><e v="1" /><e v="2" /></r>. Values are inserted as is, so
            // they must not contain quotes, ampersands or angle brackets, and a null item throws.
            StringBuilder argXml = new StringBuilder();
            argXml.Append(string.Format("<{0}>", rootName));
            foreach (T temp in args)
            {
                Object myT = temp;

                argXml.Append("<" + elemName + " " + attribName + "=\"" + myT.ToString() + "\" />");
            }
            argXml.Append("</" + rootName + ">");
            return argXml.ToString();
        }




        /// <summary>
        /// Encodes the spyware name
        /// </summary>
        /// <param name="sSpywareName"></param>
        /// <returns></returns>
        public string EncodeSpywareName(string sSpywareName)
        {
            // Tries the first substitution; if Replace reports anything other than -1 the result
            // is returned, otherwise the second substitution is applied. The ref argument receives
            // the updated text.
            if (cWin32APIs.Replace(sSpywareName, "JKLG", "WUPV", ref sSpywareName, StringComparison.OrdinalIgnoreCase) != -1)
            {
                return sSpywareName;
            }
            cWin32APIs.Replace(sSpywareName, "WUPV", "YZAB", ref sSpywareName, StringComparison.OrdinalIgnoreCase);
            return sSpywareName;
        }

        /// <summary>
        /// Decodes the spyware name
        /// </summary>
        /// <param name="sSpywareName"></param>
        /// <returns></returns>
        public string DecodeSpywareName(string sSpywareName)
        {
            // Mirror of EncodeSpywareName with each substitution pair reversed, tried in the same
            // order.
            if (cWin32APIs.Replace(sSpywareName, "WUPV", "JKLG", ref sSpywareName, StringComparison.OrdinalIgnoreCase) != -1)
            {
                return sSpywareName;
            }
            cWin32APIs.Replace(sSpywareName, "YZAB", "WUPV", ref sSpywareName, StringComparison.OrdinalIgnoreCase);
            return sSpywareName;
        }
        #endregion








        public string GetThreatLevelString(cEnums.eThreatLevel oThreatLevel)
        {
            // Returns the enum member name, or the number as text for an undefined value;
            // GenerateFinalLogXML writes it into the report.
            return oThreatLevel.ToString();
        }

        /// <summary>
        /// Strips an "HK_" or "HKCU" prefix and returns true only when text remains after it:
        /// "HKCU\Software" becomes "\Software", while "HKCU" alone is left as is and returns false.
        /// StartsWith compares the string as passed, so a lowercase prefix is not stripped.
        /// </summary>
        private static bool RemovePreString(ref string sFullPath)
        {
            sFullPath.ToUpper();
            if (sFullPath.StartsWith("HK_") && sFullPath.Length > 3)
            {
                sFullPath = sFullPath.Substring(3);
                return true;
            }
            if (sFullPath.StartsWith("HKCU") && sFullPath.Length > 4)
            {
                sFullPath = sFullPath.Substring(4);
                return true;
            }
            return false;
        }

     
    }
}
