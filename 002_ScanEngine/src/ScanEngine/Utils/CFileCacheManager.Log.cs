using ScanEngine.Core;

namespace ScanEngine.Utils
{
    public partial class cFileCacheManager
    {
        /// <summary>
        /// Prepares a found item for the log sent to the server (frmMain.CompareCurrentLogWithOldLogs):
        /// the user's folders in its path and shown text become %VAR% tokens (CheckForEnvVars).
        /// </summary>
        public void UpdateFileInfo(cFoundItems oFoundItem)
        {
            if (!string.IsNullOrEmpty(oFoundItem.Value_1))
            {
                oFoundItem.Value_1 = CheckForEnvVars(oFoundItem.Value_1);
            }
            if (!string.IsNullOrEmpty(oFoundItem.DisplayValue))
            {
                oFoundItem.DisplayValue = CheckForEnvVars(oFoundItem.DisplayValue);
            }
        }
    }
}
