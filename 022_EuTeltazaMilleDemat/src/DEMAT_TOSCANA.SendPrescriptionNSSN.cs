/*
 * Sends a prescription, parsed from external XML, to a SOAP web service and maps the returned
 * acknowledgement to a ServerResponseStatusType, a user message, an internal message and an
 * internal XML response. Authentication uses a configured access token or, when none is set and
 * remote signature is enabled, the client certificate, and proxy settings come from
 * credenzialiPerDemat. Details of type E and W are folded into error and warning text. On success,
 * the identifiers carried by coded details are collected into the internal response. Exceptions
 * are sorted into Error or Timeout by substrings of their message, and a finally block logs and
 * saves the traced SOAP exchange on every exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Clinical;
using Eu.Teltaza.MilleCommons.Beans.Demat;
using Eu.Teltaza.MilleCommons.Beans.Demat.mGPAsyncResponse;
using Eu.Teltaza.MilleCommons.Beans.WS;
using Eu.Teltaza.MilleCommons.Utils;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat.ePrescriptionService;
using TraceExtension;
using MCCI_IN000002UV01 = Eu.Teltaza.MilleDemat.ePrescriptionService.MCCI_IN000002UV01;

namespace Eu.Teltaza.MilleDemat
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
		#region FSE / SOLE
        private ServerResponseStatusType SendDematPrescriptionNSSN(string xmlExternalPrescription, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            // A regional parameter overrides the endpoint, and a missing or empty value falls back
            // to the fixed address below.
            string url = responseMetadata.RegionalParameters.GetParameter("GESTION_INVIO_PRESCRIZIONE_URL");
            if (string.IsNullOrEmpty(url))
            {
                url = "https://rtservizi.rt.tosc.it/rtservizi2/PrescrizioniService/GestioneInvioPrescrizione";
            }
            // Out parameters must be assigned before any return; the data-error branches of the
            // catch block leave notifyMessage at this null.
            xmlInternalResponse = null;
            notifyMessage = null;
            internalMessage = null;
            // Starts as Error and is raised only on the acknowledgement path, so any exit that
            // skips it reports Error.
            ServerResponseStatusType response = ServerResponseStatusType.Error;
            string codFisc = utenteCorrente.CodiceFiscale;
            string credenzialiWS = string.Empty;
            Dictionary<string, string> outDbl = null;

#pragma warning disable CS8625
            // Logs a request marker and then the raw incoming XML before anything is parsed or
            // sent.
            LogDebug(MilleBase.WS_DEMAT_REQUEST, null, "");
            LogDebug(xmlExternalPrescription, null, "");
#pragma warning restore CS8625

            #region PATCH FIRMA REMOTA  09/01/2023
            string accessToken = responseMetadata.RegionalParameters.GetParameter("GESTION_INVIO_PRESCRIZIONE_TOKEN");
            // Without a token, transmission is allowed only when remote signature is enabled, in
            // which case the client certificate is used further down.
            if (string.IsNullOrEmpty(accessToken) && !IsRemoteSignatureEnabled())
            {
                throw new DematException(MilleBase.UNSECURE_TRANSMISSION_ERROR, MilleBase.UNSECURE_TRANSMISSION_ERROR_MESSAGE);
            }
            #endregion

            // ServicePointManager settings are process-wide, so this callback applies to every
            // later HTTPS request in the application, not just this call; it accepts a server
            // certificate only when there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback =
                new RemoteCertificateValidationCallback(
                    delegate (
                        object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                    { return sslPolicyErrors == SslPolicyErrors.None; });

            // Restricts protocol negotiation to TLS 1.2 or TLS 1.3, again for the whole process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            int timeout = GetWSTimeout();
            bool _throwTimeoutException = timeout == -1;
            // A value of -1 becomes 8000 ms; any other value is used unchanged, e.g. 30000 stays
            // 30000, and is applied to ws.Timeout below.
            timeout = (timeout == -1) ? 8000 : timeout;

#pragma warning disable CS8604
            // Parsing runs before the try block, so a parse failure escapes this method without
            // passing through the error classification or the finally logging; credenzialiWS is
            // also filled here and reused in the timeout branch.
            RCMR_IN000002UV02 xmlEP = ParseExternalXMLPrescription(xmlExternalPrescription, out credenzialiWS);
#pragma warning restore CS8604
            try
            {
                MCCI_IN000002UV01 responseXml = null;

                using (var ws = new GestionePrescription_Service())
                {
                    ws.Url = url;
                    // Reset to empty so the request carries a token only when one is configured.
                    ws.AccessToken = string.Empty;

                    #region PATCH FIRMA REMOTA  09/01/2023
                    if (!string.IsNullOrEmpty(accessToken))
                    {
                        ws.AccessToken = accessToken;
                    }
                    else
                    {
                        // Certificate authentication is used exactly when no token was configured;
                        // the check above already ensured remote signature is enabled in that
                        // case.
                        ws.ClientCertificates.Add(clientCertificateForWS);
                    }
                    #endregion

                    ws.Timeout = timeout;

                    #region PATCH PROXY  24/11/2022
                    string proxyServer = null;
                    string proxyUsername = null;
                    string proxyPassword = null;
                    // A proxy is attached only when it is enabled and has a server; credentials
                    // are added only when a username is present, so an empty username means an
                    // anonymous proxy.
                    if (credenzialiPerDemat.ProxyEnabled)
                    {
                        proxyServer = credenzialiPerDemat.ProxyServer;
                        proxyUsername = credenzialiPerDemat.ProxyUsername;
                        proxyPassword = credenzialiPerDemat.ProxyPassword;
                        if (!string.IsNullOrEmpty(proxyServer))
                        {
                            WebProxy proxy = new WebProxy(proxyServer, true);
                            if (!string.IsNullOrEmpty(proxyUsername))
                            {
                                proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                            }
                            ws.Proxy = proxy;
                        }
                    }
                    #endregion

                    #region INJECT RESPONSE
                    if (MilleFactory.INJECT_RESPONSE_DEMAT == MilleBase.SI)
                    {
                        var xs = new XmlSerializer(typeof(MCCI_IN000002UV01));
                        var xmlString = string.Empty;
                        if (!string.IsNullOrEmpty(xmlString))
                        {
                            using (TextReader reader = new StringReader(xmlString))
                            {
                                responseXml = (MCCI_IN000002UV01)xs.Deserialize(reader);
                            }
                        }
                    }
                    #endregion

                    // The web service is called only when no response was deserialized above.
                    if (responseXml == null)
                    {
                        responseXml = ws.GestioneInvioPrescrizioneRicettaBianca(xmlEP);
                    }
#pragma warning disable CS8602
                    // Only the first acknowledgement is read; a response without acknowledgements
                    // throws here and ends in the catch block's generic Error result.
                    MCCI_MT000200UV01AcknowledgementDetail[] acksDetail =
                        responseXml.acknowledgement.FirstOrDefault().acknowledgementDetail;
#pragma warning restore CS8625
                    if (_throwTimeoutException)
                    {
                        throw new Exception(MilleBase.UNSECURE_TRANSMISSION_ERROR_MESSAGE);
                    }

                    // Text of the first E detail, or null when there is none; the value of this
                    // text decides between the success and error paths below.
                    string textError = acksDetail?.FirstOrDefault(a => a.typeCode == MCCI_MT000200UV01AcknowledgementDetailTypeCode.E)
                                          ?.text?.Text?.FirstOrDefault();

                    string responseMessage = string.Empty;
                    // Each E detail adds one line, e.g. value 123 with extrainfo "x" gives
                    // "[Errore 123] x - "; details whose value is the literal "[null]" are
                    // skipped.
                    foreach (MCCI_MT000200UV01AcknowledgementDetail acknowledgementDetail in acksDetail.ToList()
                                 .FindAll(a => a.typeCode == MCCI_MT000200UV01AcknowledgementDetailTypeCode.E))
                    {
                        string _value = acknowledgementDetail.dataInfo.FirstOrDefault(a => a.key == "value")?.Value;
                        // A detail with no "value" entry is still reported, with an empty code.
                        if (!"[null]".Equals(_value))
                        {
                            string extrainfo = acknowledgementDetail.dataInfo.FirstOrDefault(a => a.key == "extrainfo")?.Value;
                            responseMessage += $"[Errore {_value}] {extrainfo} - ";
                        }
                    }

                    string warningMessage = string.Empty;
                    // Each W detail with a usable value is routed to responseMessage or
                    // warningMessage by its nsisoid, using the same "[label value] extrainfo - "
                    // format.
                    foreach (MCCI_MT000200UV01AcknowledgementDetail acknowledgementDetail in acksDetail.ToList().FindAll(a => a.typeCode == MCCI_MT000200UV01AcknowledgementDetailTypeCode.W))
                    {
                        string _value = acknowledgementDetail.dataInfo.FirstOrDefault(a => a.key == "value")?.Value;
                        if (!"[null]".Equals(_value))
                        {
                            string nsisoid = acknowledgementDetail.dataInfo.FirstOrDefault(a => a.key == "nsisoid")?.Value;
                            string extrainfo = acknowledgementDetail.dataInfo.FirstOrDefault(a => a.key == "extrainfo")?.Value;
                            // A W detail whose nsisoid is ERROR is reported as an error line, not
                            // as a warning; a missing nsisoid counts as a warning.
                            bool isError = "ERROR".Equals(nsisoid?.ToUpper());

                            if (isError)
                            {
                                responseMessage += $"[Errore {_value}] {extrainfo} - ";
                            }
                            else
                            {
                                warningMessage += $"[Avviso {_value}] {extrainfo} - ";
                            }
                        }
                    }

                    bool isArrayError = false;
                    // Second pass over the W details. It adds an error line built from each
                    // detail's code and first text when an E error exists or when a long warning
                    // is found.
                    foreach (MCCI_MT000200UV01AcknowledgementDetail acknowledgementDetail in acksDetail.ToList()
                                 .FindAll(a => a.typeCode == MCCI_MT000200UV01AcknowledgementDetailTypeCode.W))
                    {
                        bool isError = false;
                        try
                        {
                            // Looks at the first W detail in the whole array rather than the
                            // current one, so isError has the same value on every iteration; it is
                            // true when that text exceeds 200 characters.
                            if (acksDetail?.FirstOrDefault(a =>
                                    a.typeCode ==
                                    MCCI_MT000200UV01AcknowledgementDetailTypeCode.W)?.text?.Text?.FirstOrDefault()
                                    ?.Length > 200)
                            {
                                isError = true;
                            }
                        }
                        catch (Exception e)
                        {
                            isError = false;
                        }

                        if (!string.IsNullOrEmpty(textError) || isError)
                        {
                            string textWarning = string.Empty;
                            try
                            {
                                // A missing text list or an empty one is swallowed, leaving
                                // textWarning empty while the code is still reported.
                                textWarning = acknowledgementDetail?.text?.Text[0];
                            }
                            catch (Exception e)
                            {
                                // ignore
                            }

#pragma warning disable CS8629
                            responseMessage += $"[Errore {acknowledgementDetail.code.code}] {textWarning} - ";
#pragma warning restore CS8602
                            isArrayError = true;
                        }
                    }

                    if (isArrayError && (textError == null || textError == "Pending"))
                    {
                        // Forces the branch that reads the identifiers below, even though error
                        // lines were added to responseMessage, unless a real E error is present.
                        textError = "ERROR";
                    }

                    string target = "Destinatario";
                    // Only null, "ERROR" or "Pending" lead to the success path; any other E text,
                    // such as a real error description, goes to the else branch with status Error.
                    if (textError == null || textError == "ERROR" || textError == "Pending")
                    {
                        internalMessage = string.Empty;
                        notifyMessage = string.Empty;
                        // Default success result. It is OkWarning even when warningMessage is
                        // empty, and it is replaced by Pending only for a "Pending" E text.
                        response = ServerResponseStatusType.OkWarning;

                        if ("Pending".Equals(textError))
                        {
                            // Joins the non-blank warning and error texts on separate lines; when
                            // both are blank the user only sees that sending is in progress.
                            var message = string.Join(Environment.NewLine, new[] { warningMessage, responseMessage }.Where(s => !string.IsNullOrWhiteSpace(s)));
                            notifyMessage = string.IsNullOrWhiteSpace(message) ? $"Invio per {target} in corso" : $"{message}";
                            internalMessage = $"Acknowledgment waiting, Destinatario {target}, " + (!string.IsNullOrWhiteSpace(message) ? "Dettaglio: " + message : string.Empty);
                            response = ServerResponseStatusType.Pending;
                        }

                        // Each entry takes the first text of the detail with the matching code, so
                        // a missing code or an empty text throws and ends in the catch block as
                        // Error. The date keeps only the first ten characters, and a shorter text
                        // throws ArgumentOutOfRangeException.
                        var outInt = new Dictionary<string, string>
                        {
                            { "id_ricetta", acksDetail.FirstOrDefault( a => a.code.code == MCCI_MT000200UV01AcknowledgementDetailCode._1).text.Text.FirstOrDefault( )},
                            { "ID_EVENTO", acksDetail.FirstOrDefault( a => a.code.code == MCCI_MT000200UV01AcknowledgementDetailCode.GEN0064).text.Text.FirstOrDefault( )},
                            { "DTA_PRESCRIZIONE_BIANCA", acksDetail.FirstOrDefault( a => a.code.code == MCCI_MT000200UV01AcknowledgementDetailCode.GEN0065).text.Text.FirstOrDefault( ).Substring(0, 10)},
                            { "CODICE_RICETTA", acksDetail.FirstOrDefault( a => a.code.code == MCCI_MT000200UV01AcknowledgementDetailCode.GEN0066).text.Text.FirstOrDefault( )},
                            { "DATAMATRIX", acksDetail.FirstOrDefault( a => a.code.code == MCCI_MT000200UV01AcknowledgementDetailCode.GEN0063).text.Text.FirstOrDefault( )},
                            { "MESSAGGIO", warningMessage }
                        };
                        // The dictionary, including the warning text under MESSAGGIO, is handed to
                        // MilleUtils.GetXmlInternalResponse to build the internal XML.
                        xmlInternalResponse = MilleUtils.GetXmlInternalResponse(outInt);
                    }
                    else
                    {
                        // Uses the collected error lines when there are any, otherwise a generic
                        // message that points the user to the details.
                        notifyMessage = string.IsNullOrWhiteSpace(responseMessage) ? $"Errore invio per {target}, si rimanda a dettaglio" + " per maggiori informazioni" : responseMessage;
                        internalMessage = $"Errore invio per {target} " + (!string.IsNullOrWhiteSpace(responseMessage) ? ", Dettaglio: " + responseMessage : string.Empty);
                        xmlInternalResponse = $"";
                        response = ServerResponseStatusType.Error;
                    }
                }

                return response;
            }
            catch (Exception ex)
            {
                // Every exception is logged and recorded before it is classified, so the branches
                // below only choose the returned values.
                LogError(ex.Message, ex, "");
                SaveRequest(codFisc, SENDER_ID, ReceiverIdForEP, ex.Message, false);
                LogResponse(ex.Message, MilleBase.ERROR, MilleBase.TRANSMISSION_ERROR);

                // Case-insensitive substring checks on the message are tried in order and the
                // first match wins. For example, a message containing both "bad request" and
                // "timeout" returns Error, not Timeout, and "tempo limite fissato" is tested
                // before "timeout".
                if (ex.Message.ToLower().Contains("too many flagged surveys"))
                {
                    // Erroe di dati errati
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.Error;
                }
                else if (ex.Message.ToLower().Contains("open failed for the requested cda data"))
                {
                    // erro di dati errati
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.Error;
                }
                else if (ex.Message.ToLower().Contains("invalid prescription id"))
                {
                    // Error di dati errati
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.Error;
                }
                else if (ex.Message.ToLower().Contains("bad request"))
                {
                    // Una RICR_IN000001UV01 è stata respinta
                    // Error di dati errati
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.Error;
                }
                else if (ex.Message.ToLower().Contains("not readable"))
                {
                    // Error di dati errati
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.Error;
                }
                else if (ex.Message.ToLower().Contains("the formato del file is not correct"))
                {
                    // Error di dati errati
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.Error;
                }
                else if (ex.Message.ToLower().Contains("tempo limite fissato"))
                {
                    internalMessage = ex.Message;
                    return ServerResponseStatusType.Error;
                }
                else if (ex.Message.ToLower().Contains("timeout"))
                {
                    // Stores the credentials from parsing under the transaction key of the session
                    // parameters, overwriting any earlier value; the casts require
                    // sessionParameters to be a Dictionary<string, object>.
                    if (((Dictionary<string, object>)sessionParameters).ContainsKey(SESSIONPARAMETERKEY_RDM_ID_TRANSATION)) ((Dictionary<string, object>)sessionParameters)[SESSIONPARAMETERKEY_RDM_ID_TRANSATION] = credenzialiWS; else ((Dictionary<string, object>)sessionParameters).Add(SESSIONPARAMETERKEY_RDM_ID_TRANSATION, credenzialiWS);
                    LogError($"Timout after : {timeout.ToString()}", null, "");
                    internalMessage = ex.Message;
                    xmlInternalResponse = "";
                    // Timeout is the only exception outcome that sets a user message,
                    // TIMEOUT_OPERAZIONE, and returns something other than Error.
                    notifyMessage = TIMEOUT_OPERAZIONE;
                    return ServerResponseStatusType.Timeout;
                }
                else if (ex.Message.ToLower().Contains("the remote server returned an error: (500)"))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // A null resolver keeps LoadXml from fetching external DTDs or entities
                    // referenced by the message text.
                    xmlDoc.XmlResolver = null;
                    // Treats the exception message as XML; a plain-text message leaves an empty
                    // document, so the generic Error below is returned.
                    try
                    {
                        xmlDoc.LoadXml(ex.Message);
                    }
                    catch (XmlException)
                    {
                        xmlDoc = new XmlDocument();
                    }

                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                    nsmgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
                    // When the message holds a SOAP 1.1 Fault, its unqualified faultstring child
                    // becomes both messages; otherwise control falls through to the generic
                    // handling below.
                    if (xmlDoc.SelectSingleNode("//soap:Fault", nsmgr) != null)
                    {
                        internalMessage = xmlDoc.SelectSingleNode("//soap:Fault/faultstring", nsmgr).InnerXml;
                        notifyMessage = internalMessage;
                        return ServerResponseStatusType.Error;
                    }
                }

                // Fallback for any unmatched message, including a 500 without a SOAP fault;
                // notifyMessage keeps any value set earlier or becomes empty.
                internalMessage = ex.Message;
                notifyMessage = notifyMessage ?? string.Empty;
                return ServerResponseStatusType.Error;
            }
            finally
            {
                // Runs on every exit, including the returns inside catch; the request and response
                // XML come from static properties of TraceExtension that capture the SOAP
                // exchange.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, REQUEST, MilleBase.TEXT_XML);
                    SaveRequest(codFisc, SENDER_ID, ReceiverIdForEP, TraceExtension.TraceExtension.XmlRequest.InnerXml, true);
                }

                // Formats outDbl as one "Key:Value" line per entry; any exception while iterating,
                // a null dictionary included, is swallowed and leaves the text empty.
                string outEstr = string.Empty;
                try
                {
                    foreach (var el in outDbl)
                    {
                        outEstr += el.Key + ":" + el.Value + Environment.NewLine;
                    }
                }
                catch (Exception e)
                {
                }

                // This summary record is saved on every exit, even when it is empty.
                SaveRequest(utenteCorrente.CodiceFiscale, SENDER_ID, ReceiverIdForEP, outEstr, false);

                // Whenever a response was captured, it is logged as OK with transmission
                // concluded, even when the acknowledgement was mapped to Error.
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, MilleBase.OK, EsitoTrasmissione.TRASMISSIONE_CONCLUSA);
                    SaveRequest(codFisc, SENDER_ID, ReceiverIdForEP, TraceExtension.TraceExtension.XmlResponse.InnerXml, true);
                }
            }
        }
        #endregion
    }
}
