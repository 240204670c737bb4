/*
 * Sends a cancellation request for an electronic prescription to a SOAP web service and turns the
 * acknowledgement into a status code and three message strings. The service client is set up with
 * the configured URL, either an access token or a client certificate, a timeout and an optional
 * proxy, and is then called with a message built by getXmlAnnullamentoPrescrizione. The
 * acknowledgement details are sorted by type and code into an outcome code, warnings and
 * information messages, and these choose OK, OK_WITH_ERROR or ERROR. Exceptions are sorted by the
 * text of their message into ERROR, Timeout_Second or INTERNAL_ERROR. A finally block always logs
 * the traced request, the response headers and the traced response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat.ePrescriptionService;

namespace Eu.Teltaza.MilleDemat
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Returns the outcome of the cancellation and fills dematStringCode (an internal XML
        /// response on success), dematStringMessage (text for the user) and dematDetailMessage (a
        /// longer detail). When genesisType is Type2, the result is OK on every path that returns,
        /// whatever the service answered.
        /// </summary>
        private ServerResponseStatusType AnnullaPrescrizione(string cfmedico, string nre, string utente, GenesisType genesisType, out string dematStringCode, out string dematStringMessage, out string dematDetailMessage, bool test)
        {
            // The chained assignment sets all three out parameters to null first, so each of them
            // has a value on every path, including paths that later leave one untouched.
            dematStringCode = (dematStringMessage = (dematDetailMessage = null));
            ServerResponseStatusType result = ServerResponseStatusType.NONE;
            base.LogDebug(LOG_BEGIN, null, "");
            base.LogDebug(this.xmlExternalPrescription, null, "");
            // A non-empty ACCESSTOKEN regional parameter selects token authentication. Without
            // one, a client certificate is needed, and the call is refused before any network work
            // unless BoolDemat() returns true.
            string parameter = this.responseMetadata.RegionalParameters.GetParameter("ACCESSTOKEN");
            if (string.IsNullOrEmpty(parameter) && !this.BoolDemat())
            {
                throw new DematException(ErrorCode.E_GENERICERROR, ErrorMessage.E_CLIENT_CERTIFICATE_MANDATORY_INTERNAL);
            }
            // Both of these settings are static on ServicePointManager, so they apply to every
            // later HTTPS connection in the process, not only to this call. The callback accepts a
            // server certificate only when validation reported no policy errors.
            ServicePointManager.ServerCertificateValidationCallback = ((object o, X509Certificate c, X509Chain ch, SslPolicyErrors e) => e == SslPolicyErrors.None);
            ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13);
            // These are declared outside the try so that the finally block can still read headers
            // after the service object has been disposed.
            MCCI_MT000200UV01AcknowledgementDetail[] acknowledgementDetails = null;
            Dictionary<string, string> headers = null;
            ServerResponseStatusType failureResult;
            try
            {
                // The service is disposed at the end of this block, so the acknowledgement details
                // and headers are copied out before parsing begins.
                using (GestionePrescription_Service gestionePrescription_Service = new GestionePrescription_Service())
                {
                    // An empty or missing HTTP_CALL_URL parameter falls back to the production URL
                    // held in DEMAT_BASE.
                    string url = this.responseMetadata.RegionalParameters.GetParameter("HTTP_CALL_URL");
                    if (string.IsNullOrEmpty(url))
                    {
                        url = DEMAT_BASE.Prod_Call_URL;
                    }
                    gestionePrescription_Service.Url = url;
                    // The token is first reset to empty, so the service never carries a token over
                    // from earlier use. A non-empty token replaces it; otherwise the client
                    // certificate is attached instead.
                    gestionePrescription_Service.AccessToken = string.Empty;
                    if (!string.IsNullOrEmpty(parameter))
                    {
                        gestionePrescription_Service.AccessToken = parameter;
                    }
                    else
                    {
                        gestionePrescription_Service.ClientCertificates.Add(this.clientCertificateForWS);
                    }
                    gestionePrescription_Service.Timeout = this.GetTimeout();
                    string proxyServer = null;
                    string proxyUsername = null;
                    string proxyPassword = null;
                    // A proxy is used only when it is enabled and a server is given. The second
                    // WebProxy argument bypasses the proxy for local addresses. Credentials are
                    // added only when a username is present, and the password may then be null or
                    // empty.
                    if (this.credenzialiPerDemat.ProxyEnabled)
                    {
                        proxyServer = this.credenzialiPerDemat.ProxyServer;
                        proxyUsername = this.credenzialiPerDemat.ProxyUsername;
                        proxyPassword = this.credenzialiPerDemat.ProxyPassword;
                        if (!string.IsNullOrEmpty(proxyServer))
                        {
                            WebProxy webProxy = new WebProxy(proxyServer, true);
                            if (!string.IsNullOrEmpty(proxyUsername))
                            {
                                webProxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                            }
                            gestionePrescription_Service.Proxy = webProxy;
                        }
                    }
                    RCMR_IN000023UV02 rcmr_IN000023UV = this.getXmlAnnullamentoPrescrizione(cfmedico, nre, utente, test);
                    // Only the first acknowledgement is read. If the response holds none,
                    // acknowledgementDetails stays null, and the LINQ calls that follow throw,
                    // which sends control to the catch block.
                    acknowledgementDetails = gestionePrescription_Service.GestioneAnnullamentoPrescrizione(rcmr_IN000023UV).acknowledgement.FirstOrDefault<MCCI_MT000200UV01Acknowledgement>()?.acknowledgementDetail;
                    headers = gestionePrescription_Service.Headers;
                }
                // The first text of the FATAL_STD001 detail becomes the outcome code, outcomeCode,
                // which is compared against OK, OK_WARNING and KO below.
                MCCI_MT000200UV01AcknowledgementDetail fatalDetail = acknowledgementDetails.FirstOrDefault((MCCI_MT000200UV01AcknowledgementDetail x) => x.code.code.Equals("FATAL_STD001"));
                string fatalText;
                if (fatalDetail == null)
                {
                    fatalText = null;
                }
                else
                {
                    ED fatalTextElement = fatalDetail.text;
                    if (fatalTextElement == null)
                    {
                        fatalText = null;
                    }
                    else
                    {
                        string[] fatalTexts = fatalTextElement.Text;
                        fatalText = ((fatalTexts == null) ? null : fatalTexts.FirstOrDefault<string>());
                    }
                }
                string outcomeCode = fatalText;
                string infoMessages = string.Empty;
                // Type "I" details are gathered into infoMessages, except those whose PARENT_CODE equals
                // DATA_INFO_PARENT_CODE_VALUE. infoMessages reaches the user only in the OK_WARNING case.
                foreach (MCCI_MT000200UV01AcknowledgementDetail mcci_MT000200UV01AcknowledgementDetail in (from s in acknowledgementDetails.ToList<MCCI_MT000200UV01AcknowledgementDetail>()
                where s.type.Equals("I")
                select s).ToList<MCCI_MT000200UV01AcknowledgementDetail>())
                {
                    // A detail with PARENT_CODE "X1" and DETAIL "Campo mancante" adds the line
                    // "Errore: X1 - Description: Campo mancante". A missing PARENT_CODE or DETAIL
                    // gives an empty slot in the line.
                    string parentCode = mcci_MT000200UV01AcknowledgementDetail.dataInfo.FirstOrDefault((DataInfoType x) => x.Name.Equals("PARENT_CODE"))?.Value;
                    if (!DATA_INFO_PARENT_CODE_VALUE.Equals(parentCode))
                    {
                        string detail = mcci_MT000200UV01AcknowledgementDetail.dataInfo.FirstOrDefault((DataInfoType x) => x.Name.Equals("DETAIL"))?.Value;
                        infoMessages += string.Format("Errore: {0} - Description: {1}\n", parentCode, detail);
                    }
                }
                string warningsAndErrors = string.Empty;
                // Type "W" details whose PARENT_CODE is not "OK" are gathered into warningsAndErrors, which
                // also feeds the KO message.
                foreach (MCCI_MT000200UV01AcknowledgementDetail mcci_MT000200UV01AcknowledgementDetail2 in (from s in acknowledgementDetails.ToList<MCCI_MT000200UV01AcknowledgementDetail>()
                where s.type.Equals("W")
                select s).ToList<MCCI_MT000200UV01AcknowledgementDetail>())
                {
                    // Warning details whose PARENT_CODE is exactly "OK" are not reported.
                    string parentCode = mcci_MT000200UV01AcknowledgementDetail2.dataInfo.FirstOrDefault((DataInfoType x) => x.Name.Equals("PARENT_CODE"))?.Value;
                    if (!"OK".Equals(parentCode))
                    {
                        string detail = mcci_MT000200UV01AcknowledgementDetail2.dataInfo.FirstOrDefault((DataInfoType x) => x.Name.Equals("DETAIL"))?.Value;
                        warningsAndErrors += string.Format("Warning: {0} - Description: {1}\n", parentCode, detail);
                    }
                }
                bool hasErrorDetails = false;
                // Type "E" details count only when no outcome code was found. Their code and first
                // text go into warningsAndErrors, and the outcome is forced to KO.
                foreach (MCCI_MT000200UV01AcknowledgementDetail mcci_MT000200UV01AcknowledgementDetail3 in (from s in acknowledgementDetails.ToList<MCCI_MT000200UV01AcknowledgementDetail>()
                where s.type.Equals("E")
                select s).ToList<MCCI_MT000200UV01AcknowledgementDetail>())
                {
                    // When outcomeCode already has a value, error details are ignored. For
                    // example, with no FATAL_STD001 text and two "E" details, both are added to
                    // warningsAndErrors and the outcome becomes KO.
                    if (string.IsNullOrEmpty(outcomeCode))
                    {
                        warningsAndErrors += string.Format("Error: {0} - Description: {1}\n", mcci_MT000200UV01AcknowledgementDetail3.code.code, mcci_MT000200UV01AcknowledgementDetail3.text.Text[0]);
                        hasErrorDetails = true;
                    }
                }
                if (hasErrorDetails)
                {
                    outcomeCode = "KO";
                }
                string detailPrefix = "\n";
                // OK and OK_WARNING count as success. KO is an error explained by warningsAndErrors. Any other
                // value, including none, is an error that echoes the raw code.
                if (!(outcomeCode == "OK") && !(outcomeCode == "OK_WARNING"))
                {
                    if (!(outcomeCode == "KO"))
                    {
                        // An unknown code such as "XYZ" gives "ERROR: XYZ", and a null outcome
                        // gives "ERROR: " on its own. Both messages hold the same text.
                        dematDetailMessage = "ERROR: " + outcomeCode;
                        dematStringMessage = dematDetailMessage;
                        dematStringCode = string.Empty;
                        result = ServerResponseStatusType.ERROR;
                    }
                    else
                    {
                        // When KO came with no warning or error text, a fixed regional message is
                        // used. Otherwise the collected lines become the user message.
                        if (string.IsNullOrWhiteSpace(warningsAndErrors))
                        {
                            dematStringMessage = "Esito negativo da Regione; dettaglio non disponibile; Codice esito: " + detailPrefix + " .";
                        }
                        else
                        {
                            dematStringMessage = ((warningsAndErrors != null) ? warningsAndErrors : "");
                        }
                        // The detail message starts with detailPrefix (a newline) and ends with
                        // the collected text, but only when there is any.
                        dematDetailMessage = string.Concat(new string[]
                        {
                            detailPrefix,
                            ") Errore intercettato. Codice esito: ",
                            (!string.IsNullOrWhiteSpace(warningsAndErrors)) ? string.Concat("dettaglio avviso: ", warningsAndErrors) : string.Empty
                        });
                        dematStringCode = string.Empty;
                        result = ServerResponseStatusType.ERROR;
                    }
                }
                else
                {
                    dematDetailMessage = string.Empty;
                    dematStringMessage = string.Empty;
                    result = ServerResponseStatusType.OK;
                    // Only OK or OK_WARNING reach this branch, so outcomeCode is not null here.
                    // Plain OK keeps both messages empty.
                    if (outcomeCode.Equals("OK_WARNING"))
                    {
                        // Warnings come first and information second, joined by a newline, and
                        // blank parts are left out. If both are blank, the fixed regional message
                        // takes their place.
                        string warningsAndInfo = string.Join(Environment.NewLine, new string[] { warningsAndErrors, infoMessages }.Where((string x) => !string.IsNullOrWhiteSpace(x)));
                        if (string.IsNullOrWhiteSpace(warningsAndInfo))
                        {
                            dematStringMessage = "Esito negativo da Regione; dettaglio non disponibile; Codice esito: " + detailPrefix + " .";
                        }
                        else
                        {
                            dematStringMessage = ((warningsAndInfo != null) ? warningsAndInfo : "");
                        }
                        dematDetailMessage = string.Concat(new string[]
                        {
                            detailPrefix,
                            ") Avviso intercettato. Codice esito: ",
                            (!string.IsNullOrWhiteSpace(warningsAndInfo)) ? string.Concat("dettaglio avviso: ", warningsAndInfo) : string.Empty
                        });
                        // OK_WARNING is a success that carries messages, and callers get
                        // OK_WITH_ERROR rather than OK.
                        result = ServerResponseStatusType.OK_WITH_ERROR;
                    }
                    // esitoValidazione and esitoValidazioneDescrizione both take the first text of
                    // the first detail whose code is "OK", or null when there is none. The
                    // timestamp uses the sortable "s" pattern in local time, with no offset.
                    Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
                    dictionary2.Add("esitoValidazione", (from x in acknowledgementDetails
                    where x.code.code.Equals("OK")
                    select x).FirstOrDefault<MCCI_MT000200UV01AcknowledgementDetail>()?.text?.Text?.FirstOrDefault<string>());
                    dictionary2.Add("esitoValidazioneDescrizione", (from x in acknowledgementDetails
                    where x.code.code.Equals("OK")
                    select x).FirstOrDefault<MCCI_MT000200UV01AcknowledgementDetail>()?.text?.Text?.FirstOrDefault<string>());
                    dictionary2.Add("dataTimeRisposta", DateTime.Now.ToString("s"));
                    Dictionary<string, string> xmlParameters = dictionary2;
                    // The parameter dictionary is passed to MilleUtils.GetXmlInternalResponse, and
                    // its result is the code string returned on success.
                    dematStringCode = MilleUtils.GetXmlInternalResponse(xmlParameters);
                }
                if (genesisType == GenesisType.Type2)
                {
                    return ServerResponseStatusType.OK;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Every failure is logged and saved at high priority before it is classified,
                // whichever branch follows.
                base.LogError(ex.Message, ex, "");
                base.LogResponse(ex.Message, "ePresScrittura", "NRE=");
                this.SaveDebugOutput(utente, "ANNULLA", PRIORITY.PRIORITY_HIGH, ex.Message, false);
                // The checks run in order, and the first match wins. Type2 comes first and hides
                // every failure as OK with empty messages. A message that holds both "timeout" and
                // "http" is handled by the timeout branch.
                if (genesisType == GenesisType.Type2)
                {
                    dematStringCode = string.Empty;
                    dematStringMessage = string.Empty;
                    dematDetailMessage = string.Empty;
                    failureResult = ServerResponseStatusType.OK;
                }
                else if (ex.Message.ToLower().Contains("timeout"))
                {
                    dematDetailMessage = ex.Message;
                    failureResult = ServerResponseStatusType.ERROR;
                }
                else if (ex.Message.ToLower().Contains("http"))
                {
                    dematDetailMessage = ex.Message;
                    failureResult = ServerResponseStatusType.ERROR;
                }
                else if (ex.Message.ToLower().Contains("named expression is not found"))
                {
                    dematDetailMessage = ex.Message;
                    failureResult = ServerResponseStatusType.ERROR;
                }
                else if (ex.Message.ToLower().Contains("no such host is known") || ex.Message.ToLower().Contains("name resolution failure"))
                {
                    dematDetailMessage = ex.Message;
                    failureResult = ServerResponseStatusType.ERROR;
                }
                else if (ex.Message.ToLower().Contains("element has mixed"))
                {
                    // A message containing "element has mixed" is the only case that maps to
                    // Timeout_Second.
                    dematDetailMessage = ex.Message;
                    failureResult = ServerResponseStatusType.Timeout_Second;
                }
                else if (ex.Message.ToLower().Contains("internal server error"))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // With no XmlResolver set, external resources such as DTDs named in the
                    // message are not fetched while it is parsed.
                    xmlDocument.XmlResolver = null;
                    try
                    {
                        xmlDocument.LoadXml(ex.Message);
                    }
                    catch (XmlException)
                    {
                        // When the message is not XML, an empty document is used. The Fault lookup
                        // then finds nothing and the INTERNAL_ERROR branch is taken.
                        xmlDocument = new XmlDocument();
                    }
                    XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                    xmlNamespaceManager.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
                    // When a SOAP Fault is present, the inner XML of its detail becomes both the
                    // user message and the detail message.
                    if (xmlDocument.SelectSingleNode("//soap:Fault", xmlNamespaceManager) != null)
                    {
                        dematStringMessage = (dematDetailMessage = xmlDocument.SelectSingleNode("//soap:Fault/detail", xmlNamespaceManager).InnerXml);
                        failureResult = ServerResponseStatusType.ERROR;
                    }
                    else
                    {
                        dematDetailMessage = ex.Message;
                        // dematStringMessage is still null from the start of the method at this
                        // point, so this makes it an empty string.
                        dematStringMessage = dematStringMessage ?? string.Empty;
                        failureResult = ServerResponseStatusType.INTERNAL_ERROR;
                    }
                }
                else
                {
                    dematDetailMessage = ex.Message;
                    dematStringMessage = dematStringMessage ?? string.Empty;
                    failureResult = ServerResponseStatusType.INTERNAL_ERROR;
                }
            }
            finally
            {
                // The finally block runs after the returns in the try block as well as after the
                // catch block. The request and response XML come from static properties on
                // TraceExtension, which are read here without checking which call set them.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                {
                    base.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "ePresScrittura", "NRE=");
                    this.SaveDebugOutput(utente, "ANNULLA", PRIORITY.PRIORITY_LOW, TraceExtension.TraceExtension.XmlRequest.InnerXml, false);
                }
                string headerText = string.Empty;
                // headers stays null if the call failed before the headers were read. The
                // swallowed exception then lets logging go on with an empty header text.
                try
                {
                    // Each header is written as "Key: Value" followed by s_br. For example, two
                    // headers give two such entries one after the other.
                    foreach (KeyValuePair<string, string> keyValuePair in headers)
                    {
                        headerText = string.Concat(new string[]
                        {
                            headerText,
                            keyValuePair.Key,
                            ": ",
                            keyValuePair.Value,
                            s_br
                        });
                    }
                }
                catch (Exception)
                {
                }
                // The headers are saved under the current user's CodiceFiscale, while the request
                // and response are saved under the utente argument.
                this.SaveDebugOutput(this.utenteCorrente.CodiceFiscale, "ANNULLA", PRIORITY.PRIORITY_MEDIUM, headerText, false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    base.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "ePresScrittura", "NRE=");
                    this.SaveDebugOutput(utente, "ANNULLA", PRIORITY.PRIORITY_HIGH, TraceExtension.TraceExtension.XmlResponse.InnerXml, false);
                }
            }
            // Only the catch block assigns failureResult; the try block always returns on its own.
            return failureResult;
        }
    }
}
