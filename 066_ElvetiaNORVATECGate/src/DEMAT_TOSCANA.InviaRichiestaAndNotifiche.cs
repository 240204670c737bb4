/*
 * Sends requests to a remote demat service over HTTP and turns its replies into
 * ServerResponseStatusType results plus out strings for the caller. inviaRichiesta posts the body,
 * picks a SOAPAction header or a client certificate, sets the content type by action name and adds
 * an optional proxy, and returns the raw reply text on HTTP 200. On HTTP errors it parses the
 * reply with erroriInvioFromJson and builds the error text with checkErroriSpeciali.
 * interpretaRispostaNotifiche parses a SOAP notification reply, sorting body nodes by local name
 * into fault fields, error lists and action messages, with descrizioneAzione supplying the action
 * text. Each inviaRichiesta call also changes process-wide ServicePointManager settings, and
 * pathDiSistemaModificato inspects the machine-wide Path value in the registry.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Services;
using System.Xml;

namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Parses input as XML and returns one of three statuses. An action-awaitNewNotification
        /// node takes precedence and stops the scan. Otherwise a responseCode node makes it a fault
        /// result, split by whether any error-severity entries were gathered. With neither, the
        /// result is KO_EXCEPTION_OCCURED carrying the other collected messages. Every out
        /// parameter is assigned on each path: unused ones get empty strings, and on the fault path
        /// fields whose node was absent stay null.
        /// </summary>
        private ServerResponseStatusType interpretaRispostaNotifiche(string input, out string IDProcess, out string responseXML, out string descr, out string transazione, out string erroreRecuperabile, out string riconfermail, out string codice, out string descrizione, out string ipaddress, out string provider)
        {
            // The string is turned into UTF-8 bytes so XmlDocument.Load can read it from a stream,
            // and the position is reset to zero so loading starts at the first byte.
            System.IO.Stream str = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(input));
            str.Flush();
            str.Position = 0;
            XmlDocument xml = new XmlDocument();
            xml.Load(str);
            XmlNamespaceManager namespaces = new XmlNamespaceManager(xml.NameTable);
            // Each prefix is bound to whatever URI the root element itself declares for it, so the
            // S:Envelope/S:Body query follows the document's own namespace declarations.
            namespaces.AddNamespace("S", xml.DocumentElement.GetAttribute("xmlns:S"));
            namespaces.AddNamespace("gzip", xml.DocumentElement.GetAttribute("xmlns:gzip"));
            namespaces.AddNamespace("ws", xml.DocumentElement.GetAttribute("xmlns:ws"));
            namespaces.AddNamespace("wsu", xml.DocumentElement.GetAttribute("xmlns:wsu"));
            // exitNotification and esitoFAULT choose which return branch runs after the loop; the
            // fault and tiopayload strings reach the out parameters only on the fault branch.
            bool exitNotification = false;
            bool esitoFAULT = false;
            string faultCode = null;
            string faultDetail = null;
            string faultString = null;
            string faultActor = null;
            string faultMissedFile = null;
            string faultUtc = null;
            string tiopayloadId = null;
            string tiopayloadError = null;
            // sData gathers error-severity messages and errori everything else, each list joined
            // with "||".
            string sData = "";
            string errori = "";

            // Each selected node is dispatched on its local name, and its direct text child is
            // read as value before the dispatch.
            foreach (XmlNode n in xml.SelectNodes("S:Envelope/S:Body", namespaces))
            {
                string nodeName = n.LocalName;
                string value = n.SelectSingleNode("text()", namespaces).InnerXml;

                if (nodeName == "IDProcess")
                {
                    faultCode = value;
                }
                else if (nodeName == "responseCode")
                {
                    faultDetail = value;
                    esitoFAULT = true;
                }
                else if (nodeName == "responseDescr")
                {
                    faultActor = value;
                }
                else if (nodeName == "responseXML" && value.Length > 100)
                {
                    faultMissedFile = value;
                }
                else if (nodeName.StartsWith("outcome-list"))
                {
                    string messageTranscactionId = n.LocalName;
                    string messageTranscactionValue = n.SelectSingleNode("text()", namespaces).InnerXml;

                    if (messageTranscactionId == "IDProcess")
                    {
                        faultString = messageTranscactionValue.Replace("urn:Dedalus:IDProcess:", string.Empty);
                    }

                    if (messageTranscactionId == "UTC")
                    {
                        faultUtc = messageTranscactionValue.Replace("tag:Dedalus:UTC:", string.Empty);
                    }

                    if (messageTranscactionId == "reportCode")
                    {
                        tiopayloadId = messageTranscactionValue;
                    }

                    if (messageTranscactionId == "reportDescription")
                    {
                        tiopayloadError = messageTranscactionValue;
                    }
                }
                else if (nodeName.StartsWith("error"))
                {
                    if (n.SelectSingleNode("outcome/text()", namespaces) != null)
                    {
                        string messageKey = n.SelectSingleNode("outcome/text()", namespaces).InnerXml;
                        string messageValue = n.LocalName;
                        string messageSeverityLvl = "";

                        if (n.SelectSingleNode("severity/text()", namespaces) != null)
                        {
                            messageSeverityLvl = n.SelectSingleNode("severity/text()", namespaces).InnerXml;
                        }

                        if ("error".Equals(messageSeverityLvl.ToLower()))
                        {
                            // The separator is added only when the list already has text, so two
                            // entries give "A <--> error1||B <--> error2" with no leading
                            // separator.
                            if (!string.IsNullOrEmpty(sData))
                            {
                                sData += "||";
                            }

                            sData = sData + messageKey + " <--> " + messageValue;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(errori))
                            {
                                errori += "||";
                            }

                            errori = errori + messageKey + " <--> " + messageValue;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(sData))
                        {
                            sData += "||";
                        }

                        sData += value;
                    }
                }
                else if (nodeName.StartsWith("action"))
                {
                    // Waiting for a new notification ends the scan at once, so later nodes are not
                    // read and any fault data already gathered is dropped by the first branch
                    // below.
                    if (nodeName == "action-awaitNewNotification")
                    {
                        exitNotification = true;
                        break;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(errori))
                        {
                            errori += "||";
                        }

                        // Any other action node adds its text, passed through descrizioneAzione,
                        // to the non-error list.
                        errori += descrizioneAzione(nodeName, value);
                    }
                }
            }

            // Checked before esitoFAULT, so this status wins even when a responseCode node came
            // earlier in the reply.
            if (exitNotification)
            {
                riconfermail = "";
                codice = "";
                descrizione = "";
                provider = "";

                ipaddress = "";
                IDProcess = "";
                responseXML = "";
                descr = "";
                transazione = "";
                erroreRecuperabile = "";
                return ServerResponseStatusType.SERVER_READY_AND_EVENTS_PRESENT;
            }

            // A responseCode node makes the reply a fault whatever its value. The gathered fields
            // map to the out parameters one by one, for example responseCode to descr and
            // responseDescr to erroreRecuperabile.
            if (esitoFAULT)
            {
                transazione = faultCode;
                descr = faultDetail;
                erroreRecuperabile = faultActor;
                riconfermail = faultString;
                codice = faultUtc;
                descrizione = tiopayloadId;
                ipaddress = tiopayloadError;
                provider = faultMissedFile;

                // With no error-severity entries the result is OK_MESSAGE_SENT; otherwise
                // IDProcess and responseXML both carry the joined sData text.
                if (string.IsNullOrEmpty(sData))
                {
                    responseXML = "";
                    IDProcess = "";
                    return ServerResponseStatusType.OK_MESSAGE_SENT;
                }
                else
                {
                    responseXML = sData;
                    IDProcess = sData;
                    return ServerResponseStatusType.OK_WITH_EVENTS;
                }
            }

            riconfermail = "";
            codice = "";
            descrizione = "";
            provider = "";
            transazione = "";
            erroreRecuperabile = "";
            ipaddress = "";
            descr = "";

            // Without a responseCode or an await action, the joined non-error and action text is
            // returned in both IDProcess and responseXML.
            IDProcess = errori;
            responseXML = errori;
            return ServerResponseStatusType.KO_EXCEPTION_OCCURED;
        }

        /// <summary>
        /// For the await action name it returns fixed text meaning no new notification is queued;
        /// any other name returns messaggio unchanged.
        /// </summary>
        private string descrizioneAzione(string descrizione, string messaggio)
        {
            if (descrizione == "action-awaitNewNotification")
            {
                return "Nessuna nuova notifica in coda";
            }

            return messaggio;
        }

        /// <summary>
        /// Posts request to uri and returns OK_MESSAGE_SENT only for HTTP 200, with the reply body
        /// in errJson. Other outcomes return KO_WEBMETHOD_WITH_ERROR with an empty errJson and text
        /// in descrizione and descErr. Timeouts are the exception: they are rethrown as
        /// DematTimeoutException.
        /// </summary>
        private ServerResponseStatusType inviaRichiesta(string uri, string request, string action, int timeoutms, out string errJson, out string descrizione, out string descErr, string soapAction)
        {
            // The current user's CodiceFiscale is the user key for every logSoapEvent call in this
            // method.
            string user = utenteCorrente.CodiceFiscale;
            string message = request;
            // The outgoing body is logged before any network work, so it is recorded even when
            // sending fails.
            logSoapEvent(user, "insideDeMatLegge", "Bambino", message, true);
            // Both settings are static on ServicePointManager and apply to the whole process, not
            // just this request. The callback accepts a server certificate only when TLS
            // validation reported no policy errors.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            ServicePointManager.ServerCertificateValidationCallback = (_, __, ___, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };

            string proxyAddress = null;
            string proxyUsername = null;
            string proxyPassword = null;

            // Proxy settings are read only when ProxyEnabled is set; otherwise proxyAddress stays
            // null and no proxy is assigned below.
            if (credenzialiPerDemat.ProxyEnabled)
            {
                proxyAddress = credenzialiPerDemat.ProxyServer;
                proxyUsername = credenzialiPerDemat.ProxyUsername;
                proxyPassword = credenzialiPerDemat.ProxyPassword;
            }

            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(uri);

            // The SOAPAction header and the client certificate are alternatives. A non-empty
            // soapAction sends the quoted header and no certificate; an empty or null one attaches
            // xHkpcJMmg instead.
            if (!string.IsNullOrEmpty(soapAction))
            {
                req.Headers.Add("SOAPAction", "\"" + soapAction + "\"");
            }
            else
            {
                req.ClientCertificates.Add(xHkpcJMmg);
            }

            req.KeepAlive = true;
            req.Timeout = timeoutms;
            req.Method = "POST";
            // notifyGet sends text/plain, notifyConfirm sends application/json, and any other
            // action leaves the content type unset.
            if (action == "notifyGet")
            {
                req.ContentType = "text/plain";
            }

            if (action == "notifyConfirm")
            {
                req.ContentType = "application/json";
            }

            if (!string.IsNullOrEmpty(proxyAddress))
            {
                // The second argument bypasses the proxy for local addresses; credentials are
                // attached only when a user name is configured.
                var proxy = new WebProxy(proxyAddress, true);
                if (!string.IsNullOrEmpty(proxyUsername))
                {
                    proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                }

                req.Proxy = proxy;
            }

            req.Accept = "";

            Stream stream = null;
            try
            {
                //INSERISCO IN INVIO IL BUSTA
                stream = req.GetRequestStream();

                // WriteLine adds a line terminator after the body, and disposing the writer closes
                // the request stream before GetResponse is called.
                using (StreamWriter streamWriter = new StreamWriter(stream))
                {
                    streamWriter.WriteLine(request);
                    streamWriter.Close();
                }

                string response = string.Empty;
                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }

                    // GetResponse throws WebException for error status codes, so this branch only
                    // sees success codes; any code other than 200 is reported with the server's
                    // status description.
                    if (res != null)
                    {
                        if (res.StatusCode != HttpStatusCode.OK)
                        {
                            errJson = string.Empty;
                            descrizione = "Errore non gestito";
                            descErr = res.StatusDescription;
                            return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                        }
                        else
                        {
                            base.LogDebug("CONTENT ENCODING: " + res.ContentEncoding, null, "");
                            base.LogDebug("CONTENT CHARSET: " + res.CharacterSet, null, "");
                            // The body is logged after the content encoding and charset, and it is
                            // returned in errJson. On success descrizione and descErr are empty.
                            using (StreamReader streamReader = new StreamReader(res.GetResponseStream()))
                            {
                                response = streamReader.ReadToEnd();
                                base.LogDebug(response, null, "");
                                message = response;
                                string headers = string.Empty;

                                // Headers are joined as "name:value||" for the log only; a failure
                                // while reading them is swallowed so that the result does not
                                // change.
                                try
                                {
                                    foreach (string item in res.Headers.AllKeys)
                                    {
                                        headers = headers + item + ":" + res.Headers[item] + "||";
                                    }
                                }
                                catch (Exception)
                                { }

                                logSoapEvent(user, "rispostaHEADERDeMatLegge", "Bambino", headers, false);
                                logSoapEvent(user, "rispostaDeMatLegge", "Bambino", message, true);

                                errJson = response;
                                descrizione = string.Empty;
                                descErr = string.Empty;
                                return ServerResponseStatusType.OK_MESSAGE_SENT;
                            }
                        }
                    }
                    else
                    {
                        errJson = string.Empty;
                        descrizione = "Invio del messaggio fallito";
                        descErr = "HttpWebResponse nulla";
                        return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                    }
                }
            }
            catch (TimeoutException agr)
            {
                // A TimeoutException and a WebException with Timeout status both become
                // DematTimeoutException, which leaves this method instead of producing a status.
                throw new DematTimeoutException("HttpWebRequest ad demat_toscana - timeout");
            }
            catch (WebException a)
            {
                base.LogError("MESSAGGIO WEBEXCEPTION - WRC[" + a.Message, null, "");

                // The request stream may still be open if writing or GetResponse failed, so it is
                // closed here.
                if (stream != null)
                {
                    stream.Close();
                }

                if (a.Status == WebExceptionStatus.Timeout)
                {
                    throw new DematTimeoutException("HttpWebRequest ad demat_toscana - timeout");
                }

                string responseTmp = null;
                // When the server answered with an error status, its body is read, logged and
                // parsed by erroriInvioFromJson; the first parsed entry supplies the code and
                // description text below.
                if (a.Response != null)
                {
                    using (WebResponse aa = a.Response)
                    {
                        HttpStatusCode responseStatusCode = ((HttpWebResponse)aa).StatusCode;
                        base.LogError(string.Format("WebExceptionStatus: {0}", responseStatusCode), null, "");

                        using (Stream n = aa.GetResponseStream())
                        {
                            responseTmp = new StreamReader(n).ReadToEnd();
                            message = responseTmp;
                            logSoapEvent(user, "rispostaDeMatLegge", "Bambino", message, true);
                            base.LogError(responseTmp, null, "");
                        }

                        List<ErroreInvio> res = erroriInvioFromJson(responseTmp);

                        switch (responseStatusCode)
                        {
                            // For HTTP 500, checkErroriSpeciali gets the first chance to supply
                            // the message. Otherwise the first parsed error is used: code
                            // COCRF_003 with description X gives "ERRORE DEMAT : COCRF_003 - X".
                            // An empty list falls back to the raw body.
                            case HttpStatusCode.InternalServerError:
                                {
                                    string s;
                                    if (checkErroriSpeciali(res, out s))
                                    {
                                        errJson = string.Empty;
                                        descrizione = "Errore non gestito";
                                        descErr = s;
                                        return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                                    }

                                    if (res.Count > 0)
                                    {
                                        bool isGeneric = checkErroreBloccante(res);
                                        if (isGeneric)
                                        {
                                            errJson = string.Empty;
                                            descrizione = "Errore non gestito";
                                            descErr = "ERRORE DEMAT : " + res[0].Codice + " - " + res[0].Descrizione;
                                            return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                                        }

                                        errJson = string.Empty;
                                        descrizione = "Errore non gestito";
                                        descErr = "ERRORE DEMAT : " + res[0].Codice + " - " + res[0].Descrizione;
                                        return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                                    }
                                    else
                                    {
                                        errJson = string.Empty;
                                        descrizione = "Errore non gestito";
                                        descErr = "ERRORE DEMAT : " + responseTmp;
                                        return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                                    }
                                }
                            // HTTP 503 reports only the numeric code, as in "DEMAT SERVICE IS
                            // UNAVAILABLE : 503", and the body is not used.
                            case HttpStatusCode.ServiceUnavailable:
                                {
                                    errJson = string.Empty;
                                    descrizione = "Errore non gestito";
                                    descErr = "DEMAT SERVICE IS UNAVAILABLE : " + (int)responseStatusCode;
                                    return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                                }
                            // Other codes use the first parsed error. When nothing was parsed, the
                            // message becomes "Errore sconosciuto" plus the numeric status and the
                            // raw body, e.g. "Errore sconosciuto 404: <body>".
                            default:
                                {
                                    if (res.Count > 0)
                                    {
                                        errJson = string.Empty;
                                        descrizione = "Errore non gestito";
                                        descErr = "ERRORE DEMAT : " + res[0].Codice + " - " + res[0].Descrizione;
                                        return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                                    }
                                    else
                                    {
                                        errJson = string.Empty;
                                        descrizione = "Errore non gestito";
                                        descErr = "Errore sconosciuto " + (int)responseStatusCode + ": " + responseTmp;
                                        return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
                                    }
                                }
                        }
                    }
                }

                // Reached when the WebException carries no response, such as a failed connection
                // or name lookup.
                errJson = string.Empty;
                descrizione = "Invio del messaggio fallito";
                descErr = "WebException senza risposta";
                return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
            }
            catch (Exception q)
            {
                // Any other failure is logged and returned as a status rather than rethrown.
                if (stream != null)
                {
                    stream.Close();
                }

                message = q.Message;
                logSoapEvent(user, "rispostaErrDeMatLegge", "Bambino", message, false);
                base.LogError(q.Message, null, "");

                errJson = string.Empty;
                descrizione = "Errore non gestito";
                descErr = "EXCEPTION : " + q.Message;
                return ServerResponseStatusType.KO_WEBMETHOD_WITH_ERROR;
            }
        }

        /// <summary>
        /// Returns true when the Session Manager Environment key cannot be opened, when Path is
        /// absent, or when its value differs in any way, case included, from the exact text
        /// %SystemRoot%\system32. Only that exact value returns false. The key is opened read-only.
        /// </summary>
        private bool pathDiSistemaModificato()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment", false))
            {
                if (key == null)
                {
                    return true;
                }

                string path = (string)key.GetValue("Path");
                return !@"%SystemRoot%\system32".Equals(path);
            }
        }

        /// <summary>
        /// Returns true at the first entry whose code is COCRF_003, and false for an empty list or
        /// when no entry has that code.
        /// </summary>
        private bool checkErroreBloccante(List<ErroreInvio> res)
        {
            bool coreErrData = false;
            foreach (var e in res)
            {
                if ("COCRF_003".Equals(e.Codice))
                {
                    coreErrData = true;
                    break;
                }
            }

            return coreErrData;
        }

        /// <summary>
        /// Scans the entries in order and stops at the first one that matches any rule, so an
        /// earlier entry wins over a later one. Within one entry the lowercased description rules
        /// are tested before the codes. The voucher and disallowed-characters rules return fixed
        /// text instead of the description. With no match, param is empty and the result is false.
        /// </summary>
        private bool checkErroriSpeciali(List<ErroreInvio> res, out string param)
        {
            foreach (var e in res)
            {
                if (e.Descrizione.ToLower().Contains("file mimeparts"))
                {
                    param = e.Descrizione;
                    return true;
                }

                if (e.Descrizione.ToLower().Contains("[voucher]"))
                {
                    param = "File voucher";
                    return true;
                }

                if (e.Descrizione.ToLower().Contains("caratteri non ammessi"))
                {
                    param = "File caratteri non ammessi";
                    return true;
                }

                // The remaining rules match the code exactly and case-sensitively, and pass the
                // entry's description through as the message.
                if (e.Codice.Equals("COCRF_005"))
                {
                    param = e.Descrizione;
                    return true;
                }

                if (e.Codice.Equals("COCRF_007"))
                {
                    param = e.Descrizione;
                    return true;
                }

                if (e.Codice.Equals("COCRF_015"))
                {
                    param = e.Descrizione;
                    return true;
                }

                if (e.Codice.Equals("COCRF_016"))
                {
                    param = e.Descrizione;
                    return true;
                }

                if (e.Codice.Equals("DEMOC_001"))
                {
                    param = e.Descrizione;
                    return true;
                }

                if (e.Codice.Equals("DEMOC_002"))
                {
                    param = e.Descrizione;
                    return true;
                }

                if (e.Codice.Equals("DESDC_001"))
                {
                    param = e.Descrizione;
                    return true;
                }
            }

            param = "";
            return false;
        }
    }
}
