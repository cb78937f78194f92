// Stand-in for Xceed Zip for .NET's Licenser (the Xceed libraries are not served here).
// It only keeps the key that callers set: the stand-in does no licence check of its own.
namespace Xceed.Zip
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
