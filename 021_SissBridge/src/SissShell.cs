/*
 * Sends request text as an HTTP POST to a local endpoint and returns the response body as a
 * string. SissShell reads two timeouts from the registry once, when it is constructed. SendData
 * then picks one timeout by looking for a marker in the message and retries once on a
 * WebException, except for GUI messages. SissHttpAdaptator.Send does the single exchange, logs the
 * request and response, and passes failures back to SendHttp.
 */
using System;
using System.IO;
using System.Net;

using Elvetia.NORVATEC.Contract;
using log4net;
using log4net.Config;
using log4net.Layout;
using log4net.Appender;
using Microsoft.Win32;
namespace Siss.Bridge
{
    public class SissShell : ISissBridge, IDisposable
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(SissShell));

        /// <summary>
        /// Milliseconds, as HttpWebRequest.Timeout expects; used only for messages containing
        /// ICCE.identificaCittadinoGUI.
        /// </summary>
        private int _iGuiTimeout = 90000;   //  90 seconds (default)
        /// <summary>
        /// Used for every other message.
        /// </summary>
        private int _iPrescriptionTimeout = 120000;   // 120 seconds (default)


        public SissShell()
        {
            // A missing key gives a null regkeyProdotto, and a missing value gives a null oValue;
            // either lands in the catch and keeps the defaults. A GUI timeout that was already
            // read stays set if the prescription read then fails.
            try
            {
                RegistryKey regKey = Registry.LocalMachine;
                RegistryKey regkeyProdotto = regKey.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\driver\siss_soap");

                System.Object oValue;
                string sValue;
                int iValue;

                oValue = regkeyProdotto.GetValue("soap_GuiTimeout");
                sValue = oValue.ToString().Trim();
                // A value that is not an integer, such as "90s", is skipped without an exception,
                // so only that timeout keeps its default.
                if (int.TryParse(sValue, out iValue))
                    _iGuiTimeout = iValue;

                oValue = regkeyProdotto.GetValue("soap_PrescriptionTimeout");
                sValue = oValue.ToString().Trim();
                if (int.TryParse(sValue, out iValue))
                    _iPrescriptionTimeout = iValue;
            }
            catch (Exception)
            {
                // uso i valori di default
            }
        }

        public String SendData(String param) {
            return SendHttp(param);
        }

        private string SendHttp(string param)
        {
            string result = string.Empty;
            bool retry = true;
            // The test looks for the marker anywhere in the whole request text, not only in one
            // element.
            int iTimeout = (param.Contains("ICCE.identificaCittadinoGUI") ? _iGuiTimeout : _iPrescriptionTimeout);
            // first starts true only for non-GUI messages, which gives them one retry: the first
            // WebException sets it false and loops, and the second is rethrown. GUI messages
            // rethrow at once, and other exception types are not caught here.
            bool first = !param.Contains("ICCE.identificaCittadinoGUI");

            while (retry == true)
            {
                try
                {
                    result = SissHttpAdaptator.Send("http://127.0.0.1:8000", param, iTimeout);
                    retry = false;
                }
                catch (System.Net.WebException ex)
                {
                    if (first == true)
                    {
                        first = false;
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// The class holds no resources, so disposal does nothing.
        /// </summary>
        public  void Dispose() {}
    }

    class SissHttpAdaptator
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(SissHttpAdaptator));

        public static string Send(string Url, string TextToSend, int Timeout)
        {
            // The full request body is logged at Debug level before sending.
            Logger.Debug("SissHttp REQUEST:\n" + TextToSend);
            HttpWebRequest _request = (HttpWebRequest)WebRequest.Create(Url);
            Logger.Debug("SissHttp REQUEST url :\n" + Url);
            // A null proxy sends directly to the address; KeepAlive false closes the connection
            // after each call.
            _request.Proxy = null;                       
            _request.Timeout = Timeout;
            _request.Method = "POST";
            _request.KeepAlive = false;
            _request.ContentType = "text/xml";
            // WriteLine adds a line terminator after the text.
            using (var writer = new StreamWriter(_request.GetRequestStream()))
                writer.WriteLine(TextToSend);            
            Logger.Debug("SissHttp REQUEST INVIATA " + "\n");
            HttpWebResponse _response = null;
            string _todisp = string.Empty;
            try
            {
                _response = (HttpWebResponse)_request.GetResponse();
            }
            catch (TimeoutException ex)
            {
                Logger.Error(ex.Message);   
                throw ex;
            }
            catch (WebException ex)
            {
                Logger.Error(ex.Message); 
                throw ex;
            }
            catch (Exception ex)
            {
                // Errors not matched above are unwrapped when they wrap a SocketException, so
                // callers see the socket error itself.
                Logger.Error(ex.Message);
                if (ex.InnerException != null && ex.InnerException is System.Net.Sockets.SocketException)
                {                    
                    throw ex.InnerException;
                }
                else
                {                    
                    throw ex;
                }
                    
            }
            try
            {             
                // With no response the method returns the empty string.
                if (_response != null)
                {
                    using (var reader = new StreamReader(_response.GetResponseStream()))
                        _todisp = reader.ReadToEnd();
                    Logger.Debug("SissHttp RESPONSE:\n"+_todisp);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                throw ex;
            }
            return _todisp;
        }

    }
}
