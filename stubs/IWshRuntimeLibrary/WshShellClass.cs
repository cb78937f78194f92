// Stand-in for the COM class IWshRuntimeLibrary.WshShellClass (Windows Script Host).
namespace IWshRuntimeLibrary
{
    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }
}
