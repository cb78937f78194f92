// Stand-in for the licence code's hidden-string table ScanEngine.Core._cInternal.GetString.
// Its data is not in the tree, so it decodes nothing: it returns the key's decimal value,
// which keeps the keys distinct and recovers nothing hidden.
namespace ScanEngine.Core
{
    public static class _cInternal
    {
        public enum eSTR
        {
            AVB_S2, AVB_S3, AV_S10, AV_S14, AV_S3, AV_S4, AV_S6, AV_S8, DATA_S5,
            LINK_S32, LINK_S33, LINK_S34, LINK_S35, MAIL_S40, MAIL_S46, PATH_S3, PATH_S4, PATH_S5
        }

        public static string GetString(eSTR key)
        {
            return ((int)key).ToString();
        }
    }
}
