/*
 * Exposes a COM-callable client that runs lot and NRE operations on a remote service over HTTP.
 * Each public operation packs its arguments by position into an RGRegoleFuncProt, serializes it to
 * JSON and passes it to SendAndReceiveHttp. That method builds a URL from the configured host,
 * port, a mode segment and the operation name, then hands it to PostRequest. The JSON reply is
 * deserialized, and its RetValue and rewritten parameter positions become the results. Each
 * operation catches its own failures: it keeps the exception message in lastError and returns an
 * error code, -100, or -1 for the prendiLotto calls, while a success clears lastError. One GUID,
 * made at construction, goes with every request as a cookie.
 */
#region Using directives

using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
#endregion

namespace TeldeMex.Client
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the members of ITeldemexClient; the out
    /// and ref parameters below carry results back to such callers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("TeldeMex.Client.1.0")]
    [ComVisible(true)]
    public class TeldemexClient: ITeldemexClient
    {

        #region Private Members
        private int tcpPort;
        private string ipAddress = string.Empty;
        private string lastError = "";
        /// <summary>
        /// Milliseconds, applied as the HttpWebRequest timeout of every call.
        /// </summary>
        private int timeout = 15000;
        /// <summary>
        /// Created once per instance and sent as cookie CookieX on every request, so all calls from
        /// one instance carry the same value.
        /// </summary>
        private Guid gloablCookie = Guid.Empty;
        #endregion



        /// <summary>
        /// Leaves the host empty, so Configure must be called before any operation.
        /// </summary>
        public TeldemexClient()
        {
            tcpPort = 10083;
            ipAddress = string.Empty;
            lastError = "";
            timeout = 15000;
            gloablCookie = Guid.Empty;

            gloablCookie = Guid.NewGuid();
        }

        /// <summary>
        /// Can be called at any time; later requests use the new host and port. A port of zero or
        /// less drops the port from the URL.
        /// </summary>
        public void Configure(string ipaddress, int port)
        {
            ipAddress = ipaddress;
            tcpPort = port;
        }
        public TeldemexClient(string ipaddress, int port)
        {
            tcpPort = 10083;
            ipAddress = string.Empty;
            lastError = "";
            timeout = 15000;
            gloablCookie = Guid.Empty;

            // Checked before anything is configured, so a missing host fails construction rather
            // than a later call.
            if (string.IsNullOrEmpty(ipaddress))
            {
                throw new ArgumentNullException("ipaddress");
            }

            gloablCookie = Guid.NewGuid();
            try
            {
                Configure(ipaddress, port);
            }
            catch (Exception)
            {
            }
        }

        ~TeldemexClient()
        {
        }

        #region ITeldemexClient members

        public string Path
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public string Name
        {
            get
            {
                return null;
            }
            set
            {

            }
        }


        #region INRE
        /// <summary>
        /// The enum member's name becomes the last URL segment, e.g. AggiungiNreToCache ends the
        /// URL with /POST/AggiungiNreToCache.
        /// </summary>
        private string SendAndReceiveHttp(RPC_LottiNreFunction functionN, String sRequest, string metodo)
        {
            return SendAndReceiveHttp(functionN.ToString(), sRequest, metodo);
        }

        /// <summary>
        /// Sends four positional parameters; the server's code is read from RetValue, not from the
        /// trailing nErr slot, and a null RetValue converts to 0. Any transport, HTTP or JSON
        /// failure yields -100 with the message in lastError.
        /// </summary>
        public void AggiungiNreToCache(string CFMedico, DateTime Data, string nre, out int nErrore)
        {
            int nErr = 0;
            string xmlOut = string.Empty;
            try
            {
                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt prot = new RGRegoleFuncProt();


                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(Data);
                prot.ParametersByRef.Add(nre);
                // The list carries no names, so this order is the only thing that tells the values
                // apart on the wire.
                prot.ParametersByRef.Add(nErr);

                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.AggiungiNreToCache, prote.Serialize(prot), "POST");


                // Replaces the request object with the server's reply; RetValue usually arrives as
                // Int64 after JSON parsing, hence Convert.ToInt32.
                prot = prote.Deserialize(xmlOut);

                nErrore = Convert.ToInt32(prot.RetValue);
                this.lastError = "";

            }
            catch (Exception ex)
            {
                nErrore = -100;
                this.lastError = ex.Message;
            }
        }

        /// <summary>
        /// Same exchange as AggiungiNreToCache, sent under the AggiungiNrcToCache operation name.
        /// </summary>
        public void AggiungiNrcToCache(string CFMedico, DateTime Data, string nre, out int nErrore)
        {
            int nErr = 0;
            string xmlOut = string.Empty;
            try
            {
                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt prot = new RGRegoleFuncProt();


                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(Data);
                prot.ParametersByRef.Add(nre);
                prot.ParametersByRef.Add(nErr);

                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.AggiungiNrcToCache, prote.Serialize(prot), "POST");


                prot = prote.Deserialize(xmlOut);

                nErrore = Convert.ToInt32(prot.RetValue);
                this.lastError = "";

            }
            catch (Exception ex)
            {
                nErrore = -100;
                this.lastError = ex.Message;
            }
        }

        /// <summary>
        /// Nine positional parameters, with MinProtocollo and MaxProtocollo at positions 6 and 7
        /// and a trailing zero; result handling matches AggiungiNreToCache.
        /// </summary>
        public void aggiungiLotto(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, out int nErrore)
        {
            int nErr = 0;
            string xmlOut = string.Empty;
            try
            {
                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt prot = new RGRegoleFuncProt();

                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(Data);
                prot.ParametersByRef.Add(CodRegione);
                prot.ParametersByRef.Add(CodRagLotto);
                prot.ParametersByRef.Add(IdentificativoLotto);
                prot.ParametersByRef.Add(CodLotto);
                prot.ParametersByRef.Add(MinProtocollo);
                prot.ParametersByRef.Add(MaxProtocollo);
                prot.ParametersByRef.Add(nErr);

                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.AggiungiLotto, prote.Serialize(prot), "POST");

                prot = prote.Deserialize(xmlOut);

                nErrore = Convert.ToInt32(prot.RetValue);
                this.lastError = "";
            }
            catch (Exception ex)
            {
                nErrore = -100;
                this.lastError = ex.Message;
            }

        }
        /// <summary>
        /// Identical to aggiungiLotto except for the AggiungiLottoC operation name in the URL.
        /// </summary>
        public void aggiungiLottoC(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, out int nErrore)
        {
            int nErr = 0;
            string xmlOut = string.Empty;
            try
            {
                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt prot = new RGRegoleFuncProt();

                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(Data);
                prot.ParametersByRef.Add(CodRegione);
                prot.ParametersByRef.Add(CodRagLotto);
                prot.ParametersByRef.Add(IdentificativoLotto);
                prot.ParametersByRef.Add(CodLotto);
                prot.ParametersByRef.Add(MinProtocollo);
                prot.ParametersByRef.Add(MaxProtocollo);
                prot.ParametersByRef.Add(nErr);

                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.AggiungiLottoC, prote.Serialize(prot), "POST");

                prot = prote.Deserialize(xmlOut);

                nErrore = Convert.ToInt32(prot.RetValue);
                this.lastError = "";
            }
            catch (Exception ex)
            {
                nErrore = -100;
                this.lastError = ex.Message;
            }

        }
        /// <summary>
        /// Extends the aggiungiLotto parameters with TotNRE, N, Protocollo and NRE before the
        /// trailing zero, thirteen positions in all.
        /// </summary>
        public void AggiungiLottoTrust(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, int TotNRE, int N, int Protocollo, string NRE, out int nErrore)
        {
            int nErr = 0;
            string xmlOut = string.Empty;
            try
            {
                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt prot = new RGRegoleFuncProt();

                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(Data);
                prot.ParametersByRef.Add(CodRegione);
                prot.ParametersByRef.Add(CodRagLotto);
                prot.ParametersByRef.Add(IdentificativoLotto);
                prot.ParametersByRef.Add(CodLotto);
                prot.ParametersByRef.Add(MinProtocollo);
                prot.ParametersByRef.Add(MaxProtocollo);
                prot.ParametersByRef.Add(TotNRE);
                prot.ParametersByRef.Add(N);
                prot.ParametersByRef.Add(Protocollo);
                prot.ParametersByRef.Add(NRE);
                prot.ParametersByRef.Add(nErr);
                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.AggiungiLottoTrust, prote.Serialize(prot), "POST");

                prot = prote.Deserialize(xmlOut);

                nErrore = Convert.ToInt32(prot.RetValue);
                this.lastError = "";
            }
            catch (Exception ex)
            {
                nErrore = -100;
                this.lastError = ex.Message;
            }
        }

        /// <summary>
        /// Same as AggiungiLottoTrust, routed to AggiungiLottoTrustC.
        /// </summary>
        public void AggiungiLottoTrustC(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, int TotNRE, int N, int Protocollo, string NRE, out int nErrore)
        {
            int nErr = 0;
            string xmlOut = string.Empty;
            try
            {
                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt prot = new RGRegoleFuncProt();

                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(Data);
                prot.ParametersByRef.Add(CodRegione);
                prot.ParametersByRef.Add(CodRagLotto);
                prot.ParametersByRef.Add(IdentificativoLotto);
                prot.ParametersByRef.Add(CodLotto);
                prot.ParametersByRef.Add(MinProtocollo);
                prot.ParametersByRef.Add(MaxProtocollo);
                prot.ParametersByRef.Add(TotNRE);
                prot.ParametersByRef.Add(N);
                prot.ParametersByRef.Add(Protocollo);
                prot.ParametersByRef.Add(NRE);
                prot.ParametersByRef.Add(nErr);
                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.AggiungiLottoTrustC, prote.Serialize(prot), "POST");

                prot = prote.Deserialize(xmlOut);

                nErrore = Convert.ToInt32(prot.RetValue);
                this.lastError = "";
            }
            catch (Exception ex)
            {
                nErrore = -100;
                this.lastError = ex.Message;
            }
        }

        /// <summary>
        /// Returns RetValue as a string, with Convert.ToString turning null into an empty string,
        /// and copies reply positions 1, 2 and 3 into the ref outputs. The incoming values of those
        /// ref parameters are not sent. On any failure every output is reset, nErrore becomes -100
        /// and the return is empty.
        /// </summary>
        public string dammiNRE(string CFMedico, ref int nRimaste, ref int nTotali, ref int nErrore)
        {
            int nErr = 0;
            int nrimaste = 0;
            int ntotali = 0;
            string xmlOut = string.Empty;
            try
            {
                RGRegoleFuncProt prot = new RGRegoleFuncProt();
                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(ntotali);
                prot.ParametersByRef.Add(nrimaste);
                prot.ParametersByRef.Add(nErr);
                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.DammiNRE, prote.Serialize(prot), "POST");
                prot = prote.Deserialize(xmlOut);
                xmlOut = Convert.ToString(prot.RetValue);
                // A reply list shorter than four entries throws ArgumentOutOfRangeException here,
                // and the catch then overwrites any output already assigned.
                nRimaste = Convert.ToInt32(prot.ParametersByRef[1]);
                nTotali = Convert.ToInt32(prot.ParametersByRef[2]);
                nErrore = Convert.ToInt32(prot.ParametersByRef[3]);
                this.lastError = "";
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                nRimaste = 0;
                nTotali = 0;
                nErrore = -100;
                return "";
            }
            return xmlOut;
        }

        /// <summary>
        /// Same as dammiNRE under the DammiNRC operation.
        /// </summary>
        public string dammiNRC(string CFMedico, ref int nRimaste, ref int nTotali, ref int nErrore)
        {
            int nErr = 0;
            int nrimaste = 0;
            int ntotali = 0;
            string xmlOut = string.Empty;
            try
            {
                RGRegoleFuncProt prot = new RGRegoleFuncProt();
                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(ntotali);
                prot.ParametersByRef.Add(nrimaste);
                prot.ParametersByRef.Add(nErr);
                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.DammiNRC, prote.Serialize(prot), "POST");
                prot = prote.Deserialize(xmlOut);
                xmlOut = Convert.ToString(prot.RetValue);
                nRimaste = Convert.ToInt32(prot.ParametersByRef[1]);
                nTotali = Convert.ToInt32(prot.ParametersByRef[2]);
                nErrore = Convert.ToInt32(prot.ParametersByRef[3]);
                this.lastError = "";
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                nRimaste = 0;
                nTotali = 0;
                nErrore = -100;
                return "";
            }
            return xmlOut;
        }
        /// <summary>
        /// A local failure message takes priority and is returned without contacting the server.
        /// Only when the last call succeeded and lastError is empty is the server asked, with an
        /// empty body; its raw reply text is returned unparsed.
        /// </summary>
        public string dammiLastError()
        {
            if (!string.IsNullOrEmpty(this.lastError)) return this.lastError;
            try
            {
                // The mode string is only a URL segment; PostRequest always sends an HTTP POST.
                return SendAndReceiveHttp(RPC_LottiNreFunction.DammiLastError, string.Empty, "GET");
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Differs from dammiLastError only in the GETC mode segment of the URL.
        /// </summary>
        public string dammiLastErrorC()
        {
            if (!string.IsNullOrEmpty(this.lastError)) return this.lastError;
            try
            {
                return SendAndReceiveHttp(RPC_LottiNreFunction.DammiLastError, string.Empty, "GETC");
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sends the code as a plain-text body, not JSON, and returns the raw reply. A failure
        /// returns the exception message instead and leaves lastError unchanged.
        /// </summary>
        public string infoErrore(int nErrore)
        {
            try
            {
                return SendAndReceiveHttp(RPC_LottiNreFunction.InfoErrore, nErrore.ToString(), "GET");
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Same as infoErrore with the GETC mode segment.
        /// </summary>
        public string infoErroreC(int nErrore)
        {
            try
            {
                return SendAndReceiveHttp(RPC_LottiNreFunction.InfoErrore, nErrore.ToString(), "GETC");
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Here reply position 1 feeds nErrore and position 2 feeds nRimaste, a layout different
        /// from dammiNRE. On failure nErrore is -100, nRimaste is 0 and the return is empty.
        /// </summary>
        public string infoLotto(string CFMedico, out int nErrore, out int nRimaste)
        {
            try
            {
                int nErr = 0;
                int ntotali = 0;
                string xmlOut = string.Empty;

                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt prot = new RGRegoleFuncProt();

                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(nErr);
                prot.ParametersByRef.Add(ntotali);
                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.InfoLotto, prote.Serialize(prot), "POST");
                prot = prote.Deserialize(xmlOut);

                xmlOut = Convert.ToString(prot.RetValue);
                nErrore = Convert.ToInt32(prot.ParametersByRef[1]);
                nRimaste = Convert.ToInt32(prot.ParametersByRef[2]);
                this.lastError = "";
                return xmlOut;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                nErrore = -100;
                nRimaste = 0;
                return "";
            }
        }
        /// <summary>
        /// Same as infoLotto under InfoLottoC.
        /// </summary>
        public string infoLottoC(string CFMedico, out int nErrore, out int nRimaste)
        {
            try
            {
                int nErr = 0;
                int ntotali = 0;
                string xmlOut = string.Empty;

                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt prot = new RGRegoleFuncProt();

                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(nErr);
                prot.ParametersByRef.Add(ntotali);
                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.InfoLottoC, prote.Serialize(prot), "POST");
                prot = prote.Deserialize(xmlOut);

                xmlOut = Convert.ToString(prot.RetValue);
                nErrore = Convert.ToInt32(prot.ParametersByRef[1]);
                nRimaste = Convert.ToInt32(prot.ParametersByRef[2]);
                this.lastError = "";
                return xmlOut;
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
                nErrore = -100;
                nRimaste = 0;
                return "";
            }
        }

        /// <summary>
        /// Returns RetValue as an int, or -1 when anything fails, with the message in lastError.
        /// The URL and credentials travel as ordinary positions in the JSON body.
        /// </summary>
        public int prendiLottoSAC(string CFMedico, string CodRegione, string IdentificativoLotto, string URL, string User, string pwd)
        {
            try
            {
                RGRegoleFuncProt prot = new RGRegoleFuncProt();

                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(CodRegione);
                prot.ParametersByRef.Add(IdentificativoLotto);
                prot.ParametersByRef.Add(URL);
                prot.ParametersByRef.Add(User);
                prot.ParametersByRef.Add(pwd);

                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                string xmlOut = prote.Serialize(prot);
                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.PrendiLottoSAC, xmlOut, "POST");
                prot = prote.Deserialize(xmlOut);

                return Convert.ToInt32(prot.RetValue);
            }
            catch (Exception ex)
            {
                this.lastError = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Adds a seventh position holding a certificate. An argument of DBNull.Value means none
        /// was supplied and one is looked up by region. Any other value that is not an
        /// X509Certificate2 fails the cast and returns -1.
        /// </summary>
        public int prendiLottoC(string CFMedico, string CodRegione, string IdentificativoLotto, string URL, string User, string pwd, Object SSLClientCertificate)
        {
          

            try
             {
                X509Certificate2 certificateX509 = (SSLClientCertificate == System.DBNull.Value) ?  getCertificateX509(CodRegione) : (X509Certificate2)SSLClientCertificate;
                RGRegoleFuncProt prot = new RGRegoleFuncProt();

                prot.ParametersByRef.Add(CFMedico);
                prot.ParametersByRef.Add(CodRegione);
                prot.ParametersByRef.Add(IdentificativoLotto);
                prot.ParametersByRef.Add(URL);
                prot.ParametersByRef.Add(User);
                prot.ParametersByRef.Add(pwd);
                prot.ParametersByRef.Add(certificateX509);

                RGRegoleFuncProtSerializer prote = new RGRegoleFuncProtSerializer();
                string xmlOut = prote.Serialize(prot);
                xmlOut = SendAndReceiveHttp(RPC_LottiNreFunction.PrendiLottoC, xmlOut, "POST");
                prot = prote.Deserialize(xmlOut);

                return Convert.ToInt32(prot.RetValue);
            }
            catch (Exception ex)
            {
                this.lastError = ex.Message;
                return -1;
            }
        }

        private static X509Certificate2 getCertificateX509(string CodRegione)
        {
            return null;
        }

        public bool usaProxy
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public string proxyUser
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public string proxyPwd
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public string proxyServer
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion
        #endregion

        private string SendAndReceiveHttp(string function, String sRequest, string metodo)
        {
            string retValue = string.Empty;

            try
            {
                string path = "";

                if (!ipAddress.StartsWith("http://"))
                {
                    path += "http://";
                }

                path += ipAddress;

                // A port of 0 or below omits the :port part, so the scheme's default port 80 is
                // used.
                if (tcpPort > 0)
                {
                    path += ":";
                    path += tcpPort.ToString();
                }

                path += "/" + metodo;

                path = path + "/" + function;

                retValue = PostRequest(path, sRequest, timeout);
            }
            catch (TimeoutException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return retValue;
        }

        /// <summary>
        /// Sends sRequest as the body of an HTTP POST to v and returns the whole response body as
        /// text.
        /// </summary>
        private string PostRequest(string v, string sRequest, int timeout)
        {

            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(v);
            // A null proxy sends straight to the host, bypassing any system proxy setting.
            request.Proxy = null;
            request.Timeout = timeout;
            request.Method = "POST";
            request.ContentType = "text/xml;charset=utf-8";
            // A new request has no container, so a fresh one is built each time and CookieX with
            // this instance's GUID is the only cookie sent.
            System.Net.Cookie cookie = new System.Net.Cookie("CookieX", gloablCookie.ToString());
            if (request.CookieContainer == null)
            {
                request.CookieContainer = new System.Net.CookieContainer();
            }
            request.CookieContainer.Add(request.RequestUri, cookie);
            // The body is written and the stream closed before GetResponse; WriteLine also appends
            // a line break after the payload.
            using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
            {
                writer.WriteLine(sRequest);
            }
            // GetResponse throws WebException on timeout and for error statuses; the check below
            // also rejects any status other than 200.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                throw new Exception("Return Error from server: " + response.StatusCode.ToString());
            }
            return new StreamReader(response.GetResponseStream()).ReadToEnd();
        }
    }
}
