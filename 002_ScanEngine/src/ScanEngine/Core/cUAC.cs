using System.Security.Principal;

namespace ScanEngine.Core
{
    /// <summary>
    /// User Account Control: whether the program runs with administrator rights.
    /// </summary>
    public class cUAC
    {
        /// <summary>
        /// True when the process token holds the administrators group, i.e. it runs elevated
        /// (an administrator's unelevated token has the group only for denying).
        /// </summary>
        public static bool AmElevated()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
