// Stand-in for Xceed Zip's ZipArchive (the Xceed libraries are not served here): the root folder
// of a zip file on disk, handed on to DotNetZip (Ionic.Zip). The file is created when the first
// files are copied into it.
using Ionic.Zip;
using Xceed.Compression;
using Xceed.FileSystem;

namespace Xceed.Zip
{
    public class ZipArchive : ZippedFolder
    {
        private readonly DiskFile m_HostFile;
        private ZipFile m_Reader;

        public ZipArchive(DiskFile zipFile)
            : base(null, string.Empty)
        {
            m_HostFile = zipFile;
            DefaultCompressionLevel = CompressionLevel.Normal;
        }

        public CompressionLevel DefaultCompressionLevel { get; set; }

        public string DefaultEncryptionPassword { get; set; }

        public string DefaultDecryptionPassword { get; set; }

        /// <summary>The folder where DotNetZip stages the archive while saving it.</summary>
        public DiskFolder TempFolder { get; set; }

        public override string Name
        {
            get { return m_HostFile.Name; }
        }

        internal DiskFile HostFile
        {
            get { return m_HostFile; }
        }

        /// <summary>The archive kept open while several of its entries are read, or null.</summary>
        internal ZipFile Reader
        {
            get { return m_Reader; }
        }

        public AbstractFile GetFile(string name)
        {
            return new ZippedFile(this, name.Replace('\\', '/').TrimStart('/'), -1);
        }

        internal void OpenReader()
        {
            if (m_Reader == null && System.IO.File.Exists(m_HostFile.FullName))
            {
                m_Reader = ZipFile.Read(m_HostFile.FullName);
            }
        }

        internal void CloseReader()
        {
            if (m_Reader != null)
            {
                m_Reader.Dispose();
                m_Reader = null;
            }
        }
    }
}
