using System.Drawing;

namespace ScanEngine.Core
{
    /// <summary>
    /// One language the program offers (cScanSettings.LanguageDetails).
    /// </summary>
    public class cLanguageSettings
    {
        /// <param name="sNameLangNtv">Name of the language as shown in the language list.</param>
        /// <param name="sNameAbbv">Language code, e.g. "EN".</param>
        /// <param name="sLangId">Windows language id in hex, e.g. "0407".</param>
        /// <param name="sIniName">File of the translated strings, in the program folder.</param>
        /// <param name="sHTMLImageName">Page name that the main window page links to.</param>
        /// <param name="nReduceFontSize">Font size in pixels for texts that need a smaller font.</param>
        /// <param name="oLangIdentifier">Value stored as the language preference.</param>
        /// <param name="oFlag">Flag picture.</param>
        /// <param name="sDomain">Top level domain of the company site for the language.</param>
        public cLanguageSettings(string sNameLangNtv, string sNameAbbv, string sLangId, string sIniName, string sHTMLImageName, int nReduceFontSize, cEnums.LanguageIdentifier oLangIdentifier, Bitmap oFlag, string sDomain)
        {
            this.NameLangNtv = sNameLangNtv;
            this.NameAbbv = sNameAbbv;
            this.IniName = sIniName;
            this.HTMLImageName = sHTMLImageName;
            this.ReduceFontSize = nReduceFontSize;
            this.LangIdentifier = oLangIdentifier;
        }

        /// <summary>
        /// Bound as the display member of the language combo box.
        /// </summary>
        public string NameLangNtv { get; private set; }

        public string DisplayName
        {
            get { return this.NameLangNtv; }
        }

        public string NameAbbv { get; private set; }

        public string IniName { get; private set; }

        public string HTMLImageName { get; private set; }

        public int ReduceFontSize { get; private set; }

        /// <summary>
        /// Bound as the value member of the language combo box.
        /// </summary>
        public cEnums.LanguageIdentifier LangIdentifier { get; private set; }
    }
}
