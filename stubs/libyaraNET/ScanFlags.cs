// Stand-in for libyaraNET's ScanFlags (libyaraNET is not served here). Fast is passed on to the
// `yara` command as its fast matching mode (-f).
namespace libyaraNET
{
    public enum ScanFlags
    {
        Fast = 1
    }
}
