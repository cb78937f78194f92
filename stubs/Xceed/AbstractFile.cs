// Stand-in for Xceed FileSystem's AbstractFile (the Xceed libraries are not served here):
// a file on disk (DiskFile) or in a zip archive (ZippedFile), copied or moved by streaming
// its bytes into the destination folder.
using System.IO;

namespace Xceed.FileSystem
{
    public abstract class AbstractFile : FileSystemItem
    {
        public abstract AbstractFolder ParentFolder { get; }

        internal abstract long Size { get; }

        internal abstract Stream OpenRead();

        public abstract void Delete();

        /// <summary>
        /// Copies the file into a folder (keeping its name) or onto a file (taking that file's name).
        /// </summary>
        public void CopyTo(FileSystemEvents events, object userData, FileSystemItem destination, bool replaceExistingFiles)
        {
            AbstractFolder folder = destination as AbstractFolder;
            string name = Name;
            if (folder == null)
            {
                folder = ((AbstractFile)destination).ParentFolder;
                name = destination.Name;
            }
            folder.Receive(new AbstractFile[] { this }, new string[] { name }, events, replaceExistingFiles);
        }

        public void MoveTo(FileSystemEvents events, object userData, FileSystemItem destination, bool replaceExistingFiles)
        {
            CopyTo(events, userData, destination, replaceExistingFiles);
            Delete();
        }
    }
}
