#region

using System;

#endregion

namespace ScanDll
{
    /// <summary>
    /// Enum defining the signature types
    /// </summary>

    public enum eSignatureType
    {
        /// <summary>
        /// Invalid Signature
        /// </summary>
        None = 0,
        /// <summary>
        /// Set it to Signature when r file has signature component in it.
        /// </summary>
        Signature = 1,
        /// <summary>
        /// Set it to md5 to commpare against the signed md5 file.
        /// </summary>
        Md5 = 2,
        /// <summary>
        /// Name the scan engine uses for Md5.
        /// </summary>
        MD5 = Md5,
        /// <summary>
        /// Name the scan engine uses for Md5: look the MD5 signature up.
        /// </summary>
        CrcBySignature = Md5,
        /// <summary>
        /// Name the scan engine uses for Signature: look the section checksum up.
        /// </summary>
        CrcBySignatureLocation = Signature,
    }

    /// <summary>
    /// Enum that defines the scan result
    /// </summary>
    public enum eScanResult
    {
        /// <summary>
        /// Invalid Scan result, return this is initialized incorrectly.
        /// </summary>
        None = 0,
        /// <summary>
        /// Returns if the scanned file is not a PE file.
        /// </summary>
        NotPe = 1,
        /// <summary>
        /// Returns if the scanned file has the protected flag set in the PEL
        /// </summary>
        Protected = 2,
        /// <summary>
        /// Returns if the scanned file is digitally signed by the vendor and under safe list
        /// </summary>
        SafeDigitallySigned = 3,
        /// <summary>
        /// Returns if the signature is valid and vendor under valid list
        /// </summary>
        SignatureSuccess = 4,
        /// <summary>
        /// Returns if the scanned file is invalid
        /// </summary>
        InValidFile = 5,
        /// <summary>
        /// Name the scan engine uses for SignatureSuccess: a signature was made, so the engine
        /// looks it up in its definitions.
        /// </summary>
        MalwareFound = SignatureSuccess,
        /// <summary>
        /// Name the scan engine uses for SignatureSuccess when it scans the files of a folder.
        /// </summary>
        Infected = SignatureSuccess,
        /// <summary>
        /// The file was skipped and is not checked further.
        /// </summary>
        SkippedFile = 6,
    }
}
