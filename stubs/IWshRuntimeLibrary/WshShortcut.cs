// Stand-in for the shortcut object that Windows Script Host's CreateShortcut returns. It reads
// and writes the Windows shell link (.lnk) file format itself: the target is the local base
// path of the link's LinkInfo block, the description and icon location are its NAME_STRING and
// ICON_LOCATION strings.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public class WshShortcut : IWshShortcut
    {
        private const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2, HasName = 0x4, HasRelativePath = 0x8,
            HasWorkingDir = 0x10, HasArguments = 0x20, HasIconLocation = 0x40, IsUnicode = 0x80;
        private static readonly byte[] LinkClsid = new Guid("00021401-0000-0000-C000-000000000046").ToByteArray();

        private readonly string sPath;

        public string TargetPath { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }

        public WshShortcut(string PathLink)
        {
            sPath = PathLink;
            TargetPath = Description = IconLocation = string.Empty;
            if (File.Exists(sPath))
            {
                Read(File.ReadAllBytes(sPath));
            }
        }

        private void Read(byte[] data)
        {
            using (BinaryReader r = new BinaryReader(new MemoryStream(data)))
            {
                if (r.ReadInt32() != 0x4C)
                {
                    throw new InvalidDataException("not a shell link: " + sPath);
                }
                r.BaseStream.Position = 0x14;
                int flags = r.ReadInt32();
                r.BaseStream.Position = 0x4C;
                if ((flags & HasLinkTargetIDList) != 0)
                {
                    r.BaseStream.Position += r.ReadUInt16();
                }
                if ((flags & HasLinkInfo) != 0)
                {
                    long start = r.BaseStream.Position;
                    int size = r.ReadInt32();
                    r.ReadInt32();
                    int infoFlags = r.ReadInt32();
                    r.ReadInt32();
                    int basePathOffset = r.ReadInt32();
                    r.ReadInt32();
                    int suffixOffset = r.ReadInt32();
                    if ((infoFlags & 1) != 0)
                    {
                        TargetPath = AnsiAt(data, start + basePathOffset) + AnsiAt(data, start + suffixOffset);
                    }
                    r.BaseStream.Position = start + size;
                }
                bool unicode = (flags & IsUnicode) != 0;
                foreach (int flag in new[] { HasName, HasRelativePath, HasWorkingDir, HasArguments, HasIconLocation })
                {
                    if ((flags & flag) == 0)
                    {
                        continue;
                    }
                    int count = r.ReadUInt16();
                    string s = unicode ? Encoding.Unicode.GetString(r.ReadBytes(count * 2)) : Encoding.Default.GetString(r.ReadBytes(count));
                    if (flag == HasName) Description = s;
                    if (flag == HasIconLocation) IconLocation = s;
                }
            }
        }

        private static string AnsiAt(byte[] data, long offset)
        {
            int end = (int)offset;
            while (end < data.Length && data[end] != 0)
            {
                end++;
            }
            return Encoding.Default.GetString(data, (int)offset, end - (int)offset);
        }

        public void Save()
        {
            int flags = HasLinkInfo | IsUnicode | (string.IsNullOrEmpty(Description) ? 0 : HasName) | (string.IsNullOrEmpty(IconLocation) ? 0 : HasIconLocation);
            using (BinaryWriter w = new BinaryWriter(File.Create(sPath)))
            {
                // ShellLinkHeader
                w.Write(0x4C);
                w.Write(LinkClsid);
                w.Write(flags);
                w.Write(0);
                w.Write(new byte[24]);
                w.Write(0);
                w.Write(0);
                w.Write(1);
                w.Write(new byte[12]);

                // LinkInfo: header, VolumeID with an empty label, local base path, empty suffix
                byte[] basePath = Encoding.Default.GetBytes((TargetPath ?? string.Empty) + "\0");
                const int headerSize = 0x1C, volumeIdSize = 0x11;
                w.Write(headerSize + volumeIdSize + basePath.Length + 1);
                w.Write(headerSize);
                w.Write(1);
                w.Write(headerSize);
                w.Write(headerSize + volumeIdSize);
                w.Write(0);
                w.Write(headerSize + volumeIdSize + basePath.Length);
                w.Write(volumeIdSize);
                w.Write(3);
                w.Write(0);
                w.Write(0x10);
                w.Write((byte)0);
                w.Write(basePath);
                w.Write((byte)0);

                // StringData
                foreach (string s in new[] { Description, IconLocation })
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        w.Write((ushort)s.Length);
                        w.Write(Encoding.Unicode.GetBytes(s));
                    }
                }

                // TerminalBlock
                w.Write(0);
            }
        }
    }
}
