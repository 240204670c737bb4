/*
 * Cancels a prescription through a SOAP service and turns the acknowledgement into a status plus
 * three out strings. Authentication uses a regional access token when one is configured, otherwise
 * a client certificate. The endpoint comes from region resources with a fixed fallback, and an
 * optional proxy comes from the demat credentials. The acknowledgement details are scanned into
 * UUID and error text and reduced to an ack code (AA, AE, AR or anything else), which picks the
 * status and messages. Exceptions are logged and classified by message text, spoolable requests
 * report Success in either case, and the finally block logs the traced request, the headers and
 * the traced response on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.Xml;
using DAO.Millewin;
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleDemat.Utilities;
using log4net;
using Logger;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        private ServerResponseStatusType AnnullaPrescrizione(string prescriptionNumber, string prescriptionData, string logKey, GenesisType genesisType, out string internalResponse, out string message, out string errorMessage, bool requestFlag)
        {
            // The out parameters start as null so that every return path leaves them assigned,
            // including catch branches that set only errorMessage.
            internalResponse = null;
            message = null;
            errorMessage = null;
            ServerResponseStatusType reval = ServerResponseStatusType.None;
            LogDebug("InitiateCreateAndSendePrescription", null);
            LogDebug(xmlExternalPrescription, null);
            // An empty token means certificate authentication. The DematException below is thrown
            // before the try, so it reaches the caller without the logging and classification done
            // in the catch block.
            string accessToken = responseMetadata.RegionalParameters.GetParameter("PROVIDER_ACCESS_TOKEN");
            if (string.IsNullOrEmpty(accessToken))
            {
                if (!LxFNVTNUq())
                {
                    throw new DematException("DEMAT_ePRESCRIPTION", "Certificate not found");
                }
            }

            // ServicePointManager settings are process-wide, so this callback affects every later
            // HTTPS connection, not only this call. It accepts a server certificate only when
            // there were no policy errors.
            ServicePointManager.ServerCertificateValidationCallback =
            delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            // Also process-wide: it enables TLS 1.0, 1.1 and 1.2 for connections opened after this
            // point.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                                   SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Both variables are declared outside the try so that the parsing after the using
            // block and the finally block can read them. headers stays null if the call fails
            // before it is read.
            ePrescriptionService.MCCI_MT000200UV01AcknowledgementDetail[] listAckDetail = null;
            Dictionary<string, string> headers = null;


            try
            {

                using (var service = new ePrescriptionService.GestionePrescription_Service())
                {
                    // The URL is looked up per region. A null or empty result falls back to the
                    // fixed endpoint below.
                    var serviceUrl = (string)ManagerProxy.getInstance()
                                                       .PropertiesManager.getResourceForRegion("DEMAT_TOSCANA",
                                                       mLsPkdDq, utenteCorrente.CodiceRegione);
                    if (string.IsNullOrEmpty(serviceUrl))
                    {
                        serviceUrl = "https://prescription-gateway.example/SAC_SPR/GestionePrescription?wsdl";
                    }
                    service.Url = serviceUrl;
                    // The token is reset to empty first, so the token and the client certificate
                    // are never both used: a token suppresses the certificate.
                    service.AccessToken = string.Empty;
                    if (!string.IsNullOrEmpty(accessToken))
                    {
                        service.AccessToken = accessToken;
                    }
                    else
                    {
                        service.ClientCertificates.Add(xHkpcJMmg);
                    }
                    service.Timeout = TIyOoQrla();

                    var proxyServer = (string)null;
                    var proxyUsername = (string)null;
                    var proxyPassword = (string)null;

                    // A proxy is set only when it is enabled and a server is given. Credentials
                    // are added only when there is a username, and the password may be null.
                    if (credenzialiPerDemat.ProxyEnabled)
                    {
                        proxyServer = credenzialiPerDemat.ProxyServer;
                        proxyUsername = credenzialiPerDemat.ProxyUsername;
                        proxyPassword = credenzialiPerDemat.ProxyPassword;
                        if (!string.IsNullOrEmpty(proxyServer))
                        {
                            // The second argument makes requests to local addresses bypass the
                            // proxy.
                            WebProxy proxy = new WebProxy(proxyServer, true);
                            if (!string.IsNullOrEmpty(proxyUsername))
                                proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                            service.Proxy = proxy;
                        }
                    }

                    // Only the details of the first acknowledgement are kept. If there is none,
                    // listAckDetail is null.
                    ePrescriptionService.RCMR_IN000023UV02 xmlDoc = SWie27FIE(prescriptionNumber, prescriptionData, logKey, requestFlag);
                    listAckDetail = service.GestioneAnnullamentoPrescrizione(xmlDoc).acknowledgement.FirstOrDefault()?.acknowledgementDetail;
                    // The headers are captured before the service is disposed so that the finally
                    // block can log them.
                    headers = service.Headers;
                }

                // This is the first text of the first detail the predicate matches, or null when
                // there is no match. A null code ends in the unrecognised-outcome branch unless
                // errors force AR.
                string ackCode = listAckDetail.FirstOrDefault(a.FDUYyJPtG1.WLmrZUmMvE)?.text?.Text?.FirstOrDefault();
                string uuidInfo = string.Empty;
                // Each matching detail appends "UUID : <uuid> <value> ". For example, details (u1,
                // v1) and (u2, v2) give "UUID : u1 v1 UUID : u2 v2 ".
                foreach (var detail in listAckDetail.ToList().FindAll(a.FDUYyJPtG1.JbmrfrKVuP))
                {
                    var uuid = detail.dataInfo.FirstOrDefault(a.FDUYyJPtG1.Gv1rEpm4aB)?.Value;
                    // uuid comes from a null-conditional access, so the comparison is written to
                    // accept a detail without the matching dataInfo.
                    if (!"UUID".Equals(uuid))
                        uuidInfo += @"UUID : " + uuid + @" " +
                              detail.dataInfo.FirstOrDefault(a.FDUYyJPtG1.uTHrpBhcFL)?.Value + " ";
                }
                string errorInfo = string.Empty;
                // This uses the same format as uuidInfo but collects a different set of details
                // into errorInfo.
                foreach (var detail in listAckDetail.ToList().FindAll(a.FDUYyJPtG1.DULrniyANE))
                {
                    var uuid = detail.dataInfo.FirstOrDefault(a.FDUYyJPtG1.fGMrbaI25V)?.Value;
                    if (!"UUID".Equals(uuid))
                        errorInfo += @"UUID : " + uuid + @" " +
                              detail.dataInfo.FirstOrDefault(a.FDUYyJPtG1.Q69rBF0I6F)?.Value + " ";
                }
                // These details count only when no ack code was found. Each one then appends
                // "Codice errore : [code] Descrizione errore : [text]" to errorInfo and forces the
                // code to AR.
                var hasErrors = false;
                foreach (var detail in listAckDetail.ToList().FindAll(a.FDUYyJPtG1.YIMrhMk9sT))
                {
                    if (string.IsNullOrEmpty(ackCode))
                    {
                        errorInfo += "Codice errore : [" + detail.code.code + "] " +
                              "Descrizione errore : [" + detail.text.Text[0] + "]";
                        hasErrors = true;
                    }
                }
                if (hasErrors)
                {
                    ackCode = "AR";
                }

                // prefix is empty, so the messages begin with a colon. For AR with errorInfo "X",
                // message is "X" and errorMessage is ":: X". With no errorInfo, both are ":".
                var prefix = "";
                // AA and AE both build an internal response. AE also fills the messages and
                // downgrades the status to FailWithContent.
                if (ackCode == "AA" || ackCode == "AE")
                {
                    errorMessage = String.Empty;
                    message = String.Empty;
                    reval = ServerResponseStatusType.Success;
                    if (ackCode.Equals("AE"))
                    {
                        // errorInfo and uuidInfo are joined with a newline, keeping only the
                        // pieces the predicate passes.
                        string details = string.Join(Environment.NewLine, new string[] { errorInfo, uuidInfo }.Where(a.FDUYyJPtG1.D6lrJ5sBkj));
                        message = string.IsNullOrWhiteSpace(details) ? prefix + ":" : details;
                        errorMessage = prefix + ":" + (!string.IsNullOrWhiteSpace(details) ? ": " + details : string.Empty);
                        reval = ServerResponseStatusType.FailWithContent;
                    }
                    // The internal response is XML built from three entries: a Message text, an
                    // Error text (either may be null) and the current local time as dd/MM/yyyy
                    // HH:mm:ss.
                    Dictionary<string, string> map = new Dictionary<string, string>();
                    map.Add("Message", listAckDetail.FirstOrDefault(a.FDUYyJPtG1.HVfrxEWp5y)?.text?.Text?.FirstOrDefault());
                    map.Add("Error", listAckDetail.FirstOrDefault(a.FDUYyJPtG1.JM0r8efKaK)?.text?.Text?.FirstOrDefault());
                    map.Add("DataAttestazione", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                    internalResponse = Eu.Teltaza.MilleCommons.Utility.MilleUtils.GetXmlInternalResponse(map);
                }
                else if (ackCode == "AR")
                {
                    // An AR outcome carries no internal response, and its messages come from
                    // errorInfo only, not from the UUID text.
                    message = string.IsNullOrWhiteSpace(errorInfo) ? prefix + ":" : errorInfo;
                    errorMessage = prefix + ":" + (!string.IsNullOrWhiteSpace(errorInfo) ? ": " + errorInfo : string.Empty);
                    internalResponse = "";
                    reval = ServerResponseStatusType.FailWithInternalMessage;
                }
                else
                {
                    // Any other code, including null, is reported with "Esito non riconosciuto: "
                    // followed by the code, so a null code leaves just the label.
                    message = "Esito non riconosciuto: " + ackCode;
                    errorMessage = message;
                    internalResponse = "";
                    reval = ServerResponseStatusType.FailWithInternalMessage;
                }

                // A spoolable request returns Success whatever status was computed, but the out
                // strings keep the values set above.
                if (genesisType == GenesisType.Spoolable)
                {
                    return ServerResponseStatusType.Success;
                }

                return reval;
            }
            catch (Exception ex)
            {
                // The error is written to the application log, to the demat response log and,
                // tagged ERROR, to the per-key log.
                LogError(ex.Message, ex);
                DematLogManager.LogResponse(ex.Message, projectId, "DEMAT_TOSCANA", true, "GestioneAnnullamentoPrescrizione");
                v6WLAAUGk(logKey, ezTBDI72Z, "ERROR", ex.Message, false);
                // A spoolable request clears all outputs and reports Success even when the call
                // threw.
                if (genesisType == GenesisType.Spoolable)
                {
                    internalResponse = string.Empty;
                    message = string.Empty;
                    errorMessage = string.Empty;
                    return ServerResponseStatusType.Success;
                }

                // Matching is case-insensitive because the message is lowered, and the first
                // matching check returns. The authentication, token and activation cases set only
                // errorMessage, so message stays as it was.
                if (ex.Message.ToLower().Contains("error during authentication"))
                {
                    errorMessage = ex.Message;
                    return ServerResponseStatusType.FailWithInternalMessage;
                }
                if (ex.Message.ToLower().Contains("invalid authentication"))
                {
                    errorMessage = ex.Message;
                    return ServerResponseStatusType.FailWithInternalMessage;
                }
                if (ex.Message.ToLower().Contains("error during access token validation"))
                {
                    errorMessage = ex.Message;
                    return ServerResponseStatusType.FailWithInternalMessage;
                }
                if (ex.Message.ToLower().Contains("attivare") ||
                    ex.Message.ToLower().Contains("provideridentifier inesistente"))
                {
                    errorMessage = ex.Message;
                    return ServerResponseStatusType.FailWithInternalMessage;
                }
                // A mismatching delivery mode maps to NoMessages rather than to a failure status.
                if (ex.Message.ToLower().Contains("modalita di erogazione non corrispondente"))
                {
                    errorMessage = ex.Message;
                    return ServerResponseStatusType.NoMessages;
                }
                // Here the exception text is expected to be a whole SOAP envelope. If it is not
                // well-formed XML, the document stays empty and handling falls through to the
                // generic failure below.
                if (ex.Message.ToLower().Contains("not in a valid state to modify"))
                {
                    XmlDocument xmlEx = new XmlDocument();
                    try
                    {
                        xmlEx.LoadXml(ex.Message);
                    }
                    catch (XmlException)
                    {
                        xmlEx = new XmlDocument();
                    }
                    var namespaceManager = new XmlNamespaceManager(xmlEx.NameTable);
                    namespaceManager.AddNamespace("ns", "http://schemas.xmlsoap.org/soap/envelope/");
                    // Envelope, Body and Fault are matched in the SOAP envelope namespace, while
                    // faultstring is matched unqualified. Its InnerXml becomes both errorMessage
                    // and message.
                    if (xmlEx.SelectSingleNode("ns:Envelope/ns:Body/ns:Fault/faultstring",
                        namespaceManager) != null)
                    {
                        errorMessage = xmlEx.SelectSingleNode("ns:Envelope/ns:Body/ns:Fault/faultstring",
                            namespaceManager).InnerXml;
                        message = errorMessage;
                        return ServerResponseStatusType.FailWithInternalMessage;
                    }
                }

                // Everything unmatched ends as FailWithMessage with the exception text. The next
                // line turns a null message into an empty string and leaves any other value
                // unchanged.
                errorMessage = ex.Message;
                message = message + "" ?? string.Empty;
                return ServerResponseStatusType.FailWithMessage;
            }
            finally
            {
                // The finally block runs on every path, including early returns and exceptions, so
                // the request is logged even when the call failed. Logging happens only when the
                // trace extension captured a request document.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    DematLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml,
                        projectId, "DEMAT_TOSCANA", true, "GestioneAnnullamentoPrescrizione");
                    v6WLAAUGk(logKey, ezTBDI72Z, "REQ", TraceExtension.TraceExtension.XmlRequest.InnerXml, false);
                }

                // headers is null when the call failed before it was read. The foreach then
                // throws, the empty catch swallows the exception, and headerText stays empty so
                // that logging continues.
                string headerText = string.Empty;
                try
                {
                    foreach (var header in headers)
                    {
                        headerText = headerText + header.Key + ":" + header.Value + Environment.NewLine;
                    }

                }
                catch (Exception)
                {

                }

                // The headers are logged under the current user's fiscal code with fixed tags, not
                // under logKey like the request and the response.
                v6WLAAUGk(utenteCorrente.CodiceFiscale, "SACSPR", "HEADERS", headerText, false);

                // The response is logged to the same two logs as the request, and only when a
                // response document was captured.
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DematLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml,
                        projectId, "DEMAT_TOSCANA", true, "GestioneAnnullamentoPrescrizione");
                    v6WLAAUGk(logKey, ezTBDI72Z, "RESP", TraceExtension.TraceExtension.XmlResponse.InnerXml, false);
                }
            }
        }
    }
}
