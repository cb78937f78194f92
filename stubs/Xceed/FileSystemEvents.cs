// Stand-in for Xceed FileSystem's FileSystemEvents (the Xceed libraries are not served here):
// reports the bytes copied while files are zipped or unzipped.
namespace Xceed.FileSystem
{
    public class FileSystemEvents
    {
        public event ByteProgressionEventHandler ByteProgression;

        internal void OnByteProgression(AbstractFile currentItem, long processed, long total)
        {
            ByteProgressionEventHandler handler = ByteProgression;
            if (handler != null)
            {
                handler(this, new ByteProgressionEventArgs(currentItem, new ByteProgressionInfo(processed, total)));
            }
        }
    }
}
