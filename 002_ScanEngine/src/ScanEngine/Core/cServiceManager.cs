/*
 * Packages scan results, activation data, false-positive reports, sample uploads and feedback as
 * XML and posts them to a remote SOAP service; it also checks whether a remote image exists. The
 * sending methods follow one path: set proxy and timeout on a client, build the XML with
 * BuildScanLogXml or a Create*Xml method, compress it with cStringCompression, and in most cases
 * call the service only when cWin32APIs reports a connection. The Create*Xml builders share
 * CreateCommonXMLTags for their Properties block. Scan-log and activation sends start asynchronous
 * calls whose outcome reaches private completion handlers that log failures. False positives,
 * samples and feedback wait for the service's answer. Sending methods catch their own exceptions
 * and return the message through sErrors instead of throwing.
 */
using ScanEngine.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


namespace ScanEngine.Core
{
    /// <summary>
    /// Builds the XML reports for scan logs, activation, false positives and sample submissions and
    /// sends them to the web service. The client is shared through cGlobal.oScanManager, except for
    /// samples and feedback, and the proxy and timeout are applied again on every call.
    /// </summary>
    public class cServiceManager
    {

        /// <summary>
        /// Supplies the log writer, the user log folder and the system-information string used by
        /// the report builders and by error logging.
        /// </summary>
        private CUtils oUtils;

        public cServiceManager()
        {
            oUtils = new CUtils();

        }

        /// <summary>
        /// Call the web service to send scan log
        /// </summary>
        public bool SendLogViaWebService(String sXMLFileName, out String sErrors, bool bScanAborted, string BHOLogDetials, string SMLogDetails)
        {
            // The send is asynchronous, so success is not known when this method returns. The
            // returned value is the initial false, and failures from the service appear only in
            // the log written by GetLogXmlIP_SLCompleted.
            bool result = false;
            sErrors = string.Empty;

            try
            {

                // The flag covers building the XML and starting the request. The finally block
                // clears it on every path, including exceptions, and this happens before the
                // asynchronous reply arrives.
                cGlobal.isSendingXMLInProgress = true;
                #region Web Service Code

                // The other reports use one shared client. The completion handler is wired only
                // when this method is the one that creates it.
                if (cGlobal.oScanManager == null)
                {
                    cGlobal.oScanManager = new ASP.AspManager.cAspManager();
                    cGlobal.oScanManager.GetLogXmlIP_SLCompleted += new ASP.AspManager.GetLogXmlIP_SLCompletedEventHandler(GetLogXmlIP_SLCompleted);
                }
                // Proxy and timeout are reassigned on every call, even when the shared client
                // already exists, so changed settings take effect on the next send.
                cGlobal.oScanManager.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                cGlobal.oScanManager.Timeout = cGlobal.NetworkConnectivityTimeout;
                String sErrorsToSend = string.Empty;


                // A name without a backslash is treated as a bare file name inside the user log
                // folder. A name with no extension gets ".xml" added, so "ScanLog_1" becomes "<log
                // folder>\ScanLog_1.xml", while a full path keeps its own folder.
                String sPhysicalFileName = sXMLFileName;
                if (!sPhysicalFileName.Contains(@"\"))
                {
                    sPhysicalFileName = Path.Combine(oUtils.getUserAppDataLogPath(), sXMLFileName);
                }

                if (string.IsNullOrEmpty(Path.GetExtension(sPhysicalFileName)))
                {
                    sPhysicalFileName += ".xml";
                }

                string sLogContents = string.Empty;

                // Loading through XmlDocument requires the file to be well-formed. A missing or
                // malformed file throws into the catch below, and nothing is sent. Only the root
                // element's markup is kept, so the file's XML declaration is dropped.
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(sPhysicalFileName);
                sLogContents = xDoc.DocumentElement.OuterXml;

                String sSystemInfo = oUtils.GetSystemInfo;
                String sRegKey = cGlobal.cRegDetails.Key;

                if (cGlobal.ScanMemory == true && !string.IsNullOrEmpty(SMLogDetails))
                {
                    try
                    {
                        // The pattern removes each opening tag that starts with "<Log " together
                        // with its attributes, but keeps the closing tag. For example, '<Log
                        // id="1"><Item/></Log>' becomes '<Item/></Log>'. The lazy match stops at
                        // the first '>' and does not cross line breaks.
                        string sMemLogDetials = System.Text.RegularExpressions.Regex.Replace(SMLogDetails, "<Log .*?>", "").Trim();
                        sLogContents = sLogContents + sMemLogDetials;

                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile(string.Format("Error reading SMLog in {0} : {1} ", this.ToString(), ex.ToString()));
                    }
                }

                // The extension log is appended after the memory log, so the body order is file
                // log, then memory log, then extension log. Each part is added only when its
                // setting is on and its text is non-empty.
                if (cGlobal.HideExtension == true && !string.IsNullOrEmpty(BHOLogDetials))
                {
                    try
                    {
                        string sBHOLogDetials = System.Text.RegularExpressions.Regex.Replace(BHOLogDetials, "<Log .*?>", "").Trim();
                        sLogContents = sLogContents + sBHOLogDetials;

                    }
                    catch (Exception ex)
                    {
                        oUtils.WriteToFile(string.Format("Error reading BHOLog in {0} : {1} ", this.ToString(), ex.ToString()));
                    }
                }

                // BuildScanLogXml places the merged body under Root, after the Properties block.
                // The whole document is then HTML-encoded, so "<Root>" travels as "&lt;Root&gt;",
                // and only after that is it compressed.
                string sEncodedXML = HttpUtility.HtmlEncode(BuildScanLogXml(sLogContents, bScanAborted));


                // When no connection is reported, nothing is sent and sErrors stays empty.
                if (cWin32APIs.IsInternetConnected())
                {
                    // The call returns at once. The inverted IsRegistered value is sent as the
                    // unregistered flag, and the service's answer is handled only in
                    // GetLogXmlIP_SLCompleted.
                    cGlobal.oScanManager.GetLogXmlIP_SLAsync(cStringCompression.Compress(sEncodedXML),
                        sRegKey, !cGlobal.cRegDetails.IsRegistered, sSystemInfo, cGlobal.intDBSeq, sErrors);
                }
                #endregion

            }
            #region Exception Handling
            catch (WebException webEx)
            {

                // Both catch blocks write the full exception text, including the stack, to the
                // log, and return only the short message to the caller through sErrors.
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), webEx.ToString()));
                sErrors = webEx.Message;
            }
            catch (Exception ex)
            {

                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.ToString()));
                sErrors = ex.Message;
            }
            finally
            {
                cGlobal.isSendingXMLInProgress = false;
            }

            #endregion
            return result;
        }
        /// <summary>
        /// Reading e.Result on a generated async proxy rethrows any transport error stored in the
        /// event arguments, which is why the read sits inside try. Such errors are logged with
        /// their message, while a false result logs the service's own sError text.
        /// </summary>
        private void GetLogXmlIP_SLCompleted(object sender, ASP.AspManager.GetLogXmlIP_SLCompletedEventArgs e)
        {
            try
            {
                if (!e.Result)
                {
                    oUtils.WriteToFile(string.Format("Error no result for the Web Service call in {0} : {1} ", this, e.sError));
                }
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Exception in {0} : {1} ", this, ex.Message));
            }
        }

        /// <summary>
        /// Uses the same logging rules as GetLogXmlIP_SLCompleted, for the GetLogXmlIP call's event
        /// arguments.
        /// </summary>
        private void GetLogXmlIPCompleted(object sender, ASP.AspManager.GetLogXmlIPCompletedEventArgs e)
        {
            try
            {

                if (!e.Result)
                {
                    oUtils.WriteToFile(string.Format("Error no result for the Web Service call in {0} : {1} ", this, e.sError));
                }

            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Exception in {0} : {1} ", this, ex.Message));
            }
        }

        /// <summary>
        /// Call the web service to send manual activation information
        /// </summary>
        public bool SendActiviationDetails(out String sErrors)
        {
            // Uses the same shared-client and connectivity steps as the scan-log sender. The call
            // is asynchronous, and its outcome is logged by GetActivationDetailsCompleted.
            bool result = false;
            sErrors = string.Empty;
            try
            {
                #region Web Service Code

                if (cGlobal.oScanManager == null)
                {
                    cGlobal.oScanManager = new ASP.AspManager.cAspManager();
                    cGlobal.oScanManager.GetActivationDetailsCompleted += new ASP.AspManager.GetActivationDetailsCompletedEventHandler(GetActivationDetailsCompleted);
                }
                cGlobal.oScanManager.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                cGlobal.oScanManager.Timeout = cGlobal.NetworkConnectivityTimeout;

                String sErrorsToSend = string.Empty;
                String sSystemInfo = oUtils.GetSystemInfo;
                String sRegKey = cGlobal.cRegDetails.Key;
                // The activation XML is compressed but not HTML-encoded, unlike the scan-log,
                // false-positive and sample payloads. If building it fails, the empty string
                // returned by CreateActivationDetailsXml is what gets compressed.
                string sXMLContent = CreateActivationDetailsXml();

                if (cWin32APIs.IsInternetConnected())
                {
                    cGlobal.oScanManager.GetActivationDetailsAsync(cStringCompression.Compress(sXMLContent),
                        sRegKey, cGlobal.intDBSeq, sErrors);
                }

                #endregion
            }
            #region Exception Handling
            catch (WebException webEx)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), webEx.ToString()));
                sErrors = webEx.Message;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.ToString()));
                sErrors = ex.Message;
            }
            #endregion

            return result;
        }

        /// <summary>
        /// A false result logs the service's sError text. An error stored in the event arguments
        /// surfaces when Result is read and is logged by the catch.
        /// </summary>
        private void GetActivationDetailsCompleted(object sender, ASP.AspManager.GetActivationDetailsCompletedEventArgs e)
        {
            try
            {

                if (!e.Result)
                {
                    oUtils.WriteToFile(string.Format("Error no result for the Web Service call in {0} : {1} ", this, e.sError));
                }

            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Exception in {0} : {1} ", this, ex.Message));
            }
        }

        /// <summary>
        /// Call the web service to report false positive
        /// </summary>
        public bool ReportFalsePositives(cFoundItems oItemToReport, String sEmailAddress, String sDesc, out String sErrors)
        {
            bool result = false;
            sErrors = string.Empty;
            try
            {
                #region Web Service Code

                if (cGlobal.oScanManager == null)
                {
                    cGlobal.oScanManager = new ASP.AspManager.cAspManager();
                    cGlobal.oScanManager.ReportFalsePostiveCompleted += new ASP.AspManager.ReportFalsePostiveCompletedEventHandler(ReportFalsePostiveCompleted);
                }
                cGlobal.oScanManager.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                cGlobal.oScanManager.Timeout = cGlobal.NetworkConnectivityTimeout;

                String sErrorstoSend = string.Empty;
                String sSystemInfo = oUtils.GetSystemInfo;
                String sRegKey = cGlobal.cRegDetails.Key;
                // CreateFalsePostiveXml returns an empty string if building fails. That empty
                // string still goes through encoding and compression.
                string sXML = CreateFalsePostiveXml(oItemToReport, sEmailAddress, sDesc);
                string sEncodedXml = HttpUtility.HtmlEncode(sXML);

                if (cWin32APIs.IsInternetConnected())
                {
                    // Unlike the log senders, this call blocks until the service answers. Its
                    // boolean becomes the method's result, and the service's error text is written
                    // straight into sErrors.
                    result = cGlobal.oScanManager.ReportFalsePostive(cStringCompression.Compress(sEncodedXml),
                        sRegKey, cGlobal.intDBSeq, out sErrors);
                }

                #endregion
            }
            #region Exception Handling
            catch (WebException webEx)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), webEx.ToString()));
                sErrors = webEx.Message;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.ToString()));
                sErrors = ex.Message;
            }
            #endregion

            return result;
        }

        private void ReportFalsePostiveCompleted(object sender, ASP.AspManager.ReportFalsePostiveCompletedEventArgs e)
        {
            try
            {

                // The null check guards against empty event arguments before Result is read. A
                // false result logs the service's error text.
                if (e != null && !e.Result)
                {
                    oUtils.WriteToFile(string.Format("Error no result for the Web Service call in {0} : {1} ", this, e.sError));
                }

            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Exception in {0} : {1} ", this, ex.Message));
            }
        }

        /// <summary>
        /// Call the web service to submit samples
        /// </summary>
        public bool SubmitSamplesOnServer(byte[] FileInBytes, String sFileName, String sEmailAddress, String sDesc, out String sErrors)
        {
            bool result = false;
            sErrors = string.Empty;
            try
            {

                #region Web Service Code

                // Samples use their own client, so the upload URL never changes the shared client
                // used by the other calls.
                ASP.AspManager.cAspManager oSampleManager = new ASP.AspManager.cAspManager();
                oSampleManager.Url = "http://scanupload.example/ScanUploadWebService.asmx";
                // The handler is attached, but SubmitSamples below is the blocking form of the
                // call and does not raise completion events.
                oSampleManager.SubmitSamplesCompleted += new ASP.AspManager.SubmitSamplesCompletedEventHandler(SubmitSamplesCompleted);
                oSampleManager.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                oSampleManager.Timeout = cGlobal.NetworkConnectivityTimeout;

                String sExceptionDetails = string.Empty;
                String sSystemSpecificInfo = oUtils.GetSystemInfo;
                String sRegKey = cGlobal.cRegDetails.Key;

                // The file name is sent twice: URL-encoded inside the XML as FilePath, and as a
                // separate argument next to the raw file bytes.
                String sXML = CreateSubmitSampleXml(sFileName, sEmailAddress, sDesc);
                string sEncodedXML = HttpUtility.HtmlEncode(sXML);

                if (cWin32APIs.IsInternetConnected())
                {
                    // Blocks until the upload finishes. The service's boolean becomes the method's
                    // result, and its error text is returned through sErrors.
                    result = oSampleManager.SubmitSamples(cStringCompression.Compress(sEncodedXML),
                        sRegKey, FileInBytes, sFileName, cGlobal.intDBSeq, out sErrors);
                }

                #endregion
            }
            #region Exception Handling
            catch (WebException webEx)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), webEx.ToString()));
                sErrors = webEx.Message;
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.ToString()));
                sErrors = ex.Message;
            }
            #endregion

            return result;
        }

        private void SubmitSamplesCompleted(object sender, ASP.AspManager.SubmitSamplesCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Call the web service to send AV scan log
        /// </summary>
        public bool Send_AV_LogViaWebService(String sXMLFileContent, out String sErrors)
        {
            bool result = false;
            sErrors = string.Empty;
            try
            {
                // As in SendLogViaWebService, the flag is set while the log is built and the
                // request started, and the finally block clears it on every path.
                cGlobal.isSendingXMLInProgress = true;

                if (cGlobal.oScanManager == null)

                {
                    cGlobal.oScanManager = new ASP.AspManager.cAspManager();
                    cGlobal.oScanManager.GetLogAV_SLCompleted += new ASP.AspManager.GetLogAV_SLCompletedEventHandler(GetLogAV_SLCompleted);
                }

                cGlobal.oScanManager.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                cGlobal.oScanManager.Timeout = cGlobal.NetworkConnectivityTimeout;

                String sErrortoSend = string.Empty;
                String SystemInfo = oUtils.GetSystemInfo;
                String RegKey = cGlobal.cRegDetails.Key;

                //AV Log Contents
                string sLogContent = BuildScanLogXml(sXMLFileContent);
                // The argument is XML text, not a file path. BuildScanLogXml wraps it with
                // ScanAborted defaulting to 0, and hands back the unwrapped text if building
                // fails; that text is then HTML-encoded before compression.
                string sEncodedXML = HttpUtility.HtmlEncode(sLogContent);

                if (cWin32APIs.IsInternetConnected())
                {
                    // Started asynchronously like the other log sender. The method's result stays
                    // at its initial value whatever the service returns.
                    cGlobal.oScanManager.GetLogAV_SLAsync(cStringCompression.Compress(sEncodedXML),
                        RegKey, !cGlobal.cRegDetails.IsRegistered, SystemInfo, cGlobal.intDBSeq, sErrors);
                }
            }
            #region Exception Handling
            catch (WebException webEx)
            {

                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), webEx.ToString()));
                sErrors = webEx.Message;
            }
            catch (Exception ex)
            {

                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.ToString()));
                sErrors = ex.Message;
            }
            finally
            {
                cGlobal.isSendingXMLInProgress = false;
            }

            #endregion
            return result;
        }

        private void GetLogAV_SLCompleted(object sender, ASP.AspManager.GetLogAV_SLCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Builds a document with Root as the outer element, a Properties block of system,
        /// registration and last-scan details, and then the caller's body inserted verbatim. Any
        /// exception while building falls back to returning sXMLContent unchanged.
        /// </summary>
        private string BuildScanLogXml(string sXMLContent, bool bScanAborted = false)
        {
            try
            {
                //retrieving basic system information
                string sSystemInfo = oUtils.GetSystemInfo;
                string sRegKey = cGlobal.cRegDetails.Key;

                StringWriter stringWriter = new StringWriter(new StringBuilder());
                // UTF8Encoding(false) omits the byte-order mark, so the decoded string starts
                // directly with the XML declaration and not with an invisible BOM character.
                UTF8Encoding utf8Encoding = new UTF8Encoding(false);
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = utf8Encoding;
                string sXML = string.Empty;
                using (var memoryStream = new MemoryStream())
                {
                    using (XmlWriter writer = XmlWriter.Create(memoryStream, settings))
                    {
                        // Passing true adds standalone="yes" to the XML declaration.
                        writer.WriteStartDocument(true);
                        cLastScanLogDetails logDetails = cGlobal.oScanSettings.ShowLastScanLogDetails();
                        writer.WriteStartElement("Root");
                        writer.WriteStartElement("Properties");
                        // hh:mmtt gives 12-hour time with the current culture's AM/PM designator,
                        // and '/' becomes the culture's date separator, so the text varies by
                        // machine locale.
                        writer.WriteElementString("Scanat", DateTime.Now.ToString("MM/dd/yyyy hh:mmtt"));
                        writer.WriteElementString("RegKey", sRegKey);
                        // Written as "True" for an unregistered key and "False" for a registered
                        // one.
                        writer.WriteElementString("IsUnregistered", (!cGlobal.cRegDetails.IsRegistered).ToString());
                        writer.WriteElementString("SystemInfo", sSystemInfo);
                        // Combines the OS name, the platform bitness and the OS version string,
                        // for example "<name> (x64) <version string>".
                        writer.WriteElementString("Encoding", string.Format("{0} ({1}) {2}", OSInfo.Name,
                            ((cWin32APIs.GetPlatform() == cEnums.Platform.X64) ? "x64" : "x86"), Environment.OSVersion.VersionString));
                        writer.WriteElementString("DatabaseVersion", cGlobal.DATABASE_VERSION.ToString());
                        writer.WriteElementString("ScanType", cGlobal.oCurrentScan.ScanType.ToString());
                        writer.WriteElementString("TimeElapsed", logDetails.TimeElapsed);
                        writer.WriteElementString("ObjectsScanned", logDetails.ObjectScanned.ToString());
                        writer.WriteElementString("FoundItems", logDetails.FoundItem.ToString());
                        writer.WriteElementString("CultureInfo", CultureInfo.CurrentCulture.EnglishName);
                        // Convert.ToInt16 on a bool yields 1 or 0, so the element holds "1" for an
                        // aborted scan and "0" otherwise.
                        writer.WriteElementString("ScanAborted", Convert.ToInt16(bScanAborted).ToString());
                        writer.WriteElementString("ScannerName", cGlobal.GetProductNameFromDesc());
                        // The ServicePackNumber element carries the value returned by
                        // GetCompanyName.
                        writer.WriteElementString("ServicePackNumber", cGlobal.GetCompanyName());
                        writer.WriteElementString("EXEVersion", cGlobal.GetApplicationVersion());

                        // Only in this mode does the report list installed antivirus products
                        // found through WMI. An empty list still writes an empty AntiVirus
                        // element.
                        if (cGlobal.IsScanRegistryProduct)
                        {
                            cAntiVirusDetails cAV = new cAntiVirusDetails();

                            List<cAntiVirusDetails.cAntiVirusItem> oAItems = cAV.GetWMIAntiVirus();

                            writer.WriteStartElement("AntiVirus");
                            oAItems.ForEach
                            (
                                x =>
                                {
                                    writer.WriteStartElement("Item");
                                    writer.WriteElementString("Name", x.AntiVirusName);
                                    // The update state is written as its numeric enum value, not
                                    // its name.
                                    writer.WriteElementString("UpToDate", ((int)x.UpdateState).ToString());
                                    writer.WriteEndElement();
                                }
                            );
                            writer.WriteEndElement();

                            oAItems.Clear();
                        }

                        // Closes Properties before the raw body, so the body becomes Root's second
                        // child. WriteRaw inserts the text unchecked, so a malformed body produces
                        // a malformed document.
                        writer.WriteEndElement();
                        writer.WriteRaw(sXMLContent);

                        writer.WriteEndElement();
                        logDetails = null;
                    }
                    // The stream is read only after the using block has disposed the writer.
                    // Disposing flushes the writer's buffered output, so reading earlier could
                    // return a truncated document.
                    sXML = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                }
                return sXML;

            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.Message));
                return sXMLContent;
            }
        }

        /// <summary>
        /// Produces Root with a single Properties block of common tags plus the hardware ID. It
        /// returns an empty string on any failure.
        /// </summary>
        public string CreateActivationDetailsXml()
        {
            try
            {
                StringWriter stringWriter = new StringWriter(new StringBuilder());
                UTF8Encoding utf8Encoding = new UTF8Encoding(false);
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = utf8Encoding;
                string sXML = string.Empty;
                using (var memoryStream = new MemoryStream())
                {
                    XmlWriter writer = XmlWriter.Create(memoryStream, settings);

                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Root");
                    writer.WriteStartElement("Properties");
                    CreateCommonXMLTags(ref writer);
                    // The five hardware-ID parts are joined with hyphens, for example "A-B-C-D-E".
                    writer.WriteElementString("Hwid", string.Format("{0}-{1}-{2}-{3}-{4}",
                        cGlobal.GetHardwareIdPart1(), cGlobal.GetHardwareIdPart2(), cGlobal.GetHardwareIdPart3(), cGlobal.GetHardwareIdPart4(), cGlobal.GetHardwareIdPart5()));
                    writer.WriteEndElement();
                    // Close writes the end tag of the still-open Root and flushes the writer. It
                    // must come before ToArray, or the buffered output would be missing.
                    writer.Close();
                    sXML = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                }
                return sXML;

            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Produces Root containing Properties, with the common tags, email and description,
        /// followed by an Item element that holds the serialized found item.
        /// </summary>
        public string CreateFalsePostiveXml(cFoundItems oItem, String sEmailaddress, String sDescription)
        {
            try
            {
                StringWriter stringWriter = new StringWriter(new StringBuilder());
                UTF8Encoding utf8Encoding = new UTF8Encoding(false);
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = utf8Encoding;
                string sXML = string.Empty;
                using (var memoryStream = new MemoryStream())
                {
                    XmlWriter writer = XmlWriter.Create(memoryStream, settings);
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Root");
                    writer.WriteStartElement("Properties");
                    CreateCommonXMLTags(ref writer);
                    // UrlEncode turns spaces into '+' and '@' into "%40", so "a b@x" is stored as
                    // "a+b%40x". The receiver must URL-decode it.
                    writer.WriteElementString("Email", HttpUtility.UrlEncode(sEmailaddress));
                    writer.WriteElementString("Description", HttpUtility.UrlEncode(sDescription));
                    writer.WriteEndElement();
                    writer.WriteStartElement("Item");
                    // The serialized object has no declaration and no namespace attributes, so it
                    // can sit inside Item as a plain child.
                    writer.WriteRaw(SerializeObjectToXML(oItem));
                    writer.WriteEndElement();
                    writer.Close();
                    sXML = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                }
                return sXML;

            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Produces Root with a Properties block holding the common tags plus URL-encoded email,
        /// description and file path.
        /// </summary>
        public string CreateSubmitSampleXml(string sFileName, String sEmailaddress, String sDescription)
        {
            try
            {
                StringWriter stringWriter = new StringWriter(new StringBuilder());
                UTF8Encoding utf8Encoding = new UTF8Encoding(false);
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = utf8Encoding;

                string sXML = string.Empty;
                using (var memoryStream = new MemoryStream())
                {
                    XmlWriter writer = XmlWriter.Create(memoryStream, settings);
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement("Root");
                    writer.WriteStartElement("Properties");
                    CreateCommonXMLTags(ref writer);
                    writer.WriteElementString("Email", HttpUtility.UrlEncode(sEmailaddress));
                    writer.WriteElementString("Description", HttpUtility.UrlEncode(sDescription));
                    // For example, "C:\a b.exe" is stored as "C%3a%5ca+b.exe".
                    writer.WriteElementString("FilePath", HttpUtility.UrlEncode(sFileName));
                    writer.WriteEndElement();
                    writer.Close();
                    sXML = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                }
                return sXML;

            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes into whatever element the caller has open, so callers open Properties first. If a
        /// value throws, the catch logs it and skips the remaining tags, while the tags already
        /// written stay in the caller's document.
        /// </summary>
        public void CreateCommonXMLTags(ref XmlWriter writer)
        {
            try
            {
                string sSystemInfo = oUtils.GetSystemInfo;
                string sRegKey = cGlobal.cRegDetails.Key;

                writer.WriteElementString("Scanat", DateTime.Now.ToString("MM/dd/yyyy hh:mmtt"));
                writer.WriteElementString("RegKey", sRegKey);
                writer.WriteElementString("SystemInfo", sSystemInfo);
                writer.WriteElementString("CultureInfo", CultureInfo.CurrentCulture.EnglishName);
                writer.WriteElementString("Encoding", string.Format("{0} ({1}) {2}", OSInfo.Name,
                    ((cWin32APIs.GetPlatform() == cEnums.Platform.X64) ? "x64" : "x86"), Environment.OSVersion.VersionString));
                writer.WriteElementString("DatabaseVersion", cGlobal.DATABASE_VERSION.ToString());
                writer.WriteElementString("ScannerName", cGlobal.GetProductNameFromDesc());
                writer.WriteElementString("ServicePackNumber", cGlobal.GetCompanyName());
                writer.WriteElementString("EXEVersion", cGlobal.GetApplicationVersion());
            }
            catch (Exception ex)
            {
                oUtils.WriteToFile(string.Format("Error in {0} : {1} ", this.ToString(), ex.Message));

            }
        }

        /// <summary>
        /// Serializes with no XML declaration and no indentation. The empty namespace mapping stops
        /// the serializer from adding the xsi and xsd declarations. A null item makes GetType
        /// throw, and that exception, like any serialization failure, returns null.
        /// </summary>
        public static String SerializeObjectToXML(object item)
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = false;

                XmlSerializer xmlSerializer = new XmlSerializer(item.GetType());
                StringWriter textWriter = new StringWriter();
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {

                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    ns.Add("", "");
                    xmlSerializer.Serialize(xmlWriter, item, ns);
                    return textWriter.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses its own client and sends the caller's XML compressed but not HTML-encoded. There is
        /// no connectivity check. The call blocks, and any exception yields false with its message,
        /// without writing to the log.
        /// </summary>
        public bool SendFeedback(String UncompressedXML, out String sErrors)
        {
            bool result = false;
            sErrors = string.Empty;
            try
            {
                ASP.AspManager.cAspManager oFeedbackManager = new ASP.AspManager.cAspManager();
                oFeedbackManager.Proxy = cGlobal.oScanSettings.LoadProxySettings();
                oFeedbackManager.Timeout = cGlobal.NetworkConnectivityTimeout;
                result = oFeedbackManager.SendFeedback(cStringCompression.Compress(UncompressedXML), cGlobal.cRegDetails.Key, out sErrors);
            }
            catch (Exception ex)
            {
                sErrors = ex.Message;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Sends a HEAD request, so only status and headers are fetched. True is returned only for
        /// status 200. Error statuses raise WebException, which turns into false.
        /// </summary>
        public bool DoesImageExistRemotely(string uriToImage)
        {
            // Create sits outside the try, so a malformed or unsupported URI throws to the caller
            // instead of returning false.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uriToImage);
            webRequest.Method = "HEAD";

            try
            {
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                {
                    return (webResponse.StatusCode == HttpStatusCode.OK);
                }
            }
            catch (WebException)
            {
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
