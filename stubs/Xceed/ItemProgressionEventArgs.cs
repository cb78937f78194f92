// Stand-in for Xceed FileSystem's ItemProgressionEventArgs (the Xceed libraries are not served
// here). cXceedZip only names it in a handler that it never subscribes, so it carries nothing.
using System;

namespace Xceed.FileSystem
{
    public class ItemProgressionEventArgs : EventArgs
    {
    }
}
