using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;

namespace ScanEngine.StartupManager
{
    /// <summary>
    /// Lists the programs that start with Windows: the values of the Run keys in cSMGlobal's lists
    /// (current user and machine), the files of the startup folders (current user and all users)
    /// and the scheduled tasks that start at logon. Enables, disables, removes and adds them.
    /// A disabled Run value is moved, in the same hive, to the key cSMGlobal.sRegistryPath\&lt;its
    /// key&gt;; a disabled startup-folder file is moved to the folder
    /// ApplicationData\cSMGlobal.sBackupsStartupFilesPath\&lt;CurrentUser|AllUsers&gt;; enabling moves
    /// it back. A task is disabled and enabled in place. An entry's SchedulePath is where it is now,
    /// RestoredPath where enabling or disabling moves it.
    /// </summary>
    public class cStartupManager : IDisposable
    {
        public delegate void delItemRunning(object sender, string sProcessName, ref bool bIsClosed);

        /// <summary>
        /// Raised by DisableItem when the entry's program is running; the handler sets bIsClosed
        /// to have it closed.
        /// </summary>
        public event delItemRunning ItemRunning;

        private const string RUN_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        private const string RUNONCE_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce";
        private const string SHELL_FOLDERS_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
        private const string WINDOWS_KEY = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Windows";

        // cSMGlobal builds it with Path.Combine, which joins with '/' off Windows.
        private static readonly string m_sBackupKey = cSMGlobal.sRegistryPath.Replace(Path.DirectorySeparatorChar, '\\');

        private TaskService m_oTaskService = new TaskService();
        private ScanEngine.Utils.CUtils m_oUtils = new ScanEngine.Utils.CUtils();

        /// <summary>
        /// All startup entries, enabled and disabled.
        /// </summary>
        public List<cSMGlobal.STARTUP_PROGRAM> GetStatupInfo()
        {
            List<cSMGlobal.STARTUP_PROGRAM> lstItems = new List<cSMGlobal.STARTUP_PROGRAM>();
            HashSet<string> hsKeysRead = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                AddRegistryItems(lstItems, hsKeysRead, cSMGlobal.HKEY_CURRENT_USER, cSMGlobal.strHKCU, false);
                AddRegistryItems(lstItems, hsKeysRead, cSMGlobal.HKEY_LOCAL_MACHINE, cSMGlobal.strHKLM, false);
                if (cSMGlobal.Plateform == cSMGlobal.ePlatform.X64)
                {
                    AddRegistryItems(lstItems, hsKeysRead, cSMGlobal.HKEY_LOCAL_MACHINE, cSMGlobal.strHKLMWOW, true);
                }
                AddFolderItems(lstItems, cSMGlobal.eUserType.CurrentUser);
                AddFolderItems(lstItems, cSMGlobal.eUserType.AllUsers);
                AddTaskItems(lstItems);
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("cStartupManager::GetStatupInfo() - " + ex.Message);
            }
            return lstItems;
        }

        /// <summary>
        /// Takes an enabled entry out of effect (moves it to its backup place, or disables the
        /// task). A running program of the entry is first offered for closing through ItemRunning.
        /// </summary>
        public cSMGlobal.eResult DisableItem(cSMGlobal.STARTUP_PROGRAM oProgram)
        {
            try
            {
                CloseRunningProgram(ParseFilePath(oProgram.Command));
                if (oProgram.ScheduleLocation == cSMGlobal.eScheduleLocation.TaskScheduler)
                {
                    return SetTaskEnabled(oProgram, false);
                }
                return MoveItem(oProgram, true);
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("cStartupManager::DisableItem() - " + ex.Message);
                return cSMGlobal.eResult.FAIL;
            }
        }

        /// <summary>
        /// Puts a disabled entry back where it was. ITEMEXISTS when an entry of that name is there.
        /// </summary>
        public cSMGlobal.eResult EnableItem(cSMGlobal.STARTUP_PROGRAM oProgram)
        {
            try
            {
                if (oProgram.ScheduleLocation == cSMGlobal.eScheduleLocation.TaskScheduler)
                {
                    return SetTaskEnabled(oProgram, true);
                }
                return MoveItem(oProgram, false);
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("cStartupManager::EnableItem() - " + ex.Message);
                return cSMGlobal.eResult.FAIL;
            }
        }

        /// <summary>
        /// Deletes the entry where it is now (Run value, file or task); false when it is not there.
        /// </summary>
        public bool RemoveItem(cSMGlobal.STARTUP_PROGRAM oProgram)
        {
            try
            {
                if (oProgram.ScheduleLocation == cSMGlobal.eScheduleLocation.Registry)
                {
                    using (RegistryKey oBase = OpenBaseKey(oProgram.RegistryHive))
                    using (RegistryKey oKey = oBase.OpenSubKey(oProgram.SchedulePath, true))
                    {
                        if (oKey == null || oKey.GetValue(oProgram.Item) == null)
                            return false;
                        oKey.DeleteValue(oProgram.Item);
                        return true;
                    }
                }
                if (oProgram.ScheduleLocation == cSMGlobal.eScheduleLocation.Path)
                {
                    string sFile = Path.Combine(oProgram.SchedulePath, Path.GetFileName(oProgram.Command));
                    if (!File.Exists(sFile))
                        return false;
                    File.Delete(sFile);
                    return true;
                }
                if (oProgram.ScheduleLocation == cSMGlobal.eScheduleLocation.TaskScheduler)
                {
                    Task oTask = m_oTaskService.GetTask(oProgram.SchedulePath);
                    if (oTask == null)
                        return false;
                    oTask.Folder.DeleteTask(oTask.Name);
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("cStartupManager::RemoveItem() - " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Adds a Run (or RunOnce) value of the current user (HKCU) or of all users (HKLM) that
        /// starts sPath with sArguments. ITEMEXISTS when an entry of that name is there, enabled
        /// or disabled.
        /// </summary>
        public cSMGlobal.eResult AddItem(string sName, string sPath, string sArguments, cSMGlobal.eUserType eUser, cSMGlobal.eStartType eStart)
        {
            try
            {
                string sKeyPath = eStart == cSMGlobal.eStartType.Run ? RUN_KEY : RUNONCE_KEY;
                using (RegistryKey oBase = OpenBaseKey(eUser == cSMGlobal.eUserType.CurrentUser ? cSMGlobal.HKEY_CURRENT_USER : cSMGlobal.HKEY_LOCAL_MACHINE))
                {
                    using (RegistryKey oBackup = oBase.OpenSubKey(m_sBackupKey + @"\" + sKeyPath))
                    {
                        if (oBackup != null && oBackup.GetValue(sName) != null)
                            return cSMGlobal.eResult.ITEMEXISTS;
                    }
                    using (RegistryKey oKey = oBase.CreateSubKey(sKeyPath))
                    {
                        if (oKey.GetValue(sName) != null)
                            return cSMGlobal.eResult.ITEMEXISTS;
                        oKey.SetValue(sName, ("\"" + sPath + "\" " + sArguments).Trim());
                    }
                }
                return cSMGlobal.eResult.SUCCESS;
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("cStartupManager::AddItem() - " + ex.Message);
                return cSMGlobal.eResult.FAIL;
            }
        }

        public void Dispose()
        {
            if (m_oTaskService != null)
            {
                m_oTaskService.Dispose();
                m_oTaskService = null;
            }
        }

        /// <summary>
        /// The values of the keys in sKeyPaths (enabled) and of their backup keys (disabled). Keys
        /// already read are skipped; User Shell Folders only gives the startup folder, and of the
        /// Windows key only the load and run values start programs.
        /// </summary>
        private void AddRegistryItems(List<cSMGlobal.STARTUP_PROGRAM> lstItems, HashSet<string> hsKeysRead, int nHive, string[] sKeyPaths, bool bWow)
        {
            using (RegistryKey oBase = OpenBaseKey(nHive))
            {
                foreach (string sKeyPath in sKeyPaths)
                {
                    if (sKeyPath.Equals(SHELL_FOLDERS_KEY, StringComparison.OrdinalIgnoreCase) || !hsKeysRead.Add(nHive + sKeyPath))
                        continue;
                    string sBackupPath = m_sBackupKey + @"\" + sKeyPath;
                    foreach (bool bDisabled in new bool[] { false, true })
                    {
                        using (RegistryKey oKey = oBase.OpenSubKey(bDisabled ? sBackupPath : sKeyPath))
                        {
                            if (oKey == null)
                                continue;
                            foreach (string sName in oKey.GetValueNames())
                            {
                                string sCommand = Convert.ToString(oKey.GetValue(sName));
                                if (string.IsNullOrEmpty(sName) || string.IsNullOrEmpty(sCommand))
                                    continue;
                                if (sKeyPath.Equals(WINDOWS_KEY, StringComparison.OrdinalIgnoreCase) && !sName.Equals("load", StringComparison.OrdinalIgnoreCase) && !sName.Equals("run", StringComparison.OrdinalIgnoreCase))
                                    continue;
                                cSMGlobal.STARTUP_PROGRAM oProgram = NewItem(sName, sCommand, ParseFilePath(sCommand), cSMGlobal.eScheduleLocation.Registry, bDisabled ? sBackupPath : sKeyPath, bDisabled ? sKeyPath : sBackupPath, bDisabled);
                                oProgram.RegistryHive = nHive;
                                oProgram.Wow6432Node = bWow;
                                lstItems.Add(oProgram);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The files of the startup folder (enabled) and of its backup folder (disabled). Command
        /// is the file's path in the startup folder.
        /// </summary>
        private void AddFolderItems(List<cSMGlobal.STARTUP_PROGRAM> lstItems, cSMGlobal.eUserType eUser)
        {
            string sFolder = GetStartupFolder(eUser);
            string sBackupFolder = GetBackupFolder(eUser);
            if (string.IsNullOrEmpty(sFolder))
                return;
            foreach (bool bDisabled in new bool[] { false, true })
            {
                string sDir = bDisabled ? sBackupFolder : sFolder;
                if (!Directory.Exists(sDir))
                    continue;
                foreach (string sFile in Directory.GetFiles(sDir))
                {
                    string sFileName = Path.GetFileName(sFile);
                    if (sFileName.Equals("desktop.ini", StringComparison.OrdinalIgnoreCase))
                        continue;
                    // A disabled file is not at Command, so its target is read where it is.
                    lstItems.Add(NewItem(Path.GetFileNameWithoutExtension(sFileName), Path.Combine(sFolder, sFileName), ParseFilePath(sFile), cSMGlobal.eScheduleLocation.Path, sDir, bDisabled ? sFolder : sBackupFolder, bDisabled));
                }
            }
        }

        /// <summary>
        /// The tasks of the root folder that start a program at logon.
        /// </summary>
        private void AddTaskItems(List<cSMGlobal.STARTUP_PROGRAM> lstItems)
        {
            foreach (Task oTask in m_oTaskService.RootFolder.Tasks)
            {
                ExecAction oAction = oTask.Definition.Actions.OfType<ExecAction>().FirstOrDefault();
                if (oAction == null || !oTask.Definition.Triggers.Any(t => t.TriggerType == TaskTriggerType.Logon))
                    continue;
                lstItems.Add(NewItem(oTask.Name, oAction.ToString(), Environment.ExpandEnvironmentVariables(oAction.Path).Trim('"'), cSMGlobal.eScheduleLocation.TaskScheduler, oTask.Path, oTask.Path, !oTask.Enabled));
            }
        }

        private cSMGlobal.STARTUP_PROGRAM NewItem(string sItem, string sCommand, string sFilePath, cSMGlobal.eScheduleLocation eLocation, string sSchedulePath, string sRestoredPath, bool bDisabled)
        {
            cSMGlobal.STARTUP_PROGRAM oProgram = new cSMGlobal.STARTUP_PROGRAM();
            oProgram.Item = sItem;
            oProgram.Command = sCommand;
            oProgram.FilePath = sFilePath;
            oProgram.ScheduleLocation = eLocation;
            oProgram.SchedulePath = sSchedulePath;
            oProgram.RestoredPath = sRestoredPath;
            oProgram.Status = bDisabled ? cSMGlobal.eCurrentStatus.Disabled : cSMGlobal.eCurrentStatus.Enabled;
            oProgram.RegistryHive = cSMGlobal.DEFAULT;
            oProgram.InfectionName = string.Empty;
            SetFileDetails(oProgram);
            return oProgram;
        }

        /// <summary>
        /// Publisher, platform, icon and InvalidPath from the entry's file.
        /// </summary>
        private void SetFileDetails(cSMGlobal.STARTUP_PROGRAM oProgram)
        {
            oProgram.InvalidPath = !File.Exists(oProgram.FilePath);
            oProgram.Publisher = string.Empty;
            oProgram.FilePlateformTarget = cSMGlobal.eFilePlateform.Unknown;
            oProgram.Icon = null;
            if (oProgram.InvalidPath)
                return;
            try
            {
                oProgram.Publisher = FileVersionInfo.GetVersionInfo(oProgram.FilePath).CompanyName ?? string.Empty;
                oProgram.FilePlateformTarget = GetFilePlatform(oProgram.FilePath);
                oProgram.Icon = Icon.ExtractAssociatedIcon(oProgram.FilePath);
            }
            catch (Exception ex)
            {
                m_oUtils.WriteToFile("cStartupManager::SetFileDetails() - " + ex.Message);
            }
        }

        /// <summary>
        /// X86 or X64 from the machine field of a PE file's header; Unknown for anything else.
        /// </summary>
        private static cSMGlobal.eFilePlateform GetFilePlatform(string sFilePath)
        {
            using (BinaryReader oReader = new BinaryReader(File.OpenRead(sFilePath)))
            {
                if (oReader.BaseStream.Length < 0x40 || oReader.ReadUInt16() != 0x5A4D)
                    return cSMGlobal.eFilePlateform.Unknown;
                oReader.BaseStream.Seek(0x3C, SeekOrigin.Begin);
                long nPeOffset = oReader.ReadInt32();
                if (nPeOffset < 0 || nPeOffset + 6 > oReader.BaseStream.Length)
                    return cSMGlobal.eFilePlateform.Unknown;
                oReader.BaseStream.Seek(nPeOffset, SeekOrigin.Begin);
                if (oReader.ReadUInt32() != 0x4550)
                    return cSMGlobal.eFilePlateform.Unknown;
                ushort nMachine = oReader.ReadUInt16();
                return nMachine == 0x14C ? cSMGlobal.eFilePlateform.X86 : nMachine == 0x8664 ? cSMGlobal.eFilePlateform.X64 : cSMGlobal.eFilePlateform.Unknown;
            }
        }

        /// <summary>
        /// The program of a command line, environment variables expanded: the quoted part, or
        /// the shortest part up to a space that names a file (with or without .exe), or the
        /// first word. A shortcut (.lnk) gives its target.
        /// </summary>
        private static string ParseFilePath(string sCommand)
        {
            string sLine = Environment.ExpandEnvironmentVariables(sCommand ?? string.Empty).Trim();
            string sPath = null;
            if (sLine.StartsWith("\""))
            {
                int iEnd = sLine.IndexOf('"', 1);
                sPath = iEnd > 0 ? sLine.Substring(1, iEnd - 1) : sLine.Substring(1);
            }
            else
            {
                for (int iSpace = sLine.IndexOf(' '); sPath == null; iSpace = sLine.IndexOf(' ', iSpace + 1))
                {
                    string sPart = iSpace < 0 ? sLine : sLine.Substring(0, iSpace);
                    if (File.Exists(sPart))
                        sPath = sPart;
                    else if (File.Exists(sPart + ".exe"))
                        sPath = sPart + ".exe";
                    else if (iSpace < 0)
                        sPath = sLine.Split(' ')[0];
                }
            }
            if (sPath.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase) && File.Exists(sPath))
            {
                string sTarget = new IWshRuntimeLibrary.WshShortcut(sPath).TargetPath;
                if (!string.IsNullOrEmpty(sTarget))
                    sPath = sTarget;
            }
            return sPath;
        }

        /// <summary>
        /// Moves a Run value or a startup-folder file from SchedulePath to RestoredPath, into the
        /// backup place when bDisable, out of it otherwise. ITEMNOTEXISTS when it is not at
        /// SchedulePath or already disabled (enabled), ITEMEXISTS when RestoredPath has one of
        /// that name.
        /// </summary>
        private cSMGlobal.eResult MoveItem(cSMGlobal.STARTUP_PROGRAM oProgram, bool bDisable)
        {
            if (oProgram.ScheduleLocation == cSMGlobal.eScheduleLocation.Registry)
            {
                if (oProgram.SchedulePath.StartsWith(m_sBackupKey + @"", StringComparison.OrdinalIgnoreCase) == bDisable)
                    return cSMGlobal.eResult.ITEMNOTEXISTS;
                using (RegistryKey oBase = OpenBaseKey(oProgram.RegistryHive))
                using (RegistryKey oFrom = oBase.OpenSubKey(oProgram.SchedulePath, true))
                {
                    if (oFrom == null || oFrom.GetValue(oProgram.Item) == null)
                        return cSMGlobal.eResult.ITEMNOTEXISTS;
                    using (RegistryKey oTo = oBase.CreateSubKey(oProgram.RestoredPath))
                    {
                        if (oTo.GetValue(oProgram.Item) != null)
                            return cSMGlobal.eResult.ITEMEXISTS;
                        oTo.SetValue(oProgram.Item, oFrom.GetValue(oProgram.Item, null, RegistryValueOptions.DoNotExpandEnvironmentNames), oFrom.GetValueKind(oProgram.Item));
                    }
                    oFrom.DeleteValue(oProgram.Item);
                }
                return cSMGlobal.eResult.SUCCESS;
            }
            if (oProgram.ScheduleLocation == cSMGlobal.eScheduleLocation.Path)
            {
                string sFileName = Path.GetFileName(oProgram.Command);
                string sFrom = Path.Combine(oProgram.SchedulePath, sFileName);
                string sTo = Path.Combine(oProgram.RestoredPath, sFileName);
                if (oProgram.SchedulePath.StartsWith(GetBackupFolder(null), StringComparison.OrdinalIgnoreCase) == bDisable || !File.Exists(sFrom))
                    return cSMGlobal.eResult.ITEMNOTEXISTS;
                if (File.Exists(sTo))
                    return cSMGlobal.eResult.ITEMEXISTS;
                Directory.CreateDirectory(oProgram.RestoredPath);
                File.Move(sFrom, sTo);
                return cSMGlobal.eResult.SUCCESS;
            }
            return cSMGlobal.eResult.FAIL;
        }

        private cSMGlobal.eResult SetTaskEnabled(cSMGlobal.STARTUP_PROGRAM oProgram, bool bEnabled)
        {
            Task oTask = m_oTaskService.GetTask(oProgram.SchedulePath);
            if (oTask == null)
                return cSMGlobal.eResult.ITEMNOTEXISTS;
            oTask.Enabled = bEnabled;
            return cSMGlobal.eResult.SUCCESS;
        }

        /// <summary>
        /// When a process runs from sFilePath, asks through ItemRunning whether to close it and
        /// ends it if so.
        /// </summary>
        private void CloseRunningProgram(string sFilePath)
        {
            if (ItemRunning == null || string.IsNullOrEmpty(sFilePath))
                return;
            foreach (Process oProcess in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(sFilePath)))
            {
                try
                {
                    if (!string.Equals(oProcess.MainModule.FileName, sFilePath, StringComparison.OrdinalIgnoreCase))
                        continue;
                    bool bIsClosed = false;
                    ItemRunning(this, oProcess.ProcessName, ref bIsClosed);
                    if (bIsClosed)
                        oProcess.Kill();
                }
                catch (Exception ex)
                {
                    m_oUtils.WriteToFile("cStartupManager::CloseRunningProgram() - " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The startup folder of the user or of all users: the shell's, or else the one the
        /// User Shell Folders key names (Startup under HKCU, Common Startup under HKLM).
        /// </summary>
        private static string GetStartupFolder(cSMGlobal.eUserType eUser)
        {
            bool bCurrentUser = eUser == cSMGlobal.eUserType.CurrentUser;
            string sFolder = Environment.GetFolderPath(bCurrentUser ? Environment.SpecialFolder.Startup : Environment.SpecialFolder.CommonStartup);
            if (string.IsNullOrEmpty(sFolder))
            {
                using (RegistryKey oBase = OpenBaseKey(bCurrentUser ? cSMGlobal.HKEY_CURRENT_USER : cSMGlobal.HKEY_LOCAL_MACHINE))
                using (RegistryKey oKey = oBase.OpenSubKey(SHELL_FOLDERS_KEY))
                {
                    sFolder = oKey == null ? null : Convert.ToString(oKey.GetValue(bCurrentUser ? "Startup" : "Common Startup"));
                }
            }
            return sFolder;
        }

        /// <summary>
        /// The backup folder of the user's or of all users' startup files; with null the folder
        /// that holds both.
        /// </summary>
        private static string GetBackupFolder(cSMGlobal.eUserType? eUser)
        {
            string sFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), cSMGlobal.sBackupsStartupFilesPath);
            return eUser == null ? sFolder : Path.Combine(sFolder, eUser.ToString());
        }

        /// <summary>
        /// HKLM for cSMGlobal.HKEY_LOCAL_MACHINE, HKCU otherwise; on 64-bit Windows its 64-bit
        /// view, where the Wow6432Node keys are seen by their names.
        /// </summary>
        private static RegistryKey OpenBaseKey(int nHive)
        {
            return RegistryKey.OpenBaseKey(nHive == cSMGlobal.HKEY_LOCAL_MACHINE ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, cSMGlobal.Plateform == cSMGlobal.ePlatform.X64 ? RegistryView.Registry64 : RegistryView.Default);
        }
    }
}
