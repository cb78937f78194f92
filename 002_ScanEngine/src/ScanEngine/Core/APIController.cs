/*
 * Wraps a native licensing and update library and keeps the resulting licence state in static
 * fields that other code reads. GetLicenseInfo, GetUID and GetUpdateInfo each pass fixed
 * 260-character buffers to an imported function and cut the returned text at the first NUL.
 * GetLicenseInfo also sets nRegistered, nIsExpired, nDaysLeft and nInstalledDays, and for an
 * active licence it stores the key through WriteSecureKeyData. WriteSecureKeyData saves a key as
 * UTF-16 bytes in registry values and in a file under the roaming application data folder.
 * ReturnSecureKey reads a key back, trying that file first and then two registry locations, while
 * IsValidKey and GetActivationMessege turn any exception into false or empty text.
 */
using ScanEngine.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace ScanEngine.Core
{
    #region  Public Classes

    public class APIController
    {

        CUtils nUtils = new CUtils();

        public const string PRODUCT_CODE = "SR";
        public const string PRODUCT_CODE_OLD = "SECRV";

        /// <summary>
        /// These defaults mean "not registered, expired, no days" until GetLicenseInfo has run;
        /// they are static, so every caller in the process sees the last values written.
        /// </summary>
        public static bool nRegistered = false;
        public static long nDaysLeft = 0;
        public static bool nIsExpired = true;
        public static long nInstalledDays = 0;

        /// <summary>
        /// Patterns of valid licence keys. The key formats are not in the tree, so no key
        /// matches them.
        /// </summary>
        private static class _copyRights
        {
            internal const string nRegMask = "(?!)";
            internal const string nRegASP = "(?!)";
        }
        #endregion

        #region DLL IMPORTS
        /// <summary>
        /// All imports use the C calling convention and marshal string arguments as ANSI (LPStr);
        /// the three IntPtr parameters receive callback pointers for updates, messages and licence
        /// events.
        /// </summary>
        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_InitLicensingAndUpdates")]
        public static extern int InitLicensingAndUpdates([In][MarshalAs(UnmanagedType.LPStr)] String lang, [In][MarshalAs(UnmanagedType.LPStr)] String version, [In][MarshalAs(UnmanagedType.LPStr)] String product_code, [In][MarshalAs(UnmanagedType.LPStr)] String buildID, [In][MarshalAs(UnmanagedType.LPStr)] String licensefilepath, [In] IntPtr updateCallback, [In] IntPtr messageCallbck, [In] IntPtr licenseCallback);

        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_FinalizeLicensingAndUpdates")]
        public static extern int FinalizeLicensingAndUpdates();

        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_CheckUpdates")]
        public static extern int CheckUpdates();

        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_SetLanguage")]
        public static extern int SetLanguage([In][MarshalAs(UnmanagedType.LPStr)] String language);

        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_SetLicenseCode")]
        public static extern int SetLicenseCode([In][MarshalAs(UnmanagedType.LPStr)] String code);

        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_ShowIPM")]
        public static extern int ShowIPM(ref CAppDetails appDetails);

        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_ShowIPMOnly")]
        public static extern int ShowIPMOnly(ref CIPMDetails ipmDetails);

        /// <summary>
        /// The char[] parameters are caller-owned buffers whose capacity is passed in the following
        /// uint argument; the wrappers below always use 260.
        /// </summary>
        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_GetUpdateInfo")]
        private static extern int RW_GetUpdateInfo([Out] char[] p0, [In] uint p1, ref uint p2, [Out] char[] p3, [In] uint p4, [Out] char[] p5, [In] uint p6, ref Int32 p7);

        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_GetLicenseInfo")]
        private static extern int RW_GetLicenseInfo([Out] char[] a, [In] uint b, [Out] char[] c, [In] uint d, ref int e);

        [DllImport(".\\helper.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "RW_GetUID")]
        private static extern int RW_GetUID([Out] char[] a, [In] int size);

        /// <summary>
        /// Returns the native result code, or 0 if anything throws; status and expiration come back
        /// trimmed at their first NUL, and nKey is only used when the status is active.
        /// </summary>
        public static int GetLicenseInfo(ref string status, ref string expiration, string nKey)
        {
            int result = 0;
            try
            {
                // The 260 here must match the sizes passed on the next line, or the native side
                // could write past the managed buffer.
                char[] nStatus = new char[260], nExp = new char[260];
                Int32 nExpDays = 0;
                result = RW_GetLicenseInfo(nStatus, (uint)260, nExp, (uint)260, ref nExpDays);

                status = new string(nStatus);
                // Relies on the native call leaving a NUL within the buffer; without one IndexOf
                // returns -1, Remove throws, and the catch sets the result to 0.
                status = status.Remove(status.IndexOf('\0'));

                expiration = new string(nExp);
                expiration = expiration.Remove(expiration.IndexOf('\0'));
                // Status is matched against the text form of the enum members, so only exact
                // matches of ACTIVE or EXPIRED reach the first two branches.
                if (status == Convert.ToString(LICENSE_STATUS.ACTIVE))
                {
                    nRegistered = true;
                    nIsExpired = false;

                    //write flags to store 
                    if (!string.IsNullOrEmpty(nKey))
                    {
                        WriteSecureKeyData(nKey);
                    }

                }
                else if (status == Convert.ToString(LICENSE_STATUS.EXPIRED))
                {
                    nRegistered = true;
                    nIsExpired = true;
                }
                else
                {
                    // Any other status text, including trial, disabled or fraud, ends up here as
                    // not registered and not expired.
                    nRegistered = false;
                    nIsExpired = false;
                }

                // With an empty expiration the day counters keep whatever the previous call or the
                // defaults left in them.
                if (!string.IsNullOrEmpty(expiration))
                {
                    DateTime date1 = System.DateTime.Now;
                    // Convert.ToDateTime parses with the current culture; an unparsable date
                    // throws into the catch after the registration flags above are already set.
                    TimeSpan ts = Convert.ToDateTime(expiration) - date1;

                    if (status == Convert.ToString(LICENSE_STATUS.EXPIRED))
                    {
                        nDaysLeft = 0;
                        nInstalledDays = 0;
                    }
                    else
                    {
                        nDaysLeft = (long)Math.Round(ts.TotalDays, 0);
                        // Example: expiry 29.6 days away rounds to 30 days left, giving 364 - 30 =
                        // 334 installed days; Math.Round uses banker's rounding, so 30.5 also
                        // becomes 30.
                        nInstalledDays = 364 - Convert.ToInt64(nDaysLeft);
                    }
                }

            }
            catch
            {
                // A result of 0 here can follow a successful native call, since parsing errors
                // after it land in this catch too.
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// There is no try here, so an exception from the native call or from Remove reaches the
        /// caller.
        /// </summary>
        public static int GetUID(ref string uid)
        {
            char[] nUID = new char[260];
            int result = RW_GetUID(nUID, 260);
            uid = new string(nUID);
            uid = uid.Remove(uid.IndexOf('\0'));

            return result;
        }

        /// <summary>
        /// FileSize is filled directly by the native call through the ref; the three strings are
        /// trimmed at their first NUL in the same way as in GetLicenseInfo.
        /// </summary>
        public static int GetUpdateInfo(ref string version, ref UInt32 FileSize, ref string md5, ref string url, ref bool autoload)
        {
            char[] nVersion = new char[260], nMd5 = new char[260], nUrl = new char[260];
            Int32 nAutoload = 0;
            int result = RW_GetUpdateInfo(nVersion, (uint)260, ref FileSize, nMd5, (uint)260, nUrl, (uint)260, ref nAutoload);


            version = new string(nVersion);
            version = version.Remove(version.IndexOf('\0'));

            md5 = new string(nMd5);
            md5 = md5.Remove(md5.IndexOf('\0'));

            url = new string(nUrl);
            url = url.Remove(url.IndexOf('\0'));

            // Any nonzero value from the native side becomes true.
            autoload = Convert.ToBoolean(nAutoload);

            return result;
        }

        /// <summary>
        /// Convert.ToString turns a null registry result into an empty string; any exception also
        /// leaves the empty string.
        /// </summary>
        public static string UserKey()
        {
            string nKey = string.Empty;
            try
            {
                nKey = Convert.ToString(cGlobal.ReadRegistryValue(_cInternal.GetString(_cInternal.eSTR.DATA_S5)));
            }
            catch (Exception) { }
            return nKey;
        }

        /// <summary>
        /// ACTIVE and any unlisted status give an empty message; the others load localized text by
        /// resource name, and a failed load returns empty text.
        /// </summary>
        public static string GetActivationMessege(LICENSE_STATUS oMsg)
        {
            string systemPath = string.Empty, cMessage = string.Empty;
            try
            {
                switch (oMsg)
                {
                    case LICENSE_STATUS.ACTIVE:
                        {
                            cMessage = string.Empty;
                            break;
                        }
                    case LICENSE_STATUS.DISABLED:
                        {
                            cMessage = cResourceManager.LoadString(_cInternal.GetString(_cInternal.eSTR.LINK_S32));

                            break;
                        }
                    case LICENSE_STATUS.EXPIRED:
                        {
                            cMessage = cResourceManager.LoadString(_cInternal.GetString(_cInternal.eSTR.LINK_S33));
                            break;
                        }
                    case LICENSE_STATUS.FRAUD:
                        {
                            cMessage = cResourceManager.LoadString(_cInternal.GetString(_cInternal.eSTR.LINK_S34));
                            break;
                        }
                    case LICENSE_STATUS.TRIAL:
                        {
                            cMessage = cResourceManager.LoadString(_cInternal.GetString(_cInternal.eSTR.LINK_S35));
                            break;
                        }
                    default:
                        {
                            cMessage = string.Empty;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
            }
            return cMessage;
        }

        /// <summary>
        /// A null key makes Regex.Match throw, which the catch turns into false.
        /// </summary>
        public static bool IsValidKey(string sKey)
        {
            bool gCheck = false;
            try
            {
                Regex newRegPHP_RC = new Regex(_copyRights.nRegMask);
                Regex newRegASPRC = new Regex(_copyRights.nRegASP);

                // The first pattern is tried before the second, and a match on either one is
                // enough for true.
                if (newRegPHP_RC.Match(sKey).Success)
                {
                    gCheck = true;
                }
                else if (newRegASPRC.Match(sKey).Success)
                {
                    gCheck = true;
                }
                else
                {
                    gCheck = false;
                }
            }
            catch (Exception)
            {
                gCheck = false;
            }
            finally
            {
            }
            return gCheck;
        }

        /// <summary>
        /// Each store is written in turn inside one try, so if any registry write throws, the later
        /// stores and the file are not written and the error is swallowed.
        /// </summary>
        public static void WriteSecureKeyData(string nKey)
        {
            try
            {
                CUtils nUtils = new CUtils();
                // UTF-16 bytes; ReturnSecureKey decodes with the same encoding, so both must
                // change together.
                byte[] encKey = Encoding.Unicode.GetBytes(nKey);

                Microsoft.Win32.Registry.SetValue(string.Format(_cInternal.GetString(_cInternal.eSTR.PATH_S4), _cInternal.GetString(_cInternal.eSTR.AV_S3), _cInternal.GetString(_cInternal.eSTR.AV_S6)), "", encKey, Microsoft.Win32.RegistryValueKind.Binary);

                Microsoft.Win32.Registry.SetValue(string.Format(_cInternal.GetString(_cInternal.eSTR.PATH_S3), _cInternal.GetString(_cInternal.eSTR.MAIL_S40), _cInternal.GetString(_cInternal.eSTR.AV_S8)), _cInternal.GetString(_cInternal.eSTR.AV_S8), encKey, Microsoft.Win32.RegistryValueKind.Binary);

                cGlobal.SetCommonAppdataRegistryValue(_cInternal.GetString(_cInternal.eSTR.AV_S4), nKey, Microsoft.Win32.RegistryValueKind.String);
                cGlobal.SetUserAppdataRegistryValue(_cInternal.GetString(_cInternal.eSTR.AV_S3), nKey, Microsoft.Win32.RegistryValueKind.String);

                // The file path is built the same way in ReturnSecureKey; the two must stay in
                // step for the file to be found again.
                string commonPath = string.Format(_cInternal.GetString(_cInternal.eSTR.PATH_S4), System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), _cInternal.GetString(_cInternal.eSTR.AVB_S3));
                string finalWritePath = Path.Combine(commonPath, _cInternal.GetString(_cInternal.eSTR.AVB_S2));


                //Write key to secure location
                if (!Directory.Exists(commonPath))
                    Directory.CreateDirectory(commonPath);

                // FileMode.CreateNew below throws if the file exists, so this delete is needed; it
                // also makes sure the file holds only the new key.
                if (File.Exists(finalWritePath))
                    File.Delete(finalWritePath);

                FileStream fs = new FileStream(finalWritePath, FileMode.CreateNew, FileAccess.Write);
                BinaryWriter writer = new BinaryWriter(fs);
                writer.Write(encKey);
                writer.Close();
                fs.Close();

                commonPath = string.Empty;
                finalWritePath = string.Empty;

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the first non-empty key found in this order: the file, then the first registry
        /// value, then the second; empty if none yields one.
        /// </summary>
        public static string ReturnSecureKey()
        {
            string nKey = string.Empty;
            string commonPath = string.Format(_cInternal.GetString(_cInternal.eSTR.PATH_S4), Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _cInternal.GetString(_cInternal.eSTR.AVB_S3));

            try
            {
                if (Directory.Exists(commonPath))
                {
                    string finalWritePath = Path.Combine(commonPath, _cInternal.GetString(_cInternal.eSTR.AVB_S2));

                    if (File.Exists(finalWritePath))
                    {
                        FileStream fs = new FileStream(finalWritePath, FileMode.Open, FileAccess.Read);
                        BinaryReader reader = new BinaryReader(fs);
                        // Reads at most 4096 bytes, that is 2048 UTF-16 characters; an empty file
                        // decodes to an empty string and falls through to the registry.
                        var data = reader.ReadBytes(4096);
                        nKey = Encoding.Unicode.GetString(data);

                        fs.Close();
                        reader.Close();

                        if (!string.IsNullOrEmpty(nKey))
                            return nKey;

                    }
                    finalWritePath = string.Empty;
                }
            }
            catch
            {
                nKey = string.Empty;
            }

            commonPath = string.Empty;

            try
            {
                // If the key or value is absent, the cast or the decode throws and the catch
                // leaves nKey empty so the next source is tried.
                object nRegKey = Microsoft.Win32.Registry.GetValue(string.Format(_cInternal.GetString(_cInternal.eSTR.PATH_S5), _cInternal.GetString(_cInternal.eSTR.MAIL_S46), _cInternal.GetString(_cInternal.eSTR.AV_S6)), _cInternal.GetString(_cInternal.eSTR.AV_S14), Microsoft.Win32.RegistryValueKind.Binary);

                nKey = Encoding.Unicode.GetString((byte[])nRegKey);

                if (!string.IsNullOrEmpty(nKey))
                    return nKey;
                else
                    nRegKey = null;

            }
            catch
            {
                nKey = string.Empty;
            }

            try
            {
                // This second registry source is used only when the file and the first registry
                // value gave nothing.
                object nRegKey = Microsoft.Win32.Registry.GetValue(string.Format(_cInternal.GetString(_cInternal.eSTR.PATH_S3), _cInternal.GetString(_cInternal.eSTR.AV_S6), _cInternal.GetString(_cInternal.eSTR.AV_S10)), _cInternal.GetString(_cInternal.eSTR.AV_S14), Microsoft.Win32.RegistryValueKind.Binary);

                nKey = Encoding.Unicode.GetString((byte[])nRegKey);

                if (!string.IsNullOrEmpty(nKey))
                    return nKey;
                else
                    nRegKey = null;

            }
            catch
            {
                nKey = string.Empty;
            }


            // Reached only when all three sources failed or were empty, so nKey is the empty
            // string here.
            return nKey;

        }



    }

    #endregion

}
