// Stand-in for the protector's hidden-string helper StringDecoder.StringDecoder.
// Its data is not in the tree, so it decodes nothing: it returns the key's decimal digits,
// which keeps the keys distinct and recovers nothing hidden.
namespace StringDecoder
{
    public static class StringDecoder
    {
        public static string v34sG7FhlBA(int n)
        {
            return n.ToString();
        }
    }
}
