// Stand-in for the licence service: the activation server that the licence library (helper.dll)
// and the key manager ask whether a product key is genuine. It can't be had here, so it refuses
// everything: no key is valid, no trial is extended, and nothing is marked registered.
namespace LicenceService
{
    public static class LicenceServer
    {
        public const string RefusedMessage = "The licence service refused the request.";

        /// <summary>
        /// Activation of a key for a product. Refused: the answer is the status the copy keeps,
        /// TRIAL, with no days granted.
        /// </summary>
        public static string Activate(string sKey, string sProductCode, out long lDaysLeft)
        {
            lDaysLeft = 0;
            return "TRIAL"; // LICENSE_STATUS.TRIAL
        }

        /// <summary>
        /// Any other request (a key report, a licence status check): refused with RefusedMessage.
        /// </summary>
        public static bool Request(string sRequest, out string sError)
        {
            sError = RefusedMessage;
            return false;
        }
    }
}
