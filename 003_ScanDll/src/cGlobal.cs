/*
 * Holds process-wide settings and shared objects as static members that other classes read and
 * write directly. The static constructor runs before first use of any member, so oLogger and the
 * log location exist before callers such as cDigitalCertificate log.
 */
using System;
using System.Collections.Generic;

using System.IO;
// This class gives access to some global options.
namespace ScanDll
{
    public static class cGlobal
    {
        public static string LogPath;
        public static String LogFileName;
        public static cLogger oLogger;

        public static long MaxLengthOfPatternForSetup = 256;
        private static String _ExtractionPath = String.Empty;
        public static String ExtractionPath
        {
            get { return _ExtractionPath; }
            set { _ExtractionPath = value; }
        }

        public static string UnpackerExePath = String.Empty;


        public static List<ulong> lsSetupSignatures = new List<ulong>();
        public static List<String> lsSetupStrings = new List<String>();


        /// <summary>
        /// 50 * 1024 * 1024 = 52,428,800 bytes.
        /// </summary>
        public static long nMaxFileSize = 50 * 1024 * 1024;

        private static bool _bGetAllDetails = false;
        public static bool GetAllDetails
        {
            get { return _bGetAllDetails; }
            set { _bGetAllDetails = value; }
        }

        static cGlobal()
        {
            // The log folder sits under the user's local application data directory, with a
            // subfolder name taken from StringDecoder.
            LogPath = Path.Combine
                (
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    StringDecoder.StringDecoder.v34sG7FhlBA(-188869443 ^ -188861639)
                );
            LogFileName = StringDecoder.StringDecoder.v34sG7FhlBA(-1575005975 ^ -1574996183);
            oLogger = new cLogger();
        }

    }


}
