// Stand-in for the namespace Xceed.Compression.Formats (the Xceed libraries are not served here).
// BrowserCleaner/frmAddonsNewUI.cs imports this namespace but uses none of its types; this
// holder only makes the namespace exist so that the using directive compiles.
namespace Xceed.Compression.Formats
{
    internal static class FormatsNamespace
    {
    }
}
