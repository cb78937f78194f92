// Stand-in for Xceed Zip's DiskRequiredEventArgs and its handler (the Xceed libraries are not
// served here). The event is never raised (see ZipEvents), so the arguments carry nothing.
using System;

namespace Xceed.Zip
{
    public delegate void DiskRequiredEventHandler(object sender, DiskRequiredEventArgs e);

    public class DiskRequiredEventArgs : EventArgs
    {
    }
}
