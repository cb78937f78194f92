using System;

namespace ScanDll
{
    /// <summary>
    /// CRC-64 (ECMA-182 polynomial, MSB first) used to fold signatures, hashes and public keys into
    /// one ulong.
    /// </summary>
    public static class Crc64
    {
        private const ulong Polynomial = 0x42F0E1EBA9EA3693UL;
        private static readonly ulong[] m_Table = CreateTable();

        private static ulong[] CreateTable()
        {
            ulong[] table = new ulong[256];
            for (int i = 0; i < 256; i++)
            {
                ulong crc = (ulong)i << 56;
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000000000000000UL) != 0 ? (crc << 1) ^ Polynomial : crc << 1;
                table[i] = crc;
            }
            return table;
        }

        /// <summary>
        /// Continues the checksum from seed over data; an empty or null array leaves seed unchanged.
        /// </summary>
        public static ulong Compute(ulong seed, byte[] data)
        {
            ulong crc = seed;
            if (data == null)
                return crc;
            foreach (byte b in data)
                crc = m_Table[(byte)((crc >> 56) ^ b)] ^ (crc << 8);
            return crc;
        }
    }
}
