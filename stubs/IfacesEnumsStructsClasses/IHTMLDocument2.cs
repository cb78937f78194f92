// Stand-in for the COM interop interface IfacesEnumsStructsClasses.IHTMLDocument2 (the HTML
// engine's document, reached through HtmlDocument.DomDocument). Mono's WebBrowser has no HTML
// engine, so no object implements it here. Only the member the program calls is here.
namespace IfacesEnumsStructsClasses
{
    public interface IHTMLDocument2
    {
        /// <summary>
        /// Adds a style sheet to the document, read from the URL (empty for an inline one), at
        /// the given index, and returns it (an IHTMLStyleSheet).
        /// </summary>
        object createStyleSheet(string bstrHref, int lIndex);
    }
}
