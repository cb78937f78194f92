// Stand-in for the protector's hidden-string helper U6TWTosDmB1T0huS4Kyg.FT0MUGsDPEsJ4oSoJYhc.p3hsXdgeLHC (the start-up call).
// Its data is not in the tree, so it decodes nothing: it does nothing,
// which keeps the keys distinct and recovers nothing hidden.
namespace U6TWTosDmB1T0huS4Kyg
{
    public static class FT0MUGsDPEsJ4oSoJYhc
    {
        public static void p3hsXdgeLHC()
        {
        }
    }
}
