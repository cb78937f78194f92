// Stand-in for the COM interop interface IfacesEnumsStructsClasses.IHTMLScriptElement (the HTML
// engine's script element, reached through HtmlElement.DomElement). Mono's WebBrowser has no HTML
// engine, so no object implements it here. Only the member the program calls is here.
namespace IfacesEnumsStructsClasses
{
    public interface IHTMLScriptElement
    {
        /// <summary>
        /// The script's source text.
        /// </summary>
        string text { get; set; }
    }
}
