/*
 * Backs up registry data into .reg files and restores it from them, driven by
 * Backup_Restore_Registry. Whole-key backups and all restores run Reg.exe export or import. When
 * the backup file already exists, the export goes to a random folder under the temp path, and the
 * bytes from offset 78 onward are appended to the existing file, so one file collects several
 * exports. Single-value backups skip Reg.exe: the value is read directly, formatted by
 * GetRegistryValueString and appended as UTF-16 text. The only shared state is oRandom, created in
 * the constructor and used to name temp folders.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace BrowserCleaner
{
    public class cRegistryBackupRestore
    {
        /// <summary>
        /// Created once in the constructor so that successive temp folder names all come from one
        /// random sequence.
        /// </summary>
        public Random oRandom;
        /// <summary> 
        /// If Filepath is passed, it will read the .reg file and restore value back to registry
        /// If FilePath with Registry Key and value is passed, backup will be created for that reg path and will be written back to passed backup file
        /// </summary>
        public bool Backup_Restore_Registry(string RegistryFilePath, bool Backup, string RegKey, string RegVal)
        {
            // Stays false unless a branch finishes. A nonzero Reg.exe exit code or any exception
            // returns false.
            bool bReturn = false;
            string StrRegCommand = string.Empty;
            string DirForTempReg = string.Empty;

            try
            {
                string sRegFileName = Path.GetFileName(RegistryFilePath);
                string FilePath = Environment.GetFolderPath(Environment.SpecialFolder.System);
                // On a 64-bit platform, Reg.exe is taken from the CSIDL_SYSTEMX86 folder;
                // otherwise it is taken from the System folder.
                if (cWinApi.GetPlatform().Equals(cWinApi.Platform.X64))
                {
                    FilePath = cWinApi.GetShFolderPath(cWinApi.CSIDL.CSIDL_SYSTEMX86);

                }
                string ExecFileArgs = string.Empty;
                // A restore never enters this block, so for Backup == false only the import
                // command is built below.
                if (Backup)
                {
                    //We are sending RegKey and RegVal only when we want to create a new RegistryFilePath.
                    if (string.IsNullOrEmpty(RegVal))
                    {
                        // With /y, Reg.exe overwrites the target without asking. Here the target
                        // is the backup file itself, because it does not exist yet.
                        ExecFileArgs = string.Format("export \"{0}\" \"{1}\" /y", RegistryFilePath, RegKey);
                        //Backup File alreadt exists, we need tomake one time backup, before writing to back up file.
                        if (File.Exists(RegistryFilePath))
                        {
                            // An existing backup must not be overwritten by export, so the key is
                            // exported to a fresh random temp folder and merged in afterwards.
                            DirForTempReg = Path.Combine(GetTempExtPathWithRandID(true), sRegFileName);
                            ExecFileArgs = string.Format("export \"{0}\" \"{1}\" /y", DirForTempReg, RegKey);

                        }
                    }
                    //Whenever we send RegVal, that means we are trying to append to an existing RegistryFilePath file
                }
                else
                {
                    ExecFileArgs = string.Format("import \"{0}\"", RegistryFilePath);
                }
                // The branch is picked by RegVal alone, not by Backup. A non-empty RegVal takes
                // the value-append path below even when Backup is false.
                if (string.IsNullOrEmpty(RegVal))
                {
                    // Reg.exe runs hidden and is waited on. Only exit code 0 counts as success;
                    // any other code leaves bReturn false and writes no log entry.
                    if (ExecuteProcess(Path.Combine(FilePath, "Reg.exe"), ExecFileArgs, false, true, true) == 0)
                    {
                        if (Backup)
                        {
                            string PathForReg = RegistryFilePath;
                            bool blnTemp = false;

                            if (!string.IsNullOrEmpty(DirForTempReg))
                            {
                                PathForReg = DirForTempReg;
                                blnTemp = true;
                            }
                            if (File.Exists(PathForReg))
                            {
                                // Bytes are read before the delete. With the temp file, the first
                                // 78 bytes are skipped, so only the part after that offset is
                                // appended to the existing backup.
                                byte[] newbytes1 = ReadFromFileAsBinary(PathForReg, blnTemp);
                                // Without a temp file, PathForReg is the backup file itself. It is
                                // read in full, deleted, and rewritten with the same bytes,
                                // because WriteToRegFile creates it anew.
                                File.Delete(PathForReg);
                                WriteToRegFile(newbytes1, RegistryFilePath, blnTemp);
                                if (!string.IsNullOrEmpty(DirForTempReg))
                                {
                                    // The random temp folder is removed only once it holds no
                                    // files. The true flag is passed as the recursive argument.
                                    if (Directory.GetFiles(Path.GetDirectoryName(PathForReg)).Length == 0)
                                    {
                                        Directory.Delete(Path.GetDirectoryName(PathForReg), blnTemp);
                                    }
                                }


                            }
                            else
                            {
                                if (Directory.Exists(PathForReg.Substring(0, PathForReg.LastIndexOf("\\"))))
                                {
                                    // directory exists, but file don't.  No need to delete.
                                }
                                else
                                {
                                    //directory doesnt even exist.  No need to delete
                                }
                            }
                        
                            bReturn = true;
                        }
                        else
                        {
                            // After a successful import the .reg file is deleted, so each backup
                            // can be restored only once through this method.
                            if (File.Exists(RegistryFilePath))
                            {
                                File.Delete(RegistryFilePath);
                            }
                            bReturn = true;
                        }
                    }
                    //When GetRegistryValueString is used, then pass in all paramters to write to file.
                }

                else
                {
                    // RegKey must start with a hive name and a backslash. For example,
                    // "HKEY_CURRENT_USER\Software\X" splits into hive "HKEY_CURRENT_USER" and
                    // subkey "Software\X". Without a backslash, Substring gets -1 and throws,
                    // which is logged and returns false.
                    string StrHive = RegKey.Substring(0, RegKey.IndexOf("\\"));
                    string StrSubKey = RegKey.Substring(RegKey.IndexOf("\\") + 1);
                    Microsoft.Win32.RegistryKey root = GetRegistryHive(StrHive);
                    // Opened read-only. A missing subkey gives null, and then nothing is written,
                    // yet the method still returns true.
                    Microsoft.Win32.RegistryKey NewKey = root.OpenSubKey(StrSubKey);
                    if (NewKey != null)
                    {
                        object oRegval = NewKey.GetValue(RegVal);
                        // If the value name does not exist, GetValueKind throws. The exception
                        // reaches the outer catch and the method returns false.
                        RegistryValueKind oRegValKind = NewKey.GetValueKind(RegVal);
                        string sRegistryKeyForBackup = string.Empty;


                        if (File.Exists(RegistryFilePath))
                        {
                            // An existing file already has its header, so only a blank line and
                            // the key section header are added before the value line.
                            sRegistryKeyForBackup = Environment.NewLine + "[" + RegKey + "]";
                        }
                        else
                        {
                            //if backupfile doesnt exist, create header manually
                            sRegistryKeyForBackup = "\uFEFF" + "Windows Registry Editor Version 5.00" + Environment.NewLine + Environment.NewLine + "[" + RegKey + "]";
                        }


                        sRegistryKeyForBackup = sRegistryKeyForBackup + Environment.NewLine + GetRegistryValueString(RegVal, oRegval, oRegValKind);
                        // Encoding.Unicode (UTF-16LE) matches the encoding of the exported files.
                        // GetBytes adds no preamble of its own, which is why the BOM character is
                        // placed in the text.
                        byte[] newbytes = Encoding.Unicode.GetBytes(sRegistryKeyForBackup);
                        WriteToRegFile(newbytes, RegistryFilePath, false);
                        NewKey.Close();
                        NewKey = null;
                    }
                    bReturn = true;
                }


            }
            catch (Exception Ex2)
            {
                // Any failure, including a failure to start Reg.exe or a bad key path, is logged
                // with the file and key, and false is returned.
                cBrowserCleanerGlobal.oLogger.WriteLog(string.Format("Backup_Restore_Registry:: Could not execute on reg path {0}, SubKey Path : {1}, ERROR : {2}", RegistryFilePath, RegKey, Ex2.Message));
            }





            return bReturn;
        }


        /// <summary>
        /// Builds a single .reg value line. Kinds with no case here, such as QWord or None, return
        /// an empty string. Argument {1} is passed but never used in any format.
        /// </summary>
        public string GetRegistryValueString(string RegValueName, object RegValue, RegistryValueKind oRegValueKind)
        {
            string StrRegBackup = String.Empty;
            try
            {

                switch (oRegValueKind)
                {
                    //Converting to Registry Format and Writing to Backup File
                    case Microsoft.Win32.RegistryValueKind.Binary:
                        // Bytes become comma-separated hex pairs. For example, {1, 2, 171} gives
                        // "Name"=hex:01,02,ab.
                        StrRegBackup = string.Format("\"{0}\"=hex:{2}", RegValueName, Environment.NewLine, BitConverter.ToString((byte[])RegValue).Replace("-", ","));
                        break;
                    case Microsoft.Win32.RegistryValueKind.DWord:
                        // x8 pads to eight lowercase hex digits. For example, 255 gives
                        // dword:000000ff, and -1 gives dword:ffffffff.
                        StrRegBackup = string.Format("\"{0}\"=dword:{2:x8}", RegValueName, Environment.NewLine, RegValue);
                        break;
                    case Microsoft.Win32.RegistryValueKind.ExpandString:
                        // Stored as UTF-16 bytes plus one null character. For example, "a" gives
                        // hex(2):61,00,00,00.
                        StrRegBackup = string.Format("\"{0}\"=hex(2):{2}", RegValueName, Environment.NewLine, BitConverter.ToString(Encoding.Unicode.GetBytes(RegValue.ToString() + "\0")).Replace("-", ","));
                        break;
                    case Microsoft.Win32.RegistryValueKind.MultiString:
                        // Strings are joined with nulls and end with a double null. For example,
                        // ["a","b"] gives hex(7):61,00,00,00,62,00,00,00,00,00.
                        StrRegBackup = string.Format("\"{0}\"=hex(7):{2}", RegValueName, Environment.NewLine, BitConverter.ToString(Encoding.Unicode.GetBytes(string.Join("\0", (string[])RegValue) + "\0\0")).Replace("-", ","));
                        break;
                    case Microsoft.Win32.RegistryValueKind.String:
                        // Backslashes are doubled because .reg string data escapes them. For
                        // example, C:\x is written as "C:\\x".
                        StrRegBackup = string.Format("\"{0}\"=\"{2}\"", RegValueName, Environment.NewLine, RegValue.ToString().Replace("\\", "\\\\"));
                        break;
                    case Microsoft.Win32.RegistryValueKind.Unknown:
                        StrRegBackup = string.Format("\"{0}\"={1}", RegValueName, RegValue);
                        break;


                }


            }
            catch (Exception Ex2)
            {
                // A failed conversion, such as a cast that does not match the reported kind, is
                // logged and returns an empty string.
                cBrowserCleanerGlobal.oLogger.WriteLog(string.Format("{0}{1}:: Could not Get Registry Entry for {2} SubKey ... ", this, Ex2.Message, RegValueName));
            }


            return StrRegBackup;
        }


        public string GetTempExtPathWithRandID(bool CreateIfNotExists)
        {
            // The random part is a non-negative int, so each call usually gives a different folder
            // under %TEMP%\_Temp_BC.
            string sPath = Path.Combine(getTempExtractionPath(), oRandom.Next().ToString());

            if (!Directory.Exists(sPath) & CreateIfNotExists)
            {
                Directory.CreateDirectory(sPath);
            }
            return sPath;
        }

        public string getTempExtractionPath()
        {
            // The shared parent folder is created on demand, so callers can always combine paths
            // under it.
            string sPath = Path.Combine(Path.GetTempPath(), "_Temp_BC");
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }
            return sPath;
        }


        /// <summary>
        /// Executes the process.
        /// </summary>
        /// <param name="sProcName">Name of the s proc.</param>
        /// <param name="ProcArgs">The proc args.</param>
        public int ExecuteProcess(string sProcName, string ProcArgs, bool shellExecute, bool CreateNoWindow, bool WaitForExit)
        {
            // Stays 0 when WaitForExit is false, so a caller cannot tell success from failure in
            // that case.
            int returnValue = 0;
            Process prc = new Process();
            {
                prc.StartInfo.FileName = sProcName;
                prc.StartInfo.Arguments = ProcArgs;
                prc.StartInfo.UseShellExecute = shellExecute;
                prc.StartInfo.CreateNoWindow = CreateNoWindow;
                prc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                prc.StartInfo.RedirectStandardOutput = false;
                prc.StartInfo.ErrorDialog = false;
                // Start is outside any try, so failures propagate to the caller.
                // Backup_Restore_Registry catches them.
                prc.Start();
                if (WaitForExit)
                {
                    prc.WaitForExit();
                    returnValue = prc.ExitCode;
                    prc.Close();
                    prc.Dispose();
                }
            }

            return returnValue;
        }




        /// <summary>
        /// Returns null if the file cannot be opened or read; the error is logged.
        /// </summary>
        public byte[] ReadFromFileAsBinary(string sFileName, bool SkipFirstLineIfFileExists)
        {
            byte[] returnValue = null;
            try
            {

                FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                if(SkipFirstLineIfFileExists)
                {
                    // Skips the first 78 bytes, so the returned array holds only what follows that
                    // offset.
                    fs.Position = 78;
                }
                // Math.Max guards files shorter than the skip. For example, a 50-byte file gives
                // 50 - 78 = -28, so an empty array is returned.
                returnValue = new byte[Math.Max(0L, fs.Length - fs.Position)];
                br.Read(returnValue, 0, returnValue.Length);

                br.Close();
                fs.Close();
            }
            catch (Exception Ex2)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(string.Format("{0}:: Could not Write File {1}, ERROR : {2}", this, sFileName, Ex2.Message));
            }
            return returnValue;
        }


        /// <summary>
        /// Writes to File. File is never locked because the FileStream is closed after each use.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="ExcelPath"></param>
        /// <param name="bWriteLine"></param>
        public void WriteToRegFile(byte[] msg, string ExcelPath, bool bWriteLine)
        {
            try
            {
                FileStream aFile;
                // An existing file is opened and positioned at its end, so data is appended;
                // otherwise a new file is created.
                if (File.Exists(ExcelPath))
                {
                    aFile = File.Open(ExcelPath, FileMode.Open, FileAccess.Write);
                    aFile.Position = aFile.Length;

                }
                else
                {
                    aFile = File.Open(ExcelPath, FileMode.Create, FileAccess.Write);
                }

                // BinaryWriter.Write(byte[]) writes the raw bytes, so the UTF8 encoding argument
                // does not change the output.
                BinaryWriter sw = new BinaryWriter(aFile, Encoding.UTF8);
                sw.Write(msg);
                sw.Close();
                aFile.Close();
            }
            catch (Exception ex)
            {
                cBrowserCleanerGlobal.oLogger.WriteLog(string.Format("{0}:: Could not Write File {1}, ERROR : {2}", this, ExcelPath, ex.Message));
            }
        }

        public Microsoft.Win32.RegistryKey GetRegistryHive(string sRegistryHive)
        {
            // Lower-casing makes the match case-insensitive, but only full hive names match;
            // abbreviations such as "HKCU" fall to the default.
            sRegistryHive = sRegistryHive.ToLower();
            Microsoft.Win32.RegistryKey rKy = null;
            switch (sRegistryHive)
            {


                case "hkey_classes_root":
                    {
                        rKy = Microsoft.Win32.Registry.ClassesRoot;
                        break;
                    }
                case "hkey_current_user":
                    {
                        rKy = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    }
                case "hkey_local_machine":
                    {
                        rKy = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    }
                case "hkey_current_config":
                    {
                        rKy = Microsoft.Win32.Registry.CurrentConfig;
                        break;
                    }
                case "hkey_users":
                    {
                        rKy = Microsoft.Win32.Registry.Users;
                        break;
                    }
                default:
                    {
                        // Any unrecognised hive name resolves to HKEY_USERS, not null, so callers
                        // never receive a null root.
                        rKy = Microsoft.Win32.Registry.Users;
                        break;
                    }
            }
            return rKy;
        }




        #region Constructor

        public cRegistryBackupRestore()
        {
            oRandom = new Random();
        }
        #endregion Constructor





    }
}
