using System.Runtime.InteropServices;

namespace ScanEngine.Core
{
    /// <summary>
    /// Application details handed to the licence library's in-product message call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CAppDetails
    {
    }
}
