/*
 * Checks files, shortcut targets and cookie files against malware lookup tables and YARA rules,
 * and records each hit in one of several found-item dictionaries keyed by a 64-bit value. ScanFile
 * filters a file, sends archives to HandleCompressedFiles, asks IsFileFound for a match and passes
 * any hit to ProcessFoundItem. For a shortcut whose own file is clean, it checks the target and
 * then records the shortcut too. ProcessFoundItem fills in details, drops skipped items, keeps
 * files that lie under a recorded folder hit out of the file dictionaries, and raises counters and
 * callbacks. The YARA rules are built once from an encrypted blob (GetYARABlobData, DecryptString,
 * CreateYARARulesCache_NEW) and cached in objYaraRules, which ScanFileWithYARA fills lazily.
 * Shared state includes m_AbortScan, PauseScan, the item counters and the found-item dictionaries.
 */
using libyaraNET;
using ScanEngine.Updator;
using ScanEngine.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ScanEngine.Core
{
  public partial class cScanEngine
  {
    /// <summary>
    /// Walks oDir and then each subdirectory recursively. A file whose lower-cased name does not
    /// contain xPattern is treated as a cookie file and looked up in hashCookies. Files whose name
    /// does contain xPattern are skipped and not counted.
    /// </summary>
    private void ScanCookiesFolder(DirectoryInfo oDir, string xPattern)
    {
      try
      {
        foreach (FileInfo oFileInfo in oDir.GetFiles())
        {
          // This returns from the current recursion level only. The caller goes on to its next
          // subdirectory, which stops again at its first file while the flag stays set.
          if (this.m_AbortScan)
            return;
          if (oFileInfo.Name.ToLower().IndexOf(xPattern) == -1)
          {
            string xCookieValue = oFileInfo.Name;
            string sCookieName = xCookieValue.Replace(".txt", string.Empty);
            int iDotIndex = sCookieName.LastIndexOf(".");
            int iBracketIndex = sCookieName.LastIndexOf("[");
            // The cookie key is taken from the name with ".txt" removed, and both indices are
            // measured on that name. With both marks it is the text between the last "."
            // and the last "[": "x.site[2]" gives dot 1 and bracket 6, so Substring(2, 4) is
            // "site". With only a dot it is the text after it. With only a bracket it is the text
            // up to and including the "[". With neither it is the whole name.
            string xCookie = !(iDotIndex != -1 & iBracketIndex != -1) ? (!(iDotIndex != -1) ? (!(iBracketIndex != -1) ? sCookieName : sCookieName.Substring(0, iBracketIndex + 1)) : sCookieName.Substring(iDotIndex + 1)) : sCookieName.Substring(iDotIndex + 1, iBracketIndex - (iDotIndex + 1));
            // Null means the cookie key is not in the table, so the file counts as scanned but is
            // not recorded.
            cMalwareInfo<string> oMalwareInfo = this.SearchInGenericCollection<string>(xCookie, ref this.hashCookies);
            if (oMalwareInfo != null)
            {
              cFoundItems oCFoundItems = new cFoundItems();
              oCFoundItems.FoundType = cEnums.eDbType.Cookies;
              oCFoundItems.FoundArea = cEnums.eScanArea.Cookies;
              oCFoundItems.Value_1 = oFileInfo.FullName;
              // Value_1 holds the full file path and Value_2 holds the MD5 of that file, both read
              // later by whoever handles the stored item.
              oCFoundItems.Value_2 = this.objCoreUtils.getMD5(oFileInfo.FullName);
              // The dictionary key is the encrypted cookie name, not the plain name. The same key
              // is passed to the callback, so a listener sees only the encrypted form.
              string xKey = this.objCoreUtils.EncryptString(xCookie);
              // GetSpywareDetails fills in details, including ActionPerformed. A Skipped item is
              // neither stored nor counted.
              this.GetSpywareDetails(oMalwareInfo.NId, ref oCFoundItems);
              // Counters and the callback run only when AddFoundItemsInGenericArray reports that
              // the item was added.
              if (oCFoundItems.ActionPerformed != cEnums.eActionType.Skipped && this.AddFoundItemsInGenericArray<string>(ref this.dicCookies_FoundItems, xKey, oCFoundItems))
              {
                ++this._iCountItem;
                ++this._iCookiesInfectionCount;
                if (this.m_delCookieInfectionFound != null)
                  this.m_delCookieInfectionFound(this._iCookiesInfectionCount, ref oCFoundItems, xKey);
              }
              oCFoundItems = null;
            }
            // _iFileCount and Progress go up once for each cookie file checked, whether or not it
            // matched.
            ++this._iFileCount;
            ++this.objScanProgressArgs.Progress;
            // Progress is reported on even values, so every second file. Each report lists the
            // directory again to get the total count.
            if (this.objScanProgressArgs.Progress % 2 == 0)
              this.ExposeDelegateProperties(oFileInfo.FullName, false, oFileInfo.FullName, cEnums.eScanArea.Cookies, oDir.GetFiles().Length);
            xCookieValue = null;
            sCookieName = null;
            iBracketIndex = iDotIndex = 0;
          }
        }
        // Subdirectories are handled after all files at this level. Recursion depth follows the
        // folder depth, with no limit.
        foreach (DirectoryInfo oSubDir in oDir.GetDirectories())
          this.ScanCookiesFolder(oSubDir, xPattern);
        oDir = null;
      }
      catch (Exception ex)
      {
        // Any exception, including one from GetFiles or GetDirectories, ends this level and the
        // subdirectories it had not reached yet. The message is logged under the ScanPath label.
        this.objCoreUtils.WriteToFile("cScanEngine.ScanPath :\nError:" + ex.Message);
      }
    }

    /// <summary>
    /// Linear search with the default equality comparer for T. LastOrDefault means that when
    /// several entries share a value, the last one wins. It returns null when nothing matches or
    /// when the search throws, for example on a null collection.
    /// </summary>
    public cMalwareInfo<T> SearchInGenericCollection<T>(T sCookie, ref ICollection<cMalwareInfo<T>> oCollectionToSearch)
    {
      cMalwareInfo<T> cMalwareInfo = (cMalwareInfo<T>) null;
      try
      {
        cMalwareInfo = oCollectionToSearch.LastOrDefault<cMalwareInfo<T>>(oInfo => EqualityComparer<T>.Default.Equals(oInfo.Value, sCookie));
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile("cScanEngine.SearchInGenericCollection:\nError:" + ex.Message);
      }
      return cMalwareInfo;
    }

    /// <summary>
    /// Returns a non-null item only when the hit lies under a folder item that is already recorded.
    /// That folder item is returned and the hit itself is not stored. Every other path returns
    /// null, whether the hit was stored or dropped.
    /// </summary>
    private cFoundItems ProcessFoundItem<T>(
      cFoundItems oFoundItems,
      ulong outCrc64,
      cEnums.eDbType oFindItemTpe,
      cEnums.eScanArea eFoundArea,
      cMalwareInfo<T> oMalwareInfo)
    {
      bool bAdded = false;
      oFoundItems.FoundArea = eFoundArea;
      cFoundItems oAlreadyAddedItem = null;
      if (oFoundItems.FoundType != cEnums.eDbType.YARARuleSet)
      {
        // A preset SpywareId above zero takes priority. When SpywareId is zero or less,
        // oMalwareInfo must be non-null because its NId is read.
        int Value = oFoundItems.SpywareId <= 0 ? oMalwareInfo.NId : oFoundItems.SpywareId;
        this.GetSpywareDetails(Value, ref oFoundItems);
      }
      else
      {
        // YARA hits carry no database id, so their details come from a separate lookup.
        this.GetSpywareDetails_YARA(ref oFoundItems);
      }
      if (oFoundItems.ActionPerformed == cEnums.eActionType.Skipped)
        return oAlreadyAddedItem;
      // When cGlobal.w5f8Rsjkow is set, a path already present in any dicFilePathFix_FoundItems list
      // (case-insensitive) is not recorded again.
      if (cGlobal.w5f8Rsjkow && this.dicFilePathFix_FoundItems != null && this.dicFilePathFix_FoundItems.Count<KeyValuePair<string, List<cFoundItems>>>(oRegistryItem => oRegistryItem.Value.Exists(oItem => string.Compare(oItem.Value_1, oFoundItems.Value_1, true) == 0)) > 0)
        return oAlreadyAddedItem;
      // For FilePaths, FileSignature and Md5 hits, a path under a recorded folder hit is not
      // stored. The folder item comes back so ScanFile can attach a shortcut to it.
      if (!this.CheckDuplicateFileInFolderResults(oFoundItems, outCrc64, oFindItemTpe, out oAlreadyAddedItem))
        return oAlreadyAddedItem;
      // The target dictionary is chosen from the oFindItemTpe argument, not from
      // oFoundItems.FoundType. A type with no branch here, other than YARARuleSet, is never
      // stored.
      if (oFindItemTpe.Equals(cEnums.eDbType.Md5))
        bAdded = this.AddFoundItemsInGenericArray<ulong>(ref this.dicMd5_FoundItems, outCrc64, oFoundItems);
      else if (oFindItemTpe.Equals(cEnums.eDbType.FilePaths))
        bAdded = this.AddFoundItemsInGenericArray<ulong>(ref this.dicFilePaths_FoundItems, outCrc64, oFoundItems);
      else if (oFindItemTpe.Equals(cEnums.eDbType.FileSignature))
        bAdded = this.AddFoundItemsInGenericArray<ulong>(ref this.dicFileSignature_FoundItems, outCrc64, oFoundItems);
      else if (oFindItemTpe.Equals(cEnums.eDbType.Folders))
      {
        // When a folder hit is stored, file hits already recorded under that folder are removed.
        // RemoveDuplicateFile_While_FolderResults always returns true, so bAdded stays true.
        bAdded = this.AddFoundItemsInGenericArray<ulong>(ref this.dicFolders_FoundItems, outCrc64, oFoundItems);
        if (bAdded)
          bAdded = this.RemoveDuplicateFile_While_FolderResults(oFoundItems, outCrc64);
      }
      // YARA hits share dicMd5_FoundItems with MD5 hits, keyed by the same outCrc64 value.
      if (oFindItemTpe.Equals(cEnums.eDbType.YARARuleSet))
        bAdded = this.AddFoundItemsInGenericArray<ulong>(ref this.dicMd5_FoundItems, outCrc64, oFoundItems);
      if (bAdded)
      {
        ++this._iCountItem;
        // Only the Memory and FileSystem areas have their own counters and callbacks. A stored hit
        // in any other area only raises _iCountItem.
        if (eFoundArea == cEnums.eScanArea.Memory)
        {
          ++this._iMemoryInfectionCount;
          if (this.m_delMemoryInfectionFound != null)
            this.m_delMemoryInfectionFound(this._iMemoryInfectionCount, ref oFoundItems, outCrc64);
        }
        else if (eFoundArea == cEnums.eScanArea.FileSystem)
        {
          ++this._iFileInfectionCount;
          if (this.m_delFileInfectionFound != null)
            this.m_delFileInfectionFound(this._iFileInfectionCount, ref oFoundItems, outCrc64);
        }
      }
      return oAlreadyAddedItem;
    }

    /// <summary>
    /// Rebuilds dicFilePaths_FoundItems, dicMd5_FoundItems and dicFileSignature_FoundItems. Each
    /// keeps its keys but drops list items whose Value_1 begins with the folder's Value_1, ignoring
    /// case. A key whose list ends up empty stays in the dictionary. The test is a plain string
    /// prefix with no separator check.
    /// </summary>
    public bool RemoveDuplicateFile_While_FolderResults(cFoundItems oFoundItems, ulong outCrc64)
    {
      bool bAddFile = true;
      try
      {
        // Both paths must be non-empty. An item with an empty Value_1 is never removed, and an
        // empty folder path removes nothing.
        Func<string, string, bool> IsFileInFolder = (sFilePath, sFolderPath) => !string.IsNullOrEmpty(sFilePath) && !string.IsNullOrEmpty(sFolderPath) && sFilePath.StartsWith(sFolderPath, StringComparison.OrdinalIgnoreCase);
        // ToDictionary builds a new dictionary, so the field is replaced rather than changed in
        // place. On an exception, the dictionaries already replaced stay replaced and the rest
        // keep their old contents.
        if (this.dicFilePaths_FoundItems != null)
          this.dicFilePaths_FoundItems = this.dicFilePaths_FoundItems.ToDictionary<KeyValuePair<ulong, List<cFoundItems>>, ulong, List<cFoundItems>>(oPair => oPair.Key, oPair => oPair.Value.Where(oItem => !IsFileInFolder(oItem.Value_1, oFoundItems.Value_1)).ToList());
        if (this.dicMd5_FoundItems != null)
          this.dicMd5_FoundItems = this.dicMd5_FoundItems.ToDictionary<KeyValuePair<ulong, List<cFoundItems>>, ulong, List<cFoundItems>>(oPair => oPair.Key, oPair => oPair.Value.Where(oItem => !IsFileInFolder(oItem.Value_1, oFoundItems.Value_1)).ToList());
        if (this.dicFileSignature_FoundItems != null)
          this.dicFileSignature_FoundItems = this.dicFileSignature_FoundItems.ToDictionary<KeyValuePair<ulong, List<cFoundItems>>, ulong, List<cFoundItems>>(oPair => oPair.Key, oPair => oPair.Value.Where(oItem => !IsFileInFolder(oItem.Value_1, oFoundItems.Value_1)).ToList());
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile("cScanEngine.RemoveDuplicateFile_While_FolderResults :\nError:" + ex.Message);
      }
      return bAddFile;
    }

    /// <summary>
    /// Returns false, with oAlreadyAddedItem set, when a FilePaths, FileSignature or Md5 hit's
    /// Value_1 begins with the Value_1 of any recorded folder item, ignoring case. The first such
    /// folder item found is the one returned. Other types, a null folder dictionary and exceptions
    /// all give true.
    /// </summary>
    public bool CheckDuplicateFileInFolderResults(
      cFoundItems oFoundItems,
      ulong outCrc64,
      cEnums.eDbType oFindItemTpe,
      out cFoundItems oAlreadyAddedItem)
    {
      bool flag = true;
      oAlreadyAddedItem = null;
      try
      {
        switch (oFindItemTpe)
        {
          case cEnums.eDbType.FilePaths:
          case cEnums.eDbType.FileSignature:
          case cEnums.eDbType.Md5:
            if (this.dicFolders_FoundItems != null)
            {
              oAlreadyAddedItem = this.dicFolders_FoundItems.Values.SelectMany<List<cFoundItems>, cFoundItems>(oList => oList).FirstOrDefault<cFoundItems>(oItem => !string.IsNullOrEmpty(oItem.Value_1) && !string.IsNullOrEmpty(oFoundItems.Value_1) && oFoundItems.Value_1.StartsWith(oItem.Value_1, StringComparison.OrdinalIgnoreCase));
              flag = oAlreadyAddedItem == null;
              break;
            }
            break;
        }
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile("cScanEngine.CheckDuplicateFileInFolderResults :\nError:" + ex.Message);
      }
      return flag;
    }

    public void ScanFile(
      FileInfo sFile,
      string PathIfFileIsCompressed,
      bool bPerformYaraScan = false)
    {
      try
      {
        // Polls every 200 ms while paused. The m_AbortScan check comes after, so a paused scan
        // stops only once resumed.
        while (this.PauseScan)
          Thread.Sleep(200);
        if (this.m_AbortScan)
          return;
        try
        {
          // Network paths are skipped unless ASP_CONTEXTMENU_PATH is non-empty. A failure while
          // building or testing the path is logged and the file is skipped.
          if (cGlobal.ASP_CONTEXTMENU_PATH.Length == 0 && cWin32APIs.PathIsNetworkPath(Path.Combine(sFile.DirectoryName, sFile.Name)))
            return;
        }
        catch (Exception ex)
        {
          this.objCoreUtils.WriteToFile(string.Format("cScanEngine.ScanFile(2) :\nError In:{0}\nError:{1}\nFileName:{2}", this, ex.Message, sFile));
          return;
        }
        // When m_ExtentionIncluded is set, names must match it. Names matching m_ExtentionExcluded are always
        // skipped.
        if (!string.IsNullOrEmpty(this.m_ExtentionIncluded) && !Regex.IsMatch(sFile.Name, this.m_ExtentionIncluded, RegexOptions.IgnoreCase))
          return;
        if (!string.IsNullOrEmpty(this.m_ExtentionExcluded))
        {
          if (Regex.IsMatch(sFile.Name, this.m_ExtentionExcluded, RegexOptions.IgnoreCase))
            return;
        }
        if (this.AllowScanCompressedFiles || cGlobal.oCustomScanOptions.ScanType == cEnums.eScanType.ContextMenuScan)
        {
          // A matching name is handed to HandleCompressedFiles with the outermost path. For a top-level file
          // that path is the file itself. The file is still scanned directly below.
          if (Regex.IsMatch(sFile.Name, cGlobal.CompressedFilePattern, RegexOptions.IgnoreCase))
          {
            if (string.IsNullOrEmpty(PathIfFileIsCompressed))
              this.HandleCompressedFiles(sFile.FullName, sFile.FullName);
            else
              this.HandleCompressedFiles(sFile.FullName, PathIfFileIsCompressed);
          }
        }
        // Counts every file that passes the filters, including one that no longer exists on disk.
        ++this._iFileCount;
        ulong CrcOut = 0;
        cFoundItems oFoundItems = new cFoundItems();
        cMalwareInfo<ulong> oMalwareInfo1 = (cMalwareInfo<ulong>) null;
        // A file that no longer exists is counted but not checked.
        if (sFile.Exists)
        {
          cEnums.eDbType oDbType;
          // The shortcut target is resolved only when the file itself is not detected and
          // cGlobal.IsValidLNKFile accepts it.
          if (this.IsFileFound(sFile.FullName, ref oFoundItems, out CrcOut, out oDbType, PathIfFileIsCompressed, out oMalwareInfo1, bPerformYaraScan))
          {
            this.ProcessFoundItem<ulong>(oFoundItems, CrcOut, oDbType, cEnums.eScanArea.FileSystem, oMalwareInfo1);
          }
          else if (cGlobal.IsValidLNKFile(sFile.FullName))
          {
            string TargetFileFromShortcut = this.objCoreUtils.GetShortcutTargetFile(sFile.FullName);
            if (!string.IsNullOrEmpty(TargetFileFromShortcut))
            {
              // A missing or network target ends the method here, so this file's progress report
              // and GC check are skipped.
              if (!File.Exists(TargetFileFromShortcut) || cWin32APIs.PathIsNetworkPath(TargetFileFromShortcut))
                return;
              ulong CrcOut1 = 0;
              cFoundItems oTargetFoundItems = new cFoundItems();
              cEnums.eDbType oDbType1;
              cMalwareInfo<ulong> oMalwareInfo2 = (cMalwareInfo<ulong>) null;
              if (this.IsFileFound(TargetFileFromShortcut, ref oTargetFoundItems, out CrcOut1, out oDbType1, PathIfFileIsCompressed, out oMalwareInfo2, bPerformYaraScan))
              {
                cFoundItems oAlreadyAddedItem = null;
                // The target is processed first, under its own path. A non-null result means the
                // target lies under a recorded folder hit, and the shortcut record then copies
                // that folder item.
                oAlreadyAddedItem = this.ProcessFoundItem<ulong>(oTargetFoundItems, CrcOut1, oDbType1, cEnums.eScanArea.FileSystem, oMalwareInfo2);
                if (oAlreadyAddedItem != null)
                {
                  // The shortcut record takes Value_2 to Value_4, the type and SpywareId from the
                  // folder item. Its Value_1 and the fourth argument are the shortcut's own path.
                  oFoundItems = new cFoundItems(sFile.FullName, oAlreadyAddedItem.Value_2, oAlreadyAddedItem.Value_3, sFile.FullName, oAlreadyAddedItem.FoundType, cEnums.ePackedType.NotPacked)
                  {
                    Value_4 = oAlreadyAddedItem.Value_4,
                    SpywareId = oAlreadyAddedItem.SpywareId
                  };
                  // The key is worked out again to fit the shortcut record. For FilePaths it is
                  // the CRC64 of the lower-cased, validated shortcut path encoded with
                  // Encoding.Default. For FileSignature and Md5 it is the folder item's Value_3 or
                  // Value_2 parsed as an unsigned number. Any other type keeps the target's key. A
                  // value that is not numeric throws, and the outer catch logs it.
                  switch (oFoundItems.FoundType)
                  {
                    case cEnums.eDbType.FilePaths:
                      string input = oFoundItems.Value_1.ToLower();
                      this.objFileCacheManager.ValidateFilePath(ref input);
                      byte[] numArray = Encoding.Default.GetBytes(input);
                      CrcOut1 = Crc64New.Compute(0UL, numArray);
                      numArray = (byte[]) null;
                      break;
                    case cEnums.eDbType.FileSignature:
                      CrcOut1 = Convert.ToUInt64(oAlreadyAddedItem.Value_3);
                      break;
                    case cEnums.eDbType.Md5:
                      CrcOut1 = Convert.ToUInt64(oAlreadyAddedItem.Value_2);
                      break;
                  }
                  // The type passed is the target's type, not the copied folder item's type. It
                  // decides which dictionary receives the shortcut record.
                  this.ProcessFoundItem<ulong>(oFoundItems, CrcOut1, oTargetFoundItems.FoundType, cEnums.eScanArea.FileSystem, oMalwareInfo2);
                }
                else
                {
                  // Without a folder match, the shortcut record copies the target's values and
                  // reuses the target's key CrcOut1.
                  oFoundItems = new cFoundItems(sFile.FullName, oTargetFoundItems.Value_2, oTargetFoundItems.Value_3, sFile.FullName, oTargetFoundItems.FoundType, cEnums.ePackedType.NotPacked)
                  {
                    Value_4 = oTargetFoundItems.Value_4
                  };
                  this.ProcessFoundItem<ulong>(oFoundItems, CrcOut1, oTargetFoundItems.FoundType, cEnums.eScanArea.FileSystem, oMalwareInfo2);
                }
              }
            }
          }
        }
        // Every 125th counted file raises a progress event that reuses one cProgressArgs object.
        // Inside an archive, the outer archive path is shown in place of the entry path.
        if (this._iFileCount % 125 == 0 && this.m_delScaningProgress != null)
        {
          if (this.objScanProgressArgs == null)
            this.objScanProgressArgs = new cProgressArgs();
          this.objScanProgressArgs.CustomMessage = string.IsNullOrEmpty(PathIfFileIsCompressed) ? sFile.FullName : PathIfFileIsCompressed;
          this.objScanProgressArgs.PrintOnNewLine = false;
          this.objScanProgressArgs.ScanItem = string.IsNullOrEmpty(PathIfFileIsCompressed) ? sFile.FullName : PathIfFileIsCompressed;
          this.objScanProgressArgs.ScanArea = cEnums.eScanArea.FileSystem;
          this.m_delScaningProgress(this.objScanProgressArgs);
        }
        // Forces a full garbage collection every 500 counted files.
        if (this._iFileCount % 500 == 0)
          GC.Collect();
        oFoundItems = null;
      }
      catch (UnauthorizedAccessException)
      {
        // On access denied the attributes are reset and the file is scanned once more, but only if
        // they now read exactly Normal. The retry skips shortcut handling, counting and progress.
        // Anything it throws is logged, and the original attributes are put back afterwards.
        FileAttributes eOriginalAttributes = FileAttributes.Normal;
        bool bAttributesChanged = false;
        try
        {
          eOriginalAttributes = File.GetAttributes(sFile.FullName);
          File.SetAttributes(sFile.FullName, FileAttributes.Normal);
          bAttributesChanged = true;
          if (File.GetAttributes(sFile.FullName) == FileAttributes.Normal)
          {
            ulong outCrc64 = 0;
            cFoundItems oFoundItems = new cFoundItems();
            cEnums.eDbType oFindItemTpe;
            cMalwareInfo<ulong> oMalwareInfo = (cMalwareInfo<ulong>) null;
            if (this.IsFileFound(sFile.FullName, ref oFoundItems, out outCrc64, out oFindItemTpe, PathIfFileIsCompressed, out oMalwareInfo, bPerformYaraScan))
              this.ProcessFoundItem<ulong>(oFoundItems, outCrc64, oFindItemTpe, cEnums.eScanArea.FileSystem, oMalwareInfo);
          }
        }
        catch (Exception ex)
        {
          this.objCoreUtils.WriteToFile("cScanEngine.ScanFile(3) :\nError:" + ex.Message);
        }
        finally
        {
          if (bAttributesChanged)
          {
            try
            {
              File.SetAttributes(sFile.FullName, eOriginalAttributes);
            }
            catch (Exception ex)
            {
              this.objCoreUtils.WriteToFile("cScanEngine.ScanFile(4) :\nError:" + ex.Message);
            }
          }
        }
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1514291531 >> 6 ^ 25158857), (object) this, (object) ex.Message, (object) sFile.Name));
      }
    }

    /// <summary>
    /// Compiles every file in a rules folder next to the entry assembly into one rule set. It
    /// returns the compiled rules, or null when any step throws. A missing folder is logged, after
    /// which GetFiles throws and the method returns null.
    /// </summary>
    private object CreateYARARulesCache()
    {
      object obj = null;
      try
      {
        Compiler compiler = new Compiler();
        string sYaraRulesPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-216454540 ^ -217070500));
        if (!Directory.Exists(sYaraRulesPath))
          this.objCoreUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(701963193 ^ 700577273), (object) this, (object) tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-974033792 + -1458546046) ^ 1863788938)));
        string[] strArray = Directory.GetFiles(sYaraRulesPath);
        if (strArray == null)
          this.objCoreUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-974033792 + -1458546046) ^ 1863788866), (object) this, (object) tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(859119163 + -204953382 ^ 652945875)));
        foreach (string sRuleFile in strArray)
          compiler.AddRuleFile(sRuleFile);
        obj = compiler.GetRules();
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1799332851 ^ 1797868979), (object) this, (object) ex.Message));
      }
      return obj;
    }

    /// <summary>
    /// Reverses UTF-16 code units, so a surrogate pair comes out in swapped order. A null input
    /// throws, is logged, and gives an empty string.
    /// </summary>
    public string Reverse(string s)
    {
      try
      {
        char[] charArray = s.ToCharArray();
        Array.Reverse((Array) charArray);
        return new string(charArray);
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile("cScanEngine.Reverse :\nError:" + ex.Message);
      }
      return string.Empty;
    }

    /// <summary>
    /// Decodes the Base64 text and decrypts it with AES, using the platform defaults of CBC mode
    /// and PKCS7 padding. The plain text is read as UTF-8.
    /// </summary>
    public string DecryptString(string cipherText)
    {
      try
      {
        // The IV is a new 16-byte array that is never filled.
        byte[] iv = new byte[16];
        byte[] buffer = Convert.FromBase64String(cipherText);
        using (Aes aes = Aes.Create())
        {
          // The key is the UTF-8 bytes of the reversed cGlobal.sYaraDecryptionKey. AES accepts
          // only 16, 24 or 32 bytes; any other length throws here.
          aes.Key = Encoding.UTF8.GetBytes(this.Reverse(cGlobal.sYaraDecryptionKey));
          aes.IV = iv;
          ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
          using (MemoryStream memoryStream = new MemoryStream(buffer))
          {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
            {
              using (StreamReader streamReader = new StreamReader(cryptoStream))
                return streamReader.ReadToEnd();
            }
          }
        }
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile("cScanEngine.DecryptString :\nError:" + ex.Message);
      }
      // Bad Base64, a bad key, wrong padding and every other failure all give an empty string,
      // which callers cannot tell apart from an empty plain text.
      return string.Empty;
    }

    /// <summary>
    /// Reads the rules blob, treats its bytes as UTF-8 Base64 text, decrypts it and compiles the
    /// result as a single rule string. Returns null when the blob is missing or any step throws.
    /// </summary>
    private object CreateYARARulesCache_NEW()
    {
      object obj = null;
      try
      {
        Compiler compiler = new Compiler();
        new cUpdator();
        byte[] yaraBlobData = this.GetYARABlobData();
        if (yaraBlobData != null)
        {
          string xInput = Encoding.UTF8.GetString(yaraBlobData, 0, yaraBlobData.Length);
          compiler.AddRuleString(this.DecryptString(xInput));
          obj = compiler.GetRules();
        }
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1424673965 ^ 1425810335), (object) this, (object) ex.Message));
      }
      return obj;
    }

    /// <summary>
    /// Returns the whole rules file as bytes, or null when the file is absent or reading fails.
    /// </summary>
    public byte[] GetYARABlobData()
    {
      try
      {
        if (File.Exists(cGlobal.sYaraRulesFilePath))
        {
          FileStream input = new FileStream(cGlobal.sYaraRulesFilePath, FileMode.Open, FileAccess.Read);
          BinaryReader binaryReader = new BinaryReader(input);
          // The length is cast to int, so the file is read in one call.
          byte[] numArray = binaryReader.ReadBytes((int) input.Length);
          binaryReader.Close();
          input.Close();
          return numArray;
        }
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1514291531 >> 6 ^ 25159311), (object) ex.Message));
      }
      return (byte[]) null;
    }

    /// <summary>
    /// Runs only on Windows 7 SP1 or later. Each call creates a new YaraContext. The rules are
    /// compiled only while objYaraRules is null, so a failed build is tried again on the next call.
    /// </summary>
    private void InitializeYARA()
    {
      try
      {
        if (!cGlobal.bIsWindows7SP1OrAbove)
          return;
        this.objYaraContext = new YaraContext();
        if (this.objYaraRules == null)
          this.objYaraRules = this.CreateYARARulesCache_NEW();
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-455600160 ^ -456198056), (object) this, (object) ex.Message));
      }
    }

    /// <summary>
    /// On .NET Framework, this attribute lets the AccessViolationException handler below catch that
    /// error from native code instead of letting the process end.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    private bool ScanFileWithYARA(string sYaraScanFile, ref cFoundItems oFoundItems, string PathIfFileIsCompressed, string OriginalFilePath)
    {
      bool flag = false;
      try
      {
        // Before Windows 7 SP1, YARA scanning always reports no match.
        if (!cGlobal.bIsWindows7SP1OrAbove)
          return false;
        List<ScanResult> scanResultList = (List<ScanResult>) null;
        try
        {
          try
          {
            Scanner scanner = new Scanner();
            List<cScanEngine.YRuleMatched> yruleMatchedList = new List<cScanEngine.YRuleMatched>();
            // The cached rules are stored as object, and the cast turns them back into Rules. They
            // are built on first use when still null.
            Rules rules = (Rules) this.objYaraRules;
            if (rules == null)
            {
              this.InitializeYARA();
              rules = (Rules) this.objYaraRules;
            }
            // The file is scanned with the Fast flag. Any non-empty result list counts as a match.
            scanResultList = scanner.ScanFile(sYaraScanFile, rules, ScanFlags.Fast);
            if (scanResultList != null && scanResultList.Count > 0)
            {
              foreach (ScanResult scanResult in scanResultList)
              {
                if (scanResult != null)
                {
                  yruleMatchedList.Add(new cScanEngine.YRuleMatched()
                  {
                    RuleName = scanResult.MatchingRule.Identifier,
                    RuleTag = scanResult.MatchingRule.Tags
                  });
                }
              }
              // flag is set before the fields are filled. If filling them throws, the exception is
              // logged and the method still returns true with only part of the fields set.
              flag = true;
              if (yruleMatchedList != null && yruleMatchedList.Count > 0)
              {
                // For an entry inside a zip, Value_1 holds the outer archive path and DisplayValue
                // holds OriginalFilePath. Otherwise they hold the scanned file and the first
                // rule's name.
                oFoundItems.Value_1 = oFoundItems.PackedType == cEnums.ePackedType.CompressedZip ? PathIfFileIsCompressed : sYaraScanFile;
                oFoundItems.Value_2 = "";
                oFoundItems.Value_3 = "";
                oFoundItems.DisplayValue = oFoundItems.PackedType == cEnums.ePackedType.CompressedZip ? OriginalFilePath : yruleMatchedList[0].RuleName;
                // The name comes from the first match's first tag. A rule without tags makes this
                // index throw.
                oFoundItems.SpywareName = yruleMatchedList[0].RuleTag[0] + tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(445381435 - -586692149) ^ 1033027964);
                oFoundItems.FoundType = cEnums.eDbType.YARARuleSet;
                oFoundItems.Value_4 = this.objCoreUtils.getMD5(sYaraScanFile);
                // The extra YARA log line is written only when a per-user registry value equals
                // one fixed string.
                if (Convert.ToString(cGlobal.GetUserAppdataRegistryValue(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(unchecked(-974033792 + -1458546046) ^ 1863792404), tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~-1298494791 ^ 1299289482))) == tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(-455600160 ^ -455598934))
                  this.objCoreUtils.WriteToYARAFile(string.Format(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(514275997 ^ 514968255), (object) sYaraScanFile, (object) yruleMatchedList[0].RuleTag[0], (object) yruleMatchedList[0].RuleName));
                GC.Collect();
              }
            }
          }
          catch (AccessViolationException ex)
          {
            this.objCoreUtils.WriteToFile(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(~1849423229 ^ -1848444350) + ex.Message);
          }
          catch (Exception ex)
          {
            this.objCoreUtils.WriteToFile(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(1899684579 ^ 722704386 ^ 1514113955) + ex.Message);
          }
        }
        finally
        {
          // The finally block empties the result list whether the scan succeeded or threw.
          if (scanResultList != null)
            scanResultList.Clear();
          scanResultList = (List<ScanResult>) null;
        }
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile(tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU(533012207 ^ 533983073) + ex.Message);
      }
      return flag;
    }

    /// <summary>
    /// Returns true when sPath names the same directory as an entry in sLstYaraScanPaths, compared
    /// case-insensitively after each path is expanded to a full path. It also returns true when
    /// sPath's full path begins with the full path of an entry in sLstYaraScanPaths_Recursive.
    /// Otherwise, and on any exception, it returns false.
    /// </summary>
    public bool CheckIfScannedPathIsYARAPath(string sPath)
    {
      bool flag = false;
      try
      {
        if (!string.IsNullOrEmpty(sPath) && cGlobal.sLstYaraScanPaths != null && cGlobal.sLstYaraScanPaths.Count > 0)
        {
          sPath = sPath.ToLower();
          foreach (string sLstYaraScanPath in cGlobal.sLstYaraScanPaths)
          {
            DirectoryInfo directoryInfo1 = new DirectoryInfo(sLstYaraScanPath);
            DirectoryInfo directoryInfo2 = new DirectoryInfo(sPath);
            if (directoryInfo1 != null && directoryInfo2 != null)
            {
              if (string.Compare(directoryInfo1.FullName, directoryInfo2.FullName, true) == 0)
              {
                flag = false;
                return true;
              }
              flag = false;
            }
            directoryInfo1 = null;
            directoryInfo2 = null;
          }
        }
        // flag is never set to true, so this second check runs whenever the first did not return.
        if (!flag && !string.IsNullOrEmpty(sPath) && cGlobal.sLstYaraScanPaths_Recursive != null && cGlobal.sLstYaraScanPaths_Recursive.Count > 0)
        {
          sPath = sPath.ToLower();
          foreach (string sLstYaraScanPathsRecursive in cGlobal.sLstYaraScanPaths_Recursive)
          {
            DirectoryInfo directoryInfo1 = new DirectoryInfo(sLstYaraScanPathsRecursive);
            DirectoryInfo directoryInfo2 = new DirectoryInfo(sPath);
            // sPath has already been lower-cased, but the entry has not, and StartsWith compares
            // case-sensitively. An entry therefore matches only when its full path is written in
            // lower case. The test is a plain prefix with no separator check.
            if (directoryInfo1 != null && directoryInfo2 != null && directoryInfo2.FullName.StartsWith(directoryInfo1.FullName))
              return true;
            directoryInfo1 = null;
            directoryInfo2 = null;
          }
        }
      }
      catch (Exception ex)
      {
        this.objCoreUtils.WriteToFile("cScanEngine.CheckIfScannedPathIsYARAPath :\nError:" + ex.Message);
      }
      return flag;
    }
  }
}
