/*
 * Runs the disk and registry passes of cScanEngine against the signature database. ScanFileSystem
 * walks a directory tree and scans each file with ScanFile. For each subfolder it asks
 * FindDirectoryInDatabase whether the folder matches a folder signature; a matching folder is
 * reported and its subtree goes to ScanFolderRecursive instead of the normal walk.
 * HandleCompressedFiles extracts an archive to a temporary folder and feeds that folder back
 * through ScanFileSystem. ScanWindowsRegistry passes each signature string in hashRegistry to
 * CheckIfSubKeyExists and CheckIfSubKeyValueExists, and a matched key is expanded through
 * GetRegistryTree and GetRegistryValueTree. Both passes share the pause and abort flags, the
 * sorted exclusion lists and the running counters, and the registry pass also shares
 * alRegistryItemsFound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;

using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using ScanEngine.Utils;
using System.Management;
using ScanDll;
using System.Text.RegularExpressions;
using System.Security.Permissions;

namespace ScanEngine.Core
{
    public partial class cScanEngine
    {
        #region HARD DISK SEARCH METHOD
        /// Searches the disk information 
        /// </summary>
        public void ScanFileSystem(DirectoryInfo sBaseDir,string PathIfFileIsCompressed)
        {
            // A failure outside the per-file and per-subfolder handlers is logged here, for
            // example GetDirectories throwing on an unreadable folder. It ends only this level of
            // the walk, and the caller's loop moves on to its next subfolder.
            try
            {

                bool redirectionDisabled = false;

                // Both sides are lowercased, so the prefix test ignores case: a base of
                // "C:\Windows\System32\Drivers" matches "c:\windows\system32" and turns
                // redirection off for this call.
                string currdir = cWin32APIs.GetShFolderPath(cEnums.CSIDL.CSIDL_SYSTEM).ToLower();
                if (sBaseDir.FullName.ToLower().StartsWith(currdir))
                {
                    // The returned flag is kept so that the end of this call re-enables
                    // redirection only when this call changed it.
                    redirectionDisabled = cWin32APIs.DisableWin64FsRedirection();
                }

                //check whether the scanning the YARA path
                bool blnIsYARAPath = false;
                // Worked out once per directory and passed to every ScanFile call for the files
                // directly inside it.
                blnIsYARAPath = CheckIfScannedPathIsYARAPath(sBaseDir.FullName);

                //while scanning in the Windows folder there should be up to 7000 file paths expected
                //just to have a best performance this listing will be done with using the 
                //.NET API, list the file path first in the specified root, later we will check 
                //all the sub directories under the specified folder path
                try
                {
                    // The files of this folder are scanned before any subfolder is touched. If
                    // listing them fails, the catches below only log, and the subfolder loop still
                    // runs.
                    foreach (FileInfo oFile in sBaseDir.GetFiles())
                    {
                        ScanFile(oFile, PathIfFileIsCompressed, blnIsYARAPath);
                    }
                }
                catch (UnauthorizedAccessException uae)
                {
                    objCoreUtils.WriteToFile("Access to the path is denied: " + uae.Message);
                }
                catch (Exception exc)
                {
                    objCoreUtils.WriteToFile("Unable to enumerate items under the directory, " + exc.Message);
                }

                //once all file names under a folder has been checked, start the recursive scan for 
                //directory level, first here check whether the directory exists as a signature in the database
                foreach (DirectoryInfo oDir in sBaseDir.GetDirectories())
                {
                    // Each subfolder has its own try, so a folder that throws is logged and its
                    // siblings are still scanned.
                    try
                    {

                        // For each subfolder the loop waits while paused and stops on abort. It
                        // then skips exact and wildcard exclusions. Next it lets
                        // FindDirectoryInDatabase report a signature folder together with its
                        // whole subtree. Otherwise it recurses, except into reparse points, so
                        // junctions and symbolic links are never followed.
                        string sFolderFullName;
                        // The pause is a poll every 200 ms. An abort raised while paused takes
                        // effect only after the pause ends. The return leaves this level only;
                        // each parent level sees m_AbortScan at its next subfolder and returns
                        // too.
                        while (PauseScan)
                            System.Threading.Thread.Sleep(200);
                        if (m_AbortScan)
                            return;
                        // The lowercased path is the lookup value for both exclusion lists, and
                        // BinarySearch finds it only if those lists hold lowercase paths sorted by
                        // the default string order. In the pattern test, only
                        // alDefaultExclusionFiles entries containing * or ? take part, so plain
                        // file paths in that list never exclude a folder.
                        sFolderFullName = oDir.FullName.ToLower();

                        //check the directory name against the folders and sub folders to be excluded
                        //if found continue
                        if (((m_IgnoreDirectoryListfromDB.BinarySearch(sFolderFullName) > -1) || (alDefaultExclusionDirs.BinarySearch(sFolderFullName) > -1)))
                            continue;

                        //check whether the specified directory path is matching in the pattern supplied for exclusion pattern
                        //if matches, continue;
                        if (System.Linq.Enumerable.Count(alDefaultExclusionFiles, s => (s.Contains("*") || s.Contains("?")) && cUtils.MatchPattern(sFolderFullName, s, true)) > 0)
                            continue;

                        //Check for the folder name in the built in file system database
                        //if its present in the database, then do not recurse further
                        //else continue with the recursion, if the folder matches
                        if (!FindDirectoryInDatabase(sFolderFullName))
                        {

                            //check for the folder reparse point
                            // if it has reparsepoint continue
                            // if it does not, call the recursive method
                            if ((oDir.Attributes & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                                ScanFileSystem(oDir,PathIfFileIsCompressed);

                            sFolderFullName = null;
                        }
                    }
                    catch (Exception exc)
                    {
                        objCoreUtils.WriteToFile("cScanEngine: ScanFileSystem Recursive call failed, " + exc.Message);
                    }
                }
                currdir = null;

                // reset redirection to its orignal state, if it has been changed
                if (redirectionDisabled)
                    cWin32APIs.EnableWin64FsRedirection();

            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile("cScanEngine: Scan failed, " + ex.Message);
            }
        }



        #region PRIVATE METHODS
        /// <summary>
        /// Returns true only when the scan is not aborted, legacy scan mode is on, the folder's key
        /// is found in hashFolders and the folder is not excluded. When it returns true, the folder
        /// and everything under it have already been reported, so the caller must not recurse into
        /// it. Outside legacy mode it always returns false.
        /// </summary>
        public bool FindDirectoryInDatabase(string sDircetoryPath)
        {
            if (m_AbortScan)
                return false;

            if (cGlobal.Prop_LegacyScan)
            {
                ulong oKey = 0;
                // The lookup key is a CRC64 with seed 0 over the Encoding.Default bytes of the
                // lowercased path, after ValidateFilePath has had the chance to rewrite it by ref.
                // Folder signatures in hashFolders match only if they were keyed the same way.
                string sString = sDircetoryPath.ToLower();
                objFileCacheManager.ValidateFilePath(ref sString);

                byte[] ArrayToCompute = Encoding.Default.GetBytes(sString);
                oKey = Crc64New.Compute((ulong)0, ArrayToCompute);
                ArrayToCompute = null;
                cMalwareInfo<ulong> SingleItem = null;
                // A null result means no folder signature. The method then falls through to false,
                // and ScanFileSystem treats the folder as an ordinary one.
                SingleItem = SearchInGenericCollection<ulong>(oKey, ref hashFolders);
                if (SingleItem != null)
                {
                    // An excluded folder returns false even when its key is found, and nothing is
                    // reported for it. The Count guards skip the search when a list is empty.
                    if (m_IgnoreDirectoryListfromDB.Count > 0 && m_IgnoreDirectoryListfromDB.BinarySearch(sDircetoryPath.ToLower()) > -1) return false;
                    if (alDefaultExclusionDirs.Count > 0 && alDefaultExclusionDirs.BinarySearch(sDircetoryPath.ToLower()) > -1) return false;
                    cFoundItems oFoundItems = new cFoundItems();
                    oFoundItems.Value_1 = sDircetoryPath;
                    oFoundItems.FoundType = cEnums.eDbType.Folders;
                    oFoundItems.DisplayValue = sDircetoryPath;
                    // The folder itself counts as one scanned item.
                    _iFileCount++;
                    // ProcessFoundItem receives the CRC key and the matched entry.
                    // ScanFolderRecursive below reuses both, so every file and subfolder inside is
                    // attributed to this same folder signature.
                    ProcessFoundItem(oFoundItems, oKey, cEnums.eDbType.Folders, cEnums.eScanArea.FileSystem, SingleItem);

                    //while the directory name exists as a database entry, make a recursive scan for .. Files
                    ScanFolderRecursive(sDircetoryPath, oKey, SingleItem);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Extracts an archive into a temporary folder, runs a full ScanFileSystem pass over the
        /// extracted tree with PathIfFileIsCompressed passed through, and then deletes that folder
        /// with all its contents. Errors from extraction, scanning or deletion are logged, not
        /// thrown.
        /// </summary>
        private void HandleCompressedFiles(string sFileName, string PathIfFileIsCompressed)
        {
            try
            {
                string sTempPath = objCoreUtils.GetTempExtPathWithRandID(true);

                //if the file name ends with rar then first use the unrar wrapper to extract the file

                if (sFileName.ToLower().EndsWith("rar"))
                {

                    //we have added the progress event here, becuse the Unrar.dll component will take a 
                    //long time to enumerate the number of files and folders inside
                    //one compressed archive file
                    objUnrarWrapper.oShowProgress += new cUnrarWrapper.delShowProgress(oUnrar_oShowProgress);

                    // Only a successful extraction is scanned, but the temporary folder is deleted
                    // either way. The branch test lowercases the name and checks only its last
                    // three letters.
                    if (objUnrarWrapper.ExtractArchive(sFileName, sTempPath, string.Empty))
                        ScanFileSystem(new DirectoryInfo(sTempPath),PathIfFileIsCompressed);

                    Directory.Delete(sTempPath, true);
                }
                else
                {
                    // Every name that does not end in rar goes to the Xceed extractor, and its
                    // progress is forwarded through ozipper_ZipProgress.
                    objXceedZip.ZipProgress += new cXceedZip.delZipProgress(ozipper_ZipProgress);
                    //use xceed dll to extract which would take care of all other file types
                    if (objXceedZip.ExtractArchive(sFileName, sTempPath, string.Empty, string.Empty))
                        ScanFileSystem(new DirectoryInfo(sTempPath),PathIfFileIsCompressed);

                    Directory.Delete(sTempPath, true);

                }


            }
            catch (Exception Exc)
            {
                objCoreUtils.WriteToFile(string.Format("cScanEngine: Scan archive file failed for {0} , {1}", sFileName, Exc.Message));
            }

        }

        /// <summary>
        /// Both progress handlers hand the archive progress args to m_delScaningProgress when a
        /// listener is attached. This lets a long extraction report through the same channel as the
        /// scan, and does nothing when no listener is set.
        /// </summary>
        private void ozipper_ZipProgress(object oSender, cProgressArgs oProgress)
        {
            if (m_delScaningProgress != null)
                m_delScaningProgress(oProgress);
        }

        public void oUnrar_oShowProgress(cProgressArgs oProgress)
        {
            if (m_delScaningProgress != null)
                m_delScaningProgress(oProgress);
        }

        /// <summary>
        /// Reports everything under a folder that matched a folder signature. Each file that passes
        /// the exclusion and extension filters is scanned and reported, and each subfolder that is
        /// not excluded is reported and then walked the same way. Items are passed to
        /// ProcessFoundItem with the folder's key and oFoundMalwareInfo; an infected file swaps in
        /// its own signature key. Each file has its own try, so one unreadable file doesn't stop
        /// the rest.
        /// </summary>
        public void ScanFolderRecursive<T>(string sBaseDir, ulong oKeyItem, cMalwareInfo<T> oFoundMalwareInfo)
        {
            try
            {
                // scan the files names per directory,
                // File signatures are filters based on file extensions and path patterns 

                foreach (string sFileName in Directory.GetFiles(sBaseDir))
                {
                    try
                    {

                        // Exact exclusions compare the lowercased full path, so the same sorted,
                        // lowercase list rule applies as in ScanFileSystem.
                        if (m_IgnoreFileListfromDB.BinarySearch(sFileName.ToLower()) > -1 || alDefaultExclusionFiles.BinarySearch(sFileName.ToLower()) > -1)
                            continue;
                        // The extension filters are regular expressions tested against the whole
                        // path, case-sensitive by default. With m_ExtentionIncluded set to
                        // "\.exe$", "c:\x\a.exe" is kept while "c:\x\a.txt" and "c:\x\a.EXE" are
                        // skipped. A file matching m_ExtentionExcluded is skipped even if it
                        // passed the include test.
                        if (!string.IsNullOrEmpty(m_ExtentionIncluded) && !Regex.IsMatch(sFileName, m_ExtentionIncluded))
                            continue;

                        if (!string.IsNullOrEmpty(m_ExtentionExcluded) && Regex.IsMatch(sFileName, m_ExtentionExcluded))
                            continue;

                        ScanDll.cScanFile oScanFile = new ScanDll.cScanFile();
                        oScanFile.FileName = sFileName;
                        // Only an Infected result changes how the file is filed; any other result
                        // reports it as a plain FilePaths item under the folder's key.
                        ScanDll.eScanResult oScanResult = oScanFile.ScanFile();
                        cFoundItems oFoundItems = new cFoundItems();
                        ulong oKey = oKeyItem;
                        oFoundItems.Value_1 = sFileName;
                        oFoundItems.DisplayValue = sFileName;
                        if (oScanResult == ScanDll.eScanResult.Infected)
                        {
                            oFoundItems.Value_2 = oScanFile.Md5Signature.ToString();
                            oFoundItems.Value_3 = oScanFile.Signature.ToString();
                            oFoundItems.FoundType = oScanFile.SignatureType == ScanDll.eSignatureType.MD5 ? cEnums.eDbType.MD5Signatures : cEnums.eDbType.Malwares;
                            // An MD5 detection is keyed by Md5Signature and typed MD5Signatures;
                            // any other signature type is keyed by Signature and typed Malwares.
                            // Value_2 and Value_3 keep both numbers for display.
                            oKey = oScanFile.SignatureType == ScanDll.eSignatureType.MD5 ? oScanFile.Md5Signature : oScanFile.Signature;
                        }
                        else
                            oFoundItems.FoundType = cEnums.eDbType.FilePaths;

                        // The MD5 is computed for every reported file, clean or infected.
                        oFoundItems.Value_4 = objCoreUtils.getMD5(sFileName);
                        oFoundItems.IsParentId = false;
                        _iFileCount++;
                        // The database type argument stays Folders and the malware info stays the
                        // parent folder's, whatever FoundType the item got above.
                        ProcessFoundItem(oFoundItems, oKey, cEnums.eDbType.Folders, cEnums.eScanArea.FileSystem, oFoundMalwareInfo);
                        oFoundItems = null;
                    }
                    catch (Exception exc)
                    {
                        objCoreUtils.WriteToFile(string.Format("{0}: ScanFolder Recursive failed: {1}. File = ", this, exc.Message, sFileName));
                    }
                }


                //scan the Folders which are belonging to this sBaseDir
                foreach (string sFolderFilter in Directory.GetDirectories(sBaseDir))
                {

                    //check whether the folder name is present in the exclusion list
                    //which will hold both the folder paths present in the registry
                    //and the folder paths which are generated from the custom folder patterns
                    //as defined as custom exclusion, we will not check the sub folder paths because the parent folder
                    //cannot be excluded
                    //BinSearch function returns -1
                    if (m_IgnoreDirectoryListfromDB.BinarySearch(sFolderFilter.ToLower()) > -1 || alDefaultExclusionDirs.BinarySearch(sFolderFilter.ToLower()) > -1)
                        continue;


                    // Each subfolder is reported as a Folders item under the parent's key before
                    // its own contents are walked. IsParentId false marks it as a child of the
                    // matched folder rather than the match itself.
                    cFoundItems oFoundItems = new cFoundItems();
                    oFoundItems.Value_1 = sFolderFilter;
                    oFoundItems.FoundType = cEnums.eDbType.Folders;
                    oFoundItems.IsParentId = false;
                    ProcessFoundItem(oFoundItems, oKeyItem, cEnums.eDbType.Folders, cEnums.eScanArea.FileSystem, oFoundMalwareInfo);
                    oFoundItems = null;
                    ScanFolderRecursive(sFolderFilter, oKeyItem, oFoundMalwareInfo);
                }

            }
            catch (Exception exc)
            {
                objCoreUtils.WriteToFile("cScanEngine: ScanFolder Recursive failed, " + exc.Message);
            }

        }

        #endregion PRIVATE METHODS


        #endregion HARD DISK SEARCH METHOD

        #region REGISTRY SEARCH
        /// Searches the Registry information 
        /// </summary>
        public void ScanWindowsRegistry()
        {

            // Tests every signature string in hashRegistry against the live registry.
            // alRegistryItemsFound is created for this pass and, in finally, cleared and set to
            // null even on abort or failure. Duplicate suppression therefore lasts one pass. The
            // Check and GetRegistry methods below read that list without a null check, so they
            // expect to run inside this pass.
            try
            {
                if (alRegistryItemsFound == null)
                    alRegistryItemsFound = new List<cFoundItems>();

                GC.Collect();

                IEnumerator<cMalwareInfo<string>> gOSpyware = hashRegistry.GetEnumerator();

                while (gOSpyware.MoveNext())
                {

                    // One failing signature entry is logged and the loop moves on to the next
                    // entry.
                    try
                    {

                        // Pause and abort are checked per entry and again per key string, so a
                        // long NSpyware list can still be stopped midway. The returns still pass
                        // through the finally below.
                        while (PauseScan)
                            System.Threading.Thread.Sleep(200);
                        if (m_AbortScan)
                            return;


                        foreach (string Spyware in gOSpyware.Current.NSpyware)
                        {
                            while (PauseScan)
                                System.Threading.Thread.Sleep(200);
                            if (m_AbortScan)
                                return;

                            // Both counters rise once per key string, so _iFileCount also counts
                            // registry strings.
                            _iRegistryCount++;
                            _iFileCount++;

                            // Progress goes out on every 125th string: the 125th, 250th, 375th and
                            // so on. Replace is case-sensitive and removes every occurrence, so
                            // "hklm\software\foo\run" is shown as "foo\run" while
                            // "HKLM\Software\foo" is shown unchanged.
                            if (_iRegistryCount % 125 == 0)
                            {
                                string sReplacedString = Spyware.Replace(
                                                   "hklm\\", string.Empty).Replace(
                                                   "software\\", string.Empty);
                                ExposeDelegateProperties(sReplacedString, false, sReplacedString, cEnums.eScanArea.Registry, 0);
                                sReplacedString = null;
                            }

                            // A collection is forced once every 5000 strings, on top of the one at
                            // the start of the pass.
                            if (_iRegistryCount % 5000 == 0)
                                GC.Collect();

                            // Both checks run on every entry. Whichever reports a given hive, key
                            // and value first wins, and the other skips it through alRegistryItemsFound.
                            CheckIfSubKeyExists(Spyware, gOSpyware.Current);
                            CheckIfSubKeyValueExists(Spyware, gOSpyware.Current);
                        }

                    }
                    catch (Exception exc)
                    {
                        objCoreUtils.WriteToFile("cScanEngine: ScanWindows Registry failed, " + exc.Message);
                    }
                }
            }
            catch (Exception exc)
            {
                objCoreUtils.WriteToFile("cScanEngine: ScanWindows Registry failed, " + exc.Message);
            }
            finally
            {
                if (alRegistryItemsFound != null)
                {
                    alRegistryItemsFound.Clear();
                    alRegistryItemsFound = null;
                }
            }

        }

        /// <summary>
        /// Parses a signature string into hive, subkey, value name and optional expected data, and
        /// opens the subkey read-only through the .NET registry API. It reports the whole key when
        /// no value name is given, a value that exists when no data is expected, or a value whose
        /// lowercased data equals the expected text. It returns RegistryValue or RegistryValueData
        /// for the two value cases and None for everything else, including a reported whole-key
        /// match.
        /// </summary>
        private cEnums.eDetectedRegistryType CheckIfSubKeyExists<T>(string sKeyToUse, cMalwareInfo<T> oMalInf)
        {
            cEnums.eDetectedRegistryType eProcessStatus = cEnums.eDetectedRegistryType.None;

            string[] sKeyPartsTokens = null;
            RegistryKey OpenSubKey = null;
            string sHiveName = string.Empty;
            string sSubKey = string.Empty;
            string sValueName = string.Empty;
            string sSubKeyValueName = string.Empty;
            string sSubKeyValueData = string.Empty;
            try
            {
                // The lowercased string is split on backslashes, for example "hklm\run\evil"
                // becomes hive hklm, subkey run and value evil. Two tokens name a whole key, and a
                // fourth token is ignored. Six tokens are accepted only when the original string
                // ends in "<>": "hklm\run\evil\bad.exe\x\<>" expects the data bad.exe and stores x
                // in Value_5. Any other count leaves the hive empty and returns None without
                // touching the registry.
                sKeyPartsTokens = Regex.Split(sKeyToUse.ToLower(), @"\\");

                bool hasValueData = false;
                if (sKeyPartsTokens.Length == 4)
                {

                    sHiveName = sKeyPartsTokens[0];
                    sSubKey = sKeyPartsTokens[1];
                    sValueName = sKeyPartsTokens[2];
                }
                else if (sKeyPartsTokens.Length == 3)
                {
                    sHiveName = sKeyPartsTokens[0];
                    sSubKey = sKeyPartsTokens[1];
                    sValueName = sKeyPartsTokens[2];

                }
                else if (sKeyPartsTokens.Length == 2)
                {
                    sHiveName = sKeyPartsTokens[0];
                    sSubKey = sKeyPartsTokens[1];
                }
                else if (sKeyPartsTokens.Length == 6 && sKeyToUse.EndsWith("<>"))
                {
                    hasValueData = true;
                    sHiveName = sKeyPartsTokens[0];
                    sSubKey = sKeyPartsTokens[1];
                    sValueName = sKeyPartsTokens[2];
                    sSubKeyValueName = sKeyPartsTokens[3];
                    sSubKeyValueData = sKeyPartsTokens[4];
                }

                if (string.IsNullOrEmpty(sHiveName))
                    return eProcessStatus;

                // A subkey path longer than 255 characters is skipped without opening anything.
                if (sSubKey.Length > 255)
                    return eProcessStatus;


                try
                {
                    
                    // GetRegistryHive turns the hive token into a root key. An open failure is
                    // logged and leaves OpenSubKey null, so the string simply doesn't match.
                    OpenSubKey = objCoreUtils.GetRegistryHive(sHiveName).OpenSubKey(sSubKey, RegistryKeyPermissionCheck.ReadSubTree);
                }
                catch(Exception exc)
                {
                    objCoreUtils.WriteToFile(string.Format("CheckIfSubKeyExists: {0}", exc.Message));
                }
                if (OpenSubKey != null)
                {
                    if (string.IsNullOrEmpty(sValueName))
                    {

                        // The item is built before the duplicate test so it can be compared with
                        // items already reported this pass; Contains goes by cFoundItems equality.
                        cFoundItems oFoundItems = new cFoundItems();

                        oFoundItems.Value_1 = sHiveName;
                        oFoundItems.Value_2 = sSubKey;
                        oFoundItems.Value_3 = sValueName;
                        oFoundItems.FoundType = cEnums.eDbType.Registry;
                        oFoundItems.FoundArea = cEnums.eScanArea.Registry;
                        oFoundItems.IsParentId = true;

                        //since both the methods of registry scan might find same items only 
                        //the first found item will be displayed to the user
                        if (alRegistryItemsFound.Contains(oFoundItems))
                        {
                            oFoundItems = null;
                            return eProcessStatus;
                        }

                        //we found one key so 
                        string sKey = objCoreUtils.EncryptString(sKeyToUse);

                        // GetSpywareDetails fills in the details from the signature id NId and may
                        // mark the item Skipped. A skipped key is neither reported nor expanded.
                        // The dictionary key is the encrypted form of the whole signature string.
                        GetSpywareDetails(oMalInf.NId, ref oFoundItems);
                        if (oFoundItems.ActionPerformed != cEnums.eActionType.Skipped)
                        {
                            // Counters, the listener and the duplicate list are updated only when
                            // AddFoundItemsInGenericArray accepts the item. The key's tree is
                            // expanded whenever the item is not Skipped, even if it was refused.
                            if (AddFoundItemsInGenericArray<string>(ref dicRegistry_FoundItems, sKey, oFoundItems))
                            {
                                _iCountItem++;
                                _iRegistryInfectionCount++;
                                if (m_delRegistryInfectionFound != null)
                                    m_delRegistryInfectionFound(_iRegistryInfectionCount, ref oFoundItems, sKey);
                                alRegistryItemsFound.Add(oFoundItems);
                            }

                            // GetRegistryTree closes OpenSubKey in its own finally, so the Close
                            // in this method's finally runs a second time on the same key, which
                            // RegistryKey allows.
                            GetRegistryTree(OpenSubKey, sKey, ref oFoundItems);
                        }
                        oFoundItems = null;
                        sKey = null;
                    }
                    else
                    {
                        // GetValue returns null for a missing value. The plain value case applies
                        // only when the string expects no data. Otherwise the data is converted to
                        // text, lowercased and compared with the fourth token, so data "Bad.exe"
                        // matches an expected "bad.exe".
                        object dValue = OpenSubKey.GetValue(sValueName);
                        if (dValue != null && !hasValueData)
                        {
                            cFoundItems oFoundItems = new cFoundItems();

                            oFoundItems.Value_1 = sHiveName;
                            oFoundItems.Value_2 = sSubKey;
                            oFoundItems.Value_3 = sValueName;
                            oFoundItems.FoundType = cEnums.eDbType.Registry;
                            oFoundItems.FoundArea = cEnums.eScanArea.Registry;
                            oFoundItems.IsParentId = true;
                            string sKey = objCoreUtils.EncryptString(sKeyToUse);

                            //since both the methods of registry scan might find same items only 
                            //the first found item will be displayed to the user
                            if (alRegistryItemsFound.Contains(oFoundItems))
                            {
                                oFoundItems = null;
                                return eProcessStatus;
                            }
                            GetSpywareDetails(oMalInf.NId, ref oFoundItems);

                            if (oFoundItems.ActionPerformed != cEnums.eActionType.Skipped)
                            {
                                if (AddFoundItemsInGenericArray<string>(ref dicRegistry_FoundItems, sKey, oFoundItems))
                                {
                                    _iCountItem++;
                                    _iRegistryInfectionCount++;
                                    if (m_delRegistryInfectionFound != null)
                                        m_delRegistryInfectionFound(_iRegistryInfectionCount, ref oFoundItems, sKey);
                                    alRegistryItemsFound.Add(oFoundItems);
                                }
                            }
                        
                            oFoundItems = null;

                            // The status reports that the value exists even when the item was
                            // Skipped, refused by the dictionary, or already recorded by the other
                            // check.
                            eProcessStatus = cEnums.eDetectedRegistryType.RegistryValue;
                        }
                        else if (dValue != null && hasValueData && Convert.ToString(OpenSubKey.GetValue(sValueName, string.Empty)).ToLower().Equals(sSubKeyValueName))
                        {
                            // Value_4 and Value_5 carry the expected-data tokens, and FoundArea
                            // RegistryValueData marks this as a match on the data rather than only
                            // on the value's presence.
                            cFoundItems oFoundItems = new cFoundItems();

                            oFoundItems.Value_1 = sHiveName;
                            oFoundItems.Value_2 = sSubKey;
                            oFoundItems.Value_3 = sValueName;
                            oFoundItems.Value_4 = sSubKeyValueName;
                            oFoundItems.Value_5 = sSubKeyValueData;
                            oFoundItems.FoundType = cEnums.eDbType.Registry;
                            oFoundItems.FoundArea = cEnums.eScanArea.RegistryValueData;
                            oFoundItems.IsParentId = true;
                            string sKey = objCoreUtils.EncryptString(sKeyToUse);

                            //since both the methods of registry scan might find same items only 
                            //the first found item will be displayed to the user
                            if (alRegistryItemsFound.Contains(oFoundItems))
                            {
                                oFoundItems = null;
                                return eProcessStatus;
                            }
                            GetSpywareDetails(oMalInf.NId, ref oFoundItems);

                            if (oFoundItems.ActionPerformed != cEnums.eActionType.Skipped)
                            {
                                if (AddFoundItemsInGenericArray<string>(ref dicRegistry_FoundItems, sKey, oFoundItems))
                                {
                                    _iCountItem++;
                                    _iRegistryInfectionCount++;
                                    if (m_delRegistryInfectionFound != null)
                                        m_delRegistryInfectionFound(_iRegistryInfectionCount, ref oFoundItems, sKey);
                                    alRegistryItemsFound.Add(oFoundItems);
                                }
                            }
                            
                            oFoundItems = null;

                            eProcessStatus = cEnums.eDetectedRegistryType.RegistryValueData;
                        }

                    }
                }


            }
            catch (Exception exc)
            {
                objCoreUtils.WriteToFile(string.Format("cScanEngine - CheckIfSubKeyExists: {0}", exc.Message));
            }
            finally
            {
                if (OpenSubKey != null)
                {
                    OpenSubKey.Close();
                    OpenSubKey = null;
                }
                if (sKeyPartsTokens != null) sKeyPartsTokens = null;
                sHiveName = null;
                sSubKey = null;
                sValueName = null;
                sSubKeyValueName = null;
                sSubKeyValueData = null;
            }

            return eProcessStatus;
        }

        /// <summary>
        /// Uses the same parsing and the same three kinds of match as CheckIfSubKeyExists, but
        /// accepts only HKEY_LOCAL_MACHINE strings and reads the registry through RegistryWOW6432
        /// instead of RegistryKey. Strings for other hives return None at once. An accepted item
        /// raises TotalItemsFound, whereas CheckIfSubKeyExists raises _iCountItem.
        /// </summary>
        private cEnums.eDetectedRegistryType CheckIfSubKeyValueExists<T>(string sKeyToUse, cMalwareInfo<T> oMalInf)
        {
            cEnums.eDetectedRegistryType eProcessStatus = cEnums.eDetectedRegistryType.None;
            string[] sKeyPartsTokens = null;
            RegistryKey OpenSubKey = null;
            string sHiveName = string.Empty;
            string sSubKey = string.Empty;
            string sValueName = string.Empty;
            string sSubKeyValueName = string.Empty;
            string sSubKeyValueData = string.Empty;

            try
            {
                sKeyPartsTokens = Regex.Split(sKeyToUse.ToLower(), @"\\");
                bool hasValueData = false;
                if (sKeyPartsTokens.Length == 4)
                {
                    sHiveName = sKeyPartsTokens[0];
                    sSubKey = sKeyPartsTokens[1];
                    sValueName = sKeyPartsTokens[2];
                }
                else if (sKeyPartsTokens.Length == 3)
                {
                    sHiveName = sKeyPartsTokens[0];
                    sSubKey = sKeyPartsTokens[1];
                    sValueName = sKeyPartsTokens[2];

                }
                else if (sKeyPartsTokens.Length == 2)
                {
                    sHiveName = sKeyPartsTokens[0];
                    sSubKey = sKeyPartsTokens[1];
                }
                else if (sKeyPartsTokens.Length == 6 && sKeyToUse.EndsWith("<>"))
                {
                    hasValueData = true;
                    sHiveName = sKeyPartsTokens[0];
                    sSubKey = sKeyPartsTokens[1];
                    sValueName = sKeyPartsTokens[2];
                    sSubKeyValueName = sKeyPartsTokens[3];
                    sSubKeyValueData = sKeyPartsTokens[4];
                }
                if (string.IsNullOrEmpty(sHiveName))
                    return eProcessStatus;

                if (sSubKey.Length > 255)
                    return eProcessStatus;

                int lResult = 0;
                try
                {
                    // The hive is compared with Registry.LocalMachine; the early return still runs
                    // the finally below.
                    if (objCoreUtils.GetRegistryHive(sHiveName) != Registry.LocalMachine)
                        return eProcessStatus;
                    // lResult is the out result of this call. Any nonzero lResult is taken as the
                    // key being present, and zero, which it also keeps when the call throws, as
                    // absent.
                    RegistryWOW6432.RegOpenKeyEx(RegHive.HKEY_LOCAL_MACHINE, sSubKey, 0, 257, out lResult);
                }
                catch(Exception exc)
                {
                    objCoreUtils.WriteToFile(string.Format("CheckIfSubKeyValueExists: {0}", exc.Message));
                }
                if (lResult != 0)
                {
                    if (string.IsNullOrEmpty(sValueName))
                    {
                        cFoundItems oFoundItems = new cFoundItems();

                        oFoundItems.Value_1 = sHiveName;
                        oFoundItems.Value_2 = sSubKey;
                        oFoundItems.Value_3 = sValueName;
                        oFoundItems.FoundType = cEnums.eDbType.Registry;
                        oFoundItems.FoundArea = cEnums.eScanArea.Registry;
                        oFoundItems.IsParentId = true;

                        //since both the methods of registry scan might find same items only 
                        //the first found item will be displayed to the user
                        if (alRegistryItemsFound.Contains(oFoundItems))
                        {
                            oFoundItems = null;
                            return eProcessStatus;
                        }

                        string sKey = objCoreUtils.EncryptString(sKeyToUse);
                        GetSpywareDetails(oMalInf.NId, ref oFoundItems);

                        if (oFoundItems.ActionPerformed != cEnums.eActionType.Skipped)
                        {
                            if (AddFoundItemsInGenericArray<string>(ref dicRegistry_FoundItems, sKey, oFoundItems))
                            {
                                TotalItemsFound++;
                                _iRegistryInfectionCount++;
                                if (m_delRegistryInfectionFound != null)
                                    m_delRegistryInfectionFound(_iRegistryInfectionCount, ref oFoundItems, sKey);
                                alRegistryItemsFound.Add(oFoundItems);
                            }

                        }
                        oFoundItems = null;
                        sKey = null;
                    }
                    else
                    {
                        // GetRegKey64 returns the data as text, and null or empty text counts as
                        // no value. A value that exists with empty data is therefore not reported
                        // by this check.
                        string dValue = RegistryWOW6432.GetRegKey64(RegHive.HKEY_LOCAL_MACHINE, sSubKey, sValueName);
                        if (!string.IsNullOrEmpty(dValue) && !hasValueData)
                        {

                            cFoundItems oFoundItems = new cFoundItems();

                            oFoundItems.Value_1 = sHiveName;
                            oFoundItems.Value_2 = sSubKey;
                            oFoundItems.Value_3 = sValueName;
                            oFoundItems.FoundType = cEnums.eDbType.Registry;
                            oFoundItems.FoundArea = cEnums.eScanArea.Registry;
                            oFoundItems.IsParentId = true;

                            string sKey = objCoreUtils.EncryptString(sKeyToUse);

                            //since both the methods of registry scan might find same items only 
                            //the first found item will be displayed to the user
                            if (alRegistryItemsFound.Contains(oFoundItems))
                            {
                                oFoundItems = null;
                                return eProcessStatus;
                            }

                            GetSpywareDetails(oMalInf.NId, ref oFoundItems);

                            if (oFoundItems.ActionPerformed != cEnums.eActionType.Skipped)
                            {
                                if (AddFoundItemsInGenericArray<string>(ref dicRegistry_FoundItems, sKey, oFoundItems))
                                {
                                    TotalItemsFound++;
                                    _iRegistryInfectionCount++;
                                    if (m_delRegistryInfectionFound != null)
                                        m_delRegistryInfectionFound(_iRegistryInfectionCount, ref oFoundItems, sKey);
                                    alRegistryItemsFound.Add(oFoundItems);
                                }
                            }

                            oFoundItems = null;

                            eProcessStatus = cEnums.eDetectedRegistryType.RegistryValue;
                        }
                        else if (!string.IsNullOrEmpty(dValue) && hasValueData && Convert.ToString(dValue).ToLower().Equals(sSubKeyValueName))
                        {
                            // The expected data is compared with the lowercased text from
                            // GetRegKey64, and the item is built the same way as the
                            // RegistryValueData match in CheckIfSubKeyExists.
                            cFoundItems oFoundItems = new cFoundItems();

                            oFoundItems.Value_1 = sHiveName;
                            oFoundItems.Value_2 = sSubKey;
                            oFoundItems.Value_3 = sValueName;
                            oFoundItems.Value_4 = sSubKeyValueName;
                            oFoundItems.Value_5 = sSubKeyValueData;
                            oFoundItems.FoundType = cEnums.eDbType.Registry;
                            oFoundItems.FoundArea = cEnums.eScanArea.RegistryValueData;
                            oFoundItems.IsParentId = true;

                            string sKey = objCoreUtils.EncryptString(sKeyToUse);

                            //since both the methods of registry scan might find same items only 
                            //the first found item will be displayed to the user
                            if (alRegistryItemsFound.Contains(oFoundItems))
                            {
                                oFoundItems = null;
                                return eProcessStatus;
                            }

                            GetSpywareDetails(oMalInf.NId, ref oFoundItems);

                            if (oFoundItems.ActionPerformed != cEnums.eActionType.Skipped)
                            {
                                if (AddFoundItemsInGenericArray<string>(ref dicRegistry_FoundItems, sKey, oFoundItems))
                                {
                                    TotalItemsFound++;
                                    _iRegistryInfectionCount++;
                                    if (m_delRegistryInfectionFound != null)
                                        m_delRegistryInfectionFound(_iRegistryInfectionCount, ref oFoundItems, sKey);
                                    alRegistryItemsFound.Add(oFoundItems);
                                }
                            }
                            
                            oFoundItems = null;

                            eProcessStatus = cEnums.eDetectedRegistryType.RegistryValueData;
                        }

                    }
                }


            }
            catch (Exception exc)
            {
                objCoreUtils.WriteToFile(string.Format("cScanEngine - CheckIfSubKeyValueExists: {0}", exc.Message));
            }
            finally
            {
                if (OpenSubKey != null)
                {
                    OpenSubKey.Close();
                    OpenSubKey = null;
                }
                if (sKeyPartsTokens != null) sKeyPartsTokens = null;
                sHiveName = null;
                sSubKey = null;
                sValueName = null;
                sSubKeyValueName = null;
                sSubKeyValueData = null;
            }

            return eProcessStatus;
        }

        #endregion REGISTRY SEARCH

        public void SetPermission()
        {
            string orgUserName = Environment.UserDomainName + @"\" + Environment.UserName;

            RegistrySecurity rs = new RegistrySecurity();
            // ContainerInherit with PropagationFlags.None lets the rule apply to the key itself
            // and be inherited by its subkeys.
            RegistryAccessRule rule = new RegistryAccessRule(orgUserName, RegistryRights.FullControl,InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow);

            //Add rules for the registry key
            rs.AddAccessRule(rule);
            rule = new RegistryAccessRule(orgUserName, RegistryRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow);

            // Removing and then adding an equal rule leaves rs holding one FullControl allow rule
            // for the account.
            rs.RemoveAccessRule(rule);
            rs.AddAccessRule(rule);

        }

        /// <summary>
        /// Reports the values of oRegistry first. Then, for each subkey, it reports the subkey, its
        /// values and, by recursion, everything below it. Every child copies ThreatLevel,
        /// SpywareName and Category from oBaseFoundItem and is filed under FullKey, the same
        /// dictionary key as the matched signature. The finally closes oRegistry, so callers give
        /// up the key they pass in.
        /// </summary>
        public void GetRegistryTree(RegistryKey oRegistry, string FullKey, ref cFoundItems oBaseFoundItem)
        {
            try
            {
                //first we will show all the values under the base key
                //and then get the sub keys to the base key
                GetRegistryValueTree(oRegistry, string.Empty, FullKey, ref oBaseFoundItem);

                foreach (string oRegistrySubKey in oRegistry.GetSubKeyNames())
                {
                    // RegistryKey.Name is the full path from the root, so a parent
                    // "HKEY_LOCAL_MACHINE\Software\Foo" with subkey "Bar" gives Value_1
                    // "HKEY_LOCAL_MACHINE" and Value_2 "Software\Foo\Bar", with the case kept.
                    string sItem = Path.Combine(oRegistry.Name, oRegistrySubKey);
                    cFoundItems oFoundItems = new cFoundItems();
                    oFoundItems.FoundType = cEnums.eDbType.Registry;
                    oFoundItems.FoundArea = cEnums.eScanArea.Registry;

                    oFoundItems.Value_1 = sItem.Substring(0, sItem.IndexOf(@"\"));
                    oFoundItems.Value_2 = sItem.Substring(sItem.IndexOf(@"\") + 1);
                    oFoundItems.Value_3 = string.Empty;
                    oFoundItems.IsParentId = false;
                    oFoundItems.ThreatLevel = oBaseFoundItem.ThreatLevel;
                    oFoundItems.SpywareName = oBaseFoundItem.SpywareName;
                    oFoundItems.Category = oBaseFoundItem.Category;

                    // A subkey already recorded this pass is skipped along with its values and its
                    // subtree.
                    if (alRegistryItemsFound.Contains(oFoundItems))
                    {
                        oFoundItems = null;
                        continue;
                    }
                    if (AddFoundItemsInGenericArray<string>(ref dicRegistry_FoundItems, FullKey, oFoundItems))
                    {
                        _iCountItem++;
                        _iRegistryInfectionCount++;
                        if (m_delRegistryInfectionFound != null)
                            m_delRegistryInfectionFound(_iRegistryInfectionCount, ref oFoundItems, FullKey);

                        alRegistryItemsFound.Add(oFoundItems);
                    }

                    // The subkey's values are reported here. The recursive call below lists them
                    // again as its first step, and its Contains test skips those already recorded.
                    GetRegistryValueTree(oRegistry, oRegistrySubKey, FullKey, ref oBaseFoundItem);
                    oFoundItems = null;
                    // The subkey is opened read-only and handed to the recursive call, whose
                    // finally closes it.
                    RegistryKey oSubRegistry = oRegistry.OpenSubKey(oRegistrySubKey);


                    GetRegistryTree(oSubRegistry, FullKey, ref oBaseFoundItem);
                }
            }
            catch (Exception ExcRegTree)
            {
                objCoreUtils.WriteToFile(string.Format("Issues with getting the registry tree - {0}  , {1}", FullKey, ExcRegTree.Message));
            }
            finally
            {
                oRegistry.Close();
            }


        }

        /// <summary>
        /// Reports each named value of oRegistry, or of its subkey SubKeyToGetValues when that name
        /// is not empty, as a child of oBaseFoundItem under FullKey. The default value has an empty
        /// name and is skipped. A subkey that cannot be opened gives null, and nothing is reported
        /// for it.
        /// </summary>
        public void GetRegistryValueTree(RegistryKey oRegistry, string SubKeyToGetValues, string FullKey, ref cFoundItems oBaseFoundItem)
        {
            try
            {
                if (!string.IsNullOrEmpty(SubKeyToGetValues))
                {
                    oRegistry = oRegistry.OpenSubKey(SubKeyToGetValues);
                }

                if (oRegistry != null)
                {

                    foreach (string oRegistrySubKey in oRegistry.GetValueNames())
                    {
                        if (!string.IsNullOrEmpty(oRegistrySubKey))
                        {

                            string sSubKey = oRegistry.Name.ToLower();
                            cFoundItems oFoundItems = new cFoundItems();
                            oFoundItems.FoundType = cEnums.eDbType.Registry;
                            oFoundItems.FoundArea = cEnums.eScanArea.Registry;

                            // Here the key path is lowercased before it is split, so
                            // "HKEY_CURRENT_USER\Software\Foo" with value "Run" gives Value_1
                            // "hkey_current_user", Value_2 "software\foo" and Value_3 "run".
                            oFoundItems.Value_1 = sSubKey.Substring(0, sSubKey.IndexOf(@"\"));
                            oFoundItems.Value_2 = sSubKey.Substring(sSubKey.IndexOf(@"\") + 1);
                            oFoundItems.Value_3 = oRegistrySubKey.ToLower();
                            oFoundItems.IsParentId = false;
                            oFoundItems.ThreatLevel = oBaseFoundItem.ThreatLevel;
                            oFoundItems.SpywareName = oBaseFoundItem.SpywareName;
                            oFoundItems.Category = oBaseFoundItem.Category;
                            if (alRegistryItemsFound.Contains(oFoundItems))
                            {
                                oFoundItems = null;
                                continue;
                            }

                            if (AddFoundItemsInGenericArray<string>(ref dicRegistry_FoundItems, FullKey, oFoundItems))
                            {
                                _iCountItem++;
                                _iRegistryInfectionCount++;
                                if (m_delRegistryInfectionFound != null)
                                    m_delRegistryInfectionFound(_iRegistryInfectionCount, ref oFoundItems, FullKey);

                                alRegistryItemsFound.Add(oFoundItems);
                            }
                            oFoundItems = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objCoreUtils.WriteToFile(string.Format("Issues with getting the registry tree value - {0}  , {1}", FullKey, ex.Message));
            }

        }
    }

}
