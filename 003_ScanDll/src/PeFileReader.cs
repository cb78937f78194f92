using System;
using System.IO;
using System.Text;

namespace ScanDll
{
    /// <summary>
    /// Reads the headers and sections of a PE file and tells cScanFile which checksum to make:
    /// entry-point block, section bytes, overlay, packed, setup and self-writing code.
    /// </summary>
    public class PeFileReader
    {
        #region enums (CreateFile arguments)
        [Flags]
        public enum EFileAccess : uint
        {
            GenericRead = 0x80000000,
            GenericWrite = 0x40000000,
        }

        [Flags]
        public enum EFileShare : uint
        {
            None = 0,
            Read = 1,
            Write = 2,
            Delete = 4,
        }

        public enum ECreationDisposition : uint
        {
            OpenExisting = 3,
        }

        [Flags]
        public enum EFileAttributes : uint
        {
            Normal = 0x80,
        }
        #endregion

        private const uint IMAGE_SCN_CNT_CODE = 0x00000020;
        private const uint IMAGE_SCN_MEM_EXECUTE = 0x20000000;
        private const uint IMAGE_SCN_MEM_WRITE = 0x80000000;
        private const int EntryPointBlockSize = 256;

        private struct Section
        {
            public uint VirtualSize;
            public uint VirtualAddress;
            public uint SizeOfRawData;
            public uint PointerToRawData;
            public uint Characteristics;
        }

        private FileStream m_Stream;
        private Section[] m_Sections = new Section[0];
        private uint m_EntryPoint;
        private int m_EntrySection = -1;

        public string filePath;
        public byte[] Entrypointbyte;
        public bool EPNotInSections;
        public bool Overlay;
        public bool Packed;
        public bool PackedEqualSize;
        public bool SelfWriteCode;
        public bool Setup;
        public int SizeOfRawData;
        public ulong IMAGE_DIRECTORY_ENTRY_SECURITY_VirtualAddress;
        public ulong IMAGE_DIRECTORY_ENTRY_SECURITY_Size;

        /// <summary>
        /// Opens the file and reads its headers. Returns NotPe when the DOS or PE signature is
        /// missing, InValidFile when the file is empty, larger than cGlobal.nMaxFileSize or its
        /// headers are cut short, and SignatureSuccess for a readable PE file. A file that can't be
        /// opened throws to the caller.
        /// </summary>
        public eScanResult GetHeaderInformation()
        {
            m_Stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            long length = m_Stream.Length;
            if (length == 0 || length > cGlobal.nMaxFileSize)
                return eScanResult.InValidFile;

            BinaryReader reader = new BinaryReader(m_Stream);
            if (length < 64 || reader.ReadUInt16() != 0x5A4D)                   // "MZ"
                return eScanResult.NotPe;
            m_Stream.Position = 0x3C;
            uint peOffset = reader.ReadUInt32();
            if (peOffset + 24 > length)
                return eScanResult.NotPe;
            m_Stream.Position = peOffset;
            if (reader.ReadUInt32() != 0x00004550)                               // "PE\0\0"
                return eScanResult.NotPe;

            // File header
            reader.ReadUInt16();                                                 // Machine
            int numberOfSections = reader.ReadUInt16();
            m_Stream.Position += 12;
            int sizeOfOptionalHeader = reader.ReadUInt16();
            reader.ReadUInt16();                                                 // Characteristics
            long optionalHeader = m_Stream.Position;
            if (optionalHeader + sizeOfOptionalHeader + numberOfSections * 40L > length)
                return eScanResult.InValidFile;

            // Optional header: PE32 (0x10B) or PE32+ (0x20B) place the data directories apart.
            ushort magic = reader.ReadUInt16();
            m_Stream.Position = optionalHeader + 16;
            m_EntryPoint = reader.ReadUInt32();
            long directories = optionalHeader + (magic == 0x20B ? 112 : 96);
            if (sizeOfOptionalHeader >= directories - optionalHeader + 5 * 8)
            {
                m_Stream.Position = directories + 4 * 8;                         // IMAGE_DIRECTORY_ENTRY_SECURITY
                IMAGE_DIRECTORY_ENTRY_SECURITY_VirtualAddress = reader.ReadUInt32();
                IMAGE_DIRECTORY_ENTRY_SECURITY_Size = reader.ReadUInt32();
            }

            // Section table
            m_Stream.Position = optionalHeader + sizeOfOptionalHeader;
            m_Sections = new Section[numberOfSections];
            long endOfSections = 0;
            bool bUninitialisedCode = false;
            for (int i = 0; i < numberOfSections; i++)
            {
                m_Stream.Position += 8;                                          // Name
                Section section = new Section();
                section.VirtualSize = reader.ReadUInt32();
                section.VirtualAddress = reader.ReadUInt32();
                section.SizeOfRawData = reader.ReadUInt32();
                section.PointerToRawData = reader.ReadUInt32();
                m_Stream.Position += 12;
                section.Characteristics = reader.ReadUInt32();
                m_Sections[i] = section;

                endOfSections = Math.Max(endOfSections, (long)section.PointerToRawData + section.SizeOfRawData);
                if (section.SizeOfRawData == 0 && section.VirtualSize > 0 && IsCode(section))
                    bUninitialisedCode = true;
                uint size = Math.Max(section.VirtualSize, section.SizeOfRawData);
                if (m_EntrySection < 0 && m_EntryPoint >= section.VirtualAddress && m_EntryPoint < section.VirtualAddress + size)
                    m_EntrySection = i;
            }

            EPNotInSections = m_EntrySection < 0;
            if (!EPNotInSections)
            {
                Section entry = m_Sections[m_EntrySection];
                SizeOfRawData = (int)entry.SizeOfRawData;
                SelfWriteCode = (entry.Characteristics & IMAGE_SCN_MEM_WRITE) != 0 && IsCode(entry);
                PackedEqualSize = entry.SizeOfRawData == entry.VirtualSize;
            }
            // Code that is unpacked at run time: an entry point outside every section, a code
            // section with no data in the file, or an entry section that writes itself.
            Packed = EPNotInSections || bUninitialisedCode || SelfWriteCode;

            // Data past the last section that is not the certificate table is an overlay.
            long endOfData = length;
            if (IMAGE_DIRECTORY_ENTRY_SECURITY_VirtualAddress != 0 &&
                (long)(IMAGE_DIRECTORY_ENTRY_SECURITY_VirtualAddress + IMAGE_DIRECTORY_ENTRY_SECURITY_Size) >= length)
                endOfData = (long)IMAGE_DIRECTORY_ENTRY_SECURITY_VirtualAddress;
            Overlay = endOfSections > 0 && endOfData > endOfSections;
            if (Overlay)
                Setup = IsSetupOverlay(endOfSections, endOfData);

            return eScanResult.SignatureSuccess;
        }

        private static bool IsCode(Section section)
        {
            return (section.Characteristics & (IMAGE_SCN_CNT_CODE | IMAGE_SCN_MEM_EXECUTE)) != 0;
        }

        /// <summary>
        /// An installer carries its payload as an overlay that starts with a known pattern:
        /// one of cGlobal.lsSetupStrings, or a block whose checksum is in cGlobal.lsSetupSignatures.
        /// </summary>
        private bool IsSetupOverlay(long start, long end)
        {
            byte[] pattern = ReadAt(start, (int)Math.Min(end - start, cGlobal.MaxLengthOfPatternForSetup));
            if (cGlobal.lsSetupSignatures.Contains(Crc64.Compute(0, pattern)))
                return true;
            string text = Encoding.ASCII.GetString(pattern);
            foreach (string setupString in cGlobal.lsSetupStrings)
            {
                if (!string.IsNullOrEmpty(setupString) && text.IndexOf(setupString, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        private byte[] ReadAt(long position, int count)
        {
            count = (int)Math.Max(0, Math.Min(count, m_Stream.Length - position));
            byte[] buffer = new byte[count];
            m_Stream.Position = position;
            int read = 0;
            while (read < count)
            {
                int n = m_Stream.Read(buffer, read, count - read);
                if (n == 0)
                    break;
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Reads the block of the entry section that starts at the entry point into Entrypointbyte.
        /// </summary>
        public void GetEntryPointBlock()
        {
            Entrypointbyte = new byte[0];
            if (m_EntrySection < 0)
                return;
            Section entry = m_Sections[m_EntrySection];
            long offset = m_EntryPoint - entry.VirtualAddress;
            if (offset >= entry.SizeOfRawData)
                return;
            int count = (int)Math.Min(EntryPointBlockSize, entry.SizeOfRawData - offset);
            Entrypointbyte = ReadAt(entry.PointerToRawData + offset, count);
        }

        public byte[] GetBytesFromAllSections()
        {
            return GetBytesFromAllSections(false);
        }

        /// <summary>
        /// The raw data of every section in table order; with bCodeOnly, of the code sections only.
        /// </summary>
        public byte[] GetBytesFromAllSections(bool bCodeOnly)
        {
            MemoryStream data = new MemoryStream();
            foreach (Section section in m_Sections)
            {
                if (bCodeOnly && !IsCode(section))
                    continue;
                byte[] bytes = ReadAt(section.PointerToRawData, (int)section.SizeOfRawData);
                data.Write(bytes, 0, bytes.Length);
            }
            return data.ToArray();
        }

        public byte[] GetOneKBFromStart()
        {
            return ReadAt(0, 1024);
        }

        public void Dispose()
        {
            if (m_Stream != null)
                m_Stream.Dispose();
            m_Stream = null;
        }
    }
}
