/*
 * Sends an external prescription by picking one of two send paths, and supplies helpers for the
 * SOAP request and the certificate. add_AuthToHeader builds a fresh envelope whose header holds a
 * WS-Security BinarySecurityToken element, then copies the Body of the caller's SOAP message into
 * it. find_certificate_from_fiscal_code copies the authentication certificate into
 * certificatoMdWebService and throws when none is set. SendDematPrescription clears its outputs
 * and lets find_nonSsn decide which path handles the request.
 */
using System;
using System.Text;
using System.Web.Services;
using System.Xml;
using Eu.Teltaza.MilleDemat.Dematica;
using System.Xml.Schema;
using System.IO.Compression;
using Eu.Teltaza.MilleCommons.Beans.Security;
using Eu.Teltaza.MilleDemat.Encryption;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleDemat.SecurityContext;

namespace Eu.Teltaza.MilleDemat
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {

	
		/// <summary>
		/// Stays null until find_certificate_from_fiscal_code assigns it a non-null certificate.
		/// </summary>
		private X509Certificate certificatoMdWebService;
		
		/// <summary>
		/// Returns the combined envelope as a string and logs it. The BinarySecurityToken element
		/// is left empty. WsseNamespace is placed unescaped inside a double-quoted attribute, so it
		/// must not contain a double quote.
		/// </summary>
		private string add_AuthToHeader(string soapBody, string WsseNamespace){	
        var document = new StringBuilder();
        document.AppendLine("<soapenv:Envelope xmlns:soapenv='http://schemas.xmlsoap.org/soap/envelope/'>");
        document.AppendLine("<soapenv:Header xmlns:soapenv='http://schemas.xmlsoap.org/soap/envelope/'>");
        document.AppendLine("    <wsse:Security ");
        document.AppendLine("xmlns:wsse=\"" + WsseNamespace + "\">");
        document.AppendLine("        <wsse:BinarySecurityToken xmlns:DSig=\"http://www.w3.org/2000/09/xmldsig#\" xmlns:U=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\" EncodingType=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary\" ValueType=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3\" U:Id=\"CertId-3927618\">");
        document.AppendLine("        </wsse:BinarySecurityToken>");
        document.AppendLine("    </wsse:Security>");
        document.AppendLine("</soapenv:Header>");
        document.AppendLine("</soapenv:Envelope>");

        XmlDocument domSoapHeader = new XmlDocument();
        // Throws XmlException if WsseNamespace has made the built markup malformed.
        domSoapHeader.LoadXml(document.ToString());

        XmlNamespaceManager manager = new XmlNamespaceManager(domSoapHeader.NameTable);
        manager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
        manager.AddNamespace("env", "http://schemas.xmlsoap.org/soap/envelope/");
        manager.AddNamespace("wsu", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
        manager.AddNamespace("", "http://www.w3.org/2002/12/soap-envelope");
        manager.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");

        // Finds the Header by the soapenv prefix, which the manager maps to the same envelope
        // namespace used in the built string.
        var headerNode = domSoapHeader.CreateNavigator().SelectSingleNode("//soapenv:Envelope/soapenv:Header", manager);

        XmlDocument domSoapRA = new XmlDocument();
        
        

        // soapBody must be well-formed XML, or LoadXml throws before anything is inserted.
        domSoapRA.LoadXml(soapBody);         
        // The XPath matches an Envelope/Body with no namespace or in the SOAP envelope namespace;
        // XPath ignores the empty-prefix mapping added above.
        var contentNodeAux = domSoapRA.CreateNavigator().SelectSingleNode("Envelope/Body | soapenv:Envelope/soapenv:Body",manager);

        // Body comes from another XmlDocument; the navigator InsertAfter copies it into the header
        // document. The Body is placed beside Header, inside Envelope.
        headerNode.InsertAfter(contentNodeAux);       


        // The request is read only after the Body has been inserted, so it includes both Header
        // and Body.
        string xmlRequest = domSoapHeader.InnerXml;
        LogDebug(xmlRequest);

        return xmlRequest;
    }
		
		
        private bool find_certificate_from_fiscal_code()
        { 
            try
            {
                // Holds a marker that says whether utenteCorrente is set, not the fiscal code
                // itself.
                string user_fiscal_code = (utenteCorrente == null) ? "NULL_utenteCorrente" : "NOT_NULL_utenteCorrente";
                LogDebug(" - utenteCorrente.CodiceFiscale: " + user_fiscal_code);
                // Logs the fiscal code only when utenteCorrente is set; the line above has
                // already logged which case applies.
                LogDebug(" - utenteCorrente.CodiceFiscale: " + ((utenteCorrente == null) ? user_fiscal_code : utenteCorrente.CodiceFiscale));

                // Only the logging and this assignment run inside the try; any exception is logged
                // and rethrown unchanged.
                certificatoMdWebService = certificatoAutenticazionePerDemat;
            }
            catch (Exception e)
            {
                LogError(" - find_certificate_from_fiscal_code: ", e);
                throw;
            }
            // This check sits outside the try, so a missing certificate raises DematException
            // without passing through the catch's logging.
            if (certificatoMdWebService == null)
            {
                throw new DematException("Certificato non trovato", "find_certificate_from_fiscal_code: certificato non trovato");
            }           
            // Always returns true when it returns at all; failure is reported only by exception.
            return true;


        }



        protected override Eu.Teltaza.MilleCommons.Beans.ServerResponseStatusType SendDematPrescription(
            string xmlExternalPrescription,
            out string xmlInternalResponse,
            out string notifyMessage,
            out string internalMessage)

        {
            // Out parameters must be assigned before any return, and whichever branch runs assigns
            // them again.
            xmlInternalResponse = string.Empty;
            notifyMessage = string.Empty;
            internalMessage = string.Empty;
            // find_nonSsn decides the path: true goes to SendDematPrescriptionNSSN, false to
            // SendDematPrescriptionSSN.
            if (find_nonSsn())
                return SendDematPrescriptionNSSN(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
            else
                return SendDematPrescriptionSSN(xmlExternalPrescription, out xmlInternalResponse, out notifyMessage, out internalMessage);
        }
    }
}
