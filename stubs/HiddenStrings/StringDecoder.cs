// Stand-in for the protector's hidden-string helper ScanDll.StringDecoder.StringDecoder.v34sG7FhlBA (003_ScanDll).
// Its data is not in the tree, so it decodes nothing: it returns the key's decimal digits,
// which keeps the keys distinct and recovers nothing hidden.
namespace ScanDll.StringDecoder
{
    public static class StringDecoder
    {
        public static string v34sG7FhlBA(int n)
        {
            return n.ToString();
        }
    }
}
