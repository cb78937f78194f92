/*
 * Builds a scan engine: the constructor creates the helper objects, empty result tables and the
 * signature collections, then subscribes to quarantine events and loads the default exclusion and
 * quick-scan lists. The signature collections are hash sets or lists, depending on the global load
 * configuration. InitializeScanParams then checks caller arguments one at a time through
 * IsValidAttribute.
 */
using System;
using System.Collections.Generic;

namespace ScanEngine.Core
{
    /// <summary>
    /// Core class responsible for scanning malwares on the system.
    /// </summary>
    public partial class cScanEngine
    {
        /// <summary>
        /// Constructor of class.
        /// </summary>
        public cScanEngine()
        {
            // Helpers are created outside the try block, so they are never null afterwards; the
            // catch block depends on objCoreUtils already existing to log a failure.
            objLoadDB = new cLoadDatabase();
            objCoreUtils = new ScanEngine.Utils.CUtils();
            objFileCacheManager = new ScanEngine.Utils.cFileCacheManager();
            objXceedZip = new ScanEngine.Utils.cXceedZip();
            objUnrarWrapper = new ScanEngine.Utils.cUnrarWrapper();
            objSerializer = new ScanEngine.Utils.cSerializer();
            objSpywareUtilities = new DuD9vN78xDoUTlkMQoy.HxreVi7po2RCv5aoxIf();
            objSpywareQuarantine = new cQuarantineSpyware();
            objSqliteConnection = new ScanEngine.Data.cSQliteFunction();
            objRegAutoRun = new LZ4cohVPsvVBQ64e1JV.YvHD3mVQcAfSor664aw();

            // Found items are grouped per category, keyed by a ulong for MD5, path, signature and
            // folder matches and by a string for cookies, registry entries and path fixes.
            dicMd5_FoundItems = new Dictionary<ulong, List<cFoundItems>>();
            dicFilePaths_FoundItems = new Dictionary<ulong, List<cFoundItems>>();
            dicFileSignature_FoundItems = new Dictionary<ulong, List<cFoundItems>>();
            dicFolders_FoundItems = new Dictionary<ulong, List<cFoundItems>>();
            dicCookies_FoundItems = new Dictionary<string, List<cFoundItems>>();
            dicRegistry_FoundItems = new Dictionary<string, List<cFoundItems>>();
            dicFilePathFix_FoundItems = new Dictionary<string, List<cFoundItems>>();
            ItemsFound = new Dictionary<string, List<cFoundItems>>();

            // Defaults are set before the try block, so every field has a value even if a later
            // step throws; the archive password is replaced at the resource assignment below.
            sArchivePassword = string.Empty;
            m_ScanType = cEnums.eScanType.DeepScan;
            m_ExtentionIncluded = string.Empty;
            m_ExtentionExcluded = string.Empty;
            m_QuarantineDeleteItemName = string.Empty;
            alDefaultExclusionFiles = new List<string>();
            alDefaultExclusionDirs = new List<string>();
            m_QuickScanDirectoryList = new List<string>();
            oFoundItemsByName = new Dictionary<string, cSkippedFilePath>();

            try
            {
                // Both branches assign to the same fields, so their declared type must accept a
                // HashSet and a List alike. A HashSet drops entries equal under cMalwareInfo's
                // equality and looks them up by hash; a List keeps duplicates and searches
                // linearly.
                if (cGlobal.LoadConfiguration.Equals(cEnums.eLoadConfiguration.BEST_APPLICATION_PERFORMANCE))
                {
                    hashFilePaths = new HashSet<cMalwareInfo<ulong>>();
                    hashMd5 = new HashSet<cMalwareInfo<ulong>>();
                    hashFileSignature = new HashSet<cMalwareInfo<ulong>>();
                    hashFolders = new HashSet<cMalwareInfo<ulong>>();
                    hashCookies = new HashSet<cMalwareInfo<string>>();
                    hashRegistry = new HashSet<cMalwareInfo<string>>();
                }
                else
                {
                    hashFilePaths = new List<cMalwareInfo<ulong>>();
                    hashMd5 = new List<cMalwareInfo<ulong>>();
                    hashFileSignature = new List<cMalwareInfo<ulong>>();
                    hashFolders = new List<cMalwareInfo<ulong>>();
                    hashCookies = new List<cMalwareInfo<string>>();
                    hashRegistry = new List<cMalwareInfo<string>>();
                }

                // Subscribing here, once per engine, routes every quarantine, restore, delete and
                // confirmation event from objSpywareQuarantine to this engine's handlers.
                objSpywareQuarantine.oAskForConfirmationEvent += AskForConfirmationEventHandler;
                objSpywareQuarantine.oShowQuarantineProgressEvent += ShowQuarantineProgressEventHandler;
                objSpywareQuarantine.oShowQuarantineProgressFinishedEvent += ShowQuarantineProgressFinishedEventHandler;
                objSpywareQuarantine.oShowQuarantineRestoreInitEvent += ShowQuarantineRestoreInitEventHandler;
                objSpywareQuarantine.oShowQuarantineRestoreProgressEvent += ShowQuarantineRestoreProgressEventHandler;
                objSpywareQuarantine.oShowQuarantineRestoreFinishedEvent += ShowQuarantineRestoreFinishedEventHandler;
                objSpywareQuarantine.oShowQuarantineDeleteInitEvent += ShowQuarantineDeleteInitEventHandler;
                objSpywareQuarantine.oShowQuarantineDeleteProgressEvent += ShowQuarantineDeleteProgressEventHandler;
                objSpywareQuarantine.oShowQuarantineDeleteFinishedEvent += ShowQuarantineDeleteFinishedEventHandler;
                objSpywareQuarantine.oAskForCompressedDelConfirmationEvent += AskForCompressedDelConfirmationEventHandler;

                sArchivePassword = Properties.constResources.SUPPORT_FOLDER2;
                // Registry findings from objRegAutoRun are delivered through the
                // ReceiveRegistryDetails callback.
                objRegAutoRun.SetSettingFoundHandler(ReceiveRegistryDetails);

                // The lists go by ref, so the helper may fill them or swap in a new instance.
                objCoreUtils.FillDefaultExclusionDirectoryList(ref alDefaultExclusionDirs);
                objCoreUtils.FillDefaultExclusionFileList(ref alDefaultExclusionFiles);
                objCoreUtils.FillDefaultQuickScanDirectoryList(ref m_QuickScanDirectoryList);

                // Sorted in place with the default string comparer; any order-based lookup on
                // these lists must use that same comparer.
                alDefaultExclusionDirs.Sort();
                alDefaultExclusionFiles.Sort();
                m_QuickScanDirectoryList.Sort();
                
            }
            catch (Exception e)
            {
                // The exception is logged, not rethrown. The engine is still built, but any step
                // after the failure is skipped, for example the lists stay empty.
                objCoreUtils.WriteToFile(Properties.constResources.EXCEPTION_CATCH_CTOR + e.Message);
            }

        }

        /// <summary>
        /// Responsible for initializing the scanning parameters of the engine.
        /// Each sent argument is checked and the scan parameters are set accordingly.
        /// </summary>
        /// <param name="args">This must be the arguments sent by the caller.</param>
        /// <returns>True if all arguments are valid parameters, otherwise false.</returns>
        public bool InitializeScanParams(string[] args)
        {
            // An empty array skips the loop and returns true. Each call gets the full argument
            // list, so IsValidAttribute can inspect the other arguments too.
            for (int i = 0; i < args.Length; i++)
            {
                if (!IsValidAttribute(args[i], System.Linq.Enumerable.ToList<string>(args)))
                {
                    // Checking stops at the first invalid argument: for {"a", "x", "c"} with "x"
                    // rejected, false is returned at i = 1 and "c" is never checked.
                    return false;
                }

            }

            return true;
        }
    }
}
