/*
 * Loads localized UI strings from INI files into the shared table cGlobal.dicResColl and serves
 * them through LoadString, which fills in placeholders. It also loads malware categories into
 * cGlobal.Category. Each instance reads the INI chosen by its constructor. LoadStringsFromIni must
 * run before LoadString or SetPhoneNo, because those only read or patch keys already in the table.
 * The CreateOtherLanguage and AddMissingString methods build or patch per-language files from .lng
 * files under relative folders, taking the keys from one section of the instance's INI and the
 * values from a matching source .ini.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ScanEngine.Utils;
using System.IO;

namespace ScanEngine.Core
{
    /// <summary>
    /// Holds no state of its own apart from the two readonly fields set in a constructor and the
    /// static dict shared by all instances.
    /// </summary>
    public class cResourceManager
    {
        /// <summary>
        /// Reads the fixed resource INI named by cStrings.RCP_INI in the application's startup
        /// folder.
        /// </summary>
        public cResourceManager()
        {
            this.cUtils = new CUtils();
            this.iniFile = new cIniFile(Path.Combine(Application.StartupPath, cStrings.RCP_INI));
        }
        /// <summary>
        /// Reads the INI named by the language settings, also in the startup folder; a null
        /// argument throws before either field is set.
        /// </summary>
        public cResourceManager(cLanguageSettings oLanguageSettings)
        {
            this.cUtils = new CUtils();
            this.iniFile = new cIniFile(Path.Combine(Application.StartupPath, oLanguageSettings.IniName));
        }

        #region statc variable declaration

        /// <summary>
        /// Static, so it is shared across instances and keeps growing with each ShiftString call;
        /// no other member in this class reads it.
        /// </summary>
        static Dictionary<string, string> dict = new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// Always reads the RCP INI in the startup folder, whichever INI this instance was built
        /// with. Within one section, GroupBy keeps the first value per key. Union compares whole
        /// key/value pairs, so the same key with equal values in two sections collapses to one
        /// pair, but with different values both pairs survive and ToDictionary throws
        /// ArgumentException.
        /// </summary>
        public void ShiftString()
        {
            cIniFile i = new cIniFile(Path.Combine(Application.StartupPath, cStrings.RCP_INI));

            foreach (string s in i.GetSectionNames())
            {
                dict = dict.Union(i.GetSectionValuesAsList(s).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
            }
        }
        readonly CUtils cUtils;
        readonly cIniFile iniFile;
        /// <summary>
        /// Merges every section of this instance's INI into cGlobal.dicResColl, then patches the
        /// support phone strings. It returns true even when loading fails; failures are only
        /// logged.
        /// </summary>
        public bool LoadStringsFromIni()
        {
            try
            {

                foreach (string s in iniFile.GetSectionNames())
                {
                    // The inner try lets a failing section be logged and skipped while later
                    // sections still load.
                    try
                    {
                        // Keys are uppercased on load, so LoadString uppercases its argument
                        // before lookup. GroupBy keeps the first entry per key within one section,
                        // and a key already in the table takes the value from this section.
                        cGlobal.dicResColl = iniFile.GetSectionValuesAsList(s).GroupBy(x => x.Key.ToUpper()).Select(y => new KeyValuePair<string, string>(y.Key, y.First().Value))
                            .Concat(cGlobal.dicResColl).GroupBy(x => x.Key).ToDictionary(g => g.Key, g => g.First().Value);
                    }
                    catch (Exception ex)
                    {
                        this.cUtils.WriteToFile(string.Format("Failed to read into the collection from INI. Error: {0}", ex.Message));
                    }
                }

                // The returned object is converted with ToString, so a null result throws here and
                // lands in the outer catch, leaving the strings loaded but the phone entries
                // unpatched.
                string PhoneNo = cGlobal.GetTechSupLnNumFrmDB().ToString();
                // Only the "ko" language takes the second number; "pt-BR" and every other language
                // use the first.
                if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv == "ko")
                {
                    PhoneNo = cGlobal.GetTechSupLnNum2FrmDB().ToString();
                }

                if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv == "pt-BR")
                {
                    PhoneNo = cGlobal.GetTechSupLnNumFrmDB().ToString();
                }

                // The DESC_1 check guards only the first key; the indexer on DESC_2 adds that key
                // if it is absent.
                if (!String.IsNullOrEmpty(PhoneNo))
                {
                    if (cGlobal.dicResColl.ContainsKey("WC_TBLK_UNINST_DOUBT_DESC_1"))
                    {
                        // DESC_1 becomes a fixed prefix followed by the number, and DESC_2 the
                        // bare number. LoadString substitutes these values wherever the key names
                        // appear inside other strings.
                        cGlobal.dicResColl["WC_TBLK_UNINST_DOUBT_DESC_1"] = "<HMNG 1: 고객 센터 문의 시> " + PhoneNo;
                        cGlobal.dicResColl["WC_TBLK_UNINST_DOUBT_DESC_2"] = PhoneNo;
                    }
                }
            }
            catch (Exception ex)
            {
                this.cUtils.WriteToFile(string.Format("Failed to read into the collection from INI. Error: {0}", ex.Message));
            }
            return true;
        }

        /// <summary>
        /// Applies the same patch as LoadStringsFromIni but always with the first number, with no
        /// language check. It does nothing when the number or the table is null or when DESC_1 is
        /// missing.
        /// </summary>
        public static void SetPhoneNo()
        {
            object phoneNo = cGlobal.GetTechSupLnNumFrmDB();
            if (phoneNo != null)
            {
                string PhoneNo = phoneNo.ToString();
                if (!String.IsNullOrEmpty(PhoneNo) && cGlobal.dicResColl != null && cGlobal.dicResColl.ContainsKey("WC_TBLK_UNINST_DOUBT_DESC_1") == true)
                {
                    cGlobal.dicResColl["WC_TBLK_UNINST_DOUBT_DESC_1"] = "<HMNG 1: 고객 센터 문의 시> " + PhoneNo;
                    cGlobal.dicResColl["WC_TBLK_UNINST_DOUBT_DESC_2"] = PhoneNo;
                }
            }
        }
        /// <summary>
        /// For each .lng in ./CreateLang/RCP, writes an .ini beside it whose SecuritySettings
        /// section holds, for every key of that section in this instance's INI, the value found in
        /// a source .ini for the same language. Relative paths resolve against the current
        /// directory, not the startup folder.
        /// </summary>
        public void CreateOtherLanguageFROMRCP_INI()
        {
            #region read the defaul RCP.ini

            string[] sectionArray = this.iniFile.GetSectionNames();
            Dictionary<string, string> dictEn = new Dictionary<string, string>();

            foreach (string section in sectionArray)
            {
                // The section name comparison is case-sensitive; no other section contributes
                // keys.
                if (section == "SecuritySettings")
                {
                    dictEn = dictEn.Union(this.iniFile.GetSectionValuesAsList(section).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
                }
            }

            #endregion
            foreach (var path in Directory.GetFiles("./CreateLang/RCP", "*.lng"))
            {
                Dictionary<string, string> dictnew = new Dictionary<string, string>();
                var path1 = Path.GetFileNameWithoutExtension(path);
                // The prefix ends at the first dot of the name without extension, e.g.
                // "fr.rcp.lng" gives "fr.rcp" and then "fr". A name with no dot makes IndexOf
                // return -1, and Substring throws ArgumentOutOfRangeException.
                path1 = path1.Substring(0, path1.IndexOf("."));
                // The first .ini in the same folder starting with that prefix, other than the one
                // built from this .lng and those of a longer prefix of another .lng, is the source
                // of translations; if there is none, First throws and the remaining files are not
                // processed.
                cIniFile i = new cIniFile(FindSourceIni("./CreateLang/RCP", path, path1));
                string[] sections = i.GetSectionNames();
                dictnew = new Dictionary<string, string>();
                foreach (string section in sections)
                {
                    // Values from all sections of the source are merged; a key that appears in two
                    // sections with different values makes ToDictionary throw.
                    dictnew = dictnew.Distinct().Union(i.GetSectionValuesAsList(section).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
                }
                var pathnew = new Dictionary<string, string>();
                // The predicate always returns true, so All visits every key; it only collects
                // keys that the source translates. Keys with no translation are not written and
                // keep whatever the copied .lng text holds.
                bool chk = dictEn.All(x =>
                {
                    if (dictnew.ContainsKey(x.Key))
                    {
                        pathnew.Add(x.Key, dictnew[x.Key]);
                    }
                    return true;
                });


                string newfilename = path.Replace(".lng", ".ini");

                // The copy happens only once, so a rerun writes into the existing .ini and keeps
                // its other content.
                if (!File.Exists(newfilename))
                    File.Copy(path, newfilename);

                foreach (var kvpair in pathnew)
                {
                    cWin32APIs.IniWriteValue("SecuritySettings", kvpair.Key, kvpair.Value, newfilename);
                }
            }
        }
        /// <summary>
        /// Picks the translation source for a .lng: the first file matching prefix*.ini, in
        /// GetFiles order, that is neither the .ini built from this .lng nor one starting with a
        /// longer .lng prefix. For example, with "pt.a.lng" and "pt-BR.a.lng" and prefix "pt", both
        /// "pt.a.ini" and "pt-BR.a.ini" are skipped. If nothing is left, First throws
        /// InvalidOperationException.
        /// </summary>
        private static string FindSourceIni(string folder, string lngPath, string prefix)
        {
            string[] langs = Directory.GetFiles(folder, "*.lng").Select(p => Path.GetFileNameWithoutExtension(p)).Select(n => n.IndexOf(".") >= 0 ? n.Substring(0, n.IndexOf(".")) : n).ToArray();
            string ownIni = Path.GetFileName(lngPath).Replace(".lng", ".ini");
            return Directory.GetFiles(folder, prefix + "*.ini").First(f =>
                !string.Equals(Path.GetFileName(f), ownIni, StringComparison.OrdinalIgnoreCase)
                && !langs.Any(l => l.Length > prefix.Length && Path.GetFileName(f).StartsWith(l, StringComparison.OrdinalIgnoreCase)));
        }
        /// <summary>
        /// Same flow as the RCP variant, but the keys come from ADUXmlConfigSettings and the files
        /// come from ./CreateLang/ADU.
        /// </summary>
        public void CreateOtherLanguageFROMADU_INI()
        {
            #region read the defaul RCP.ini

            string[] sectionArray = this.iniFile.GetSectionNames();
            Dictionary<string, string> dictEn = new Dictionary<string, string>();

            foreach (string section in sectionArray)
            {
                if (section == "ADUXmlConfigSettings")
                {
                    dictEn = dictEn.Union(this.iniFile.GetSectionValuesAsList(section).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
                }
            }

            #endregion
            foreach (var path in Directory.GetFiles("./CreateLang/ADU", "*.lng"))
            {
                Dictionary<string, string> dictnew = new Dictionary<string, string>();
                var path1 = Path.GetFileNameWithoutExtension(path);
                path1 = path1.Substring(0, path1.IndexOf("."));
                cIniFile i = new cIniFile(FindSourceIni("./CreateLang/ADU", path, path1));
                string[] sections = i.GetSectionNames();
                dictnew = new Dictionary<string, string>();
                foreach (string section in sections)
                {
                    dictnew = dictnew.Distinct().Union(i.GetSectionValuesAsList(section).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
                }
                var pathnew = new Dictionary<string, string>();
                bool chk = dictEn.All(x =>
                {
                    if (dictnew.ContainsKey(x.Key))
                    {
                        pathnew.Add(x.Key, dictnew[x.Key]);
                    }
                    return true;
                });


                string newfilename = path.Replace(".lng", ".ini");

                if (!File.Exists(newfilename))
                    File.Copy(path, newfilename);

                foreach (var kvpair in pathnew)
                {
                    cWin32APIs.IniWriteValue("ADUXmlConfigSettings", kvpair.Key, kvpair.Value, newfilename);
                }
            }
        }
        /// <summary>
        /// Same flow over ./CreateLang/PB and PBSettings, except that keys with no translation are
        /// written with their value from this instance's INI.
        /// </summary>
        public void CreateOtherLanguageFROMPB_INI()
        {
            #region read the defaul RCP.ini

            string[] sectionArray = this.iniFile.GetSectionNames();
            Dictionary<string, string> dictEn = new Dictionary<string, string>();

            foreach (string section in sectionArray)
            {
                if (section == "PBSettings")
                {
                    dictEn = dictEn.Union(this.iniFile.GetSectionValuesAsList(section).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
                }
            }

            #endregion
            foreach (var path in Directory.GetFiles("./CreateLang/PB", "*.lng"))
            {
                Dictionary<string, string> dictnew = new Dictionary<string, string>();
                var path1 = Path.GetFileNameWithoutExtension(path);
                path1 = path1.Substring(0, path1.IndexOf("."));
                cIniFile i = new cIniFile(FindSourceIni("./CreateLang/PB", path, path1));
                string[] sections = i.GetSectionNames();
                dictnew = new Dictionary<string, string>();
                foreach (string section in sections)
                {
                    dictnew = dictnew.Distinct().Union(i.GetSectionValuesAsList(section).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
                }
                var pathnew = new Dictionary<string, string>();
                bool chk = dictEn.All(x =>
                {
                    if (dictnew.ContainsKey(x.Key))
                    {
                        pathnew.Add(x.Key, dictnew[x.Key]);
                    }
                    return true;
                });
                // Fills in what the first pass missed. For example, if PBSettings has keys A and B
                // and the source translates only A, A gets the translation and B gets the value
                // from this instance's INI, so every key is written.
                bool chk1 = dictEn.All(x =>
                {
                    if (!pathnew.ContainsKey(x.Key))
                    {
                        pathnew.Add(x.Key, x.Value);
                    }
                    return true;
                });

                string newfilename = path.Replace(".lng", ".ini");

                if (!File.Exists(newfilename))
                    File.Copy(path, newfilename);

                foreach (var kvpair in pathnew)
                {
                    cWin32APIs.IniWriteValue("PBSettings", kvpair.Key, kvpair.Value, newfilename);
                }
            }
        }
        /// <summary>
        /// Pushes only the WC_GEN_YES entry into each .lng under ./te, writing into the .lng
        /// itself, with no .ini copy.
        /// </summary>
        public void AddMissingStringFROMADU_INI()
        {
            #region read the defaul RCP.ini

            string[] sectionArray = this.iniFile.GetSectionNames();
            Dictionary<string, string> dictEn = new Dictionary<string, string>();

            foreach (string section in sectionArray)
            {
                if (section == "ADUXmlConfigSettings")
                {
                    dictEn = dictEn.Union(this.iniFile.GetSectionValuesAsList(section).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
                }
            }

            #endregion
            // Narrows the key set to the single key; if this instance's section lacks it, no file
            // is changed.
            dictEn = dictEn.Where(x => x.Key == "WC_GEN_YES").ToDictionary(x => x.Key, y => y.Value);
            foreach (var path in Directory.GetFiles("./te", "*.lng"))
            {
                Dictionary<string, string> dictnew = new Dictionary<string, string>();
                var path1 = Path.GetFileNameWithoutExtension(path);
                path1 = path1.Substring(0, path1.IndexOf("."));
                cIniFile i = new cIniFile(FindSourceIni("./CreateLang/ADU", path, path1));
                string[] sections = i.GetSectionNames();
                dictnew = new Dictionary<string, string>();
                foreach (string section in sections)
                {
                    dictnew = dictnew.Distinct().Union(i.GetSectionValuesAsList(section).GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(x => x.Key, y => y.Value);
                }
                var pathnew = new Dictionary<string, string>();
                bool chk = dictEn.All(x =>
                {
                    if (dictnew.ContainsKey(x.Key))
                        pathnew.Add(x.Key, dictnew[x.Key]);
                    return true;
                });

                foreach (var kvpair in pathnew)
                {
                    cWin32APIs.IniWriteValue("ADUXmlConfigSettings", kvpair.Key, kvpair.Value, path);
                }
            }
        }



        /// <summary>
        /// Reads malware_category.ini from the startup folder. Each value is split at its first '|'
        /// into a pair, e.g. "a|b|c" gives ("a", "b|c"), and values without '|' are skipped. An
        /// exception from Add stops the whole load and is logged; entries added before it remain.
        /// Always returns true.
        /// </summary>
        public bool LoadCategoryFromIni()
        {
            try
            {
                cIniFile i = new cIniFile(Path.Combine(Application.StartupPath, "malware_category.ini"));
                string[] sections = i.GetSectionNames();

                foreach (string section in sections)
                {
                    i.GetSectionValuesAsList(section).ForEach(x =>
                    {
                        if (x.Value.IndexOf("|") != -1)
                        {
                            cGlobal.Category.Add(x.Key, new KeyValuePair<string, string>(x.Value.Substring(0, x.Value.IndexOf("|")), x.Value.Substring(x.Value.IndexOf("|") + 1)));
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                this.cUtils.WriteToFile(string.Format("Failed to read into the collection from INI. Error: {0}", ex.Message));
            }
            return true;
        }



        /// <summary>
        /// Sets the new keys into ini
        /// </summary>
        public void WriteNewINI()
        {
            // An INI with no sections makes sectionArray[0] throw IndexOutOfRangeException.
            string[] sectionArray = this.iniFile.GetSectionNames();
            foreach (var dic in cGlobal.dicResColl)
            {
                // The section name comes from this instance's INI, but the file written is always
                // the RCP INI in the startup folder; every table entry goes into that one section.
                cWin32APIs.IniWriteValue(sectionArray[0], dic.Key, dic.Value, Path.Combine(Application.StartupPath, cStrings.RCP_INI));
            }
        }

        /// <summary>
        /// Uppercases the key to match how LoadStringsFromIni stores keys, so a null key throws
        /// NullReferenceException. Placeholders are replaced in a fixed order: the product
        /// placeholder from cGlobal, &lt;Platform&gt; removed, two fixed names, then the two phone
        /// key names replaced by their table values. These checks are case-sensitive.
        /// </summary>
        public static string LoadString(string sKey)
        {
            sKey = sKey.ToUpper();

            if (cGlobal.dicResColl.ContainsKey(sKey))
            {
                string s = cGlobal.dicResColl[sKey];
                if (s.IndexOf("<PRODUCT>") != -1)
                {
                    s = s.Replace("<PRODUCT>", cGlobal.GetProductNameFromDesc());
                }

                if (s.IndexOf("<Platform>") != -1)
                {
                    s = s.Replace("<Platform>", "");
                }

                if (s.IndexOf("<ProdName>") != -1)
                {
                    s = s.Replace("<ProdName>", "Fenvonix Server");
                }

                if (s.IndexOf("<CompanyName>") != -1)
                {
                    s = s.Replace("<CompanyName>", "Fenvonix");
                }

                if (s.IndexOf("WC_TBLK_UNINST_DOUBT_DESC_1") != -1)
                {
                    // If a string contains the DESC_1 or DESC_2 key name but that key is not in
                    // the table, the indexer throws KeyNotFoundException.
                    s = s.Replace("WC_TBLK_UNINST_DOUBT_DESC_1", cGlobal.dicResColl["WC_TBLK_UNINST_DOUBT_DESC_1"]);
                }

                if (s.IndexOf("WC_TBLK_UNINST_DOUBT_DESC_2") != -1)
                {
                    s = s.Replace("WC_TBLK_UNINST_DOUBT_DESC_2", cGlobal.dicResColl["WC_TBLK_UNINST_DOUBT_DESC_2"]);
                }
                return s;
            }
            else
            {
                // A missing key returns this marker instead of null, so callers always get a
                // displayable string.
                return "WC_MISC_STRING_NOT_FOUND";
            }
        }
    }
}
