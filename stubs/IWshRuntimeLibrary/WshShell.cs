// Stand-in for the COM interop interface IWshRuntimeLibrary.WshShell (Windows Script Host),
// which has no package. Only the member CUtils calls is here.
namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        /// <summary>
        /// The shortcut (.lnk) at the path: read from the file when it exists, written by Save.
        /// </summary>
        object CreateShortcut(string PathLink);
    }
}
