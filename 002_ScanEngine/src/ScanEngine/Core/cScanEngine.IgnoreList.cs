/*
 * Removes optional spyware, keeps the ignore list, looks up spyware details and relays manager
 * events to the engine's own subscribers. RemoveOptionalSpywares takes the found items that hold
 * an IsOptionalSpyware entry and, after approval, sends them to the quarantine manager for an
 * on-demand scan or to the delete manager for a scan on push. The ignore-list methods open the
 * SQLite ignore-list file in the application data path through the shared SQLiteDataManager before
 * each query, and they store and compare entries lowercased and passed through
 * objCoreUtils.EncryptString. The detail lookups fill a cFoundItems from the in-memory TDatabase
 * list by NId and mark it Skipped when its name is in _lstSkippedSpywareList. The private Receive
 * and Request methods forward callbacks to events only when a subscriber is attached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Xceed.FileSystem;
using Microsoft.Win32.TaskScheduler;
using static ScanEngine.Core.cScanEngine;
using static ScanEngine.Core.cScanEngine.cSkippedFilePath;
using System.Web.UI;
using Microsoft.Win32;
using System.Security.Cryptography;
using ScanDll;

namespace ScanEngine.Core
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
    [System.Security.Permissions.FileIOPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
    [System.Security.Permissions.RegistryPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
    public partial class cScanEngine
    {
        /// <summary>
        /// The on-demand branch is checked first, so when bScanOnDemand and bScanOnPush are both
        /// set, only quarantine runs. Any exception is logged to file and not rethrown, so callers
        /// get no failure signal.
        /// </summary>
        public void RemoveOptionalSpywares()
        {
            try
            {
                if (bScanOnDemand)
                {
                    if (ItemsFound.Count > 0)
                    {
                        bool bProceed = false;
                        // With no approval handler attached, quarantine goes ahead without asking.
                        // The push branch below asks on the console instead.
                        if (GetActionApproval != null)
                            bProceed = GetActionApproval(cResourceManager.LoadString("strQuarantingOptionalSpywares"));
                        else
                            bProceed = true;
                        if (bProceed)
                        {
                            // An AbortQuarantine flag left set by an earlier run is cleared before
                            // the new run starts.
                            if (quarantineMan.AbortQuarantine)
                                quarantineMan.AbortQuarantine = false;
                            string sDirPath = System.IO.Path.Combine(objCoreUtils.GetCompanyName(), objCoreUtils.GetProductName());
                            // The quarantine location is set again on every call, from the
                            // application data path and QuarantineFolderName.
                            quarantineMan.QuarantineLocation = Path.Combine(objCoreUtils.getAppDataApplicationPath(), QuarantineFolderName);
                            Dictionary<string, List<cFoundItems>> QDict;
                            // The copy of ItemsFound is filtered on the next line. A key is kept
                            // with its whole list, including items not flagged, when at least one
                            // of its items is optional. For example, if A holds [optional, not
                            // optional] and B holds [not optional], QDict keeps only A, with both
                            // of A's items.
                            QDict = ItemsFound.ToDictionary(x => (x.Key), x => x.Value);
                            QDict = QDict.Where(y => (y.Value.Find(i => i.IsOptionalSpyware == true) != null)).ToDictionary(x => (x.Key), x => x.Value);
                            currentAction = cEnums.eCurrentAction.Quarantine_In_Progress;
                            // QDict is passed by ref, so the manager works on the filtered copy
                            // and not on ItemsFound itself.
                            quarantineMan.QuarantineItem<string>(ref QDict, this.bCreateFreshBackup, false);
                        }
                        else
                            Console.WriteLine(cResourceManager.LoadString("strQuarantinedCanceledByUser"));
                    }
                    else
                        Console.WriteLine(cResourceManager.LoadString("strThereAreNoOptionalSpywareToQuarantineYet"));
                }
                else if (bScanOnPush)
                {
                    // This count covers all found items, not only the optional ones. When
                    // ItemsFound holds only non-optional items, the prompt still appears and the
                    // dictionary built below is empty.
                    if (ItemsFound.Count > 0)
                    {
                        bool bProceed = false;
                        if (GetActionApproval != null)
                            bProceed = GetActionApproval(cResourceManager.LoadString("strDeletingOptionalSpywares"));
                        else
                        {
                            Console.WriteLine(cResourceManager.LoadString("Are you sure you want to delete optional spywares detected during the Scan On Push?"));
                            // Only an answer of "y", in either case, goes ahead. "yes" or an empty
                            // line cancels the deletion.
                            bProceed = (Console.ReadLine().ToLower().Equals("y"));
                        }
                        if (bProceed)
                        {
                            if (deleteMan.AbortDelete)
                            {
                                deleteMan.AbortDelete = false;
                            }
                            string sDirPath = System.IO.Path.Combine(objCoreUtils.GetCompanyName(), objCoreUtils.GetProductName());
                            // The three handlers are added each time this branch runs. After two
                            // runs, each delete-manager event calls its handler twice.
                            deleteMan.ReportSetupProgressEvent += new cDeleteManager.ReportSetupProgress(ReceiveDeleteProgress);
                            deleteMan.GetUserInputEvent += new cDeleteManager.GetUserInput(GetUserInput);
                            deleteMan.InProgressEvent += new cDeleteManager.InProgress(DeleteManager_InProgress);
                            currentAction = cEnums.eCurrentAction.Delete_In_Progress;
                            // As in the quarantine branch, only the keys with an item flagged
                            // IsOptionalSpyware go to the delete manager, in a new dictionary.
                            Dictionary<string, List<cFoundItems>> DDict = ItemsFound.Where(y => (y.Value.Find(i => i.IsOptionalSpyware == true) != null)).ToDictionary(x => (x.Key), x => x.Value);
                            // DDict is built the same way as QDict and passed by ref, together
                            // with the engine's bCreateFreshBackup setting.
                            deleteMan.DeleteFiles<string>(ref DDict, this.bCreateFreshBackup);
                        }
                        else
                            Console.WriteLine(cResourceManager.LoadString("Optional Spyware deletion canceled by user!"));
                    }
                    else
                        Console.WriteLine(cResourceManager.LoadString("strThereAreNoOptionalSpywareToQuarantineYet"));
                }
            }
            catch (Exception ex)
            { objCoreUtils.WriteToFile(string.Format("Error occurred: {0}", ex.Message)); }
        }
        /// <summary>
        /// Splits m_IgnoreList on ';' and adds each part under one ignore-list type. With
        /// bValidatePath set, the first part that is not an existing file or folder ends the call
        /// with false, and parts already inserted stay in the table. SkippedAsDuplicate becomes
        /// true if any part already existed. The method still returns true when every part was a
        /// duplicate.
        /// </summary>
        public bool AddToIgnoreList(string m_IgnoreList, cEnums.eIgnoreListType oIgnoreListType, bool bValidatePath, out bool SkippedAsDuplicate)
        {
            SkippedAsDuplicate = false;
            try
            {
                this.SQLiteDataManager.CreateConnection(objCoreUtils.getAppDataApplicationPath(), cScanEngine.IgnoreListFileName, false, true);
                // This deleteData call runs once per call, before the loop and before any insert.
                this.SQLiteDataManager.deleteData(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-746832335 ^ -747977455));
                // Split keeps empty parts. "a;b;" gives three entries, the last one empty. An
                // empty entry fails the Files or Folder check when validation is on, and is
                // inserted otherwise.
                string[] IgnoreList = m_IgnoreList.Split(';');
                for (int i = 0; i <= IgnoreList.Length - 1; i++)
                {
                    string sNewDescr = string.Empty;
                    switch (oIgnoreListType)
                    {
                        case cEnums.eIgnoreListType.Files:
                            {
                                if (bValidatePath == true)
                                {
                                    // A validation failure returns at once. Entries after the
                                    // failing one are not processed, and the success message is
                                    // not raised.
                                    if (System.IO.File.Exists(IgnoreList[i]) == false)
                                    {
                                        if (StatusUpdate != null)
                                            StatusUpdate(string.Format(cResourceManager.LoadString("FAILED!\r\n\tThe item is not a valid file path.\r\n"), IgnoreList[i]));
                                        return false;
                                    }
                                }
                                break;
                            }
                        case cEnums.eIgnoreListType.Folder:
                            {
                                if (bValidatePath == true)
                                {
                                    if (System.IO.Directory.Exists(IgnoreList[i]) == false)
                                    {
                                        if (StatusUpdate != null)
                                            StatusUpdate(string.Format(cResourceManager.LoadString("FAILED!\r\n\tThe item is not a valid folder path.\r\n"), IgnoreList[i]));
                                        return false;
                                    }
                                }
                                break;
                            }
                        case cEnums.eIgnoreListType.Spyware:
                            {
                                // A spyware entry is split into a name and a description at the
                                // first " | " or, failing that, the first " - ". An entry with
                                // neither is stored whole with an empty description.
                                if (IgnoreList[i].Contains(" | "))
                                {
                                    // The description's start comes from the index of the string
                                    // built by that call. The name is always cut at " | ".
                                    sNewDescr = IgnoreList[i].Substring(IgnoreList[i].IndexOf(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-701963193)) ^ 700698801)) + 1);
                                    IgnoreList[i] = IgnoreList[i].Substring(0, IgnoreList[i].IndexOf(" | "));
                                }
                                else if (IgnoreList[i].Contains(" - "))
                                {
                                    // The description starts one character after the separator's
                                    // index, so it keeps the dash. "Adware.X - toolbar" has " - "
                                    // at index 8, which gives description "- toolbar" and name
                                    // "Adware.X".
                                    sNewDescr = IgnoreList[i].Substring(IgnoreList[i].IndexOf(" - ") + 1);
                                    IgnoreList[i] = IgnoreList[i].Substring(0, IgnoreList[i].IndexOf(" - "));
                                }
                                break;
                            }
                    }

                    // The duplicate test matches both the encrypted lowercase entry and the
                    // numeric type. The same text stored under another eIgnoreListType is not a
                    // duplicate.
                    DataSet ds = this.SQLiteDataManager.SelectData(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1881735812 ^ -1883242086), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-148784724 ^ -147372914), new string[] { cScanEngine.EntryIdentifier, "Item_Type" }, new byte[] { 1, 2 }, new string[] { objCoreUtils.EncryptString(IgnoreList[i].ToLower()), ((int)oIgnoreListType).ToString() });
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        // The description is stored as given, neither lowercased nor encrypted,
                        // unlike the identifier.
                        this.SQLiteDataManager.insertData(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1118173518 ^ -1118902132), new string[] { cScanEngine.EntryIdentifier, "Item_Type", cScanEngine.ItemDescription}, new byte[]{ 1, 2, 1 }, new string[] {  objCoreUtils.EncryptString(IgnoreList[i].ToLower()), ((int)oIgnoreListType).ToString(), sNewDescr });
                    }
                    else
                        SkippedAsDuplicate = true;
                    // Each per-entry DataSet is disposed inside the loop, so result sets do not
                    // pile up across entries.
                    ds.Dispose();
                    ds = null;
                }
                // The reported count is IgnoreList.Length, so duplicates that were skipped are
                // counted as added.
                if (StatusUpdate != null)
                    StatusUpdate(string.Format(cResourceManager.LoadString("OK!\r\nAdded {0} item(s) to the ignore list.\r\n"), IgnoreList.Length));
                return true;
            }
            catch (Exception ex)
            {
                // The status is reported as failed and the input, type and message are written to
                // the log file. The caller gets false.
                if (StatusUpdate != null)
                    StatusUpdate(cResourceManager.LoadString("strFAILED"));
                objCoreUtils.WriteToFile(string.Format("Error occurred.Error Msg: {0}, Parameters: {1} {2}", m_IgnoreList, oIgnoreListType.ToString(), ex.Message));
                return false;
            }
        }
        /// <summary>
        /// Returns an empty list when the "_data" table is missing or any step throws. The error is
        /// only logged.
        /// </summary>
        public List<string> GetFromIgnoreList(cEnums.eIgnoreListType oIgnoreListType)
        {
            List<string> lIgnoreList = new List<string>();
            try
            {
                // The where clause ends with the enum's integer value, appended directly to the
                // text built by that call.
                string sWhereClause = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1020427814 ^ -1019510828) + ((int)oIgnoreListType);
                this.SQLiteDataManager.CreateConnection(objCoreUtils.getAppDataApplicationPath(), cScanEngine.IgnoreListFileName, false, true);
                if (this.SQLiteDataManager.doesTableExist("_data"))
                {
                    DataSet ds = this.SQLiteDataManager.SelectData(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(445381435 - -586692149) ^ 1033031514) + sWhereClause);
                    for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                    {
                        // Each stored FilePath_Folder_MD5 value is passed through EncryptString
                        // and then lowercased before being added.
                        lIgnoreList.Add((objCoreUtils.EncryptString(ds.Tables[0].Rows[i]["FilePath_Folder_MD5"].ToString())).ToLower());
                    }
                    ds.Dispose();
                    ds = null;
                }
            }
            catch (Exception ex)
            { objCoreUtils.WriteToFile(string.Format("Error occurred: {0}", ex.Message)); }
            return lIgnoreList;
        }
        /// <summary>
        /// Returns the whole result set for one type with column 0 of every row replaced by its
        /// EncryptString result. Other columns come back as stored. When the table is missing or a
        /// step throws, the result is a new DataSet with no tables.
        /// </summary>
        public DataSet GetDataSetFromIgnoreList(cEnums.eIgnoreListType oIgnoreListType)
        {
            DataSet lIgnoreList = new DataSet();
            try
            {
                string sWhereClause = tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1167010205 ^ 1167710099) + ((int)oIgnoreListType);
               
                this.SQLiteDataManager.CreateConnection(objCoreUtils.getAppDataApplicationPath(), cScanEngine.IgnoreListFileName, false, true);
                {
                    if (this.SQLiteDataManager.doesTableExist("_data"))
                    {
                        lIgnoreList = this.SQLiteDataManager.SelectData(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~850387443 ^ -850992950) + sWhereClause);
                        for (int i = 0; i <= lIgnoreList.Tables[0].Rows.Count - 1; i++)
                        {
                            lIgnoreList.Tables[0].Rows[i][0] = (objCoreUtils.EncryptString(lIgnoreList.Tables[0].Rows[i][0].ToString()));
                        }
                    }
                }
            }
            catch (Exception ex)
            { objCoreUtils.WriteToFile(string.Format("Error occurred: {0}", ex.Message)); }
            return lIgnoreList;
        }
        /// <summary>
        /// A non-null RemoveItemList deletes those entries. A null list removes all entries after
        /// GetActionApproval agrees. The return value is false only when an exception is caught. A
        /// missing table or a cancel still returns true.
        /// </summary>
        public bool RemoveFromIgnoreList(string[] RemoveItemList, cEnums.eIgnoreListType oIgnoreListType)
        {
            bool bStatus = false;
            uint rowAffected = 0;
            try
            {
                string sTableName = string.Empty;
                StringBuilder sbPathList = new StringBuilder();
                // Files leaves sTableName empty. Any other type appends its integer, so a type
                // whose value is 2 gives "_data_2".
                if (oIgnoreListType != cEnums.eIgnoreListType.Files)
                    sTableName = "_data_" + ((int)oIgnoreListType);
                // The last CreateConnection argument here is false, where the add and get methods
                // pass true.
                this.SQLiteDataManager.CreateConnection(objCoreUtils.getAppDataApplicationPath(), cScanEngine.IgnoreListFileName, false, false);
                if (this.SQLiteDataManager.doesTableExist("_data"))
                {
                    if (RemoveItemList != null)
                    {
                        // Each item is lowercased and encrypted, as in AddToIgnoreList, so it
                        // matches the stored form. It is then wrapped between two strings from
                        // that call.
                        for (int i = 0; i <= RemoveItemList.Length - 1; i++)
                            sbPathList.Append(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-845423360 ^ -846307280) + objCoreUtils.EncryptString(RemoveItemList[i].ToLower()) + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(588500514)) ^ -587598686));
                        // An empty RemoveItemList leaves the builder empty. No delete runs in that
                        // case, and zero removed items is reported.
                        if (sbPathList.ToString().EndsWith(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1674980172)) ^ 1674977720)))
                        {
                            // The last character of the built list is dropped before the list goes
                            // into the delete statement.
                            sbPathList.Remove(sbPathList.Length - 1, 1);
                            // deleteData's return value is the row count shown in the status
                            // message.
                            rowAffected = this.SQLiteDataManager.deleteData(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1725786619 >> 3 ^ -214782470) + sbPathList.ToString() + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-1725786619 >> 3 ^ -214782624) + sTableName);
                        }
                        if (IgnoreListStatusUpdate != null)
                            IgnoreListStatusUpdate(string.Format(cResourceManager.LoadString("OK!\r\nRemoved {0} item(s) from the ignore list.\r\n"), rowAffected));
                    }
                    else if (GetActionApproval(cResourceManager.LoadString(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(445381435 - -586692149) ^ 1033031314))) == true)
                    {
                        // The remove-all count returned by deleteData is reported as it is,
                        // including zero.
                        rowAffected = this.SQLiteDataManager.deleteData(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-78648214 ^ -78058370) + sTableName.Replace(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-1313565168 - 1223430970 ^ 1759385096)), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-(-1955968834)) ^ 1954723592)));
                        if (IgnoreListStatusUpdate != null)
                            IgnoreListStatusUpdate(string.Format(cResourceManager.LoadString("OK!\r\nAll {0} items removed from the ignore list.\r\n"), rowAffected));
                    }
                    else
                    {
                        if (IgnoreListStatusUpdate != null)
                            IgnoreListStatusUpdate(cResourceManager.LoadString("Canceled by User!\r\n"));
                    }
                }
                // Reached after a delete, a cancel or a missing "_data" table alike.
                bStatus = true;
            }
            catch (Exception ex)
            {
                bStatus = false;
                objCoreUtils.WriteToFile(string.Format("Error occurred: {0}", ex.Message));
            }
            return bStatus;
        }
        
        /// <summary>
        /// Reads Spyware_Name from the table named by oDataType.ToString() and returns it passed
        /// through EncryptString. There is no try/catch, so database errors reach the caller.
        /// </summary>
        public string QuerySpywareName(object key, cEnums.eDbType oDataType)
        {
            string sSpywareName = string.Empty;
            // The shared connection is switched to the database file for oDataType, so later
            // ignore-list calls must open their own file again.
            this.SQLiteDataManager.CreateConnection(EnumUtils.DBFileNameValueOf(oDataType));
            // This is an exact type test. A boxed int such as 5 fails it and is matched as text,
            // giving EntryIdentifier = '5'. In that text branch, single quotes are doubled so a
            // quote cannot close the SQL literal.
            if (key.GetType() == typeof(long))
                sSpywareName = this.SQLiteDataManager.getScalarString(string.Format("SELECT Spyware_Name FROM {0} WHERE NId = {1}", oDataType.ToString(), (long)key));
            else
                sSpywareName = this.SQLiteDataManager.getScalarString(string.Format("SELECT Spyware_Name FROM {0} WHERE " + cScanEngine.EntryIdentifier + " = '{1}'", oDataType.ToString(), key.ToString().Replace("'", "''")));
            return objCoreUtils.EncryptString(sSpywareName);
        }
        /// <summary>
        /// Copies name, threat level and category from TDatabase into oFoundItem, sets SpywareId
        /// and counts sightings per name. NId 0 does nothing. A negative NId wraps on the unchecked
        /// cast to uint and is then simply not found.
        /// </summary>
        public void GetSpywareDetails(int NId, ref cFoundItems oFoundItem)
        {
            uint iSpywareId = 0;
            try
            {
                iSpywareId = (uint)NId;
                if (iSpywareId != 0)
                {
                    // TDatabase is filtered twice, once for Count and once for First. Each search
                    // walks the list.
                    if (TDatabase.Where(p => p.NId == iSpywareId).Count() > 0)
                    {
                        cSpywareDetails cFound = TDatabase.Where(p => p.NId == iSpywareId).First();
                        oFoundItem.SpywareName = cFound.SpywareName;
                        oFoundItem.ThreatLevel = cFound.ThreatLevel;
                        oFoundItem.Category = cFound.Category;
                        oFoundItem.SpywareId = NId;
                        // The skip list is compared against the name as stored, while the YARA
                        // path lowercases the name first.
                        if (_lstSkippedSpywareList.Contains(oFoundItem.SpywareName))
                            oFoundItem.ActionPerformed = cEnums.eActionType.Skipped;

                        // The first sighting of a name adds a record with FoundCount 1 and
                        // IsbSkipped false. Three detections of the same name leave FoundCount at
                        // 3.
                        if (!oFoundItemsByName.ContainsKey(cFound.SpywareName))
                            oFoundItemsByName.Add(cFound.SpywareName,new cSkippedFilePath { FoundCount = 1, IsbSkipped = false });
                        else
                            oFoundItemsByName[cFound.SpywareName].FoundCount++;

                        cFound = null;
                    }
                    else
                        objCoreUtils.WriteToFile(string.Format("SpywareId: {0} was not found in database for Path {1}", iSpywareId, oFoundItem.Value_1));
                }
            }
            catch (Exception ex)
            { objCoreUtils.WriteToFile(string.Format("Error occurred: {0}", ex.Message)); }
        }
        /// <summary>
        /// Only sets ActionPerformed, comparing the lowercased name with the skip list. A null
        /// SpywareName throws, and the exception is caught and logged.
        /// </summary>
        public void GetSpywareDetails_YARA(ref cFoundItems oFoundItem)
        {
            try
            {
                if (_lstSkippedSpywareList.Contains(oFoundItem.SpywareName.ToLower()))
                    oFoundItem.ActionPerformed = cEnums.eActionType.Skipped;
            }
            catch (Exception ex)
            { objCoreUtils.WriteToFile(string.Format("Error occurred: {0}", ex.Message)); }
        }
        /// <summary>
        /// Resolves the NId from the item's database, then takes details from TDatabase. Unlike
        /// GetSpywareDetails, it sets neither SpywareId nor a count in oFoundItemsByName.
        /// </summary>
        public void QuerySpywareDetails(object key, ref cFoundItems oFoundItem)
        {
            uint iSpywareId = 0;
            try
            {
                // The connection is pointed at the database of the item's FoundType on every call.
                this.SQLiteDataManager.CreateConnection(EnumUtils.DBFileNameValueOf(oFoundItem.FoundType),true,false);
                // A ulong key is converted to long for the SQL text. Any other key is lowercased
                // and has its quotes doubled before it is matched on EntryIdentifier.
                if (key.GetType() == typeof(ulong))
                    iSpywareId = (uint)this.SQLiteDataManager.getScalar(string.Format("SELECT NId FROM {0} WHERE NId = {1}", oFoundItem.FoundType.ToString(), (long)(ulong)key));
                else
                {
                    iSpywareId = (uint)this.SQLiteDataManager.getScalar(string.Format("SELECT NId FROM {0} WHERE " + cScanEngine.EntryIdentifier + " = '{1}'", oFoundItem.FoundType.ToString(), key.ToString().ToLower().Replace("'", "''")));
                }
                // An NId of 0 from the query skips the lookup, and nothing is logged.
                if (iSpywareId != 0)
                {
                    if (TDatabase.Where(p => p.NId == iSpywareId).Count() > 0)
                    {

                        cSpywareDetails cFound = TDatabase.Where(p => p.NId == iSpywareId).First();
                        oFoundItem.SpywareName = cFound.SpywareName;
                        oFoundItem.ThreatLevel = cFound.ThreatLevel;
                        oFoundItem.Category = cFound.Category;
                        cFound = null;
                        if (_lstSkippedSpywareList.Contains(oFoundItem.SpywareName))
                            oFoundItem.ActionPerformed = cEnums.eActionType.Skipped;
                    }
                    else
                        objCoreUtils.WriteToFile(string.Format("SpywareId : {0} was not found in database for Path {1}", iSpywareId, oFoundItem.Value_1));
                }
            }
            catch (Exception ex)
            { objCoreUtils.WriteToFile(string.Format("Error occurred: {0}", ex.Message)); }
        }
        /// <summary>
        /// Returns the first enabled area in the order Memory, Registry, FileSystem,
        /// WindowsSettings. With Registry and FileSystem enabled, the result is Registry. With none
        /// enabled, the result is Memory.
        /// </summary>
        public cEnums.eScanArea Get_Scan_Area()
        {
            try
            {
                if (AllowScanMemory)
                    return cEnums.eScanArea.Memory;
                else if (AllowScanRegistry)
                    return cEnums.eScanArea.Registry;
                else if (AllowScanFileSystem)
                    return cEnums.eScanArea.FileSystem;
                else if (AllowScanWindowsSettings)
                    return cEnums.eScanArea.WindowsSettings;
                else return cEnums.eScanArea.Memory;
            }
            catch (Exception ex)
            { objCoreUtils.WriteToFile(string.Format("Error occurred: {0}", ex.Message)); }
            return cEnums.eScanArea.Memory;
        }
        /// <summary>
        /// This and the relays below pass a manager callback to the engine's event of the same
        /// purpose. Each does nothing when no subscriber is attached.
        /// </summary>
        private void ReceiveScanProgress(cProgressArgs oProgressArgs)
        {
            if (m_delScaningProgress != null)
                m_delScaningProgress(oProgressArgs);
        }
        private void ReceiveFoundItem(cFoundItems oFoundItem)
        {
            if (oShowScanResultProgressEvent != null)
                oShowScanResultProgressEvent(oFoundItem);
        }
        private void DeleteManager_InProgress(bool bInProgress)
        {
            if (DeleteInProgress != null)
                DeleteInProgress(bInProgress);
        }
        private void ReceiveDeleteProgress(cProgressArgs oProgressArgs)
        {
            if (oShowDeleteProgressEvent != null)
                oShowDeleteProgressEvent(oProgressArgs);
        }
        /// <summary>
        /// With no UserInputRequested subscriber, the delete manager's question is answered false.
        /// </summary>
        private bool GetUserInput(string sMessage)
        {
            bool bResult = false;
            if (UserInputRequested != null)
                bResult = UserInputRequested(sMessage);
            return bResult;
        }
        private void QuarantineManager_InProgress(bool bInProgress)
        {
            if (QuarantineInProgress != null)
                QuarantineInProgress(bInProgress);
        }
        private void ReceiveQuarantineProgress(cProgressArgs oProgressArgs)
        {
            if (oShowQuarantineProgressEvent != null)
                oShowQuarantineProgressEvent(oProgressArgs);
        }
        private void ReceiveQuarantineMessage(string sMessage)
        {
            if (QuarantineMessage != null)
                QuarantineMessage(sMessage);
        }
        private void ReceiveRestoreProgress(cProgressArgs oProgressArgs)
        {
            if (oShowQuarantineRestoreProgressEvent != null)
                oShowQuarantineRestoreProgressEvent(oProgressArgs);
        }
        private void ReceiveRestoreMessage(string sMessage)
        {
            if (RestoreMessage != null)
                RestoreMessage(sMessage);
        }
        private void ReceiveZipProgressMessage(string sMessage)
        {
            if (ZipProgressMessage != null)
                ZipProgressMessage(sMessage);
        }
        private void ReceiveSetupProgress(cProgressArgs oProgressArgs)
        {
            if (SetupProgressChanged != null)
                SetupProgressChanged(oProgressArgs);
        }
        private void ReceiveStatusMessage(string sMessage)
        {
            if (StatusMessage != null)
                StatusMessage(sMessage);
        }
        /// <summary>
        /// Returns false when no GetActionApproval subscriber is attached, so the requested action
        /// is treated as refused.
        /// </summary>
        private bool RequestActionApproval(string sMessage)
        {
            bool bResult = false;
            if (GetActionApproval != null)
                bResult = GetActionApproval(sMessage);
            return bResult;
        }
        private bool RequestUserConfirmation(string sMessage)
        {
            // The && short-circuits, so a missing subscriber gives false without invoking
            // anything.
            return UserConfirmationRequested != null && UserConfirmationRequested(sMessage);
        }
        private void ReceiveUpdateProgress(cProgressArgs oProgressArgs)
        {
            if (oShowUpdateProgress != null)
                oShowUpdateProgress(oProgressArgs);
        }
        /// <summary>
        /// The registry details are passed on by ref, so changes a subscriber makes reach the
        /// caller.
        /// </summary>
        private void ReceiveRegistryDetails(int iIndex, ref ScanEngine.RegistryUtils.cRegistryDetails oRegistryDetails)
        {
            if (m_delWinSettingInfectionFound != null)
                m_delWinSettingInfectionFound(iIndex, ref oRegistryDetails);
        }
    }
}
