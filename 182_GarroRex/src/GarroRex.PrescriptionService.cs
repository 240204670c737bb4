/*
 * Sends one prescription to a regional SOAP service and turns the service's receipt into a status
 * code plus user-facing and internal messages. The flow runs in a fixed order: serialize the
 * external XML into a typed request, set process-wide TLS rules, build the SOAP client with a
 * region-specific URL and timeout, attach a SAML assertion, apply optional proxy settings, send,
 * then branch on the receipt's outcome code. Along the way the method may change the caller's
 * responseMetadata in place: its message log, its dataset version and its regional parameters. One
 * kind of SOAP connection error leads to a single recursive retry, and other exceptions are mapped
 * to statuses by matching text in the exception message.
 */
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using log4net;
using log4net.Config;
using log4net.Core;
using Millewin.Contract.Pharmaceutical;
using Utility;
using Utility.Configurations;
using Utility.SoapClient;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat.Utility;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using TraceExtension;
using System.Security.Cryptography;
using DAO.Millewin.Beans;

using System.Linq;
using Eu.Teltaza.MilleCommons.Session;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using Beans;
using System.Net.Mime;

using Eu.Teltaza.MilleDemat.DataLayer;
using Eu.Teltaza.MilleDemat.BusinessLayer;
using System.Xml.Xsl;
using System.Net.Mail;
using GarroRex.InvioDematDogeServiceReference;
using ICredentials = Eu.Teltaza.MilleCommons.Beans.ICredentials;

namespace GarroRex
{
    public partial class GarroRex
    {
        /// <summary>
        /// Every return path sets all four out parameters. notifyMessage is the text meant for the
        /// user, and internalMessage is the text meant for logs. Only the success branch and the
        /// patient-sheet branch fill xmlInternalResponse from GetXmlInternalResponseEx. On every
        /// other return it is empty, because it starts as String.Empty and is cleared in each error
        /// branch. Token failures and send failures are caught here and returned as a status.
        /// Serialization failures, other token-stage exceptions, proxy failures and non-connection
        /// SOAP client errors are rethrown to the caller.
        /// </summary>
        public static ServerResponseStatusType CallPrescriptionService(string xmlExternalPrescription,
                                VenetoPrescriptionType _prescription_type,
                                ResponseMetadata responseMetadata,
                                ICredentials credentialsWithProxy,
                                string cfIntestatarioCredenzialiSAML,
                                string cfUtenteCorrente,
                                string cfTitolareAssistito,
                                string codiceRegioneForLoadConfiguration,
                                string codiceAslForLoadConfiguration,
                                string codiceOTP,
                                out bool lockCredenziali,
                                out string xmlInternalResponse,
                                out string notifyMessage,
                                out string internalMessage,
                                LogExFunction delegateLog = null, 
                                LogFileFunction delegateLogFile = null,
                                string serviceAudience = null)
        {
            // Declared outside the try blocks so the token error log and the recursive retry at
            // the end can both read the resolved URL.
            string param_service_url = String.Empty;

            log.Debug($"[CallPrescriptionService] Serializzazione XML della prescrizione per l'invio al servizio proprietario...");

            // All three are declared before any try block so the final catch can read them. That
            // catch uses nRequest for the trace file and receivedResponseMessage for the 407 and
            // 404 checks.
            InvioDematDogeServiceReference.InvioPrescrittoRicevuta nRicevuta = null;
            InvioDematDogeServiceReference.InvioPrescrittoRichiesta nRequest = null;
            string receivedResponseMessage = null;

            // ------------------------------------------------------------------------------------------------
            // Deserializzazione dell'object contenuto nel refertoTS (in xml) e creazione dell'xml di invio
            // ------------------------------------------------------------------------------------------------
            lockCredenziali = false;
            // The out parameters get defaults up front. Some early exits then change only what
            // differs; for example, most exception branches leave lockCredenziali false.
            xmlInternalResponse = String.Empty;

            try
            {
                // Serializer combines the external XML, the prescription type, the metadata and
                // the credential PIN into the typed request. If it throws, the error is logged and
                // rethrown, so no TLS settings or network calls happen.
                nRequest = Serializer(xmlExternalPrescription, _prescription_type, responseMetadata, credentialsWithProxy.Pincode);
                log.Debug($"[CallPrescriptionService] Serializzazione XML della prescrizione per l'invio al servizio proprietario completata con successo");
            }
            catch (Exception ex)
            {
                log.Error($"[CallPrescriptionService] Errore durante la Serializzazione XML della prescrizione per l'invio al servizio proprietario [{ex.Message}]");
                throw ex;
            }

            // ------------------------------------------------------------------------------------------------
            // Procediamo con la Trasmissione del Refertoprescrizione
            // ------------------------------------------------------------------------------------------------

            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            // The certificate validation callback set just above accepts a server certificate only
            // when there are no SSL policy errors. The protocol is first set to TLS 1.0, and the
            // |= then adds 1.1 and 1.2, so all three are allowed. Both settings live on
            // ServicePointManager and therefore apply to every later connection in the process,
            // not just this call.
            System.Net.ServicePointManager.SecurityProtocol =
                       SecurityProtocolType.Tls; // .NET 4.0
            System.Net.ServicePointManager.SecurityProtocol |=
                       SecurityProtocolType.Tls11 |
                       SecurityProtocolType.Tls12; // .NET 4.5+

            // The client is given the caller's logging delegates, so any logging it does during
            // the call goes to the same sinks.
            ArsenalInvioPrescritto soap = new ArsenalInvioPrescritto(delegateLog, delegateLogFile);
            // The URL is read per region. A missing or empty value falls back to the client's
            // DefaultUrl.
            param_service_url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(PropertyManager.GENERIC_SERVICE_SECTION, PropertyManager.RESPONSE_SERVICE_URL, codiceRegioneForLoadConfiguration);
            if (String.IsNullOrEmpty(param_service_url))
                param_service_url = ArsenalInvioPrescritto.DefaultUrl;
            soap.Url = param_service_url;
            var param_timeout = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(PropertyManager.GENERIC_SERVICE_SECTION, PropertyManager.RESPONSE_SERVICE_TIMEOUT, codiceRegioneForLoadConfiguration);
            // A regional timeout that is missing or not an integer falls back to 10000. For
            // example, "30000" gives 30000, while "30s" or null gives 10000.
            soap.Timeout = int.TryParse(param_timeout, out int timeout_value) ? timeout_value : 10000;

            // If the token call throws a SoapClientException, the method returns an Error status
            // without sending. Any other exception from the token call is logged and rethrown.
            try
            {
                // The wallet URL is empty and the caller's OTP is passed on. Only the Assertion of
                // the token result is kept on the client.
                soap.Assertion = GetSamlAssertion_VENETO(
                                    param_service_url,
                                    credentialsWithProxy,
                                    cfIntestatarioCredenzialiSAML,
                                    cfUtenteCorrente,
                                    cfTitolareAssistito,
                                 String.Empty,//walletUrl
                                    codiceRegioneForLoadConfiguration,
                                    codiceAslForLoadConfiguration,
                                    codiceOTP,
                                    delegateLog,
                                    delegateLogFile,
                                    serviceAudience
                                    ).Assertion;
                // Only whether an assertion was obtained is logged, never the assertion text
                // itself.
                log.Debug($"[CallPrescriptionService] Generazione Token: {!String.IsNullOrEmpty(soap.Assertion)}");
            }
            catch (Utility.SoapClient.SoapClientException ex)
            {
                log.Error($"[CallPrescriptionService] Errore durante la Generazione del Token, SoapClientException.Message: {ex.Message}");
                // The parameter dump includes the URL, fiscal code and region/ASL codes, to help
                // find which configuration produced the failing token request.
                log.Error(string.Format("[CallPrescriptionService] Parametri - service URL: '{0}' Codice Fiscale MMG: '{1}' codiceRegione: '{2}' codiceASL: '{3}'", param_service_url, cfIntestatarioCredenzialiSAML, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration));

                // Token failures never lock the credentials. Only some of the text-matched
                // failures in the final catch set lockCredenziali.
                lockCredenziali = false;
                xmlInternalResponse = "";

                // Each known token error code maps to a fixed user message. The internal message
                // always carries both the code and the exception text, whichever branch is taken.
                if (ex.Code == c_INVALID_SAML_REQUEST)
                {
                    notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                    internalMessage = $"[CallPrescriptionService] Errore durante la Generazione del Token [{ex.Code}]: " + ex.Message;
                }
                else if (ex.Code == c_EXPIRED_OR_BLOCKED_PASSWORD)
                {
                    notifyMessage = VenetoMessage.MSG_SERV_PASSW_EXPIRED;
                    internalMessage = $"[CallPrescriptionService] Errore durante la Generazione del Token [{ex.Code}]: " + ex.Message;
                }
                else if (ex.Code == c_REVOKED_USER)
                {
                    notifyMessage = VenetoMessage.MSG_SERV_USER_DISABLED;
                    internalMessage = $"[CallPrescriptionService] Errore durante la Generazione del Token [{ex.Code}]: " + ex.Message;
                }
                else if (ex.Code == c_UNEXISTENT_USER)
                {
                    notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                    internalMessage = $"[CallPrescriptionService] Errore durante la Generazione del Token [{ex.Code}]: " + ex.Message;
                }
                else if (ex.Code == c_UNSUSPENDABLE_USER)
                {
                    // This code has no dedicated message and is reported to the user with the
                    // generic error text.
                    notifyMessage = VenetoMessage.MSG_SERV_ERROR_GENERIC;
                    internalMessage = $"[CallPrescriptionService] Errore durante la Generazione del Token [{ex.Code}]: " + ex.Message;
                }
                else if (ex.Code == c_NOT_TS_SERVICE_USER)
                {
                    notifyMessage = VenetoMessage.MSG_SERV_DOC_NON_ABILITATO_INVIO_RICETTA;
                    internalMessage = $"[CallPrescriptionService] Errore durante la Generazione del Token [{ex.Code}]: " + ex.Message;
                }
                else
                {
                    // For an unrecognized code, the raw exception message is shown to the user.
                    notifyMessage = ex.Message;
                    internalMessage = $"[CallPrescriptionService] Errore durante la Generazione del Token [{ex.Code}]: " + ex.Message;
                }

                return ServerResponseStatusType.Error;
            }
            catch (Exception ex)
            {
                log.Error($"[CallPrescriptionService] Errore durante la Generazione del Token, Exception.Message: {ex.Message}");
                log.Error(string.Format("[CallPrescriptionService] Parametri - service URL: '{0}' Codice Fiscale MMG: '{1}' codiceRegione: '{2}' codiceASL: '{3}'", param_service_url, cfIntestatarioCredenzialiSAML, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration));
                throw ex;
            }

            try
            {
                // Proxy host and credentials are copied only when the credentials say a proxy is
                // enabled. Otherwise the client keeps its own proxy defaults.
                if (credentialsWithProxy.ProxyEnabled)
                {

                    soap.ProxyServer = credentialsWithProxy.ProxyServer;
                    soap.ProxyUsername = credentialsWithProxy.ProxyUsername;
                    soap.ProxyPassword = credentialsWithProxy.ProxyPassword;

                }
            }
            catch (Exception ex)
            {
                log.Error($"[CallPrescriptionService] Errore durante la chiamata attraverso il proxy [{ex.Message}]");
                throw;
            }

            try
            {
                // The call returns the parsed receipt and also gives the raw response text through
                // receivedResponseMessage. That raw text is appended to the metadata on success
                // and inspected for HTTP clues if the call throws.
                nRicevuta = soap.invioPrescritto(
                                       nRequest,
                                       codiceRegioneForLoadConfiguration,
                                       codiceAslForLoadConfiguration,
                                       certificateHashThumbPrint,
                                       out receivedResponseMessage
                                   );

                // These start empty so that GetXmlInternalResponseEx always receives strings, even
                // when the receipt carries no communications.
                string idPrescriptionDoge = String.Empty;
                string messageComunicazioni = String.Empty;
                string urlCope = string.Empty;
                string noteNotificheErrori = string.Empty;
                string numeroAutorizzazione = string.Empty;
                string tipoNotificaErrori = string.Empty;

                // This dictionary is filled only when the receipt has a communications list.
                // Otherwise an empty dictionary goes to GetXmlInternalResponseEx.
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                if (nRicevuta.ElencoComunicazioni != null)
                {
                    // Known communication codes go into dedicated variables. Every other code is
                    // collected into messageComunicazioni, which only the inconsistencies branch
                    // later shows.
                    foreach (var item in nRicevuta.ElencoComunicazioni.Comunicazione)
                    {
                        switch (item.codice)
                        {
                            // This code is matched so that it does not fall into the default
                            // branch. Its message is discarded.
                            case VenetoCommunicationCode.RESPONSE_DEMAT_ID:
                                break;
                            case VenetoCommunicationCode.RESPONSE_PAYMENT_URL:
                                // The literal suffix is removed from the message. For example,
                                // `abc|"code":"C1303"` becomes `abc`. The same treatment is
                                // applied to the identifier below with its own suffix.
                                urlCope = item.messaggio.Replace(@"|""code"":""C1303""", string.Empty);
                                break;
                            case VenetoCommunicationCode.RESPONSE_PD_ID:
                                idPrescriptionDoge = item.messaggio.Replace(@"|""code"":""C1301""", string.Empty);
                                break;
                            case VenetoCommunicationCode.RESPONSE_NOTE_NOTIFICA_ERRORE:
                                // These notes are URL-decoded before storing. Only the
                                // inconsistencies branch uses them, writing them into the
                                // metadata's regional parameters.
                                noteNotificheErrori = HttpUtility.UrlDecode(item.messaggio);
                                break;
                            case VenetoCommunicationCode.RESPONSE_NOTE_NOTIFICA_ERRORE_TIPO:
                                tipoNotificaErrori = item.messaggio;
                                break;
                            case VenetoCommunicationCode.RESPONSE_NUMERO_AUTORIZZAZIONE:
                                numeroAutorizzazione = item.messaggio;
                                break;
                            default:
                                // Entries are concatenated as code, newline, then the message
                                // after InsertCRLFInString with 180. No separator is added between
                                // one entry and the next.
                                messageComunicazioni += item.codice + Environment.NewLine + item.messaggio.InsertCRLFInString(180);
                                break;
                        }
                    }

                    // These two keys are added once, after the loop, so the dictionary never
                    // receives a duplicate key. They hold empty strings when the matching codes
                    // were absent.
                    parameters.Add(VenetoParameter.NOTE_NOTIFICA_ERRORE_TIPO, tipoNotificaErrori); 
                    parameters.Add(VenetoParameter.NUMERO_AUTORIZZAZIONE, numeroAutorizzazione);
                }

                // errorCode is never assigned after this point, so both internal-response builds
                // receive an empty error code.
                string errorCode = String.Empty;
                // The outcome code chooses the status. Success gives Ok. Patient-sheet errors give
                // Ok or OkCheckForWarnings. General and MMG errors give
                // OkWithAdditionalProcessing. Inconsistencies give ErrorWithNotes. Validation
                // errors and unknown codes give Error.
                switch (nRicevuta.codEsitoInserimento)
                {
                    case VenetoSendCode.INVIATO_CON_SUCCESSO:

                       
                        internalMessage = String.Empty;
                        notifyMessage = String.Empty;

                        DateTime datetimeInserimento;
                        // The pattern expects seven fractional-second digits and a zone offset. If
                        // parsing fails, TryParseExact leaves datetimeInserimento at
                        // DateTime.MinValue and does not throw.
                        DateTime.TryParseExact(nRicevuta.dataInserimento, "yyyy-MM-ddTHH:mm:ss.fffffffzzz", null, System.Globalization.DateTimeStyles.None, out datetimeInserimento);

                        // The internal response packs the authentication code, NRE, insertion
                        // time, payment URL, prescription identifier and collected parameters into
                        // XML for the caller.
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(
                                                                 nRicevuta.codAutenticazione,
                                                                 nRicevuta.nre,
                                                                 datetimeInserimento,
                                                                 errorCode, 
                                                                 urlCope, 
                                                                 idPrescriptionDoge,
                                                                 parameters);

                        if (responseMetadata != null)
                        {
                            // The raw response is appended with a tag to whatever the metadata
                            // already held. The sent message is replaced by the original external
                            // XML, not the serialized request.
                            responseMetadata.ReceivedResponseMessage = responseMetadata.ReceivedResponseMessage + " | RESPONSE_SERVICE_CALL_RESPONSE: " + receivedResponseMessage + " | ";
                            responseMetadata.SentRequestMessage = xmlExternalPrescription;
                        }

                        return ServerResponseStatusType.Ok;

                    // Patient-sheet errors still count as an accepted send. Each non-success item
                    // becomes one line "code - text", and the status depends on whether any lines
                    // were produced.
                    case VenetoSendCode.ERRORI_SCHEDA_PAZIENTE:                      

                        notifyMessage = string.Empty;

                        foreach (erroreRicettaType item in nRicevuta.ElencoErroriRicette)
                        {
                            // Items carrying the success code are skipped, so they never appear in
                            // the warning text.
                            if (item.codEsito == VenetoSendCode.INVIATO_CON_SUCCESSO)
                                continue;

                            // A deprecated-dataset item is acted on only when the metadata exists
                            // and its version is one of the two listed values. Otherwise the item
                            // is skipped entirely and adds nothing to the message.
                            if (item.codEsito == VenetoSendDetailCode.RESPONSEMETADATA_DATASET_DEPRECATO)
                            {
                                if (responseMetadata == null || (responseMetadata.DataSetVersion != "2.0.0003.000" && responseMetadata.DataSetVersion != "2.0.0004.000"))
                                    continue;

                                // The version is replaced in the caller's metadata, so the caller
                                // can see the new value after this call returns.
                                responseMetadata.DataSetVersion = DEFAULT_PARAMETER_INVOICINGACTIVITYDATASETVERSION;

                                // When the regional prescription type is NPA, it is rewritten to
                                // NPR. The deprecated-dataset item is then still added to the
                                // warning text below.
                                if (responseMetadata != null
                                    && responseMetadata.RegionalParameters != null
                                    && responseMetadata.RegionalParameters.GetParameter(VenetoParameter.TIPO_PRESCRIZIONE).Equals(VenetoPrescrizioneType.NPA.ToString()))
                                {
                                    responseMetadata.RegionalParameters.AddParameter(VenetoParameter.TIPO_PRESCRIZIONE, VenetoPrescrizioneType.NPR.ToString());
                                }
                            }
                          
                            // A newline is placed only between entries. For example, two items
                            // give "A1 - x" + newline + "B2 - y", with no leading newline.
                            notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? string.Empty : Environment.NewLine) + item.codEsito + " - " + item.esito;
                        }

                        internalMessage = notifyMessage;

                        // The same receipt date is parsed again into the variable from the success
                        // case, with the same failure behaviour.
                        DateTime.TryParseExact(nRicevuta.dataInserimento, "yyyy-MM-ddTHH:mm:ss.fffffffzzz", null, System.Globalization.DateTimeStyles.None, out datetimeInserimento);

                        xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(
                                                                 nRicevuta.codAutenticazione,
                                                                 nRicevuta.nre,
                                                                 datetimeInserimento,
                                                                 errorCode,
                                                                 urlCope,
                                                                 idPrescriptionDoge,
                                                                 parameters);

                        if (responseMetadata != null)
                        {
                            // Works like the success case, but the raw response is tagged as an
                            // error, so the metadata log shows which branch produced it.
                            responseMetadata.ReceivedResponseMessage = responseMetadata.ReceivedResponseMessage + " | RESPONSE_SERVICE_ERROR_CONTROLLO_SQL: " + receivedResponseMessage + " | ";
                            responseMetadata.SentRequestMessage = xmlExternalPrescription;
                        }

                        // If every item was skipped, the result is reported as plain Ok. Otherwise
                        // the collected lines make the result OkCheckForWarnings.
                        if (String.IsNullOrEmpty(internalMessage))
                        {
                            return ServerResponseStatusType.Ok;
                        }
                        else
                        {
                            return ServerResponseStatusType.OkCheckForWarnings;
                        }

                    // The user always sees the fixed unreachable/timeout message here. The
                    // receipt's error items go only to internalMessage, and when there are none a
                    // fixed explanatory text is used instead.
                    case VenetoSendCode.ERRORI_GENERALI:
                        
                        notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC;
                        string messageErroriTypeXmlControl = String.Empty;
                        if (nRicevuta.ElencoErroriRicette != null)
                        {
                            foreach (erroreRicettaType item in nRicevuta.ElencoErroriRicette)
                            {
                                messageErroriTypeXmlControl = messageErroriTypeXmlControl + (string.IsNullOrEmpty(notifyMessage) ? String.Empty : Environment.NewLine) + item.codEsito + " - " + item.esito;
                            }
                        }
                        else
                        {
                            messageErroriTypeXmlControl = "Risposta in Errore dal Sistema Centrale - Errore NON RAGGIUNGIBILE esterno - Nessun Dettaglio - [ControlloXML]";
                        }
                        internalMessage = messageErroriTypeXmlControl;
                        xmlInternalResponse = string.Empty;
                        // No internal XML is produced here. The status tells the caller that more
                        // processing is needed rather than reporting a failure.
                        return ServerResponseStatusType.OkWithAdditionalProcessing;

                    // Handled the same way as general errors, but with a different fallback text
                    // that names the physician registry.
                    case VenetoSendCode.ERRORI_MMG:

                        notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT_SAR_SAC;
                        string messageErroriTypeXmlMmg = String.Empty;
                        if (nRicevuta.ElencoErroriRicette != null)
                        {
                            foreach (erroreRicettaType item in nRicevuta.ElencoErroriRicette)
                            {
                                messageErroriTypeXmlMmg = messageErroriTypeXmlMmg + (string.IsNullOrEmpty(notifyMessage) ? String.Empty : Environment.NewLine) + item.codEsito + " - " + item.esito;
                            }
                        }
                        else
                        {
                            messageErroriTypeXmlMmg = "Risposta in Errore dal Sistema Centrale - Errore NON RAGGIUNGIBILE esterno - Nessun Dettaglio - [AnagraficaMedico]";
                        }
                        internalMessage = messageErroriTypeXmlMmg;
                        xmlInternalResponse = string.Empty;
                        return ServerResponseStatusType.OkWithAdditionalProcessing;

                    // This branch builds a detailed user message from three parts: any
                    // unclassified communications, each error item, and its error type.
                    case VenetoSendCode.ERRORI_INCONGRUENZE:

                        notifyMessage = string.Empty;
                        if (!String.IsNullOrEmpty(messageComunicazioni))
                        {
                            notifyMessage = messageComunicazioni;
                        }

                        if (nRicevuta.ElencoErroriRicette != null)
                        {
                            foreach (erroreRicettaType item in nRicevuta.ElencoErroriRicette)
                            {
                                // Items are separated by a blank line, and each shows its code and
                                // text on separate lines.
                                notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? String.Empty : Environment.NewLine + Environment.NewLine) + item.codEsito + Environment.NewLine + item.esito;
                                if (!String.IsNullOrEmpty(item.tipoErrore))
                                {
                                    // The error type is reformatted on the receipt item itself
                                    // before it is appended, so the receipt object is changed in
                                    // place.
                                    item.tipoErrore = item.tipoErrore.InsertCRLFInString(180);
                                    notifyMessage = notifyMessage + Environment.NewLine + Environment.NewLine + item.tipoErrore;
                                }
                            }
                        }
                        else
                        {
                            messageErroriTypeXmlControl = "Risposta in Errore dal Sistema Centrale - Errore NON RAGGIUNGIBILE esterno - Nessun Dettaglio - [AnagraficaMedico]";
                        }

                        // The checklist of things to verify is appended for every prescription
                        // type except PA.
                        if (nRequest.tipoPrescrizione != TipoPrescrizioneEnum.PA)
                        {
                            notifyMessage = notifyMessage + Environment.NewLine + Environment.NewLine
                                     + "Verificare le seguenti informazioni nella finestra di prescrizione:"
                                     + Environment.NewLine + "   - la conferma dei dati dell'assistito, un eventuale errore sul codice fiscale e/o sulla regione di residenza determina il rifiuto della ricetta."
                                     + Environment.NewLine + "   - i prodotti prescritti (a volte la descrizione non è corretta e non rispecchia il prodotto effettivamente prescritto)."
                                     + Environment.NewLine + "   - i campi obbligatori in funzione del prodotto prescritto."
                                     + Environment.NewLine + Environment.NewLine + "Se non si individua la causa dell'errore contattare l'Assistenza Tecnico-Applicativa per la prescrizione attraverso il sistema HdMedico";
                        }

                        internalMessage = notifyMessage;

                        xmlInternalResponse = string.Empty;

                        // The error note is cleared, and the decoded notes collected from the
                        // communications are stored under the code key. Both are written only when
                        // the metadata and its regional parameters exist.
                        if (responseMetadata != null && responseMetadata.RegionalParameters != null)
                        {
                            responseMetadata.RegionalParameters.AddParameter(VenetoParameter.NOTE_NOTIFICA_ERRORE, string.Empty);
                            responseMetadata.RegionalParameters.AddParameter(VenetoParameter.NOTE_NOTIFICA_ERRORE_CODICE, noteNotificheErrori);
                        }

                        return ServerResponseStatusType.ErrorWithNotes;

                    // Validation errors are joined as "code - text" lines, one per item. The same
                    // text goes to both the user and the internal message.
                    case VenetoSendCode.ERRORI_VALIDAZIONE:

                        notifyMessage = string.Empty;
                        foreach (erroreRicettaType item in nRicevuta.ElencoErroriRicette)
                        {
                            notifyMessage = notifyMessage + (string.IsNullOrEmpty(notifyMessage) ? String.Empty : Environment.NewLine) + item.codEsito + " - " + item.esito;
                        }

                        internalMessage = notifyMessage;
                        xmlInternalResponse = string.Empty;
                        return ServerResponseStatusType.Error;

                    default:

                        // The unexpected outcome code is appended to the fixed message so that it
                        // shows up in both outputs.
                        notifyMessage = VenetoMessage.MSG_SERV_NO_INFO_FROM_SERVER + nRicevuta.codEsitoInserimento;
                        internalMessage = notifyMessage;
                        xmlInternalResponse = string.Empty;
                        return ServerResponseStatusType.Error;
                }
            }
            catch (SoapClientException ex)
            {
                log.Error($"[CallPrescriptionService] SoapClientException.Message: {ex.Message}");
                
                // Only a connection error leads to a retry. The retry passes the service URL in
                // place of serviceAudience. If that URL is non-empty, a second connection error in
                // the retried call is rethrown, so there is at most one extra attempt.
                if (ex.Code == "SOAP_CONNECTION_ERROR")
                {
                    if (!String.IsNullOrEmpty(serviceAudience))
                        throw ex;
                    else
                        return CallPrescriptionService(xmlExternalPrescription, _prescription_type, responseMetadata, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, codiceOTP, out lockCredenziali, out xmlInternalResponse, out notifyMessage, out internalMessage, delegateLog, delegateLogFile, param_service_url);
                }
                else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                log.Error($"[CallPrescriptionService] Exception.Message: {ex.Message}");

                #region SEFT - (THE SAVE FILE TRACE)
                // The last request captured by TraceExtension is saved to a trace file before the
                // error is classified. The physician fiscal code and region come from nRequest,
                // which is non-null here because a serialization failure would already have been
                // rethrown.
                var contentFileXml = TraceExtension.TraceExtension.XmlRequest;

                // Creazione File di trace della RequestInternal
                GenerateFile(contentFileXml, Constants.Extension.Suffix_Send_Request, ex, nRequest.cfMedico1, nRequest.codRegione);
                #endregion

                // The lowercased message is tested against known phrases in order, and the first
                // match decides the result. A message containing both "utente sospeso" and
                // "timeout" is therefore treated as a suspension.
                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains("nessun utente trovato"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("utenza scaduta"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_PASSW_EXPIRED;
                        // Expired accounts, suspended users and expired passwords also set
                        // lockCredenziali. Inactive and unknown users do not.
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("utente inattivo"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_USER_DISABLED;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("utente sospeso"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("password scaduta"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_CRED_NOT_VALID;
                        lockCredenziali = true;
                        return ServerResponseStatusType.Error;
                    }

                    if (ex.Message.ToLower().Contains("codute non presente in lista medici - alert logico"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_AUTHENTICATION_ERROR;
                        return ServerResponseStatusType.Error;
                    }

                    // A timeout is treated as an outcome still to be resolved rather than as an
                    // error, the same status the general and MMG branches return.
                    if (ex.Message.ToLower().Contains("timeout"))
                    {
                        internalMessage = ex.Message;
                        notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                        return ServerResponseStatusType.OkWithAdditionalProcessing;
                    }

                    // When the message matched no phrase, the raw response text is checked. A 407
                    // proxy response is treated like a timeout, while the 404 text reports the
                    // server as unreachable.
                    if (!String.IsNullOrEmpty(receivedResponseMessage))
                    {
                        if (receivedResponseMessage.Contains("(407)"))
                        {
                            internalMessage = receivedResponseMessage;
                            notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG_TIMEOUT;
                            return ServerResponseStatusType.OkWithAdditionalProcessing;
                        }
                        
                        if (receivedResponseMessage.Contains("Risposta 404. Impossibile raggiungere il server"))
                        {
                            internalMessage = receivedResponseMessage;
                            notifyMessage = VenetoMessage.MSG_SERV_NON_RAGG;
                            return ServerResponseStatusType.ServerNotReachable;
                        }
                    }
                }

                string detail = String.Empty;
                try 
                {
                    // For an exception that is not a SoapException, the cast throws. The empty
                    // catch swallows that, and detail stays empty.
                    var soapEx = (SoapException) ex;
                    if (soapEx != null && soapEx.Detail != null)
                    {
                        detail = soapEx.Detail.InnerText;
                        if (!String.IsNullOrEmpty(detail))
                        {
                          detail = "DETAIL: " + detail;
                        }
                    }
                } catch(Exception) {}

                // The internal message gets the SOAP detail text, prefixed with "DETAIL: ", when
                // one exists. The user sees only the exception message.
                internalMessage = ex.Message + detail;
                notifyMessage = ex.Message;
                return ServerResponseStatusType.Error;
            }
        }

    }
}
