/*
 * Loads localized strings from INI files into the shared cGlobal.dictResourceString table and
 * answers lookups from it with placeholder substitution. A constructor picks the INI file, either
 * a fixed name under the startup folder or the name from the language settings. LoadStringsFromIni
 * then merges every section of that file into the shared table and patches phone-number entries
 * from the company registry. LoadString reads the table back, so loading has to happen first. The
 * CreateOtherLanguage and AddMissingString methods copy values for keys from one section of the
 * current INI into per-language files found by a file pattern, LoadCategoryFromIni fills
 * cGlobal.PairSettings, and WriteNewINI writes the whole table back out.
 */
using System;
using System.Diagnostics;

using ScanEngine.Utils;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace ScanEngine.Core
{
    public class cResourceManager
    {
        /// <summary>
        /// Used only for writing error messages to a log file when a load fails.
        /// </summary>
        CUtils oCutil = null;
        /// <summary>
        /// INI file chosen by the constructor; every instance method reads its sections.
        /// </summary>
        cIniFile oIniFile = null;
        /// <summary>
        /// Static, so its contents are shared by all instances and persist between calls; in this
        /// class only ShiftString assigns it.
        /// </summary>
        static Dictionary<string, string> oOtherDictMaster = new Dictionary<string, string>();
        public cResourceManager()
        {
            // The default constructor opens a fixed INI file name in the application's startup
            // folder.
            oCutil = new CUtils();
            oIniFile = new cIniFile(Path.Combine(Application.StartupPath,
Decoding.StringDecoder.BQdsqcoyoFT(1424673965 ^ 1424674039)));
        }
        /// <summary>
        /// Opens the INI file named by the given language settings, under the application's startup
        /// folder.
        /// </summary>
        public cResourceManager(cLanguageSettings oLanguageSettings)
        {
            oCutil = new CUtils();
            oIniFile = new cIniFile(Path.Combine(Application.StartupPath, oLanguageSettings.IniName));
        }
        /// <summary>
        /// Merges all sections of a second INI file into oOtherDictMaster, adding to whatever
        /// earlier calls left there; within one section, only the first entry for each key is kept.
        /// </summary>
        public void ShiftString()
        {
            cIniFile oPbIniFile = new cIniFile(Path.Combine(Application.StartupPath,
Decoding.StringDecoder.BQdsqcoyoFT(1303942266 ^ 1303966018)));
            string[] ssects = oPbIniFile.GetSectionNames();
            foreach (string ssect in ssects)
            {
                // Union keeps a pair equal in key and value once. A key repeated in two sections
                // with different values throws out of this method, as there is no try/catch.
                oOtherDictMaster = oOtherDictMaster.Union(oPbIniFile.GetSectionValuesAsList(ssect)
.GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
            }  
        }

        /// <summary>
        /// Always returns true: both failure paths only log the message through oCutil.WriteToFile,
        /// so callers can't use the result to detect a failed load.
        /// </summary>
        public bool LoadStringsFromIni()
        {
            try
            {
                string[] sects = oIniFile.GetSectionNames();
                foreach (string sect in sects)
                {
                    // The try is per section, so one failing section is logged and the remaining
                    // sections still load. The table is replaced by a new dictionary for every
                    // section, so a reference to it taken earlier keeps the old contents.
                    try
                    {
                        // Keys are uppercased, and GroupBy keeps the first entry per key within one
                        // section, including keys that differ only in case. A key already in the
                        // table takes the value from this section.
                        cGlobal.dictResourceString = oIniFile.GetSectionValuesAsList(sect).
                            GroupBy(x => x.Key.ToUpper()).Select(y => new KeyValuePair<string, string>(y.Key, y.First().Value))
                            .Concat(cGlobal.dictResourceString).GroupBy(x => x.Key).ToDictionary(g => g.Key, g => g.First().Value);
                    }
                    catch (Exception ex)
                    {
                        // Logs the exception message for the failing section and moves on to the
                        // next section.
                        oCutil.WriteToFile(string.Format
(Decoding.StringDecoder.BQdsqcoyoFT(unchecked(-208356474 - -524834382) ^ 316503182),ex.Message));
                    }
                }
                // Formating of Phone No.
                string sPhone = cGlobal.ReadCompanyRegistry
(Decoding.StringDecoder.BQdsqcoyoFT(601109945 ^ 601116727), string.Empty).ToString();
                // For two particular language abbreviations, the phone number is read from a
                // different registry value than the default. Both checks compare the same
                // property, so the one that matches decides the value.
                if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv == Decoding.StringDecoder.BQdsqcoyoFT(
1757083132 ^ 1757082686))
                {
                    sPhone = cGlobal.ReadCompanyRegistry(Decoding.StringDecoder.BQdsqcoyoFT(-1401531672 ^ -1401538700), string.Empty).ToString();
                }
                if (cGlobal.oScanSettings.CurrentLangSettings.NameAbbv == Decoding.StringDecoder.BQdsqcoyoFT(
267519511 >> 4 ^ 16720699))
                {
                    sPhone = cGlobal.ReadCompanyRegistry
(Decoding.StringDecoder.BQdsqcoyoFT(-845423360 ^ -845432658), string.Empty).ToString();
                }
                    
                // The patch is applied only when the registry gave a non-empty number and the
                // table already holds the checked key, so it never adds keys the INI didn't
                // define.
                if (!string.IsNullOrEmpty(sPhone) 
                    && cGlobal.dictResourceString.ContainsKey
(Decoding.StringDecoder.BQdsqcoyoFT(unchecked(-1206244955 + -2013895713) ^ 1074849860)))
                {
                    // One entry gets a fixed prefix followed by the number, and a second entry
                    // gets the bare number.
                    cGlobal.dictResourceString[Decoding.StringDecoder.BQdsqcoyoFT
(1307930628 ^ 1307907524)] = Decoding.StringDecoder.BQdsqcoyoFT(-549374222 ^ -549367026) + sPhone;
                    cGlobal.dictResourceString[Decoding.StringDecoder.BQdsqcoyoFT(1649642342 ^ 1649667426)] = sPhone;
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the per-section loop, such as in the phone lookup, lands
                // here. It is logged, and the method still reports success.
                oCutil.WriteToFile(string.Format
(Decoding.StringDecoder.BQdsqcoyoFT(2038901960 << 4 ^ -1737315676),ex.Message));
            }
            return true;
        }
        /// <summary>
        /// Static version of the phone patch at the end of LoadStringsFromIni, without the
        /// language-specific registry choice. It checks that the registry result and the table are
        /// not null, so it can run before any strings are loaded and simply does nothing then.
        /// </summary>
        static public void SetPhoneNo()
        {
             object sPhone = cGlobal.ReadCompanyRegistry
(Decoding.StringDecoder.BQdsqcoyoFT(1649642342 ^ 1649667816), string.Empty);
             if(sPhone != null)
             {
                 string strPhone = sPhone.ToString();
                if (!string.IsNullOrEmpty(strPhone)
                && cGlobal.dictResourceString != null && cGlobal.dictResourceString.ContainsKey
(Decoding.StringDecoder.BQdsqcoyoFT
(~-2044498685 ^ 2044524348)))
                {
                    cGlobal.dictResourceString[Decoding.StringDecoder.BQdsqcoyoFT
(-1401531672 ^ -1401538776)] = Decoding.StringDecoder.BQdsqcoyoFT(-658464561 ^ -658455245) + strPhone;
                    cGlobal.dictResourceString[Decoding.StringDecoder.BQdsqcoyoFT
(901384715 ^ 901409807)] = strPhone;
                }
             }
        }

        /// <summary>
        /// Copies translations into per-language files. It first gathers the entries of one named
        /// section of the current INI, keeping the first per key. Then, for each file matching a
        /// pattern in a fixed folder, it loads the matching target file and writes that file's
        /// values for the gathered keys. Example: the section has A and B, and the target has A=x
        /// and C=y; only A=x is written. There is no try/catch, so an exception stops the whole run
        /// and leaves the files already written unchanged.
        /// </summary>
        public void CreateOtherLanguageFROMRCP_INI()
        {
            string[] sects = oIniFile.GetSectionNames();
            Dictionary<string, string> sourceDict = new Dictionary<string, string>();

            foreach (string sect in sects)
            {
                if (sect == Decoding.StringDecoder.BQdsqcoyoFT(-941119366 ^ -941109718))
                {
                    sourceDict = sourceDict.Union(oIniFile.GetSectionValuesAsList(sect).
                  GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
                }

            }
            foreach (string fileName in Directory.GetFiles(Decoding.StringDecoder.BQdsqcoyoFT
(unchecked(-1313565168 - 1223430970) ^ 1757996222), 
Decoding.StringDecoder.BQdsqcoyoFT(-1704318935 ^ -1704309023)))
            {
                 string baseName = Path.GetFileNameWithoutExtension(fileName);
                 
                 // The base name is cut at the first occurrence of a separator. If the separator
                 // is absent, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
                 baseName = baseName.Substring(0, baseName.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(~-1444363799 ^ 1444370624)));
                 // The target is the first file in another folder named by the base name plus a
                 // suffix. First() throws InvalidOperationException when no such file exists.
                 cIniFile targetIniFile = new
                    cIniFile(Directory.GetFiles(Decoding.StringDecoder.BQdsqcoyoFT(-1500486064 ^ -1500512116),
            baseName + Decoding.StringDecoder.BQdsqcoyoFT
(-112438070 ^ -112446466)).First());
                 string[] tsects = targetIniFile.GetSectionNames();

                 Dictionary<string, string> targetDict = new Dictionary<string, string>();
                 foreach (string tsect in tsects)
                 {
                     // Sections are merged one at a time. A key that appears in two sections with
                     // different values makes ToDictionary throw ArgumentException.
                     targetDict = targetDict.Distinct().Union(targetIniFile.GetSectionValuesAsList(tsect)
.GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
                 }
                 Dictionary<string, string> srcDict = new Dictionary<string, string>();
                 // All is used only as a loop: the lambda always returns true, so every source
                 // entry is visited.
                 sourceDict.All(x =>
                 {
                     if (targetDict.ContainsKey(x.Key))
                     {
                         srcDict.Add(x.Key, targetDict[x.Key]);
                     }
                     return true;
                 });
                  string filePath = fileName.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(-1500486064 ^ -1500511974), 
Decoding.StringDecoder.BQdsqcoyoFT(-1430891025 ^ -1430900089));
                  // The output file is created as a copy of the pattern file only once. Later runs
                  // write into the existing copy.
                  if (!File.Exists(filePath))
                  {
                      File.Copy(fileName, filePath);
                  }
                  foreach (KeyValuePair<string, string> kvp in srcDict)
                  {
                      // Each value is written into a fixed section of the output file, overwriting
                      // any value already stored under that key.
                      cWin32APIs.IniWriteValue(Decoding.StringDecoder.BQdsqcoyoFT
(2082896905 ^ 2082871897), kvp.Key, kvp.Value, filePath);
                  }
            }
        }
        /// <summary>
        /// Same flow as CreateOtherLanguageFROMRCP_INI, with its own source section, folders,
        /// patterns and output section. Only keys found in the target file are written, with the
        /// target's values.
        /// </summary>
        public void CreateOtherLanguageFROMADU_INI()
        {
            string[] sects = oIniFile.GetSectionNames();
            Dictionary<string, string> sourceDict = new Dictionary<string, string>();

            foreach (string sect in sects)
            {
                if (sect == Decoding.StringDecoder.BQdsqcoyoFT(-1575005975 ^ -1575012483))
                {
                    sourceDict = sourceDict.Union(oIniFile.GetSectionValuesAsList(sect).
                  GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
                }

            }
            foreach (string fileName in Directory.GetFiles(Decoding.StringDecoder.BQdsqcoyoFT
(416210324 ^ -540308836 ^ -955960992), 
Decoding.StringDecoder.BQdsqcoyoFT(-1401531672 ^ -1401539552)))
            {
                string baseName = Path.GetFileNameWithoutExtension(fileName);

                // As in the other copy methods, a file name without the separator makes Substring
                // throw, and the method stops.
                baseName = baseName.Substring(0, baseName.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(1652372514 ^ 1652380404)));
                cIniFile targetIniFile = new
                   cIniFile(Directory.GetFiles(Decoding.StringDecoder.BQdsqcoyoFT
(514275997 ^ 514284849), baseName
                        + Decoding.StringDecoder.BQdsqcoyoFT
(-154228395 >> 6 ^ -2400879)).First());
                string[] tsects = targetIniFile.GetSectionNames();

                Dictionary<string, string> targetDict = new Dictionary<string, string>();
                foreach (string tsect in tsects)
                {
                    targetDict = targetDict.Distinct().Union(targetIniFile.GetSectionValuesAsList(tsect)
.GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
                }

                // srcDict keeps the source key order and takes each value from the target file.
                Dictionary<string, string> srcDict = new Dictionary<string, string>();
                sourceDict.All( x => { 
                    if(targetDict.ContainsKey( x.Key))
                    {
                        srcDict.Add(x.Key, targetDict[x.Key] );
                    }
                    return true; } );
                  string filePath = fileName.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(-1118173518 ^ -1118150152), 
Decoding.StringDecoder.BQdsqcoyoFT(unchecked(-1313565168 - 1223430970) ^ 1757996478));
                  // The copy is made only if the output file doesn't exist yet, so existing output
                  // keeps the keys it already has.
                  if (!File.Exists(filePath))
                  {
                      File.Copy(fileName, filePath);
                  }
                  foreach (KeyValuePair<string, string> kvp in srcDict)
                  {
                      cWin32APIs.IniWriteValue(Decoding.StringDecoder.BQdsqcoyoFT
(1487073867 >> 2 ^ 371776262), kvp.Key, kvp.Value, filePath);
                  }
            }
        }
        /// <summary>
        /// Like the other copy methods, but source keys missing from the target file are also
        /// written, using the source value as a fallback. Example: the section has A=1 and B=2, and
        /// the target has A=x; the output gets A=x and B=2.
        /// </summary>
        public void CreateOtherLanguageFROMPB_INI()
        {
            string[] sects = oIniFile.GetSectionNames();
            Dictionary<string, string> sourceDict = new Dictionary<string, string>();
             foreach (string sect in sects)
             {
                if (sect == Decoding.StringDecoder.BQdsqcoyoFT(-1049262775 ^ -1049236149))
                {
                    sourceDict = sourceDict.Union(oIniFile.GetSectionValuesAsList(sect).
                  GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
                }

            }
            foreach (string fileName in Directory.GetFiles(Decoding.StringDecoder.BQdsqcoyoFT
(1776626150 ^ 1776635790), Decoding.StringDecoder.BQdsqcoyoFT
(unchecked(193613577 - 880748496) ^ -687128079)))
            {
                string baseName = Path.GetFileNameWithoutExtension(fileName);

                baseName = baseName.Substring(0, baseName.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(-1600915742 ^ -567625049 ^ 2126064275)));
                cIniFile targetIniFile = new
                   cIniFile(Directory.GetFiles(Decoding.StringDecoder.BQdsqcoyoFT
(2123649077 ^ 2123642927), baseName + Decoding.StringDecoder.BQdsqcoyoFT
(unchecked(445381435 - -586692149) ^ 1032083712)).First());
                string[] tsects = targetIniFile.GetSectionNames();

                Dictionary<string, string> targetDict = new Dictionary<string, string>();
                foreach (string tsect in tsects)
                {
                       targetDict = targetDict.Distinct().Union(targetIniFile.GetSectionValuesAsList(tsect).
                           GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
                }

                Dictionary<string, string> srcDict = new Dictionary<string, string>();
                sourceDict.All(x =>
                {
                    if (targetDict.ContainsKey(x.Key))
                    {
                        srcDict.Add(x.Key, targetDict[x.Key]);
                    }
                    return true;
                });

                // Second pass over the source. It adds only keys the first pass skipped, so the
                // target's value always wins where one exists.
                sourceDict.All(x =>
                {
                    if (!srcDict.ContainsKey(x.Key))
                    {
                        srcDict.Add(x.Key, x.Value);
                    }
                    return true;
                });

                  string filePath = fileName.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(1307930628 ^ 1307907918), 
Decoding.StringDecoder.BQdsqcoyoFT(816363420 ^ 816369908));
                  if (!File.Exists(filePath))
                  {
                      File.Copy(fileName, filePath);
                  }
                  foreach (KeyValuePair<string, string> kvp in srcDict)
                  {
                      // Every source key is written, so after this method the output file holds
                      // the whole section's key set.
                      cWin32APIs.IniWriteValue(Decoding.StringDecoder.BQdsqcoyoFT
(1799332851 ^ 1799343089), kvp.Key, kvp.Value, filePath);
                  }
            }
        }
        /// <summary>
        /// Like the copy methods, but the gathered section is narrowed to a single fixed key.
        /// Values are written straight into each matched pattern file rather than into a copy.
        /// </summary>
        public void AddMissingStringFROMADU_INI()
        {
            string[] sects = oIniFile.GetSectionNames();
            Dictionary<string, string> sourceDict = new Dictionary<string, string>();

            foreach (string sect in sects)
            {
                if (sect == Decoding.StringDecoder.BQdsqcoyoFT
(1623038220 ^ -1893293943 ^ -275030511))
                {
                    sourceDict = sourceDict.Union(oIniFile.GetSectionValuesAsList(sect).
                  GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
                }
            }
            // After this filter, sourceDict holds at most that one key; if the section lacks it,
            // nothing is written to any file.
            sourceDict = sourceDict.Where(x => x.Key == Decoding.StringDecoder.BQdsqcoyoFT
(-1526483858 ^ -1526524036)).ToDictionary(item => item.Key, item => item.Value);
            foreach (string fileName in Directory.GetFiles(Decoding.StringDecoder.BQdsqcoyoFT
(321202048 ^ 321212164), Decoding.StringDecoder.BQdsqcoyoFT
(1194530280 >> 6 ^ 18655903)))
            {
                string baseName = Path.GetFileNameWithoutExtension(fileName);

                baseName = baseName.Substring(0, baseName.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(-366248360 ^ -366274418)));
                cIniFile targetIniFile = new
                   cIniFile(Directory.GetFiles(Decoding.StringDecoder.BQdsqcoyoFT
(1167010205 ^ 1167019569), baseName
                        + Decoding.StringDecoder.BQdsqcoyoFT
(-1049262775 ^ -1049238915)).First());
                string[] tsects = targetIniFile.GetSectionNames();

                Dictionary<string, string> targetDict = new Dictionary<string, string>();
                foreach (string tsect in tsects)
                {
                         targetDict = targetDict.Distinct().Union(targetIniFile.GetSectionValuesAsList(tsect).
                           GroupBy(x => x.Key).Select(y => y.First())).ToDictionary(item => item.Key, item => item.Value);
                }

                Dictionary<string, string> srcDict = new Dictionary<string, string>();
                sourceDict.All(x =>
                {
                    if (targetDict.ContainsKey(x.Key))
                    {
                        srcDict.Add(x.Key, targetDict[x.Key]);
                    }
                    return true;
                });

                  foreach (KeyValuePair<string, string> kvp in srcDict)
                  {
                      // Writes to fileName itself, the file found by the pattern, not to a copied
                      // path.
                      cWin32APIs.IniWriteValue(Decoding.StringDecoder.BQdsqcoyoFT
(1424673965 ^ 1424665401), kvp.Key, kvp.Value, fileName);
                  }
            }
        }

        /// <summary>
        /// Reads a fixed INI file and, for each value containing a separator, adds the key to
        /// cGlobal.PairSettings with the text before and after the first match. Like
        /// LoadStringsFromIni, it always returns true.
        /// </summary>
        public bool LoadCategoryFromIni()
        {
            try
            {
                cIniFile oOtherIniFile = new cIniFile(Path.Combine(Application.StartupPath, Decoding.StringDecoder.BQdsqcoyoFT(
1832777025 ^ 1832754599)));
                string[] oothSects = oOtherIniFile.GetSectionNames();
                foreach (string oothSect in oothSects)
                {
                    oOtherIniFile.GetSectionValuesAsList(oothSect).ForEach(
                        x =>
                        {
                            // Entries whose value lacks the checked text are skipped silently.
                            if(x.Value.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(-1562254850 ^ -1562257160)) != -1)
                            {
                                // The +1 skips exactly one character past the match. Example: a
                                // five-character value with the match at index 2 gives characters
                                // 0–1 as the first part and 3–4 as the second. The only catch is
                                // outside the loop, so an exception from Add stops the loading of
                                // all later entries and sections.
                                cGlobal.PairSettings.Add(x.Key, 
                                    new KeyValuePair<string, string>(x.Value.Substring(0, x.Value.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(-1500486064 ^ -1500487850))), 
x.Value.Substring(x.Value.IndexOf(Decoding.StringDecoder.BQdsqcoyoFT
(-300554159 ^ -300560041)) + 1)));
                            }
                        }
                    );
                }

            }
            catch (Exception ex)
            {
                // Logs the failure message; entries already added to PairSettings stay.
                oCutil.WriteToFile(string.Format(Decoding.StringDecoder.BQdsqcoyoFT(-1049262775 ^ -1049238675),
                        ex.Message));
            }
            return true;
        }

        /// <summary>
        /// Writes every entry of the shared table under the first section name of the current INI
        /// into a fixed file in the startup folder. If the INI has no sections, sects[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void WriteNewINI()
        {
            string[] sects = oIniFile.GetSectionNames();
            foreach (KeyValuePair<string, string> kvp in cGlobal.dictResourceString)
                cWin32APIs.IniWriteValue(sects[0], kvp.Key, kvp.Value, Path.Combine
(Application.StartupPath,Decoding.StringDecoder.BQdsqcoyoFT(-638020214 ^ -637993844)));
        }

        /// <summary>
        /// The key is uppercased to match the uppercased keys that LoadStringsFromIni stores, so
        /// lookups ignore case. A null key throws on ToUpper. The replacements run in a fixed
        /// order, and each one sees the output of the steps before it.
        /// </summary>
        public static string LoadString(string sKey)
        {
            sKey = sKey.ToUpper();
            if (cGlobal.dictResourceString.ContainsKey(sKey))
            {
                string sValue = cGlobal.dictResourceString[sKey];
                if (sValue.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(-1604504848 ^ -1604494384)) != -1)
                {
                    // Fills the placeholder with the product name from
                    // cGlobal.GetProductNameFromDesc.
                    sValue = sValue.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(unchecked(-(-947459109)) ^ 947485957),
                        cGlobal.GetProductNameFromDesc());
                }
                if (sValue.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(unchecked(-2050013117 - 208698525) ^ 2036245220)) != -1)
                {
                    // This marker is removed outright rather than replaced.
                    sValue = sValue.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(-1213699818 ^ 619875790 ^ -1822782054), "");
                }
                if (sValue.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(870732926 >> 5 ^ 27220935)) != -1)
                {
                    sValue = sValue.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(unchecked(-227359562 + 1772410280) ^ 1545073466), Decoding.StringDecoder.BQdsqcoyoFT(
-1118173518 ^ -1118146622));
                }
                if (sValue.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(1982643503 ^ 1982649431)) != -1)
                {
                    sValue = sValue.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(unchecked(-1313565168 - 1223430970) ^ 1757997998), Decoding.StringDecoder.BQdsqcoyoFT(
-603268148 ^ -603278772));
                }
                if (sValue.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(-419682219 << 5 ^ -544903328)) != -1)
                {
                    // This placeholder and the next take their text from other table entries. The
                    // indexer throws KeyNotFoundException if that entry was not loaded, and the
                    // value is inserted as stored, without placeholders of its own being expanded.
                    sValue = sValue.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(1873212123 ^ 1873188635), cGlobal.dictResourceString[Decoding.StringDecoder.BQdsqcoyoFT
(unchecked(-(-1674980172)) ^ 1674989196)]);
                }
                if (sValue.IndexOf
(Decoding.StringDecoder.BQdsqcoyoFT(1487073867 >> 2 ^ 371776150)) != -1)
                {
                    sValue = sValue.Replace(Decoding.StringDecoder.BQdsqcoyoFT
(1799332851 ^ 1799341559), cGlobal.dictResourceString[Decoding.StringDecoder.BQdsqcoyoFT
(unchecked(500177984 - -1476192498) ^ 1976394550)]);
                }
                return sValue;
            }
            else
            {
                // Writes the missing key, already uppercased, to the trace output before returning
                // a fixed fallback text instead of throwing.
                Trace.WriteLine(sKey);
                // localized string not in the resources
                return Decoding.StringDecoder.BQdsqcoyoFT(
~-1188064758 ^ 1188037747);
            }
        }
    }
}
