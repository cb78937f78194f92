// Stand-in for the byte counts of Xceed FileSystem's ByteProgressionEventArgs (the Xceed
// libraries are not served here).
namespace Xceed.FileSystem
{
    public class ByteProgressionInfo
    {
        internal ByteProgressionInfo(long processed, long total)
        {
            Processed = processed;
            Total = total;
        }

        public long Processed { get; private set; }

        public long Total { get; private set; }

        public int Percent
        {
            get { return Total == 0 ? 100 : (int)(Processed * 100 / Total); }
        }
    }
}
