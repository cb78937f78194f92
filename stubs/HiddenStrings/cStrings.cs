// Stand-in for the protector's hidden-string helper cStrings.Get.
// Its data is not in the tree, so it decodes nothing: it returns the key's decimal digits,
// which keeps the keys distinct and recovers nothing hidden.
namespace BrowserCleaner
{
    public static class cStrings
    {
        public static string Get(int n)
        {
            return n.ToString();
        }
    }
}
