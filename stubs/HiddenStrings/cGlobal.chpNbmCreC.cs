// Stand-in for the protector's hidden-string helper ScanEngine.cGlobal.chpNbmCreC(string, string).
// Its data is not in the tree, so it decodes nothing: it returns its first argument as given.
namespace ScanEngine
{
    public static partial class cGlobal
    {
        public static string chpNbmCreC(string sText, string sKey)
        {
            return sText;
        }
    }
}
