// Stand-in for libyaraNET's matched rule (libyaraNET is not served here): the rule's name and tags.
using System.Collections.Generic;

namespace libyaraNET
{
    public class Rule
    {
        internal Rule(string identifier, List<string> tags)
        {
            Identifier = identifier;
            Tags = tags;
        }

        public string Identifier { get; private set; }

        public List<string> Tags { get; private set; }
    }
}
