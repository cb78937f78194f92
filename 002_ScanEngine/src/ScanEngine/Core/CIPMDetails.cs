using System.Runtime.InteropServices;

namespace ScanEngine.Core
{
    /// <summary>
    /// Message details handed to the licence library's in-product message call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CIPMDetails
    {
    }
}
