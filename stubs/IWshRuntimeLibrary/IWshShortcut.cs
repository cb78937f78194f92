// Stand-in for the COM interop interface IWshRuntimeLibrary.IWshShortcut (Windows Script Host).
// Only the members CUtils uses are here.
namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }
}
