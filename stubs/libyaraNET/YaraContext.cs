// Stand-in for libyaraNET's YaraContext (libyaraNET is not served here). The real one sets up the
// native YARA library; this stand-in hands on to Debian's `yarac` and `yara` commands (package
// `yara`), which need no set-up, so the context holds nothing.
namespace libyaraNET
{
    public class YaraContext
    {
        public void Dispose()
        {
        }
    }
}
