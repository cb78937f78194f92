using System;
using System.Xml.Serialization;

namespace ScanEngine.Core
{
    /// <summary>
    /// One detected item. The scan engine fills it, the result screens show it, the cleaner and
    /// the quarantine act on it, and scan logs store it (XML, see cSerializer.SerializeToXML).
    /// Meaning of the values by area: files and folders: Value_1 path, Value_2 MD5 or hash,
    /// Value_3 file signature, Value_4 MD5 of the file, Value_5 digital signature text;
    /// registry: Value_1 hive, Value_2 subkey, Value_3 value name, Value_4 subkey value name,
    /// Value_5 value data.
    /// </summary>
    [Serializable]
    public class cFoundItems
    {
        public cFoundItems()
        {
        }

        public cFoundItems(string sValue1, string sValue2, string sValue3, string sDisplayValue, cEnums.eDbType oFoundType, cEnums.ePackedType oPackedType)
        {
            this.Value_1 = sValue1;
            this.Value_2 = sValue2;
            this.Value_3 = sValue3;
            this.DisplayValue = sDisplayValue;
            this.FoundType = oFoundType;
            this.PackedType = oPackedType;
        }

        public string Value_1 { get; set; }

        public string Value_2 { get; set; }

        public string Value_3 { get; set; }

        public string Value_4 { get; set; }

        public string Value_5 { get; set; }

        /// <summary>
        /// Text shown for the item in the result lists.
        /// </summary>
        public string DisplayValue { get; set; }

        public int SpywareId { get; set; }

        public string SpywareName { get; set; }

        /// <summary>
        /// Threat_Level of the definition (cEnums.eThreatLevel as a number). Scan logs store it as
        /// ThreatSeverity, which CUtils.GenerateFinalLogXML turns into the level name.
        /// </summary>
        [XmlElement("ThreatSeverity")]
        public int ThreatLevel { get; set; }

        public int Category { get; set; }

        public cEnums.eScanArea FoundArea { get; set; }

        public cEnums.eDbType FoundType { get; set; }

        public cEnums.ePackedType PackedType { get; set; }

        /// <summary>
        /// Scan logs store it as Action, which CUtils.GenerateFinalLogXML looks up in
        /// cGlobal.dActions.
        /// </summary>
        [XmlElement("Action")]
        public cEnums.eActionType ActionPerformed { get; set; }

        public cEnums.eActionToPerform ActionToPerform { get; set; }

        public cEnums.eRestartType RebootType { get; set; }

        public cEnums.eWindowsSettingSection WindowsSettingSection { get; set; }

        public bool IsParentId { get; set; }

        public bool ScanIn64View { get; set; }

        public bool UIListViewRemoveItem { get; set; }

        public cEnums.eActionType cStatus
        {
            get { return this.ActionPerformed; }
        }

        public bool IsOptionalSpyware
        {
            get { return this.ThreatLevel == (int)cEnums.eThreatLevel.Optional; }
        }

        /// <summary>
        /// Location of the item on disk (the path of a file or folder item).
        /// </summary>
        public string sLocation
        {
            get { return this.Value_1; }
        }

        public enuObjectType Type
        {
            get
            {
                switch (this.FoundArea)
                {
                    case cEnums.eScanArea.Memory:
                        return enuObjectType.Process;
                    case cEnums.eScanArea.Registry:
                    case cEnums.eScanArea.RegistryValueData:
                    case cEnums.eScanArea.WindowsSettings:
                        return enuObjectType.Registry;
                    default:
                        return enuObjectType.File;
                }
            }
        }

        /// <summary>
        /// Items are equal when they are found at the same place (area, type, Value_1 to Value_3),
        /// as the registry scan's duplicate checks (Contains on items not yet named) and
        /// frmMain.CompareCurrentLogWithOldLogs (Except on the items of two scan logs) expect.
        /// </summary>
        public override bool Equals(object obj)
        {
            cFoundItems oOther = obj as cFoundItems;
            return oOther != null && oOther.FoundArea == this.FoundArea && oOther.FoundType == this.FoundType
                && oOther.Value_1 == this.Value_1 && oOther.Value_2 == this.Value_2 && oOther.Value_3 == this.Value_3;
        }

        public override int GetHashCode()
        {
            return string.Join("|", this.FoundArea, this.FoundType, this.Value_1, this.Value_2, this.Value_3).GetHashCode();
        }
    }
}
