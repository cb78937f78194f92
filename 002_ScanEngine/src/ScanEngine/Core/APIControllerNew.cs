using System.Text.RegularExpressions;
using LicenceService;

namespace ScanEngine.Core
{
    /// <summary>
    /// Registration by key: checks a key's form, asks the licence service to activate it and keeps
    /// its answer in nRegistered, nIsExpired and nDaysLeft, read the way APIController reads the
    /// licence library's status.
    /// </summary>
    public class APIControllerNew
    {
        public static bool nRegistered = false;
        public static long nDaysLeft = 0;
        public static bool nIsExpired = false;

        /// <summary>
        /// A key is 25 word characters, the form CUtils.FindKeysFromClibBoard picks out of the
        /// clipboard. This checks only the form; the licence service decides whether it is genuine.
        /// </summary>
        public static bool IsValidKey(string sKey)
        {
            return sKey != null && Regex.IsMatch(sKey, @"^\w{25}$");
        }

        /// <summary>
        /// Returns the licence status the service answers, as the name of a LICENSE_STATUS value.
        /// ACTIVE counts as registered, EXPIRED as registered and expired, any other status as
        /// neither.
        /// </summary>
        public static string RegisterApplicationUsingKey(string sKey)
        {
            long lDaysLeft;
            string sStatus = LicenceServer.Activate(sKey, APIController.PRODUCT_CODE, out lDaysLeft);
            nRegistered = sStatus == LICENSE_STATUS.ACTIVE.ToString() || sStatus == LICENSE_STATUS.EXPIRED.ToString();
            nIsExpired = sStatus == LICENSE_STATUS.EXPIRED.ToString();
            nDaysLeft = nIsExpired ? 0 : lDaysLeft;
            return sStatus;
        }

        public static string GetActivationMessage(LICENSE_STATUS oStatus)
        {
            return APIController.GetActivationMessege(oStatus);
        }

        public static void WriteSecureKeyData(string nKey)
        {
            APIController.WriteSecureKeyData(nKey);
        }
    }
}
