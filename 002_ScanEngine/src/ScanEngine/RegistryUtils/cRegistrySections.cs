/*
 * Builds a catalogue of registry locations that the scan engine checks for Windows settings, and
 * appends it to the shared static list lstRegDetails. Each location is a cRegistryDetails record
 * giving a section, a root name, a subkey, a value name, a data string, an action, an action to
 * perform and a restart type. FillRegistryDetails does the work: if bLoadWindowsSettings is true,
 * it picks one of two hard-coded catalogues by the operating system's major version. After the
 * catalogue is appended, every entry in the list whose root text matches the local machine hive
 * gets a copy rooted under HKEY_USERS, added to the end of the same list. Nothing here clears the
 * list, so each call adds to what earlier calls left behind. The other static fields are shared
 * values that any code in the process can read or reassign.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using ScanEngine.Core;


namespace ScanEngine.RegistryUtils
{
    /// <summary>
    /// All members are static, so the whole process shares one set of lists. There is no locking,
    /// and List&lt;T&gt; is not thread-safe, so callers must not run FillRegistryDetails while
    /// other code reads or changes these lists.
    /// </summary>
    public class cRegistrySections
    {

        /// <summary>
        /// FillRegistryDetails does not read this field. It is static and not readonly, so any code
        /// can reassign it, and every later reader sees the new text.
        /// </summary>
        public static string MalwareName_For_WindowsSettings = "Windows Settings";
        /// <summary>
        /// Stored the same way as MalwareName_For_WindowsSettings: a writable static string, so one
        /// assignment changes it for the whole process.
        /// </summary>
        public static string MalwareCategory_For_WindowsSettings = "Settings";

        /// <summary>
        /// Holds what FillRegistryDetails produces: first the version-specific catalogue in source
        /// order, then the HKEY_USERS copies. Nothing here removes entries, so a second call
        /// appends the whole catalogue again and also copies the local machine entries left from
        /// the first call.
        /// </summary>
        public static List<cRegistryDetails> lstRegDetails = new List<cRegistryDetails>();
        public static List<cRegistryDetails> lstErrorRegDetails = new List<cRegistryDetails>();
        /// <summary>
        /// Scratch slot that each catalogue record passes through before it is added. Because it is
        /// a static field and not a local, it still refers to the last catalogue record added after
        /// the method returns, and two calls running at once would overwrite each other's record in
        /// progress.
        /// </summary>
        public static cRegistryDetails oRegDetails;

        /// <summary>
        /// Gate for FillRegistryDetails: when false, the method returns without touching any list.
        /// It starts true, and since it is public and static, other code can switch it off before
        /// the first call.
        /// </summary>
        public static bool bLoadWindowsSettings = true;

        /// <summary>
        /// Appends the Windows settings catalogue and its HKEY_USERS copies to lstRegDetails. Each
        /// record is created, optionally given a ServiceName or ScanIn64View, and only then added,
        /// so any extra setting must go between construction and Add. The method opens no registry
        /// key and checks no value; it only records where to look and what to do.
        /// </summary>
        public static void FillRegistryDetails()
        {
            // The flag is read once, on entry, so changing it while this call runs has no effect
            // on that call.
            if (bLoadWindowsSettings == true)
            {
                // A major version below 6 selects the first catalogue; anything else selects the
                // second. For example, a reported version 5.1 takes this branch, while 6.1 and
                // 10.0 both go to the else branch.
                if (Environment.OSVersion.Version.Major < 6)
                {
                    #region
                    // Most sections are covered by two records added back to back, one for the
                    // current user hive and one for the local machine hive. This Folder_Option
                    // pair passes the text "Value" as its data string, not the digits or empty
                    // strings used by most other records.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Folder_Option, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Hidden", "Value", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    // Each record is a new object made just before it is added, so later
                    // assignments to oRegDetails leave the records already in the list unchanged.
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Folder_Option, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\SHOWALL", "CheckedValue", "Value", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Registry_Tools, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "DisableRegistryTools", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // Local machine records pass Registry.LocalMachine.ToString(), the same text
                    // the copying loop compares against. That match is what gives each of them an
                    // HKEY_USERS copy at the end of the method.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Registry_Tools, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "DisableRegistryTools", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // Current user records are never copied by the copying step, whatever their
                    // section, because their root text does not match the local machine name.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Task_Manager, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "DisableTaskMgr", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Task_Manager, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "DisableTaskMgr", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // This current user record spells its subkey with an upper-case SOFTWARE
                    // prefix, unlike most current user records. Registry key names ignore case, so
                    // both spellings name the same key.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Run_Command, Registry.CurrentUser.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoRun", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Run_Command, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoRun", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Search, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoFind", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Search, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoFind", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Display, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "NoControlPanel", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Display, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "NoControlPanel", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // Window_Update is the first section in this catalogue to set ServiceName, and
                    // both of its records use the Restart type. The local machine record and the
                    // current user record name different services, so the two records of one
                    // section do not share a service.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Window_Update, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoWindowsUpdate", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "wuauserv";
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Window_Update, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoWindowsUpdate", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "BITS";
                    lstRegDetails.Add(oRegDetails);

                    // IE_Closing reads the same value name, NoTrayContextMenu, under the same keys
                    // as the Task_Bar_Contex_Menu pair further down, so the two sections point at
                    // the same policy values.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Closing, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoTrayContextMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Closing, Registry.LocalMachine.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoTrayContextMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // The two IE_Internet_Option records differ in both key and value name: the
                    // current user record sits under the Internet Explorer policy tree, and the
                    // local machine record reads NoSetActiveDesktop under the Explorer policies
                    // key.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Internet_Option, Registry.CurrentUser.ToString(), @"Software\Policies\Microsoft\Internet Explorer\Control Panel", "Settings", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Internet_Option, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoSetActiveDesktop", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // Both IE_Address_Bar records read NoHelpMenu. In this catalogue they use
                    // restart type None; the second catalogue uses LogOff.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Address_Bar, Registry.CurrentUser.ToString(), @"Software\Policies\Microsoft\Internet Explorer\Restrictions", "NoHelpMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // Unlike its current user partner, this local machine record reads the
                    // Internet Explorer policy key itself rather than its Restrictions subkey. The
                    // second catalogue uses Restrictions for both hives.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Address_Bar, Registry.LocalMachine.ToString(), @"Software\Policies\Microsoft\Internet Explorer", "NoHelpMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // CMD_Prompt reads DisableCMD from the Windows System key under
                    // Software\Policies, not from the CurrentVersion\Policies tree that most
                    // records use.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.CMD_Prompt, Registry.CurrentUser.ToString(), @"Software\Policies\Microsoft\Windows\System", "DisableCMD", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.CMD_Prompt, Registry.LocalMachine.ToString(), @"SOFTWARE\Policies\Microsoft\Windows\System", "DisableCMD", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // The subkey ends in DisallowCpl\1 and the value name contains a plus sign.
                    // Both are literal strings with no escaping.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Control_Pannel, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer\DisallowCpl\1", "Control+Panel", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Control_Pannel, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer\DisallowCpl\1", "Control+Panel", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // Hidden_File_Check is the first section here whose records set ScanIn64View.
                    // The same Hidden value under Explorer\Advanced is also listed by
                    // Folder_Option with data "Value" and by Hidden_File_Folder_Missing with data
                    // "SHOWALL", so one registry value can appear in several sections with
                    // different data.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_File_Check, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Hidden", "2", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // The SHOWALL CheckedValue value appears in four sections of this catalogue
                    // with different data: "Value" in Folder_Option, "0" here, "1" in
                    // Show_All_Files_Check, and "1" with AddValue in Hidden_File_Folder_Missing.
                    // Changing one of these records does not change the others.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_File_Check, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\SHOWALL", "CheckedValue", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // System_Files_Check pairs ShowSuperHidden for the current user with the
                    // SuperHidden ShowAll value for the local machine. Both pass data "0" and set
                    // ScanIn64View.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.System_Files_Check, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "ShowSuperHidden", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.System_Files_Check, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\SuperHidden", "ShowAll", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // The current user record of Show_All_Files_Check points at a
                    // Folder\Hidden\NOHIDDEN subkey in the current user hive, while its partner
                    // reads the SHOWALL subkey in the local machine hive.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Show_All_Files_Check, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\NOHIDDEN", "CheckedValue", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Show_All_Files_Check, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\SHOWALL", "CheckedValue", "1", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // Show_Desktop_Icon appears only in this catalogue; the else branch has no
                    // record for it.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Show_Desktop_Icon, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDesktop", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Show_Desktop_Icon, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDesktop", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.File_Extensions_Check, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "HideFileExt", "1", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // File_Extensions_Check pairs the HideFileExt display value for the current
                    // user with the NoFileMenu policy for the local machine. This local machine
                    // record is the only Policies\Explorer record in either catalogue that sets
                    // ScanIn64View.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.File_Extensions_Check, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoFileMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // In this catalogue the current user Shut_Down_Command record reads
                    // Start_ShowShutDown under Explorer\Advanced. The second catalogue reads
                    // NoClose for both hives.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Shut_Down_Command, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Start_ShowShutDown", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // The local machine record reads NoClose, the value the second catalogue uses
                    // for both hives.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Shut_Down_Command, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoClose", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // Settings_Folder appears only in this catalogue and reads NoSetFolders with
                    // LogOff in both hives.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Settings_Folder, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoSetFolders", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Settings_Folder, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoSetFolders", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Task_Bar_Contex_Menu, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoTrayContextMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Task_Bar_Contex_Menu, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoTrayContextMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // Loggoff_Command records use restart type None, while the nearby
                    // Start_Menu_Loggof records use LogOff, although both read Explorer policy
                    // values.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Loggoff_Command, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "StartMenuLogOff", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Loggoff_Command, Registry.LocalMachine.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "StartMenuLogOff", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Start_Menu_Loggof, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoLogOff", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Start_Menu_Loggof, Registry.LocalMachine.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoLogOff", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Add_Remove_Program, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoAddRemovePrograms", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Add_Remove_Program, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoAddRemovePrograms", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // No_Windows_Update reads the same NoWindowsUpdate values as Window_Update but
                    // sets no ServiceName and uses restart type None. The same value can therefore
                    // be reported under two sections with different follow-up data.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Windows_Update, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoWindowsUpdate", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Windows_Update, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoWindowsUpdate", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    // Hidden_Drives and Restricted_Drives read NoDrives and NoViewOnDrive from the
                    // same Explorer policy key in both hives, all with LogOff.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_Drives, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDrives", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_Drives, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDrives", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Restricted_Drives, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoViewOnDrive", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Restricted_Drives, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoViewOnDrive", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // Internet_Connection_Sharing is the only section whose local machine record
                    // sits under SYSTEM\CurrentControlSet rather than a software key. Both of its
                    // records carry the same ServiceName and the Restart type, and the section
                    // appears only in this catalogue.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Internet_Connection_Sharing, Registry.LocalMachine.ToString(), @"SYSTEM\CurrentControlSet\Control\Network\SharedAccessConnection", "EnableControl", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "SharedAccess";
                    lstRegDetails.Add(oRegDetails);

                    // This current user record sits under a Network\Sharing policy key. It uses
                    // the value name HidePrivacySettings, as the current user
                    // Window_Security_Center record does, but the keys differ.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Internet_Connection_Sharing, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Network\Sharing", "HidePrivacySettings", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "SharedAccess";
                    lstRegDetails.Add(oRegDetails);

                    // Window_Security_Center is the last section here with a ServiceName. Its
                    // current user partner reads a Policies key one level above the Explorer and
                    // System subkeys used elsewhere, and its lower-case windows segment still
                    // matches because key names ignore case.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Window_Security_Center, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "TurnOffSecurityCenter", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "wscsvc";
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Window_Security_Center, Registry.CurrentUser.ToString(), @"Software\Microsoft\windows\CurrentVersion\Policies", "HidePrivacySettings", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "child";
                    lstRegDetails.Add(oRegDetails);

                    // Hidden_File_Folder_Missing reuses the Hidden value and the SHOWALL
                    // CheckedValue value. Its local machine record is the only one in this
                    // catalogue built with AddValue, and the HKEY_USERS copy replaces that with
                    // ChangeValue.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_File_Folder_Missing, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Hidden", "SHOWALL", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // RebootType is copied to the HKEY_USERS version of this record, so the copy
                    // also carries Restart.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_File_Folder_Missing, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\SHOWALL", "CheckedValue", "1", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.AddValue, cEnums.eRestartType.Restart);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // Starts empty and is always replaced by one of the two branches below,
                    // because GetPlatform's result either equals X64 or does not.
                    string strIExplorepath = string.Empty;
                    // On an X64 platform the 32-bit Program Files folder is used; otherwise the
                    // native Program Files folder is used. ToLower then lower-cases the whole
                    // path. For example, if the folder lookup returned C:\Program Files (x86), the
                    // data string becomes c:\program files (x86)\internet explorer\iexplore.exe.
                    if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                    {
                        strIExplorepath = System.IO.Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILESX86), @"Internet Explorer\iexplore.exe").ToLower();
                    }
                    else
                    {
                        strIExplorepath = System.IO.Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), @"Internet Explorer\iexplore.exe").ToLower();
                    }

                    // The subkey ends in a backslash and the value name is empty, so the
                    // lowercased executable path is passed as the data string.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Internet_Explorer, Registry.LocalMachine.ToString(), @"Software\Microsoft\Windows NT\CurrentVersion\Image File Execution Options\", string.Empty, strIExplorepath, cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    // This record has the local machine root, so it is copied like the others,
                    // with its empty value name and path data unchanged.
                    lstRegDetails.Add(oRegDetails);
                    #endregion
                }
                else
                {
                    #region

                    // Second catalogue, used when the major version is 6 or higher. It repeats
                    // most sections of the first but leaves out Show_Desktop_Icon, Settings_Folder
                    // and Internet_Connection_Sharing. Several pairs differ in restart type, key
                    // or value name, so an edit to one branch usually has to be made in the other
                    // as well.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Folder_Option, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Hidden", "Value", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Folder_Option, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\SHOWALL", "CheckedValue", "Value", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Registry_Tools, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "DisableRegistryTools", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Registry_Tools, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "DisableRegistryTools", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Task_Manager, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "DisableTaskMgr", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Task_Manager, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "DisableTaskMgr", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Run_Command, Registry.CurrentUser.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoRun", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Run_Command, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoRun", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Search, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoFind", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Search, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoFind", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // No_Display uses LogOff here, where the first catalogue uses None for the
                    // same two values.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Display, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\System", "NoControlPanel", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Display, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "NoControlPanel", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Window_Update, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoWindowsUpdate", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "wuauserv";
                    lstRegDetails.Add(oRegDetails);

                    // As in the first catalogue, the current user record names BITS and the local
                    // machine record names wuauserv.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Window_Update, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoWindowsUpdate", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "BITS";
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Closing, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoTrayContextMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Closing, Registry.LocalMachine.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoTrayContextMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Internet_Option, Registry.CurrentUser.ToString(), @"Software\Policies\Microsoft\Internet Explorer\Control Panel", "Settings", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Internet_Option, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoSetActiveDesktop", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // Both IE_Address_Bar records here read the Restrictions subkey and use
                    // LogOff. In the first catalogue they use None, and the local machine record
                    // reads the parent key.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Address_Bar, Registry.CurrentUser.ToString(), @"Software\Policies\Microsoft\Internet Explorer\Restrictions", "NoHelpMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.IE_Address_Bar, Registry.LocalMachine.ToString(), @"Software\Policies\Microsoft\Internet Explorer\Restrictions", "NoHelpMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.CMD_Prompt, Registry.CurrentUser.ToString(), @"Software\Policies\Microsoft\Windows\System", "DisableCMD", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.CMD_Prompt, Registry.LocalMachine.ToString(), @"SOFTWARE\Policies\Microsoft\Windows\System", "DisableCMD", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Control_Pannel, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer\DisallowCpl\1", "Control+Panel", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Control_Pannel, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer\DisallowCpl\1", "Control+Panel", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // The display-option records that follow, through File_Extensions_Check, match
                    // the first catalogue in keys, values, data, ScanIn64View and restart type.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_File_Check, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Hidden", "2", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_File_Check, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\SHOWALL", "CheckedValue", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.System_Files_Check, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "ShowSuperHidden", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.System_Files_Check, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\SuperHidden", "ShowAll", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Show_All_Files_Check, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\NOHIDDEN", "CheckedValue", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Show_All_Files_Check, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\SHOWALL", "CheckedValue", "1", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.File_Extensions_Check, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "HideFileExt", "1", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.File_Extensions_Check, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoFileMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // Here both Shut_Down_Command records read NoClose from the Explorer policy
                    // key.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Shut_Down_Command, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoClose", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Shut_Down_Command, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoClose", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Task_Bar_Contex_Menu, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoTrayContextMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Task_Bar_Contex_Menu, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoTrayContextMenu", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Loggoff_Command, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "StartMenuLogOff", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Loggoff_Command, Registry.LocalMachine.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "StartMenuLogOff", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Start_Menu_Loggof, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoLogOff", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Start_Menu_Loggof, Registry.LocalMachine.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoLogOff", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // Add_Remove_Program uses LogOff in this catalogue and None in the first.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Add_Remove_Program, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoAddRemovePrograms", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Add_Remove_Program, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoAddRemovePrograms", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Windows_Update, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoWindowsUpdate", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Windows_Update, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoWindowsUpdate", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_Drives, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDrives", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_Drives, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoDrives", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Restricted_Drives, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoViewOnDrive", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Restricted_Drives, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer", "NoViewOnDrive", "", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.LogOff);
                    lstRegDetails.Add(oRegDetails);

                    // In this catalogue only the Window_Update and Window_Security_Center records
                    // set ServiceName.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Window_Security_Center, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "TurnOffSecurityCenter", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.Restart);
                    oRegDetails.ServiceName = "wscsvc";
                    lstRegDetails.Add(oRegDetails);

                    // This current user record keeps its ServiceName but uses restart type None,
                    // where the first catalogue uses Restart for the same record.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Window_Security_Center, Registry.CurrentUser.ToString(), @"Software\Microsoft\windows\CurrentVersion\Policies", "HidePrivacySettings", "0", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ServiceName = "child";
                    lstRegDetails.Add(oRegDetails);

                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_File_Folder_Missing, Registry.CurrentUser.ToString(), @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced", "Hidden", "SHOWALL", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // Still the only AddValue record in its catalogue, but with restart type None
                    // instead of the first catalogue's Restart.
                    oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.Hidden_File_Folder_Missing, Registry.LocalMachine.ToString(), @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Advanced\Folder\Hidden\SHOWALL", "CheckedValue", "1", cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.AddValue, cEnums.eRestartType.None);
                    oRegDetails.ScanIn64View = true;
                    lstRegDetails.Add(oRegDetails);

                    // Inside this branch Major is already at least 6, so only the minor number
                    // decides. For example, 6.0 and 6.1 have Minor 0 and 1, both below 2, so the
                    // record is added; 6.2 and 6.3 are skipped; a reported 10.0 has Minor 0, so it
                    // is added.
                    if (Environment.OSVersion.Version.Major > 5 && Environment.OSVersion.Version.Minor < 2)
                    {
                        // Built the same way as the path in the first catalogue. The variable is
                        // declared again here because each declaration is scoped to its own block.
                        string strIExplorepath = string.Empty;
                        if (cWin32APIs.GetPlatform() == cEnums.Platform.X64)
                        {
                            strIExplorepath = System.IO.Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILESX86), @"Internet Explorer\iexplore.exe").ToLower();
                        }
                        else
                        {
                            strIExplorepath = System.IO.Path.Combine(cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_PROGRAM_FILES), @"Internet Explorer\iexplore.exe").ToLower();
                        }

                        // When this record is added it is the last catalogue entry, so oRegDetails
                        // still refers to it after the method returns. When the condition is
                        // false, the Hidden_File_Folder_Missing local machine record is the last
                        // one instead.
                        oRegDetails = new cRegistryDetails(cEnums.eWindowsSettingSection.No_Internet_Explorer, Registry.LocalMachine.ToString(), @"Software\Microsoft\Windows NT\CurrentVersion\Image File Execution Options\", string.Empty, strIExplorepath, cEnums.eActionType.NoActionTaken, cEnums.eActionToPerform.ChangeValue, cEnums.eRestartType.None);
                        oRegDetails.ScanIn64View = true;
                        lstRegDetails.Add(oRegDetails);
                    }
                    #endregion
                }

                // Copies are collected here and appended after the loop, because adding to
                // lstRegDetails while foreach enumerates it would make the enumerator throw
                // InvalidOperationException.
                List<cRegistryDetails> lstTempRegDetails = new List<cRegistryDetails>();
                // The loop walks the whole list, not just the entries added in this call, so local
                // machine entries from an earlier call are copied again. For example, with N
                // catalogue records of which L are local machine, one call leaves N + L entries
                // and a second call leaves 2N + 3L.
                foreach (cRegistryDetails _regDetails in lstRegDetails)
                {
                    // Only entries whose RootKey text matches the local machine root name,
                    // ignoring case, are mirrored.
                    // Any other spelling of the root name does not match this comparison.
                    if (_regDetails.RootKey.ToLower() == Registry.LocalMachine.ToString().ToLower())
                    {
                        // Built with the parameterless constructor and then filled field by field.
                        // ScanIn64View and ServiceName are not copied, so the copy keeps whatever
                        // that constructor sets, even when the source record set them.
                        cRegistryDetails oTempRegDetails = new cRegistryDetails();
                        // The HKEY_USERS root name does not match the local machine text, so
                        // neither a later call nor this loop treats a copy as something to copy
                        // again.
                        oTempRegDetails.RootKey = Registry.Users.ToString();
                        // The mirrored key is the text "S-1-5-18" followed by a backslash and
                        // the original subkey.
                        oTempRegDetails.RegKey = @"S-1-5-18\" + _regDetails.RegKey;
                        // The value name and data string are copied as they are, including the
                        // empty value name and lowercased path of the No_Internet_Explorer record.
                        oTempRegDetails.RegValueName = _regDetails.RegValueName;
                        oTempRegDetails.RegDefaultValueData = _regDetails.RegDefaultValueData;
                        // Set to ChangeValue rather than copied, so the AddValue of the
                        // Hidden_File_Folder_Missing local machine record does not carry over to
                        // its copy.
                        oTempRegDetails.ActionToPerform = cEnums.eActionToPerform.ChangeValue;
                        // Restart type, section and action come from the source, so a copy reports
                        // the same section and restart type as its source. The Window_Update local
                        // machine copy, for example, keeps Restart but not its ServiceName.
                        oTempRegDetails.RebootType = _regDetails.RebootType;
                        oTempRegDetails.Section = _regDetails.Section;
                        oTempRegDetails.Action = _regDetails.Action;
                        lstTempRegDetails.Add(oTempRegDetails);
                    }
                }
                // Copies land after every catalogue entry, in the same relative order as their
                // sources, so the catalogue entries keep their index positions.
                lstRegDetails.AddRange(lstTempRegDetails);
            }
        }
    }
}
