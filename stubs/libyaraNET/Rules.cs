// Stand-in for libyaraNET's Rules (libyaraNET is not served here): compiled rules, kept as the
// file that `yarac` wrote, which the `yara` command loads for each scan.
using System.IO;

namespace libyaraNET
{
    public class Rules
    {
        internal Rules(string compiledFile)
        {
            CompiledFile = compiledFile;
        }

        internal string CompiledFile { get; private set; }

        public void Dispose()
        {
            Free();
            System.GC.SuppressFinalize(this);
        }

        // The compiled rules are freed with the object, as the library frees its native rules.
        ~Rules()
        {
            Free();
        }

        private void Free()
        {
            try
            {
                File.Delete(CompiledFile);
            }
            catch (IOException)
            {
            }
        }
    }
}
