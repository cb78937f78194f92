/*
 * Carries one shield event as settable properties with no logic; Allowed is an int, so any value
 * is stored unchecked.
 */
namespace ScanEngine.Core
{
    public class cShieldEventItem
    {
        public int EventID { get; set; }

        public string Path { get; set; }

        public int Allowed { get; set; }

        public cEnums.eShieldType ShieldType { get; set; }
    }
}
