/*
 * Cancels a prescription through a SOAP call and returns the service's receipt. annullaPrescritto
 * builds the body, loads the ARSENAL certificate settings for the given region and ASL codes,
 * sends the message with that certificate, and then parses the reply. The body is assembled by
 * hand around an XmlSerializer fragment, with an optional autenticazione block that carries the
 * Assertion field. The reply is checked for a SOAP fault before the result element is found by
 * XPath and deserialized. Url, Timeout and Assertion have to be set on the instance before the
 * call, because the body builder and the send read them.
 */
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Utility.SoapClient;
using GarroRex.AnnullaDematDogeServiceReference;

namespace GarroRex
{
    public class ArsenalAnnullaPrescritto: SoapBaseClient
    {
        #region Members

        private static readonly ILog log = LogManager.GetLogger(typeof(ArsenalAnnullaPrescritto));

        /// <summary>
        /// Raw XML inserted as-is inside the autenticazione element, so it must be a well-formed
        /// fragment; null or empty leaves that element out.
        /// </summary>
        public string Assertion;
        public string Url;
        public int Timeout;

        #endregion

        public ArsenalAnnullaPrescritto(LogExFunction delegateLog, LogFileFunction delegateLogFile) : base(delegateLog, delegateLogFile)
        {
        }

        public AnnullaPrescrittoRicevuta annullaPrescritto(AnnullaPrescrittoRichiesta prescritto, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration)
        {
            string soapResponse = string.Empty;
            string soapMessage = CreateSoapMessageAnnullaPrescritto(prescritto);
            // The boolean from loading the region and ASL settings is handed on to the certificate
            // lookup rather than checked here, so this method goes on to the send whichever way
            // the load went.
            bool bResult = SoapConfigurationManager.LoadConfigurationForGetCertificate("ARSENAL", codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, LogHelper?.DelegateLogFunction);
            X509Certificate2 certificate = SoapConfigurationManager.GetX509Certificate("ARSENAL", "", LogHelper?.DelegateLogFunction, bResult);
            soapResponse = SendSoapMessage(soapMessage, "Nodo3LocalSOAPAction", Url, SoapVersion.SOAP_1_1, Timeout, null, null, certificate, securityMode: true, compressMessage: false);


            // Throw SoapException if fault is set in the response  
            try
            {
                // Parse the response and remove the soap envelope  
                XmlDocument xmlResponse = new XmlDocument();
                xmlResponse.LoadXml(soapResponse);

                // Runs before deserialization, so a fault reply is handled here rather than read
                // as a receipt.
                ThrowSoapFaultException(xmlResponse, LogHelper?.DelegateLogFunction);

                return MostraEsitoAnnullaPrescritto(xmlResponse);
            }
            catch (System.Exception ex)
            {
                // Only parse, fault-check and deserialization errors pass through here and get
                // logged; errors from building or sending the message reach the caller without
                // being logged by this method.
                log.Error(ex);
                throw ex;
            }
        }

        private AnnullaPrescrittoRicevuta MostraEsitoAnnullaPrescritto(XmlDocument xmlResponse)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlResponse.NameTable);
            nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("demat", "http://dogeweb.services.untRgNonRgMMG.teltaza.eu");
            // The path is relative but is evaluated from the document node, so it matches the
            // annullaPrescrittoResponse element directly under Body; the whole element's markup,
            // wrapper included, goes to the serializer.
            XmlNode BodyResults = xmlResponse.SelectSingleNode("soapenv:Envelope/soapenv:Body/demat:annullaPrescrittoResponse", nsmgr);

            XmlSerializer serializer = new XmlSerializer(typeof(AnnullaPrescrittoRicevuta));
            return (AnnullaPrescrittoRicevuta)serializer.Deserialize(new StringReader(BodyResults.OuterXml));
        }


        private string CreateSoapMessageAnnullaPrescritto(AnnullaPrescrittoRichiesta prescritto)
        {
            StringBuilder returnString = new StringBuilder();
            returnString.Append("<annullaPrescritto xmlns=\"http://dogeweb.services.untRgNonRgMMG.teltaza.eu\">");

            if (!string.IsNullOrEmpty(Assertion))
            {
                returnString.Append("<autenticazione xmlns=\"http://dematerializzazione.venetow3.it/xsd\" xsi:type=\"saml:Assertion\" >");
                returnString.Append(Assertion);
                returnString.Append("</autenticazione>");
            }

            returnString.Append("<AnnullaPrescrittoRichiesta>");

            XmlSerializer serializer = new XmlSerializer(typeof(AnnullaPrescrittoRichiesta));
            StringWriter writer = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Without this the serializer would write an XML declaration into the middle of the
            // message, where one is not allowed.
            settings.OmitXmlDeclaration = true;
            XmlWriter xmlWriter = XmlWriter.Create(writer, settings);
            serializer.Serialize(xmlWriter, prescritto);
            string mess = writer.ToString();
            returnString.Append(mess);

            returnString.Append("</AnnullaPrescrittoRichiesta>");
            returnString.Append("</annullaPrescritto>");
            return returnString.ToString();
        }
    }
}
