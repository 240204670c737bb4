using System;
using System.Xml;
using System.IO;
using System.Text;
using Eu.Teltaza.BrisaRex.Resources;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Classe di utility contenente funzioni di supporto per la gestione
    /// della busta SOAP applicativa.
    /// </summary>
    internal static class SoapHelper
    {
        /// <summary>Costruisce la busta SOAP.</summary>
        /// 
        /// <param name="operationType">Tipo di operazione invocata</param>
        /// <param name="wsaAction">Valore dell'action nell'header xml dell'operazione richiesta.
        /// Parametro presente quando la versione del protocollo SOAP è la 1.2.</param>
        /// <param name="hl7Message">Messaggio HL7 da racchiudere nella busta SOAP</param>
        /// <param name="useSecurity">Se è a true allora l'header SOAP della busta avrà l'elemento di security 
        /// con username e password. In caso contrario no.</param>
        /// <param name="iiaActorCode">Codice utilizzato nell'header 
        /// standard dell'xml del messaggio HL7, nel campo ReceivingApplication
        /// e SendingApplication dell'ApplicationAcknowledgement.</param>
        /// <param name="soapVersion">Versione del protocollo SOAP con cui dovrà essere creata la busta</param>
        /// <param name="useFullIIAVersion">Se true allora nell'xml finale verrà inserita la versione completa
        /// dell'operazione richista. Es.: per la Select la versione sarà "Zeed.PatientManager_Select_QBP_Q21_V03"
        /// In caso da false solamente "Select"</param>
        /// <returns>La stringa contenente la busta SOAP.</returns>
        /// <exception cref="BrisaRexException"/>
        public static String CreateSoapMessage(PatientManager_OperationType operationType,
            String wsaAction,
            String hl7Message,
            Boolean useSecurity,
            String iiaActorCode,
            SoapVersion soapVersion,
            Boolean useFullIIAVersion)
        {
            // Kept empty until the template is built, so nothing partial is returned if an
            // exception is thrown.
            String soapMessage = String.Empty;

            // Internal BrisaRexExceptions pass through unchanged; any other failure, such as a null
            // message in the encoder, becomes a generic BrisaRexException.
            try
            {
                //Template 
                soapMessage = String.Format(@"<soap12:Envelope xmlns:soap12=""http://www.w3.org/2003/05/soap-envelope""  
                                                               xmlns:wsa=""http://www.w3.org/2005/08/addressing""
                                                               xmlns:wsse=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd""
                                                               xmlns:trec=""http://Zeed/IntegrationEngine/Web/Service/TrecWsI"">
                                          <soap12:Header>
                                              {0}{1}
                                          </soap12:Header>
                                          <soap12:Body>
                                          <trec:IIA_Abstract>
                                              <Version>replace-version-string</Version>
                                              <MessageFormat>BASE64</MessageFormat>
                                              <Message>replace-base64-string</Message>
                                          </trec:IIA_Abstract>
                                          </soap12:Body>
                                      </soap12:Envelope>",
                    soapVersion == SoapVersion.Soap11 ? String.Empty : String.Format(@"<wsa:Action soap12:mustUnderstand=""true"">{0}</wsa:Action>", wsaAction), //eventuale wsa
                    useSecurity ? @"<wsse:Security soap12:mustUnderstand=""true"">
                                    <wsse:UsernameToken>
                                        <wsse:Username>Qkup2Ezq2q</wsse:Username>
                                        <wsse:Password>Qkup2Ezq2q</wsse:Password>
                                    </wsse:UsernameToken>
                                  </wsse:Security>" : String.Empty //eventuale security
                    );

                // The action is formatted into the header fragment before the outer template is
                // built; the version placeholder is replaced once the version name is chosen.
                String iiaVersion = string.Empty;
                // Only Select has both a full and a short version name; Insert and Update always
                // use the full name, whatever useFullIIAVersion says.
                switch (operationType)
                {
                    case PatientManager_OperationType.Select:
                        iiaVersion = useFullIIAVersion ? @"Zeed.PatientManager_Select_QBP_Q21_V03" : @"Select";
                        break;
                    case PatientManager_OperationType.Insert:
                        iiaVersion = @"Zeed.PatientManager_Insert";
                        break;
                    case PatientManager_OperationType.Update:
                        iiaVersion = @"Zeed.PatientManager_Update";
                        break;
                    default:
                        // Any operation type without a case here stops envelope creation, because
                        // no version name can be chosen for it.
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Tipo operazione non gestibile dal Gateway");
                }

                // The HL7 text is encoded as UTF-8 before base64, so GetHl7Response must decode
                // the reply with UTF-8 as well.
                String bodySoapMessage = String.Format(@"<zeed:IIARequestMessage xmlns:zeed=""http://Zeed/IntegrationEngine/Web/Service"">
                                                          <zeed:FormVersion>{0}</zeed:FormVersion>
                                                          <zeed:Actor>{1}</zeed:Actor>
                                                          <zeed:IsTestMessage>true</zeed:IsTestMessage>
                                                          <zeed:Data>{2}</zeed:Data>
                                                          <zeed:DataFormat>BASE64</zeed:DataFormat>
                                                        </zeed:IIARequestMessage>", iiaVersion, iiaActorCode, Convert.ToBase64String(Encoding.UTF8.GetBytes(hl7Message)));

                // The literal placeholder must match the template exactly; if the template
                // changes, this replace silently does nothing and the body is never inserted.
                soapMessage = soapMessage.Replace(@"<Version>replace-version-string</Version>", @"<Version>" + iiaVersion + @"</Version>");
                soapMessage = soapMessage.Replace(@"<Message>replace-base64-string</Message>", bodySoapMessage);

                //Fine template
            }
            catch (BrisaRexException)
            {
                // Rethrown as is so the specific message for an unsupported operation type is not
                // replaced by the generic error below.
                throw;
            }
            catch (Exception)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.GENERIC_ERROR + @" durante la creazione della busta SOAP");
            }

            return soapMessage;
        }

        /// <summary>Dalla busta di risposta dell'applicativo del Soggetto Aggregatore
        /// estrae l'hl7 contenuto in base64 e lo decodifica restituendolo come stringa.</summary>
        /// 
        /// <param name="soapMessage">Busta di risposta del Soggetto aggregatore</param>
        /// <param name="operationType">Tipo dell'operazione di risposta</param>
        public static String GetHl7Response(String soapMessage, PatientManager_OperationType operationType)
        {

            //Parser dell'xml arrivato dal soggetto aggregatore
            StringReader sr = new StringReader(soapMessage);
            XmlReaderSettings settings = new XmlReaderSettings();
            // Document conformance makes the reader reject a reply that is only a fragment, so a
            // truncated or malformed envelope fails while reading.
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;

            // Disposing the reader also releases the underlying StringReader.
            using (XmlReader xr = XmlReader.Create(sr, settings))
            {

                // Only the SOAP 1.2 namespace is accepted here; a SOAP 1.1 reply envelope is
                // reported as unrecognised.
                if (!xr.ReadToDescendant(@"Envelope", @"http://www.w3.org/2003/05/soap-envelope"))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Busta di risposta non riconosciuta");
                }

                // Body is searched only inside the Envelope, because ReadToDescendant starts from
                // the current node.
                if (!xr.ReadToDescendant(@"Body", @"http://www.w3.org/2003/05/soap-envelope"))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Body non trovato nella busta di risposta");
                }

                // Each operation expects its own response element name; the Data element is then
                // looked up only inside that element.
                switch (operationType)
                {
                    case PatientManager_OperationType.Select:
                        if (!xr.ReadToDescendant(@"ZeedPatientManager_Select_QBP_Q21_V03_RSP"))
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Non è stata trovata la risposta per la select");
                        }
                        if (!xr.ReadToDescendant(@"Data"))
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Body trovato non valido per la risposta della select");
                        }
                        break;
                    case PatientManager_OperationType.Insert:
                        if (!xr.ReadToDescendant(@"ZeedPatientManager_Insert_ACK"))
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Non è stata trovata la risposta per la insert");
                        }
                        if (!xr.ReadToDescendant(@"Data"))
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Body trovato non valido per la risposta della insert");
                        }
                        break;
                    case PatientManager_OperationType.Update:
                        if (!xr.ReadToDescendant(@"ZeedPatientManager_Update_ACK"))
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Non è stata trovata la risposta per la update");
                        }
                        if (!xr.ReadToDescendant(@"Data"))
                        {
                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Body trovato non valido per la risposta della update");
                        }
                        break;
                }

                // This reads the text of Data and moves the reader past the element; it fails if
                // Data holds child elements instead of plain text.
                String encodedMessage = xr.ReadElementContentAsString();

                // An empty Data element is rejected here so that an empty reply is never decoded
                // as if it were a valid HL7 message.
                if (String.IsNullOrEmpty(encodedMessage))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, @"Messaggio di risposta trovato nella busta di risposta non valido");
                }

                //Dal messaggio di risposta se ne fa il decode dal base64
                return Encoding.UTF8.GetString(Convert.FromBase64String(encodedMessage));

            }
        }


    }
}
