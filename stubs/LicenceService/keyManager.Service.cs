// Stand-in for the key manager web service proxy (keyManager.Service), which records an activated
// key with the licence service. That service can't be had here: LicenceServer refuses the call,
// and the refusal comes back as a WebException, as a failed service call would.
using System.Net;
using LicenceService;

namespace keyManager
{
    public class Service
    {
        public void InsertSecureKeyInformation(string sProduct, string sInfo, byte bIsExpired, string sKey, int nDaysLeft, string sExtra)
        {
            string sError;
            if (!LicenceServer.Request("InsertSecureKeyInformation", out sError))
            {
                throw new WebException(sError);
            }
        }
    }
}
