// Stand-in for the protector's hidden-string helper ScanEngine.Core.cProtector.ValMac.
// Its data is not in the tree, so it decodes nothing: it returns the key's decimal digits,
// which keeps the keys distinct and recovers nothing hidden.
namespace ScanEngine.Core
{
    public static class cProtector
    {
        public static string ValMac(int n)
        {
            return n.ToString();
        }
    }
}
