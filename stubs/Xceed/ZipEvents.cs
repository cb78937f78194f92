// Stand-in for Xceed Zip's ZipEvents (the Xceed libraries are not served here).
// DiskRequired is never raised: the archives written here are never split over several disks.
namespace Xceed.Zip
{
    public class ZipEvents : Xceed.FileSystem.FileSystemEvents
    {
        public event DiskRequiredEventHandler DiskRequired;
    }
}
