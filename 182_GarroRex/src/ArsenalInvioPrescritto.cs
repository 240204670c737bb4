/*
 * Sends a prescription through a SOAP call and turns the reply into a receipt. invioPrescritto
 * first asks the debug message manager for a forced exchange file for the project id. If one is
 * found, no network call is made and that text is parsed as the reply. Otherwise it sends a forced
 * request text, or failing that one built by CreateSoapMessageInvioPrescritto, using the ARSENAL
 * certificate for the region and ASL. In both paths the reply is checked for KO markers and SOAP
 * faults before the receipt element is deserialized.
 */
using DAO.Millewin;
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Utility.SoapClient;
using GarroRex.InvioDematDogeServiceReference;

namespace GarroRex
{
    public class ArsenalInvioPrescritto : SoapBaseClient
    {
        #region Members

        private static readonly ILog log = LogManager.GetLogger(typeof(ArsenalInvioPrescritto));

        /// <summary>
        /// Unlike the cancel and view clients, this one does not inline the Assertion: it is passed
        /// to the base InsertAuthentication after the body string is complete.
        /// </summary>
        public string Assertion;
        public string Url;
        /// <summary>
        /// Passed to SendSoapMessage unchanged. invioPrescritto overwrites it for the Item3 dispReg
        /// case, and the new value stays on the instance for any later call.
        /// </summary>
        public int Timeout;

        /// <summary>Added: the address used when the region sets none; there is no built-in one, the region's settings give it.</summary>
        public static string DefaultUrl = string.Empty;

        #endregion

        public ArsenalInvioPrescritto(LogExFunction delegateLog, LogFileFunction delegateLogFile) : base(delegateLog, delegateLogFile)
        {
        }

        public InvioPrescrittoRicevuta invioPrescritto(InvioPrescrittoRichiesta prescritto, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, string projectIdForForcedResponse, out string responseMessage)
        {
            // A non-empty result is used as the service reply and skips the whole send branch, so
            // neither certificate loading nor the Timeout change happens.
            responseMessage = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(projectIdForForcedResponse, "_VENETO_OK", true);
            if (string.IsNullOrEmpty(responseMessage))
            {
                // Despite its name this variable holds the request to send: a forced request text
                // if one exists, otherwise the message built from the prescription.
                string soapResponse = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(projectIdForForcedResponse, "_VENETO_OK", false);
                if (string.IsNullOrEmpty(soapResponse))
                {
                    soapResponse = CreateSoapMessageInvioPrescritto(prescritto);
                }

                bool bResult = SoapConfigurationManager.LoadConfigurationForGetCertificate("ARSENAL", codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, LogHelper?.DelegateLogFunction);
                X509Certificate2 certificate = SoapConfigurationManager.GetX509Certificate("ARSENAL", "", LogHelper?.DelegateLogFunction, bResult);

                if (prescritto.dispReg == InvioPrescrittoRichiestaDispReg.Item3)
                { // impegnativa cartacea
                  //nota 120: il timout deve essere impostato a 2 minuti
                    Timeout = 120000;
                }
                responseMessage = SendSoapMessage(soapResponse, "Nodo3LocalSOAPAction", Url, SoapVersion.SOAP_1_1, Timeout, null, null, certificate, securityMode: true, compressMessage: false);
            }
            // The check ignores case and also runs on forced replies, before any XML parsing. A KO
            // marker therefore produces the Nota138 exception rather than a parse or fault error,
            // and because it sits outside the try it is not logged here.
            if (responseMessage.ToLower().Contains("(wrcko)") || responseMessage.ToLower().Contains("wrc_ko"))
            {
                throw new Exception("Nota138");
            }

            // Throw SoapException if fault is set in the response  
            try
            {
                // Parse the response and remove the soap envelope  
                XmlDocument xmlResponse = new XmlDocument();
                string strMessage = null;
                // NUL characters are replaced with spaces only when the literal text [BOM]
                // appears, which keeps the length the same. Otherwise the reply is parsed as
                // received.
                if (responseMessage.Contains("[BOM]"))
                {
                    log.Info("found ByteOrderMask");
                    strMessage = responseMessage.Replace('\0', ' ');
                }
                else
                {
                    strMessage = responseMessage;
                }
                xmlResponse.LoadXml(strMessage);

                ThrowSoapFaultException(xmlResponse, LogHelper?.DelegateLogFunction);

                return EsitoInvioPrescritto(xmlResponse);
            }
            catch (System.Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        private InvioPrescrittoRicevuta EsitoInvioPrescritto(XmlDocument xmlResponse)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlResponse.NameTable);
            nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("demat", "http://dogeweb.services.untRgNonRgMMG.teltaza.eu");
            // An absolute path down to the InvioPrescrittoRicevuta element inside the response
            // wrapper. The serializer gets the service namespace as its default so that it can
            // match this namespaced element.
            XmlNode BodyResults = xmlResponse.SelectSingleNode("/soapenv:Envelope/soapenv:Body/demat:invioPrescrittoResponse/demat:InvioPrescrittoRicevuta", nsmgr);
            XmlSerializer serializer = new XmlSerializer(typeof(InvioPrescrittoRicevuta), "http://dogeweb.services.untRgNonRgMMG.teltaza.eu");
            return (InvioPrescrittoRicevuta)serializer.Deserialize(new StringReader(BodyResults.OuterXml));
        }

        public string CreateSoapMessageInvioPrescritto(InvioPrescrittoRichiesta prescritto)
        {
            StringBuilder returnString = new StringBuilder();
            returnString.Append("<invioPrescritto xmlns=\"http://dogeweb.services.untRgNonRgMMG.teltaza.eu\">");

            returnString.Append("<InvioPrescrittoRichiesta>");
            // The extra type lets the serializer handle descrTestoLiberoNoteType instances found
            // in the request graph where a field is declared with a more general type.
            XmlSerializer serializer = new XmlSerializer(typeof(InvioPrescrittoRichiesta), null, new Type[] { typeof(descrTestoLiberoNoteType) }, null, null);
            StringWriter writer = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter xmlWriter = XmlWriter.Create(writer, settings);
            serializer.Serialize(xmlWriter, prescritto);
            string mess = writer.ToString();
            returnString.Append(mess);
            returnString.Append("</InvioPrescrittoRichiesta>");

            returnString.Append("</invioPrescritto>");

            string returnSoapMessage = returnString.ToString();
            // Authentication is added to the finished string, so the serializer never sees the
            // Assertion. Null or empty skips it and writes only a debug line.
            if (!string.IsNullOrEmpty(Assertion))
            {
                log.Debug("soapAssertion_CDA_Regional: " + Assertion.Length + " chars");
                returnSoapMessage = InsertAuthentication(returnSoapMessage, Assertion);
            }
            else
            {
                log.Debug("found the assertion is null or empty");
            }

            return returnSoapMessage;
        }
    }
}
