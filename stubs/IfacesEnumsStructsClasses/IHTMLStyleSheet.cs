// Stand-in for the COM interop interface IfacesEnumsStructsClasses.IHTMLStyleSheet (a style sheet
// of the HTML engine's document). Mono's WebBrowser has no HTML engine, so no object implements it
// here. Only the member the program calls is here.
namespace IfacesEnumsStructsClasses
{
    public interface IHTMLStyleSheet
    {
        /// <summary>
        /// The style sheet's CSS text.
        /// </summary>
        string cssText { get; set; }
    }
}
