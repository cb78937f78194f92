using System;

namespace ScanEngine.StartupManager
{
    /// <summary>
    /// Helpers of the startup manager.
    /// </summary>
    public static class cSMUtils
    {
        /// <summary>
        /// X64 when the Windows has a 32-bit side beside the 64-bit one (it alone sets
        /// ProgramFiles(x86), for 32-bit and 64-bit processes alike), X86 otherwise.
        /// </summary>
        public static cSMGlobal.ePlatform GetPlatform()
        {
            return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ProgramFiles(x86)")) ? cSMGlobal.ePlatform.X86 : cSMGlobal.ePlatform.X64;
        }
    }
}
