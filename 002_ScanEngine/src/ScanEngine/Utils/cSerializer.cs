using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using ScanEngine.Core;

namespace ScanEngine.Utils
{
    /// <summary>
    /// Saves and loads the definition caches (binary, one "&lt;eDbType&gt;.old" file per type in
    /// the database folder, which a complete database install or a rebuild deletes) and the scan
    /// logs (XML).
    /// </summary>
    public class cSerializer
    {
        private readonly CUtils oUtils = new CUtils();

        private string GetCachePath(cEnums.eDbType oDbType)
        {
            return Path.Combine(this.oUtils.GetDatabasePath(), oDbType.ToString() + ".old");
        }

        /// <summary>
        /// Fills the collection from the cache of the type (a null collection becomes a list).
        /// False when the database is new (the cache is out of date), when there is no cache, or
        /// when it cannot be read.
        /// </summary>
        public bool DeserializeData<T>(ref ICollection<T> oCollection, cEnums.eDbType oDbType, bool bDatabaseNew)
        {
            try
            {
                string sPath = this.GetCachePath(oDbType);
                if (bDatabaseNew || !File.Exists(sPath))
                    return false;
                List<T> oItems;
                using (FileStream oStream = File.OpenRead(sPath))
                {
                    oItems = (List<T>)new BinaryFormatter().Deserialize(oStream);
                }
                if (oCollection == null)
                {
                    oCollection = oItems;
                }
                else
                {
                    oCollection.Clear();
                    foreach (T oItem in oItems)
                        oCollection.Add(oItem);
                }
                return true;
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("cSerializer::DeserializeData {0} -> {1}", oDbType, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Writes the collection as the cache of the type.
        /// </summary>
        public void SerializeData<T>(ref ICollection<T> oCollection, cEnums.eDbType oDbType)
        {
            try
            {
                using (FileStream oStream = File.Create(this.GetCachePath(oDbType)))
                {
                    new BinaryFormatter().Serialize(oStream, new List<T>(oCollection));
                }
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("cSerializer::SerializeData {0} -> {1}", oDbType, ex.Message));
            }
        }

        /// <summary>
        /// Loads the definitions of the type from the database and writes them as its cache.
        /// </summary>
        public void SerializeDataFromDB<T>(cEnums.eDbType oDbType)
        {
            Dictionary<int, List<T>> oSafeCollection = null;
            this.SerializeDataFromDB<T>(oDbType, ref oSafeCollection);
        }

        /// <summary>
        /// Loads the definitions of the type from the database, leaves out the safe (whitelisted)
        /// values of oSafeCollection (entries whose Value is safe, and safe values in NSpyware),
        /// and writes the rest as the cache of the type.
        /// </summary>
        public void SerializeDataFromDB<T>(cEnums.eDbType oDbType, ref Dictionary<int, List<T>> oSafeCollection)
        {
            try
            {
                ICollection<cMalwareInfo<T>> oCollection = new List<cMalwareInfo<T>>();
                if (!new cLoadDatabase().LoadData<T>(ref oCollection, oDbType))
                    return;
                if (oSafeCollection != null && oSafeCollection.Count > 0)
                {
                    HashSet<T> oSafe = new HashSet<T>(oSafeCollection.Values.SelectMany(x => x));
                    oCollection = oCollection.Where(x => !oSafe.Contains(x.Value)).ToList();
                    foreach (cMalwareInfo<T> oInfo in oCollection.Where(x => x.NSpyware != null))
                        oInfo.NSpyware = oInfo.NSpyware.Where(x => !oSafe.Contains(x)).ToList();
                }
                this.SerializeData<cMalwareInfo<T>>(ref oCollection, oDbType);
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("cSerializer::SerializeDataFromDB {0} -> {1}", oDbType, ex.Message));
            }
        }

        /// <summary>
        /// Writes the dictionary as an XML file: one Entry element per pair, holding the key and
        /// the value as XmlSerializer writes them. A bare file name (frmMain's log name) is a file
        /// in the user log folder: a scan log, with LogFileExtension added, where
        /// SaveLastScanLogDetails looks for it, or with its ".xml" the log sender's upload, where
        /// cServiceManager.SendLogViaWebService looks for it.
        /// </summary>
        public void SerializeToXML<TKey, TValue>(Dictionary<TKey, TValue> oDictionary, string sFilePath)
        {
            try
            {
                if (Path.GetFileName(sFilePath) == sFilePath)
                {
                    sFilePath = Path.Combine(this.oUtils.getUserAppDataLogPath(), sFilePath);
                    if (Path.GetExtension(sFilePath) == string.Empty)
                        sFilePath += cGlobal.LogFileExtension;
                }
                XmlSerializer oKeySerializer = new XmlSerializer(typeof(TKey));
                XmlSerializer oValueSerializer = new XmlSerializer(typeof(TValue));
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                using (XmlWriter oWriter = XmlWriter.Create(sFilePath, new XmlWriterSettings { Indent = true }))
                {
                    oWriter.WriteStartElement("Dictionary");
                    foreach (KeyValuePair<TKey, TValue> oPair in oDictionary)
                    {
                        oWriter.WriteStartElement("Entry");
                        oKeySerializer.Serialize(oWriter, oPair.Key, ns);
                        oValueSerializer.Serialize(oWriter, oPair.Value, ns);
                        oWriter.WriteEndElement();
                    }
                    oWriter.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("cSerializer::SerializeToXML {0} -> {1}", sFilePath, ex.Message));
            }
        }

        /// <summary>
        /// Adds the pairs of an XML file written by SerializeToXML to the dictionary (a null
        /// dictionary is created). False when the file is missing or cannot be read.
        /// </summary>
        public bool DeserializeFromXML<TKey, TValue>(ref Dictionary<TKey, TValue> oDictionary, string sFilePath)
        {
            try
            {
                if (!File.Exists(sFilePath))
                    return false;
                if (oDictionary == null)
                    oDictionary = new Dictionary<TKey, TValue>();
                XmlSerializer oKeySerializer = new XmlSerializer(typeof(TKey));
                XmlSerializer oValueSerializer = new XmlSerializer(typeof(TValue));
                using (XmlReader oReader = XmlReader.Create(sFilePath, new XmlReaderSettings { IgnoreWhitespace = true, DtdProcessing = DtdProcessing.Prohibit }))
                {
                    oReader.MoveToContent();
                    if (oReader.IsEmptyElement)
                        return true;
                    oReader.ReadStartElement("Dictionary");
                    while (oReader.IsStartElement("Entry"))
                    {
                        oReader.ReadStartElement("Entry");
                        TKey oKey = (TKey)oKeySerializer.Deserialize(oReader);
                        TValue oValue = (TValue)oValueSerializer.Deserialize(oReader);
                        oReader.ReadEndElement();
                        oDictionary[oKey] = oValue;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("cSerializer::DeserializeFromXML {0} -> {1}", sFilePath, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// The object as XML text without an XML declaration, or null if it cannot be serialized.
        /// </summary>
        public string SerializeObjectToXML(object oItem, bool bIndent)
        {
            try
            {
                XmlSerializer oSerializer = new XmlSerializer(oItem.GetType());
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                using (StringWriter oText = new StringWriter())
                {
                    using (XmlWriter oWriter = XmlWriter.Create(oText, new XmlWriterSettings { OmitXmlDeclaration = true, Indent = bIndent }))
                    {
                        oSerializer.Serialize(oWriter, oItem, ns);
                    }
                    return oText.ToString();
                }
            }
            catch (Exception ex)
            {
                this.oUtils.WriteToFile(string.Format("cSerializer::SerializeObjectToXML -> {0}", ex.Message));
                return null;
            }
        }
    }
}
