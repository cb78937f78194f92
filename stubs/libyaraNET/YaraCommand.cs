// Part of the stand-in for libyaraNET (libyaraNET is not served here): runs Debian's YARA
// commands (`yarac`, `yara`, package `yara`) and returns what they print. A command that fails
// throws with the command's error text, as the library throws on compile and scan errors.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace libyaraNET
{
    internal static class YaraCommand
    {
        internal static string Run(string command, IList<string> arguments)
        {
            StringBuilder line = new StringBuilder();
            foreach (string argument in arguments)
            {
                line.Append(" \"").Append(argument.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
            }
            ProcessStartInfo info = new ProcessStartInfo(command, line.ToString());
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.StandardOutputEncoding = Encoding.UTF8;
            info.StandardErrorEncoding = Encoding.UTF8;
            using (Process process = Process.Start(info))
            {
                Task<string> error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(command + ": " + error.Result.Trim());
                }
                return output;
            }
        }
    }
}
