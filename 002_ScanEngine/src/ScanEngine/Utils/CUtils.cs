#region Using Directives
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Reflection.Emit;
using System.Xml;
using System.Xml.Xsl;
using ScanEngine.Core;
using Microsoft.Win32;
using IWshRuntimeLibrary;
using System.Net;
using System.Management;
using System.Text.RegularExpressions;
using System.Linq;
using System.ServiceProcess;
using System.Web;
using System.Net.NetworkInformation;
using System.Configuration;
using Microsoft.Win32.TaskScheduler;
using File = System.IO.File;
using System.Data.SQLite;
using System.Globalization;
using System.Xml.Linq;
using System.Timers;
using System.Security.Permissions;
#endregion
namespace ScanEngine.Utils
{
    #region Class CUtils
    [FileIOPermission(SecurityAction.Demand, Unrestricted = true, AllFiles = FileIOPermissionAccess.AllAccess)]
    public class CUtils
    {
        #region Variables Declaration
        public System.Timers.Timer AutoHandleTimer;
        private string m_sMacAddress;
        public static object oLockObject = new object();
        private string m_sNodeInfo;
        private string m_sPeExtensionPattern;
        private string m_sDocumentExtensionPattern;
        public Random oRandom = new Random();
        #endregion

        #region Constructor
        public CUtils()
        {
            AutoHandleTimer = new System.Timers.Timer();
            m_sPeExtensionPattern = @"\.(\x63h\x6d|b\x61|t\x77a\x69n|do\x63m|m\x64b)\b";
            m_sDocumentExtensionPattern = @"\.(\x70\x70\x74|d\x6ftx|docx?|\x64ot|r\x74f|t\x78t)\b";

        }
        #endregion

        #region Static Functions

        public string MacAddress
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_sMacAddress))
                {
                    this.m_sMacAddress = this.getMACAddress(Environment.MachineName);
                }

                return this.m_sMacAddress;
            }
        }
        
        public string GetSystemInfo
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_sNodeInfo))
                {
                    this.m_sNodeInfo = this.getNodeInfo(Environment.MachineName);
                }

                return this.m_sNodeInfo;
            }            
        }

        /// <summary>
        /// This function gets the MAC Address of the connected node name.
        /// If the node name is local then, while first time accesing it
        /// Send ARP message to claim the MAC ID, it would take a little undfined time
        /// for the function to get log entires.
        /// </summary>
        /// <param name="nodeName">Node name to get the MAC address eg: local or PC NAme or IP or  localhost</param>
        /// <returns>MAC Address in printable format.</returns>
        public string getMACAddress(string nodeName)
        {            
            try
            {
                IPHostEntry p_oHostEntry = null;

                try
                {
                    // A name that does not resolve returns an empty string without being logged.
                    // Other failures are logged by the outer catch.
                    p_oHostEntry = Dns.GetHostByName(nodeName);
                }

                catch (Exception)
                {
                    return string.Empty;
                }  

                IPAddress[] p_arIpAddress = p_oHostEntry.AddressList;
                byte[] p_arMacAddr = new byte[6];

                int nLenght = p_arMacAddr.Length;
                // SendARP is asked about the first resolved address only. Its result code is not
                // checked, so a failed lookup still yields six zero bytes, formatted as
                // "00-00-00-00-00-00".
                cWin32APIs.SendARP((int)p_arIpAddress[0].Address, 0, p_arMacAddr, ref nLenght);

                // BitConverter formats the bytes as hyphen-separated uppercase hex pairs.
                return BitConverter.ToString(p_arMacAddr, 0, 6);
            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("getMACAddress : Exception Raised {0} {1}", nodeName, Ex.Message));                
                return string.Empty;
            }
        }

        /// <summary>
        /// This function gets the node name, its IP addresses and the MAC Address
        /// of the first IP address of the given node name.
        /// </summary>
        /// <param name="nodeName">Node name to get the information eg: local or PC NAme or IP or  localhost</param>
        /// <returns>Node name, IP addresses and MAC Address joined in printable format.</returns>
        public string getNodeInfo(string nodeName)
        {
            string[] arrayData = new string[3];
            try
            {
                arrayData[0] = nodeName;
                IPHostEntry p_oHostEntry = null;

                try
                {
                    p_oHostEntry = Dns.GetHostByName(nodeName);
                }

                catch (Exception)
                {
                    return string.Empty;
                }

                IPAddress[] p_arIpAddress = p_oHostEntry.AddressList;

                foreach (IPAddress p_singleIpInfo in p_arIpAddress)
                {
                    arrayData[1] +=  p_singleIpInfo.ToString() + ",";
                }

                // When the host resolves to no addresses, arrayData[1] is still null, so EndsWith
                // throws and the catch returns an empty string.
                if (arrayData[1].EndsWith(","))
                {
                    arrayData[1] = arrayData[1].Substring(0, arrayData[1].Length - 1);
                }

                byte[] p_arMacAddr = new byte[6];

                int nLenght = p_arMacAddr.Length;
                cWin32APIs.SendARP((int)p_arIpAddress[0].Address, 0, p_arMacAddr, ref nLenght);

                string oMacAddress = BitConverter.ToString(p_arMacAddr, 0, 6);
                arrayData[2] = oMacAddress;
                // The three parts are joined with "." although the addresses also contain dots.
                // For example "PC.10.0.0.1.00-11-22-33-44-55" cannot be split back into its parts
                // by that separator.
                return String.Join(".", arrayData);
            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("getNodeInfo : Exception Raised {0} {1}", nodeName, Ex.Message));
                return string.Empty;
            }
        }

        
        /// <summary>
        /// This function generates the native CRC signature for the given file        
        /// </summary>
        /// <param name="filepath">Complete FilePath as string type.</param>        
        /// <returns>CRC signature for the given FilePath.</returns>
        public string getFileSign(string filepath)
        {
            return getNewFileSign(filepath);
        }

        public string getNewFileSign(string filepath)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(filepath.ToCharArray());            
            // Capacity 520 is the buffer size handed to the native CRC call. If the call throws,
            // whatever is in the builder, possibly an empty string, is returned.
            StringBuilder hash = new StringBuilder(520);
            try
            {
                cWin32APIs.GetCRCSigNature(sb, ref hash);
                return hash.ToString();
            }

            catch (Exception)
            {
                return hash.ToString();
            }

            finally
            {
                sb = null;
            }
        }

        public ulong getUnmanagedFileCrc(string sInput)
        {
            try
            {
                // The character count is passed as the length, not a byte count. Any exception,
                // including a null input, makes the method return 0.
                return cWin32APIs.GetStringHash(sInput, (uint)sInput.Length);
            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("getUnmanagedFileCrc : Exception Raised {0} {1}", this, Ex.Message));
            }

            return 0;
        }

        /// <summary>
        /// This function generates MD5 Check sum for the given file        
        /// </summary>
        /// <param name="filepath">Complete FilePath as string type.</param>        
        /// <returns>MD5 CheckSum for the given FilePath.</returns>
        public string getMD5(string sFilepath)
        {
            try
            {
                // FileShare.ReadWrite lets a file that another process holds open for writing
                // still be hashed.
                FileStream fileStream = new FileStream(sFilepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                MD5CryptoServiceProvider md5CryptoProvider = new MD5CryptoServiceProvider();

                byte[] checksumHash = md5CryptoProvider.ComputeHash(fileStream);
                fileStream.Close();

                StringBuilder sb = new StringBuilder(33);

                for (int i = 0; i < checksumHash.Length; i++)
                {
                    // Each byte becomes two lowercase hex digits, padded with a leading zero, so
                    // an MD5 digest is always 32 characters.
                    sb.Append(Convert.ToString(checksumHash[i], 16).PadLeft(2, '0'));
                }
                checksumHash = null;
                return sb.ToString();
            }
            catch (Exception Ex)
            {
                WriteToFile(string.Format("getMD5 : Exception Raised using [{0}] {1}", sFilepath, Ex.Message));
                return string.Empty;
            }
        }

        public string getSha128(string sFilepath)
        {
            try
            {
                System.IO.FileStream fileStream = new System.IO.FileStream(sFilepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                SHA1CryptoServiceProvider sha1CryptoProv = new SHA1CryptoServiceProvider();

                byte[] checksumHash = sha1CryptoProv.ComputeHash(fileStream);
                fileStream.Close();

                StringBuilder sb = new StringBuilder(33);

                for (int i = 0; i < checksumHash.Length; i++)
                {
                    // The SHA-1 digest gives 40 lowercase hex characters. On failure an empty
                    // string is returned.
                    sb.Append(Convert.ToString(checksumHash[i], 16).PadLeft(2, '0'));
                }

                return sb.ToString();
            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("getSha128 : Excption Raised using [{0}] {1}", sFilepath, Ex.Message));
                return string.Empty;
            }
        }
    
        /// <summary>
        /// Thus function validates whether the given filepath is valid PE 
        /// or not comparing database.
        /// </summary>
        /// <param name="sPath">Complete FilePath</param>
        /// <returns>Database ObjectStorageType for the supplied Path.</returns>
        public cEnums.eFileType isFilePE(string sPath)
        {
            long nSize = 0;
            return isFilePE(sPath, out nSize);
        }

        /// <summary>
        /// Thus function validates whether the given filepath is valid PE or not comparing database.
        /// </summary>
        /// <param name="sPath">Complete FilePath</param>
        /// <returns>Database ObjectStorageType for the supplied Path.</returns>
        public cEnums.eFileType isFilePE(string sPath, out long nSize)
        {
            nSize = 0;
            FileStream fs = null;
            try
            {
                fs = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                nSize = fs.Length;
                byte[] databyte = new byte[2];
                // Only the first two bytes decide the type. A file shorter than two bytes leaves
                // zero bytes there and falls through to the extension check.
                fs.Read(databyte, 0, 2);
                fs.Close();
                fs.Dispose();
                String filetype = new ASCIIEncoding().GetString(databyte);
                databyte = null;
                // Any file that does not start with MZ is classified as PE_BY_EXT or NONPE by its
                // extension alone. A file that cannot be opened is reported as NONPE.
                if (filetype.ToUpper() != "MZ")
                {
                    if (!this.IsPeByExtension(sPath))
                    {
                        return cEnums.eFileType.NONPE;
                    }
                    else
                    {
                         return cEnums.eFileType.PE_BY_EXT;
                    }
                }

                return cEnums.eFileType.PE;
            }
            catch (Exception Ex)
            {
                WriteToFile(string.Format("isFilePE : Exception Raised {0}, {1}", sPath, Ex.Message));
                return cEnums.eFileType.NONPE;
            }
            
        }

        private bool IsPeByExtension(string sPath)
        {
            // Both extension patterns are matched against the lower-cased path, with \b ending the
            // extension so longer suffixes do not match.
            return Regex.IsMatch(sPath.ToLower(), this.m_sPeExtensionPattern);
        }

        internal bool IsDocumentByExtension(string sPath)
        {
            return Regex.IsMatch(sPath.ToLower(), this.m_sDocumentExtensionPattern);
        }

        /// <summary>
        /// This function creates new IWshScript shortcut based on the following information
        /// </summary>
        /// <param name="sPath">Complete Path where to store shortcut</param>
        /// <param name="sName">Name of the shortcut</param>
        /// <param name="sTarget">Target path to which the shortcut should link to</param>
        /// <param name="sDescr">Description of the shortcut</param>
        /// <param name="sIconPath">Path to the icon file when you right-select the 
        /// shortcut and go properties</param>
        private void CreateShortcut(string sPath, string sName, string sTarget, string sDescr, string sIconPath)
        {
            string path = Path.Combine(sPath, sName + ".lnk");
            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                IWshShortcut s = (IWshShortcut)shell.CreateShortcut(path);
                s.TargetPath = sTarget;
                s.Description = sDescr;
                s.IconLocation = sIconPath;
                s.Save();
            }

            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Retrieve the target path of the given shortcut [.lnk] file.
        /// </summary>
        /// <param name="shortcutFilename">Complete path of the shortcut file for which the target is to determined.</param>
        /// <returns>String that specifies the target path.</returns>
        public string GetShortcutTargetFile(string shortcutFilename)
        {
            string pathOnly = string.Empty;
            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutFilename);
                pathOnly = shortcut.TargetPath;
            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("{0}.GetShortcutTargetFile(): [{1}] - {2}", this, shortcutFilename, Ex.Message));
            }
            return pathOnly;
        }

        /// <summary>
        /// Fixes Malware name for better display
        /// </summary>
        /// <param name="detectedName">name from DB which is to be fixed</param>
        /// <returns>cleaned up malware name</returns>
        public string FixMalwareName(string detectedName)
        {
            string cleanedupname = detectedName;


            // The name is only reworked when it contains ">trojan" in any case. Every other name
            // is returned unchanged.
            if (detectedName.ToLower().IndexOf(">trojan") != -1)
            {

                if (detectedName.ToLower().Contains("-potential"))
                {
                    if (detectedName.ToLower().Contains("-the"))
                    {
                        // A name holding both "-potential" and "-the" becomes "Potential threat"
                        // at once. The steps below still run on that text but find no "win" or "-"
                        // in it.
                        cleanedupname = detectedName = "Potential threat";
                    }
                    else
                    {
                        detectedName = detectedName.Replace("-potential", "").Trim();
                    }
                }

                if (detectedName.ToLower().IndexOf("win32") != -1)
                {
                    if (detectedName.ToLower().LastIndexOf("trojan") != -1)
                    {

                        // LastIndexOf is case-sensitive here, while the test above is not. When
                        // only a capitalised "Trojan" is present, the index is -1 and the
                        // Substring starts at 6.
                        cleanedupname = detectedName.Substring(detectedName.LastIndexOf("trojan") + 7).ToLower();
                    }
                    else if (detectedName.ToLower().LastIndexOf("rootkit") != -1)
                    {

                        cleanedupname = detectedName.Substring(detectedName.LastIndexOf("rootkit") + 6).ToLower();
                    }
                    else
                    {
                        cleanedupname = detectedName.Substring(detectedName.LastIndexOf(">") + 1).ToLower();

                    }

                }

                // Everything from the first "win", in any case, onward is cut off. A remainder that
                // still contains "-" is replaced by the generic label.
                if (cleanedupname.ToLower().IndexOf("win") != -1)
                {
                    cleanedupname = cleanedupname.Substring(0, cleanedupname.ToLower().IndexOf("win"));
                }

                if (cleanedupname.ToLower().IndexOf("-") != -1)
                {
                    cleanedupname = "Suspected infection";
                }
            }
            return cleanedupname;
        }
        
        /// <summary>
        /// This method counts the number of times the character is found in 
        /// given string.
        /// </summary>
        /// <param name="src">String to be searched in</param>
        /// <param name="find">Character that must be searched for</param>
        /// <returns>number of times character is found in the given string</returns>
        public static int stringCount(string src,char find)
        {
            int counter = 0;

            foreach (char s in src)
            {
                if (s == find)
                {
                    counter++;
                }
            }
            return counter;

        }

        /// <summary>
        /// This function opens or creats the file and writes the provided 
        /// input to the file.
        /// </summary>
        /// <param name="msg">Message to be written</param>
        public void WriteToFile(string msg)
        {
            try
            {
                // The file is created first and then reopened for append, so the log is created
                // when it is missing. Failures go to the Windows event log instead of throwing.
                if (!File.Exists(cGlobal.LogFilePath))
                {
                    FileStream f = new FileStream(cGlobal.LogFilePath,
                    FileMode.CreateNew, FileAccess.Write);

                    f.Close();
                    f.Dispose();
                }

                StreamWriter sw = new StreamWriter(cGlobal.LogFilePath, true);
                // The "hh" format gives a 12-hour clock with an AM/PM marker, for example
                // "05-03-2021 02:07:09 PM".
                sw.WriteLine(string.Format("{0} : {1}", DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss tt"), msg));
                sw.Close();
                sw.Dispose();                
            }
            catch (Exception e)
            {
                EventLog.WriteEntry("Galvelin Online Security", "Write to File Error:" + e.ToString());
            }
        }

        public void WriteToYARAFile(string msg)
        {
            try
            {
                if (!File.Exists(cGlobal.YaraLogFilePath))
                {
                    FileStream f = new FileStream(cGlobal.YaraLogFilePath, FileMode.CreateNew, FileAccess.Write);

                    f.Close();
                    f.Dispose();
                }

                StreamWriter sw = new StreamWriter(cGlobal.YaraLogFilePath, true);
                msg = string.Format("{0} : {1}\r\n", DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss tt"), msg);
                // A literal backslash-n sequence in the message is turned into a real line break,
                // so multi-line YARA output can be passed as one escaped string.
                msg = msg.Replace(@"\n", Environment.NewLine);

                sw.WriteLine(msg);
                sw.Close();
                sw.Dispose();
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), "Write to Yara File Error:" + e.ToString());
            }
        }
        
        
        // Static counterpart of WriteToFile(string).
        public static void WriteStaticToFile(string msg)
        {
            
            try
            {
                if (!File.Exists(cGlobal.LogFilePath))
                {
                    FileStream f = new FileStream(cGlobal.LogFilePath, FileMode.CreateNew, FileAccess.Write);

                    f.Close();
                    f.Dispose();
                }
                StreamWriter sw = new StreamWriter(cGlobal.LogFilePath, true);                
                sw.WriteLine(string.Format("{0} : {1}", DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss tt"), msg));
                sw.Close();
                sw.Dispose();
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), "Write to File Error:" + e.ToString());
            }
        }
        
        
        /// <summary>
        /// This function opens or creats the file and writes the provided 
        /// input to the file.
        /// </summary>
        /// <param name="msg">Message to be written</param>
        /// <param name="ExcelPath">Complete ExcelPath to store the message</param>
        public void WriteToFile(string msg, string ExcelPath)
        {
            this.WriteToFile(msg, ExcelPath, true, true);
        }

        /// <summary>
        /// This function opens or creats the file and writes the provided 
        /// input to the file.
        /// </summary>
        /// <param name="msg">Message to be written</param>
        /// <param name="ExcelPath">Complete ExcelPath to store the message</param>
        public void WriteToFile(string msg, string ExcelPath, bool bWriteLine, bool Append)
        {
            try
            {
                if (!File.Exists(ExcelPath))
                {
                    FileStream f =
                        new FileStream(ExcelPath, FileMode.CreateNew, FileAccess.Write);

                    f.Close();
                    f.Dispose();
                }
                StreamWriter sw = new StreamWriter(ExcelPath, Append);
                if (bWriteLine)
                {
                    sw.WriteLine(msg);

                }
                else
                {
                    sw.Write(msg);
                }

                sw.Close();
                sw.Dispose();
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), "Write to File Error:" + e.ToString());
            }
        }

        /// <summary>
        /// This function opens or creats the file and writes the provided 
        /// input to the file.
        /// </summary>
        /// <param name="msg">Message to be written</param>
        /// <param name="ExcelPath">Complete ExcelPath to store the message</param>
        public void WriteToFile(string msg, string ExcelPath, bool bWriteLine, bool Append, Encoding oEncoding)
        {
            try
            {
                if (!File.Exists(ExcelPath))
                {
                    FileStream f =
                        new FileStream(ExcelPath, FileMode.CreateNew, FileAccess.Write);

                    f.Close();
                    f.Dispose();
                }
                StreamWriter sw = new StreamWriter(ExcelPath, Append, oEncoding);
                if (bWriteLine)
                {
                    sw.WriteLine(msg);

                }
                else
                {
                    sw.Write(msg);
                }

                sw.Close();
                sw.Dispose();
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(cGlobal.GetProductNameFromDesc(), "Write to File Error:" + e.ToString());
            }
        }

        /// <summary>
        /// This function reads the given file and returns its contents
        /// in lower case.
        /// </summary>
        /// <param name="sFileName">Complete file path to be read as string</param>
        /// <returns>String instance with all lines from file.</returns>
        public string ReadFromFile(string sFileName)
        {
            string strData = string.Empty;
            try
            {
                StreamReader sr = new StreamReader(sFileName);
                strData = sr.ReadToEnd().ToLower();
                sr.Close();
                sr.Dispose();
            }
            catch (Exception e)
            {
                WriteToFile(string.Format("{0}.ReadFromFile(): [{1}] - {2}", this, sFileName, e.Message));
            }
            return strData;
        }
        public byte[] ReadFromFileAsBinary(string sFileName, bool SkipFirstLineIfFileExists)
        {
            byte[] readBinaryData = null;
            try
            {
                    FileStream InputFile = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
                    BinaryReader BinaryStream = new BinaryReader(InputFile);
                    if (SkipFirstLineIfFileExists)
                        InputFile.Position = 78;
                    readBinaryData = new byte[InputFile.Length - InputFile.Position];
                    // Files over int.MaxValue bytes overflow this cast. The read is not looped, so
                    // it depends on a single Read returning all the bytes.
                    BinaryStream.Read(readBinaryData, 0, (int)(InputFile.Length - InputFile.Position));
                    BinaryStream.Close();
                    InputFile.Close();
            }
            catch (Exception Ex)
            {
                WriteToFile(string.Format("{0}.ReadFromFileAsBinary(): [{1}] - {2}", this, sFileName, Ex.Message));
             }
            return readBinaryData;
        
        }

        /// <summary>
        /// This function opens the specified file in write mode or creates if not exists
        /// and write the given binary data to the file.
        /// </summary>
        /// <param name="msg">Binary data to be written to the given file path.</param>
        /// <param name="ExcelPath">Complete file path for saving the data.</param>
        public void WriteToRegFile(byte[] msg, string ExcelPath, bool bWriteLine)
        {
            try
            {
                FileStream fs = null;
                if (File.Exists(ExcelPath))
                {
                    fs = File.Open(ExcelPath, FileMode.Open, FileAccess.Write);
                    // An existing file is appended to by moving the position to its end. A new
                    // file is created. bWriteLine is ignored.
                    fs.Position = fs.Length;
                }
                else
                {
                    fs = File.Open(ExcelPath, FileMode.Create, FileAccess.Write);

                }
                BinaryWriter bw = new BinaryWriter(fs, Encoding.UTF8);
                bw.Write(msg);
                bw.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                WriteToFile(string.Format("{0}.WriteToRegFile(): [{1}] - {2}", this, ExcelPath, e.Message));
             }
        }

        public void WriteToRegFile(string msg, string ExcelPath, bool bWriteLine)
        {
            try
            {
                FileStream fs = null;
                if (File.Exists(ExcelPath))
                {
                    fs = File.Open(ExcelPath, FileMode.Open, FileAccess.Write);
                    fs.Position = fs.Length;
                }
                else
                {
                    fs = File.Open(ExcelPath, FileMode.Create, FileAccess.Write);

                }
                BinaryWriter bw = new BinaryWriter(fs);
                // BinaryWriter.Write(string) writes a length prefix before the characters, so the
                // file is not plain text.
                bw.Write(System.Convert.ToString(msg));
                bw.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                WriteToFile(string.Format("{0}.WriteToRegFile(): [{1}] - {2}", this, ExcelPath, e.ToString()));
            }
        }

        /// <summary>
        /// This function provides generalized methodology of executing the external
        /// processes. Runs in /min/ standard mode.Can be used for executing custom
        /// provided process name or even any windows utilities like regedit.exe or the 
        /// taskmgr.exe.Also provides a mechanism to get the process exit code on returning.
        /// 
        /// Important Note: If you are using this fucntion to launch executables which will
        /// be having Graphical User Interfaces populating console applications, then you need
        /// to set the </param name="CreateNoWindow">"false"</param> value to view the application
        /// UI. USE THIS FEATURE CAREFULLY MAY IMPACT USER SECURITY.
        /// </summary>
        /// <param name="sProcName">Process Name to Be Executed</param>
        /// <param name="ProcArgs">Process Argument to be Passed to function.</param>
        /// <param name="shellExecute">Weather shell execute to be enabled or not.</param>
        /// <param name="CreateNoWindow">Specifies weather to open window of the process 
        /// to be executed</param>
        /// <param name="WaitForExit">To determine weather to wait for the process to 
        /// finish and return the process exit</param>
        /// <returns>Exit code for the process if </returns>
        public int ExecuteProcess(
                string sProcName,
                string ProcArgs,
                bool shellExecute,
                bool CreateNoWindow,
                bool WaitForExit)
        {
            int iProcExitCode = 0;
            Process pProcess = new System.Diagnostics.Process();
            pProcess.StartInfo.FileName = sProcName;
            pProcess.StartInfo.Arguments = ProcArgs;

            pProcess.StartInfo.UseShellExecute = shellExecute;
            pProcess.StartInfo.CreateNoWindow = CreateNoWindow;

            // WindowStyle is Hidden whatever CreateNoWindow says. The window style only applies
            // when UseShellExecute is true.
            pProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            pProcess.StartInfo.RedirectStandardOutput = false;

            pProcess.StartInfo.ErrorDialog = false;

            pProcess.Start();
            // Without waiting, the returned code is always 0 and the Process object is left
            // undisposed. With waiting, the real exit code is returned.
            if (WaitForExit)
            {
                pProcess.WaitForExit();
                iProcExitCode = pProcess.ExitCode;
                pProcess.Close();
                pProcess.Dispose();
            }
            return iProcExitCode;
        }

        /// <summary>
        /// Thus function returns the root RegistryKey for the given registry hive.
        /// </summary>
        /// <param name="sRegistryHive">Constant string defining the registry hive 
        /// in inter-proces noation.</param>
        /// <returns>RegistryKey object</returns>
        public RegistryKey GetRegistryHive(string sRegistryHive)
        {
            sRegistryHive = sRegistryHive.ToLower();
            RegistryKey oRegistryKey = null;

            if (sRegistryHive == "hkey_classes_root")
            {
                oRegistryKey = Registry.ClassesRoot;
            }

            else if (sRegistryHive == "hkey_current_user")
            {
                oRegistryKey = Registry.CurrentUser;
            }

            else if (sRegistryHive == "hkey_local_machine")
            {
                oRegistryKey = Registry.LocalMachine;
            }

            else if (sRegistryHive == "hkey_current_config")
            {
                oRegistryKey = Registry.CurrentConfig;
            }

            else if (sRegistryHive == "hkey_users")
            {
                oRegistryKey = Registry.Users;
            }

            else
            {
                // Unrecognised hive names fall back to HKEY_USERS rather than null. Matching
                // ignores case.
                oRegistryKey = Registry.Users;
            }
            return oRegistryKey;
        }

        /// <summary>
        /// This function returns the root RegistryKey for a hive given by its full or short
        /// name (HKEY_LOCAL_MACHINE or HKLM, in any case), or null for any other name.
        /// </summary>
        /// <param name="sRegistryHive">Hive name as stored in a found item</param>
        /// <returns>RegistryKey object or null</returns>
        public RegistryKey GetRootRegValue(string sRegistryHive)
        {
            switch (sRegistryHive.ToLower())
            {
                case "hkey_classes_root": case "hkcr": return Registry.ClassesRoot;
                case "hkey_current_user": case "hkcu": return Registry.CurrentUser;
                case "hkey_local_machine": case "hklm": return Registry.LocalMachine;
                case "hkey_current_config": case "hkcc": return Registry.CurrentConfig;
                case "hkey_users": case "hku": return Registry.Users;
                default: return null;
            }
        }

        public string GetCompanyName()
        {
            return "Galvelin";
        }

        /// <summary>
        /// This funtion gets the AssemblyProduct attribute information
        /// from the Assembly underlying current executing application
        /// </summary>
        /// <returns>as string type containg the AssemblyProduct name</returns>
        public string GetProductName()
        {
            object[] productName = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), true);
            // This throws IndexOutOfRange when the assembly has no AssemblyProduct attribute. The
            // same applies to AssemblyFileVersion below.
            return ((AssemblyProductAttribute)productName[0]).Product;
        }

        /// <summary>
        /// This funtion gets the short product name stored in the app.config file
        /// </summary>
        /// <returns>as string type containg the short product name</returns>
        public string GetShortProductName()
        {
            return Convert.ToString(ConfigurationManager.AppSettings["product_shortname"]);
        }

        /// <summary>
        /// This funtion gets the AssemblyFileVersion attribute information
        /// from the Assembly underlying current executing application
        /// </summary>
        /// <returns>as string type containg the file version</returns>
        public string GetApplicationVersion()
        {
            object[] fileVersion = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);
            return ((AssemblyFileVersionAttribute)fileVersion[0]).Version;
        }

        /// <summary>
        /// This function gets the Updatedetials.xml Url stored in the app.config file
        /// </summary>
        /// <returns>Url as string type</returns>
        public string GetUpdateUrl()
        {
            return Convert.ToString(ConfigurationManager.AppSettings["update_url"]);
        }
    
        /// <summary>
        /// This function gets the Update URLs based on the cEnums.eCheckForUpdate
        /// enumeration type as a String List.
        /// </summary>
        /// <param name="m_UpdateType">Enumeration type mentioning wich update Urls to be fetched</param>
        /// <returns>List which contains all Update URLs</returns>
        public List<string> GetUpdateUrlCollection(cEnums.eCheckForUpdateType oCheckForUpdateType)
        {
            List<string> oUrlList = new List<string>();
            try
            {
                switch (oCheckForUpdateType)
                {
                    case cEnums.eCheckForUpdateType.Check_All_Servers:
                        {
                            int iCount = Convert.ToInt32(ConfigurationManager.AppSettings["no_of_update_urls"]);
                            // This reads AppUpdateUrl1 through AppUpdateUrlN, where N is
                            // no_of_update_urls. A missing setting gives N = 0 and an empty list,
                            // and missing entries are added as empty strings.
                            for (int iLooper = 1; iLooper <= iCount; iLooper++)
                            {
                                oUrlList.Add(Convert.ToString(ConfigurationManager.AppSettings["AppUpdateUrl" + iLooper]));
                            }
                            break;
                        }

                    case cEnums.eCheckForUpdateType.Check_Primary_Server:
                        {
                            oUrlList.Add(Convert.ToString(ConfigurationManager.AppSettings["AppUpdateUrl" + 1]));
                            break;
                        }

                    case cEnums.eCheckForUpdateType.Check_Alternate_Server_1:
                        {
                            oUrlList.Add(Convert.ToString(ConfigurationManager.AppSettings["AppUpdateUrl" + 2]));
                            break;
                        }
                }

            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("{0}.GetUpdateUrlCollection(): {1}", this, Ex.Message));
            }
            return oUrlList;
        }



        public cEnums.eCheckForUpdateType GetUrlServerType(string sUrl)
        {
            cEnums.eCheckForUpdateType oServerType = cEnums.eCheckForUpdateType.Check_Primary_Server;
            try
            {

                // The stored URLs are lower-cased but sUrl is not, so sUrl must already be lower
                // case to match. Only index 0 counts as primary. Any other position, and no match
                // at all, is reported as Alternate_Server_1.
                if (GetUpdateUrlCollection(cEnums.eCheckForUpdateType.Check_All_Servers).FindIndex(x => x.ToLower() == sUrl) == 0)
                {
                    oServerType = cEnums.eCheckForUpdateType.Check_Primary_Server;
                }
                else
                {
                    oServerType = cEnums.eCheckForUpdateType.Check_Alternate_Server_1;
                }
            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("{0}.GetUrlServerType(): {1}", this, Ex.Message));
            }
            return oServerType;
        }

        /// <summary>
        /// This function gets the update parameters stored in the app.config file
        /// </summary>
        /// <returns>Parameters as string type</returns>
        public string GetUpdateParamsBasic()
        {
            return Convert.ToString(ConfigurationManager.AppSettings["update_params"]);
        }
        public string GetUpdateParamsBasic(string m_ApplicationId, string m_ProductName, uint m_CurrentUpdateVersion)
        {
            // The setting is used as a format string: {0} is the product name, {1} the application
            // id and {2} the update version.
            return string.Format(Convert.ToString(ConfigurationManager.AppSettings["update_params"]), m_ProductName, m_ApplicationId, m_CurrentUpdateVersion);
        }

        public string GetUpdateParamsAdvanced()
        {
            return Convert.ToString(ConfigurationManager.AppSettings["update_params_advanced"]);
        }

        /// <summary>
        /// This funcion gets the current executing application location as the parent
        /// directory irrespective to the architecture as 32 and 64 bit application too.
        /// </summary>
        /// <returns>as string containing the app location</returns>
        public static string GetApplicationExecutablePath()
        {
            string appPath = Assembly.GetExecutingAssembly().Location;
            // The folder of the assembly location, with no trailing separator.
            appPath = Path.GetDirectoryName(appPath);
            return appPath;    
        }

        /// <summary>
        /// This function gets the per user application data path of the product,
        /// built from the company name and the application directory name under
        /// Environment.SpecialFolder.ApplicationData
        /// </summary>
        /// <returns>Per user application data path of the product</returns>
        public string getAppDataApplicationPath()
        {
            string strFullPath = string.Empty;
            try
            {
                strFullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine(cGlobal.GetCompanyName(), cGlobal.DATABASE_DIR_APP_NAME));
                if (!Directory.Exists(strFullPath))
                {
                    Directory.CreateDirectory(strFullPath);
                }
            }
            catch (TypeInitializationException)
            {
                // Only TypeInitializationException is caught, and it is rethrown. Every other
                // error also reaches the caller.
                throw;
            }
            return strFullPath;
        }
        /// <summary>
        /// This function gets the extraction folder of the product under the
        /// system Temp Directory path.
        /// </summary>
        /// <returns>Path of the extraction folder</returns>
        public string getTempExtractionPath()
        {

            string dataPath = Path.Combine(Path.GetTempPath(), "Galvelin Online Security Extracts");
            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }
            return dataPath;
        }
        /// <summary>
        /// This function gets the system common shared path of the product
        /// for all users, built from the company name and the application
        /// directory name under Environment.SpecialFolder.CommonApplicationData.
        /// </summary>
        /// <returns></returns>
        public string getCommonAppDataApplicationPath()
        {
            string strFullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.Combine(cGlobal.GetCompanyName(), cGlobal.DATABASE_DIR_APP_NAME));
            if (!Directory.Exists(strFullPath))
            {
                Directory.CreateDirectory(strFullPath);
            }
            return strFullPath;
        }

        public string getCommonAppDataPath()
        {
            // This is built from ApplicationData, the per-user folder, and so yields the same path
            // as getAppDataApplicationPath.
            string strFullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine(cGlobal.GetCompanyName(), cGlobal.DATABASE_DIR_APP_NAME));
            if (!Directory.Exists(strFullPath))
            {
                Directory.CreateDirectory(strFullPath);
            }
            return strFullPath;
        }
        /// <summary>
        /// Method to get Per User log path.This method builds up the logs
        /// sub-directory under getAppDataApplicationPath()
        /// </summary>
        /// <returns>Path for the logs folder</returns>
        public string getUserAppDataLogPath()
        {
            string strFullPath = Path.Combine(getAppDataApplicationPath(), cGlobal.LogsFolderName);
            if (!Directory.Exists(strFullPath))
            {
                Directory.CreateDirectory(strFullPath);
            }
            return strFullPath;
        }

        public string getAppDataTempPath()
        {
            string strFullPath = Path.Combine(getAppDataApplicationPath(), cGlobal.TempFolderName);
            if (!Directory.Exists(strFullPath))
            {
                Directory.CreateDirectory(strFullPath);
            }

            return strFullPath;
        }

        /// <summary>
        /// Method to get the database folder by appending the database sub-directory
        /// at the end of the @seealso { getCommonAppDataApplicationPath() }
        /// </summary>
        /// <returns>Path for the database folder</returns>
        public string GetDatabasePath()
        {
            string strFullPath = Path.Combine(getCommonAppDataApplicationPath(), cGlobal.DatabaseFolderName);
            if (!Directory.Exists(strFullPath))
            {
                Directory.CreateDirectory(strFullPath);
            }
            return strFullPath;
        }
        
        /// <summary>
        /// This function gets the local updates folder under getCommonAppDataApplicationPath()
        /// </summary>
        /// <returns>Path as string type</returns>
        public string GetUpdatePath()
        {
            string strFullPath = Path.Combine(getCommonAppDataApplicationPath(), cGlobal.UpdatesFolderName);
            if (!Directory.Exists(strFullPath))
            {
                Directory.CreateDirectory(strFullPath);
            }
            return strFullPath;
        }
        

        /// <summary>
        /// This function gets the Path for launching ASP Standalone Executable in the 
        /// application folder under Program Files.The path is determined using 
        /// cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES)
        /// every time.
        /// </summary>
        /// <returns>path of program files in string type</returns>
        public string GetASPStandAlonePath()
        {
            return Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), cGlobal.DATABASE_DIR_APP_NAME + @"\XPLICO_Online_SecurityASO.exe");
        }

        /// <summary>
        /// This function kills the ASP process running and waits briefly afterwards
        /// </summary>
        public void KillASPifExists()
        {
            try
            {
                if (File.Exists(this.GetASPStandAlonePath()))
                {
                    System.Diagnostics.Process[] procList = System.Diagnostics.Process.GetProcessesByName("GALVELIN_Online_SecurityASO");

                    // All() with a lambda that always returns true is used to kill every matching
                    // process. A Kill that throws stops the rest and shows a message box.
                    procList.All(x => { x.Kill(); return true; });
                }
                // The 200 ms pause gives killed processes time to exit before the caller
                // continues. It runs even when the executable is absent.
                Thread.Sleep(200);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Kill ASO Failed : " + Ex.Message);
            }
        }
        
        public void LaunchASPifExists()
        {
            LaunchASPifExists(string.Empty);
        }

        public void LaunchASPifExists(string sParams)
        {
            if (File.Exists(this.GetASPStandAlonePath()))
            {
                ExecuteProcess(this.GetASPStandAlonePath(), sParams, true, false, false);
            }
        }

        /// <summary>
        /// This function determines whether the ASO executable exists in the field.
        /// </summary>
        /// <returns>true if the file exists or false</returns>
        public bool DoesASOExists()
        {
            try
            {
                return File.Exists(Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), @"ZaldaNix_ASO\GALVELIN_Online_SecurityASO.exe"));
            }
            catch (Exception Ex)
            {
                this.WriteToFile("DoesASPExists() : Exception Raised : " + Ex.Message);
                return false;
            }
        }

        public bool ShowASOOffer()
        {
            // The offer is shown only for registered copies with 8 to 367 days left; both bounds
            // are exclusive.
            return ((cGlobal.cRegDetails.DaysLeft > 7)
                       && (cGlobal.cRegDetails.DaysLeft < 368)
                               && (cGlobal.cRegDetails.IsRegistered));
        }

        /// <summary>
        /// This function gets a directory named by a random number under the temp extraction directory.
        /// The directory is full path of @code getTempExtractionPath() + @'\' + random number
        /// </summary>
        /// <param name="CreateIfNotExists">Flag to determine whether to create the directory or not.</param>
        /// <returns>path for the temp extraction directory</returns>
        public string GetTempExtPathWithRandID(bool CreateIfNotExists)
        {
            // The random folder is not checked for collisions with folders made by earlier calls,
            // so two calls can return the same existing path.
            string dataPath = Path.Combine(getTempExtractionPath(), oRandom.Next().ToString());
            // The non-short-circuit & evaluates both sides. The result is the same as with &&
            // because both operands are plain bools.
            if (!Directory.Exists(dataPath) & CreateIfNotExists)
            {
                Directory.CreateDirectory(dataPath);
            }

            return dataPath;
        }
        
        /// <summary>
        /// This function encrpts the given value based on one-to-one mapping.
        /// </summary>
        /// <param name="Value">value to be encrypted</param>
        /// <returns>encrypted information as string.</returns>
        public string EncryptString(string Value)
        {
            StringBuilder sb = new StringBuilder(1024);
            char[] ch = Value.ToCharArray();
            for (int iLooper = 0; iLooper < ch.Length; iLooper++)
            {
                // Each UTF-16 code unit is bitwise complemented, so applying the method twice
                // returns the original text. For example 'A' (0x0041) becomes 0xFFBE.
                sb.Append((char)~ch[iLooper]);
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// This function encrpts the given value based on one-to-one mapping.
        /// </summary>
        /// <param name="Value">value to be encrypted</param>
        /// <returns>encrypted information as string.</returns>
        public string EncryptAnsiString(string Value)
        {
            StringBuilder sb = new StringBuilder(1024);
            char[] ch = Value.ToCharArray();
            for (int iLooper = 0; iLooper < ch.Length; iLooper++)
            {
                sb.Append((char)~ch[iLooper]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Thus function converts the comma seperated values to regex
        /// pattern values to be used in RegEx object.
        /// </summary>
        /// <param name="sCommaList">comma seperated value</param>
        /// <returns>'|' pipe seperated values </returns>
        public string ConvertListToRegexPattern(string sCommaList)
        {
            string cPattern = string.Empty;
            string[] sPattern = Regex.Split(sCommaList, ",");
            for (int iLooper = 0; iLooper < sPattern.Length; iLooper++)
            {
                if (sPattern[iLooper].StartsWith("."))
                {
                    // Entries that already start with "." are wrapped as \b.ext\b, and the others
                    // get "\b." prepended. The unescaped "." matches any character, so "exe"
                    // becomes \b.exe\b. An empty input yields "\b.\b".
                    cPattern += @"\b" + sPattern[iLooper] + @"\b" + "|";
                }
                else
                {
                    cPattern += @"\b." + sPattern[iLooper] + @"\b" + "|";
                }
            }
            if (cPattern.EndsWith("|"))
            {
                cPattern = cPattern.Remove(cPattern.LastIndexOf("|"), 1);
            }
            return cPattern;
        }

        /// <summary>
        /// This function converts the given generic list into XML where each
        /// item is written as an attribute of its own child element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="args"></param>
        /// <param name="rootName">Root elemenet of XML -> <Root></param>
        /// <param name="elemName">Child Element to link -> <ChildName attrib="attsssrname">Root</param>
        /// <param name="attribName">Child Element -> <ChildName attribname="Root"></param>
        /// <returns></returns>
        public string ConvertToXMLAttributes<T>(List<T> args, string rootName, string elemName, string attribName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<" + rootName + ">");
            foreach (T item in args)
            {
                object input = item;
                // Item text is not XML-escaped, so a value containing a quote or '<' produces
                // malformed XML.
                sb.Append("<" + elemName + " " + attribName + "=\"" + input.ToString() + "\" />");
            }
            sb.Append("</" + rootName + ">");
            return sb.ToString();
        }

        /// <summary>
        /// This function converts given "Adware.Snap" into "Adware_Snap"
        /// </summary>
        /// <param name="sSpywareName">Input "Adware.Snap"</param>
        /// <returns></returns>
        public string EncodeSpywareName(string sSpywareName)
        {
            // The replace direction depends on the native Replace return value: when it does not
            // return -1 the dotted form is returned. Otherwise the opposite replacement is tried.
            if (cWin32APIs.Replace(sSpywareName, ".", "_", ref sSpywareName, StringComparison.OrdinalIgnoreCase) != -1)
            {
                return sSpywareName;
            }

            cWin32APIs.Replace(sSpywareName, "_", ".", ref sSpywareName, StringComparison.OrdinalIgnoreCase);
            return sSpywareName;
        }

        /// <summary>
        /// This function converts given "Adware_Snap" into "Adware.Snap"
        /// </summary>
        /// <param name="sSpywareName">Input "Adware_Snap"</param>
        /// <returns></returns>
        public string DecodeSpywareName(string sSpywareName)
        {
            if (cWin32APIs.Replace(sSpywareName, "[_dot_]", ".", ref sSpywareName, StringComparison.OrdinalIgnoreCase) != -1)
            {
                return sSpywareName;
            }

            cWin32APIs.Replace(sSpywareName, "[_]", "_", ref sSpywareName, StringComparison.OrdinalIgnoreCase);
            return sSpywareName;
        }

        /// <summary>
        /// This function kills the process based on the input path type for the
        /// process to be killed.
        /// </summary>
        /// <param name="oFoundItem">FoundItem instance for which the process is to be killed</param>
        public void KillProcessSystemItem(cFoundItems oFoundItem)
        {
            try
            {

                string sFilePath = oFoundItem.Value_1;
                // The process name is the file name without its last extension. For example
                // "C:\x\app.tool.exe" gives "app.tool", matching how GetProcessesByName names
                // processes.
                string sFileName = sFilePath.Substring(sFilePath.LastIndexOf(@"\") + 1);
                string sProcessName = sFileName;
                if (sFileName.LastIndexOf(@".") != -1)
                {
                    sProcessName = sFileName.Substring(0, sFileName.LastIndexOf("."));
                }

                foreach (Process oProc in System.Diagnostics.Process.GetProcessesByName(sProcessName))
                {
                    try
                    {
                        // CloseMainWindow is asked first, but Kill follows right away. A failure
                        // on one process is logged and the loop moves on to the next.
                        oProc.CloseMainWindow();
                        oProc.Kill();
                        Thread.Sleep(200);
                        oProc.Dispose();
                        Thread.Sleep(200);

                    }

                    catch (Exception Ex)
                    {
                        WriteToFile(string.Format("KillProcessSystemItem() : Item Name [{0}] - {1}", sProcessName, Ex.Message));
                    }
                }
            }

            catch (Exception Ex)
            {
                this.WriteToFile("KillProcessSystemItem() : " + Ex.Message);
            }
        }

        /// <summary>
        /// This function kills every running process whose executable is the path of the
        /// found item (Value_1).
        /// </summary>
        /// <param name="oFoundItem">FoundItem instance of a memory item</param>
        public void KillProcess(cFoundItems oFoundItem)
        {
            try
            {
                string sFilePath = oFoundItem.Value_1;
                string sFileName = sFilePath.Substring(sFilePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                string sProcessName = (sFileName.LastIndexOf(".") != -1) ? sFileName.Substring(0, sFileName.LastIndexOf(".")) : sFileName;

                foreach (Process oProc in Process.GetProcessesByName(sProcessName))
                {
                    try
                    {
                        if (string.Compare(oProc.MainModule.FileName, sFilePath, true) == 0)
                        {
                            oProc.Kill();
                            oProc.WaitForExit(1000);
                        }
                    }
                    catch (Exception Ex)
                    {
                        WriteToFile(string.Format("KillProcess() : Item Name [{0}] - {1}", sFilePath, Ex.Message));
                    }
                    finally
                    {
                        oProc.Dispose();
                    }
                }
            }
            catch (Exception Ex)
            {
                this.WriteToFile("KillProcess() : " + Ex.Message);
            }
        }

        /// <summary>
        /// This function writes a debug message to the debugger and to the log file.
        /// </summary>
        /// <param name="msg">Message to be written</param>
        public void LogDebugString(string msg)
        {
            Debug.WriteLine(msg);
            WriteToFile(msg);
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, int dwFlags);

        private const int MOVEFILE_DELAY_UNTIL_REBOOT = 0x4;

        /// <summary>
        /// Files to delete when the program exits, where Windows cannot delete them at reboot.
        /// </summary>
        private static List<string> lstPendingDelete;

        /// <summary>
        /// This function registers the file to be deleted when the system restarts. Where that
        /// is not available (Mono on another system), the file is deleted when the program exits.
        /// </summary>
        /// <param name="sFilePath">Complete path of the file to be deleted</param>
        public void RegisterForReBoot(string sFilePath)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    if (!MoveFileEx(sFilePath, null, MOVEFILE_DELAY_UNTIL_REBOOT))
                    {
                        WriteToFile(string.Format("RegisterForReBoot() : [{0}] - error {1}", sFilePath, Marshal.GetLastWin32Error()));
                    }
                    return;
                }
                lock (oLockObject)
                {
                    if (lstPendingDelete == null)
                    {
                        lstPendingDelete = new List<string>();
                        AppDomain.CurrentDomain.ProcessExit += (sender, e) => lstPendingDelete.ForEach(x => DeleteFileSystemItem(x));
                    }
                    if (!lstPendingDelete.Contains(sFilePath))
                    {
                        lstPendingDelete.Add(sFilePath);
                    }
                }
            }
            catch (Exception Ex)
            {
                this.WriteToFile("RegisterForReBoot() : " + Ex.Message);
            }
        }

        /// <summary>
        /// This function Delete the File based on the input path type for the
        /// file to be deleted.
        /// </summary>
        /// <param name="sFilePath">Complete path of the file to be deleted</param>
        public bool DeleteFileSystemItem(string sFilePath)
        {
            bool bIsDeleted = false;
            try
            {

                if (File.Exists(sFilePath))
                {
                    // Attributes are reset to Normal first because File.Delete fails on read-only
                    // files.
                    File.SetAttributes(sFilePath, FileAttributes.Normal);
                    File.Delete(sFilePath);
                    bIsDeleted = true;
                }

            }

            catch (Exception Ex)
            {
                this.WriteToFile("DeleteFileSystemItem() : " + Ex.Message);
            }
            return bIsDeleted;
        }

        
        /// <summary>
        /// This function validates whether the Path provided by the user is valid path
        /// </summary>
        /// <param name="m_CustomFilePath">';' Seperated Custom Path Details</param>
        /// <param name="CustomPathList">'; 'Seperated Custom Path Details split into string array</param>
        /// <returns>true or false based on scanner</returns>
        public bool ValidatePath(string m_CustomFilePath, out string[] CustomPathList)
        {
            // Tracks whether WOW64 file system redirection was turned off for the current entry,
            // so that the same entry turns it back on. A false return leaves the check on the
            // redirected path.
            bool bIS64BitProcess = false;
            CustomPathList = m_CustomFilePath.Split(';');
            for (int iLooper = 0; iLooper < CustomPathList.Length; iLooper++)
            {
                // A trailing backslash gets "*" appended, for example "C:\Temp\" becomes
                // "C:\Temp\*". The existence checks test the entry without it.
                if (CustomPathList[iLooper].EndsWith(@"\"))
                {
                    CustomPathList[iLooper] = CustomPathList[iLooper] + "*";
                }

                // The system folder and the entry are both lower-cased, so the prefix test ignores
                // case.
                string sSystemPAth = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();
                if (CustomPathList[iLooper].ToLower().StartsWith(sSystemPAth))
                {
                    bIS64BitProcess = cWin32APIs.DisableWin64FsRedirection();
                }

                if (IsFolder(CustomPathList[iLooper].TrimEnd('*')))
                {
                    if (!Directory.Exists(CustomPathList[iLooper].TrimEnd('*')))
                    {
                        // The method returns on the first entry that does not exist.
                        // CustomPathList still holds every split entry, including those after it.
                        if (bIS64BitProcess) cWin32APIs.EnableWin64FsRedirection();
                        return false;
                    }
                }

                else
                {
                    if (!File.Exists(CustomPathList[iLooper].TrimEnd('*')))
                    {
                        if (bIS64BitProcess) cWin32APIs.EnableWin64FsRedirection();
                        return false;
                    }
                }

                sSystemPAth = null;
                // Redirection is re-enabled at the end of each iteration that reached it. An early
                // return inside the loop re-enables it before returning.
                if (bIS64BitProcess)
                {
                    cWin32APIs.EnableWin64FsRedirection();
                }
            }
            return true;
        }

        /// <summary>
        /// This function validates whether the Path provided by the user is valid path
        /// </summary>
        /// <param name="m_CustomFilePath">';' Seperated Custom Path Details</param>
        /// <param name="CustomPathList">'; 'Seperated Custom Path Details split into string array</param>
        /// <returns>true or false based on scanner</returns>
        public bool ValidateFilePath(string m_CustomFilePath, out string[] CustomPathList)
        {
            bool bIS64BitProcess = false;
            // Unlike ValidatePath, every entry here must be an existing file. Directories fail the
            // File.Exists check.
            CustomPathList = m_CustomFilePath.Split(';');
            for (int iLooper = 0; iLooper < CustomPathList.Length; iLooper++)
            {
                string sSystemPAth = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();
                if (CustomPathList[iLooper].ToLower().StartsWith(sSystemPAth))
                {
                    bIS64BitProcess = cWin32APIs.DisableWin64FsRedirection();
                }

                if (CustomPathList[iLooper].EndsWith(@"\"))
                {
                    CustomPathList[iLooper] = CustomPathList[iLooper] + "*";
                }
                if (!File.Exists(CustomPathList[iLooper]))
                {
                    if (bIS64BitProcess) cWin32APIs.EnableWin64FsRedirection();
                    return false;
                }

                sSystemPAth = null;
                if (bIS64BitProcess)
                {
                    cWin32APIs.EnableWin64FsRedirection();
                }
            }
            return true;
        }


        /// <summary>
        /// This function validates whether the Path provided by the user is valid path
        /// </summary>
        /// <returns>true or false based on scanner</returns>
        public bool ValidatePath(ref string[] CustomPathList)
        {
            try
            {
                bool bIS64BitProcess = false;
                List<string> sArray = CustomPathList.ToList();
                // The list is walked from the end so that removing an entry does not shift the
                // indexes still to be visited.
                for (int iLooper = sArray.Count - 1; iLooper >= 0; iLooper--)
                {
                    if (sArray[iLooper].EndsWith(@"\"))
                    {
                        sArray[iLooper] = sArray[iLooper] + @"*";
                    }

                    string sSystemPAth = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();
                    if (sArray[iLooper].ToLower().StartsWith(sSystemPAth))
                    {
                        bIS64BitProcess = cWin32APIs.DisableWin64FsRedirection();
                    }

                    if (IsFolder(sArray[iLooper]))
                    {
                        if (!Directory.Exists(sArray[iLooper]))
                        {
                            // Remove deletes the first equal string, not necessarily the one at
                            // iLooper. With duplicate entries a different occurrence is dropped,
                            // but the count still shrinks by one, so the walk stays in range.
                            sArray.Remove(sArray[iLooper]);
                        }
                    }
                    else
                    {
                        if (!File.Exists(sArray[iLooper]))
                        {
                            sArray.Remove(sArray[iLooper]);
                        }
                    }
                    sSystemPAth = null;
                }
                CustomPathList = sArray.ToArray();

                // Redirection is re-enabled once, after the whole walk, and only according to the
                // flag left by the last entries.
                if (bIS64BitProcess)
                {
                    cWin32APIs.EnableWin64FsRedirection();
                }
            }
            catch (Exception Ex)
            {
                WriteToFile("ValidatePath : Exception Raised : " + Ex.Message);
                return false;
            }
            return true;
        }


       /// <summary>
        /// This function validates whether the Path provided by the user is valid path
        /// </summary>
        /// <param name="m_CustomFilePath">';' Seperated Custom Path Details</param>
        /// <param name="CustomPathList">'; 'Seperated Custom Path Details split into string array</param>
        /// <returns>true or false based on scanner</returns>
        public bool ValidatePath(string m_CustomFilePath, bool CreateIfNotExists, int nType)
        {
            bool bValidatePath = false;
            try
            {
                    // nType 1 checks a file and nType 0 checks a directory. Any other value
                    // returns false without touching the disk.
                    if (nType == 1)
                    {
                        bValidatePath = File.Exists(m_CustomFilePath);
                        if (!bValidatePath)
                        {
                            if (CreateIfNotExists)
                            {
                                // When the file is to be created and the path has no "*", a "*" is
                                // appended before creating. The parent directory is taken from the
                                // last backslash, so the path must contain one, or Substring
                                // throws and false is returned.
                                if (!m_CustomFilePath.Contains("*"))
                                {
                                    m_CustomFilePath += "*";
                                }
                                string sDirectoryPath = m_CustomFilePath.Substring(0, m_CustomFilePath.LastIndexOf(@"\"));

                                if (!Directory.Exists(sDirectoryPath))
                                {
                                    Directory.CreateDirectory(sDirectoryPath);
                                }

                                // File.Create returns an open stream, and it is closed at once so
                                // the new empty file is not kept locked.
                                File.Create(m_CustomFilePath.TrimEnd('*')).Close();

                                bValidatePath = true;
                            }
                        }
                    }
                    if (nType == 0)
                    {
                        bValidatePath = Directory.Exists(m_CustomFilePath);
                        if (!bValidatePath)
                        {
                            if (CreateIfNotExists)
                            {
                                Directory.CreateDirectory(m_CustomFilePath);

                                
                                bValidatePath = true;

                            }
                        }
                    }
            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("ValidateCustomPathList : {0} - {1}", m_CustomFilePath, Ex.Message));
                bValidatePath = false;
            }
            return bValidatePath;
        }

        public void FillDefaultExclusionFileList(ref List<string> oLsFileList)
        {
            try
            {
                oLsFileList.Add("pagefile.sys");
                oLsFileList.Add("network.dat");
                oLsFileList.Add("desktop.ini");
                oLsFileList.Add("index.dat");
                oLsFileList.Add("msconfig.exe");
                oLsFileList.Add("dcomcnfg.exe");
                oLsFileList.Add("WUCtl.dll");
                oLsFileList.Add("servicemodel.config");
                oLsFileList.Add("esent.dat");
                oLsFileList.Add("servicehost.exe");
                oLsFileList.Add("unsecapp.exe");
                oLsFileList.Add("schtasks.exe");
                oLsFileList.Add("cmd.exe");
                oLsFileList.Add("appcmd.exe");
                oLsFileList.Add("thumbs.db");
                oLsFileList.Add("mscomctl.ocx");
                oLsFileList.Add("shfolder.dll");
                oLsFileList.Add("msstdfmt.dll");
            }
            catch (Exception Ex)
            { this.WriteToFile("FillDefaultExclusionFileList : Exception Raised" + Ex.Message); }
            return;
        }

        public void FillDefaultExclusionDirectoryList(ref List<string> oLsDirList)
        {
            if (oLsDirList == null)
            {
                oLsDirList = new List<string>();
            }

            //Collect the mapped logical disks of this machine
                string strComputerName = Environment.MachineName;
                // The WMI query text is built by string formatting with the machine name inside
                // quotes. This method has no try, so a WMI failure propagates to the caller.
                SelectQuery query = new SelectQuery("Win32_MappedLogicalDisk", string.Format("SystemName = '{0}'", strComputerName));
                System.Management.ManagementScope scope = new ManagementScope(@"root\CIMV2");
                scope.Connect();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                foreach (ManagementObject result in searcher.Get())
                {
                    // The value added for each mapped disk is its SystemName, so this adds the
                    // lower-cased machine name once per mapped drive, which can produce
                    // duplicates.
                    oLsDirList.Add(result["SystemName"].ToString().ToLower());
                }
                oLsDirList.Add(this.getAppDataApplicationPath().ToLower());
                oLsDirList.Add(this.getCommonAppDataApplicationPath().ToLower());
                oLsDirList.Add(GetApplicationExecutablePath().ToLower());
                oLsDirList.Add(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_NETHOOD).ToLower());
                // The page file is added as a full lower-cased path, for example "c:\pagefile.sys"
                // when SystemDrive is "C:".
                oLsDirList.Add(string.Format("{0}{1}", Environment.GetEnvironmentVariable("SystemDrive"), @"\pagefile.sys").ToLower());
            return;
        }

        public void FillDefaultQuickScanDirectoryList(ref List<string> oLsDirList)
        {
            if (oLsDirList == null)
            {
                oLsDirList = new List<string>();
            }

            //Get System Folder
            oLsDirList.Add(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM));
            //Get User Profile Folder
            oLsDirList.Add(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROFILE));
            //Get Program Files Folder
            oLsDirList.Add(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES));

            //Get ProgramFilesX86 If Platform is 64bit
            if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
            {
                // ProgramFiles(x86) exists only on 64-bit Windows, which is why it is read only
                // when the platform is X64.
                oLsDirList.Add(Environment.GetEnvironmentVariable("ProgramFiles(x86)"));
            }
            return;            
        }

        /// <summary>
        /// This function gets the fixed, network and removable drives present
        /// in the machine which are ready and formatted with NTFS.
        /// </summary>
        /// <returns>array of string type holding each drive root.</returns>
        public string[] GetSystemDrives()
        {
            List<string> dDriveList = new List<string>();
            foreach (DriveInfo dInfo in DriveInfo.GetDrives())
            {
                if (dInfo.DriveType == DriveType.Fixed || dInfo.DriveType == DriveType.Network || dInfo.DriveType == DriveType.Removable)
                {
                    try
                    {
                        if (dInfo.IsReady)
                        {
                            // Only ready drives formatted with a format containing "NTFS" are
                            // returned. Reading DriveFormat on a drive that goes away throws, and
                            // that drive is skipped silently.
                            if (dInfo.DriveFormat == "NTFS" || dInfo.DriveFormat.Contains("NTFS"))
                            {
                                dDriveList.Add(dInfo.Name);
                            }
                        }
                    }
                    catch (System.Exception) { }
                }

            }

            return dDriveList.ToArray();
        }

        /// <summary>
        /// This function sets the value for the given control property
        /// in thread safe manner. This function can be used to set the
        /// values in cross thread operations.
        /// </summary>
        /// <param name="oControl">Control whose property needs to be changed</param>
        /// <param name="propName">PropertyName for which the supplied value needs to be set</param>
        /// <param name="propValue">New Property Value to be updated</param>
        public void SetControlPropertyValue(Control oControl, string propName, object propValue)
        {
            try
            {
                if (oControl.InvokeRequired)
                {
                    // When called from a non-UI thread, the call re-enters itself on the control's
                    // thread via Invoke, which blocks until the property is set.
                    oControl.Invoke(new Action<Control, string, object>(SetControlPropertyValue), new object[] { oControl, propName, propValue });
                }

                else
                {
                    foreach (PropertyInfo prop in oControl.GetType().GetProperties())
                    {
                        // Property names are compared case-insensitively. Every matching property
                        // is set, and DoEvents pumps messages after each set.
                        if (prop.Name.ToUpper() == propName.ToUpper())
                        {
                            prop.SetValue(oControl, propValue, null);
                            Application.DoEvents();
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // If oControl is null, building this message throws again from inside the catch,
                // so the caller sees a NullReferenceException.
                this.WriteToFile(string.Format("{0}.SetControlPropertyValue() : Name [{1}] - {2}", this, oControl.Name, Ex.Message));
            }
        }

        /// <summary>
        /// This function gets the registry value for the Set subsubkey under the 
        /// registry path specified by the hive and the subkey path.Current version
        /// also implements matching criteria based on the regex pattern passed.
        /// </summary>
        /// <param name="oRegistryHive">Registry Hive under which the information to be read</param>
        /// <param name="sSubKey">Subkey under which all subsub-keys has to be determined</param>
        /// <param name="sPattern">Regex pattern which should match the matching criteria</param>
        /// <returns>Dictionary<string, string> having the ValueName as Key and Value as value of the registry pair</string,></returns>
        public Dictionary<string, string> GetRegistryExtWithValue(string sPattern, RegistryKey oRegistryHive, string sSubKey)
        {
            return this.GetRegistryExtWithValue(sPattern, oRegistryHive, sSubKey, string.Empty, string.Empty);
        }

        /// <summary>
        /// This function gets the registry value for the Set subsubkey under the 
        /// registry path specified by the hive and the subkey path.Current version
        /// also implements matching criteria based on the regex pattern passed.
        /// </summary>
        /// <param name="oRegistryHive">Registry Hive under which the information to be read</param>
        /// <param name="sSubKey">Subkey under which all subsub-keys has to be determined</param>
        /// <param name="sPattern">Regex pattern which should match the matching criteria</param>
        /// <returns>Dictionary<string, string> having the ValueName as Key and Value as value of the registry pair</string,></returns>
        public Dictionary<string, string> GetRegistryExtWithValue(string sPattern, RegistryKey oRegistryHive, string sSubKey, string ValueNameToAdd, string SubKeyInExtension)
        {
            // All registry reads in this method are serialized on the static oLockObject, so
            // concurrent callers from any CUtils instance run one at a time.
            lock (oLockObject)
            {
                RegistryKey oRegistrySubKey = oRegistryHive;
                HashSet<string> lsRegistryData = null;
                Dictionary<string, string> dRegistryData = null;
                try
                {
                    if (!string.IsNullOrEmpty(sSubKey))
                    {
                        if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                        {
                            // On a 64-bit platform the subkey is opened through the 64-bit
                            // registry view, so a 32-bit process reads the native keys rather than
                            // the WOW6432Node redirect.
                            oRegistrySubKey = RegistryOperation._openSubKey(oRegistryHive, sSubKey, false, RegistryOperation.RegWow64Options.KEY_WOW64_64KEY);
                        }
                        else
                        {
                            oRegistrySubKey = oRegistryHive.OpenSubKey(sSubKey);
                        }
                        
                        
                    }

                    // When the subkey cannot be opened it is created under the hive and that new
                    // key is read instead, so an empty dictionary is returned.
                    if (oRegistrySubKey == null)
                    {
                        oRegistrySubKey = oRegistryHive.CreateSubKey(sSubKey);
                    }
                    string[] sSubKeyNames = oRegistrySubKey.GetSubKeyNames();

                    if (sSubKeyNames == null)
                    {
                        MessageBox.Show(
                        "Failed to determine subkey" + sSubKey +
                        "under FileExts to get Extensions  for" + ValueNameToAdd +
                        "under" + SubKeyInExtension);
                        return new Dictionary<string, string>();
                    }
                    sSubKeyNames = sSubKeyNames.Select(x => x.ToLower()).ToArray();
                    // Subkey names are lower-cased and then filtered by a plain prefix test
                    // against the lower-cased sPattern. sPattern is not used as a regex. The
                    // HashSet drops names that become duplicates after lower-casing.
                    lsRegistryData = new HashSet<string>(sSubKeyNames.Where(oItem => oItem.StartsWith(sPattern.ToLower())).ToList());

                    dRegistryData = new Dictionary<string, string>();
                    // With no SubKeyInExtension, the value is read straight from each matching
                    // subkey. Otherwise it is read from sItem\SubKeyInExtension, and an empty
                    // string is stored when that nested key does not exist.
                    if (string.IsNullOrEmpty(SubKeyInExtension))
                    {
                        foreach (string sItem in lsRegistryData)
                        {
                            try
                            {
                                // A matching subkey that cannot be opened makes OpenSubKey return
                                // null. The resulting exception is logged per item, and that item
                                // is simply left out of the result.
                                dRegistryData.Add(sItem, Convert.ToString(oRegistrySubKey.OpenSubKey(sItem).GetValue(ValueNameToAdd)));
                            }

                            catch (Exception Ex)
                            {
                                WriteToFile(string.Format("GetRegistryValue() : for SubKey {0} - {1} {2}", sItem, Ex.Message, ValueNameToAdd));
                            }
                        }
                    }
                    else
                    {
                        foreach (string sItem in lsRegistryData)
                        {
                            try
                            {
                                string sVal = string.Empty;
                                if (oRegistrySubKey.OpenSubKey(string.Format(@"{0}\{1}", sItem, SubKeyInExtension)) != null)
                                {
                                    sVal = Convert.ToString(oRegistrySubKey.OpenSubKey(string.Format(@"{0}\{1}", sItem, SubKeyInExtension)).GetValue(ValueNameToAdd));
                                }
                                dRegistryData.Add(sItem,
                                                  sVal);
                                sVal = null;

                            }

                            catch (Exception Ex)
                            {
                                WriteToFile(string.Format("GetRegistryValue() : Inner Type - {0} - {1}", SubKeyInExtension, Ex.Message));
                                
                            }
                        }

                    }
                }

                catch (Exception Ex)
                {
                    this.WriteToFile(string.Format("GetRegistryExtWithValue() : Type Regund {0} - {1} : [{2}] [{3}] [{4}] [{5}]", sPattern, oRegistryHive, sSubKey, ValueNameToAdd, SubKeyInExtension, Ex.ToString()));
                }
                finally
                {
                    // The finally block closes the opened subkey. When sSubKey is empty that
                    // object is the hive passed in by the caller, so the caller's hive key is
                    // closed too.
                    if (oRegistrySubKey != null)
                    {
                        oRegistrySubKey.Close();
                    }
                    if (lsRegistryData != null)
                    {
                        lsRegistryData = null;
                    }
                }
                // The result is null when the outer try failed before the dictionary was created,
                // and an empty dictionary when nothing matched.
                return dRegistryData;
            }
        }

        public Dictionary<string, List<string>> MatchRegistryForHomePage(string sExtKey, string sValue)
        {
            Dictionary<string, List<string>> dRegistryMatches = new Dictionary<string, List<string>>();
            try
            {
                string sMatchPattern = @"(?=http)(.*)(?==http)";
                MatchCollection oMatchCollection = Regex.Matches(sValue, sMatchPattern);
                List<string> sValues = new List<string>();
                foreach (var oMatch in oMatchCollection)
                {
                    GroupCollection oGroup = ((Match)oMatch).Groups;
                    sValues.Add(oGroup[0].Value);
                }
                dRegistryMatches.Add(sExtKey, sValues);
            }

            catch (Exception Ex)
            { this.WriteToFile(string.Format("{0}.MatchRegistryForHomePage : {1}", this, Ex.Message)); }
            return dRegistryMatches;
        }
            /// <summary>
        /// This function gets the registry value for the Set subsubkey under the 
        /// registry path specified by the hive and the subkey path.Current version
        /// also implements matching criteria based on the regex pattern passed.
        /// </summary>
        /// <param name="oRegistryHive">Registry Hive under which the information to be read</param>
        /// <param name="sSubKey">Subkey under which all subsub-keys has to be determined</param>
        /// <param name="sPattern">Regex pattern which should match the matching criteria</param>
        /// <returns>List<string> containing the output results.</string></returns>
        public List<string> GetRegistryExt(string sPattern, RegistryKey oRegistryHive, string sSubKey)
        {
            // GetRegistryExt keeps the case-sensitive prefix match from StartsWith, unlike
            // GetRegistryExtWithValue. A missing subkey makes GetSubKeyNames throw to the caller,
            // because this method has no catch.
            RegistryKey oRegistrySubKey = oRegistryHive;
            if (!string.IsNullOrEmpty(sSubKey))
            {
                oRegistrySubKey = oRegistryHive.OpenSubKey(sSubKey);
            }
            string[] sSubKeyNames = oRegistrySubKey.GetSubKeyNames();
            List<string> lsRegistryData = new List<string>(sSubKeyNames.Length);
            lsRegistryData.AddRange(sSubKeyNames);
            lsRegistryData.RemoveAll(item => !item.StartsWith(sPattern));
            sSubKeyNames = null;
            oRegistrySubKey.Close();
            return lsRegistryData;
        }

        /// <summary>
        /// This function determines whether the given e-mail address is well formed.
        /// </summary>
        /// <param name="sEmailAddress">E-mail address to be verified</param>
        /// <returns>true if the address matches the e-mail pattern.</returns>
        public bool IsEmailAddressValid(string sEmailAddress)
        {
            string strRegex = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                            @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                            @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            return Regex.IsMatch(sEmailAddress, strRegex);
        }

        /// <summary>
        /// True when any run of 25 word characters appears anywhere in the text. Longer runs also
        /// match.
        /// </summary>
        public bool VerifyKeyFromClibBoard(string sClipBoardData)
        {
            string sRegexMatchPattern = @"\w{25}";
            return Regex.IsMatch(sClipBoardData, sRegexMatchPattern);
        }

        public List<string> FindKeysFromClibBoard(string sClipBoardData)
        {
            List<string> sOutList = new List<string>();
            try
            {
                string sRegexMatchPattern = @"((\w{25}),?)";
                MatchCollection oMatchCollection = Regex.Matches(sClipBoardData, sRegexMatchPattern);
                foreach (var oMatch in oMatchCollection)
                {
                    // Group 2 holds the bare 25-character key without the optional trailing comma.
                    // A longer run is split into successive 25-character keys.
                    sOutList.Add(((Match)oMatch).Groups["2"].Value);
                }
            }

            catch (Exception Ex)
            {
                WriteToFile(string.Format("FindKeysFromClibBoard : Exception Raised {0}", Ex.Message));
            }
            return sOutList;
        }

        public void SystemShutDown(int type)
        {
            try
            {
                // For Flags 2, 4 and 6 the cleanup is registered to run at the next startup before
                // the shutdown call. The other flag values skip that step.
                if (type == 6 || type == 2 || type == 4)
                {
                    cGlobal.oScanSettings.AddInStartupListForClean();
                }
                ManagementClass win32Shutdown = new ManagementClass("Win32_OperatingSystem");
                // EnablePrivileges is required for Win32Shutdown to get the shutdown privilege;
                // without it the call returns an access error.
                win32Shutdown.Scope.Options.EnablePrivileges = true;

                foreach (ManagementObject obj in win32Shutdown.GetInstances())
                {
                    ManagementBaseObject objParam = obj.GetMethodParameters("Win32Shutdown");
                    objParam["Flags"] = type;
                    objParam["Reserved"] = 0;
                    int retVal = Convert.ToInt32(obj.InvokeMethod("Win32Shutdown", objParam,
                        null)["ReturnValue"]);
                    if (retVal != 0)
                    {
                        // A nonzero return code is wrapped in a Win32Exception, which the catch
                        // below only logs, so callers are never told the shutdown failed.
                        throw new Win32Exception(retVal);
                    }
                }
            }
            catch (Exception Ex)
            {
                WriteToFile(string.Format("SystemShut : Exception Raised {0}", Ex.Message));
            }
        }

        #region . Threat Enumeration Level Fetching

        public string GetThreatLevelString(cEnums.eThreatLevel oThreatLevel)
        {
            return oThreatLevel.ToString();
        }

        #endregion . Threat Enumeration Level Fetching

        #region . Registry Value Extraction

        /// <summary>
        /// This function strips a known leading prefix from the given key name.
        /// </summary>
        /// <param name="sKeyToCheck">Key to be verified; receives the remainder after the prefix</param>
        /// <returns>true if a prefix was found and removed</returns>
        private static bool DetermineType(ref string sKeyToCheck)
        {
            // The uppercase copy is not assigned, so the prefix tests below are case-sensitive on
            // the original text.
            sKeyToCheck.ToUpper();
            if (sKeyToCheck.StartsWith("IR") && sKeyToCheck.Length > 3)
            {
                // After "IR" three characters are dropped, and after "SHELL" four, so part of each
                // prefix's text handling rests on these fixed counts. For example "IRxABC" gives
                // "ABC".
                sKeyToCheck = sKeyToCheck.Substring(3);
                return true;
            }
            if (sKeyToCheck.StartsWith("SHELL") && sKeyToCheck.Length > 4)
            {
                sKeyToCheck = sKeyToCheck.Substring(4);
                return true;
            }

            return false;
        }
        #endregion . Registry Value Extraction 
        
        #region . HTML Parsing and Extraction

        public bool GenerateFinalLogXML(ref List<cLastScanLogDetails> DtLogFileName, string sFileToSave)
        {
            bool bResult = false;
            try
            {
                // The system info and the key are read before the writer opens the target file, so
                // a lookup that throws does not leave an empty report file behind.
                string sSystemInfo = this.GetSystemInfo;
                string sKey = cGlobal.cRegDetails.Key;
                XmlTextWriter xmlWriter = new XmlTextWriter(sFileToSave, Encoding.UTF8);
                xmlWriter.WriteStartDocument(true);

                string xslPath = Path.Combine(getCommonAppDataApplicationPath(), @"Database\ScanLog.xsl");
                // The stylesheet path is written without quotes around href, so the reader of the
                // processing instruction gets the raw path exactly as Path.Combine produced it.
                xmlWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=" + xslPath + "");

                xmlWriter.WriteStartElement("USERLOGSCOLLECTION");
                xmlWriter.WriteStartElement("LOGHEADER");                

                #region "Write LOG HEADER to XML File"
                xmlWriter.WriteElementString("HEADER1", cResourceManager.LoadString("RPT_LOGHEADER1"));
                xmlWriter.WriteElementString("HEADER2", cResourceManager.LoadString("RPT_LOGHEADER2"));
                xmlWriter.WriteElementString("HEADER3", cResourceManager.LoadString("RPT_HEADER_DESC1"));
                xmlWriter.WriteElementString("HEADER4", cResourceManager.LoadString("RPT_HEADER_DESC2"));
                xmlWriter.WriteElementString("HEADER5", cResourceManager.LoadString("RPT_HEADER_DESC3"));
                xmlWriter.WriteElementString("HEADER6", cResourceManager.LoadString("RPT_HEADER_DESC4"));
                xmlWriter.WriteElementString("HEADER7", cResourceManager.LoadString("RPT_HEADER_DESC5"));
                xmlWriter.WriteElementString("HEADER8", cResourceManager.LoadString("RPT_HEADER_DESC6"));
                xmlWriter.WriteElementString("HEADER9", cResourceManager.LoadString("RPT_HEADER_DESC7"));
                xmlWriter.WriteElementString("HEADER10", cResourceManager.LoadString("RPT_HEADER_DESC8"));
                xmlWriter.WriteElementString("HEADER11", cResourceManager.LoadString("RPT_HEADER_DESC9"));
                xmlWriter.WriteElementString("HEADER12", cResourceManager.LoadString("RPT_HEADER_DESC10"));
                xmlWriter.WriteElementString("HEADER13", cResourceManager.LoadString("RPT_HEADER_DESC11"));
                xmlWriter.WriteElementString("HEADER14", cResourceManager.LoadString("RPT_HEADER_DESC12"));
                xmlWriter.WriteElementString("HEADER15", cResourceManager.LoadString("RPT_HEADER_DESC13"));
                xmlWriter.WriteElementString("HEADER16", cResourceManager.LoadString("RPT_HEADER_DESC14"));
                xmlWriter.WriteElementString("HEADER17", cResourceManager.LoadString("RPT_HEADER_DESC15"));
                xmlWriter.WriteElementString("HEADER18", cResourceManager.LoadString("RPT_HEADER_DESC16"));
                xmlWriter.WriteElementString("HEADER19", cResourceManager.LoadString("RPT_HEADER_DESC17"));
                xmlWriter.WriteElementString("HEADER20", cResourceManager.LoadString("RPT_HEADER_DESC18"));
                // HEADER21 is written as an empty element so the header block always has 21
                // children, whatever the stylesheet expects to index.
                xmlWriter.WriteElementString("HEADER21", string.Empty);
                xmlWriter.WriteEndElement();

                #endregion Wrote LOG HEADER to XML File

                #region "Write LAST SCAN RESULT INFORMATIONS TO XML FILE"

                cLastScanLogDetails oLogDetails = cGlobal.oScanSettings.ShowLastScanLogDetails();
                xmlWriter.WriteStartElement("RESULTS");
                xmlWriter.WriteElementString("SCAN_DATE", DateTime.Now.ToString());
                xmlWriter.WriteElementString("PK_KEY", sKey);
                xmlWriter.WriteElementString("EVALUATION", (!cGlobal.cRegDetails.IsRegistered).ToString());
                xmlWriter.WriteElementString("PC_INFO", sSystemInfo);
                xmlWriter.WriteElementString("SCAN_TYPE", cGlobal.oCurrentScan.ScanType.ToString());
                xmlWriter.WriteElementString("OS_NAME", string.Format("{0} {1} Version {2}",
                                                        OSInfo.Name, (cWin32APIs.GetPlatform() == cEnums.Platform.X64 ? "64-bit" : "32-bit"), Environment.OSVersion.VersionString));
                xmlWriter.WriteElementString("DB_VERSION", cGlobal.DATABASE_VERSION.ToString());
                xmlWriter.WriteElementString("SCAN_DURATION", oLogDetails.TimeElapsed);
                xmlWriter.WriteElementString("OBJ_SCANNED", oLogDetails.ObjectScanned.ToString());
                xmlWriter.WriteElementString("INFECTED_OBJ", oLogDetails.FoundItem.ToString());
                xmlWriter.WriteElementString("LANG", CultureInfo.CurrentCulture.EnglishName);
                xmlWriter.WriteElementString("APP_VERSION", cGlobal.GetApplicationVersion());
                xmlWriter.WriteEndElement();
                #endregion WroteLAST SCAN RESULT INFORMATIONS TO XML FILE

                #region "Write COPYRIGHT TO XML FILE"
                xmlWriter.WriteStartElement("COPYRIGHT");
                xmlWriter.WriteElementString("COMPANY", cGlobal.GetCompanyName());
                xmlWriter.WriteElementString("PRODUCT", cGlobal.GetProductNameFromDesc() + " " + cGlobal.GetApplicationVersion());
                xmlWriter.WriteElementString("CPY_RIGHT", cGlobal.GetCopyrightDetails());
                xmlWriter.WriteEndElement();
                #endregion Wrote COPYRIGHT TO XML FILE

                foreach (var oScanLog in DtLogFileName)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // Setting XmlResolver to null stops the loaded log from resolving external
                    // entities or DTDs while it is parsed.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(oScanLog.LogPath);
                    foreach (XmlNode firstNode in xmlDoc.GetElementsByTagName("Action"))
                    {
                        try
                        {
                            // Each Action node's text is used as a key into cGlobal.dActions and
                            // replaced by that entry's Key. An unknown key throws, gets logged,
                            // and leaves the node text unchanged, so one bad action never aborts
                            // the whole report.
                            firstNode.InnerXml = cGlobal.dActions[firstNode.InnerXml].Key;
                        }

                        catch (Exception Ex)
                        {
                            WriteToFile(string.Format("GenerateFinalLogXML : CustomAction {0} Exception Raised while decoding for {1}", this.ToString(), Ex.Message));
                        }
                    }
                    foreach (XmlNode firstNode in xmlDoc.GetElementsByTagName("ThreatSeverity"))
                    {
                        try
                        {
                            // ThreatSeverity text must parse as an eThreatLevel name or number.
                            // For example "2" becomes the name of the member whose value is 2.
                            // Text that does not parse stays as it was.
                            firstNode.InnerXml = GetThreatLevelString((cEnums.eThreatLevel)Enum.Parse(typeof(cEnums.eThreatLevel), firstNode.InnerXml));
                        }
                        catch (Exception Ex)
                        {
                            WriteToFile(string.Format("GenerateFinalLogXML : ThreatSeverity {0} Exception Raised while decoding for {1}", this.ToString(), Ex.Message));
                        }
                    }

                    // The outer XML is captured only after both rewrites, so the report carries
                    // the translated action and severity text.
                    string sAddLogToBatch = xmlDoc.DocumentElement.OuterXml;
                    xmlDoc = null;
                    xmlWriter.WriteStartElement("LOGS");
                    xmlWriter.WriteAttributeString("date_modified", oScanLog.LastScanDate);
                    xmlWriter.WriteAttributeString("db_version", oScanLog.DbVersion.ToString());
                    xmlWriter.WriteAttributeString("total_objs", oScanLog.ObjectScanned.ToString());
                    xmlWriter.WriteAttributeString("duration", oScanLog.TimeElapsed);
                    // WriteRaw copies the log's root element verbatim inside LOGS, with no
                    // escaping. The log file therefore has to be well-formed XML on its own, which
                    // Load has already checked.
                    xmlWriter.WriteRaw(sAddLogToBatch);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
                xmlWriter.Close();
                xmlWriter = null;
                bResult = true;
            }
            catch (Exception Ex)
            {                
                WriteToFile(string.Format("{0}.GenerateFinalLogXML() - {1}", this.ToString(), Ex.Message));
            }
            return bResult;
        }

        /// <summary>
        /// This function transforms the given XML file which contains actual data
        /// with the provided xml style sheet into an HTML file to be rendered on the browser.
        /// When no destination is given the XML path with the .html extension is used.
        /// </summary>
        /// <param name="sXMLLogFilePath">XML Data to be transformed</param>
        /// <param name="sXMLStylesheet">Stylesheet to be rendered</param>
        public string TransformXML(string sXMLLogFilePath, string sXMLStylesheet, string sDestHTMLPath = "")
        {           
            try
            {
                if (string.IsNullOrEmpty(sDestHTMLPath))
                {
                    // With no destination, the HTML goes beside the XML. For example "a\log.xml"
                    // becomes "a\log.html".
                    sDestHTMLPath = Path.ChangeExtension(sXMLLogFilePath, ".html");
                }
                XmlUrlResolver resolver = new XmlUrlResolver();
                // The resolver carries the current user's credentials so stylesheets and documents
                // on authenticated shares can be loaded.
                resolver.Credentials = CredentialCache.DefaultCredentials;
                XslTransform myXslTransform = new XslTransform();
                myXslTransform.Load(sXMLStylesheet, resolver);
                myXslTransform.Transform(sXMLLogFilePath, sDestHTMLPath, resolver);
                return sDestHTMLPath;
            }
            catch (Exception Ex)
            {
                WriteToFile(string.Format("{0}.TransformXML() : {1}", this, Ex.Message));
                // Returns null on failure, so callers must check before opening the result.
                return null;
            }
        }

        /// <summary>
        /// This function clears all the temporary folders and its content
        /// created by the application in the temp folder location.
        /// </summary>
        public void ClearTempDir()
        {
            try
            {
                string dirPath = getTempExtractionPath();
                if (Directory.Exists(dirPath))
                {
                    // Subfolders are deleted one at a time so a locked folder is logged and
                    // skipped. The final recursive delete of the root then fails if anything
                    // remains, and that failure is logged too.
                    Directory.GetDirectories(dirPath).ToList().ForEach(x =>
                        {
                            try
                            {
                                System.IO.Directory.Delete(x, true);
                            }
                            catch (Exception Ex)
                            {
                                WriteToFile(string.Format("{0}.ClearTempDir() : {1}", this, Ex.Message));
                            }
                        });
                    Directory.Delete(dirPath, true);
                }
            }
            catch (Exception Ex)
            {
                WriteToFile(string.Format("{0}.ClearTempDir() : {1}", this, Ex.Message));
            }
        }

        #endregion

        #region . Miscelleneous Utilities

        public bool IsWindows8OrAbove()
        {
            // True for 6.2 (Windows 8) and later, including major versions above 6 such as 10.0.
            return Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 2);
        }

        public bool IsWindowsXP()
        {
            return Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 1;
        }

        /// <summary>
        /// True when the text matches the wildcard pattern as a whole ('*' any run, '?' one character).
        /// </summary>
        public bool MatchPattern(string sText, string sWildcardPattern, bool bIgnoreCase)
        {
            string sRegex = "^" + Regex.Escape(sWildcardPattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(sText, sRegex, bIgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }

        public bool IsFolder(string path)
        {
            try
            {
                // A path that does not exist, or that cannot be read, is treated as not a folder.
                return (File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
            }

            catch (Exception)
            {
                return false;
            }

        }

        public List<string> Get_EDGE_CookiePath()
        {
            List<string> oList = null;
            try
            {
                oList = new List<string>();
                string sPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                oList.Add(Path.Combine(sPath, @"Packages\Microsoft.MicrosoftEdge_8wekyb3d8bbwe\AC"));
                oList.Add(Path.Combine(sPath, @"Packages\Microsoft.MicrosoftEdge_8wekyb3d8bbwe\AppData"));
                oList.Add(Path.Combine(sPath, @"Packages\Microsoft.MicrosoftEdge_8wekyb3d8bbwe\LocalState"));
                string sSharedPath = Path.Combine(sPath, @"Packages\Microsoft.MicrosoftEdge_8wekyb3d8bbwe\AC");
                string[] sCookies = new string[] { @"#!001\MicrosoftEdge\Cookies", @"#!002\MicrosoftEdge\Cookies", @"#!qdly1_1\MicrosoftEdge\Cookies" };
                this.Fill_EDGE_CookiePath(sSharedPath, ref oList, sCookies);

            }
            catch (Exception Ex)
            {
                this.WriteToFile(string.Format("{0}.Get_EDGE_CookiePath - Exception Raised : {1}", this, Ex.Message));
            }
            return oList;
        }

        private void Fill_EDGE_CookiePath(string sPath, ref List<string> oList, string[] sCookieFileName)
        {
            try
            {
                DirectoryInfo oDir = new DirectoryInfo(sPath);
                // Only subfolders whose name starts with "S-1-", the security identifier prefix,
                // get the three cookie paths added.
                foreach (DirectoryInfo sDir in oDir.GetDirectories().Where(x => Convert.ToString(x).StartsWith("S-1-")))
                {
                    foreach (string sCookieName in sCookieFileName)
                    {
                        oList.Add(Path.Combine(sPath, string.Format(@"{0}\{1}", sDir.ToString(), sCookieName)));
                    }
                }
            }

            catch (Exception Ex)
            {
                this.WriteToFile(string.Format("{0}.Fill_EDGE_CookiePath : Exception Raised : {1}", this, Ex.Message));
            }
        }

        public bool IsTaskExists(string nTaskName)
        {
            bool bExists = false;
            try
            {

                TaskService ts = new TaskService();
                // A missing task returns null, and a Task Scheduler error is logged. Both report
                // false.
                if (ts.GetTask(nTaskName) != null)
                {
                    bExists = true;
                }
                else
                {
                    bExists = false;
                }

            }

            catch (Exception Ex)
            {
                bExists = false;
                this.WriteToFile(string.Format("{0}.IsTaskExists() : Exception Raised - {1}", this, Ex.Message));
            }
            return bExists;
        }
        #endregion
    }
    #endregion
    #endregion
}
