using System;
using System.IO;
using System.Text;
using System.Xml;
using Eu.Teltaza.X1V1Gateway.Resources;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Classe di utility per il reperimento di informazioni dal messaggio HL7
    /// </summary>        
    internal static class SoapHelper
    {        
        /// <summary>
        /// Formatta un messaggio SOAP
        /// </summary>
        /// <param name="operationType">Tipo di operazione da compiere</param>
        /// <param name="wsaAction">WsaAction relativo al tipo di operazione da compiere</param>
        /// <param name="hl7Message">Messaggio HL7 convertito in Base64</param>
        /// <param name="useSecurity">Specifica se utilizzare o meno il Token di sicurezza AD1.0 PDQSupplier Security</param>
        /// <param name="iiaActorCode">Codice attore da ragione sociale per cui si vuole interagire con l'Anagrafe Unica (IIA)</param>
        /// <param name="soapVersion">Versione di SOAP da utilizzare per la comunicazione</param>
        /// <param name="useFullIIAVersion">Specifica se utilizzare o meno la versione completa di PDQSupplier - attenzione, i server IIA standard non supportano questa proprietà</param>
        /// <returns>Messaggio SOAP Base64</returns>
        public static string CreateSoapMessage(PatientManager_OperationType operationType, string wsaAction, string hl7Message, Boolean useSecurity, string iiaActorCode, SoapVersion soapVersion, Boolean useFullIIAVersion)
        {
            // Starts empty so that a failure inside the try never leaves an unset value; on
            // success it holds the full envelope.
            String soapRawMessage = String.Empty;

            try
            {
                //--- Variabili locali
                //
                soapRawMessage = string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                                "<soap:Envelope xmlns:soap=\"{0}\" xmlns:wsa=\"{1}\">" +
                                                "\t<soap:Header>" +
                                                "\t\t<wsa:Action>{2}</wsa:Action>" +
                                                "<wsa:To>PLACEHOLDER_HEADER_TO</wsa:To>" +
                                                "<wsa:MessageID>PLACEHOLDER_MESSAGEUUID</wsa:MessageID>" +
                                                "\t\tPLACEHOLDER_SECURITYHEADERSECTION" +
                                                "\t</soap:Header>" +
                                                "\t<soap:Body>" +
                                                "\t\tPLACEHOLDER_BODY" +
                                                "\t</soap:Body></soap:Envelope>", (soapVersion == SoapVersion.SOAP11 ? @"http://schemas.xmlsoap.org/soap/envelope/" : @"http://www.w3.org/2003/05/soap-envelope"), (useSecurity ? @"http://schemas.xmlsoap.org/ws/2004/08/addressing" : @"http://server.service.tx.wgs"), wsaAction);

                //--- Costruzione Body
                //
                //Servizio da invocare
                string serviceToExec = String.Empty;
                // Only Select depends on useFullIIAVersion. Any other enum value throws, so a new
                // operation type needs its own case here and in GetHl7Response.
                switch (operationType)
                {
                    case PatientManager_OperationType.Select:
                        serviceToExec = (useFullIIAVersion ? @"serviceSearchFull" : @"serviceSearch");
                        break;
                    case PatientManager_OperationType.Insert:
                        serviceToExec = @"serviceInsert";
                        break;
                    case PatientManager_OperationType.Update:
                        serviceToExec = @"serviceUpdate";
                        break;
                    case PatientManager_OperationType.Merge:
                        serviceToExec = @"serviceMerge";
                        break;
                    default:
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "E` stata specificato una direttiva diversa da SELECT, INSERT, UPDATE, MERGE");
                }

                // The HL7 text is UTF-8 encoded and then Base64 encoded, so its markup never
                // reaches the envelope. iiaActorCode is inserted as it stands, with no XML
                // escaping.
                string messageBody = string.Format("<{0} xmlns=\"http://server.service.tx.wgs\">" +
                                                            "\t<codiceAttore>{1}</codiceAttore>" +
                                                            "\t<src>{2}</src>" +
                                                        "</{0}>", serviceToExec, iiaActorCode, Convert.ToBase64String(Encoding.UTF8.GetBytes(hl7Message)));

                // Only the body placeholder is filled in; the other PLACEHOLDER_ tokens stay in
                // the returned string.
                soapRawMessage = soapRawMessage.Replace("PLACEHOLDER_BODY", messageBody);
            }
            catch (X1V1GatewayException)
            {
                // Gateway exceptions, such as the unknown-operation one, pass through unchanged;
                // any other failure is wrapped as a generic error.
                throw;
            }
            catch (Exception)
            {
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, X1V1GatewayLangResources.GENERIC_ERROR + "  (CreateHl7Message)");
            }

            return soapRawMessage;
        }

        /// <summary>
        /// Restituisce il messaggio di risposta (formato HL7) isolandolo dal messaggio SOAP
        /// </summary>
        /// <param name="soapMessage">Messaggio SOAP di risposta</param>
        /// <param name="operationType">Tipo di operazione compiuta</param>
        /// <returns>Messaggio HL7 di risposta</returns>
        public static string GetHl7Response(string soapMessage, PatientManager_OperationType operationType)
        {
            // Reverses CreateSoapMessage: it walks down to the Return element for the operation
            // and Base64-decodes its text as UTF-8.
            StringReader soapReader = new StringReader(soapMessage);

            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.ConformanceLevel = ConformanceLevel.Document;
            xmlSettings.IgnoreWhitespace = true;
            xmlSettings.IgnoreComments = true;
            xmlSettings.IgnoreProcessingInstructions = true;                        

            using (XmlReader xmlReader = XmlReader.Create(soapReader, xmlSettings))
            {                                
                // Both the SOAP 1.1 and the SOAP 1.2 envelope namespaces are matched here; Body
                // is then looked up in the namespace the Envelope uses.
                if (!ReadToSoapEnvelope(xmlReader)) //Envelope - nodo padre della busta SOAP
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag Envelope mancante");

                if (!xmlReader.ReadToDescendant("Body", xmlReader.NamespaceURI)) //Body - nodo dove inizia la risposta HL7
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag Body mancante");

                // Each ReadToDescendant goes one level deeper, so the Response element must sit
                // under Body and the Return element under Response. An operation type with no case
                // leaves the reader on Body.
                switch (operationType)
                {
                    case PatientManager_OperationType.Select:
                        if (!xmlReader.ReadToDescendant("serviceSearchResponse"))
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag serviceSearchResponse mancante");
                        if (!xmlReader.ReadToDescendant("serviceSearchReturn"))
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag serviceSearchReturn mancante");

                        break;
                    case PatientManager_OperationType.Insert:
                        if (!xmlReader.ReadToDescendant("serviceInsertResponse"))
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag serviceInsertResponse mancante");
                        if (!xmlReader.ReadToDescendant("serviceInsertReturn"))
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag serviceInsertReturn mancante");

                        break;
                    case PatientManager_OperationType.Update:
                        if (!xmlReader.ReadToDescendant("serviceUpdateResponse"))
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag serviceUpdateResponse mancante");
                        if (!xmlReader.ReadToDescendant("serviceUpdateReturn"))
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag serviceUpdateReturn mancante");

                        break;
                    case PatientManager_OperationType.Merge:
                        if (!xmlReader.ReadToDescendant("serviceMergeResponse"))
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag serviceMergeResponse mancante");
                        if (!xmlReader.ReadToDescendant("serviceMergeReturn"))
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "tag serviceMergeReturn mancante");

                        break;
                }

                //Legge il messaggio di rispota HL7
                string hl7Response = xmlReader.ReadElementContentAsString();

                // An empty or missing return value is rejected before decoding. The message names
                // serviceSearchReturn for every operation type.
                if (string.IsNullOrEmpty(hl7Response))
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "elemento serviceSearchReturn vuoto (risposta base64 mancante)");

                // Invalid Base64 throws a FormatException from here; it is not wrapped in a
                // gateway exception.
                return Encoding.UTF8.GetString(Convert.FromBase64String(hl7Response));
            }
        }

        private static bool ReadToSoapEnvelope(XmlReader xmlReader)
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "Envelope" &&
                    (xmlReader.NamespaceURI == "http://schemas.xmlsoap.org/soap/envelope/" || xmlReader.NamespaceURI == "http://www.w3.org/2003/05/soap-envelope"))
                    return true;
            }
            return false;
        }
    }        
}
