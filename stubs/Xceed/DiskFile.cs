// Stand-in for Xceed FileSystem's DiskFile (the Xceed libraries are not served here): a file on disk.
using System.IO;

namespace Xceed.FileSystem
{
    public class DiskFile : AbstractFile
    {
        private readonly string m_FullName;

        public DiskFile(string fullName)
        {
            m_FullName = Path.GetFullPath(fullName);
        }

        public override string Name
        {
            get { return Path.GetFileName(m_FullName); }
        }

        public override string FullName
        {
            get { return m_FullName; }
        }

        public override AbstractFolder ParentFolder
        {
            get { return new DiskFolder(Path.GetDirectoryName(m_FullName)); }
        }

        internal override long Size
        {
            get { return new FileInfo(m_FullName).Length; }
        }

        internal override Stream OpenRead()
        {
            return File.OpenRead(m_FullName);
        }

        public override void Delete()
        {
            File.Delete(m_FullName);
        }
    }
}
