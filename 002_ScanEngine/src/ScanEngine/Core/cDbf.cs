namespace ScanEngine.Core
{
    /// <summary>
    /// Database helper that cDeleteSpyware keeps one of.
    /// </summary>
    public class cDbf
    {
    }
}
