using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>The members a region on the national gate replaces (OBDALIN, 126: its own addresses, key and view).</summary>
    public partial class DEMAT_MELSARIX
    {
        /// <summary>The password of credentials that do not log in to the service: nothing can be viewed with them.</summary>
        public const string PASSWORD_NONEEDTOLOGIN = "_NONEEDTOLOGIN";

        protected string g_PROJECT_ID => projectId;

        /// <summary>The service name and file extension of the request/response logs (DematLogManager).</summary>
        protected string logPath => projectId;
        protected string logFileMaxSize = ".xml";

        /// <summary>The demat certificate ("CertificatoDemat", base64), whose key encrypts PIN and patient code.</summary>
        protected virtual X509Certificate2 GetCryptoCertificate() =>
            new X509Certificate2(Convert.FromBase64String(responseMetadata.RegionalParameters.GetParameter("CertificatoDemat")));

        protected virtual InvioDematNonSsnServiceReference.demInvioPrescrittoRicettaBianca GetClient_PrescriptionNonSsn()
        {
            var client = new InvioDematNonSsnServiceReference.demInvioPrescrittoRicettaBianca();
            Connect(client, readOnlyMetadata.OPZIONE_MELSARIX_urltest_invio_demat_non_ssn, 8000, s => { });
            return client;
        }

        protected virtual AnnullaDematNonSsnServiceReference.demAnnullaPrescrittoRicettaBianca GetClient_CancellationNonSsn()
        {
            var client = new AnnullaDematNonSsnServiceReference.demAnnullaPrescrittoRicettaBianca();
            Connect(client, readOnlyMetadata.OPZIONE_MELSARIX_urltest_annulla_demat_non_ssn, 20000, s => { });
            return client;
        }

        protected virtual VisualizzaDematNonSsnServiceReference.demVisualizzaPrescrittoRicettaBianca GetClient_VizualizationNonSsn(Credentials cred, X509Certificate2 certificatoAutenticazionePerDemat, string urlVisualizzaDemat)
        {
            var client = new VisualizzaDematNonSsnServiceReference.demVisualizzaPrescrittoRicettaBianca { Url = urlVisualizzaDemat, Timeout = 8000 };
            if (cred != null)
                client.Credentials = new System.Net.NetworkCredential(cred.Username, cred.Password);
            if (certificatoAutenticazionePerDemat != null)
                client.ClientCertificates.Add(certificatoAutenticazionePerDemat);
            return client;
        }
    
        /// <summary>
        /// The state of a sent prescription at the national view service (demVisualizzaPrescritto,
        /// VisualizzaPrescrittoRichiesta: PIN encrypted with the demat key, doctor, NRE); its errors
        /// when the service refuses.
        /// </summary>
        public static string CallVisualizationService(string nre, string nomeProcedura, bool isb3enabled, Credentials cred, string notifMessage, string projectId,
            X509Certificate2 certificatoAutenticazionePerDemat, string urlVisualizzaDemat, LogExFunction logFunction, LogFileFunction logFileFunction, string cfMedico)
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", ns = "http://visualizzaprescrittorichiesta.xsd.dem.sanita.finanze.it";
            var request = new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(ns + "VisualizzaPrescrittoRichiesta",
                new XElement("pinCode", MilleUtils.EncryptBase64((RSACryptoServiceProvider)certificatoAutenticazionePerDemat.PublicKey.Key, cred?.Pincode ?? string.Empty)),
                new XElement("nre", nre), new XElement("cfMedico", string.IsNullOrEmpty(cfMedico) ? cred?.CodiceFiscaleIntestatario : cfMedico))));
            try
            {
                using (var client = new WebClient())
                {
                    if (cred != null)
                        client.Credentials = new NetworkCredential(cred.Username, cred.Password);
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    client.Headers["SOAPAction"] = "http://visualizzaprescritto.wsdl.dem.sanita.finanze.it/VisualizzaPrescritto";
                    logFileFunction?.Invoke(request.ToString(), projectId + "/VisualizzaPrescrittoRichiesta.xml", true);
                    var answer = XDocument.Parse(client.UploadString(urlVisualizzaDemat, request.ToString()));
                    logFileFunction?.Invoke(answer.ToString(), projectId + "/VisualizzaPrescrittoRicevuta.xml", true);
                    Func<string, string> get = name => answer.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
                    if (get("codEsitoVisualizzazione") == "0000" || get("codEsitoVisualizzazione") == "0")
                        return "Prescrizione in stato: " + Environment.NewLine + get("statoProcesso");
                    return string.Join(Environment.NewLine, answer.Descendants().Where(e => e.Name.LocalName == "ErroreRicetta")
                        .Select(e => e.Elements().First(c => c.Name.LocalName == "codEsito").Value + " - " + e.Elements().First(c => c.Name.LocalName == "esito").Value));
                }
            }
            catch (Exception e)
            {
                logFunction?.Invoke("errore visualizzazione demat: " + e.Message, LogLevel.Error, nameof(CallVisualizationService), e);
                return notifMessage;
            }
        }
    }
}
