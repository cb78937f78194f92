using System;
using System.IO;
using ScanEngine.Utils;

namespace ScanEngine.Core
{
    /// <summary>
    /// Hands items that could not be removed while Windows runs to the boot-time clean-up. Files
    /// and folders are registered with the system for deletion at the next restart; registry
    /// entries are written to the native clean list that the boot-time cleaner reads.
    /// </summary>
    public class cNativeDelete
    {
        public enum eNativeDeleteType
        {
            NATIVE_ENTRY_FILE,
            NATIVE_ENTRY_FOLDER
        }

        public enum eNativeDeleteAction
        {
            NATIVE_ACTION_DELETE
        }

        private const string NATIVE_CLEAN_LIST = "NativeClean.lst";

        private CUtils oUtils = new CUtils();

        /// <summary>
        /// Registers the file, or the folder with everything in it, for deletion at the next
        /// restart. Returns true when the system accepted every entry.
        /// </summary>
        public bool AddFileToNativeDelete(string sSpywareName, string sPath, eNativeDeleteType eType, eNativeDeleteAction eAction)
        {
            try
            {
                if (eType == eNativeDeleteType.NATIVE_ENTRY_FILE)
                    return cWin32APIs.MoveFileExForRebootClean(sPath);

                bool bAdded = true;
                // A folder can only be removed at boot once it is empty, so its files and sub
                // folders are registered first, the deepest ones before their parents.
                foreach (string sFile in Directory.GetFiles(sPath, "*", SearchOption.AllDirectories))
                    bAdded &= cWin32APIs.MoveFileExForRebootClean(sFile);
                string[] arrFolders = Directory.GetDirectories(sPath, "*", SearchOption.AllDirectories);
                Array.Sort(arrFolders);
                Array.Reverse(arrFolders);
                foreach (string sFolder in arrFolders)
                    bAdded &= cWin32APIs.MoveFileExForRebootClean(sFolder);
                return cWin32APIs.MoveFileExForRebootClean(sPath) && bAdded;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cNativeDelete.AddFileToNativeDelete({0}, {1}): {2}", sSpywareName, sPath, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Appends the registry entry to the native clean list. Returns true when it was written.
        /// </summary>
        public bool AddRegistryToNativeClean(string sRegistryEntry)
        {
            try
            {
                File.AppendAllText(Path.Combine(oUtils.getAppDataApplicationPath(), NATIVE_CLEAN_LIST), sRegistryEntry + Environment.NewLine);
                return true;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("cNativeDelete.AddRegistryToNativeClean({0}): {1}", sRegistryEntry, ex.Message));
                return false;
            }
        }
    }
}
