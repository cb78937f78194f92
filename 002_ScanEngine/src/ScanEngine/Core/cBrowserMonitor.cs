namespace ScanEngine.Core
{
    /// <summary>
    /// The main window's browser monitor. The watching itself is done by the shields
    /// (ucShields.InitIEHomeMonitor); the window only keeps one instance.
    /// </summary>
    public class cBrowserMonitor
    {
    }
}
