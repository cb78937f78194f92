// Stand-in for HomeClientExports.HomeClient, the exports through which the scanner reports its
// state and progress to a host ("home") client process. No such host exists here, so each call
// reaches nobody and returns at once. Only the members the program calls are here.
namespace HomeClientExports
{
    public class HomeClient
    {
        public enum RPC_STATES
        {
            RPC_STATE_INITIALIZED,
            RPC_STATE_SCAN_STARTED,
            RPC_STATE_SCANNING,
            RPC_STATE_SCANNED,
            RPC_STATE_STOPPED,
            RPC_STATE_ENABLE_STOP_SCANNING,
            RPC_STATE_DISABLE_STOP_SCANNING,
            RPC_STATE_UPDATE_STRINGS,
            RPC_STATE_DB_UPDATE_FAILED,
            RPC_STATE_SET_SCHEDULE_COMPLETED
        }

        public enum EXIT_CODES
        {
            EXIT_CODE_OK
        }

        public enum RPC_SCAN_TYPE
        {
            RPC_SCAN_TYPE_INTELLIGENT
        }

        /// <summary>
        /// Tells the host the program's state (scan started, scanned, update failed ...).
        /// </summary>
        public static void RpcSetStateInfo_(uint handle, RPC_STATES state, EXIT_CODES exitCode, int value)
        {
        }

        /// <summary>
        /// Tells the host the progress of a scan of the given type: two texts and three counts.
        /// </summary>
        public static void RpcSetProgress_(uint handle, int scanType, string text1, string text2, int count1, int count2, int count3)
        {
        }

        public static void RpcSetProgress_(uint handle, RPC_SCAN_TYPE scanType, string text1, string text2, int count1, int count2, int count3)
        {
            RpcSetProgress_(handle, (int)scanType, text1, text2, count1, count2, count3);
        }

        /// <summary>
        /// Tells the host the progress of an update: three texts and three counts.
        /// </summary>
        public static void RpcSetProgress_(uint handle, int scanType, string text1, string text2, string text3, int count1, int count2, int count3)
        {
        }
    }
}
