// Stand-in for libyaraNET's Compiler (libyaraNET is not served here). The rule files and rule
// texts added are compiled together by Debian's `yarac` command into one compiled rules file.
using System.Collections.Generic;
using System.IO;

namespace libyaraNET
{
    public class Compiler
    {
        private readonly List<string> m_RuleFiles = new List<string>();
        private readonly List<string> m_RuleStrings = new List<string>();

        public void AddRuleFile(string path)
        {
            m_RuleFiles.Add(Path.GetFullPath(path));
        }

        public void AddRuleString(string rules)
        {
            m_RuleStrings.Add(rules);
        }

        /// <summary>
        /// Compiles every rule added so far; a syntax error throws with yarac's message.
        /// </summary>
        public Rules GetRules()
        {
            List<string> arguments = new List<string>();
            List<string> textFiles = new List<string>();
            string compiledFile = Path.GetTempFileName();
            try
            {
                arguments.Add("-w");
                arguments.AddRange(m_RuleFiles);
                foreach (string rules in m_RuleStrings)
                {
                    string textFile = Path.GetTempFileName();
                    textFiles.Add(textFile);
                    File.WriteAllText(textFile, rules);
                    arguments.Add(textFile);
                }
                arguments.Add(compiledFile);
                YaraCommand.Run("yarac", arguments);
                return new Rules(compiledFile);
            }
            catch
            {
                File.Delete(compiledFile);
                throw;
            }
            finally
            {
                foreach (string textFile in textFiles)
                {
                    File.Delete(textFile);
                }
            }
        }
    }
}
