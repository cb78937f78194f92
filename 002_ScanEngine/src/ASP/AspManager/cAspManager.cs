using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace ASP.AspManager
{
    /// <summary>
    /// Client of the scan web service: sends scan logs, activation details, false-positive reports,
    /// samples and feedback. Each call is an HTTP POST to Url + "/" + the call's name, with its
    /// arguments as form fields (byte arrays as base64). The answer is
    /// &lt;Response&gt;&lt;Result&gt;true|false&lt;/Result&gt;&lt;sError&gt;...&lt;/sError&gt;&lt;/Response&gt;.
    /// The service hosts can't be had here: the appSettings key "AspManager_Url", when set, names
    /// the service that every call goes to (stubs/aspmanager-server stands in for it); without it
    /// the calls go to Url, which starts at DefaultUrl on this machine.
    /// </summary>
    public class cAspManager
    {
        public const string DefaultUrl = "http://127.0.0.1:8731/AspManager.asmx";

        public cAspManager()
        {
            Url = DefaultUrl;
            Timeout = 100000;
        }

        public string Url { get; set; }

        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Milliseconds to wait for the service's answer.
        /// </summary>
        public int Timeout { get; set; }

        public event GetLogXmlIP_SLCompletedEventHandler GetLogXmlIP_SLCompleted;

        public event GetLogAV_SLCompletedEventHandler GetLogAV_SLCompleted;

        public event GetActivationDetailsCompletedEventHandler GetActivationDetailsCompleted;

        public event ReportFalsePostiveCompletedEventHandler ReportFalsePostiveCompleted;

        public event SubmitSamplesCompletedEventHandler SubmitSamplesCompleted;

        public void GetLogXmlIP_SLAsync(byte[] bLogXml, string sRegKey, bool bIsUnregistered, string sSystemInfo, long lDBSeq, string sError)
        {
            NameValueCollection args = Args("bLogXml", Convert.ToBase64String(bLogXml), "sRegKey", sRegKey, "bIsUnregistered", bIsUnregistered.ToString(), "sSystemInfo", sSystemInfo, "lDBSeq", lDBSeq.ToString(), "sError", sError);
            InvokeAsync("GetLogXmlIP_SL", args, (r, ex, op) => GetLogXmlIP_SLCompleted?.Invoke(this, new GetLogXmlIP_SLCompletedEventArgs(r, ex, false, op)));
        }

        public void GetLogAV_SLAsync(byte[] bLogXml, string sRegKey, bool bIsUnregistered, string sSystemInfo, long lDBSeq, string sError)
        {
            NameValueCollection args = Args("bLogXml", Convert.ToBase64String(bLogXml), "sRegKey", sRegKey, "bIsUnregistered", bIsUnregistered.ToString(), "sSystemInfo", sSystemInfo, "lDBSeq", lDBSeq.ToString(), "sError", sError);
            InvokeAsync("GetLogAV_SL", args, (r, ex, op) => GetLogAV_SLCompleted?.Invoke(this, new GetLogAV_SLCompletedEventArgs(r, ex, false, op)));
        }

        public void GetActivationDetailsAsync(byte[] bXml, string sRegKey, long lDBSeq, string sError)
        {
            NameValueCollection args = Args("bXml", Convert.ToBase64String(bXml), "sRegKey", sRegKey, "lDBSeq", lDBSeq.ToString(), "sError", sError);
            InvokeAsync("GetActivationDetails", args, (r, ex, op) => GetActivationDetailsCompleted?.Invoke(this, new GetActivationDetailsCompletedEventArgs(r, ex, false, op)));
        }

        public bool ReportFalsePostive(byte[] bXml, string sRegKey, long lDBSeq, out string sError)
        {
            object[] results = Invoke("ReportFalsePostive", Args("bXml", Convert.ToBase64String(bXml), "sRegKey", sRegKey, "lDBSeq", lDBSeq.ToString()));
            sError = (string)results[1];
            return (bool)results[0];
        }

        public bool SubmitSamples(byte[] bXml, string sRegKey, byte[] bFile, string sFileName, long lDBSeq, out string sError)
        {
            object[] results = Invoke("SubmitSamples", Args("bXml", Convert.ToBase64String(bXml), "sRegKey", sRegKey, "bFile", Convert.ToBase64String(bFile), "sFileName", sFileName, "lDBSeq", lDBSeq.ToString()));
            sError = (string)results[1];
            return (bool)results[0];
        }

        public bool SendFeedback(byte[] bXml, string sRegKey, out string sError)
        {
            object[] results = Invoke("SendFeedback", Args("bXml", Convert.ToBase64String(bXml), "sRegKey", sRegKey));
            sError = (string)results[1];
            return (bool)results[0];
        }

        private static NameValueCollection Args(params string[] namesAndValues)
        {
            NameValueCollection args = new NameValueCollection();
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                args.Add(namesAndValues[i], namesAndValues[i + 1] ?? string.Empty);
            }
            return args;
        }

        /// <summary>
        /// Posts one call and returns { Result, sError } from the answer. A failed connection or an
        /// HTTP error status throws WebException.
        /// </summary>
        private object[] Invoke(string sMethod, NameValueCollection args)
        {
            string sServiceUrl = ConfigurationManager.AppSettings["AspManager_Url"];
            if (string.IsNullOrEmpty(sServiceUrl))
            {
                sServiceUrl = Url;
            }

            StringBuilder sbBody = new StringBuilder();
            foreach (string sName in args.AllKeys)
            {
                if (sbBody.Length > 0)
                    sbBody.Append('&');
                sbBody.Append(HttpUtility.UrlEncode(sName)).Append('=').Append(HttpUtility.UrlEncode(args[sName], Encoding.UTF8));
            }
            byte[] body = Encoding.UTF8.GetBytes(sbBody.ToString());

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sServiceUrl.TrimEnd('/') + "/" + sMethod);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
            request.ContentLength = body.Length;
            request.Timeout = Timeout;
            request.ReadWriteTimeout = Timeout;
            if (Proxy != null)
                request.Proxy = Proxy;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(body, 0, body.Length);
            }

            XmlDocument xAnswer = new XmlDocument();
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream responseStream = response.GetResponseStream())
            {
                xAnswer.Load(responseStream);
            }
            XmlNode xResult = xAnswer.SelectSingleNode("/Response/Result");
            XmlNode xError = xAnswer.SelectSingleNode("/Response/sError");
            return new object[] { xResult != null && Convert.ToBoolean(xResult.InnerText.Trim()), xError != null ? xError.InnerText : string.Empty };
        }

        /// <summary>
        /// Runs the call on a pool thread and raises the completion on the caller's synchronization
        /// context (the UI thread when called from there), with the error if the call failed.
        /// </summary>
        private void InvokeAsync(string sMethod, NameValueCollection args, Action<object[], Exception, object> raiseCompleted)
        {
            AsyncOperation asyncOp = AsyncOperationManager.CreateOperation(null);
            ThreadPool.QueueUserWorkItem(delegate
            {
                object[] results = null;
                Exception error = null;
                try
                {
                    results = Invoke(sMethod, args);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                asyncOp.PostOperationCompleted(delegate { raiseCompleted(results, error, asyncOp.UserSuppliedState); }, null);
            });
        }
    }
}
