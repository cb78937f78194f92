using DuD9vN78xDoUTlkMQoy;
using LZ4cohVPsvVBQ64e1JV;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using ScanDll;
using ScanEngine.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Zip;
using libyaraNET;
using System.Management;
using System.Net.NetworkInformation;

namespace ScanEngine.Core
{
    public partial class cScanEngine
    {
        #region Delegates 
        #endregion

        #region Events

        public event delAskForCompressedDelConfirmation oAskForCompressedDelConfirmationEvent
        {
            add { m_delAskForCompressedDelConfirmation += value; }
            remove { m_delAskForCompressedDelConfirmation -= value; }
        }
        public event delCookieInfectionFound oCookieFoundEventArgs
        {
            add { m_delCookieInfectionFound += value; }
            remove { m_delCookieInfectionFound -= value; }
        }
        public event delFileInfectionFound oFileFoundEventArgs
        {
            add { m_delFileInfectionFound += value; }
            remove { m_delFileInfectionFound -= value; }
        }
        public event delRegistryInfectionFound oRegistryFoundEventArgs
        {
            add { m_delRegistryInfectionFound += value; }
            remove { m_delRegistryInfectionFound -= value; }
        }
        public event delMemoryInfectionFound oMemoryFoundEventArgs
        {
            add { m_delMemoryInfectionFound += value; }
            remove { m_delMemoryInfectionFound -= value; }
        }
        public event delWinSettingInfectionFound oWinSettingsFoundEventArgs
        {
            add { m_delWinSettingInfectionFound += value; }
            remove { m_delWinSettingInfectionFound -= value; }
        }
        #region Events 
        public event delAddtoIgnoreList_Updating oAddtoIgnoreList_UpdatingEvent
        {
            add { m_delAddtoIgnoreList_Updating += value; }
            remove { m_delAddtoIgnoreList_Updating -= value; }
        }
        public event delRemoveFromIgnoreList_Updating oRemoveFromIgnoreList_UpdatingEvent
        {
            add { m_delRemoveFromIgnoreList_Updating += value; }
            remove { m_delRemoveFromIgnoreList_Updating -= value; }
        }
        public event delFixFilePathInfectionFound oFixFilePathFoundEventArgs
        {
            add { m_delFixFilePath += value; }
            remove { m_delFixFilePath -= value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// The stored list reference is returned, not a copy, so changes a caller makes to it are
        /// seen by the engine. The setter accepts null without a check.
        /// </summary>
        public List<string> IgnoreFileListfromDB
        {
            get { return z0yryejLFc; }
            set { z0yryejLFc = value; }
        }
        public List<string> IgnoreDirectoryListfromDB
        {
            get { return s6droN3Ede; }
            set { s6droN3Ede = value; }
        }

        /// <summary>
        /// The setter stores the caller's list reference as it is, without copying or checking for
        /// null.
        /// </summary>
        public List<string> QuickScanDirectoryList
        {
            get { return bAYrx66K1h; }
            set { bAYrx66K1h = value; }
        }

        #region Variables

        /// <summary>
        /// The array is stored and returned by reference, so changing its elements later also
        /// changes what the engine sees.
        /// </summary>
        public string[] CustomFilePathList
        {
            get { return ListCustomDrives; }
            set { ListCustomDrives = value; }
        }

        public cEnums.eScanType ScanType
        {
            get { return m_ScanType; }
            set { m_ScanType = value; }
        }
        public bool AllowScanFileSystem
        {
            get { return eD6YZws8Ea; }
            set { eD6YZws8Ea = value; }
        }
        public bool AllowScanRegistry
        {
            get { return k6LY4JalPp; }
            set { k6LY4JalPp = value; }
        }
        public bool AllowScanMemory
        {
            get { return IH5YVii6C1; }
            set { IH5YVii6C1 = value; }
        }
        public bool AllowScanCookies
        {
            get { return CwPY78cSUI; }
            set { CwPY78cSUI = value; }
        }
        public bool AllowScanWindowsSettings
        {
            get { return jF5YgJj2HV; }
            set { jF5YgJj2HV = value; }
        }
        public bool AllowScanFileFix
        {
            get { return cM7YHQNG7i; }
            set { cM7YHQNG7i = value; }
        }
        public bool AllowQuarantine
        {
            get { return p5mYckfjaQ; }
            set { p5mYckfjaQ = value; }
        }
        public bool AllowDelete
        {
            get { return p4gY5SyuPS; }
            set { p4gY5SyuPS = value; }
        }
        public bool AllowStoreLogInFile
        {
            get { return fCdYEqG0tZ; }
            set { fCdYEqG0tZ = value; }
        }
        public bool AllowStoreLogInFileXML
        {
            get { return Di8Y95PUv7; }
            set { Di8Y95PUv7 = value; }
        }
        public bool AllowStoreALLInLogInFile
        {
            get { return AsUYPkicrD; }
            set { AsUYPkicrD = value; }
        }
        public bool AllowStoreLogInFileJSON
        {
            get { return RO7YQ8BiKL; }
            set { RO7YQ8BiKL = value; }
        }
        /// <summary>
        /// The same value goes first to objRegAutoRun and then, in one chained assignment, to the
        /// Abort flags of objXceedZip and objUnrarWrapper and to the backing field, so those components
        /// always agree after a set. The getter reads only the backing field, so an Abort changed
        /// directly on either component is not reported here.
        /// </summary>
        public bool AbortScan
        {
            get { return rPtYeGQnEX; }
            set
            {
                objRegAutoRun.Si8V16Yd1j(value);
                objXceedZip.Abort = objUnrarWrapper.Abort = rPtYeGQnEX = value;
            }
        }
        /// <summary>
        /// There is no backing field here. Reads and writes go straight to objSpywareQuarantine, so this
        /// reflects changes made there. Setting AbortScan does not change it.
        /// </summary>
        public bool AbortQuarantine
        {
            get { return objSpywareQuarantine.AbortQuarantine; }
            set { objSpywareQuarantine.AbortQuarantine = value; }
        }
        /// <summary>
        /// Kept in objSpywareUtilities rather than in this class, so the getter reports that object's
        /// current state. Setting AbortScan does not change it.
        /// </summary>
        public bool AbortDelete
        {
            get { return objSpywareUtilities.LVc70DqHAr(); }
            set { objSpywareUtilities.DGq7ZeOX3r(value); }
        }
        public bool DatabaseNew
        {
            get { return LP9YmJ9aC7; }
            set { LP9YmJ9aC7 = value; }
        }
        /// <summary>
        /// One set fans the flag out to objRegAutoRun, the backing field, objSpywareQuarantine.PauseQuarantine
        /// and objSpywareUtilities. The chained assignment yields the value itself, so objSpywareUtilities receives
        /// the same value. The getter reads only the backing field.
        /// </summary>
        public bool PauseScan
        {
            get { return H4DY3dGH2g; }
            set
            {
                objRegAutoRun.KoI7w4JGAW(value);
                objSpywareUtilities.Xj677WhQvy(objSpywareQuarantine.PauseQuarantine = H4DY3dGH2g = value);
            }
        }

        public bool AddIgnoreFileList
        {
            get { return nyoYfhJRso; }
            set { nyoYfhJRso = value; }
        }
        public bool AddIgnoreFolderList
        {
            get { return hE0YRpFhF2; }
            set { hE0YRpFhF2 = value; }
        }
        public bool ShowFileIgnoreList
        {
            get { return fHtYSBnxcY; }
            set { fHtYSBnxcY = value; }
        }
        public bool ShowDirectoryIgnoreList
        {
            get { return QlpYzhkIAQ; }
            set { QlpYzhkIAQ = value; }
        }

        /// <summary>
        /// Null or empty is replaced by cGlobal.DefaultQuarantineFolder on read and cached. Assigning null or ""
        /// therefore restores that default on the next read instead of yielding an empty name.
        /// </summary>
        public string QuarantineFolderName
        {
            get
            {
                if (string.IsNullOrEmpty(hlAYGJYeP9))
                {
                    hlAYGJYeP9 = cGlobal.DefaultQuarantineFolder;
                }
                return hlAYGJYeP9;
            }
            set { hlAYGJYeP9 = value; }
        }
        public string CustomLogFilePath
        {
            get { return I97rhsElu4; }
            set { I97rhsElu4 = value; }
        }

        public string CustomLogFilePathJSON
        {
            get { return abcrLZYnmU; }
            set { abcrLZYnmU = value; }
        }

        public string CustomLogFilePathXML
        {
            get { return Q3Ur6wneSe; }
            set { Q3Ur6wneSe = value; }
        }

        public string CustomScanFilePath
        {
            get { return LVQrTXABkk; }
            set { LVQrTXABkk = value; }
        }

        public bool QuarantineList
        {
            get { return zSHYtMZrSo; }
            set { zSHYtMZrSo = value; }
        }
        public bool QuarantineRestore
        {
            get { return rcDYYmJPQq; }
            set { rcDYYmJPQq = value; }
        }
        public string QuarantineRestoreItemName
        {
            get { return xFHYrqH3rN; }
            set { xFHYrqH3rN = value; }
        }
        public string ExtentionIncluded
        {
            get { return TxKrAVPbsG; }
            set { TxKrAVPbsG = value; }
        }
        public string ExtentionExcluded
        {
            get { return gSfruAXMlJ; }
            set { gSfruAXMlJ = value; }
        }
        public bool AllowScanCompressedFiles
        {
            get { return wATrdZPXUG; }
            set { wATrdZPXUG = value; }
        }
        public bool UpdateDefinitions
        {
            get { return O2Nrldwfji; }
            set { O2Nrldwfji = value; }
        }
        public bool QuarantineDelete
        {
            get { return PV2rFHQ5q6; }
            set { PV2rFHQ5q6 = value; }
        }
        public string QuarantineDeleteItemName
        {
            get { return hVxrDGMkRq; }
            set { hVxrDGMkRq = value; }
        }
        public cEnums.eCurrentAction CurrentAction
        {
            get { return eCurrentAction; }
            set { eCurrentAction = value; }
        }
        /// <summary>
        /// This is stored in static cGlobal, not in this instance, so every cScanEngine shares one
        /// value and setting it on one engine changes it for all of them.
        /// </summary>
        public cEnums.eLoadConfiguration LoadConfigurationType
        {
            get { return cGlobal.LoadConfiguration; }
            set { cGlobal.LoadConfiguration = value; }
        }
        public bool VerifyDigitalSignature
        {
            get { return b7ArjFDkmx; }
            set { b7ArjFDkmx = value; }
        }
        public bool ShowQuarantineOptions
        {
            get { return L28rUH0yt9; }
            set { L28rUH0yt9 = value; }
        }
        #endregion Variables
    }
}
