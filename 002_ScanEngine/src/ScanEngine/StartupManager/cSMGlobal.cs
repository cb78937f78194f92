#pragma warning disable CS0108, CS0114, CS1587, CS1591, CS1592
using System;
using System.ComponentModel;
using System.Reflection;
using cLogger = BrowserCleaner.cLogger;

namespace ScanEngine.StartupManager
{
    public static class cSMGlobal
    {
        public enum ePlatform
        {
            X86,
            X64,
            Unknown
        }

        public enum eUserType
        {
            CurrentUser,    //Current logged in user
            AllUsers        //All users
        }

        public enum eCurrentStatus
        {
            Disabled,       //Disabled status
            Enabled         //Enabled status
        }

        public enum eStartType
        {
            Run,            //Program will autostart on each system boot
            RunOnce         //Program will autostart only once
        }

        public class STARTUP_PROGRAM
        {
            //Stores Status Enable, Disable
            private cSMGlobal.eCurrentStatus _status;

            //Stores Item (Deletion, Backup and Restoration)
            private string _item;

            //Stores File-Path {Command (Without Arguments)}
            private string _filepath;

            //FileInfection Boolean
            private cSMGlobal.eScanStatus _isinfected;

            //Stores FIleInfection name
            private string _infectionname;

            //Stores File Platform Target
            private cSMGlobal.eFilePlateform _fileplatformtarget;

            //Stores Publisher
            private string _publisher;

            //Stores Command
            private string _command;

            //Stores Location
            private cSMGlobal.eScheduleLocation _eLocation;

            //Stores Schedule Path
            private string _path;

            //Stores Wow6432Node value
            private bool _wow;

            //Stores Restore Path
            private string _restoredPath;

            //Stores RegistryHive
            private int _registryhive;

            //Stores path valid or invalid
            private bool _invalidpath;

            //Program icon
            private System.Drawing.Icon _icon;

            /// <summary>
            /// Returns status of the program / service with enable or disable
            /// </summary>
            /// <returns>Status Enable or Disable</returns>
            public cSMGlobal.eCurrentStatus Status
            {
                get { return _status; }
                set { _status = value; }
            }

            /// <summary>
            /// Returns the item name of the program / service with item name
            /// </summary>
            /// <returns>Pure Item name eg: Program Updation</returns>
            public string Item
            {
                get { return _item; }
                set { _item = value; }
            }

            /// <summary>
            /// Returns file path of the program / service with file path
            /// </summary>
            /// <returns>Path without arguments eg: C://program files//Programs//ProgramUpdation.exe</returns>
            public string FilePath
            {
                get { return _filepath; }
                set { _filepath = value; }
            }

            /// <summary>
            /// Returns Fileinfection status
            /// </summary>
            /// <returns>Status of infection eg:Infected, Not Scanned, Clean</returns>
            public cSMGlobal.eScanStatus IsInfected
            {
                get { return _isinfected; }
                set { _isinfected = value; }
            }

            /// <summary>
            /// Returns FileInfection Name
            /// </summary>
            /// <returns>Infection name eg: Virus, Malware, Trojan and etc</returns>
            public string InfectionName
            {
                get { return _infectionname; }
                set { _infectionname = value; }
            }

            /// <summary>
            /// Returns File Platform Target
            /// </summary>
            /// <returns>x86 or x64</returns>
            public cSMGlobal.eFilePlateform FilePlateformTarget
            {
                get { return _fileplatformtarget; }
                set { _fileplatformtarget = value; }
            }

            /// <summary>
            /// Returns Publisher
            /// </summary>
            /// <returns>Publisher name</returns>
            public string Publisher
            {
                get { return _publisher; }
                set { _publisher = value; }
            }

            /// <summary>
            /// Returns Command Argument
            /// </summary>
            /// <returns>Argument details</returns>
            public string Command
            {
                get { return _command; }
                set { _command = value; }
            }

            /// <summary>
            /// Returns the Location where Schedule is located
            /// </summary>
            /// <returns>Unknown, TaskScheduler, Registry, Path</returns>
            public cSMGlobal.eScheduleLocation ScheduleLocation
            {
                get { return _eLocation; }
                set { _eLocation = value; }
            }

            public string SchedulePath
            {
                get { return _path; }
                set { _path = value; }
            }

            public bool Wow6432Node
            {
                get { return _wow; }
                set { _wow = value; }
            }

            public string RestoredPath
            {
                get { return _restoredPath; }
                set { _restoredPath = value; }
            }

            public int RegistryHive
            {
                get { return _registryhive; }
                set { _registryhive = value; }
            }

            public bool InvalidPath
            {
                get { return _invalidpath; }
                set { _invalidpath = value; }
            }

            public System.Drawing.Icon Icon
            {
                get { return _icon; }
                set { _icon = value; }
            }

            /// <summary>
            /// Starts every entry as NotScanned so the infection column reads "Not Scanned" until a
            /// scan sets it. NotScanned is also member 0, so an entry built another way gets the
            /// same value.
            /// </summary>
            public STARTUP_PROGRAM()
            {
                IsInfected = cSMGlobal.eScanStatus.NotScanned;
            }

            /// <summary>
            /// Two entries are equal when Item and Command match exactly (case-sensitive) and their
            /// SchedulePaths match, ignoring case. Item and Command must be non-null, or a
            /// NullReferenceException is thrown; any
            /// object that is not a STARTUP_PROGRAM, including null, returns false.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is STARTUP_PROGRAM))
                    return false;

                return (((STARTUP_PROGRAM)obj).Item.Equals(this.Item) && ((STARTUP_PROGRAM)obj).Command.Equals(this.Command) && string.Equals(((STARTUP_PROGRAM)obj).SchedulePath, this.SchedulePath, StringComparison.OrdinalIgnoreCase));
            }

            /// <summary>
            /// Hashes only Item and Command, which Equals also requires to match, so equal entries
            /// always hash alike. Paths are left out because Equals compares them ignoring case.
            /// </summary>
            public override int GetHashCode()
            {
                return (this.Item.GetHashCode() ^ this.Command.GetHashCode());
            }
        }

        public enum eScheduleLocation
        {
            Unknown,
            Registry,
            TaskScheduler,
            Path
        }

        public enum eScanStatus
        {
            /// <summary>
            /// File has not been scanned yet
            /// </summary>
            [Description("Not Scanned")]
            NotScanned,
            /// <summary>
            /// File has infection
            /// </summary>
            [Description("Infected")]
            Infected,
            /// <summary>
            /// File doesn't have any infection
            /// </summary>
            [Description("Good")]
            Clean
        }

        public enum eFilePlateform
        {
            /// <summary>
            /// If file is not an executable then it's an Unkown
            /// </summary>
            [Description("")]
            Unknown,
            /// <summary>
            /// File is of x86 plateform
            /// </summary>
            [Description("32 bit")]
            X86,
            /// <summary>
            /// File is of x64 plateform
            /// </summary>
            [Description("64 bit")]
            X64
        }

        public enum eResult
        {
            FAIL,
            SUCCESS,
            ITEMEXISTS,
            /// <summary>
            /// Has its own value, distinct from ITEMEXISTS.
            /// </summary>
            ITEMNOTEXISTS
        }

        /// <summary>
        /// Per-user folder under ApplicationData, built as
        /// ApplicationData\&lt;company&gt;\&lt;product&gt;. It is computed once when the class is
        /// first used, so a missing AssemblyProduct attribute fails type initialisation.
        /// </summary>
        public static string LogPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), System.IO.Path.Combine(GetCompanyName(), GetProductNameFromDesc()));
        public static string LogFileName = "SMUpdateLog";
        public static cLogger oLogger = new cLogger();
        public static string XMLLogFileName = "SampleStartupManagerLog";
        /// <summary>
        /// Set once when the class is first used and never refreshed afterwards.
        /// </summary>
        public static cSMGlobal.ePlatform Plateform = cSMUtils.GetPlatform();
        /// <summary>
        /// Hive codes stored in STARTUP_PROGRAM.RegistryHive and returned by GetRegistryHive.
        /// DEFAULT (0) stands for any hive that is not recognised.
        /// </summary>
        public static int DEFAULT = 0; //Default
        public static int HKEY_LOCAL_MACHINE = 1; //01
        public static int HKEY_CURRENT_USER = 2;  //10
        public static int HKEY_USERS = 3; //03
        /// <summary>
        /// Run-key subkeys read under HKEY_LOCAL_MACHINE. The list order is the order in which
        /// callers walk the keys.
        /// </summary>
        public static string[] strHKLM = new String[] { @"SYSTEM\CurrentControlSet\Control\Session Manager\Run", @"SYSTEM\CurrentControlSet\Control\Session Manager\RunOnce", @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce", @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunServices", @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunServicesOnce" };
        /// <summary>
        /// Subkeys under the 32-bit view of HKEY_LOCAL_MACHINE, used for entries marked
        /// Wow6432Node.
        /// </summary>
        public static string[] strHKLMWOW = new String[] { @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run", @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\RunOnce", @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunServicesOnce" };
        /// <summary>
        /// Subkeys read under HKEY_CURRENT_USER. They include the policy Run key, User Shell
        /// Folders and the Windows NT "Windows" key as well as the Run keys.
        /// </summary>
        public static string[] strHKCU = new String[] { @"SYSTEM\CurrentControlSet\Control\Session Manager\Run", @"SYSTEM\CurrentControlSet\Control\Session Manager\RunOnce", @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\Explorer\Run", @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders", @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce", @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunServices", @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunServicesOnce", @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Windows" };
        /// <summary>
        /// Relative key path built as Software\&lt;company&gt;\&lt;product&gt;\SMVCheck. No hive is
        /// included, so callers choose the root.
        /// </summary>
        public static string sRegistryPath = System.IO.Path.Combine(System.IO.Path.Combine("Software", System.IO.Path.Combine(GetCompanyName(), GetProductNameFromDesc())), "SMVCheck");
        /// <summary>
        /// Relative path, &lt;company&gt;\&lt;product&gt;\Backup. Callers supply the base folder.
        /// </summary>
        public static string sBackupsStartupFilesPath = System.IO.Path.Combine(System.IO.Path.Combine(GetCompanyName(), GetProductNameFromDesc()), "Backup");

        /// <summary>
        /// Retrieves text set in the description attribute of enum type
        /// </summary>
        /// <param name="eValue">enum value</param>
        /// <returns>Description text</returns>
        public static string GetEnumDescription(System.Enum eValue)
        {
            // eValue must be a named member. A value with no field of that name, such as a
            // combined or undefined value, gives GetField null and throws. A member without a
            // Description attribute falls back to its name.
            System.ComponentModel.DescriptionAttribute[] nAttributes = (System.ComponentModel.DescriptionAttribute[])eValue.GetType().GetField(eValue.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (nAttributes != null && nAttributes.Length > 0)
                return nAttributes[0].Description;
            return eValue.ToString();
        }

        /// <summary>
        /// Returns enum value from description
        /// </summary>
        /// <typeparam name="T">Enum name</typeparam>
        /// <param name="sDescription">Enum Description</param>
        /// <returns>Enum Value</returns>
        public static T GetEnumValueFromDescription<T>(string sDescription)
        {
            // Matches fields with a Description attribute by that text only, and fields without
            // one by name only. Both comparisons are exact and case-sensitive.
            System.Type sType = typeof(T);

            System.Reflection.FieldInfo[] nFields = sType.GetFields();

            foreach (System.Reflection.FieldInfo nField in nFields)
            {
                System.ComponentModel.DescriptionAttribute nDescriptionAttribute = System.Attribute.GetCustomAttribute(nField, typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;

                if (nDescriptionAttribute != null)
                {
                    // Logic to check whether description matches; if it does,
                    // we return nField.GetValue(null).
                    if (nDescriptionAttribute.Description == sDescription)
                        return (T)nField.GetValue(null);
                }
                else
                {
                    // Logic to check whether Enum Name matches; if it does,
                    // we return nField.GetValue(null).
                    if (nField.Name == sDescription)
                        return (T)nField.GetValue(null);
                }
            }

            // No match returns default(T), which is member 0 for an enum (for example NotScanned
            // or Unknown), so a miss cannot be told apart from a real match on that member.
            return default(T);
        }

        /// <summary>
        /// Returns registry hive
        /// </summary>
        /// <param name="sRegistryHive"></param>
        /// <returns></returns>
        public static int GetRegistryHive(string sRegistryHive)
        {
            int nRegistryHive;

            // Only the exact, upper-case strings "HKLM" and "HKCU" are recognised. Anything else,
            // including "HKU" and null, gives DEFAULT (0) and never HKEY_USERS.
            if (sRegistryHive == "HKLM")
                nRegistryHive = HKEY_LOCAL_MACHINE;
            else if (sRegistryHive == "HKCU")
                nRegistryHive = HKEY_CURRENT_USER;
            else
                nRegistryHive = DEFAULT;
            return nRegistryHive;
        }

        /// <summary>
        /// Returns Company Name
        /// </summary>
        /// <returns>Company Name</returns>
        public static string GetCompanyName()
        {
            return "Example Labs";
        }

        /// <summary>
        /// Returns System Company Name
        /// </summary>
        /// <returns>Company Name</returns>
        public static string GetSysCompanyName()
        {
            return "Microsoft Corporation";
        }

        /// <summary>
        /// Returns product name with version
        /// </summary>
        /// <returns>Startup Manager v2.1.1071</returns>
        public static string GetProductName()
        {
            // Reads AssemblyDescription, which here carries the name plus the version. Indexing
            // [0] throws if the attribute is absent, and the same holds for the other assembly
            // readers below.
            System.Reflection.AssemblyDescriptionAttribute nAssemblyDescriptionAttribute = (AssemblyDescriptionAttribute)(System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), true)[0]);
            return nAssemblyDescriptionAttribute.Description;
        }

        public static string GetApplicationVersion()
        {
            // Returns the file version string, not the assembly version.
            System.Reflection.AssemblyFileVersionAttribute nApplicationVersion = (AssemblyFileVersionAttribute)(System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), true)[0]);
            return nApplicationVersion.Version;
        }

        /// <summary>
        /// Returns product name only
        /// </summary>
        /// <returns>Startup Manager</returns>
        public static string GetProductNameFromDesc()
        {
            // Reads AssemblyProduct, the bare name used in the log, registry and backup paths.
            // Changing it moves all three locations.
            System.Reflection.AssemblyProductAttribute nAssemblyProductAttribute = (AssemblyProductAttribute)(System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), true)[0]);
            return nAssemblyProductAttribute.Product;
        }

        /// <summary>
        /// Returns copyright details
        /// </summary>
        /// <returns>Copyright Details</returns>
        public static string GetCopyrightDetails()
        {
            System.Reflection.AssemblyCopyrightAttribute nAssemblyCopyrightAttribute = (AssemblyCopyrightAttribute)(System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), true)[0]);
            return nAssemblyCopyrightAttribute.Copyright;
        }

        /// <summary>
        /// Returns copyright details
        /// </summary>
        /// <returns>Copyright Details</returns>
        public static string GetSysCopyrightDetails()
        {
            System.Reflection.AssemblyCopyrightAttribute nAssemblyCopyrightAttribute = (AssemblyCopyrightAttribute)(System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), true)[0]);
            return nAssemblyCopyrightAttribute.Copyright.Replace(GetCompanyName(), "Microsoft");
        }
    }
}
