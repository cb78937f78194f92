/*
 * Merges signature data from an update SQLite database into a complete one. The query methods
 * share two cSQliteFunction objects that InitialzeConnection binds: DatabaseUpdateFunc reads the
 * update file, and DatabaseCompleteFunc reads and writes the complete file. Their ds and oDsUpdate
 * data sets are overwritten on each call. The Inc methods read an update table and fold its rows
 * into caller-owned dictionaries keyed by uiID, optionally subtracting them from a safe-list
 * dictionary that the LoadSafeTableData methods fill. The CommitDataInMainDb methods then merge
 * such a dictionary with the matching rows of the complete database and write it back. Numeric
 * values travel as blobs of 8-byte words, and text values as comma-joined lists passed through
 * CUtils.EncryptString.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq;
using ScanEngine.Core;

namespace ScanEngine.Updator
{
    /// <summary>
    /// Most failures are caught and logged through oUtils rather than propagated, so callers learn
    /// of them only from a false result, from sFail or from the log.
    /// </summary>
    public class cUpdateInstall
    {
        #region Private Declarations
        /// <summary>
        /// Bound to the complete database. CommitDataInMainDb*, LoadSafeTableData*,
        /// InsertSpywareMaster and the table methods read and write through it, and each of those
        /// calls replaces its ds or oDsUpdate data set.
        /// </summary>
        private Data.cSQliteFunction DatabaseCompleteFunc = null;
        /// <summary>
        /// Bound to the update database. The Inc methods, InsertSpywareMaster, InsertDatabaseDetail
        /// and CreateSafeAddonDatabase read it, and its ds holds only the result of the most recent
        /// SELECT.
        /// </summary>
        private Data.cSQliteFunction DatabaseUpdateFunc = null;
        private Utils.CUtils oUtils;
        Dictionary<int, List<string>> oDbStringSafeCollection;
        private Dictionary<int, List<string>> oDbStringCollection;
        #endregion
        #region Public Declarations
        public cUpdateInstall()
        {
            #region Objects
            // Parameterless instances keep the fields non-null until InitialzeConnection replaces
            // them with instances bound to actual files.
            DatabaseCompleteFunc = new Data.cSQliteFunction();            
            DatabaseUpdateFunc = new Data.cSQliteFunction();
            oUtils = new Utils.CUtils();
            #endregion
        }

        /// <summary>
        /// Entry point for installing the full database; it only resets the fail reason.
        /// </summary>
        /// <param name="sDatabasePath">Databse path in the system</param>
        /// <param name="sFail">Fail reason</param>
        /// <returns></returns>
        public bool InstallCompleteDataBase(string sDatabasePath, out string sFail)
        {
            bool bInstall = true;
            try
            {
                sFail = "";
            }
            catch (Exception ex)
            {
                // Failures are logged and reported both through the false result and through the
                // full exception text in sFail, the same pattern InsertCRCIncUpdate and
                // InsertSpywareMaster use.
                oUtils.WriteToFile("Error while installing software: " + ex.Message);
                bInstall = false;
                sFail = ex.ToString();
            }
            return bInstall;
        }

        /// <summary>
        /// This function is used to open the connections to the update database and the complete database.
        /// </summary>
        /// <param name="sDailyUpdate">Daily update file folder path</param>
        /// <param name="sCompleteDatabase">Complete database path</param>
        public void InitialzeConnection(string sDailyUpdate, string sCompleteDatabase)
        {
            try
            {
                // Both connections use the same options, pooling with at most 100 pooled
                // connections and serializable isolation by default; only the Data Source differs.
                string sConnectionString = string.Format("Data Source={0};Pooling=True;Max Pool Size=100;Default IsolationLevel=Serializable", sDailyUpdate);
                DatabaseUpdateFunc = new Data.cSQliteFunction(sConnectionString);

                sConnectionString = string.Format("Data Source={0};Pooling=True;Max Pool Size=100;Default IsolationLevel=Serializable", sCompleteDatabase);
                DatabaseCompleteFunc = new Data.cSQliteFunction(sConnectionString);
            }
            catch (Exception ex)
            {
                // A failure is only logged. Whichever field was not yet replaced keeps its
                // previous instance, and later calls run against that instance.
                oUtils.WriteToFile("Initialize Connection: " + ex.Message);
            }
        }

        /// <summary>
        /// Function will install incremental update in the application.
        /// </summary>
        /// <param name="sTableName">Database table type.</param>
        /// <param name="sFail">Out parameter used to get Error while insertion</param>
        /// <returns></returns>
        public bool InsertCRCIncUpdateSafe(cEnums.eDbType sTableName, out string sFail, ref Dictionary<int, List<ulong>> oCollection)
        {
            // Reads every row of the given update table and unions each row's CRC blob into
            // oCollection under its uiID, creating the dictionary when the caller passed null; ref
            // lets that new dictionary reach the caller. For an existing entry 5 → [1,2] and a row
            // 5 holding [2,3], the entry becomes [1,2,3]. The result is true and sFail empty on
            // every path, because row and overall failures are only logged.
            bool bInsert = true;
            sFail = string.Empty;
            try
            {
                if(oCollection == null)
                {
                    oCollection = new Dictionary<int, List<ulong>>();
                }


                int iRows = 0;
                // The enum value is concatenated into the SQL, so its name is the table name
                // queried in the update file.
                DatabaseUpdateFunc.ds = DatabaseUpdateFunc.SelectData("SELECT * FROM " + sTableName + ";");

                #region Cyclic Redundancy Check
                iRows = DatabaseUpdateFunc.ds.Tables[0].Rows.Count;
                if (iRows > 0)
                {
                    for (int iCtr = 0; iCtr < iRows; iCtr++)
                    {
                        try
                        {
                            int iID = 0;
                            // Convert.ToInt32 throws for a null or non-numeric uiID, and the
                            // byte[] cast throws for a non-blob ulCRC64; the inner catch skips
                            // just that row.
                            iID = Convert.ToInt32(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["uiID"]);

                            if (oCollection.ContainsKey(iID) == false)
                            {
                                // A first row for an ID is stored as decoded, repeats included;
                                // Distinct applies only when a later row for the same ID is merged
                                // in.
                                oCollection.Add(iID, ByteArrayToList((byte[])DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["ulCRC64"]));
                            }
                            else
                            {
                                oCollection[iID] = oCollection[iID].Concat(ByteArrayToList((byte[])DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["ulCRC64"])).Distinct().ToList();
                            }
                        }
                        catch (Exception ex)
                        {
                            oUtils.WriteToFile("Error in CRC: " + ex.Message);
                        }
                    }
                }
                // Empties the shared data set so the table's rows do not stay in
                // DatabaseUpdateFunc.ds after the merge.
                DatabaseUpdateFunc.ds.Clear();
                #endregion
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Insert if not exsit: " + ex.Message);
            }
            return bInsert;
        }
        /// <summary>
        /// Performs the same merge as InsertCRCIncUpdateSafe, and before it removes each row's CRCs
        /// from the matching safe-list entry, so a value the update delivers no longer counts as
        /// safe. For example, safe 5 → [1,2,3] and a row 5 holding [2] leave safe [1,3] and add 2
        /// to oCollection[5]. A row failure sets the result to false and sFail to that exception's
        /// text, but the loop continues, so sFail ends with the last failure.
        /// </summary>
        public bool InsertCRCIncUpdate(cEnums.eDbType sTableName, out string sFail, ref Dictionary<int, List<ulong>> oCollection, ref Dictionary<int, List<ulong>> oSafeCollection)
        {
            bool bInsert = true;
            sFail = string.Empty;
            try
            {
                if (oCollection == null)
                {
                    oCollection = new Dictionary<int, List<ulong>>();
                }

                if (oSafeCollection == null)
                {
                    oSafeCollection = new Dictionary<int, List<ulong>>();
                }

                int iRows = 0;
                DatabaseUpdateFunc.ds = DatabaseUpdateFunc.SelectData("SELECT * FROM " + sTableName + ";");

                #region Cyclic Redundancy Check
                iRows = DatabaseUpdateFunc.ds.Tables[0].Rows.Count;
                if (iRows > 0)
                {
                    for (int iCtr = 0; iCtr < iRows; iCtr++)
                    {
                        try
                        {
                            int iID = 0;
                            iID = Convert.ToInt32(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["uiID"]);


                            // IDs absent from the safe collection are left alone, and no safe
                            // entry is created for them. Except also drops repeats still present
                            // in the safe list.
                            if (oSafeCollection.ContainsKey(iID))
                            {
                                oSafeCollection[iID] = oSafeCollection[iID].Except(ByteArrayToList((byte[])DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["ulCRC64"])).ToList();
                            }

                            if (oCollection.ContainsKey(iID) == false)
                            {
                                oCollection.Add(iID, ByteArrayToList((byte[])DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["ulCRC64"]));
                            }
                            else
                            {
                                oCollection[iID] = oCollection[iID].Concat(ByteArrayToList((byte[])DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["ulCRC64"])).Distinct().ToList();
                            }
                        }
                        catch (Exception ex)
                        {
                            oUtils.WriteToFile("Inserting CRC: " + ex.Message);
                            bInsert = false;
                            sFail = ex.ToString();
                        }
                    }
                }
                DatabaseUpdateFunc.ds.Clear();
                #endregion
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Insert if not exsit: " + ex.Message);
                bInsert = false;
                sFail = ex.ToString();
            }
            return bInsert;
        }
        /// <summary>
        /// Merges oCollection into the complete-database table. The stored rows for the same uiIDs
        /// are loaded, unioned with the new values and rewritten, and IDs not yet stored become new
        /// rows, all sent in one UpdateViaDataSet. For example, collection {7:[1,2], 9:[5]} with
        /// stored row 7 = [2,3] gives row 7 = [2,3,1] as a 24-byte blob and a new row 9 = [5] as an
        /// 8-byte blob.
        /// </summary>
        public void CommitDataInMainDbCrc(cEnums.eDbType oDbType, ref Dictionary<int, List<ulong>> oCollection)
        {
            try
            {
                // An empty collection returns before the query is built, so no statement with an
                // empty IN list is issued. A null collection fails here and is only logged.
                if (oCollection.Count == 0)
                {
                    return;
                }

                // A fresh connection built from the stored connection string is placed on the
                // helper before FillBlankDataSet loads the matching rows into oDsUpdate, the data
                // set that UpdateViaDataSet later writes back.
                DatabaseCompleteFunc.oConnection = new System.Data.SQLite.SQLiteConnection(DatabaseCompleteFunc.DatabaseConnection);
                // Keys are ints, so joining their ToString forms gives a numeric IN list; for
                // example, keys 7 and 9 give IN (7,9).
                DatabaseCompleteFunc.FillBlankDataSet("SELECT * FROM " + oDbType + " WHERE uiID IN (" + string.Join(",", oCollection.Keys.Select(x => x.ToString()).ToArray()) + ")");

                Dictionary<int, List<ulong>> oOldCollection = new Dictionary<int, List<ulong>>(DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows.Count);

                #region Making old data collection
                for (int iCtr = 0; iCtr < DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows.Count; iCtr++)
                {
                    try
                    {
                        // A stored uiID seen twice throws on Add. That row is logged and left out
                        // of the dictionary, but it stays in the data set.
                        oOldCollection.Add(Convert.ToInt32(DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows[iCtr]["uiID"]), ByteArrayToList((byte[])DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows[iCtr]["ulCRC64"]));
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile(this + " : Filling old collection - " + ex.Message);
                    }
                }
                #endregion

                byte[] oSql = null;

                #region Main Optimization
                foreach (var item in oCollection)
                {
                    try
                    {
                        if (oOldCollection.ContainsKey(item.Key))
                        {
                            // For IDs already stored, only the dictionary changes here; their rows
                            // are rewritten in the final loop.
                            oOldCollection[item.Key] = oOldCollection[item.Key].Concat(item.Value).Distinct().ToList();
                        }
                        else
                        {
                            // New IDs also go into the dictionary, so the final loop visits them
                            // too. Their row is appended after the loaded rows.
                            oOldCollection.Add(item.Key, item.Value);

                            System.Data.DataRow oDr = DatabaseCompleteFunc.oDsUpdate.Tables[0].NewRow();
                            int iRow1 = 0;
                            // Each value fills 8 bytes in BitConverter's machine byte order, so
                            // the n-th value lands at offsets 8n to 8n+7, the layout
                            // ByteArrayToList reads back.
                            oSql = new byte[item.Value.Count * 8];
                            item.Value.ForEach(x =>
                            {
                                System.Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt64(x)), 0, oSql, iRow1, 8);
                                iRow1 += 8;
                            });

                            oDr[0] = item.Key;
                            oDr[1] = oSql;
                            DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows.Add(oDr);
                            oSql = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile(this + " : Processing New Collection - " + ex.Message);
                    }
                }
                #endregion

                #region Commiting Data
                int iRowCtr = 0;
                // Writes pair the n-th dictionary entry with row n. The code therefore relies on
                // the dictionary enumerating entries in the order they were added: the loaded rows
                // first, then the appended ones.
                foreach (var item in oOldCollection)
                {
                    try
                    {
                        oSql = new byte[item.Value.Count * 8];
                        int iRow1 = 0;
                        item.Value.ForEach(x =>
                        {
                            System.Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt64(x)), 0, oSql, iRow1, 8);
                            iRow1 += 8;
                        });

                        // Setting the columns marks a loaded row as modified. For an appended row,
                        // the blob set here replaces the identical one assigned when the row was
                        // created.
                        DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows[iRowCtr]["uiID"] = item.Key;
                        DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows[iRowCtr]["ulCRC64"] = oSql;
                        iRowCtr++;
                        oSql = null;
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile(this + " : Adding Objects in dataset - " + ex.Message);
                    }
                }
                #endregion

                // One call sends both the modified loaded rows and the appended new rows.
                DatabaseCompleteFunc.UpdateViaDataSet();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(this + " : Commit CRC - " + ex.Message);
            }
        }
        /// <summary>
        /// Performs the same merge as CommitDataInMainDbCrc, for text tables. sValue holds a
        /// comma-joined list, StringToListValue turns each stored part into an entry, and each
        /// entry passes through oUtils.EncryptString again when it is written back.
        /// </summary>
        public void CommitDataInMainDbString(cEnums.eDbType oDbType, ref Dictionary<int, List<string>> oCollection)
        {
            try
            {
                if (oCollection.Count == 0)
                {
                    return;
                }

                DatabaseCompleteFunc.oConnection = new System.Data.SQLite.SQLiteConnection(DatabaseCompleteFunc.DatabaseConnection);
                // The IN list is numeric, as in the CRC commit, and an empty collection has
                // already returned above.
                DatabaseCompleteFunc.FillBlankDataSet("SELECT * FROM " + oDbType + " WHERE uiID IN (" + string.Join(",", oCollection.Keys.Select(x => x.ToString()).ToArray()) + ")");

                Dictionary<int, List<string>> oOldCollection = new Dictionary<int, List<string>>(DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows.Count);

                #region Making new collection
                for (int iCtr = 0; iCtr < DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows.Count; iCtr++)
                {
                    try
                    {
                        oOldCollection.Add(Convert.ToInt32(DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows[iCtr]["uiID"]), StringToListValue(DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows[iCtr]["sValue"].ToString()));
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile("Filling old collection - " + ex.Message);
                    }
                }
                #endregion

                string sValue = string.Empty;

                #region Main Optimization
                foreach (var item in oCollection)
                {
                    try
                    {
                        if (oOldCollection.ContainsKey(item.Key))
                        {
                            oOldCollection[item.Key] = oOldCollection[item.Key].Concat(item.Value).Distinct().ToList();
                        }
                        else
                        {
                            System.Data.DataRow oDr = DatabaseCompleteFunc.oDsUpdate.Tables[0].NewRow();

                            oOldCollection.Add(item.Key, item.Value);
                            // The value placed on a new row is overwritten by the final loop,
                            // which visits this entry as well.
                            sValue = string.Join(",", item.Value.Select(s => oUtils.EncryptString(s)).ToArray());

                            oDr[0] = item.Key;
                            oDr[1] = sValue;
                            DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows.Add(oDr);
                            sValue = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile("Processing New Collection - " + ex.Message);
                    }
                }
                #endregion

                #region Commiting Data
                int iRowCtr = 0;
                foreach (var item in oOldCollection)
                {
                    try
                    {
                        // The string written is the comma join of EncryptString applied to each
                        // held entry; for example, entries [a,b] give EncryptString(a), a comma,
                        // then EncryptString(b).
                        sValue = string.Join(",", item.Value.Select(s => oUtils.EncryptString(s)).ToArray());
                        DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows[iRowCtr]["uiID"] = item.Key;
                        DatabaseCompleteFunc.oDsUpdate.Tables[0].Rows[iRowCtr]["sValue"] = sValue;
                        iRowCtr++;
                        sValue = string.Empty;
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile("Adding Objects in dataset - " + ex.Message);
                    }
                }
                #endregion

                DatabaseCompleteFunc.UpdateViaDataSet();
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(this + " : Commit String - " + ex.Message);
            }
        }
        /// <summary>
        /// Text counterpart of InsertCRCIncUpdateSafe. Each row's sValue is split on commas and
        /// mapped through EncryptString by StringToListValue, then unioned into oCollection under
        /// its uiID. A row or overall failure sets the result to false, but sFail is returned empty
        /// on every path.
        /// </summary>
        public bool InsertStringIncUpdateSafe(cEnums.eDbType sTableName, out string sFail, ref Dictionary<int, List<string>> oCollection)
        {
            bool bInsert = true;
            sFail = string.Empty;
            try
            {
                if (oCollection == null)
                {
                    oCollection = new Dictionary<int, List<string>>();
                }

                int iRows = 0;
                DatabaseUpdateFunc.ds = DatabaseUpdateFunc.SelectData("SELECT * FROM " + sTableName + ";");

                #region Cyclic Redundancy Check
                iRows = DatabaseUpdateFunc.ds.Tables[0].Rows.Count;
                if (iRows > 0)
                {
                    for (int iCtr = 0; iCtr < iRows; iCtr++)
                    {
                        try
                        {
                            int iID = Convert.ToInt32(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["uiID"]);

                            if (oCollection.ContainsKey(iID))
                            {
                                oCollection[iID] = oCollection[iID].Concat(StringToListValue(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["sValue"].ToString())).Distinct().ToList();
                            }
                            else
                            {
                                oCollection.Add(iID, StringToListValue(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["sValue"].ToString()));
                            }
                        }
                        catch (Exception ex)
                        {
                            oUtils.WriteToFile("Hashset traversal milti: " + ex.Message);
                            bInsert = false;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Hashset name: " + ex.Message);
                bInsert = false;
            }
            return bInsert;
        }
        /// <summary>
        /// Text counterpart of InsertCRCIncUpdate. Each row's parsed entries are removed from the
        /// matching safe-list entry and then unioned into oCollection. Failures set the result to
        /// false and are logged, while sFail is returned empty.
        /// </summary>
        public bool InsertStringIncUpdate(cEnums.eDbType sTableName, out string sFail, ref Dictionary<int, List<string>> oCollection, ref Dictionary<int, List<string>> oSafeCollection)
        {
            bool bInsert = true;
            sFail = string.Empty;
            try
            {
                if (oCollection == null)
                {
                    oCollection = new Dictionary<int, List<string>>();
                }

                if (oSafeCollection == null)
                {
                    oSafeCollection = new Dictionary<int, List<string>>();
                }

                int iRows = 0;
                DatabaseUpdateFunc.ds = DatabaseUpdateFunc.SelectData("SELECT * FROM " + sTableName + ";");

                #region Cyclic Redundancy Check
                iRows = DatabaseUpdateFunc.ds.Tables[0].Rows.Count;
                if (iRows > 0)
                {
                    for (int iCtr = 0; iCtr < iRows; iCtr++)
                    {
                        try
                        {
                            int iID = Convert.ToInt32(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["uiID"]);

                            if (oSafeCollection.ContainsKey(iID))
                            {
                                // Both sides have gone through StringToListValue, so they are
                                // compared in the same mapped form. For example, safe 4 → [x,y]
                                // and a row 4 that parses to [y] leave safe [x].
                                oSafeCollection[iID] = oSafeCollection[iID].Except(StringToListValue(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["sValue"].ToString())).ToList();
                            }

                            if (oCollection.ContainsKey(iID))
                            {
                                oCollection[iID] = oCollection[iID].Concat(StringToListValue(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["sValue"].ToString())).Distinct().ToList();
                            }
                            else
                            {
                                oCollection.Add(iID, StringToListValue(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["sValue"].ToString()));
                            }
                        }
                        catch (Exception ex)
                        {
                            oUtils.WriteToFile("Hashset traversal milti: " + ex.Message);
                            bInsert = false;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Hashset name: " + ex.Message);
                bInsert = false;
            }
            return bInsert;
        }

        /// <summary>
        /// Fills oSafeCollection with every row of the given complete-database table, decoding each
        /// ulCRC64 blob, and creates the dictionary when it is null. An ID already present, from an
        /// earlier call or a repeated row, throws on Add, so the existing list is kept and the row
        /// is only logged.
        /// </summary>
        public void LoadSafeTableDataCRC(cEnums.eDbType sTable, ref Dictionary<int, List<ulong>> oSafeCollection)
        {
            try
            {
                if (oSafeCollection == null)
                {
                    oSafeCollection = new Dictionary<int, List<ulong>>();
                }

                int rows = 0;
                DatabaseCompleteFunc.ds = DatabaseCompleteFunc.SelectData("SELECT * FROM " + sTable + ";");
                rows = DatabaseCompleteFunc.ds.Tables[0].Rows.Count;
                for (int iCtr = 0; iCtr < rows; iCtr++)
                {
                    try
                    {
                        oSafeCollection.Add(Convert.ToInt32(DatabaseCompleteFunc.ds.Tables[0].Rows[iCtr]["uiID"]), ByteArrayToList((byte[])DatabaseCompleteFunc.ds.Tables[0].Rows[iCtr]["ulCRC64"]));
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile("LoadSafeTableDataCRC: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("LoadSafeTableDataCRC: " + ex.Message);
            }
        }

        /// <summary>
        /// Generic form of the two loaders. When T is ulong, rows are decoded from ulCRC64;
        /// otherwise sValue is parsed with StringToListValue. Convert.ChangeType returns a list
        /// unchanged only when it already is a List&lt;T&gt;, so T must be ulong or string; for any
        /// other T, each row's conversion throws and is logged.
        /// </summary>
        public void LoadSafeTableDataT<T>(cEnums.eDbType sTable, ref Dictionary<int, List<T>> oSafeCollection)
        {
            try
            {
                if (oSafeCollection == null)
                {
                    oSafeCollection = new Dictionary<int, List<T>>();
                }

                int rows = 0;
                DatabaseCompleteFunc.ds = DatabaseCompleteFunc.SelectData("SELECT * FROM " + sTable + ";");
                rows = DatabaseCompleteFunc.ds.Tables[0].Rows.Count;
                for (int iCtr = 0; iCtr < rows; iCtr++)
                {
                    try
                    {
                        List<T> lstValue = null;
                        if(typeof(T) == typeof(ulong))
                        {
                            lstValue = (List<T>)Convert.ChangeType(ByteArrayToList((byte[])DatabaseCompleteFunc.ds.Tables[0].Rows[iCtr]["ulCRC64"]), typeof(List<T>));
                        }
                        else
                        {
                            lstValue = (List<T>)Convert.ChangeType(StringToListValue(DatabaseCompleteFunc.ds.Tables[0].Rows[iCtr]["sValue"].ToString()), typeof(List<T>));
                        }
                        oSafeCollection.Add(Convert.ToInt32(DatabaseCompleteFunc.ds.Tables[0].Rows[iCtr]["uiID"]), lstValue);
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile("LoadSafeTableData: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("LoadSafeTableData: " + ex.Message);
            }
        }
        /// <summary>
        /// String loader mirroring LoadSafeTableDataCRC. Parsing through StringToListValue gives
        /// entries in the same mapped form the string Inc methods subtract.
        /// </summary>
        public void LoadSafeTableDataString(cEnums.eDbType sTable, ref Dictionary<int, List<string>> oSafeCollection)
        {
            try
            {
                if (oSafeCollection == null)
                {
                    oSafeCollection = new Dictionary<int, List<string>>();
                }

                int rows = 0;
                DatabaseCompleteFunc.ds = DatabaseCompleteFunc.SelectData("SELECT * FROM " + sTable + ";");
                rows = DatabaseCompleteFunc.ds.Tables[0].Rows.Count;
                for (int iCtr = 0; iCtr < rows; iCtr++)
                {
                    try
                    {
                        oSafeCollection.Add(Convert.ToInt32(DatabaseCompleteFunc.ds.Tables[0].Rows[iCtr]["uiID"]), StringToListValue(DatabaseCompleteFunc.ds.Tables[0].Rows[iCtr]["sValue"].ToString()));
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile("LoadSafeTableData: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("LoadSafeTableData: " + ex.Message);
            }
        }

        /// <summary>
        /// Function will incrementally insert the data in Spyware master table.
        /// </summary>
        /// <param name="sTableName">Database table type.</param>
        /// <param name="sFail">Out parameter used to get Error while insertion</param>
        /// <returns></returns>
        public bool InsertSpywareMaster(cEnums.eDbType sTableName, out string sFail)
        {
            // Replaces rows of the complete-database table with the update's rows. The update rows
            // are copied into an empty table with the target schema, their uiIDs are deleted from
            // the complete table, and the copies are inserted. Because the delete runs first, a
            // uiID present in both files ends up with only the update's values. A row that fails
            // before its ID is recorded sets false and sFail, and its uiID stays out of the delete
            // list.
            bool bInsert = true;
            sFail = string.Empty;
            try
            {
                DatabaseUpdateFunc.ds = DatabaseUpdateFunc.SelectData("SELECT * FROM " + sTableName);
                List<int> lstDeletion = new List<int>(DatabaseUpdateFunc.ds.Tables[0].Rows.Count);

                #region SpywareMaster            
                // WHERE 1 = 0 returns no rows but does return the table's columns, so NewRow
                // yields a row with the target schema.
                DatabaseCompleteFunc.ds = DatabaseCompleteFunc.SelectData("SELECT * FROM " + sTableName + " WHERE 1 = 0;");
                for (int iCtr = 0; iCtr < DatabaseUpdateFunc.ds.Tables[0].Rows.Count; iCtr++)
                {
                    try
                    {
                        // Columns are filled by position, so the target table's first five columns
                        // must accept uiID, uiMalwareType, sMalwareName, sVendor and
                        // uiDatabaseIndex in that order.
                        System.Data.DataRow oDr = DatabaseCompleteFunc.ds.Tables[0].NewRow();
                        oDr[0] = DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["uiID"];
                        oDr[1] = DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["uiMalwareType"];
                        oDr[2] = DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["sMalwareName"];
                        oDr[3] = DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["sVendor"];
                        oDr[4] = DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["uiDatabaseIndex"];
                        DatabaseCompleteFunc.ds.Tables[0].Rows.Add(oDr);
                        lstDeletion.Add(Convert.ToInt32(DatabaseUpdateFunc.ds.Tables[0].Rows[iCtr]["uiID"]));
                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile("Inserting Master data: " + ex.Message);
                        bInsert = false;
                        sFail = ex.ToString();
                    }
                }
                #endregion

                #region Deleting Data
                DatabaseCompleteFunc.deleteData("DELETE FROM " + sTableName + " WHERE uiID IN (" + string.Join(",", lstDeletion.Select(x => x.ToString()).ToArray()) + ")");
                #endregion

                #region Inserting Data
                DatabaseCompleteFunc.oConnection = new System.Data.SQLite.SQLiteConnection(DatabaseCompleteFunc.DatabaseConnection);
                // FillBlankDataSet gives oDsUpdate an empty table on a fresh connection. Merging
                // ds brings in the copied rows still in the added state, and UpdateViaDataSet
                // inserts them.
                DatabaseCompleteFunc.FillBlankDataSet("SELECT * FROM " + sTableName + " WHERE 1 = 0;");
                DatabaseCompleteFunc.oDsUpdate.Merge(DatabaseCompleteFunc.ds);

                DatabaseCompleteFunc.UpdateViaDataSet();
                #endregion
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Inserting Master data before insertion: " + ex.Message);
                bInsert = false;
                sFail = ex.ToString();
            }
            return bInsert;
        }

        /// <summary>
        /// Function will read the database info of the update and remove the matching entry from the application database.
        /// </summary>
        /// <param name="sFail">Fail Fail</param>
        /// <returns></returns>
        public bool InsertDatabaseDetail(out string sFail)
        {
            // Reads the first row of tbl_DatabaseInfo in the update file. It then deletes, from
            // the complete database, the rows of the table named by that row's sInfo whose
            // uiInfoID equals that row's uiInfoID; only the first row is used. An empty info table
            // makes Rows[0] throw after the count is logged, so the method returns false with the
            // exception text in sFail.
            bool bInsert = false;
            try
            {
                DatabaseUpdateFunc.ds = DatabaseUpdateFunc.SelectData("SELECT * FROM tbl_DatabaseInfo;");

                oUtils.WriteToFile(DatabaseUpdateFunc.ds.Tables[0].Rows.Count.ToString());
                oUtils.WriteToFile(DatabaseUpdateFunc.ds.Tables[0].Rows[0]["sInfo"].ToString());

                int iInfoID = Convert.ToInt32(DatabaseUpdateFunc.ds.Tables[0].Rows[0]["uiInfoID"]);

                // sInfo is used as a quoted identifier, and doubling each double quote keeps it a
                // single name; for example, a"b becomes "a""b". iInfoID is an int, so it enters
                // the SQL as a plain number.
                DatabaseCompleteFunc.deleteData("DELETE FROM \"" + DatabaseUpdateFunc.ds.Tables[0].Rows[0]["sInfo"].ToString().Replace("\"", "\"\"") + "\" WHERE uiInfoID = " + iInfoID + ";");

                bInsert = true;
                sFail = "";
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Detail Insertion: " + ex.Message);
                sFail = ex.ToString();
            }
            return bInsert;
        }

        /// <summary>
        /// Function will convert byte array into list of ulong
        /// </summary>
        /// <param name="bArray">byte[] - Compressed list enteries.</param>
        /// <returns></returns>
        public static List<ulong> ByteArrayToList(byte[] bArray)
        {
            // Decodes a blob as consecutive 8-byte words in BitConverter's machine byte order,
            // read as signed and cast to ulong so all 64 bits are kept; a 16-byte blob gives two
            // values. A length that is not a multiple of 8 throws on the final partial word; that
            // is logged, and the whole words read so far are returned, so 20 bytes give two
            // values. A null array throws at bArray.Length before the try, so that exception
            // reaches the caller.
            Utils.CUtils oUtils = new Utils.CUtils();
            List<ulong> lstCRC = new List<ulong>(bArray.Length / 8);
            try
            {
                for (int i = 0; i < bArray.Length; i += 8)
                {
                    lstCRC.Add((UInt64)BitConverter.ToInt64(bArray, i));
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("error in byte array to list: " + ex.Message);
            }
            return lstCRC;
        }
        /// <summary>
        /// Decodes the same layout into a collection chosen by cGlobal.m_LoadConfiguration:
        /// BEST_APPLICATION_PERFORMANCE gives a HashSet, which drops repeats, and any other setting
        /// gives a List sorted ascending. For example, words 9, 3, 9 give the set {9, 3} or the
        /// list [3, 9, 9]. Convert.ChangeType throws when a word does not fit T, and the catch then
        /// returns the partial collection, unsorted in list mode. A null array returns null in list
        /// mode and an empty set in set mode.
        /// </summary>
        public static ICollection<T> GenByteArrayToList<T>(byte[] bArray)
        {
            Utils.CUtils oUtils = new Utils.CUtils();
            ICollection<T> lstCRC = null;
            try
            {
                if(cGlobal.m_LoadConfiguration == cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE)
                {
                    lstCRC = new HashSet<T>();
                }
                else
                {
                    lstCRC = new List<T>(bArray.Length / 8);
                }

                for (int i = 0; i < bArray.Length; i += 8)
                {
                    lstCRC.Add((T)Convert.ChangeType((ulong)BitConverter.ToInt64(bArray, i), typeof(T)));
                }

                // The type is compared exactly, so only the List branch is sorted.
                if (lstCRC.GetType() == typeof(List<T>))
                {
                    ((List<T>)(object)lstCRC).Sort();
                }

            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("error in byte array to list: " + ex.Message);
            }
            return lstCRC;
        }

        /// <summary>
        /// Function will return special list.
        /// </summary>
        /// <param name="sInput"></param>
        /// <returns></returns>
        public List<string> StringToListValue(string sInput)
        {
            // Splits on a literal comma and passes each part through oUtils.EncryptString, keeping
            // order and repeats; All with a lambda that always returns true serves only to visit
            // every part. Every string collection in this class holds entries in this form,
            // whichever database they came from. A null input makes Regex.Split throw inside the
            // try, so an empty list is returned.
            List<string> lstSp = new List<string>();
            try
            {
                string[] sArr = Regex.Split(sInput, ",");
                sArr.All(s =>
                {
                    lstSp.Add(oUtils.EncryptString(s.ToString()));
                    return true;
                });
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Error in string to listValue: " + ex.Message);
            }
            return lstSp;
        }

        /// <summary>
        /// Builds the same comma-split, EncryptString-mapped entries into a set or a sorted list,
        /// chosen by cGlobal.m_LoadConfiguration as in GenByteArrayToList, converting each entry to
        /// T with Convert.ChangeType. In list mode, parts that map to c and a give [a, c]. A null
        /// input throws inside the try and returns an empty collection of the chosen kind.
        /// </summary>
        public static ICollection<T> StringToList<T>(string sValue)
        {
            Utils.CUtils oUtils = new Utils.CUtils();
            ICollection<T> lstCRC = null;
            try
            {
                if (cGlobal.m_LoadConfiguration == cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE)
                {
                    lstCRC = new HashSet<T>();
                }
                else
                {
                    lstCRC = new List<T>();
                }

                string[] sArr = Regex.Split(sValue, ",");
                sArr.All(s =>
                {
                    lstCRC.Add((T)Convert.ChangeType(oUtils.EncryptString(s), typeof(T)));
                    return true;
                });

                if (lstCRC.GetType() == typeof(List<T>))
                {
                    ((List<T>)(object)lstCRC).Sort();
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile("Inserting into list: " + ex.Message);
            }
            return lstCRC;
        }

        #region Safe Table Functions
        /// <summary>
        /// Acts only when the update file has an AddonSafelist table whose uiID count is positive.
        /// In that case it empties that table in the database at sSafeAddonDbPath and then in the
        /// update file. It returns true whenever no exception occurs, including when nothing was
        /// done. The table name comes from EnumUtils.DescriptionValueOf, whereas most other methods
        /// here use the enum name.
        /// </summary>
        public bool CreateSafeAddonDatabase(string sSafeAddonDbPath)
        {
            bool status = false;
            try
            {
                if (DatabaseUpdateFunc.doesTableExist(ScanEngine.Core.EnumUtils.DescriptionValueOf(cEnums.eDbType.AddonSafelist)) && DatabaseUpdateFunc.getCount(ScanEngine.Core.EnumUtils.DescriptionValueOf(cEnums.eDbType.AddonSafelist), "uiID") > 0)
                {
                    // This third helper exists only for the call, so the two shared fields keep
                    // their bindings.
                    Data.cSQliteFunction DatabaseFunc_ = new Data.cSQliteFunction(string.Format("Data Source={0};Pooling=True;Max Pool Size=100;Default IsolationLevel=Serializable", sSafeAddonDbPath));
                    DatabaseFunc_.deleteData(string.Format("DELETE FROM {0};", ScanEngine.Core.EnumUtils.DescriptionValueOf(cEnums.eDbType.AddonSafelist)));

                    DatabaseUpdateFunc.deleteData(string.Format("DELETE FROM {0};", ScanEngine.Core.EnumUtils.DescriptionValueOf(cEnums.eDbType.AddonSafelist)));
                }

                status = true;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("CreateSafeAddonDatabase : {0}", ex.Message));
            }
            return status;
        }

        /// <summary>
        /// Function will drop the table if it exists and create it again in the complete DB
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oDbTypeTable"></param>
        /// <returns></returns>
        public bool CreateTableInCompDB<T>(cEnums.eDbType oDbTypeTable)
        {
            // Rebuilds the table named after the enum member in the complete database, with uiID
            // as the integer primary key and one value column: sValue VARCHAR when T is string,
            // and ulCRC64 BIGINT for any other T. Any existing rows are lost. Failures return
            // false without being logged.
            bool status = false;
            try
            {
                if (DatabaseCompleteFunc.doesTableExist(oDbTypeTable.ToString()))
                {
                    DatabaseCompleteFunc.deleteData(string.Format("DROP TABLE IF EXISTS {0};", oDbTypeTable.ToString()));
                }
                // For example, a ulong call on table X issues CREATE TABLE X (uiID integer NOT
                // NULL,ulCRC64 BIGINT NOT NULL, CONSTRAINT X_pk PRIMARY KEY (uiID)).
                DatabaseCompleteFunc.deleteData(string.Format("CREATE TABLE {0} (uiID integer NOT NULL,{1}, CONSTRAINT {0}_pk PRIMARY KEY (uiID));", oDbTypeTable.ToString(), (typeof(T) == typeof(string)) ? "sValue VARCHAR NOT NULL" : "ulCRC64 BIGINT NOT NULL"));
                status = true;
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        
        /// <summary>
        /// Function will Delete table in complete DB
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="oDbTypeTable"></param>
        /// <returns></returns>
        public bool DeleteTableInCompDB<T>(string oDbTypeTable)
        {
            // Empties the named table in the complete database but keeps its definition. A missing
            // table is not an error, so true means the table is either absent or now empty.
            // Failures are logged and return false.
            bool status = false;
            try
            {
                if (DatabaseCompleteFunc.doesTableExist(oDbTypeTable.ToString()))
                {
                    DatabaseCompleteFunc.deleteData(string.Format("DELETE FROM {0};", oDbTypeTable.ToString()));
                }
                status = true;
            }
            catch (Exception ex)
            {
                status = false;
                oUtils.WriteToFile(ex.Message);
            }
            return status;
        }
        #endregion
        #endregion

        
    }
}
