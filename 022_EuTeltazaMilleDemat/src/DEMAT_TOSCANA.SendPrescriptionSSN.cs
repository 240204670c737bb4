/*
 * Sends an electronic prescription to a regional SSN web service and turns the reply into a
 * ServerResponseStatusType plus an internal response XML. SendDematPrescriptionSSN reads the
 * endpoint, access token and timeout from the regional parameters, builds the request with
 * CreateERicetta, calls GestioneInvioPrescrizione using either the token or a client certificate
 * and an optional proxy, and then parses the reply. Failures are sorted by substrings of the
 * exception message into not-sent, timeout or generic failure, and on timeout the local
 * transmission id is kept in the session. GetIntSSNTimeout and GetIntConfirmTimeout turn
 * configured seconds into milliseconds. The string overload of ParseResponseMessageElettronico
 * reduces HL7 observationEvent codes to a status and a message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat.ePrescriptionService;

namespace Eu.Teltaza.MilleDemat;

public partial class DEMAT_TOSCANA : DEMAT_BASE
{
        /// <summary>
        /// The three out strings start as null. Each exit path sets only the ones it needs, so
        /// callers must expect null, empty or message text depending on the returned status. On a
        /// successful call, execution passes through the finally block and then reaches the parsing
        /// section after it.
        /// </summary>
        private ServerResponseStatusType SendDematPrescriptionSSN(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            string address = "";
            // An empty or missing SSN_URL parameter falls back to the fixed test endpoint below.
            address = responseMetadata.RegionalParameters.GetParameter("SSN_URL");
            if (string.IsNullOrEmpty(address))
            {
                address = "https://eprescription.example/eprescription_test/GestirePrescrizioni.asmx";
            }
            xmlInternalResponse = null;
            notifyMessage = null;
            internalMessage = null;
            MCCI_IN000002UV01 mCCI_IN000002UV = null;
            string codiceFiscale = utenteCorrente.CodiceFiscale;
            string input = string.Empty;
            Dictionary<string, string> dictionary = null;
            ServerResponseStatusType retType;
            LogDebug("DEMAT_TOSCANA::SendDematPrescriptionSSN - INIZIO");
            LogDebug(xmlExternalPrescription);
            // SSN_TOKEN selects token authentication. Without it, a client certificate must load,
            // otherwise a DematException stops the send before any network call.
            string parameter = responseMetadata.RegionalParameters.GetParameter("SSN_TOKEN");
            if (string.IsNullOrEmpty(parameter) && !LoadClientCertificate())
            {
                throw new DematException("ERRORE CONFIGURATORE : Non è presente il token per l'invio delle prescrizioni SSN.", "ERRORE CONFIGURATORE : Non è presente il token per l'invio delle prescrizioni SSN.");
            }
            // ServicePointManager is static, so this validation callback and the protocol setting
            // below apply to every later HTTP request in the process, not only this call. Only
            // certificates with no policy errors are accepted.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            // GetIntSSNTimeout returns milliseconds, or -1 when SSN_TIMEOUT is configured as -1.
            // In that case the call runs with 8000 ms and forceTestException is set.
            int timeout = GetIntSSNTimeout();
            bool forceTestException = timeout == -1;
            // Example: SSN_TIMEOUT "-1" gives timeout -1, so forceTestException becomes true and
            // the call still gets 8000 ms.
            timeout = ((timeout == -1) ? 8000 : timeout);
            // CreateERicetta runs outside the try, so its exceptions reach the caller without the
            // error logging and status mapping below. Its out value input is the local id stored
            // on timeout.
            RCMR_IN000002UV02 ePrescription = CreateERicetta(xmlExternalPrescription, out input);
            try
            {
                using (GestionePrescription_Service gestionePrescription_Service = new GestionePrescription_Service())
                {
                    gestionePrescription_Service.Url = address;
                    gestionePrescription_Service.AccessToken = string.Empty;
                    // When both a token and a certificate are available, the token wins and no
                    // certificate is attached.
                    if (!string.IsNullOrEmpty(parameter))
                    {
                        gestionePrescription_Service.AccessToken = parameter;
                    }
                    else
                    {
                        gestionePrescription_Service.ClientCertificates.Add(clientCertificateForWS);
                    }
                    // SoapHttpClientProtocol.Timeout is in milliseconds, which matches what
                    // GetIntSSNTimeout returns.
                    gestionePrescription_Service.Timeout = timeout;
                    string proxyServer = null;
                    string proxyUsername = null;
                    string proxyPassword = null;
                    // A proxy is set only when proxying is enabled and a server is configured.
                    // Credentials are added only when a username is present, and the password may
                    // be null.
                    if (credenzialiPerDemat.ProxyEnabled)
                    {
                        proxyServer = credenzialiPerDemat.ProxyServer;
                        proxyUsername = credenzialiPerDemat.ProxyUsername;
                        proxyPassword = credenzialiPerDemat.ProxyPassword;
                        if (!string.IsNullOrEmpty(proxyServer))
                        {
                            // BypassOnLocal true sends local addresses directly instead of through
                            // the proxy.
                            WebProxy webProxy = new WebProxy(proxyServer, BypassOnLocal: true);
                            if (!string.IsNullOrEmpty(proxyUsername))
                            {
                                webProxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                            }
                            gestionePrescription_Service.Proxy = webProxy;
                        }
                    }
                    if (mCCI_IN000002UV == null)
                    {
                        mCCI_IN000002UV = gestionePrescription_Service.GestioneInvioPrescrizione(ePrescription);
                    }
                    _ = gestionePrescription_Service.Headers;
                }
                // This throw happens after a real, possibly successful call, so the catch block
                // treats a completed send as an error.
                if (forceTestException)
                {
                    throw new Exception("flag di test eccezione");
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged and written to the balancing log before classification.
                // The finally block then runs after whichever return is taken.
                LogError(ex.Message, ex);
                WriteLogBilanciamento(codiceFiscale, comuneAssistiti.CodiceISTAT, "0", ex.Message, success: false);
                LogResponse(ex.Message);
                // Matching uses the lower-cased message, so these tests ignore case. The first
                // match wins, so a message holding both "logon failed" and "operation has timed
                // out" is reported as not sent, not as a timeout.
                if (ex.Message.ToLower().Contains("logon failed"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.KONonInviato;
                }
                if (ex.Message.ToLower().Contains("non disponibile"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.KONonInviato;
                }
                if (ex.Message.ToLower().Contains("the remote server returned an error: (503) service unavailable"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.KONonInviato;
                }
                if (ex.Message.ToLower().Contains("signature is invalid and cannot be verified against the provided key") || ex.Message.ToLower().Contains("invalid or unauthorized operation"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.KONonInviato;
                }
                if (ex.Message.ToLower().Contains("operation has timed out"))
                {
                    // The local id is saved under IDTRASMISSIONE so the caller can later check
                    // whether the prescription reached the server. This path returns before the
                    // removal after the finally block, so the entry stays in the session.
                    if (((Dictionary<string, object>)sessionParameters).ContainsKey("IDTRASMISSIONE"))
                    {
                        ((Dictionary<string, object>)sessionParameters)["IDTRASMISSIONE"] = input;
                    }
                    else
                    {
                        ((Dictionary<string, object>)sessionParameters).Add("IDTRASMISSIONE", input);
                    }
                    LogError("Timeout rilevato. Valore corrente:" + timeout, null);
                    internalMessage = "E' stato ricevuto un errore di timeout, la ricetta NON e' inviata al server sac. Annotare l'identificativo locale, verificare poi che la prescrizione inviata non sia giunta a buon fine";
                    xmlInternalResponse = "";
                    notifyMessage = "E' stato ricevuto un errore di timeout, la ricetta NON e' inviata al server sac. Annotare l'identificativo locale, verificare poi che la prescrizione inviata non sia giunta a buon fine";
                    return ServerResponseStatusType.TIMEOUT;
                }
                // A fault whose message is XML with an esito element is reduced to its
                // esitoInformativo text. If LoadXml fails, that exception replaces the original
                // one and leaves the method after the finally block runs. If the namespaced esito
                // node is missing, control falls through to Failure.
                if (ex.Message.ToLower().Contains("<esito>"))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.LoadXml(ex.Message);
                    XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                    xmlNamespaceManager.AddNamespace("m", "http://www.software.example/mille");
                    if (xmlDocument.SelectSingleNode("//m:esito", xmlNamespaceManager) != null)
                    {
                        // This assumes esitoInformativo is present whenever esito is. A missing
                        // node throws NullReferenceException from inside the catch.
                        internalMessage = xmlDocument.SelectSingleNode("//m:esitoInformativo", xmlNamespaceManager).InnerXml;
                        notifyMessage = internalMessage;
                        return ServerResponseStatusType.KONonInviato;
                    }
                }
                internalMessage = ex.Message;
                notifyMessage = notifyMessage ?? string.Empty;
                return ServerResponseStatusType.Failure;
            }
            finally
            {
                // The captured request and response XML are logged on every exit, including the
                // returns from the catch block, but only when something was captured.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml);
                    WriteLogBilanciamento(codiceFiscale, comuneAssistiti.CodiceISTAT, "0", TraceExtension.TraceExtension.XmlRequest.InnerXml, success: true);
                }
                string logText = string.Empty;
                try
                {
                    // dictionary is never assigned, so the loop throws and the empty catch
                    // swallows it. logText stays empty and an empty entry is logged.
                    foreach (KeyValuePair<string, string> item in dictionary)
                    {
                        logText = logText + item.Key + ":" + item.Value + "\r\n";
                    }
                }
                catch (Exception)
                {
                }
                WriteLogBilanciamento(utenteCorrente.CodiceFiscale, comuneAssistiti.CodiceISTAT, "0", logText, success: false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml);
                    WriteLogBilanciamento(codiceFiscale, comuneAssistiti.CodiceISTAT, "0", TraceExtension.TraceExtension.XmlResponse.InnerXml, success: true);
                }
            }
            // Reached only after a successful call. This clears any IDTRASMISSIONE left by an
            // earlier timed-out send, so it does not carry over to this prescription.
            if (((Dictionary<string, object>)sessionParameters).ContainsKey("IDTRASMISSIONE"))
            {
                ((Dictionary<string, object>)sessionParameters).Remove("IDTRASMISSIONE");
            }
            string retPresaInCarico = null;
            string retNumeroRicetta = null;
            string retDataPrescrizione = null;
            string retMessaggio = null;
            string retMessaggioEsteso = null;
            string retNumeroUnivocoAccettazione = null;
            string retDataAccettazione = null;
            string retIdentificativoRicetta = null;
            Dictionary<string, string> acceptanceValues = new Dictionary<string, string>();
            try
            {
                // Besides the status, this call fills notifyMessage and internalMessage. Those
                // values are kept for the maintenance-electronic and not-sent results and
                // overwritten in the other branches.
                retType = ParseResponseMessageElettronico(mCCI_IN000002UV, out notifyMessage, out internalMessage, out retPresaInCarico, out retNumeroRicetta, out retDataPrescrizione, out retMessaggio, out retMessaggioEsteso, out retNumeroUnivocoAccettazione, out retDataAccettazione, out retIdentificativoRicetta);
                // Both acceptance keys are always added, even with null values.
                // identificativoRicetta is added only when it is non-empty.
                acceptanceValues.Add("numeroUnivocoAccettazione", retNumeroUnivocoAccettazione);
                acceptanceValues.Add("dataAccettazione", retDataAccettazione);
                if (!string.IsNullOrEmpty(retIdentificativoRicetta))
                {
                    acceptanceValues.Add("identificativoRicetta", retIdentificativoRicetta);
                }
            }
            catch (Exception ex2)
            {
                LogError(ex2.Message);
                // Parsing errors are logged and passed on to the caller, with no status mapping.
                throw ex2;
            }
            if (retType == ServerResponseStatusType.OKInviato)
            {
                // The parse result is ignored. An unparsable or null date leaves result at
                // DateTime.MinValue. With a null provider, the current culture is used.
                DateTime.TryParseExact(retDataPrescrizione, "yyyy-MM-ddTHH:mm:ss", null, DateTimeStyles.None, out var result);
                xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(retPresaInCarico, retNumeroRicetta, result, string.Empty, retMessaggio, retMessaggioEsteso, acceptanceValues);
                notifyMessage = string.Empty;
                internalMessage = string.Empty;
                return retType;
            }
            if (retType == ServerResponseStatusType.OKInviatoInMaintenanceElettronico)
            {
                // The maintenance-electronic variant expects a compact date such as "20240131"
                // rather than the ISO form used for OKInviato.
                DateTime.TryParseExact(retDataPrescrizione, "yyyyMMdd", null, DateTimeStyles.None, out var result2);
                xmlInternalResponse = MilleUtils.GetXmlInternalResponseEx(retPresaInCarico, retNumeroRicetta, result2, string.Empty, retMessaggio, retMessaggioEsteso, acceptanceValues);
                return retType;
            }
            if (retType == ServerResponseStatusType.KONonInviato)
            {
                xmlInternalResponse = string.Empty;
                return retType;
            }
            // Here the parser's notifyMessage is replaced by a fixed text, and no internal
            // response is produced.
            if (retType == ServerResponseStatusType.OKInviatoInMaintenance)
            {
                notifyMessage = "L'invio del documento al SAC in maintenance, occorre aggiornare prescrizione appena il SAC ritorna in linea.";
                xmlInternalResponse = string.Empty;
                return retType;
            }
            // Any other status, such as TIMEOUT or Failure coming from the parser, returns with an
            // empty internal response and the parser's messages untouched.
            xmlInternalResponse = string.Empty;
            return retType;
        }
        /// <summary>
        /// Example: "30" gives 30000 ms, "-1" gives -1, and "-5" gives -5000. An empty value, "0",
        /// or text that is not an integer or overflows Int32 leaves the 8000 ms default, because
        /// the conversion error is swallowed.
        /// </summary>
        private int GetIntSSNTimeout()
        {
            int timeout = 8000;
            string parameter = responseMetadata.RegionalParameters.GetParameter("SSN_TIMEOUT");
            int seconds = 0;
            try
            {
                if (!string.IsNullOrEmpty(parameter))
                {
                    seconds = Convert.ToInt32(parameter);
                }
            }
            catch (Exception)
            {
            }
            if (seconds != 0)
            {
                if (seconds == -1)
                {
                    timeout = seconds;
                }
                else
                {
                    timeout = seconds * 1000;
                }
            }
            return timeout;
        }

        /// <summary>
        /// Same conversion rules as GetIntSSNTimeout, but reading CONFERMA_SSN_TIMEOUT: seconds
        /// become milliseconds, -1 is returned as is, and 8000 is the default.
        /// </summary>
        private int GetIntConfirmTimeout()
        {
            int timeout = 8000;
            string parameter = responseMetadata.RegionalParameters.GetParameter("CONFERMA_SSN_TIMEOUT");
            int seconds = 0;
            try
            {
                if (!string.IsNullOrEmpty(parameter))
                {
                    seconds = Convert.ToInt32(parameter);
                }
            }
            catch (Exception)
            {
            }
            if (seconds != 0)
            {
                if (seconds == -1)
                {
                    timeout = seconds;
                }
                else
                {
                    timeout = seconds * 1000;
                }
            }
            return timeout;
        }
        /// <summary>
        /// The whole reply string is parsed as UTF-8 XML, so malformed input throws from Load. The
        /// prefixes registered below are needed for the XPath queries to match elements in those
        /// HL7 namespaces.
        /// </summary>
        private ServerResponseStatusType ParseResponseMessageElettronico(string returnMessage, out string ret, out string res)
        {
            Stream w = new MemoryStream(Encoding.UTF8.GetBytes(returnMessage));
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(w);
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            xmlNamespaceManager.AddNamespace("hl7", "urn:hl7-org:v3");
            xmlNamespaceManager.AddNamespace("re", "urn:hl7-org:repe");
            xmlNamespaceManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xmlNamespaceManager.AddNamespace("an", "urn:hl7-org/v3/annotations");
            // Any single success event makes the result OKInviato and drops every collected
            // message. Example: MILLE_ESITO OK_SYNCHR plus an AN_ESITO annotation still returns OK
            // with ret and res empty.
            bool success = false;
            string messages = "";
            string otherMessages = "";
            foreach (XmlNode item in xmlDocument.SelectNodes("//hl7:observationEvent", xmlNamespaceManager))
            {
                // Each observationEvent must carry an hl7:code with a code attribute, otherwise
                // this line throws NullReferenceException.
                string value = item.SelectSingleNode("hl7:code", xmlNamespaceManager).Attributes["code"].Value;
                string innerXml = "";
                if (item.SelectSingleNode("hl7:value", xmlNamespaceManager) != null)
                {
                    innerXml = item.SelectSingleNode("hl7:value", xmlNamespaceManager).InnerXml;
                }
                // Only OK_SYNCHR and PRESAINCARICO mark success. Any other MILLE_ESITO value is
                // skipped, since that code matches neither prefix below.
                if (value == "MILLE_ESITO")
                {
                    if (innerXml == "OK_SYNCHR")
                    {
                        success = true;
                        continue;
                    }

                    if (innerXml == "PRESAINCARICO")
                    {
                        success = true;
                        continue;
                    }
                }
                // Codes starting with AN_ESITO_WARNING also start with AN_ESITO, so they are
                // excluded here and handled by the else-if branch below.
                if (value.StartsWith("AN_ESITO") && !value.StartsWith("AN_ESITO_WARNING"))
                {
                    if (item.SelectSingleNode("hl7:reference/hl7:Annotation/hl7:code", xmlNamespaceManager) != null)
                    {
                        string innerXml2 = item.SelectSingleNode("hl7:reference/hl7:Annotation/hl7:code", xmlNamespaceManager).InnerXml;
                        // When an annotation code is present, its text node is assumed to exist as
                        // well.
                        string innerXml3 = item.SelectSingleNode("hl7:reference/hl7:Annotation/hl7:text", xmlNamespaceManager).InnerXml;
                        string innerXml4 = "";
                        if (item.SelectSingleNode("hl7:reference/hl7:observationEvent/hl7:code", xmlNamespaceManager) != null)
                        {
                            innerXml4 = item.SelectSingleNode("hl7:reference/hl7:observationEvent/hl7:code", xmlNamespaceManager).InnerXml;
                        }

                        // innerXml4 is lower-cased before the comparison with an upper-case
                        // literal, so this test never matches. Annotation messages are always
                        // appended to messages as "code-text".
                        if ("DOCSACATTIVO".Equals(innerXml4.ToLower()))
                        {
                            if (!string.IsNullOrEmpty(otherMessages))
                            {
                                otherMessages += "\r\n";
                            }

                            otherMessages = otherMessages + innerXml2 + ":" + innerXml3;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(messages))
                            {
                                messages += "\r\n";
                            }

                            // Example: annotation code "E01" with text "dati mancanti" adds
                            // "E01-dati mancanti", and later entries are separated by CRLF.
                            messages = messages + innerXml2 + "-" + innerXml3;
                        }
                    }
                    else
                    {
                        // Without an Annotation, the event value is collected in otherMessages, which is
                        // never returned.
                        if (!string.IsNullOrEmpty(otherMessages))
                        {
                            otherMessages += "\r\n";
                        }
                        otherMessages += innerXml;
                    }
                }
                else if (value.StartsWith("AN_ESITO_WARNING"))
                {
                    // AN_ESITO_WARNING_1 counts as success. Other warnings are added as "WARNING:"
                    // plus the event value and lead to KONonInviato unless another event succeeds.
                    if (value == "AN_ESITO_WARNING_1")
                    {
                        success = true;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(messages))
                        {
                            messages += "\r\n";
                        }

                        messages += "WARNING:";
                        messages += innerXml;
                    }
                }
            }
            if (success)
            {
                ret = string.Empty;
                res = string.Empty;
                return ServerResponseStatusType.OKInviato;
            }
            // Both outputs get the same message text. With no recognised events at all, the result
            // is KONonInviato with empty messages.
            ret = messages;
            res = messages;
            return ServerResponseStatusType.KONonInviato;
        }
}
