// Stand-in for the protector's hidden-string table BrowserCleaner.Session.Instance["guid"].
// Its data is not in the tree, so it decodes nothing: it returns the key as given,
// which keeps the keys distinct and recovers nothing hidden.
namespace BrowserCleaner
{
    public sealed class Session
    {
        public static readonly Session Instance = new Session();

        public string this[string sKey]
        {
            get { return sKey; }
        }
    }
}
