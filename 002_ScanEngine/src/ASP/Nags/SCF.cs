namespace IfacesEnumsStructsClasses
{
    /// <summary>
    /// Texts of the HTML nags (Free24HoursCleanNag, frmTrailNagPartialClean): language-file keys
    /// (each named as it reads), page script functions, element names and form names.
    /// </summary>
    public static class SCF
    {
        // Language-file keys, read through cResourceManager.LoadString.
        public const string AppName = "AppName";
        public const string BUYNOW = "BUYNOW";
        public const string EMAILSCANNING = "EMAILSCANNING";
        public const string FREE24CLEANNAGLINE1 = "FREE24CLEANNAGLINE1";
        public const string FREE24CLEANNAGLINE2 = "FREE24CLEANNAGLINE2";
        public const string FREE24CLEANNAGLINE3 = "FREE24CLEANNAGLINE3";
        public const string FULLSCANFINISHED = "FULLSCANFINISHED";
        public const string FULLSCANFINISHEDNAGEXMPLWARN = "FULLSCANFINISHEDNAGEXMPLWARN";
        public const string FULLSCANFINISHEDNAGEXMPLWARN_Dutch = "FULLSCANFINISHEDNAGEXMPLWARN_Dutch";
        public const string FULLSCANFINISHEDNAGMAL = "FULLSCANFINISHEDNAGMAL";
        public const string FULLSCANFINISHEDNAGPOR = "FULLSCANFINISHEDNAGPOR";
        public const string FULLSCANFINISHEDNAGPOR_Dutch = "FULLSCANFINISHEDNAGPOR_Dutch";
        public const string FULLSCANFINISHEDNAGWARN = "FULLSCANFINISHEDNAGWARN";
        public const string FULLSCANFINISHEDPARTIALLY = "FULLSCANFINISHEDPARTIALLY";
        public const string INTHISUPGRADE = "INTHISUPGRADE";
        public const string NOBTN = "NOBTN";
        public const string PARTIALCLEANNAGLINE1 = "PARTIALCLEANNAGLINE1";
        public const string REALTIMEPROTECTION = "REALTIMEPROTECTION";
        public const string REQUESTTOUSEFRINDLY = "REQUESTTOUSEFRINDLY";
        public const string SCANNING = "SCANNING";
        public const string SPYPROTECTION = "SPYPROTECTION";
        public const string UPGRADE247 = "UPGRADE247";
        public const string UPGRADEGETFULL = "UPGRADEGETFULL";
        public const string WELCOME = "WELCOME";
        public const string YESBTN = "YESBTN";

        // Script functions of the nag pages, called through InvokeScript.
        public const string setlang = "setlang";
        public const string setcontent = "setcontent";
        public const string setnums = "setnums";
        public const string finalize = "finalize";

        /// <summary>
        /// Tag of the page body.
        /// </summary>
        public const string body_HTML = "body";

        /// <summary>
        /// Tag of a script element.
        /// </summary>
        public const string HTMLScriptElement = "script";

        /// <summary>
        /// Id of the page's script element that receives DisableSelection.
        /// </summary>
        public const string BottomScript = "BottomScript";

        /// <summary>
        /// No URL: createStyleSheet makes an empty style sheet.
        /// </summary>
        public const string emptyString = "";

        /// <summary>
        /// NameAbbv of the Dutch language (frmMain.ScannerMode.cs LoadLanguageDetails).
        /// </summary>
        public const string dutchAbbv = "NL";

        /// <summary>
        /// The form font, at the Windows Forms default size 8.25.
        /// </summary>
        public const string FontName = "Microsoft Sans Serif";

        /// <summary>
        /// Name of the nags' browser control.
        /// </summary>
        public const string Welcome = "Welcome";

        /// <summary>
        /// Form name.
        /// </summary>
        public const string Free24HoursCleanNag = "Free24HoursCleanNag";

        /// <summary>
        /// Form name.
        /// </summary>
        public const string frmTrailNagPartialClean = "frmTrailNagPartialClean";

        /// <summary>
        /// Sent to the page as it is, not loaded from the language file.
        /// </summary>
        public const string PARTIALCLEANNAGEXTRA = "PARTIALCLEANNAGEXTRA";
    }
}
