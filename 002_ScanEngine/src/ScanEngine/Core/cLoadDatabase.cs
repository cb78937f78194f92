using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ScanEngine.Data;
using ScanEngine.Utils;

namespace ScanEngine.Core
{
    /// <summary>
    /// Reads the definition databases and turns the scan's result sets into the final list.
    /// Each definition type has its own database file (EnumUtils.DBFileNameValueOf) holding a table
    /// named after the type: uiID is the spyware id, and the signatures of that spyware are either
    /// ulCRC64, the checksums packed 8 bytes each, or sValue, the comma-joined strings in the form
    /// CUtils.EncryptString stores them.
    /// </summary>
    public class cLoadDatabase
    {
        public delegate void delLoadResultProgress(cFoundItems oFoundItem);

        /// <summary>
        /// Raised for every found item of a result set that is loaded.
        /// </summary>
        public static event delLoadResultProgress oShowResultProgress;

        private CUtils oUtils = new CUtils();
        private string m_sDatabasePath;

        /// <summary>
        /// Folder of the definition databases; the installation's database folder until set.
        /// </summary>
        public string DatabasePath
        {
            get { return string.IsNullOrEmpty(m_sDatabasePath) ? cGlobal.InstallationPath : m_sDatabasePath; }
            set { m_sDatabasePath = value; }
        }

        /// <summary>
        /// Fills oCollection with one entry per signature of the type: Value is the signature, NId
        /// the spyware id and NSpyware all signatures of that spyware. A null collection is
        /// created in the kind the load configuration asks for. Returns false when the database
        /// cannot be read.
        /// </summary>
        public bool LoadData<T>(ref ICollection<cMalwareInfo<T>> oCollection, cEnums.eDbType eDbType)
        {
            try
            {
                cSQliteFunction oSqlite = new cSQliteFunction();
                oSqlite.CreateConnection(DatabasePath, EnumUtils.DBFileNameValueOf(eDbType), false, false);
                DataSet ds = oSqlite.SelectData("SELECT * FROM " + eDbType);
                if (oCollection != null)
                    oCollection.Clear();
                else
                {
                    if (cGlobal.LoadConfiguration.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
                        oCollection = new HashSet<cMalwareInfo<T>>();
                    else
                        oCollection = new List<cMalwareInfo<T>>(ds.Tables[0].Rows.Count);
                }
                foreach (DataRow oRow in ds.Tables[0].Rows)
                {
                    int nId = Convert.ToInt32(oRow[0]);
                    List<T> lstSignatures = typeof(T) == typeof(string)
                        ? Convert.ToString(oRow[1]).Split(',').Select(s => (T)(object)oUtils.EncryptString(s)).ToList()
                        : BytesToChecksums(oRow[1]).Select(n => (T)(object)n).ToList();
                    foreach (T oSignature in lstSignatures)
                        oCollection.Add(new cMalwareInfo<T> { NId = nId, Value = oSignature, NSpyware = lstSignatures });
                }
                ds.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cLoadDatabase.LoadData({0}): {1}", eDbType, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// The checksums of a ulCRC64 value: packed bytes, or a single number.
        /// </summary>
        private static IEnumerable<ulong> BytesToChecksums(object oValue)
        {
            byte[] arrBytes = oValue as byte[];
            if (arrBytes == null)
            {
                yield return (ulong)Convert.ToInt64(oValue);
                yield break;
            }
            for (int i = 0; i + 8 <= arrBytes.Length; i += 8)
                yield return BitConverter.ToUInt64(arrBytes, i);
        }

        /// <summary>
        /// Makes the result set of one type ready for the final list and reports each of its found
        /// items. A null set becomes an empty one.
        /// </summary>
        public static void LoadResultSetArray<T>(ref Dictionary<T, List<cFoundItems>> oResultSet, cEnums.eDbType eDbType)
        {
            if (oResultSet == null)
                oResultSet = new Dictionary<T, List<cFoundItems>>();
            foreach (cFoundItems oFoundItem in oResultSet.Values.SelectMany(x => x))
            {
                if (oShowResultProgress != null)
                    oShowResultProgress(oFoundItem);
            }
        }

        /// <summary>
        /// Adds the found items of a result set to the final list, one entry per spyware name.
        /// </summary>
        public static void CreateFinalList<T>(Dictionary<T, List<cFoundItems>> oResultSet, ref Dictionary<string, List<cFoundItems>> dFinalResultList)
        {
            if (dFinalResultList == null)
                dFinalResultList = new Dictionary<string, List<cFoundItems>>();
            foreach (cFoundItems oFoundItem in oResultSet.Values.SelectMany(x => x))
            {
                string sName = oFoundItem.SpywareName ?? string.Empty;
                if (!dFinalResultList.ContainsKey(sName))
                    dFinalResultList.Add(sName, new List<cFoundItems>());
                dFinalResultList[sName].Add(oFoundItem);
            }
        }
    }
}
