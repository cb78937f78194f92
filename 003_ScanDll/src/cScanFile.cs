/*
 * Identifies a PE file by a 64-bit CRC checksum. ScanFile reads the headers with PeFileReader and
 * copies its flags. It then chooses between a CRC64 of code bytes (GenerateSignature or
 * SelfWriteReader) and a CRC64 of the whole file's MD5 (GenerateMd5). A packed file is passed to
 * an external unpacker, and the unpacked copy is scanned once more with recursion disabled, with
 * the outer file's state saved and restored around that nested call. VerifyDigitalSignature
 * depends on the security-directory address and size that ScanFile records, so it only acts after
 * a successful scan.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ScanDll
{
    /// <summary>
    /// This class contains all the information about a scanned file.
    /// </summary>
    public class cScanFile
    {
        bool m_Packed;                         
        bool m_SelfWriteCode;
        bool m_Overlay;
        ulong m_Signature;
        /// <summary>
        /// CRC64 of the file's MD5 digest, kept apart from m_Signature, which holds the CRC64 of
        /// code bytes.
        /// </summary>
        ulong m_Md5Signature;
        bool m_Setup;                       
        eSignatureType m_SignatureType;     // 'Signature' or 'MD5' or 'None' if there is no signature.
        
        bool m_IsDigitallySigned;           // Set if the file is Digitally Signed.
        ulong m_PublicKey;
        string m_Subject;
        string m_Issuer;
        DateTime m_DigSignFrom;
        DateTime m_DigSignTo;
        
        bool m_IsExpired;                   // Set to true if the file is Digitally Signed and the Digital Signature is expired.
        /// <summary>
        /// Filled only when the header read returns SignatureSuccess; while it stays zero,
        /// VerifyDigitalSignature does nothing.
        /// </summary>
        ulong m_SignatureAddress;           // Digitally Signature address in the file.
        ulong m_SignatureSize;              // Signature size in the file.
        
        string m_FileName;
        public cDigitalCertificate oDigitalCertificate;

        bool m_NoRecursion;                 // If set, unpacked files won't be scanned recursively.

        bool m_IsEPNotInSections;           // Set if the EntryPoint of the file is not in any sections.
        /// <summary>
        /// Set after either kind of checksum is produced, despite the name; ScanFile reads it to
        /// decide whether the original file still needs an MD5.
        /// </summary>
        bool m_MD5Generated;

        #region constructor
        public cScanFile()
        {
            m_FileName = string.Empty;
            m_Subject = string.Empty;
            m_Issuer = string.Empty;
        }
        #endregion

        #region properties
        public bool IsDigitallySigned { get { return m_IsDigitallySigned; } set { m_IsDigitallySigned = value; } }
        public ulong PublicKey { get { return m_PublicKey; } set { m_PublicKey = value; } }
        public string DigSignSubject { get { return m_Subject; } set { m_Subject = value; } }
        public string DigSignIssuer { get { return m_Issuer; } set { m_Issuer = value; } }
        public DateTime dtDigSignFrom { get { return m_DigSignFrom; } set { m_DigSignFrom = value; } }
        public DateTime dtDigSignTo { get { return m_DigSignTo; } set { m_DigSignTo = value; } }
        public bool IsExpired { get { return m_IsExpired; } set { m_IsExpired = value; } }
        public string FileName { get { return m_FileName; } set { m_FileName = value; } }
        public bool Packed { get { return m_Packed; } }
        public bool SelfWriteCode { get { return m_SelfWriteCode; } }
        public bool Overlay { get { return m_Overlay; } }
        public ulong Signature { get { return m_Signature; } }
        public ulong Md5Signature { get { return m_Md5Signature; } }
        public bool Setup { get { return m_Setup; } }
        public eSignatureType SignatureType { get { return m_SignatureType; } }
        public bool NoRecursion { get { return m_NoRecursion; } set { m_NoRecursion = value; } }
        public bool EPNotInSections { get { return m_IsEPNotInSections; } }
        #endregion

        #region functions
        /// <summary>
        /// This function is used for scanning the passed File.
        /// </summary>
        public eScanResult ScanFile()
        {
            // Only SignatureSuccess leads to a checksum; any other result returns with
            // SignatureType left at None.
            eScanResult eRetValue = eScanResult.None;
            
            try
            {
                PeFileReader peReader = new PeFileReader();
                peReader.filePath = m_FileName;
                eRetValue = peReader.GetHeaderInformation();

                // Based on the characteristics of the PE header (loaded in the 'reader'), we can decide whether
                // the file is a Packed file or not.
                m_SignatureType = eSignatureType.None;
                m_Overlay = peReader.Overlay;
                m_Packed = peReader.Packed;
                m_Setup = peReader.Setup;
                m_SelfWriteCode = peReader.SelfWriteCode;
                // Updated only when recursion is allowed, so a nested scan of an unpacked copy
                // keeps the outer file's value.
                if (!m_NoRecursion)
                    m_IsEPNotInSections = peReader.EPNotInSections;

                if (eRetValue == eScanResult.SignatureSuccess)
                {
                    m_SignatureAddress = peReader.IMAGE_DIRECTORY_ENTRY_SECURITY_VirtualAddress;
                    m_SignatureSize = peReader.IMAGE_DIRECTORY_ENTRY_SECURITY_Size;

                    // Installers are always identified by the MD5 of the whole file rather than by
                    // code bytes.
                    if (peReader.Setup)
                    {
                        peReader.Dispose();
                        GenerateMd5();
                    }
                    else if (peReader.Packed)                                                       // If File is Packed
                    {
                        // Code bytes are hashed directly only when recursion is off and the reader
                        // reports PackedEqualSize; every other packed case tries the unpacker.
                        if ((m_NoRecursion & peReader.PackedEqualSize))                             // Generate Signature 
                        {
                            GenerateSignature(peReader);
                            peReader.Dispose();
                        }
                        else
                        {
                            // The unpacked name gets the current tick count appended, e.g. app.exe
                            // becomes app.exe_Unpack followed by the ticks, so repeated scans do
                            // not collide.
                            string sUnpackedFile = Path.Combine(cGlobal.ExtractionPath, Path.GetFileName(m_FileName) + "_Unpack" + DateTime.Now.Ticks);
                            // With recursion off the unpacker is not run, so normally no such file
                            // exists and the fallback branch below is taken.
                            if (!m_NoRecursion)
                                UnpackFile(m_FileName, cGlobal.ExtractionPath, Path.GetFileName(sUnpackedFile));
                            if (File.Exists(sUnpackedFile))
                            {
                                // The nested ScanFile overwrites these fields, so they are saved
                                // here and restored after it returns.
                                bool bAllowRecurse = m_NoRecursion;
                                string sMainFile = m_FileName;
                                m_NoRecursion = true;
                                m_FileName = sUnpackedFile;

                                bool bSetup = m_Setup;
                                bool bOverlay = m_Overlay;
                                ulong sigAddress = m_SignatureAddress;
                                ulong sigSize = m_SignatureSize;
                                // The nested result code is ignored. Its checksum, SignatureType
                                // and SelfWriteCode are kept, so the file is identified by its
                                // unpacked content.
                                this.ScanFile();                                                        // Scan the File recursively
                                // Forced to true because the unpacked copy itself may not report
                                // as packed.
                                m_Packed = true;
                                m_Setup = bSetup;
                                m_Overlay = bOverlay;
                                m_NoRecursion = bAllowRecurse;
                                m_FileName = sMainFile;
                                m_SignatureAddress = sigAddress;
                                m_SignatureSize = sigSize;
                                peReader.Dispose();
                                File.Delete(sUnpackedFile);                                             // Delete the temporarily unpacked file
                                // m_NoRecursion is the outer value again here; the original file
                                // is hashed by MD5 when the nested scan produced neither kind of
                                // checksum.
                                if (!(m_NoRecursion) && !m_MD5Generated)
                                {
                                    GenerateMd5();
                                }
                            }
                            else
                            {
                                // With no unpacked copy, an entry point outside every section or
                                // an empty raw section, the latter only when recursion is off,
                                // still gets a code checksum; anything else falls back to MD5.
                                if (m_IsEPNotInSections)
                                {
                                    GenerateSignature(peReader);
                                    peReader.Dispose();
                                }
                                else if (m_NoRecursion && peReader.SizeOfRawData == 0)
                                {
                                    GenerateSignature(peReader);
                                    peReader.Dispose();
                                }
                                else
                                {
                                    peReader.Dispose();
                                    GenerateMd5();
                                }
                            }
                        }
                    }
                    else                                                                                // File is not Packed
                    {
                        GenerateSignature(peReader);
                        peReader.Dispose();
                    }
                }
                else
                {
                    peReader.Dispose();
                }
                peReader = null;
            }
            catch (Exception E)
            {
                cGlobal.oLogger.WriteLog("ScanFile ", E.Message);
            }
            
            return eRetValue;
        }

        /// <summary>
        /// This function scans the file with all details requested.
        /// </summary>
        public eScanResult ScanFileForAllDetails()
        {
            // The global flag stays set after this call, so later scans in the process also run
            // with it.
            cGlobal.GetAllDetails = true;
            return ScanFile();
        }

        /// <summary>
        /// This function is used for unpacking the file.
        /// </summary>
        private void UnpackFile(string sUnpackedFile, string sExtractionPath, string sUnpackedFileName)
        {
            try
            {
                Process process = new Process();
                process.StartInfo = new ProcessStartInfo(cGlobal.UnpackerExePath);
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.LoadUserProfile = false;
                // Each path is quoted separately so spaces in file names do not split the
                // arguments.
                process.StartInfo.Arguments = " /L:" + QuoteArgument(sUnpackedFile) + " /O:" + QuoteArgument(sExtractionPath) + " /Q/C:" + QuoteArgument(Path.GetFileName(sUnpackedFileName)) + " /H/A/B";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.ErrorDialog = false;
                process.Start();
                // Waits with no timeout, so the scan blocks until the unpacker exits; ScanFile
                // then checks whether the output file exists.
                process.WaitForExit();
                process.Close();
                process.Dispose();
                process = null;
            }
            catch (Exception E)
            { cGlobal.oLogger.WriteLog("UnpackFile ", E.Message); }
        }

        /// <summary>
        /// Wraps a value in quotes so that it is passed to the unpacker as a single argument.
        /// </summary>
        private static string QuoteArgument(string sValue)
        {
            // Quotes inside the value are removed, and null is treated as empty, which yields "".
            string sText = (sValue ?? string.Empty).Replace("\"", string.Empty);
            int iTrailing = 0;
            // Trailing backslashes are counted and then doubled so they do not escape the closing
            // quote, e.g. C:\out\ becomes "C:\out\\", which a Windows argument parser reads back
            // as C:\out\.
            while (iTrailing < sText.Length && sText[sText.Length - 1 - iTrailing] == '\\')
                iTrailing++;
            return "\"" + sText + new string('\\', iTrailing) + "\"";
        }

        /// <summary>
        /// Generates 'MD5' signature and updates the 'Crc64 checksum'.
        /// </summary>
        private void GenerateMd5()
        {
            try
            {
                Md5Calculator oMd5Calc = new Md5Calculator();
                // An empty array means the file could not be opened or read.
                byte[] hash = oMd5Calc.CalculateMd5(m_FileName);
                oMd5Calc.Dispose();

                if (hash.Length != 0)
                {
                    // Folds the 16-byte MD5 into one 64-bit value with a CRC64 seeded with 0.
                    ulong md5Signature = Crc64.Compute(0, hash);
                    m_Md5Signature = md5Signature;
                    m_SignatureType = eSignatureType.Md5;
                }
                hash = null;
                // Set even when the hash was empty; in that case SignatureType is left unchanged.
                m_MD5Generated = true;
            }
            catch (Exception E)
            { cGlobal.oLogger.WriteLog("GenerateMd5 : ", E.Message); }
        }

        /// <summary>
        /// Generates Signature and updates the 'Crc64 checksum'.
        /// </summary>
        /// <param name="oReader">Reader object of type PeFileReader</param>
        private void GenerateSignature(PeFileReader oReader)
        {
            try
            {
                // Files flagged as self-writing skip the entry-point block and are hashed from
                // their sections.
                if (m_SelfWriteCode)
                {
                    SelfWriteReader(oReader);
                }

                else
                {
                    // Get the entrypoint for the file.
                    oReader.GetEntryPointBlock();
                    // Each source below is tried only when the previous one gives a checksum of 0:
                    // the entry-point block, the sections read with the flag set, all sections,
                    // then the first kilobyte. A final checksum of 0 is still stored.
                    ulong signature = Crc64.Compute(0, oReader.Entrypointbyte);
                    // The entry-point buffer is released once its checksum is taken.
                    oReader.Entrypointbyte = null;
                    if (signature == 0)
                    {
                        byte[] data = oReader.GetBytesFromAllSections(true);
                        signature = Crc64.Compute(0, data);
                        if (signature == 0)
                        {
                            data = oReader.GetBytesFromAllSections();
                            signature = Crc64.Compute(0, data);
                            if (signature == 0)
                            {
                                byte[] remain = oReader.GetOneKBFromStart();
                                signature = Crc64.Compute(0, remain);
                                remain = null;
                            }
                        }
                        data = null;
                    }

                    m_Signature = signature;
                    m_SignatureType = eSignatureType.Signature;
                    m_MD5Generated = true;
                }
            }
            catch (Exception E)
            {
                cGlobal.oLogger.WriteLog(" GenerateSignature ", E.Message);
            }
        }

        /// <summary>
        /// This function is used for self writing code.
        /// </summary>
        /// <param name="oReader">Reader object of type PeFileReader</param>
        private void SelfWriteReader(PeFileReader oReader)
        {
            try
            {
                ulong signature = 0;
                // Starts from all section bytes and falls back to the first kilobyte only when
                // that checksum is 0.
                byte[] data = oReader.GetBytesFromAllSections();
                signature = Crc64.Compute(0, data);
                if (signature == 0)
                {
                    byte[] remain = oReader.GetOneKBFromStart();
                    signature = Crc64.Compute(0, remain);
                    remain = null;
                }
                data = null;

                m_Signature = signature;
                m_SignatureType = eSignatureType.Signature;
                m_MD5Generated = true;
            }
            catch (Exception E)
            { cGlobal.oLogger.WriteLog("SelfReader ", E.Message); }
        }

        /// <summary>
        /// This function is used to read the Digital Certificate if the file is digitally signed.
        /// </summary>
        public void VerifyDigitalSignature()
        {
            try
            {
                // Both comparisons are evaluated, since & does not short-circuit; a file without a
                // security directory entry is left with its certificate fields untouched.
                if (m_SignatureAddress != 0 & m_SignatureSize != 0)
                {
                    oDigitalCertificate = new cDigitalCertificate();
                    oDigitalCertificate.VerifyTrust(m_FileName);
                    // A file that fails the trust check keeps its earlier certificate values;
                    // IsDigitallySigned is set to true here and is never cleared here.
                    if (oDigitalCertificate.IsDigitallySigned)
                    {
                        // Get Digital Certificate
                        this.IsDigitallySigned = oDigitalCertificate.IsDigitallySigned;
                        oDigitalCertificate.GetDigitalSignature(m_FileName);
                        m_PublicKey = oDigitalCertificate.PublicKey;
                        m_Subject = oDigitalCertificate.Subject;
                        m_Issuer = oDigitalCertificate.Issuer;
                        m_DigSignTo = oDigitalCertificate.ValidTo;
                        m_DigSignFrom = oDigitalCertificate.dtFrom;
                    }
                }
            }
            catch (Exception E)
            { cGlobal.oLogger.WriteLog("VerifyDigitalSignature ", E.Message); }
            // The certificate object is dropped even after an exception, so the public field is
            // non-null only while this method runs.
            oDigitalCertificate = null;
        }
        #endregion
    }
}
