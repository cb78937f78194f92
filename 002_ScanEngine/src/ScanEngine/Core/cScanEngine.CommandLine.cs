/*
 * Parses one command-line argument for the scan engine. It lowercases the argument and tests it
 * against decoded option names in a fixed order, so the first matching branch wins. Each branch
 * records its choice in shared instance state: m_ScanType, the Is...Enbl flags, path strings and
 * the output lists that Utils validators fill. Quick scan also writes cGlobal.ScanParameters.
 * Several branches check m_ScanType or flags set by arguments handled before them, so whether an
 * argument is accepted depends on what came earlier. The size of the full argument list is also
 * checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Management;
using System.Security.AccessControl;
using System.Windows.Forms;
using Xceed.FileSystem;
using ScanEngine.Core;
using ScanDll;

namespace ScanEngine.Core
{
    public partial class cScanEngine
    {
        /// <summary>
        /// Returns true when arg_param matches a known option and any value it carries passes
        /// validation. It returns false for an unknown option, a missing required value, a conflict
        /// with state set by an earlier argument, or any exception. arg_List is used only for its
        /// Count, to make some options require being the sole argument.
        /// </summary>
        bool IsValidAttribute(string arg_param, List<string> arg_List)
        {
            try
            {
                // Index of the value separator inside arg_param, or -1 when the option carries no
                // value. The value is always everything after that index.
                int attrIndex;
                string attrValue;

                // Lowercasing here makes every comparison below case-insensitive. It also means
                // every extracted value, paths included, comes out in lowercase.
                arg_param = arg_param.ToLower();
                // When the argument starts with one decoded prefix, its first character is dropped
                // and another decoded prefix is put in its place. This lets both leading forms
                // fall through to the same branches.
                if (arg_param.IndexOf(StringDecoder.Decode(-1908265897 >> 2 ^ -477872105)) == 0)
                {
                    arg_param = StringDecoder.Decode(-1297438602 ^ -1296114524) + arg_param.Substring(1).ToLower();
                }
                // Performance option: the value after the separator must equal one of two decoded
                // words. Each word picks a cGlobal.LoadConfiguration mode, and any other value, or
                // no value at all, returns false.
                if (IsValidParam(arg_param, StringDecoder.Decode(-(-1141146214) ^ 1142054550), StringDecoder.Decode(-(-1076274193) ^ 1076918545)))
                {
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(unchecked(-(1925814281)) ^ -1927021327));
                    if (attrIndex != -1)
                    {
                        attrValue = arg_param.Substring(attrIndex + 1);
                        if (attrValue == StringDecoder.Decode(-517223435 ^ -517226305))
                        {
                            cGlobal.LoadConfiguration = cEnums.eLoadConfiguration.BEST_SYSTEM_PERFORMANCE;
                            return true;
                        }
                        else if (attrValue == StringDecoder.Decode(-631123979 ^ -61384615 ^ 641113340))
                        {
                            cGlobal.LoadConfiguration = cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE;
                            return true;
                        }
                    }
                    return false;
                }
                else if (arg_param.Equals(StringDecoder.Decode(~-1298494791 ^ 1299425368))
                    || arg_param.Equals(StringDecoder.Decode(~-1444363799 ^ 1442964258)))
                {
                    // Deep scan turns on all four scan areas, just as quick scan does. Unlike
                    // quick scan, it leaves cGlobal.ScanParameters untouched.
                    m_ScanType = cEnums.eScanType.DeepScan;
                    IsFileSystemBlnEnbl = IsMemoryBlnEnbl = IsRegistryBlnEnbl = IsSettingsBlnEnbl = true;
                    //Set deepscan directories
                    CustomPathStr = Environment.GetEnvironmentVariable(StringDecoder.Decode(1014890307 ^ -448432866 ^ -651329343)) + StringDecoder.Decode(-1112218795 ^ -1112214031);
                    // The scan root is an environment variable's value plus a decoded suffix.
                    // ValidatePath both decides the result and fills ListCustomDrives.
                    return Utils.ValidatePath(CustomPathStr, out ListCustomDrives);
                }
                else if (arg_param.Equals(StringDecoder.Decode(-1725786619 >> 3 ^ -214790146)) || arg_param.Equals(StringDecoder.Decode(1565111542 ^ 1566534064)))
                {
                    // This option sets m_ScanType to None, so options later in the list that
                    // require a scan mode will be rejected.
                    m_ScanType = cEnums.eScanType.None;
                    IsQcnDbCln = true;
                    return true;
                }
                else if (arg_param.Equals(StringDecoder.Decode(unchecked(-926537633 + -320776202) ^ -1246667507)) || arg_param.Equals(StringDecoder.Decode(-112438070 ^ -111507030)))
                {
                    // The settings, registry and memory options each switch on just one area under
                    // CustomScan. Because the flags only add up, several of these options together
                    // enable several areas.
                    m_ScanType = cEnums.eScanType.CustomScan;
                    IsSettingsBlnEnbl = true;
                    return true;
                }
                else if (arg_param.Equals(StringDecoder.Decode(1167010205 ^ 1167717615)) || arg_param.Equals(StringDecoder.Decode(-300554159 ^ -301779669)))
                {
                    m_ScanType = cEnums.eScanType.CustomScan;
                    IsRegistryBlnEnbl = true;
                    return true;
                }
                else if (arg_param.Equals(StringDecoder.Decode(unchecked(1817516439 - -141108119) ^ 1957224608)) || arg_param.Equals(StringDecoder.Decode(~-1444363799 ^ 1442964352)))
                {
                    m_ScanType = cEnums.eScanType.CustomScan;
                    IsMemoryBlnEnbl = true;
                    return true;
                }
                else if (arg_param.Equals(StringDecoder.Decode(-1179074638 ^ -1179753954)) || arg_param.Equals(StringDecoder.Decode(unchecked(-1641426846 - -2138110035) ^ 495719683)))
                {
                    // Quick scan is the only branch that also writes the shared
                    // cGlobal.ScanParameters. It sets the scan type and all five area switches
                    // there as well as on this instance.
                    cGlobal.ScanParameters.ScanType = m_ScanType = cEnums.eScanType.QuickScan;
                    IsFileSystemBlnEnbl = IsMemoryBlnEnbl = IsRegistryBlnEnbl = IsSettingsBlnEnbl = true;
                    cGlobal.ScanParameters.ScanCookies = cGlobal.ScanParameters.ScanMemory = cGlobal.ScanParameters.ScanRegistry = cGlobal.ScanParameters.ScanFileSystem = cGlobal.ScanParameters.ScanWindowsSettings = true;
                    // ToArray takes a snapshot, so changes made later to QuickScanDirectoryList do
                    // not alter CustomFilePathList.
                    CustomFilePathList = QuickScanDirectoryList.ToArray();
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(1832777025 ^ 1831544975), StringDecoder.Decode(1623038220 ^ -1893293943 ^ -275778133)))
                {
                    // Single-file scan needs a value. Without the separator it returns false, but
                    // m_ScanType and the logging flags stay set anyway.
                    m_ScanType = cEnums.eScanType.SingleFileScan;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(849421260 >> 5 ^ 25203224));
                    IsFileSystemBlnEnbl = m_LoadDatabase.AllowStoreLogInFile = true;
                    if (attrIndex != -1)
                    {
                        CustomPathStr = arg_param.Substring(attrIndex + 1);
                        // ValidateFilePath is used here, unlike ValidatePath in the folder
                        // branches. Its result becomes the return value, and it fills
                        // ListCustomDrives.
                        return Utils.ValidateFilePath(CustomPathStr, out ListCustomDrives);
                    }
                    return false;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(~1849423229 ^ -1848453292), StringDecoder.Decode(-115037 ^ -1514627)))
                {
                    // Custom scan takes an optional folder value. Without one, it falls back to
                    // the same kind of environment-variable-plus-suffix root that deep scan uses.
                    m_ScanType = cEnums.eScanType.CustomScan;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(2038901960 << 4 ^ -1738057850));
                    IsFileSystemBlnEnbl = m_LoadDatabase.AllowStoreLogInFile = true;
                    if (attrIndex != -1)
                    {
                        CustomPathStr = arg_param.Substring(attrIndex + 1);
                        return Utils.ValidatePath(CustomPathStr, out ListCustomDrives);
                    }
                    CustomPathStr = Environment.GetEnvironmentVariable(StringDecoder.Decode(-115037 ^ -1362881)) + StringDecoder.Decode(unchecked(-(-1674980172)) ^ 1674984936);
                    return Utils.ValidatePath(CustomPathStr, out ListCustomDrives);
                }
                else if ((arg_param.Equals(StringDecoder.Decode(~-1444363799 ^ 1442964474)) || arg_param.Equals(StringDecoder.Decode(unchecked(-780945901 + -795488421) ^ -1575004008)))
                    && ShowQuarantineOptions)
                {
                    // Listing the quarantine is refused when a scan mode is already set and other
                    // arguments are present. When it is the sole argument, it always succeeds and
                    // clears the scan mode.
                    if (m_ScanType != cEnums.eScanType.None && arg_List.Count > 1)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    QuarantineList = true;
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(849421260 >> 5 ^ 25417478), StringDecoder.Decode(-1600915742 ^ -567625049 ^ 2125435493)) && ShowQuarantineOptions)
                {
                    // Deleting from and restoring from the quarantine exclude each other.
                    // Whichever of the two is processed first makes the other return false.
                    if (m_QuarantineRestore)
                    {
                        return false;
                    }
                    else if (m_ScanType != cEnums.eScanType.None && arg_List.Count > 1)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    m_QuarantineDelete = true;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(1757083132 ^ 1756327674));
                    if (attrIndex != -1)
                    {
                        m_QuarantineDeleteItemName = arg_param.Substring(attrIndex + 1);
                    }
                    else
                    {
                        // An empty item name is stored when no value follows the option.
                        m_QuarantineDeleteItemName = string.Empty;
                    }
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(-1451986158 ^ 2076642126 ^ -760895974), StringDecoder.Decode(-631123979 ^ -61384615 ^ 639650274)) && ShowQuarantineOptions)
                {
                    if (m_QuarantineDelete)
                    {
                        return false;
                    }
                    else if (m_ScanType != cEnums.eScanType.None)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    m_QuarantineRestore = true;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(-1179074638 ^ -1179835212));
                    if (attrIndex != -1)
                    {
                        m_QuarantineRestoreItemName = arg_param.Substring(attrIndex + 1);
                    }
                    else
                    {
                        // An empty item name is stored when no value follows the option.
                        m_QuarantineRestoreItemName = string.Empty;
                    }
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(1757083132 ^ 1756113806), StringDecoder.Decode(~1907722150 ^ -1906530783)) && ShowQuarantineOptions)
                {
                    // The quarantine path option needs a scan option earlier in the list. While
                    // m_ScanType is still None, it returns false.
                    if (m_ScanType == cEnums.eScanType.None)
                    {
                        return false;
                    }
                    IsQuarantinePathEnbl = true;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(-1604504848 ^ -1605850634));
                    if (attrIndex != -1)
                    {
                        m_strQuarFilePath = arg_param.Substring(attrIndex + 1);
                        // A given path is checked with the three-argument ValidatePath overload.
                        // Without a value, the path defaults to
                        // cGlobal.File_Rest_Quarantine_Directory and is accepted without checking.
                        return Utils.ValidatePath(m_strQuarFilePath, true, 0);
                    }
                    else
                    {
                        m_strQuarFilePath = cGlobal.File_Rest_Quarantine_Directory;
                        return true;
                    }
                }
                else if ((arg_param.Equals(StringDecoder.Decode(1982643503 ^ 1983538111)) || arg_param.Equals(StringDecoder.Decode(-419682219 << 5 ^ -543960008)))
                    && ShowQuarantineOptions)
                {
                    // The quarantine cleanup flag is set with no check on scan mode or argument
                    // count.
                    IsQuaraCleanupEnbl = true;
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(-1106918233 ^ -1106044403), StringDecoder.Decode(1216357645 ^ 1217854391)))
                {
                    // The update, log-clean, quarantine-clean and ignore-list options must be the
                    // only argument; with arg_List.Count above 1 they return false. Each then
                    // resets m_ScanType to None.
                    if (arg_List.Count > 1)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(-1430891025 ^ -1432105239));
                    if (attrIndex != -1)
                    {
                        // IsUpdateDbEnbl is set before validation. It stays true even when
                        // ValidateFilePath rejects the value and the method returns false.
                        IsUpdateDbEnbl = true;
                        return Utils.ValidateFilePath(arg_param.Substring(attrIndex + 1), out ListUpdateDbFiles);
                    }
                    IsUpdateDbEnbl = true;
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(-366248360 ^ -365059962), StringDecoder.Decode(-1013694810 ^ -1014833078)))
                {
                    if (arg_List.Count > 1)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(849421260 >> 5 ^ 25203224));
                    if (attrIndex != -1)
                    {
                        IsUpdateSrvEnbl = true;
                        // Update-server paths go through ValidatePath into ListUpdateSrvPaths,
                        // while database files above use ValidateFilePath.
                        return Utils.ValidatePath(arg_param.Substring(attrIndex + 1), out ListUpdateSrvPaths);
                    }
                    IsUpdateSrvEnbl = true;
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(379158074 ^ 1311932519 ^ 1488789831), StringDecoder.Decode(-1805159067 << 6 ^ 432768624)))
                {
                    if (arg_List.Count > 1)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    IsEnbleLogCln = true;
                    return true;
                }
                else if (arg_param.Equals(StringDecoder.Decode(1652372514 ^ 1651239794)) || arg_param.Equals(StringDecoder.Decode(-1908265897 >> 2 ^ -477735821)))
                {
                    if (arg_List.Count > 1)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    IsQuarantineClnEnbl = true;
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(-1451986158 ^ 2076642126 ^ -760895538), StringDecoder.Decode(-746832335 ^ -747970159)))
                {
                    if (arg_List.Count > 1)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(1757083132 ^ 1756327674));
                    if (attrIndex != -1)
                    {
                        // The ignore-file and ignore-folder options need a value. The raw text
                        // after the separator is stored unparsed and a matching Add...List flag is
                        // raised.
                        strIgnoreFilesEnbl = arg_param.Substring(attrIndex + 1);
                        AddIgnoreFileList = true;
                        return true;
                    }
                    // Reached only when the separator is missing. m_ScanType has already been
                    // reset to None at this point.
                    return false;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(unchecked(-(1925814281)) ^ -1927235505), StringDecoder.Decode(unchecked(-1313565168 - 1223430970) ^ 1759403282)))
                {
                    if (arg_List.Count > 1)
                    {
                        return false;
                    }
                    m_ScanType = cEnums.eScanType.None;
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(-1600915742 ^ -567625049 ^ 2125256515));
                    if (attrIndex != -1)
                    {
                        strIgnoreFolderEnbl = arg_param.Substring(attrIndex + 1);
                        AddIgnoreFolderList = true;
                        return true;
                    }
                    return false;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(unchecked(898872283 - 1172482061) ^ -274213848), StringDecoder.Decode(1325223323 ^ 1324061301)))
                {
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(-1213699818 ^ 619875790 ^ -1823506466));
                    // IsResetThreatLogReport is raised before the value is checked, so it stays
                    // true even when the path fails validation.
                    IsResetThreatLogReport = true;
                    if (attrIndex != -1)
                    {
                        logFileToResetEnableStr = arg_param.Substring(attrIndex + 1);
                        if (Utils.ValidatePath(logFileToResetEnableStr, true, 1))
                        {
                            // FileMode.Truncate requires the file to exist, so the File.Exists
                            // check keeps a new path from failing. An existing file is emptied to
                            // zero bytes and closed at once.
                            if (File.Exists(logFileToResetEnableStr))
                            {
                                //Clear file content
                                try
                                {
                                    FileStream fStream = new FileStream(logFileToResetEnableStr, FileMode.Truncate, FileAccess.ReadWrite, FileShare.Read);
                                    fStream.Close();
                                }
                                catch (System.Exception ClsException)
                                {
                                    // If truncation fails, the error is logged with the argument
                                    // and the option still returns true. The file is then left
                                    // with its old contents.
                                    Utils.WriteToFile(string.Format(StringDecoder.Decode(-1604504848 ^ -1605636850), this, arg_param, ClsException.Message));
                                }
                            }
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        //The default local path
                        logFileToResetEnableStr = Path.Combine(Environment.GetEnvironmentVariable(StringDecoder.Decode(-1704318935 ^ -1702944075)) + StringDecoder.Decode(-1704318935 ^ -1704313203), StringDecoder.Decode(972860915 ^ 971656621) + DateTime.Now.ToString(StringDecoder.Decode(unchecked(1493040758 + -1578862481) ^ -84633963)) + StringDecoder.Decode(-77901414 ^ -78643598));
                        return true;
                    }
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(1623038220 ^ -1893293943 ^ -275916521), StringDecoder.Decode(-1908265897 >> 2 ^ -477729905)))
                {
                    // Only one of the two log-file options may be accepted per run. IsLogFileEnbl,
                    // set by the first, makes either one return false afterwards.
                    if (IsLogFileEnbl)
                    {
                        return false;
                    }
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(unchecked(-(15825961)) ^ -15001391));
                    IsLogFileEnbl = m_LoadDatabase.AllowStoreLogInFile = true;
                    // Both log options share this branch shape. This one clears
                    // IsCustomLogFileEnble, while the next branch sets it, and that flag is the
                    // only difference between them.
                    IsCustomLogFileEnble = false;
                    if (attrIndex != -1)
                    {
                        // The path is stored both on this instance and in
                        // m_LoadDatabase.CustomLogFilePath, so the loader writes to the same file
                        // that is validated and truncated here.
                        FileToStoreResultString = m_LoadDatabase.CustomLogFilePath = arg_param.Substring(attrIndex + 1);
                        if (Utils.ValidatePath(FileToStoreResultString, true, 1))
                        {
                            if (File.Exists(FileToStoreResultString))
                            {
                                //Clear file content
                                try
                                {
                                    // The log file is opened with FileShare.ReadWrite, while the
                                    // reset and report files use FileShare.Read. Truncation only
                                    // lasts as long as this open and close.
                                    FileStream fStream = new FileStream(FileToStoreResultString, FileMode.Truncate, FileAccess.ReadWrite, FileShare.ReadWrite);
                                    fStream.Close();
                                }
                                catch (System.Exception ClsException)
                                {
                                    Utils.WriteToFile(string.Format(StringDecoder.Decode(-845423360 ^ -846396674), this, arg_param, ClsException.Message));
                                }
                            }
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        //The default local path
                        FileToStoreResultString = m_LoadDatabase.CustomLogFilePath = Path.Combine(Environment.GetEnvironmentVariable(StringDecoder.Decode(-1401531672 ^ -1402775436)) + StringDecoder.Decode(-989304165 ^ -989299649), StringDecoder.Decode(627601655 ^ 629051561) + DateTime.Now.ToString(StringDecoder.Decode(2082896905 ^ 2083560569)) + StringDecoder.Decode(-148784724 ^ -147367650));
                        return true;
                    }
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(536736701 ^ 535499523), StringDecoder.Decode(unchecked(-208356474 - -524834382) ^ 315315106)))
                {
                    // The separator lookup runs before the IsLogFileEnbl check. A rejected
                    // duplicate therefore changes no state.
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(-1112218795 ^ -1113491373));
                    if (IsLogFileEnbl)
                    {
                        return false;
                    }
                    IsLogFileEnbl = m_LoadDatabase.AllowStoreLogInFile = IsCustomLogFileEnble = true;
                    if (attrIndex != -1)
                    {
                        FileToStoreResultString = m_LoadDatabase.CustomLogFilePath = arg_param.Substring(attrIndex + 1);
                        if (Utils.ValidatePath(FileToStoreResultString, true, 1))
                        {
                            if (File.Exists(FileToStoreResultString))
                            {
                                //Clear file content
                                try
                                {
                                    FileStream fStream = new FileStream(FileToStoreResultString, FileMode.Truncate, FileAccess.ReadWrite, FileShare.ReadWrite);
                                    fStream.Close();
                                }
                                catch (System.Exception ClsException)
                                {
                                    Utils.WriteToFile(string.Format(StringDecoder.Decode(1303942266 ^ 1303268228), this, arg_param, ClsException.Message));
                                }
                            }
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        //The default local path
                        FileToStoreResultString = m_LoadDatabase.CustomLogFilePath = Path.Combine(Environment.GetEnvironmentVariable(StringDecoder.Decode(unchecked(898872283 - 1172482061) ^ -274464430)) + StringDecoder.Decode(-419682219 << 5 ^ -544924668), StringDecoder.Decode(-112438070 ^ -111496044) + DateTime.Now.ToString(StringDecoder.Decode(unchecked(-(-1955968834)) ^ 1954764594)) + StringDecoder.Decode(1645478960 ^ 1644356738));
                        return true;
                    }
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(-1280724119 ^ -1279306835), StringDecoder.Decode(unchecked(-(-1955968834)) ^ 1954764678)))
                {
                    // The file-pattern option returns false when a scan mode is already set and
                    // arg_List has fewer than two entries. Otherwise it needs a value.
                    if (m_ScanType != cEnums.eScanType.None && arg_List.Count < 2)
                    {
                        return false;
                    }
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(1325223323 ^ 1323882141));
                    if (attrIndex != -1)
                    {
                        string strTmp = arg_param.Substring(attrIndex + 1);
                        // The raw value is turned into a regular expression by
                        // ConvertListToRegexPattern before it is stored. The extension option
                        // below does the same for ExtPatternStr.
                        FilePatternStr = Utils.ConvertListToRegexPattern(strTmp);
                        return true;
                    }
                    return false;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(-1704318935 ^ -1703098123), StringDecoder.Decode(1982643503 ^ 1983536627)))
                {
                    // The extension filter and the zip option both require a scan option earlier
                    // in the list. Each returns false while m_ScanType is None.
                    if (m_ScanType == cEnums.eScanType.None)
                    {
                        return false;
                    }
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(unchecked(-(-1674980172)) ^ 1673769034));
                    if (attrIndex != -1)
                    {
                        string strTmp = arg_param.Substring(attrIndex + 1);
                        ExtPatternStr = Utils.ConvertListToRegexPattern(strTmp);
                        return true;
                    }
                    return false;
                }
                else if (arg_param.Equals(StringDecoder.Decode(-148784724 ^ -147367606)))
                {
                    if (m_ScanType == cEnums.eScanType.None)
                    {
                        return false;
                    }
                    IsEnclZipEnbl = true;
                    return true;
                }
                else if (IsValidParam(arg_param, StringDecoder.Decode(unchecked(934471034 + 1307833309) ^ -2052048813), StringDecoder.Decode(1131609745 ^ 1130635165)))
                {
                    attrIndex = arg_param.IndexOf(StringDecoder.Decode(unchecked(-208356474 - -524834382) ^ 315132626));
                    // The report file follows the log-file pattern, but its path is kept only in
                    // ReportFilePath and is not passed to m_LoadDatabase. It also has no guard
                    // against being given twice.
                    IsReportFileEnbl = true;
                    if (attrIndex != -1)
                    {
                        ReportFilePath = arg_param.Substring(attrIndex + 1);
                        if (Utils.ValidatePath(ReportFilePath, true, 1))
                        {
                            if (File.Exists(ReportFilePath))
                            {
                                //Clear file content
                                try
                                {
                                    FileStream fStream = new FileStream(ReportFilePath, FileMode.Truncate, FileAccess.ReadWrite, FileShare.Read);
                                    fStream.Close();
                                }
                                catch (System.Exception ClsException)
                                {
                                    Utils.WriteToFile(string.Format(StringDecoder.Decode(~1907722150 ^ -1906530393), this, arg_param, ClsException.Message));
                                }
                            }
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        //The default local path
                        ReportFilePath = Path.Combine(Environment.GetEnvironmentVariable(StringDecoder.Decode(-419682219 << 5 ^ -544210884)) + StringDecoder.Decode(-1106918233 ^ -1106914813), StringDecoder.Decode(659811833 >> 3 ^ 83664353) + DateTime.Now.ToString(StringDecoder.Decode(~-1188064758 ^ 1187417477)) + StringDecoder.Decode(-1562254850 ^ -1560870688));
                        return true;
                    }
                }
                // No branch matched, so the argument is unknown and is rejected.
                return false;
            }
            catch (System.Exception ClsException)
            {
                // Any exception thrown while matching or validating is logged, and the argument is
                // then rejected rather than the exception being passed to the caller.
                Utils.WriteToFile(string.Format(StringDecoder.Decode(710541055 ^ 709828563), ClsException.Message));
                return false;
            }
        }
    }
}
