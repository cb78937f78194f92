/*
 * Removes scan findings held in a dictionary of found items grouped under keys, handling each item
 * by the scan area it came from. File-system and cookie paths go to DeleteInfection, and so do
 * memory paths once their process is killed; DeleteInfection passes each distinct path once to the
 * utilities' reboot registration. Registry findings are removed at once by DeleteRegistryItem.
 * Progress goes out through one reused cProgressArgs object, and callers can pause or abort
 * between dictionary entries. The attribute classes each just hold one string.
 */
using Microsoft.Win32;
using ScanEngine.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace ScanEngine.Core
{
    /// <summary>
    /// Each of these attribute classes only stores the string given to its constructor and returns
    /// it through Value.
    /// </summary>
    class DBTypeDisplayAttribute : System.Attribute
    {
        private string _value;

        public DBTypeDisplayAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    class DBFileNameAttribute : System.Attribute
    {
        private string _value;

        public DBFileNameAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    class DBTypeDataTypeAttribute : System.Attribute
    {
        private string _value;

        public DBTypeDataTypeAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    class GeneralValueAttribute : System.Attribute
    {
        private string _value;

        public GeneralValueAttribute(string value)
        {
            _value = value;
        }
        public string Value
        {
            get { return _value; }
        }
    }

    class DescriptionAttribute : System.Attribute
    {
        private string _value;

        public DescriptionAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    class URLAttribute : System.Attribute
    {
        private string _value;

        public URLAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    class cDeleteSpyware
    {
        public delegate void delShowDeleteProgress(cProgressArgs oProgressArgs);

        public delegate bool delDeleteAskForConfirmation(string sQuestion);

        public delegate void delShowDeleteProgressFinished(bool bFinished);

        private Utils.CUtils oUtils = new ScanEngine.Utils.CUtils();

        /// <summary>
        /// DeleteItem checks this before each dictionary entry; true ends the run at once, without
        /// raising the finished event.
        /// </summary>
        private bool m_AbortDelete = false;

        /// <summary>
        /// While true, DeleteItem sleeps in 200 ms steps before its next dictionary entry, so items
        /// of the entry in progress still finish.
        /// </summary>
        private bool m_PauseDelete = false;

        public cProgressArgs oProgressArgsClass;

        private cDbf oDbf = new cDbf();

        // Members
        List<String> lsDeleteFileList = new List<String>();

        public bool AbortDelete
        {
            set { m_AbortDelete = value; }
            get { return m_AbortDelete; }
        }

        public bool PauseDelete
        {
            set { m_PauseDelete = value; }
            get { return m_PauseDelete; }
        }

        public event delShowDeleteProgress oShowDeleteProgressEvent;//for deletion progress

        /// <summary>
        /// Fills oProgressArgsClass and raises the event only when a handler is attached; one
        /// instance is reused for every call, so a handler that keeps it sees later values
        /// overwrite it.
        /// </summary>
        public void ExposeDelegateProperties(String CustomMessage, bool PrintOnNewLine, String sFileName, int Progress, int MaxCount)
        {
            if (oProgressArgsClass == null)
                oProgressArgsClass = new cProgressArgs();

            if (oShowDeleteProgressEvent != null)
            {
                oProgressArgsClass.CustomMessage = CustomMessage;
                oProgressArgsClass.PrintOnNewLine = PrintOnNewLine;
                oProgressArgsClass.ScanItem = sFileName;
                oProgressArgsClass.MaxCount = MaxCount;
                oProgressArgsClass.Progress = Progress;
                oShowDeleteProgressEvent(oProgressArgsClass);
            }
        }

        public event delShowDeleteProgressFinished oShowDeleteProgressFinishedEvent;

        public event delDeleteAskForConfirmation oAskForConfirmationEvent;

        public void DeleteItem<T>(ref Dictionary<T, List<cFoundItems>> oDictInfectedItems, int nTotalInfectionsFound)
        {
            try
            {
                // The list is set to null at the end of every run, so it is created again here;
                // DeleteInfection needs it to be non-null.
                if (lsDeleteFileList == null)
                    lsDeleteFileList = new List<String>();

                // Counts across all entries, not per entry: with entries of 2 and 3 items,
                // progress runs 1 to 5 against nTotalInfectionsFound.
                int nItemsDeleted = 0;
                foreach (KeyValuePair<T, List<cFoundItems>> item in oDictInfectedItems)
                {
                    while (m_PauseDelete)
                        System.Threading.Thread.Sleep(200);

                    if (m_AbortDelete)
                        return;

                    foreach (cFoundItems fi in item.Value)
                    {
                        nItemsDeleted += 1;

                        // Items from areas other than the five tested here are counted but not
                        // acted on.
                        if (fi.FoundArea.Equals(cEnums.eScanArea.Cookies) || fi.FoundArea.Equals(cEnums.eScanArea.FileSystem))
                        {
                            ExposeDelegateProperties(String.Format("deleting {0} infections ({1}/{2})", fi.Value_1, nItemsDeleted, nTotalInfectionsFound), false, fi.Value_1, nItemsDeleted, nTotalInfectionsFound);
                            DeleteInfection(fi.Value_1);
                        }
                        else if (fi.FoundArea == cEnums.eScanArea.Memory)
                        {
                            ExposeDelegateProperties(String.Format(cResourceManager.LoadString("IDS_DELETE_PROGRESS"), fi.Value_1, nItemsDeleted, nTotalInfectionsFound), false, fi.Value_1, nItemsDeleted, nTotalInfectionsFound);
                            // For memory findings the process is killed first, then Value_1 is
                            // queued like a file path.
                            oUtils.KillProcess(fi);
                            DeleteInfection(fi.Value_1);
                        }
                        else if (fi.FoundArea.Equals(cEnums.eScanArea.Registry) || fi.FoundArea.Equals(cEnums.eScanArea.RegistryValueData))
                        {
                            // Registry findings report Value_2 as the scan item, while the message
                            // still shows Value_1.
                            ExposeDelegateProperties(String.Format(cResourceManager.LoadString("IDS_DELETE_PROGRESS"), fi.Value_1, nItemsDeleted, nTotalInfectionsFound), false, fi.Value_2, nItemsDeleted, nTotalInfectionsFound);
                            DeleteRegistryItem(fi);
                        }
                    }
                }

                // Reached only when the loop completes; an abort or an exception skips this event.
                if (oShowDeleteProgressFinishedEvent != null)
                    oShowDeleteProgressFinishedEvent(true);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the caller gets no signal beyond the
                // missing finished event.
                oUtils.LogDebugString("cDeleteSpyware|DeleteItem<T> exception :" + e);
            }
            finally
            {
                // Runs on completion, abort and exception alike, so each DeleteItem call starts
                // with an empty list of queued paths.
                if (lsDeleteFileList != null)
                {
                    lsDeleteFileList.Clear();
                    lsDeleteFileList = null;
                }
            }
        }

        internal void DeleteInfection(String sFilePath)
        {
            // A path seen twice in one run, for example in two entries, is registered only once.
            if (!lsDeleteFileList.Contains(sFilePath))
            {
                lsDeleteFileList.Add(sFilePath);
                oUtils.RegisterForReBoot(sFilePath);
            }
        }

        private void DeleteRegistryItem(cFoundItems oFoundItem)
        {
            try
            {
                RegistryKey oRootkey = null;

                // Only items with IsParentId set are handled; Value_1 names the root given to
                // GetRootRegValue and Value_2 the subkey below it.
                if (oFoundItem.IsParentId)
                {
                    string sSubKey = Path.Combine(oFoundItem.Value_1, oFoundItem.Value_2);//sub key
                    var sData = Convert.ToString(oFoundItem.Value_3);//value data
                    oRootkey = oUtils.GetRootRegValue(oFoundItem.Value_1);
                    // An empty Value_3 removes the whole subkey tree; otherwise Value_3 names a
                    // single value deleted from the subkey, opened writable for that.
                    if (string.IsNullOrEmpty(sData))
                    {
                        if (oRootkey != null && oRootkey.OpenSubKey(oFoundItem.Value_2) != null)
                        {
                            oRootkey.DeleteSubKeyTree(oFoundItem.Value_2);
                            oRootkey.Close();
                        }
                    }
                    else
                    {
                        RegistryKey oRootSubkey = oUtils.GetRootRegValue(oFoundItem.Value_1).OpenSubKey(oFoundItem.Value_2, true);
                        if (oRootSubkey != null && oRootSubkey.GetValue(sData) != null)
                        {
                            oRootSubkey.DeleteValue(sData);
                            oRootSubkey.Close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged with the subkey and not rethrown, so DeleteItem moves on to
                // the next item.
                oUtils.LogDebugString(string.Format("DeleteRegistryItem({0})|error: {1}", oFoundItem.Value_2, e.Message));
            }
        }
    }
}
