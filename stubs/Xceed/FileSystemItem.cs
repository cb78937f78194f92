// Stand-in for Xceed FileSystem's FileSystemItem (the Xceed libraries are not served here):
// the common base of the files and folders that live on disk or inside a zip archive.
namespace Xceed.FileSystem
{
    public abstract class FileSystemItem
    {
        /// <summary>The item's own name, without its folder.</summary>
        public abstract string Name { get; }

        /// <summary>The full path on disk, or the path inside the archive.</summary>
        public abstract string FullName { get; }

        /// <summary>The full name including its host (the zip file for items inside an archive).</summary>
        public virtual string HostedFullName
        {
            get { return FullName; }
        }
    }
}
