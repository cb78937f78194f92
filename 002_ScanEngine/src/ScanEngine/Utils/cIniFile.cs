using System;
using System.Collections.Generic;
using System.IO;

namespace ScanEngine.Utils
{
    /// <summary>
    /// Reads an ini file: "[section]" lines, "key=value" lines and ";" comment lines. Section and
    /// key names are matched without regard to case, as the Windows profile functions do. A
    /// missing file reads as empty.
    /// </summary>
    public class cIniFile
    {
        private readonly List<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();

        public cIniFile(string sIniPath)
        {
            if (!File.Exists(sIniPath))
                return;
            List<KeyValuePair<string, string>> current = null;
            foreach (string sRawLine in File.ReadAllLines(sIniPath))
            {
                string sLine = sRawLine.Trim();
                if (sLine.Length == 0 || sLine.StartsWith(";"))
                    continue;
                if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                {
                    string sName = sLine.Substring(1, sLine.Length - 2).Trim();
                    current = this.FindSection(sName);
                    if (current == null)
                    {
                        current = new List<KeyValuePair<string, string>>();
                        this.sections.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(sName, current));
                    }
                }
                else if (current != null && sLine.IndexOf('=') > 0)
                {
                    int nIndex = sLine.IndexOf('=');
                    current.Add(new KeyValuePair<string, string>(sLine.Substring(0, nIndex).Trim(), sLine.Substring(nIndex + 1).Trim()));
                }
            }
        }

        private List<KeyValuePair<string, string>> FindSection(string sSection)
        {
            foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> section in this.sections)
            {
                if (string.Equals(section.Key, sSection, StringComparison.OrdinalIgnoreCase))
                    return section.Value;
            }
            return null;
        }

        /// <summary>
        /// Section names in file order.
        /// </summary>
        public string[] GetSectionNames()
        {
            return this.sections.ConvertAll(x => x.Key).ToArray();
        }

        /// <summary>
        /// The entries of the section in file order; a key written twice is listed twice. Empty
        /// for a missing section.
        /// </summary>
        public List<KeyValuePair<string, string>> GetSectionValuesAsList(string sSection)
        {
            List<KeyValuePair<string, string>> section = this.FindSection(sSection);
            return section == null ? new List<KeyValuePair<string, string>>() : new List<KeyValuePair<string, string>>(section);
        }

        /// <summary>
        /// Value of the key in the section, with surrounding quotes removed; the first entry counts
        /// when a key is written twice. Empty when the key is missing.
        /// </summary>
        public string IniReadValue(string sSection, string sKey)
        {
            List<KeyValuePair<string, string>> section = this.FindSection(sSection);
            if (section != null)
            {
                foreach (KeyValuePair<string, string> entry in section)
                {
                    if (string.Equals(entry.Key, sKey, StringComparison.OrdinalIgnoreCase))
                    {
                        string sValue = entry.Value;
                        if (sValue.Length > 1 && ((sValue.StartsWith("\"") && sValue.EndsWith("\"")) || (sValue.StartsWith("'") && sValue.EndsWith("'"))))
                            sValue = sValue.Substring(1, sValue.Length - 2);
                        return sValue;
                    }
                }
            }
            return string.Empty;
        }
    }
}
