/*
 * Reads a file's embedded signer certificate and asks Windows whether the file's signature is
 * trusted, storing the results in plain properties on the instance. GetDigitalSignature extracts
 * the signer certificate, stores its subject, issuer, validity dates and a 64-bit digest of its
 * public key, and logs any failure through cGlobal.oLogger instead of throwing. VerifyTrust builds
 * WINTRUST_FILE_INFO and WINTRUST_DATA in unmanaged memory, calls WinVerifyTrust, frees that
 * memory, and maps the returned status onto IsDigitallySigned and IsExpired. The two methods set
 * disjoint fields, so they can be called in either order on one instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace ScanDll
{
    /// <summary>
    /// A new instance has empty Subject and Issuer, false flags, default dates and a zero PublicKey
    /// until one of the two methods fills them.
    /// </summary>
    public class cDigitalCertificate
    {
        /// <summary>
        /// Set only by VerifyTrust: true when WinVerifyTrust returns ERROR_SUCCESS or
        /// CERT_E_EXPIRED.
        /// </summary>
        private bool isDigitallySigned;
        public bool IsDigitallySigned
        {
            get { return isDigitallySigned; }
            set { isDigitallySigned = value; }
        }
        
        /// <summary>
        /// Set only by VerifyTrust and true only for CERT_E_EXPIRED, so an expired result always
        /// also counts as signed.
        /// </summary>
        private bool isExpired;
        public bool IsExpired
        {
            get { return isExpired; }
            set { isExpired = value; }
        }

        /// <summary>
        /// Stays empty until GetDigitalSignature succeeds; it then holds the distinguished name as
        /// X509Certificate2.Subject formats it.
        /// </summary>
        private string subject;
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }
        private string issuer;
        public string Issuer
        {
            get { return issuer; }
            set { issuer = value; }
        }

        /// <summary>
        /// NotBefore of the signer certificate, exposed through the property named dtFrom.
        /// </summary>
        private DateTime fromDate;
        public DateTime dtFrom
        {
            get { return fromDate; }
            set { fromDate = value; }
        }

        /// <summary>
        /// NotAfter of the signer certificate, exposed as ValidTo.
        /// </summary>
        private DateTime upToDate;
        public DateTime ValidTo
        {
            get { return upToDate; }
            set { upToDate = value; }
        }

        /// <summary>
        /// Holds no key bytes: GetDigitalSignature stores the ulong that Crc64.Compute returns for
        /// the certificate's public key, so certificates with the same key give the same value.
        /// </summary>
        private ulong publicKey;
        public ulong PublicKey
        {
            get { return publicKey; }
            set { publicKey = value; }
        }


        #region WinVerifyTrust

        /// <summary>
        /// ExactSpelling binds to the export by its exact name, and SetLastError lets
        /// Marshal.GetLastWin32Error be read after the call. All three arguments are raw pointers,
        /// so the caller marshals the GUID and WINTRUST_DATA itself; the return is the status
        /// compared against the constants below, 0 meaning trusted.
        /// </summary>
        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, ThrowOnUnmappableChar = true)]
        private static extern uint WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);

        /// <summary>
        /// Values passed as fdwRevocationChecks: None is 0 and WholeChain is 1.
        /// </summary>
        public enum RevocationCheckFlags
        {
            None,
            WholeChain
        };
        /// <summary>
        /// Values for dwUIContext: Execute is 0 and Install is 1.
        /// </summary>
        public enum UIContext
        {
            Execute,
            Install
        };
        /// <summary>
        /// Values for dwStateAction, numbered from 0. VerifyTrust uses Ignore, which keeps no state
        /// between calls, so no Close call is needed afterwards.
        /// </summary>
        public enum StateAction
        {
            Ignore,
            Verify,
            Close,
            AutoCache,
            AutoCacheFlush

        };
        /// <summary>
        /// Values for dwUIChoice start at 1, so NoUI is 2; VerifyTrust uses NoUI so no dialog is
        /// shown.
        /// </summary>
        public enum UiChoice
        {
            All = 1,
            NoUI,
            NoBad,
            NoGood
        };
        /// <summary>
        /// Values for dwUnionChoice start at 1; File tells WinVerifyTrust that pInfoStruct points
        /// at a WINTRUST_FILE_INFO.
        /// </summary>
        public enum UnionChoice
        {
            File = 1,
            Catalog,
            Blob,
            Signer,
            Cert
        };
        /// <summary>
        /// Bit flags for dwProvFlags that can be combined with |; VerifyTrust sets only
        /// RecovationCheckChainExcludeRoot (0x80).
        /// </summary>
        public enum TrustProviderFlags
        {
            UseIE4Trust = 0x00000001,
            NoIE4Chain = 0x00000002,
            NoPolicyUsage = 0x00000004,
            RevocationCheckNone = 0x00000010,
            RevocationCheckEndCert = 0x00000020,
            RevocationCheckChain = 0x00000040,
            RecovationCheckChainExcludeRoot = 0x00000080,
            Safer = 0x00000100,
            HashOnly = 0x00000200,
            UseDefaultOSVerCheck = 0x00000400,
            LifetimeSigning = 0x00000800,
            DisableMD2andMD4 = 0x00002000
        };

        /// <summary>
        /// Status codes the trust call can return. They are uint, like the extern's return type, so
        /// values at or above 0x80000000 serve directly as case labels in VerifyTrust without sign
        /// casts.
        /// </summary>
        public const uint ERROR_SUCCESS = 0x00000000;
        public const uint TRUST_E_SUBJECT_NOT_TRUSTED = 0x800B0004;
        public const uint CRYPT_E_BAD_LEN = 0x80092001;
        public const uint CRYPT_E_BAD_ENCODE = 0x80092002;
        public const uint CRYPT_E_FILE_ERROR = 0x80092003;
        public const uint CRYPT_E_NOT_FOUND = 0x80092004;
        public const uint CRYPT_E_EXISTS = 0x80092005;
        public const uint CRYPT_E_NO_PROVIDER = 0x80092006;
        public const uint CRYPT_E_SELF_SIGNED = 0x80092007;
        public const uint CRYPT_E_DELETED_PREV = 0x80092008;
        public const uint CRYPT_E_NO_MATCH = 0x80092009;
        public const uint CRYPT_E_UNEXPECTED_MSG_TYPE = 0x8009200A;
        public const uint CRYPT_E_NO_KEY_PROPERTY = 0x8009200B;
        public const uint CRYPT_E_NO_DECRYPT_CERT = 0x8009200C;
        public const uint CRYPT_E_BAD_MSG = 0x8009200D;
        public const uint CRYPT_E_NO_SIGNER = 0x8009200E;
        public const uint CRYPT_E_PENDING_CLOSE = 0x8009200F;
        public const uint CRYPT_E_REVOKED = 0x80092010;
        public const uint CRYPT_E_NO_REVOCATION_DLL = 0x80092011;
        public const uint CRYPT_E_NO_REVOCATION_CHECK = 0x80092012;
        public const uint CRYPT_E_REVOCATION_OFFLINE = 0x80092013;
        public const uint CRYPT_E_NOT_IN_REVOCATION_DATABASE = 0x80092014;
        public const uint CRYPT_E_INVALID_NUMERIC_STRING = 0x80092020;
        public const uint CRYPT_E_INVALID_PRINTABLE_STRING = 0x80092021;
        public const uint CRYPT_E_INVALID_IA5_STRING = 0x80092022;
        public const uint CRYPT_E_INVALID_X500_STRING = 0x80092023;
        public const uint CRYPT_E_NOT_CHAR_STRING = 0x80092024;
        public const uint CRYPT_E_FILERESIZED = 0x80092025;
        public const uint CRYPT_E_SECURITY_SETTINGS = 0x80092026;
        public const uint CRYPT_E_NO_VERIFY_USAGE_DLL = 0x80092027;
        public const uint CRYPT_E_NO_VERIFY_USAGE_CHECK = 0x80092028;
        public const uint CRYPT_E_VERIFY_USAGE_OFFLINE = 0x80092029;
        public const uint CRYPT_E_NOT_IN_CTL = 0x8009202A;
        public const uint CRYPT_E_NO_TRUSTED_SIGNER = 0x8009202B;
        public const uint CRYPT_E_MISSING_PUBKEY_PARA = 0x8009202C;
        public const uint CRYPT_E_OSS_ERROR = 0x80093000;
        public const uint TRUST_E_NOSIGNATURE = 0x800B0100;
        public const uint CERT_E_EXPIRED = 0x800B0101;
        public const uint CERT_E_VALIDITYPERIODNESTING = 0x800B0102;
        public const uint CERT_E_ROLE = 0x800B0103;
        public const uint CERT_E_PATHLENCONST = 0x800B0104;
        public const uint CERT_E_CRITICAL = 0x800B0105;
        public const uint CERT_E_PURPOSE = 0x800B0106;
        public const uint CERT_E_ISSUERCHAINING = 0x800B0107;
        public const uint CERT_E_MALFORMED = 0x800B0108;
        public const uint CERT_E_UNTRUSTEDROOT = 0x800B0109;
        public const uint CERT_E_CHAINING = 0x800B010A;
        public const uint TRUST_E_FAIL = 0x800B010B;
        public const uint CERT_E_REVOKED = 0x800B010C;
        public const uint CERT_E_UNTRUSTEDTESTROOT = 0x800B010D;
        public const uint CERT_E_REVOCATION_FAILURE = 0x800B010E;
        public const uint CERT_E_CN_NO_MATCH = 0x800B010F;
        public const uint CERT_E_WRONG_USAGE = 0x800B0110;
        public const uint TRUST_E_EXPLICIT_DISTRUST = 0x800B0111;
        public const uint CERT_E_UNTRUSTEDCA = 0x800B0112;
        public const uint CERT_E_INVALID_POLICY = 0x800B0113;
        public const uint CERT_E_INVALID_NAME = 0x800B0114;
        public const uint TRUST_E_SYSTEM_ERROR = 0x80096001;
        public const uint TRUST_E_NO_SIGNER_CERT = 0x80096002;
        public const uint TRUST_E_COUNTER_SIGNER = 0x80096003;
        public const uint TRUST_E_CERT_SIGNATURE = 0x80096004;
        public const uint TRUST_E_TIME_STAMP = 0x80096005;
        public const uint TRUST_E_BAD_DIGEST = 0x80096010;
        public const uint TRUST_E_BASIC_CONSTRAINTS = 0x80096019;
        public const uint TRUST_E_FINANCIAL_CRITERIA = 0x8009601E;
        public const uint TRUST_E_PROVIDER_UNKNOWN = 0x800B0001;
        public const uint TRUST_E_ACTION_UNKNOWN = 0x800B0002;
        public const uint TRUST_E_SUBJECT_FORM_UNKNOWN = 0x800B0003;

        /// <summary>
        /// Native layout of the file subject. CharSet.Unicode makes the LPTStr path marshal as a
        /// pointer to a UTF-16 string, which DestroyStructure releases after the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WINTRUST_FILE_INFO
        {
            /// <summary>
            /// Must hold the marshaled size of this struct; VerifyTrust sets it with
            /// Marshal.SizeOf.
            /// </summary>
            public UInt32 cbStruct;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pcwszFilePath;
            /// <summary>
            /// Left as IntPtr.Zero by VerifyTrust, so WinVerifyTrust opens the file through
            /// pcwszFilePath.
            /// </summary>
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        };

        /// <summary>
        /// Fields must stay in this order and with these widths, since Sequential layout maps them
        /// one-to-one onto the native structure; uint for 32-bit values and IntPtr for pointers and
        /// handles keeps the layout right in both 32- and 64-bit processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINTRUST_DATA
        {
            /// <summary>
            /// Set to the marshaled size so WinVerifyTrust knows how much of the structure the
            /// caller supplies.
            /// </summary>
            public uint cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPCallbackData;
            public uint dwUIChoice;
            public uint fdwRevocationChecks;
            public uint dwUnionChoice;
            /// <summary>
            /// Points at unmanaged memory holding a WINTRUST_FILE_INFO, because dwUnionChoice is
            /// File.
            /// </summary>
            public IntPtr pInfoStruct;
            public uint dwStateAction;
            /// <summary>
            /// Stays zero because dwStateAction is Ignore.
            /// </summary>
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags;
            public uint dwUIContext;

        }

        #endregion // WinVerifyTrust

        /// <summary>
        /// Wraps the signer certificate from X509Certificate.CreateFromSignedFile in
        /// X509Certificate2 to reach NotBefore and NotAfter, then copies subject, issuer, both
        /// dates and a digest of the public key into the fields. If the file is unsigned,
        /// unreadable or malformed, the call throws, the message is logged and every field keeps
        /// its earlier value, which on a fresh instance means empty strings, default dates and a
        /// zero key. IsDigitallySigned is not touched here; only VerifyTrust sets it.
        /// </summary>
        public void GetDigitalSignature(string filePath)
        {
            try
            {
                X509Certificate2 certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));

                byte[] certPublicKey = certificate.GetPublicKey();
                // Compute is called with 0 and the raw key bytes, and only the resulting ulong is
                // kept in publicKey.
                ulong digest = Crc64.Compute(0, certPublicKey);
                this.publicKey = digest;

                this.subject = certificate.Subject;
                this.issuer = certificate.Issuer;
                this.fromDate = certificate.NotBefore;
                this.upToDate = certificate.NotAfter;

                certificate = null;
                certPublicKey = null;
            }
            catch (Exception Message)
            {
                // Failures are logged and swallowed, so callers must read the properties rather
                // than expect an exception.
                cGlobal.oLogger.WriteLog(StringDecoder.StringDecoder.v34sG7FhlBA(-1668700995 ^ -1668700995), Message.Message);
            }

        }

        /// <summary>
        /// Subject and Issuer start as empty strings so callers can read them without null checks,
        /// even when GetDigitalSignature fails or is never called.
        /// </summary>
        public cDigitalCertificate()
        {
            this.subject = string.Empty;
            this.issuer = string.Empty;
        }
        /// <summary>
        /// Asks WinVerifyTrust to check the file's signature with no UI, then sets
        /// IsDigitallySigned and IsExpired from the status. Three unmanaged blocks are allocated:
        /// the file info, the action GUID and the WINTRUST_DATA, and all are released right after
        /// the call. Both flags are reset to false before the switch, so any status that does not
        /// set them leaves the file reported as unsigned and not expired. Example: result
        /// 0x800B0101 (CERT_E_EXPIRED) sets both flags true, while 0x800B0100 (TRUST_E_NOSIGNATURE)
        /// leaves both false.
        /// </summary>
        public void VerifyTrust(string filePath)
        {
            string strFilePath = filePath;
            // The action GUID, parsed from text returned by StringDecoder, selects the trust
            // policy WinVerifyTrust applies; new Guid throws FormatException if the text is not a
            // GUID.
            Guid guidAction = new Guid(StringDecoder.StringDecoder.v34sG7FhlBA(774385564 ^ 774385590));

            WINTRUST_FILE_INFO file = new WINTRUST_FILE_INFO();
            file.pcwszFilePath = strFilePath;
            // cbStruct must match the marshaled size, not the managed one, so Marshal.SizeOf is
            // used.
            file.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));


            WINTRUST_DATA data = new WINTRUST_DATA();
            data.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));

            // The file info is copied into unmanaged memory because WINTRUST_DATA carries it as a
            // raw pointer; fDeleteOld is false because the block is new and holds nothing to
            // release.
            data.pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            Marshal.StructureToPtr(file, data.pInfoStruct, false);

            data.dwUnionChoice = (uint)UnionChoice.File;
            data.pPolicyCallbackData = IntPtr.Zero;
            data.pSIPCallbackData = IntPtr.Zero;

            data.dwUIChoice = (uint)UiChoice.NoUI;
            data.fdwRevocationChecks = (uint)RevocationCheckFlags.None;

            // Ignore keeps no verification state, so hWVTStateData stays zero and no second call
            // to close state is made.
            data.dwStateAction = (uint)StateAction.Ignore;
            data.hWVTStateData = IntPtr.Zero;
            data.pwszURLReference = IntPtr.Zero;

            // This is the only provider flag set, while fdwRevocationChecks above is None.
            data.dwProvFlags = (uint)TrustProviderFlags.RecovationCheckChainExcludeRoot;
            data.dwUIContext = (uint)UIContext.Execute;


            // The GUID and the whole WINTRUST_DATA are marshaled separately because the extern
            // takes both as pointers; WINTRUST_DATA holds only numbers and pointers, so
            // FreeHGlobal alone releases it later.
            IntPtr pGuid = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
            Marshal.StructureToPtr(guidAction, pGuid, false);
            IntPtr pData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA)));
            Marshal.StructureToPtr(data, pData, false);

            // A window handle of -1 tells WinVerifyTrust there is no interactive user, which
            // together with NoUI keeps the call silent.
            uint result = WinVerifyTrust((IntPtr)(-1), pGuid, pData);

            // DestroyStructure frees the path string that StructureToPtr allocated for the file
            // info; it has to run before FreeHGlobal, which releases only the block itself.
            Marshal.DestroyStructure(data.pInfoStruct, typeof(WINTRUST_FILE_INFO));
            Marshal.FreeHGlobal(data.pInfoStruct);
            Marshal.FreeHGlobal(pGuid);
            Marshal.FreeHGlobal(pData);

            // Reset here so a result from an earlier call on the same instance never carries over.
            this.IsDigitallySigned = false;
            this.IsExpired = false;

            string errortext = string.Empty;

            // Each case picks a message text from StringDecoder for its status; only two cases
            // change the flags.
            switch (result)
            {
                // Success is the only status that marks the file as trusted.
                case ERROR_SUCCESS:       /* trusted */
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1526483858 ^ -1526483948);
                    this.IsDigitallySigned = true;
                    break;
                case TRUST_E_NOSIGNATURE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1106918233 ^ -1106918329);
                    break;
                case TRUST_E_EXPLICIT_DISTRUST:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1776626150 ^ 1776625908);
                    break;
                case TRUST_E_FAIL:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-480935798 << 6 ^ -715119782);
                    break;
                case CRYPT_E_SECURITY_SETTINGS:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(870732926 >> 5 ^ 27209897);
                    break;
                case CERT_E_UNTRUSTEDROOT:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1776626150 ^ 1776626240);
                    break;
                case CRYPT_E_BAD_LEN:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1562254850 ^ -1562253962);
                    break;
                case CRYPT_E_BAD_ENCODE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(109831030 ^ 109831798);
                    break;
                case CRYPT_E_FILE_ERROR:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1725786619 >> 3 ^ -215722068);
                    break;
                case CRYPT_E_NOT_FOUND:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1799332851 ^ 1799333417);
                    break;
                case CRYPT_E_EXISTS:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-77901414 ^ -77899898);
                    break;
                case CRYPT_E_NO_PROVIDER:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(1817516439 - -141108119) ^ 1958624066);
                    break;
                case CRYPT_E_SELF_SIGNED:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(~850387443 ^ -850388776);
                    break;
                case CRYPT_E_DELETED_PREV:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(500177984 - -1476192498) ^ 1976369688);
                    break;
                case CRYPT_E_NO_MATCH:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-480935798 << 6 ^ -715119338);
                    break;
                case CRYPT_E_UNEXPECTED_MSG_TYPE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1652372514 ^ 1652372478);
                    break;
                case CRYPT_E_NO_KEY_PROPERTY:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1136185980 ^ 1136187922);
                    break;
                case CRYPT_E_NO_DECRYPT_CERT:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(1493040758 + -1578862481) ^ -85819891);
                    break;
                case CRYPT_E_BAD_MSG:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(288069740 ^ 288067868);
                    break;
                case CRYPT_E_NO_SIGNER:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1725786619 >> 3 ^ -215721764);
                    break;
                case CRYPT_E_PENDING_CLOSE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1069202580 ^ -1069200990);
                    break;
                case CRYPT_E_REVOKED:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1514291531 >> 6 ^ 23659075);
                    break;
                case CRYPT_E_NO_REVOCATION_DLL:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-78648214 ^ -78649366);
                    break;
                case CRYPT_E_NO_REVOCATION_CHECK:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1723261142 ^ 1723263788);
                    break;
                case CRYPT_E_REVOCATION_OFFLINE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1623038220 ^ -1893293943 ^ -275041007);
                    break;
                case CRYPT_E_NOT_IN_REVOCATION_DATABASE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1014890307 ^ -448432866 ^ -650606841);
                    break;
                case CRYPT_E_INVALID_NUMERIC_STRING:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1776626150 ^ 1776624690);
                    break;
                case CRYPT_E_INVALID_PRINTABLE_STRING:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(1865434237 - -915513506) ^ -1514018001);
                    break;
                case CRYPT_E_INVALID_IA5_STRING:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-(-1955968834)) ^ 1955969490);
                    break;
                case CRYPT_E_INVALID_X500_STRING:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(823452472 ^ 823454758);
                    break;
                case CRYPT_E_NOT_CHAR_STRING:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1600915742 ^ -567625049 ^ 2126070663);
                    break;
                case CRYPT_E_FILERESIZED:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(823452472 ^ 823456716);
                    break;
                case CRYPT_E_NO_VERIFY_USAGE_DLL:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(898872283 - 1172482061) ^ -273606174);
                    break;
                case CRYPT_E_NO_VERIFY_USAGE_CHECK:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1799332851 ^ 1799336287);
                    break;
                case CRYPT_E_VERIFY_USAGE_OFFLINE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1487073867 >> 2 ^ 371765158);
                    break;
                case CRYPT_E_NOT_IN_CTL:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-188869443 ^ -188872873);
                    break;
                case CRYPT_E_NO_TRUSTED_SIGNER:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1014890307 ^ -448432866 ^ -650600897);
                    break;
                case CRYPT_E_MISSING_PUBKEY_PARA:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1776626150 ^ 1776631028);
                    break;
                case CRYPT_E_OSS_ERROR:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1069202580 ^ -1069197802);
                    break;
                case CERT_E_EXPIRED:    // A required certificate is not within its validity period when verifying against the current system clock or the timestamp in the signed file.
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(659811833 >> 3 ^ 82471685);
                    // An expired signer certificate still shows the file was signed, so both flags
                    // are set.
                    this.IsDigitallySigned = true;
                    this.IsExpired = true;
                    break;
                case CERT_E_VALIDITYPERIODNESTING:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(267464777 ^ 267462545);
                    break;
                case CERT_E_ROLE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(774385564 ^ 774387700);
                    break;
                case CERT_E_PATHLENCONST:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1013694810 ^ -1013700680);
                    break;
                case CERT_E_CRITICAL:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-631123979 ^ -61384615 ^ 641109506);
                    break;
                case CERT_E_PURPOSE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1180999015 ^ -1180993369);
                    break;
                case CERT_E_ISSUERCHAINING:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1579566067 ^ 1579571475);
                    break;
                case CERT_E_MALFORMED:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(1470256946 << 1 ^ -1354451686);
                    break;
                case CERT_E_CHAINING:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1401531672 ^ -1401532742);
                    break;
                case CERT_E_REVOKED:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-(588500514)) ^ -588501758);
                    break;
                case CERT_E_UNTRUSTEDTESTROOT:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-926537633 + -320776202) ^ -1247306477);
                    break;
                case CERT_E_REVOCATION_FAILURE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(533012207 ^ 533004495);
                    break;
                case CERT_E_CN_NO_MATCH:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1575005975 ^ -1575006683);
                    break;
                case CERT_E_WRONG_USAGE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-1442760589 + 1476043599) ^ 33277062);
                    break;
                case CERT_E_UNTRUSTEDCA:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-(588500514)) ^ -588501396);
                    break;
                case CERT_E_INVALID_POLICY:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1720622389 ^ -1720630691);
                    break;
                case CERT_E_INVALID_NAME:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-517223435 ^ -517215467);
                    break;
                case TRUST_E_SYSTEM_ERROR:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-227359562 + 1772410280) ^ 1545059230);
                    break;
                case TRUST_E_NO_SIGNER_CERT:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(934471034 + 1307833309) ^ -2052654213);
                    break;
                case TRUST_E_COUNTER_SIGNER:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-2050013117 - 208698525) ^ 2036263194);
                    break;
                case TRUST_E_CERT_SIGNATURE:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-(-947459109)) ^ 947468081);
                    break;
                case TRUST_E_TIME_STAMP:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(~-1444363799 ^ 1444355478);
                    break;
                case TRUST_E_BAD_DIGEST:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-1641426846 - -2138110035) ^ 496692371);
                    break;
                case TRUST_E_BASIC_CONSTRAINTS:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1604504848 ^ -1604512130);
                    break;
                case TRUST_E_FINANCIAL_CRITERIA:
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(~-2044498685 ^ 2044508142);
                    break;
                case TRUST_E_PROVIDER_UNKNOWN:    /* trust provider not recognized on this system */
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(934471034 + 1307833309) ^ -2052653845);
                    break;
                case TRUST_E_ACTION_UNKNOWN:      /* trust provider does not support the specified action */
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1451986158 ^ 2076642126 ^ -759997006);
                    break;
                case TRUST_E_SUBJECT_FORM_UNKNOWN: /* trust provider does not support the form specified for the subject */
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(802986452 ^ 802996080);
                    break;
                case TRUST_E_SUBJECT_NOT_TRUSTED:  /* trust denied */
                    errortext = StringDecoder.StringDecoder.v34sG7FhlBA(-1280724119 ^ -1280724245);
                    break;
                default:
                    // Status codes without their own case leave both flags false.
                    errortext = string.Format(StringDecoder.StringDecoder.v34sG7FhlBA(unchecked(-(216454540)) ^ -216462052), errortext);
                    break;
            }
        }
    }
}
