// Stand-in for Xceed Zip's ZippedFile (the Xceed libraries are not served here): an entry of a
// zip archive, read and removed through DotNetZip (Ionic.Zip) with the archive's decryption password.
using System.IO;
using Ionic.Zip;
using Xceed.FileSystem;

namespace Xceed.Zip
{
    public class ZippedFile : AbstractFile
    {
        private readonly ZipArchive m_Archive;
        // The entry's full name in the archive, '/'-separated.
        private readonly string m_EntryName;
        private long m_Size;

        internal ZippedFile(ZipArchive archive, string entryName, long size)
        {
            m_Archive = archive;
            m_EntryName = entryName;
            m_Size = size;
        }

        public override string Name
        {
            get { return m_EntryName.Substring(m_EntryName.LastIndexOf('/') + 1); }
        }

        public override string FullName
        {
            get { return "/" + m_EntryName; }
        }

        public override string HostedFullName
        {
            get { return m_Archive.HostFile.FullName + FullName; }
        }

        public override AbstractFolder ParentFolder
        {
            get
            {
                int slash = m_EntryName.LastIndexOf('/');
                return slash < 0 ? m_Archive : new ZippedFolder(m_Archive, m_EntryName.Substring(0, slash + 1));
            }
        }

        internal override long Size
        {
            get
            {
                if (m_Size < 0)
                {
                    m_Size = UseEntry(delegate(ZipFile zip, ZipEntry entry) { return entry.UncompressedSize; });
                }
                return m_Size;
            }
        }

        internal override Stream OpenRead()
        {
            MemoryStream data = new MemoryStream();
            UseEntry(delegate(ZipFile zip, ZipEntry entry)
            {
                if (entry.UsesEncryption && !string.IsNullOrEmpty(m_Archive.DefaultDecryptionPassword))
                {
                    entry.ExtractWithPassword(data, m_Archive.DefaultDecryptionPassword);
                }
                else
                {
                    entry.Extract(data);
                }
                return 0;
            });
            data.Position = 0;
            return data;
        }

        public override void Delete()
        {
            using (ZipFile zip = ZipFile.Read(m_Archive.HostFile.FullName))
            {
                zip.RemoveEntry(FindEntry(zip));
                zip.Save();
            }
        }

        // Runs action on the entry, in the archive that is open for reading or in a fresh read.
        private long UseEntry(System.Func<ZipFile, ZipEntry, long> action)
        {
            ZipFile zip = m_Archive.Reader ?? ZipFile.Read(m_Archive.HostFile.FullName);
            try
            {
                return action(zip, FindEntry(zip));
            }
            finally
            {
                if (zip != m_Archive.Reader)
                {
                    zip.Dispose();
                }
            }
        }

        private ZipEntry FindEntry(ZipFile zip)
        {
            ZipEntry entry = zip[m_EntryName];
            if (entry == null)
            {
                throw new FileNotFoundException("The archive holds no " + m_EntryName + ".", m_EntryName);
            }
            return entry;
        }
    }
}
