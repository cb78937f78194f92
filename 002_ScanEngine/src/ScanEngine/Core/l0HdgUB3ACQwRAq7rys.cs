using LicenceService;

namespace dtLyjvBfdZDW3bX3RGW
{
    /// <summary>
    /// The program's link to the licence server (cCommunicator in frmMain.cs): it asks the server
    /// for the licence state and reports a registration.
    /// </summary>
    public static class l0HdgUB3ACQwRAq7rys
    {
        /// <summary>
        /// Asks the licence server for the licence state. True when the server answered, so the
        /// caller restarts to load the new state; false with the reason in sErrMsg otherwise.
        /// </summary>
        public static bool mBoCLKTZfQ(bool bFlag, ref string sErrMsg, string sArg)
        {
            string sError;
            if (!LicenceServer.Request("ConnectToServer", out sError))
            {
                sErrMsg = sError;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports the registration just made to the licence server. A refusal is not passed on.
        /// </summary>
        public static void xBZC601scF()
        {
            string sError;
            LicenceServer.Request("Registered", out sError);
        }
    }
}
