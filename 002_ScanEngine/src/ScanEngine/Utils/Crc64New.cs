namespace ScanEngine.Utils
{
    /// <summary>
    /// CRC-64 of path and folder keys. It is the scanner's own CRC-64, so keys built here and
    /// checksums built by ScanDll come out of one algorithm.
    /// </summary>
    public class Crc64New
    {
        /// <summary>
        /// Continues the checksum from seed over data.
        /// </summary>
        public static ulong Compute(ulong seed, byte[] data)
        {
            return ScanDll.Crc64.Compute(seed, data);
        }
    }
}
