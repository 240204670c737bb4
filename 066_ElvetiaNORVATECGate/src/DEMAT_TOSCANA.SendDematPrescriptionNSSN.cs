/*
 * Sends a white prescription to a regional SOAP service and turns the HL7 acknowledgement that
 * comes back into a status code plus user and internal messages. The method resolves the endpoint
 * and credentials, then builds the request from the external XML. It calls the service, or in mock
 * mode reads a forced exchange file instead. Next it scans the acknowledgement details for the
 * outcome code, errors and warnings. Thrown errors are sorted into status codes by matching their
 * message text. Whatever the outcome, the finally block writes the traced request and response XML
 * and the debug info to the demat logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;
using System.Security.Cryptography;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using Elvetia.NORVATEC.Gate.ePrescriptionService;

namespace Elvetia.NORVATEC.Gate
{
    //Classe che implementa le funzionalita' di Demat ToscanaMedico
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Returns SCOK/WRAN on acceptance, ERNO or ERNO2 on known rejections, ERCM on unrecognised
        /// exceptions, and SCCD when no outcome code is found; the three out strings are filled
        /// according to that status.
        /// </summary>
        private ServerResponseStatusType SendDematPrescriptionNSSN(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            // The regional setting wins; the national value is read only when the region gives
            // null or an empty string.
            string urlWebService = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("TRASM.SW_REGIONALE_WS", "VALUE", this.utenteCorrente.CodiceRegione);
            if (string.IsNullOrEmpty(urlWebService))
            {
                urlWebService = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("TRASM.SW_REGIONALE_WS", "VALUE");
            }

            // Out parameters must be assigned before any throw or return, so they start as null
            // and each branch overwrites only what it needs.
            xmlInternalResponse = null;
            notifyMessage = null;
            internalMessage = null;

            // SCCD is the result left when the response carries no recognised outcome code (AL, AE
            // or AR).
            var serverResponseStatusType = ServerResponseStatusType.SCCD;
            string cfMedico = utenteCorrente.CodiceFiscale;
            string elencoErrori = string.Empty;
            Dictionary<string, string> debugInfo = null;


            // LOG DELLE INFO IN INPUT 
            LogDebug("*****WebService Richiesta******", null);
            // The raw external prescription XML is logged before any validation or conversion.
            LogDebug(xmlExternalPrescription, null);

            //Recupero Token da utilizzare come parametro di autenticazione pr il WS
            var accessToken = this.responseMetadata.RegionalParameters.GetParameter("TRASM.SW_REGIONALE_AUTH");
            // se non esiste alcun token devo emettere un eccezione
            if (string.IsNullOrEmpty(accessToken) && !ValidateCredentials())
            {
                // Thrown before the try, so none of the status mapping or finally logging below
                // applies to this case; it needs both an empty token and failing credential
                // validation.
                throw new DematException(
                    "Authentication error",
                    "Non sono impostate le credenziali di accesso al servizio WEB."
                );
            }

            // This is a process-wide setting: every later HTTPS call in the process accepts a
            // server certificate only when there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)((sender, certificate, chain, errors) => errors == SslPolicyErrors.None);
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // leggo il valore di timeout di default dalla web.config
            var value = this.GetWSEPrescrizioneTimeOutDefault();
            // validazione del valore
            // if infinite ? setto un timeout di default = 8 secondi

            var isInfinite = (value == -1);
            // A configured value of -1 means infinite; the call still gets a concrete timeout of
            // 8000 ms, while isInfinite remembers the original setting.
            value = (value == -1) ? 8000 : value;
            // crea il messaggio da spedire (USA LA XMLSERIALIZER.SERIALIZE)
            var prescrizione = CreateXmlPrescription(xmlExternalPrescription, out elencoErrori);

            // Everything from the service call to building debugInfo is inside this try, so any
            // failure there, including null responses, is classified by the catch below.
            try
            {
                // invio del messaggio al servizio
                MCCI_IN000002UV01 responseXml = null;
                using (var wsEPrescrizione = new ePrescriptionService.GestionePrescription_Service())
                {
                    // The endpoint resolved earlier is set here; an empty URL is not checked
                    // before the call.
                    wsEPrescrizione.Url = urlWebService;
                    // Authentication is exclusive: a regional token is sent as AccessToken,
                    // otherwise the x509Cert client certificate is attached instead.
                    wsEPrescrizione.AccessToken = string.Empty;
                    if (!string.IsNullOrEmpty(accessToken))
                    {
                        wsEPrescrizione.AccessToken = accessToken;
                    }
                    else
                    {
                        wsEPrescrizione.ClientCertificates.Add(x509Cert);
                    }
                    // Timeout is in milliseconds, e.g. 8000 when the configured value was -1.
                    wsEPrescrizione.Timeout = value;

                    string proxyServer = null;
                    string proxyUsername = null;
                    string proxyPassword = null;
                    // A proxy is set only when proxying is enabled and a server is given;
                    // credentials are added only if a username exists, and the password may be
                    // null.
                    if (this.credenzialiPerDemat.ProxyEnabled)
                    {
                        proxyServer = credenzialiPerDemat.ProxyServer;
                        proxyUsername = credenzialiPerDemat.ProxyUsername;
                        proxyPassword = credenzialiPerDemat.ProxyPassword;

                        if (!string.IsNullOrEmpty(proxyServer))
                        {
                            WebProxy tmpProxy = new WebProxy(proxyServer, true);
                            if (!string.IsNullOrEmpty(proxyUsername))
                            {
                                tmpProxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                            }
                            wsEPrescrizione.Proxy = tmpProxy;
                        }
                    }
                    // In mock mode a stored exchange file for this doctor is deserialized as the
                    // response; if none is found, responseXml stays null and the real service is
                    // called.
                    if ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("TEST.MODE", "ISMOCKUP") == GateCommun.STR_YES)
                    {
                        var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MCCI_IN000002UV01));
                        var TestResult = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(utenteCorrente.CodiceFiscale, "PRESCRIZIONE", true, 2);
                        if (!string.IsNullOrEmpty(TestResult))
                        {
                            using (System.IO.TextReader reader = new StringReader(TestResult))
                            {
                                responseXml = (MCCI_IN000002UV01)serializer.Deserialize(reader);
                            }
                        }
                    }
                    // This null test is what decides between the mock response and the real web
                    // service call.
                    if (responseXml == null)
                        responseXml = wsEPrescrizione.GestioneInvioPrescrizioneRicettaBianca(prescrizione);

                    var headers = wsEPrescrizione.Headers;
                }

                if (isInfinite)
                {
                    // Raised after the exchange has finished, so the catch maps it to ERCM with
                    // this text as internalMessage.
                    throw new Exception("Errore di inizializzzione timeout");
                }

                // Only the first acknowledgement is read; if none exists, the null dereference
                // lands in the catch and usually yields ERCM.
                MCCI_MT000200UV01AcknowledgementDetail[] detailResponseXml = responseXml.acknowledgement.FirstOrDefault().acknowledgementDetail;

                // Dal Messaggio di risposta recupero il primo elemento riferito al messaggio di acknowledgement che segnala errori
                var acknowledgementDetail = detailResponseXml.FirstOrDefault(s => s.typeCode == "E");

                // Recupero la stringa contenente l'errore innestato all'interno dell'xml di risposta 
                string confirmationResult = acknowledgementDetail?.text?.Text?.FirstOrDefault();

                string detailNotifyMessage = string.Empty;
                // Recupero la stringa contenente gli eventuali errori sui singoli campi all'interno dell'xml di risposta 
                foreach (MCCI_MT000200UV01AcknowledgementDetail item in detailResponseXml.ToList().FindAll(x => x.typeCode == "E").FindAll(x => !x.dataInfo.FirstOrDefault(d => d.Name == "valueName")?.Value.Equals("Esito")??true))
                {
                    string valueName = item.dataInfo.FirstOrDefault(d => d.Name == "valueName")?.Value;
                    string valueValue = item.dataInfo.FirstOrDefault(d => d.Name == "valueValue")?.Value;
                    // Each entry becomes " name value." followed by a newline, e.g. "
                    // CodiceFiscale 123." for valueName CodiceFiscale and valueValue 123.
                    detailNotifyMessage += string.Format(" {0} {1}.{2}", valueName, valueValue, Environment.NewLine);
                }

                // Recupero la stringa contenente gli avvertimenti sui singoli campi all'interno dell'xml di risposta 
                string warningMessages = string.Empty;
                // Warnings (typeCode W) use the same Esito filter, but read their text from
                // AvvertimentoDiagnostica instead of valueValue.
                foreach (var item in detailResponseXml.ToList().FindAll(x => x.typeCode == "W").FindAll(x => !x.dataInfo.FirstOrDefault(d => d.Name == "valueName")?.Value.Equals("Esito") ?? true))
                {
                    string valueName = item.dataInfo.FirstOrDefault(d => d.Name == "valueName")?.Value;
                    string valueValue = item.dataInfo.FirstOrDefault(d => d.Name == "AvvertimentoDiagnostica")?.Value;
                    string valueType = item.dataInfo.FirstOrDefault(d => d.Name == "TipoAvvertimento")?.Value;
                    // A warning whose TipoAvvertimento is "E" or "e" is treated as an error and
                    // goes to detailNotifyMessage; any other or missing type stays a warning.
                    if (valueType != null && "e".Equals(valueType.ToLower()))
                    {
                        detailNotifyMessage += string.Format("{0} {1}.{2}", valueName, valueValue, Environment.NewLine);
                    }
                    else
                    {
                        warningMessages += string.Format("{0} {1}.{2}", valueName, valueValue, Environment.NewLine);
                    }
                }

                // Recupero la stringa contenente gli errori  di tipo cardinality

                bool hasCardinalityError = false; ;
                // Code 1104 errors are turned into readable messages through the itCardinality
                // table, keyed as "CardinalityErrorCode_1104".
                foreach (var item in detailResponseXml.ToList().FindAll(x => x.typeCode == "E").FindAll(x => x.code.code == "1104"))
                {
                    bool textElementIsNullOrEmpty = false;
                    try
                    {
                        // Despite the name, this is true when the first 1104 detail's text is
                        // longer than 200 characters; any exception while reading it counts as
                        // false.
                        textElementIsNullOrEmpty = detailResponseXml?.FirstOrDefault(x => x.code.code == "1104")?.text?.Text?.FirstOrDefault().Length > 200;
                    }
                    catch (Exception) { textElementIsNullOrEmpty = false; }
                    // The cardinality message is added only when no outcome text was found and
                    // that long-text condition is false.
                    if (string.IsNullOrEmpty(confirmationResult) && !textElementIsNullOrEmpty)
                    {
                        string testo = string.Empty;
                        try
                        {
                            // A missing text array or an empty one leaves testo empty, and the
                            // message is still formatted.
                            testo = item?.text?.Text[0];
                        }
                        catch (Exception)
                        {
                        }

                        // Assumes itCardinality has the key; a missing key throws and is
                        // classified by the catch.
                        warningMessages += string.Format(itCardinality[($"CardinalityErrorCode_{item.code.code}")], testo);
                        hasCardinalityError = true;
                    }
                }
                // Protezione nel caso una stringa contenga caratteri speciali
                if (hasCardinalityError)
                    confirmationResult = EscapeErrorMessage;

                // Recupero la stringa contenente il codice relativo all'errore
                string errormessage = "Attenzione la ricetta non è stata trasmessa; riprovare in un secondo momento; se il problema persiste contattare l'assistenza";

                // The outcome text from the first E detail selects the branch: AL accepted, AE or
                // AR rejected, anything else keeps SCCD.
                if (confirmationResult != null)
                {
                    // Problematica nella trasmissione della ricette senza errori di trasmissione                
                    if (confirmationResult.Equals("AL"))
                    {
                        internalMessage = string.Empty;
                        notifyMessage = string.Empty;

                        serverResponseStatusType = ServerResponseStatusType.SCOK;

                        // Aggiuntgo gli errori e gli avvertimenti comuni a piu detail mess a quelli inerenti il singolo messaggio
                        var notifyMessageTemp = string.Join(Environment.NewLine, new[] { warningMessages, detailNotifyMessage }.Where(p => !string.IsNullOrWhiteSpace(p)));
                        // With nothing to report, the user gets only the success sentence.
                        notifyMessage = string.IsNullOrWhiteSpace(notifyMessageTemp) ? "La ricetta è stata trasmessa correttamente." : notifyMessageTemp ?? "";
                        // The internal message always starts with the success sentence; e.g. with
                        // warnings "W1." the result is the sentence, a newline, then "W1.".
                        internalMessage = "La ricetta è stata trasmessa correttamente." + (!string.IsNullOrWhiteSpace(notifyMessageTemp) ? $"{Environment.NewLine}{notifyMessageTemp}" : string.Empty);
                        serverResponseStatusType = ServerResponseStatusType.WRAN;
                    }

                    // Problematica nella trasmissione della ricetta con errori di trasmissione
                    if (confirmationResult.Equals("AE"))
                    {
                        // On AE the user sees the collected warnings if any; otherwise the fixed
                        // failure text followed by the retry advice in errormessage.
                        notifyMessage = string.IsNullOrWhiteSpace(warningMessages) ? $"La ricetta non è stata trasmessa.{Environment.NewLine}{errormessage}" : warningMessages ?? "";
                        internalMessage = "La ricetta non è stata trasmessa." + (!string.IsNullOrWhiteSpace(warningMessages) ? $"{Environment.NewLine}{warningMessages}" : string.Empty);
                        xmlInternalResponse = "";
                        serverResponseStatusType = ServerResponseStatusType.ERNO;
                    }
                    // Problematica nella trasmissione della ricetta con errori di trasmissione
                    else if (confirmationResult.Equals("AR"))
                    {
                        // The outcome code itself is appended, giving "La ricetta non è stata
                        // trasmessa. AR".
                        notifyMessage = $"La ricetta non è stata trasmessa. {confirmationResult}";
                        internalMessage = notifyMessage;
                        xmlInternalResponse = "";
                        serverResponseStatusType = ServerResponseStatusType.ERNO;
                    }
                }

                // dopo aver fatto il controllo mi ristorno il serverResponseStatusType

                //se è andato tutto bene ritorno OK
                if (serverResponseStatusType == ServerResponseStatusType.SCOK || serverResponseStatusType == ServerResponseStatusType.WRAN)
                {
                    // Every debug field except notifyMessage is taken from the text of the first E
                    // detail; NumeroRicetta keeps only its first 10 characters through TakeLeft.
                    debugInfo = new Dictionary<string, string>
                    {
                        { "CodiceEsito", acknowledgementDetail?.text?.Text?.FirstOrDefault() },
                        { "DescrizioneErrore", responseXml.acknowledgement?.FirstOrDefault()?.acknowledgementDetail?.FirstOrDefault(x => x.typeCode == "E")?.text.Text.FirstOrDefault() },
                        { "NumeroRicetta", TakeLeft(responseXml.acknowledgement?.FirstOrDefault()?.acknowledgementDetail?.FirstOrDefault(x => x.typeCode == "E").text?.Text?.FirstOrDefault(), 10) },
                        { "IDProvenienzaRicetta", responseXml.acknowledgement?.FirstOrDefault()?.acknowledgementDetail?.FirstOrDefault(x => x.typeCode == "E").text?.Text?.FirstOrDefault() },
                        { "IDRicetta", responseXml.acknowledgement?.FirstOrDefault()?.acknowledgementDetail?.FirstOrDefault(x => x.typeCode == "E").text?.Text?.FirstOrDefault() },
                        { "idTrasmissione", responseXml.acknowledgement?.FirstOrDefault()?.acknowledgementDetail?.FirstOrDefault(x => x.typeCode == "E").text?.Text?.FirstOrDefault() },
                        { "notifyMessage", detailNotifyMessage }
                    };

                    // Only the success path sets xmlInternalResponse from debugInfo; rejection
                    // branches set it to an empty string or leave it null.
                    xmlInternalResponse = MilleUtils.GetXmlInternalResponse(debugInfo);
                    return serverResponseStatusType;
                }
            }
            catch (Exception e)
            {
                // Each exception is logged and recorded as an E response before its message is
                // matched against known texts.
                LogError(e.Message, e);

                // log troncamento
                SetLogDematEntry(cfMedico, "SendPrescription", "TOSCANA", e.Message, false);

                DAO_BASE.DematLogManager.LogResponse(e.Message, this.projectId, "E", true, "");

                // Matching is case-insensitive on the lowercased message; the first match decides,
                // and all these business rejections return ERNO with the raw message.
                if (e.Message.ToLower().Contains("xml non conforme"))
                {
                    internalMessage = e.Message;
                    return ServerResponseStatusType.ERNO;
                }

                if (e.Message.ToLower().Contains("data errata non consentita"))
                {
                    internalMessage = e.Message;
                    return ServerResponseStatusType.ERNO;
                }

                if (e.Message.ToLower().Contains("la ricetta è già stata inviata"))
                {
                    internalMessage = e.Message;
                    return ServerResponseStatusType.ERNO;
                }

                if (e.Message.ToLower().Contains("ricetta trasmessa in rete"))
                {
                    internalMessage = e.Message;
                    return ServerResponseStatusType.ERNO;
                }

                // Both WCF-style and HttpWebRequest-style timeout texts are treated as an ERNO
                // rejection.
                if (e.Message.ToLower().Contains("the request channel timed out") || e.Message.ToLower().Contains("the operation has timed out"))
                {
                    internalMessage = e.Message;
                    return ServerResponseStatusType.ERNO;
                }

                // An HTTP 401 stores the request's validation error list under "requestMessage" in
                // sessionParameters, adding or overwriting the key, and returns ERNO2 with a fixed
                // service-unavailable notice.
                if (e.Message.ToLower().Contains("the request failed with http status 401: unauthorized."))
                {
                    if (sessionParameters.ContainsKey("requestMessage"))
                        sessionParameters["requestMessage"] = elencoErrori;
                    else
                        sessionParameters.Add("requestMessage", elencoErrori);

                    LogError("Default timeout" + value, null);
                    internalMessage = "Servizio non disponibile";
                    xmlInternalResponse = "";
                    notifyMessage = "Si è verificato un errore durante l'invio della ricetta. Esegui nuovamente l'invio e se l'errore persiste, contatta l'assistenza. Errore: Servizio non disponibile, per favore riprovare, se il problema persiste, contattare l’assistenza.";
                    return ServerResponseStatusType.ERNO2;
                }

                // A message containing "detail" is parsed as a SOAP fault; if it is not XML, the
                // empty document finds no node and control falls through to ERCM.
                if (e.Message.ToLower().Contains("detail"))
                {
                    var xmlResponse = new XmlDocument();
                    try
                    {
                        xmlResponse.LoadXml(e.Message);
                    }
                    catch (XmlException)
                    {
                        xmlResponse = new XmlDocument();
                    }
                    var xmlNamespacemanager = new XmlNamespaceManager(xmlResponse.NameTable);
                    xmlNamespacemanager.AddNamespace("ns1", "http://soap.sei.cup.it/");
                    if (xmlResponse.SelectSingleNode("//detail", xmlNamespacemanager) != null)
                    {
                        // The faultstring text becomes both the internal and the user message.
                        internalMessage = xmlResponse.SelectSingleNode("//faultstring", xmlNamespacemanager).InnerXml;
                        notifyMessage = internalMessage;
                        return ServerResponseStatusType.ERNO;
                    }
                }

                internalMessage = e.Message;
                // notifyMessage keeps any value set before the exception, else it becomes empty
                // rather than null.
                notifyMessage = notifyMessage ?? string.Empty;
                return ServerResponseStatusType.ERCM;
            }
            finally
            {
                // TraceExtension exposes the captured SOAP request and response; they are logged
                // on every exit path, including returns from the try and catch.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DAO_BASE.DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, this.projectId, "S", true, "");

                    SetLogDematEntry(cfMedico, "SendPrescription", "mHTTP_Request", TraceExtension.TraceExtension.XmlRequest.InnerXml, true);
                }
                string diagnostics = string.Empty;
                try
                {
                    // debugInfo is still null unless the success branch ran; the resulting
                    // exception is swallowed, so diagnostics is then logged as an empty string.
                    foreach (KeyValuePair<string, string> item in debugInfo)
                    {
                        diagnostics += string.Concat(item.Key, ": ", item.Value, " ");
                    }
                }
                catch (Exception) { }

                SetLogDematEntry(this.utenteCorrente.CodiceFiscale, "SendPrescription", "demat_debuginfo", diagnostics, false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DAO_BASE.DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, this.projectId, "T", true, "");

                    SetLogDematEntry(cfMedico, "SendPrescription", "mHTTP_Response", TraceExtension.TraceExtension.XmlResponse.InnerXml, true);
                }
            }

            // Reached for AE/AR rejections (ERNO) or when no outcome code matched (SCCD), after
            // the finally block has logged.
            return serverResponseStatusType;
        }

        /// <summary>
        /// Returns at most the first length characters, and passes null through: ("ABCDEFGHIJKL",
        /// 10) gives "ABCDEFGHIJ", while ("ABC", 10) gives "ABC".
        /// </summary>
        private static string TakeLeft(string text, int length)
        {
            return text == null ? null : text.Substring(0, Math.Min(length, text.Length));
        }

    }
}
