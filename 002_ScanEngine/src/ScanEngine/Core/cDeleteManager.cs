using System.Collections.Generic;

namespace ScanEngine.Core
{
    /// <summary>
    /// Deletes found items for the command-line actions, reporting its progress and asking its
    /// listener before it goes on; the deleting itself is cDeleteSpyware's.
    /// </summary>
    internal class cDeleteManager : cDeleteSpyware
    {
        public delegate bool GetUserInput(string sMessage);
        public delegate void InProgress(bool bInProgress);
        public delegate void ReportSetupProgress(cProgressArgs oProgressArgs);

        public event ReportSetupProgress ReportSetupProgressEvent;
        public event GetUserInput GetUserInputEvent;
        public event InProgress InProgressEvent;

        /// <summary>
        /// Where items are backed up, restored from and deleted to.
        /// </summary>
        public cGlobal.DBackupLocation BackupLocation { get; set; }
        public cGlobal.DRestoreLocation RestoreLocation { get; set; }
        public cGlobal.DDeleteLocation DeleteLocation { get; set; }

        /// <summary>
        /// The same stop request as AbortDelete.
        /// </summary>
        public bool AbortQuarantine
        {
            get { return AbortDelete; }
            set { AbortDelete = value; }
        }

        public cDeleteManager()
        {
            oShowDeleteProgressEvent += oProgressArgs =>
            {
                if (ReportSetupProgressEvent != null)
                    ReportSetupProgressEvent(oProgressArgs);
            };
        }

        /// <summary>
        /// Deletes the items once the listener agrees, telling it when the work starts and ends.
        /// </summary>
        public void DeleteFiles<T>(ref Dictionary<T, List<cFoundItems>> oDictInfectedItems, int nTotalInfectionsFound)
        {
            if (GetUserInputEvent != null && !GetUserInputEvent(cResourceManager.LoadString("idsContinueRemovalProcess")))
                return;
            if (InProgressEvent != null)
                InProgressEvent(true);
            DeleteItem<T>(ref oDictInfectedItems, nTotalInfectionsFound);
            if (InProgressEvent != null)
                InProgressEvent(false);
        }
    }
}
