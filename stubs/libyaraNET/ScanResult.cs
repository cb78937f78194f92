// Stand-in for libyaraNET's ScanResult (libyaraNET is not served here): one rule that matched.
namespace libyaraNET
{
    public class ScanResult
    {
        internal ScanResult(Rule matchingRule)
        {
            MatchingRule = matchingRule;
        }

        public Rule MatchingRule { get; private set; }
    }
}
