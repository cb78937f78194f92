/*
 * Decides whether one file is a detection and builds the result list that removal then acts on.
 * Both detectors drop excluded paths, then look the file up by content hash or signature and,
 * failing that, by a CRC of its normalized lower-cased path. On a hit they fill the caller's
 * cFoundItems and out values and return true. IsFileFound hashes through ScanDll's cScanFile and
 * can fall back to YARA rules, while IsFileFoundALTERNATE hashes through cGlobal helpers.
 * LoadResults then merges the per-type result sets into cGlobal.dFinalResultList, and
 * RemoveSpywares quarantines or deletes what that list holds.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ScanDll;
using ScanEngine.Core.Properties;
using ScanEngine.Utils;

namespace ScanEngine.Core
{
    public partial class cScanEngine
    {
        /// <summary>
        /// sFilePathFix is the file on disk and the one that is scanned; a non-empty
        /// sExactFilePathFix marks that file as a member of that archive. The out values are reset
        /// first, so any exit before a lookup leaves 0, None and null. An exit because of a
        /// whitelisted signer returns false with sMalwareName still holding the database match.
        /// </summary>
        private bool IsFileFound(string sFilePathFix, ref cFoundItems sFoundItems, out ulong SigValue, out cEnums.eDbType DbType,
            string sExactFilePathFix, out cMalwareInfo<ulong> sMalwareName, bool IsYaraScanEnable = false)
        {
            // The display text starts as the disk path and is replaced by the archive form when an
            // archive path is given.
            string DisplayValue = string.Empty;
            string Value_1 = sExactFilePathFix;
            string Value_2 = sFilePathFix;

            sMalwareName = null;
            SigValue = 0;
            DbType = cEnums.eDbType.None;

            try
            {
                // ToLower throws on a null path and is caught by the outer handler, so a null for
                // either path makes the method return false without scanning. The file itself is
                // opened by the path as given (file systems may tell case apart); only the
                // matching below uses it lower-cased.
                Value_1 = Value_1.ToLower();

                DisplayValue = Value_2;

                if (!string.IsNullOrEmpty(Value_1))
                {
                    // BinarySearch only works if cLocationsToMatch is sorted, and it compares
                    // exactly, so its entries must be lower-case to match this lower-cased path.
                    // Any index of 0 or more means the path is listed and is skipped.
                    if (cGlobal.cLocationsToMatch.BinarySearch(Value_1) > -1)
                    {
                        return false;
                    }

                    // This is a substring test: the path is excluded if any exclusion entry
                    // appears anywhere in it, not only as a prefix.
                    if (cGlobal.ArrayExclusionPathFix.Count(ab => Value_1.Contains(ab))>0)
                    {
                        return false;
                    }

                    // Example: an archive path "c:\dl\a.zip" and a disk path "c:\tmp\x\b.exe" give
                    // "c:\dl\a.zip ==zip@@ b.exe\". With no backslash, LastIndexOf gives -1 and
                    // the whole name is used.
                    DisplayValue = Value_1 + " ==zip@@ " + Value_2.Substring(Value_2.LastIndexOf("\\") + 1) + @"\";

                    // CompressedZip makes later steps report the archive path as Value_1 and keeps
                    // the Packed/Setup classification from overwriting this type.
                    sFoundItems.PackedType = cEnums.ePackedType.CompressedZip;
                }

                // The disk path goes through the same two exclusion tests, archive member or not.
                if (cGlobal.cLocationsToMatch.BinarySearch(Value_2.ToLower()) > -1)
                {
                    return false;
                }

                if (cGlobal.ArrayExclusionPathFix.Count(ab => Value_2.ToLower().Contains(ab)) > 0)
                {
                    return false;
                }

                ScanDll.eScanResult retValue = 0;
                try
                {
                    #region "Give a call to Scan.dll"

                    cScanFile objScanDll = new cScanFile();
                    objScanDll.FileName = Value_2;

                    // The result picks the route. MalwareFound goes to the signature lookups
                    // below. SkippedFile ends the scan with false. Any other result, or a
                    // MalwareFound with no database hit, goes on to the path lookup.
                    retValue = objScanDll.ScanFile();

                    if (retValue == ScanDll.eScanResult.MalwareFound)
                    {
                        #region "Determine Infection Signature"

                        // The scanner's signature type selects the table: MD5 signature in
                        // hashMd5, or Signature in hashFileSignature. Any other type is handed to
                        // YARA when enabled. A miss in the table falls through to the path lookup
                        // below.
                        if (objScanDll.SignatureType == ScanDll.eSignatureType.CrcBySignature)
                        {
                            sMalwareName = SearchInGenericCollection<ulong>(objScanDll.Md5Signature, ref hashMd5);

                            if (sMalwareName != null)
                            {
                                // The signature check runs only after a database match. A signed
                                // file whose public key is in the sorted arrWhiteListedDigSign
                                // list cancels the detection.
                                objScanDll.VerifyDigitalSignature();

                                if (objScanDll.IsDigitallySigned)
                                {
                                    if (cWhiteListedDigSign.arrWhiteListedDigSign.BinarySearch(objScanDll.PublicKey) > -1)
                                    {
                                        objScanDll = null;
                                        return false;
                                    }
                                }

                                SigValue = (ulong)objScanDll.Signature;

                                // Value_1 is the archive path for archive members and the disk
                                // path otherwise. Value_2 and Value_3 hold the scanner's MD5
                                // signature and signature. Value_4 is a fresh MD5 of the disk
                                // file. Value_5 holds the signer key and subject.
                                sFoundItems.Value_1 = (sFoundItems.PackedType == cEnums.ePackedType.CompressedZip) ? Value_1 : Value_2;
                                sFoundItems.Value_2 = objScanDll.Md5Signature.ToString();
                                sFoundItems.Value_3 = objScanDll.Signature.ToString();
                                sFoundItems.Value_4 = cGlobal.getMD5(Value_2);
                                sFoundItems.Value_5 = string.Format("PublicKey [{0}]\r\nDigSign [{1}]", objScanDll.PublicKey.ToString(), objScanDll.DigSignSubject);
                                sFoundItems.DisplayValue = DisplayValue;
                                sFoundItems.FoundType = cEnums.eDbType.Md5;
                                DbType = cEnums.eDbType.Md5;

                                // Packed is tested before Setup, so a file that is both is
                                // recorded as Packed.
                                if (sFoundItems.PackedType != cEnums.ePackedType.CompressedZip)
                                {
                                    if (objScanDll.Packed)
                                    {
                                        sFoundItems.PackedType = cEnums.ePackedType.Packed;
                                    }
                                    else
                                        if (objScanDll.Setup)
                                        {
                                            sFoundItems.PackedType = cEnums.ePackedType.Setup;
                                        }
                                }

                                objScanDll = null;

                                return true;
                            }
                        }
                        else if (objScanDll.SignatureType == ScanDll.eSignatureType.CrcBySignatureLocation)
                        {
                            // This branch matches the same way as the MD5 one but keys on
                            // Signature against hashFileSignature, and records FileSignature as
                            // the type.
                            sMalwareName = SearchInGenericCollection<ulong>((ulong)objScanDll.Signature, ref hashFileSignature);

                            if (sMalwareName != null)
                            {
                                objScanDll.VerifyDigitalSignature();

                                if (objScanDll.IsDigitallySigned)
                                {
                                    if (cWhiteListedDigSign.arrWhiteListedDigSign.BinarySearch(objScanDll.PublicKey) > -1)
                                    {
                                        objScanDll = null;
                                        return false;
                                    }
                                }

                                SigValue = (ulong)objScanDll.Signature;

                                sFoundItems.Value_1 = (sFoundItems.PackedType == cEnums.ePackedType.CompressedZip) ? Value_1 : Value_2;
                                sFoundItems.Value_2 = objScanDll.Md5Signature.ToString();
                                sFoundItems.Value_3 = objScanDll.Signature.ToString();
                                sFoundItems.DisplayValue = DisplayValue;
                                sFoundItems.FoundType = cEnums.eDbType.FileSignature;
                                sFoundItems.Value_4 = cGlobal.getMD5(Value_2);
                                sFoundItems.Value_5 = string.Format("PublicKey [{0}]\r\nDigSign [{1}]", objScanDll.PublicKey.ToString(), objScanDll.DigSignSubject);
                                DbType = cEnums.eDbType.FileSignature;

                                if (sFoundItems.PackedType != cEnums.ePackedType.CompressedZip)
                                {
                                    if (objScanDll.Packed)
                                    {
                                        sFoundItems.PackedType = cEnums.ePackedType.Packed;
                                    }
                                    else
                                        if (objScanDll.Setup)
                                        {
                                            sFoundItems.PackedType = cEnums.ePackedType.Setup;
                                        }
                                }

                                objScanDll = null;

                                return true;
                            }
                        }
                        else if (cGlobal.bIsWindows7SP1OrAbove & IsYaraScanEnable)
                        {
                            //Check for the virus Via YaraRules...
                            if (ScanFileWithYARA(Value_2, ref sFoundItems, Value_1, DisplayValue))
                            {
                                DbType = cEnums.eDbType.YARARuleSet;

                                objScanDll = null;

                                return true;
                            }
                        }

                        #endregion
                    }

                    // The path lookup lower-cases the disk path, normalizes it with
                    // ValidateFilePath and takes a CRC64 (seed 0) of its bytes as the key into
                    // hashFilePaths. Encoding.Default depends on the runtime's code page, so the
                    // stored keys only match if they were built from the same bytes.
                    if (retValue != ScanDll.eScanResult.SkippedFile)
                    {
                        ulong HashCode = 0;
                        string Value_2_Hashcode = Value_2.ToLower();
                        cGlobal.ValidateFilePath(ref Value_2_Hashcode);

                        byte[] inData = Encoding.Default.GetBytes(Value_2_Hashcode);
                        HashCode = ScanEngine.Utils.Crc64New.Compute(0, inData);
                        inData = null;

                        // The empty-path test comes after hashing, so an empty normalized path
                        // still costs a CRC but never reaches the lookup.
                        if (!string.IsNullOrEmpty(Value_2_Hashcode))
                        {
                            sMalwareName = SearchInGenericCollection<ulong>(HashCode, ref hashFilePaths);

                            if (sMalwareName != null)
                            {
                                // objScanDll still holds the results of ScanFile, so a path-based
                                // hit reports the same signer, MD5 and signature data as a
                                // signature hit.
                                objScanDll.VerifyDigitalSignature();

                                if (objScanDll.IsDigitallySigned)
                                {
                                    if (cWhiteListedDigSign.arrWhiteListedDigSign.BinarySearch(objScanDll.PublicKey) > -1)

                                    {
                                        objScanDll = null;
                                        return false;
                                    }
                                }

                                SigValue = HashCode;

                                sFoundItems.Value_1 = (sFoundItems.PackedType == cEnums.ePackedType.CompressedZip) ? Value_1 : Value_2;
                                sFoundItems.Value_2 = objScanDll.Md5Signature.ToString();
                                sFoundItems.Value_3 = objScanDll.Signature.ToString();
                                sFoundItems.Value_4 = cGlobal.getMD5(Value_2);
                                sFoundItems.Value_5 = string.Format("PublicKey [{0}]\r\nDigSign [{1}]", objScanDll.PublicKey.ToString(), objScanDll.DigSignSubject);
                                sFoundItems.DisplayValue = DisplayValue;
                                sFoundItems.FoundType = cEnums.eDbType.FilePaths;
                                DbType = cEnums.eDbType.FilePaths;

                                    // When the matched path is a valid shortcut, its target is
                                    // reported as a second, separate item through
                                    // ProcessFoundItem. That happens only if the target is local
                                    // and exists, and the item uses the same SigValue and malware
                                    // info. The shortcut itself is still returned as the
                                    // detection.
                                    if (cGlobal.IsValidLNKFile(Value_2))
                                    {
                                        string tmp = cGlobal.GetShortcutTargetFile(Value_2);

                                        if (!string.IsNullOrEmpty(tmp))
                                        {
                                            if (!cWin32APIs.PathIsNetworkPath(tmp))
                                            {
                                                if (File.Exists(tmp))
                                                {
                                                    SigValue = HashCode;

                                                    cFoundItems objFoundItem = new cFoundItems();
                                                    objFoundItem.Value_1 = tmp;
                                                    objFoundItem.Value_2 = cGlobal.getMD5(tmp);
                                                    objFoundItem.Value_3 = string.Empty;
                                                    objFoundItem.DisplayValue = tmp;
                                                    objFoundItem.FoundType = cEnums.eDbType.FilePaths;
                                                    cEnums.eDbType tempDbType = cEnums.eDbType.FilePaths;

                                                    ProcessFoundItem<ulong>(objFoundItem, SigValue, tempDbType, cEnums.eScanArea.FileSystem, sMalwareName);
                                                }
                                            }
                                        }
                                    }

                                objScanDll = null;

                                return true;
                            }
                            else
                            {
                                // When the path lookup misses, YARA is tried for any non-skipped
                                // result. An exception from YARA here returns false at once and is
                                // not logged.
                                if (cGlobal.bIsWindows7SP1OrAbove & IsYaraScanEnable)
                                {
                                    try
                                    {
                                        //Check for the virus Via YaraRules...
                                        if (ScanFileWithYARA(Value_2, ref sFoundItems, Value_1, DisplayValue))
                                        {
                                            DbType = cEnums.eDbType.YARARuleSet;

                                            objScanDll = null;

                                            return true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }

                    objScanDll = null;

                    #endregion

                }
                catch (Exception ex)
                {
                    // Any failure inside the scanner call, including the YARA and shortcut steps,
                    // is logged and reported as not found.
                    cGlobal.WriteToFile(string.Format(@"Scan.dll:cScanEngine.IsFileFound(), Error Message:{0}, ",this, ex.Message));

                    return false;
                }
            }
            catch (Exception ex)
            {
                cGlobal.WriteToFile(string.Format(@"cScanEngine.IsFileFound, Error Message : {0}, ",this, ex.Message));

                return false;
            }

            // Reached when no stage matched.
            return false;
        }

        /// <summary>
        /// Keeps the exclusion tests, parameter roles and return contract of IsFileFound, but
        /// hashes the file itself through cGlobal helpers instead of ScanDll. It has no signer
        /// whitelist, no YARA and no Packed/Setup classification; sNestedCompressedFileName plays
        /// the role of the archive path.
        /// </summary>
        private bool IsFileFoundALTERNATE(string sFileName, ref cFoundItems sFoundItems, out ulong SigValue, out cEnums.eDbType DbType, string sNestedCompressedFileName, out cMalwareInfo<ulong> sMalwareName)
        {
            string DisplayValue = string.Empty;
            string Value_1 = sNestedCompressedFileName;
            string Value_2 = sFileName;

            sMalwareName = null;
            SigValue = 0;
            DbType = cEnums.eDbType.None;

            try
            {
                Value_1 = Value_1.ToLower();

                DisplayValue = Value_2;

                if (!string.IsNullOrEmpty(Value_1))
                {
                    if (cGlobal.cLocationsToMatch.BinarySearch(Value_1) > -1)
                    {
                        return false;
                    }

                    if (cGlobal.ArrayExclusionPathFix.Count(ab => Value_1.Contains(ab)) > 0)

                    {
                        return false;
                    }

                    DisplayValue = Value_1 + " ==zip@@ " + Value_2.Substring(Value_2.LastIndexOf("\\") + 1) + @"\";
                    
                    sFoundItems.PackedType = cEnums.ePackedType.CompressedZip;
                }

                if (cGlobal.cLocationsToMatch.BinarySearch(Value_2.ToLower()) > -1)
                
                {
                    return false;
                }

                if (cGlobal.ArrayExclusionPathFix.Count(ab => Value_2.ToLower().Contains(ab)) > 0)
                {
                    return false;
                }

                ulong MD5Value = 0;
                ulong FileSign = 0;
                string MD5Hash = string.Empty;
                string FileSignHash = string.Empty;
                long FileSize = 0;

                // isFilePE reports both the file type and its size. NONPE files skip both hash
                // stages and go straight to the path lookup.
                cEnums.eFileType fPath = cGlobal.isFilePE(Value_2, out FileSize);

                if (!fPath.Equals(cEnums.eFileType.NONPE))
                {
                    // Only files strictly smaller than lLimitToScanFileSigForMD5SigMatch bytes are
                    // hashed; larger files go to the path lookup.
                    if (FileSize < cGlobal.lLimitToScanFileSigForMD5SigMatch)
                    {
                        //If file is protected using filesystem API, then snap shot is unavailable, so return from here.
                        if (cWin32APIs.isFileSystemProtected(Value_2))
                        {
                            // A protected file returns false right away, so it also gets no path
                            // lookup.
                            return false;
                        }

                        MD5Hash = cGlobal.getMD5(Value_2);

                        if (!string.IsNullOrEmpty(MD5Hash))
                        {
                            // getUnmanagedFileCrc turns the MD5 text into the ulong key of
                            // hashMd5. The signature and path keys below come from the same
                            // function, so the tables only match keys built the same way.
                            MD5Value = cGlobal.getUnmanagedFileCrc(MD5Hash);

                            sMalwareName = SearchInGenericCollection<ulong>(MD5Value, ref hashMd5);

                            if (sMalwareName != null)
                            {
                                SigValue = MD5Value;

                                sFoundItems.Value_1 = (sFoundItems.PackedType == cEnums.ePackedType.CompressedZip) ? Value_1 : Value_2;
                                sFoundItems.Value_2 = MD5Hash;
                                // Value_3 takes a fresh file signature here, because the signature
                                // stage below has not run yet.
                                sFoundItems.Value_3 = cGlobal.getFileSign(Value_2);
                                sFoundItems.DisplayValue = DisplayValue;
                                sFoundItems.FoundType = cEnums.eDbType.Md5;
                                DbType = cEnums.eDbType.Md5;

                                return true;
                            }
                        }

                        // Every file type other than NONPE gets the MD5 check, but only PE files
                        // go on to the file-signature check. That check also needs a non-empty
                        // MD5, so a file that could not be hashed skips it.
                        if (fPath.Equals(cEnums.eFileType.PE))
                        {
                            if (!string.IsNullOrEmpty(MD5Hash))
                            {
                                FileSignHash = cGlobal.getFileSign(Value_2);
                                if (!string.IsNullOrEmpty(FileSignHash))
                                {
                                    FileSign = cGlobal.getUnmanagedFileCrc(FileSignHash);

                                    sMalwareName = SearchInGenericCollection<ulong>(FileSign, ref hashFileSignature);

                                    if (sMalwareName != null)
                                    {
                                        SigValue = FileSign;

                                        sFoundItems.Value_1 = (sFoundItems.PackedType == cEnums.ePackedType.CompressedZip) ? Value_1 : Value_2;
                                        sFoundItems.Value_2 = MD5Hash;
                                        sFoundItems.Value_3 = FileSignHash;
                                        sFoundItems.DisplayValue = DisplayValue;
                                        sFoundItems.FoundType = cEnums.eDbType.FileSignature;
                                        DbType = cEnums.eDbType.FileSignature;

                                        return true;
                                    }
                                }
                            }                            
                        }
                    }
                }

                // Reached by non-PE files, files at or over the size limit and files with no hash
                // match. Unlike IsFileFound, the path key here comes from getUnmanagedFileCrc on
                // the string rather than Crc64New over its bytes.
                ulong HashCode = 0;
                string Value_2_Hashcode = Value_2.ToLower();
                cGlobal.ValidateFilePath(ref Value_2_Hashcode);

                HashCode = cGlobal.getUnmanagedFileCrc(Value_2_Hashcode);

                if (!string.IsNullOrEmpty(Value_2_Hashcode))
                {
                    sMalwareName = SearchInGenericCollection<ulong>(HashCode, ref hashFilePaths);

                    if (sMalwareName != null)
                    {
                        SigValue = HashCode;

                        sFoundItems.Value_1 = (sFoundItems.PackedType == cEnums.ePackedType.CompressedZip) ? Value_1 : Value_2;
                        // MD5Hash and FileSignHash stay empty strings when the hash stages were
                        // skipped or did not run.
                        sFoundItems.Value_2 = MD5Hash;
                        sFoundItems.Value_3 = FileSignHash;
                        sFoundItems.DisplayValue = DisplayValue;
                        sFoundItems.FoundType = cEnums.eDbType.FilePaths;
                        DbType = cEnums.eDbType.FilePaths;

                        // Same shortcut handling as IsFileFound: a local, existing target is
                        // reported separately and the shortcut is still the returned detection.
                        if (cGlobal.IsValidLNKFile(Value_2))
                            {
                                string tmp = cGlobal.GetShortcutTargetFile(Value_2);

                                if (!string.IsNullOrEmpty(tmp))
                                {
                                    if (!cWin32APIs.PathIsNetworkPath(tmp))
                                    {
                                        if (File.Exists(tmp))
                                        {
                                            SigValue = HashCode;

                                            cFoundItems objFoundItem = new cFoundItems();
                                            objFoundItem.Value_1 = tmp;
                                            objFoundItem.Value_2 = cGlobal.getMD5(tmp);
                                            objFoundItem.Value_3 = string.Empty;
                                            objFoundItem.DisplayValue = tmp;
                                            objFoundItem.FoundType = cEnums.eDbType.FilePaths;
                                            cEnums.eDbType tempDbType = cEnums.eDbType.FilePaths;

                                            ProcessFoundItem<ulong>(objFoundItem, SigValue, tempDbType, cEnums.eScanArea.FileSystem, sMalwareName);
                                        }
                                    }
                                }
                            }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                cGlobal.WriteToFile(string.Format(@"cScanEngine.IsFileFoundALTERNATE, Error Message : {0}, ",this, ex.Message));

                return false;
            }

            return false;
        }

        /// <summary>
        /// Added as ICollection. To add a function to check for custom getHashCode function
        /// </summary>
        public bool SearchInICollection(ref ICollection<ulong> oCollection, ulong SearchValue)
        {
            // The test matches the exact runtime type, so only List<ulong> and HashSet<ulong> are
            // searched. Derived or other collections return false, and a null collection throws. A
            // List must be sorted ascending for BinarySearch to be correct.
            if (oCollection.GetType().Equals(typeof(List<ulong>)))
            {
                return Convert.ToInt32((oCollection as List<ulong>).BinarySearch(SearchValue)) > -1;
            }
            else
            {
                if (oCollection.GetType().Equals(typeof(HashSet<ulong>)))
                {
                    return oCollection.Contains(SearchValue);
                }
            }

            return false;
        }

        /// <summary>
        /// Audit scans return without building a result list. Otherwise, each found-item set is
        /// loaded per database type and merged into cGlobal.dFinalResultList with the
        /// Windows-settings entries. The temp sets are cleared and ActiveX control entries removed,
        /// and the final list is published through DFinalResultList. Listeners are told when the
        /// load starts and ends.
        /// </summary>
        public void LoadResults()
        {
            try
            {
                if (m_ScanType == cEnums.eScanType.AuditScan)
                {
                    return;
                }

                // ProgressArgs is created on first use so the load message below has something to
                // carry it.
                if (cGlobal.ProgressArgs == null)
                {
                    cGlobal.ProgressArgs = new cProgressArgs();
                }

                // The start and the end of the result load are told to this engine's listeners
                // (frmMain: the report follows).
                cGlobal.ResultFoundDict = InitializeScanResultEventHandler;
                cGlobal.StatusUpdateUIDict = ScanResultLoadCompleteEventHandler;

                // Both operands of & are evaluated; the message is posted only when a
                // ProgressUpdate handler is set.
                if (cGlobal.ProgressArgs != null & cGlobal.ProgressUpdate != null)
                {
                    cGlobal.ProgressArgs.PrintOnNewLine = true;
                    cGlobal.ProgressArgs.CustomMessage = cResourceManager.LoadString("idsSLResultLoad");
                    cGlobal.ProgressUpdate(cGlobal.ProgressArgs);
                }

                //Shows progress no of items been found..
                cLoadDatabase.oShowResultProgress += new cLoadDatabase.delLoadResultProgress(ReceiveFoundItem);


                // The temporary stores are this scan's result sets.
                cGlobal.TempCookies = dicCookies_FoundItems;
                cGlobal.TempFilePathFix = dicFilePathFix_FoundItems;
                cGlobal.TempMD5 = dicMd5_FoundItems;
                cGlobal.TempFilePaths = dicFilePaths_FoundItems;
                cGlobal.TempFolders = dicFolders_FoundItems;
                cGlobal.TempFileSig = dicFileSignature_FoundItems;
                cGlobal.TempRegKeys = dicRegistry_FoundItems;

                // Each call loads one database type into its matching temp set. The merge below
                // walks the same seven types in the same order.
                cLoadDatabase.LoadResultSetArray<string>(ref cGlobal.TempCookies, cEnums.eDbType.Cookies);
                cLoadDatabase.LoadResultSetArray<string>(ref cGlobal.TempFilePathFix, cEnums.eDbType.FilePathFIX);
                cLoadDatabase.LoadResultSetArray<ulong>(ref cGlobal.TempMD5, cEnums.eDbType.Md5);
                cLoadDatabase.LoadResultSetArray<ulong>(ref cGlobal.TempFilePaths, cEnums.eDbType.FilePaths);
                cLoadDatabase.LoadResultSetArray<ulong>(ref cGlobal.TempFolders, cEnums.eDbType.Folders);
                cLoadDatabase.LoadResultSetArray<ulong>(ref cGlobal.TempFileSig, cEnums.eDbType.FileSignature);
                cLoadDatabase.LoadResultSetArray<string>(ref cGlobal.TempRegKeys, cEnums.eDbType.Registry);


                if (cGlobal.ResultFoundDict != null)
                {
                    string strPulseLog = string.Format("Generating Scan result : {0}", DateTime.Now);
                    cGlobal.ResultFoundDict(strPulseLog);
                }

                // All seven sets are merged into the one final dictionary in this order: Cookies,
                // FilePathFIX, Md5, FilePaths, Folders, FileSignature, Registry. The
                // Windows-settings entries are added after them.
                cLoadDatabase.CreateFinalList<string>(cGlobal.TempCookies, ref cGlobal.dFinalResultList);
                cLoadDatabase.CreateFinalList<string>(cGlobal.TempFilePathFix, ref cGlobal.dFinalResultList);
                cLoadDatabase.CreateFinalList<ulong>(cGlobal.TempMD5, ref cGlobal.dFinalResultList);
                cLoadDatabase.CreateFinalList<ulong>(cGlobal.TempFilePaths, ref cGlobal.dFinalResultList);
                cLoadDatabase.CreateFinalList<ulong>(cGlobal.TempFolders, ref cGlobal.dFinalResultList);
                cLoadDatabase.CreateFinalList<ulong>(cGlobal.TempFileSig, ref cGlobal.dFinalResultList);
                cLoadDatabase.CreateFinalList<string>(cGlobal.TempRegKeys, ref cGlobal.dFinalResultList);

                Merge_WindowsSettings_ResultIn_FinalList(ref cGlobal.dFinalResultList);

                //Clear all temp and main dictionary
                cGlobal.TempCookies.Clear();
                cGlobal.TempMD5.Clear();
                cGlobal.TempFilePaths.Clear();
                cGlobal.TempFilePathFix.Clear();
                cGlobal.TempFolders.Clear();
                cGlobal.TempFileSig.Clear();
                cGlobal.TempRegKeys.Clear();


                // The key is compared after ToLower, so any casing of "wactivexcontrol" matches.
                // Example: keys "WActiveXControl" and "Trojan.X" leave only "Trojan.X". The result
                // is a new dictionary, so cGlobal.dFinalResultList and DFinalResultList are
                // pointed at it.
                Dictionary<string, List<cFoundItems>> temp = cGlobal.dFinalResultList.Where(a => { return a.Key.ToLower().Equals("wactivexcontrol"); }).ToDictionary(a => a.Key, a => a.Value);
                cGlobal.dFinalResultList = cGlobal.dFinalResultList.Except(temp).ToDictionary(a => a.Key, a => a.Value); //Remove WActiveX control
                temp = null;
                DFinalResultList = cGlobal.dFinalResultList;


                GC.Collect();

                if (cGlobal.StatusUpdateUIDict != null)
                {
                    // Status text example: "<szCurrentScanText> :<long date>:<long time>" using
                    // the local clock.
                    cGlobal.StatusUpdateUIDict(String.Format("{0} :{1}:{2}", cGlobal.szCurrentScanText, DateTime.Now.ToLongDateString(), DateTime.Now.ToLongTimeString()));
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the final list may be partly built when
                // this returns.
                cGlobal.WriteToFile(String.Format("cScanEngine.LoadResults, Error Message : {0}", ex.Message));
            }
        }

        /// <summary>
        /// Turns each registry error detail into a found item with ThreatLevel 5 and Category 33,
        /// marked as a parent in the WindowsSettings area. All items are added under the single key
        /// MalwareName_For_WindowsSettings. Returns true only when that key was added. Example:
        /// three details give one key with a three-item list and a count of 3.
        /// </summary>
        public bool Merge_WindowsSettings_ResultIn_FinalList(ref Dictionary<string, List<cFoundItems>> dFinalResultList)
        {
            bool isEntriesFound = false;

            try
            {
                // The count is reset on every call, so it reads 0 when there are no details.
                WindowsSettingInfectionCount = 0;

                if (ScanEngine.RegistryUtils.cRegistrySections.lstErrorRegDetails.Count > 0)
                {
                    List<cFoundItems> lstWindowsSettingErrRegVal = new List<cFoundItems>(ScanEngine.RegistryUtils.cRegistrySections.lstErrorRegDetails.Count);

                    foreach (var cRegVal in ScanEngine.RegistryUtils.cRegistrySections.lstErrorRegDetails)
                    {
                        cFoundItems objFoundItem = new cFoundItems();
                        objFoundItem.Value_1 = cRegVal.RootKey;
                        objFoundItem.Value_2 = cRegVal.RegKey;
                        objFoundItem.Value_3 = cRegVal.RegValueName;
                        objFoundItem.Value_5 = cRegVal.RegDefaultValueData;
                        objFoundItem.WindowsSettingSection = cRegVal.Section;
                        objFoundItem.FoundArea = cEnums.eScanArea.WindowsSettings;
                        objFoundItem.FoundType = cEnums.eDbType.Registry;
                        objFoundItem.ActionPerformed = cRegVal.Action;
                        objFoundItem.ActionToPerform = cRegVal.ActionToPerform;
                        objFoundItem.ThreatLevel = 5;
                        objFoundItem.IsParentId = true;
                        objFoundItem.RebootType = cRegVal.RebootType;
                        objFoundItem.ScanIn64View = cRegVal.ScanIn64View;
                        objFoundItem.Category = 33;

                        objFoundItem.SpywareName = ScanEngine.RegistryUtils.cRegistrySections.MalwareName_For_WindowsSettings;

                        // The count rises per detail before the list is added to the dictionary,
                        // so it still counts the details even if that final Add fails.
                        WindowsSettingInfectionCount = WindowsSettingInfectionCount + 1;

                        lstWindowsSettingErrRegVal.Add(objFoundItem);
                    }

                    // Dictionary.Add throws if the key already exists. The handler below logs it,
                    // the Windows-settings items are left out and false is returned.
                    dFinalResultList.Add(ScanEngine.RegistryUtils.cRegistrySections.MalwareName_For_WindowsSettings, lstWindowsSettingErrRegVal);
                    isEntriesFound = true;
                }
            }
            catch (Exception ex)
            {
                cGlobal.WriteToFile(String.Format(@"Error Message : {0}", ex.Message));
            }

            return isEntriesFound;
        }

        /// <summary>
        /// Added as a general function. To consolidate all adding items into dictionary of list 
        /// </summary>
        public bool AddFoundItemsInGenericArray<TKey>(ref Dictionary<TKey, List<cFoundItems>> oResultDict, object oKeyItem, cFoundItems oFoundItems)
        {
            // Returns true only when the item was newly added. Duplicates are found with
            // List.Contains, which uses cFoundItems equality (the same place).
            bool retValue = false;

            // A null dictionary is replaced by a new one and handed back to the caller through
            // ref.
            if (oResultDict == null)
            {
                oResultDict = new Dictionary<TKey, List<cFoundItems>>();
            }

            // Convert.ChangeType converts the key to TKey; for example, an int 5 with TKey ulong
            // becomes 5UL. A key that can't be converted, or a null key, throws here, and nothing
            // in this method catches it.
            TKey _oKeyItem = (TKey)Convert.ChangeType(oKeyItem, typeof(TKey));


            if (!(oResultDict.ContainsKey(_oKeyItem)))
            {
                List<cFoundItems> foundItemList = new List<cFoundItems>();
                foundItemList.Add(oFoundItems);
                oResultDict.Add(_oKeyItem, foundItemList);

                retValue = true;
            }
            else
            {
                if (!(oResultDict[_oKeyItem].Contains(oFoundItems)))
                {
                    oResultDict[_oKeyItem].Add(oFoundItems);

                    retValue = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Quarantine takes precedence over delete; with neither flag set, nothing happens.
        /// nShowConfirm only affects the delete branch, and the quarantine branch goes ahead
        /// without asking when no confirmation handler is set.
        /// </summary>
        public void RemoveSpywares(bool nShowConfirm = true)
        {
            try
            {
                if (cGlobal.bQuarantine)
                {
                    if (cGlobal.dFinalResultList.Count > 0)
                    {
                        bool ans = false;

                        if (cGlobal.ShowConfirmationDict != null)
                        {
                                ans = cGlobal.ShowConfirmationDict(cResourceManager.LoadString("idsSLQuarantineAfterReboot"));
                        }
                        else
                        {
                            ans = true;
                        }

                        if (ans)
                        {
                            if (cGlobal.objPassalong.AbortQuarantine)
                            {
                                //Enable this flag so that while quarantine all files the quarantine operation 
                                //will continue even if the scan operation aborted..
                                cGlobal.objPassalong.AbortQuarantine = false;
                            }

                            string sPath = System.IO.Path.Combine(cCommonFuncs.GetCompanyName(), cCommonFuncs.GetProductName());
                            // Quarantined items go into QuarantineFolderName under the
                            // application-data path.
                            cGlobal.objPassalong.QuarantineLocation = System.IO.Path.Combine(cCommonFuncs.getAppDataApplicationPath(), QuarantineFolderName);

                            // currentAction is set before the long-running call so the rest of the
                            // engine can see removal is under way.
                            currentAction = cEnums.eCurrentAction.Quarantine_In_Progress;

                            cGlobal.objPassalong.QuarantineItem<string>(ref cGlobal.dFinalResultList, cGlobal.szCurrentScanText, true);
                        }
                        else
                        {
                            Console.WriteLine(cResourceManager.LoadString("idsSLQuarantineAbort"));
                        }
                    }
                    else
                    {
                        Console.WriteLine(cResourceManager.LoadString("idsSLNoSpywareFound"));
                    }
                }
                else
                {
                    if (cGlobal.bDelete)
                    {
                        if (cGlobal.dFinalResultList.Count > 0)
                        {
                            bool ans=false;

                            // With a handler, nShowConfirm false skips the prompt. Without a
                            // handler the console is asked, and only "y" or "Y" goes ahead. A null
                            // from ReadLine at end of input throws, and the outer handler logs it.
                            if (cGlobal.ShowConfirmationDict != null)
                            {
                                if (nShowConfirm)
                                {
                                    ans = cGlobal.ShowConfirmationDict(cResourceManager.LoadString("idsSLDeleteAfterReboot"));
                                }
                                else
                                {
                                    ans = true;
                                }
                            }
                            else
                            {
                                Console.WriteLine(cResourceManager.LoadString("idsContinueRemovalProcess"));
                                ans = Console.ReadLine().ToLower().Equals("y");
                            }

                            if (ans)
                            {
                                // The abort flag is cleared so the delete runs to the end even if
                                // a scan abort had set it.
                                if (cGlobal.Quarantine.AbortQuarantine)
                                {
                                    cGlobal.Quarantine.AbortQuarantine = false;
                                }

                                string sPath = System.IO.Path.Combine(cCommonFuncs.GetCompanyName(), cCommonFuncs.GetProductName());
                                // The engine's location methods are bound as callbacks that the
                                // deleter uses for backup, restore and delete paths.
                                cGlobal.Quarantine.BackupLocation = new cGlobal.DBackupLocation(sQuarantineLocation);
                                cGlobal.Quarantine.RestoreLocation = new cGlobal.DRestoreLocation(sRestoreLocation);
                                cGlobal.Quarantine.DeleteLocation = new cGlobal.DDeleteLocation(sDeleteLocation);

                                currentAction = cEnums.eCurrentAction.Delete_In_Progress;

                                cGlobal.Quarantine.DeleteItem<string>(ref cGlobal.dFinalResultList, cGlobal.szCurrentScanText);
                            }
                            else
                            {
                                Console.WriteLine(cResourceManager.LoadString("idsSLRemovalProcessAbort"));
                            }
                        }
                        else
                        {
                            Console.WriteLine(cResourceManager.LoadString("idsSLNoSpyware"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during confirmation or removal is logged and not rethrown.
                cGlobal.WriteToFile(String.Format("RemoveSpyware() Error Message:{0}", ex.Message));
            }
        }
    }
}
