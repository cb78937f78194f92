// Stand-in for the protector's hidden-string helper tA7qwUslzkitiuWyOJPg.TymwSmslSMd6Q0j7dyqe.EMTsF2yiTkU.
// Its data is not in the tree, so it decodes nothing: it returns the key's decimal digits,
// which keeps the keys distinct and recovers nothing hidden.
namespace tA7qwUslzkitiuWyOJPg
{
    public static class TymwSmslSMd6Q0j7dyqe
    {
        public static string EMTsF2yiTkU(int n)
        {
            return n.ToString();
        }
    }
}
