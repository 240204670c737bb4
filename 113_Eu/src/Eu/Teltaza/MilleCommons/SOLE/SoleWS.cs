/*
 * Sends prescription XML to the SOLE regional web services as an IPdGateway, and generates SOLE
 * request codes. A send enters through PD_SendMessageWrap, which logs the request and calls
 * PD_SendMessageS or PD_SendMessageA; the two share the same body. That body picks the endpoint
 * from the last three characters of the ASL code through PD_GetWebServiceUrl and a client
 * certificate through Login_WS2. _SendMessage then makes the SOAP call and unpacks status,
 * ackStatus and responseMessage from the reply. Certificates come from the Certificate_*
 * properties when set, otherwise from embedded resources loaded by LoadPkcs12Certificate. Two
 * separate error strings exist: LastError, set when a send throws, and _ErrorText, exposed by
 * PD_GetLastError.
 */
#region using

using Eu.Teltaza.MilleCommons.SOLE.sole2;
using Eu.Teltaza.MilleCommons.Utility;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using PdInterop;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;

#endregion using

namespace Eu.Teltaza.MilleCommons.SOLE
{
    using Eu.Teltaza.MilleCommons.Resources.Properties;

    /// <summary>
    /// Classe di gestione Web Services SOLE
    /// </summary>
    public class SoleWS : IPdGateway
    {
        /// <summary>
        /// Stored by PD_Init; the constructor starts it as an empty string.
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Backing value for PD_GetLastError; PD_SendMessageS and PD_SendMessageA log it when a
        /// send returns a blank result, and it is kept apart from LastError.
        /// </summary>
        private string _ErrorText;

        internal string GetErrorText()
        {
            return _ErrorText;
        }

        internal void SetErrorText(string value)
        {
            _ErrorText = value;
        }

        /// <summary>
        /// When not null, Login_WS2 uses it for service P03 instead of loading the embedded SARC
        /// certificate.
        /// </summary>
        public X509Certificate2 Certificate_SARC { get; set; }

        /// <summary>
        /// When not null, Login_WS2 uses it for service P83 instead of loading the embedded SIRD
        /// certificate.
        /// </summary>
        public X509Certificate2 Certificate_SIRD { get; set; }

        /// <summary>
        /// Used for every service other than P03 and P83, which includes every send through
        /// PD_SendMessageS/A since they call Login_WS2 without a service code.
        /// </summary>
        public X509Certificate2 Certificate_WS { get; set; }

        public int TimeoutPing { get; set; }

        /// <summary>
        /// Timeouts are in milliseconds; _SendMessage gives TimeoutMassiveServices to P03, P51, P52
        /// and P53 and TimeoutRegularServices to all other services.
        /// </summary>
        public int TimeoutRegularServices { get; set; }

        public int TimeoutMassiveServices { get; set; }

        #region Url Web Services

        /// <summary>
        /// One endpoint per ASL code suffix, chosen by PD_GetWebServiceUrl; the constructor sets
        /// defaults and callers may replace them before sending.
        /// </summary>
        public string WsUrl_101 { get; set; }
        public string WsUrl_102 { get; set; }
        public string WsUrl_103 { get; set; }
        public string WsUrl_104 { get; set; }
        public string WsUrl_105 { get; set; }
        public string WsUrl_106 { get; set; }
        public string WsUrl_109 { get; set; }
        public string WsUrl_114 { get; set; }

        #endregion Url Web Services
        /// <summary>
        /// Cleared at the start of each PD_SendMessageA/S call and set to the exception message
        /// when that send throws; read back through GetLastError.
        /// </summary>
        private string LastError;

        #region Public Methods

        /// <summary>
        /// Metodo di acquisizione del LastError dall'oggetto chiamante
        /// </summary>
        /// <returns></returns>
        public string GetLastError()
        {
            return LastError;
        }

        /// <summary>
        /// Metodo di acquisizione del testo di errore dall'oggetto chiamante
        /// </summary>
        /// <returns></returns>
        public string PD_GetLastError()
        {
            return GetErrorText();
        }

        #region Constructor

        public SoleWS()
        {
            ProjectId = string.Empty;
            TimeoutPing = 1000;             //   1.0  secondi
            TimeoutRegularServices = 60000; //  60.0  secondi
            TimeoutMassiveServices = 300000;//   5.0 minuti

            WsUrl_101 = "https://webservices.fse.saluter.it/ws101/v2/sole_service?wsdl";
            WsUrl_102 = "https://webservices.fse.saluter.it/ws102/v2/sole_service?wsdl";
            WsUrl_103 = "https://webservices.fse.saluter.it/ws103/v2/sole_service?wsdl";
            WsUrl_104 = "https://webservices.fse.saluter.it/ws104/v2/sole_service?wsdl";
            WsUrl_105 = "https://webservices.fse.saluter.it/ws105/v2/sole_service?wsdl";
            WsUrl_106 = "https://webservices.fse.saluter.it/ws106/v2/sole_service?wsdl";
            WsUrl_109 = "https://webservices.fse.saluter.it/ws109/v2/sole_service?wsdl";
            WsUrl_114 = "https://webservices.fse.saluter.it/ws114/v2/sole_service?wsdl";
            _cfProject = string.Empty;
            LastError = string.Empty;
        }

        #endregion Constructor

        #region Destructor

        ~SoleWS()
        {
            // PD_Stop has an empty body, so finalization releases nothing.
            PD_Stop();               // Rilascio delle risorse
        }

        #endregion Destructor

        #endregion

        #region Implementazione Interfaccia

        #region Public Methods

        #region Service

        #region PD_Init

        /// <summary>
        /// Only records the project id and always returns true; nothing else is prepared before
        /// sending.
        /// </summary>
        public bool PD_Init(string projectId)
        {
            bool RetVal = true;

            ProjectId = projectId;

            return RetVal;
        }

        #endregion PD_Init

        #region PD_Start

        public bool PD_Start()
        {
            return true;
        }

        #endregion PD_Start

        #region PD_Stop

        public void PD_Stop()
        {
        }

        #endregion PD_Stop

        #endregion Service

        #region PD_GetVersionePorta

        public string PD_GetVersionePorta()
        {
            return "3.5.2.9";
        }

        #endregion PD_GetVersionePorta

        #region PD_GetDemaConfig

        public int PD_GetDemaConfig()
        {
            return 3;
        }

        #endregion PD_GetDemaConfig

        #region PD_GetCodiceSOLE

        /// <summary>
        /// Builds a 16-character code from the ASL code, a random consonant, a random base-34
        /// number and a base-34 timestamp, so two calls differ even within the same tenth of a
        /// second.
        /// </summary>
        public string PD_GetCodiceSOLE(string userAslCode)
        {
            string ret = string.Empty;

            try
            {
                // Any other length, empty included, returns an empty string; a null code throws
                // NullReferenceException, which the catch rethrows.
                if (userAslCode.Length == 3 || userAslCode.Length == 6)
                {
                    string chars = "BCDFGHJKLMNPQRSTVWXYZ";
                    Random rNumber = new Random();

                    // A six-character code such as "080105" contributes only its last three
                    // characters, "105".
                    ret = userAslCode.Length == 3 ? userAslCode : userAslCode.Substring(3);
                    ret += chars[rNumber.Next(chars.Length)];
                    // Next(34^5 - 1) yields 0 to 45,435,422, never more than five base-34 digits,
                    // so PadLeft keeps this part fixed at 5; for example 100 becomes "2Y", then
                    // "0002Y".
                    ret += ToBase34(rNumber.Next(Convert.ToInt32(Math.Pow(34, 5)) - 1)).PadLeft(5, '0');
                    // Tenths of a second since 1970, taken from local time; seven base-34 digits
                    // hold values up to 34^7 - 1 (about 52.5 billion tenths), giving 3+1+5+7 = 16
                    // characters in all.
                    ret += ToBase34(Convert.ToInt64(((DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds) / 100)).PadLeft(7, '0');
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }

        #endregion PD_GetCodiceSOLE

        #region PD_SendMessageWrap

        /// <summary>
        /// Logs request and response under a tag of service plus -SYNC or -ASYNC, never throws, and
        /// on an empty result writes a diagnostic built from status and ackStatus; only ackStatus
        /// 503 changes the returned text.
        /// </summary>
        public string PD_SendMessageWrap(string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription, bool isSynchronous)
        {
            int status   = 0;
            int ackStatus = 0;
            string XMLResult  = string.Empty;
            // When Pedanticon holds non-blank text, that text is returned instead of calling the
            // service and both log tags get a -PEDANTICON suffix.
            string Pedanticon = "";
            bool Pedanticon_c2 = !string.IsNullOrWhiteSpace(Pedanticon);

            MilleUtils.LogRequest(xmlExternalPrescription, servizio + (isSynchronous ? "-SYNC" : "-ASYNC") + (Pedanticon_c2 ? "-PEDANTICON": string.Empty), "3.5.2.x");

            try
            {
                if (Pedanticon_c2 == true)
                {
                    XMLResult = Pedanticon;
                }
                else
                {
                    if (isSynchronous)
                    {
                        // The callee's first out value lands in status and its second in
                        // ackStatus, which _SendMessage fills from the reply's status and
                        // ackStatus elements; a non-connection exception there sets ackStatus to
                        // 503.
                        XMLResult = PD_SendMessageS(out status, out ackStatus, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
                    }
                    else
                    {
                        XMLResult = PD_SendMessageA(out status, out ackStatus, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from URL or certificate selection escape PD_SendMessageS/A and end
                // here, leaving XMLResult empty.
                MilleUtils.LogError("Errore durante l'invio del messaggio: " + e.Message + Environment.NewLine + "Status: " + status.ToString() + Environment.NewLine + "AckStatus: " + ackStatus.ToString() + ".", e, "");
            }

            MilleUtils.LogResponse(XMLResult, servizio + (isSynchronous ? "-SYNC": "-ASYNC") + (Pedanticon_c2 ? "-PEDANTICON" : string.Empty), "3.5.2.x");

            try
            {
                // Only an exactly empty result enters; a null from _SendMessage, when the reply
                // has no responseMessage element, skips this diagnostic and is returned as null.
                if (XMLResult == string.Empty)
                {
                    string msg;

                    switch (ackStatus)
                    {
                        case 200: msg = "Codice ack 200"; break;
                        case 300: msg = "Codice ack 300"; break;
                        case 402: msg = "Codice ack 402"; break;
                        case 500: msg = "Codice ack 500"; break;
                        case 501: msg = "Codice ack 501"; break;
                        case 502: msg = "Codice ack 502"; break;
                        case 503:
                            // Callers receive this readable text instead of an empty string when
                            // the service reports or is treated as unavailable.
                            XMLResult = "Servizio non disponibile";
                            msg = "Codice ack 503";
                            break;
                        case 507: msg = "Codice ack 507"; break;
                        case 508: msg = "Codice ack 508"; break;
                        case 509: msg = "Codice ack 509"; break;
                        case 510: msg = "Codice ack 510"; break;

                        default: msg = "Codice ack non previsto"; break;
                    }

                    msg = "Nessuna risposta dal servizio" + Environment.NewLine + "Status: " + status.ToString() + " - AckStatus: " + ackStatus.ToString() + "." + Environment.NewLine + "Messaggio: " + msg + ".";

                    MilleUtils.LogError("Errore servizio: " + msg, (Exception)null, "");
                }
            }
            catch (Exception e)
            {
                MilleUtils.LogError("Errore nella gestione della risposta: " + e.Message, e, "");
            }

            return XMLResult;
        }

        #endregion PD_SendMessageWrap

        private string _cfProject;

        /// <summary>
        /// Same body as PD_SendMessageS; the isSynchronous flag of PD_SendMessageWrap only decides
        /// which of the two runs and how the log is tagged.
        /// </summary>
        public string PD_SendMessageA(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            LastError = string.Empty;

            isStatusOk = 0;
            status     = 0;

            string XMLResult = string.Empty;
            // URL and certificate are chosen before the try, so their exceptions reach the caller
            // rather than the handler below.
            string url = PD_GetWebServiceUrl(mittenteRegione, mittenteASL);

            X509Certificate2 certificate = Login_WS2(url, mittenteRegione, mittenteASL);

            try
            {
                XMLResult = _SendMessage(out isStatusOk, out status, servizio, mittenteCF, xmlExternalPrescription, url, certificate);
                if (string.IsNullOrWhiteSpace(XMLResult))
                {
                    string error = PD_GetLastError();
                    if (!string.IsNullOrWhiteSpace(error))
                    {
                        MilleUtils.LogError(error, (Exception)null, "");
                    }
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;

                // A connection failure keeps whatever status was parsed; any other exception
                // reports 503 through the second out parameter, which PD_SendMessageWrap turns
                // into "Servizio non disponibile".
                if(!ex.Message.StartsWith("Impossibile connettersi al server remoto"))
                {
                    status = 503;  // Simulo Stato Ritornato : Servizio non disponibile
                    MilleUtils.LogError(ex.Message + " - Servizio non disponibile", ex, "");
                }
                else
                {
                    MilleUtils.LogError(ex.Message, ex, "");
                }
            }

            return XMLResult;
        }

        /// <summary>
        /// Clears LastError, resolves URL and certificate, sends via _SendMessage and maps
        /// exceptions to LastError and status exactly as PD_SendMessageA does.
        /// </summary>
        public string PD_SendMessageS(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            LastError = string.Empty;

            isStatusOk = 0;
            status = 0;

            string XMLResult = string.Empty;
            string url = PD_GetWebServiceUrl(mittenteRegione, mittenteASL);

            X509Certificate2 certificate = Login_WS2(url, mittenteRegione, mittenteASL);

            try
            {
                XMLResult = _SendMessage(out isStatusOk, out status, servizio, mittenteCF, xmlExternalPrescription, url, certificate);
                if (string.IsNullOrWhiteSpace(XMLResult))
                {
                    string error = PD_GetLastError();
                    if (!string.IsNullOrWhiteSpace(error))
                    {
                        MilleUtils.LogError(error, (Exception)null, "");
                    }
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;

                if (!ex.Message.StartsWith("Impossibile connettersi al server remoto"))
                {
                    status = 503;  // Simulo Stato Ritornato : Servizio non disponibile
                    MilleUtils.LogError(ex.Message + " - Servizio non disponibile", ex, "");
                }
                else
                {
                    MilleUtils.LogError(ex.Message, ex, "");
                }
            }

            return XMLResult;
        }

        #region PD_GetWebServiceUrl

        /// <summary>
        /// Matches the last three characters of ASL to a WsUrl_* property; for example "080105"
        /// gives WsUrl_105. An unmatched or null code logs an error and returns an empty string.
        /// </summary>
        public string PD_GetWebServiceUrl(string regione, string ASL)
        {
            // An ASL shorter than three characters makes Substring throw
            // ArgumentOutOfRangeException; a null ASL gives a null code and falls through to the
            // error path.
            string code = ASL?.Substring(ASL.Length - 3);

            switch (code)
            {
                case "101": return WsUrl_101;
                case "102": return WsUrl_102;
                case "103": return WsUrl_103;
                case "104": return WsUrl_104;
                case "105": return WsUrl_105;
                case "106": return WsUrl_106;
                case "109": return WsUrl_109;
                case "114": return WsUrl_114;
            }

            MilleUtils.LogError("Codice ASL non gestito: " + code + ".", (Exception)null, "");
            return string.Empty;
        }

        #endregion PD_GetWebServiceUrl

        #region PD_GetWebServiceCertificatePEM

        /// <summary>
        /// Returns the certificate chosen for this service as PEM text: a CERTIFICATE block
        /// followed by its private key, so P03 and P83 yield the SARC and SIRD certificates here.
        /// </summary>
        public string PD_GetWebServiceCertificatePEM(string servizio, string regione, string ASL)
        {
            string url = PD_GetWebServiceUrl(regione, ASL);
            X509Certificate2 cert = Login_WS2(url, regione, ASL, servizio);

            StringBuilder sbPem = new StringBuilder();
            sbPem.AppendLine("-----BEGIN CERTIFICATE-----");
            // InsertLineBreaks wraps the base64 of the DER bytes every 76 characters, as PEM
            // expects.
            sbPem.AppendLine(Convert.ToBase64String(cert.Export(X509ContentType.Cert), Base64FormattingOptions.InsertLineBreaks));
            sbPem.AppendLine("-----END CERTIFICATE-----");

            // The private key must be an RSACryptoServiceProvider; any other key type makes this
            // cast throw InvalidCastException.
            System.Security.Cryptography.RSACryptoServiceProvider rsaPrivate = (System.Security.Cryptography.RSACryptoServiceProvider)cert.PrivateKey;
            Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair kp = DotNetUtilities.GetRsaKeyPair((System.Security.Cryptography.RSA)rsaPrivate);
            // The StringWriter writes into sbPem itself, so the key block is appended right after
            // the certificate block.
            using (StringWriter sw = new StringWriter(sbPem))
            {
                PemWriter writer = new PemWriter(sw);
                writer.WriteObject(kp.Private);
                sw.Flush();
            }

            return sbPem.ToString();
        }

        #endregion PD_GetWebServiceCertificatePEM

        #endregion Public Methods

        #region Private Methods

        #region Login_WS2

        /// <summary>
        /// Picks the certificate for the service: a set Certificate_SARC, Certificate_SIRD or
        /// Certificate_WS property wins, otherwise the embedded password and PKCS#12 resources for
        /// test or production are loaded.
        /// </summary>
        private X509Certificate2 Login_WS2(string url, string mittenteRegione, string mittenteASL, string servizio = "")
        {
            string code = mittenteASL?.Substring(mittenteASL.Length - 3);

            // Test resources are chosen only when the URL names the test host; an empty URL from
            // an unknown ASL selects production.
            bool IsTEST = url.Contains("easysole-test.crs4.it");

            X509Certificate2 cert;

            if (servizio == "P03")
            {
                if (Certificate_SARC != null)
                {
                    cert = Certificate_SARC;
                }
                else
                {
                    byte[] arrByte_Cert = IsTEST ? Resources.sole_cert_TEST_SARC_DAT : Resources.sole_cert_PROD_SARC_DAT;
                    byte[] arrByte_RootCert = IsTEST ? Resources.sole_cert_TEST_SARC_P12 : Resources.sole_cert_PROD_SARC_P12;

                    cert = LoadPkcs12Certificate(arrByte_Cert, arrByte_RootCert);
                }
            }
            else if (servizio == "P83")
            {
                if (Certificate_SIRD != null)
                {
                    cert = Certificate_SIRD;
                }
                else
                {
                    byte[] arrByte_Cert = IsTEST ? Resources.sole_cert_TEST_SIRD_DAT : Resources.sole_cert_PROD_SIRD_DAT;
                    byte[] arrByte_RootCert = IsTEST ? Resources.sole_cert_TEST_SIRD_P12 : Resources.sole_cert_PROD_SIRD_P12;

                    cert = LoadPkcs12Certificate(arrByte_Cert, arrByte_RootCert);
                }
            }
            else
            {
                if (Certificate_WS != null)
                {
                    cert = Certificate_WS;
                }
                else
                {
                    byte[] arrByte_Cert = IsTEST ? Resources.sole_cert_TEST_WS_DAT : Resources.sole_cert_PROD_WS_DAT;
                    byte[] arrByte_RootCert = IsTEST ? Resources.sole_cert_TEST_WS_P12 : Resources.sole_cert_PROD_WS1_P12;

                    cert = LoadPkcs12Certificate(arrByte_Cert, arrByte_RootCert);
                }
            }

            return cert;
        }

        #endregion Login_WS2
        
        #region _SendMessage

        /// <summary>
        /// Makes the SOAP sendMessage call with the client certificate and unpacks the XML reply;
        /// on success status and ackStatus come from the reply's elements of those names.
        /// </summary>
        private string _SendMessage(out int status, out int ackStatus, string servizio, string mittenteCF, string xmlExternalPrescription, string url, X509Certificate2 certificate)
        {
            status    = 0;
            ackStatus = 0;

            string XMLResult = string.Empty;

            try
            {
                // These ServicePointManager settings are process-wide and are reset on every call;
                // they accept a server certificate only when there are no SSL policy errors and
                // force TLS 1.2.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (o, cert, chain, errors) => errors == SslPolicyErrors.None;
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                soleService sole_Service= new soleService();
                sole_Service.Url        = url;
                sole_Service.Timeout    = new string[] { "P03", "P51", "P52", "P53" }.Contains(servizio) ? TimeoutMassiveServices : TimeoutRegularServices;

                soleService service     = sole_Service;
                service.ClientCertificates.Add(certificate);
                
                XMLResult               = service.sendMessage(servizio, mittenteCF, xmlExternalPrescription, null, null);
                XDocument doc           = XDocument.Parse(XMLResult);

                // TryParse writes 0 when the element is missing or not a number.
                int.TryParse(doc.Descendants("status").FirstOrDefault()?.Value, out status);
                int.TryParse(doc.Descendants("ackStatus").FirstOrDefault()?.Value, out ackStatus);
                // Evaluates to null when the reply has no responseMessage element; XDocument.Parse
                // above throws when the reply is not XML.
                XMLResult = doc.Descendants("responseMessage").FirstOrDefault()?.Value;
            }
            catch (Exception exc)
            {
                throw exc;
            }

            return XMLResult;
        }

        #endregion _SendMessage

        #region ToBase34

        /// <summary>
        /// Uses the digits and the letters but I and O as its 34 digits, most significant first. Zero gives a single "0".
        /// </summary>
        private static string ToBase34(long number)
        {
            string ret = string.Empty;
            // Digits come from the absolute value and the sign is added at the end; Math.Abs
            // throws OverflowException for long.MinValue.
            long absval = Math.Abs(number);

            // The do-while emits at least one digit, so zero gives "0"; digits are prepended, so
            // 35 yields remainder 1 twice and reads "11".
            do
            {
                int rem = (int)(absval % 34);
                absval /= 34;
                ret = string.Format("{0}{1}", ("0123456789ABCDEFGHJKLMNPQRSTUVWXYZ"[rem]), ret);
            } while (absval != 0);

            if (number < 0)
            {
                ret = "-" + ret;
            }

            return ret;
        }

        #endregion ToBase34

        #region LoadPkcs12Certificate

        /// <summary>
        /// Decodes the first array as a UTF-8 password and opens the second array as PKCS#12 data
        /// with it.
        /// </summary>
        internal static X509Certificate2 LoadPkcs12Certificate(byte[] arrByte_Cert, byte[] arrByte_RootCert)
        {
            string pass = System.Text.Encoding.UTF8.GetString(arrByte_Cert);

            // Exportable lets the private key parameters be read later, as
            // PD_GetWebServiceCertificatePEM does; MachineKeySet and PersistKeySet keep the key in
            // the machine key store.
            X509Certificate2 cert = new X509Certificate2(arrByte_RootCert, pass, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            if (cert == null)
                throw new Exception("Certificate_not_valid");

            return cert;
        }

        #endregion LoadPkcs12Certificate

        #region FindCertificateBySerial

        /// <summary>
        /// Searches the local machine's personal store by serial number, including invalid
        /// certificates, and returns the first match or null when there is none.
        /// </summary>
        internal static X509Certificate2 FindCertificateBySerial(byte[] arrByte_Cert, byte[] arrByte_RootCert)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            
            X509Certificate2Collection certCollection=store.Certificates.Find(X509FindType.FindBySerialNumber, "id_requested", false);
            X509Certificate2 cert = null;
            if(certCollection.Count>0)
            {
                var enumerator=certCollection.GetEnumerator();
                enumerator.MoveNext();
                cert = enumerator.Current;
            }
            
            store.Close();
            
            return cert;
        }

        #endregion FindCertificateBySerial
        #endregion Private Methods

        #endregion Implementazione Interfaccia
    }
}
