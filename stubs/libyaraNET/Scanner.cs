// Stand-in for libyaraNET's Scanner (libyaraNET is not served here). A file is scanned by Debian's
// `yara` command with the compiled rules; each line it prints ("rule [tag,tag] file") becomes a result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace libyaraNET
{
    public class Scanner
    {
        public List<ScanResult> ScanFile(string path, Rules rules, ScanFlags flags)
        {
            List<string> arguments = new List<string>();
            arguments.Add("-C");
            arguments.Add("-g");
            arguments.Add("-w");
            if ((flags & ScanFlags.Fast) == ScanFlags.Fast)
            {
                arguments.Add("-f");
            }
            arguments.Add(rules.CompiledFile);
            arguments.Add(Path.GetFullPath(path));

            List<ScanResult> results = new List<ScanResult>();
            foreach (string line in YaraCommand.Run("yara", arguments).Split('\n'))
            {
                Match match = Regex.Match(line, @"^(\S+) \[([^\]]*)\] ");
                if (match.Success)
                {
                    List<string> tags = new List<string>(match.Groups[2].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    results.Add(new ScanResult(new Rule(match.Groups[1].Value, tags)));
                }
            }
            return results;
        }
    }
}
