// Stand-in for Xceed FileSystem's ByteProgressionEventArgs and its handler (the Xceed libraries
// are not served here): the file being copied and the bytes done of all files in the operation.
using System;

namespace Xceed.FileSystem
{
    public delegate void ByteProgressionEventHandler(object sender, ByteProgressionEventArgs e);

    public class ByteProgressionEventArgs : EventArgs
    {
        internal ByteProgressionEventArgs(AbstractFile currentItem, ByteProgressionInfo allFilesBytes)
        {
            CurrentItem = currentItem;
            AllFilesBytes = allFilesBytes;
        }

        public AbstractFile CurrentItem { get; private set; }

        public ByteProgressionInfo AllFilesBytes { get; private set; }
    }
}
