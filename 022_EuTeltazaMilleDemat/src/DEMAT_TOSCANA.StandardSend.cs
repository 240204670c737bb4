/*
 * Parses an XML reply into a status plus many output strings, and posts a document over HTTPS,
 * turning each outcome into a status and an error code. The parser walks every "element" under
 * "Root/fields" and sorts values by each element's fieldname attribute. Three results are
 * possible, checked in fixed order: a "tokenPass0" field wins over everything, then the presence
 * of "codiceCategoriaDoc", and otherwise a protocol result built from the collected pieces. The
 * sender logs the request and the response, picks bearer-token or client-certificate
 * authentication, and maps HTTP failures to error status 3 or 503. Small helpers classify
 * extracted errors and read a registry flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Xml;

using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Microsoft.Win32;

namespace Eu.Teltaza.MilleDemat
{
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Analizza il messaggio di risposta.
        /// </summary>
        private ServerResponseStatusType AnalizzaMessaggioResponse_STANDARD(string responseText, out string token, out string printContent, out string codiceCategoriaDoc, out string xml, out string decodificaCategoriaDoc, out string codiceErrore, out string dettaglioErrore, out string solveAction, out string errorCode, out string decodificaErrore)
        {
            // Only token and printContent start as empty strings, because they are built by
            // appending; the other results start null and keep null if their field never appears.
            bool isHandledError = false;
            string xmlRetVal = null;
            string codiceCategoriaDocRetVal = null;
            string decodificaCategoriaDocRetVal = null;
            string err_codeRetVal = null;
            string err_msgRetVal = null;
            string solveActionRetVal = null;
            string errorCodeRetVal = null;
            string decodificaErroreRetVal = null;
            string tokenRetVal = "";

            string printContentRetval = "";

            // The reply is turned into UTF-8 bytes and read back through a stream, so an input
            // that is not well-formed XML throws from Load and no status is returned.
            System.IO.Stream blob = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(responseText));
            blob.Flush();
            blob.Position = 0;
            System.Xml.XmlDocument xmlRispostaDocument = new System.Xml.XmlDocument();
            xmlRispostaDocument.Load(blob);

            System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(xmlRispostaDocument.NameTable);
            ns.AddNamespace("Soap", "http://www.w3.org/2003/05/soap-envelope");
            ns.AddNamespace("MiDttXml", "http://www.midttxml/IndicePA/xsd");
            ns.AddNamespace("customSchema", "http://custom.regione.toscana.it");


            // Modifica aggiunta per cambiare la decodifica degli errori
            // quando la categoria del documento non è conforme
            bool notConformeRS = false;


            // The XPath has no prefix, so it matches elements in no namespace anywhere under Root.
            // Each matched element must have a "name" child with a "fieldname" attribute and a
            // "value" child; if either is missing, the lookups throw NullReferenceException.
            foreach (System.Xml.XmlNode servernode in xmlRispostaDocument.SelectNodes("//Root/fields/element", ns))
            {
                string attributiFieldname = servernode.SelectSingleNode("name", ns).Attributes["fieldname"].Value;
                string nodeVal = servernode.SelectSingleNode("value", ns).InnerXml;

                // Fields whose fieldname matches none of the branches below are ignored. When a
                // fieldname appears more than once, the last value wins.
                if (attributiFieldname == "xml")
                {
                    xmlRetVal = nodeVal;
                }
                else if (attributiFieldname == "codiceCategoriaDoc")
                {
                    codiceCategoriaDocRetVal = nodeVal;
                    // Finding this field alone switches the whole result to the non-conforming
                    // branch after the loop, whatever else the reply holds.
                    notConformeRS = true;
                }
                else if (attributiFieldname == "decodificaCategoriaDoc")
                {
                    decodificaCategoriaDocRetVal = nodeVal;
                }
                else if (attributiFieldname == "decodificaErrore")
                {
                    decodificaErroreRetVal = nodeVal;
                }
                else if (attributiFieldname.StartsWith("info_op_"))
                {
                    // The "info_op_" fields carry a nested "fieldtoken" and "valuetoken". Only the
                    // four names tested below are kept, and the two error fields have a fixed
                    // marker text removed from their value.
                    string name = servernode.SelectSingleNode("name/fieldtoken", ns).InnerXml;
                    string val = servernode.SelectSingleNode("value/valuetoken", ns).InnerXml;

                    if (name == "cod_err") err_codeRetVal = val.Replace("*****b1", "");
                    if (name == "descri_err") err_msgRetVal = val.Replace("*****b3", "");
                    if (name == "SolveAction") solveActionRetVal = val;
                    if (name == "ErrorCode") errorCodeRetVal = val;
                }
                else if (attributiFieldname.StartsWith("prot_num"))
                {
                    // A "prot_num" field with a nested fieldtoken becomes a "name»value" pair;
                    // without one, its plain value is appended to the token as it stands.
                    if (servernode.SelectSingleNode("name/fieldtoken", ns) != null)
                    {
                        string name = servernode.SelectSingleNode("name/fieldtoken", ns).InnerXml;
                        string val = servernode.SelectSingleNode("value/valuefield", ns).InnerXml;
                        string val_type = "";
                        if (servernode.SelectSingleNode("value_type/valuetoken", ns) != null)
                        {
                            val_type = servernode.SelectSingleNode("value_type/valuetoken", ns).InnerXml;
                        }
                        // The type test ignores case, and a missing type counts as non-string. For
                        // example, string pairs "A"/"1" then "B"/"2" give tokenRetVal "A»1«B»2",
                        // while a non-string pair goes into printContentRetval instead.
                        if ("string".Equals(val_type.ToLower()))
                        {
                            // "«" separates entries and is added only when something is already
                            // there, so the result never starts with a separator.
                            if (!string.IsNullOrEmpty(tokenRetVal)) tokenRetVal += "«";
                            tokenRetVal += name + "»" + val;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(printContentRetval)) printContentRetval += "«";
                            printContentRetval += name + "»" + val;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(tokenRetVal)) tokenRetVal += "«";
                        tokenRetVal += nodeVal;
                    }
                }
                else if (attributiFieldname.StartsWith("tokenPass"))
                {
                    // "tokenPass0" stops the loop at once. Fields after it are never read, and
                    // everything gathered so far is dropped by the sscd_token branch below.
                    if (attributiFieldname == "tokenPass0")
                    {
                        isHandledError = true;
                        break;
                    }

                    if (!string.IsNullOrEmpty(printContentRetval)) printContentRetval += "«";

                    // Other "tokenPass" fields are appended to the print content after being
                    // translated by DecodificaTokenPass.
                    printContentRetval += DecodificaTokenPass(attributiFieldname, nodeVal);
                }
            }
            // This check comes first, so a tokenPass0 reply returns sscd_token with every output
            // set to empty, even if codiceCategoriaDoc was also present.
            if (isHandledError == true)
            {
                xml = "";
                codiceCategoriaDoc = "";
                decodificaCategoriaDoc = "";
                codiceErrore = "";
                dettaglioErrore = "";
                solveAction = "";
                errorCode = "";
                token = "";
                printContent = "";
                decodificaErrore = "";
                return ServerResponseStatusType.sscd_token;
            }

            // In the non-conforming branch the outputs pass on as read and may be null. The status
            // then depends only on whether any prot_num token text was collected.
            if (notConformeRS == true)
            {
                xml = xmlRetVal;
                codiceCategoriaDoc = codiceCategoriaDocRetVal;
                decodificaCategoriaDoc = decodificaCategoriaDocRetVal;
                codiceErrore = err_codeRetVal;
                dettaglioErrore = err_msgRetVal;
                solveAction = solveActionRetVal;
                errorCode = errorCodeRetVal;
                decodificaErrore = decodificaErroreRetVal;

                if (string.IsNullOrEmpty(tokenRetVal))
                {
                    token = "";
                    printContent = "";
                    return ServerResponseStatusType.empty;
                }
                token = tokenRetVal;
                // Here printContent gets the token text, not the collected print content.
                printContent = tokenRetVal;
                return ServerResponseStatusType.handled_error;
            }

            // In the protocol branch tokenRetVal is not used: token and printContent both receive
            // the collected print content, and the error outputs are empty strings, not null.
            xml = string.Empty;
            codiceCategoriaDoc = string.Empty;
            decodificaCategoriaDoc = string.Empty;
            codiceErrore = string.Empty;
            dettaglioErrore = string.Empty;
            solveAction = string.Empty;
            errorCode = string.Empty;
            decodificaErrore = string.Empty;
            token = printContentRetval;
            printContent = printContentRetval;

            return ServerResponseStatusType.protocollo;
        }
        /// <summary>
        /// Only "tokenPass1" is replaced, by the literal "true"; any other tokenPass field passes
        /// its raw value through.
        /// </summary>
        private string DecodificaTokenPass(string attributiFieldname, string nodeVal)
        {
            if (attributiFieldname == "tokenPass1")
            {
                return "true";
            }
            return nodeVal;
        }

        /// <summary>
        /// Returns ServerResponseStatusType.empty with the raw body on HTTP 200. Any handled
        /// failure returns errore_rilevato_dal_server with an empty responseText, and a timeout
        /// throws DematTimeoutException instead of returning.
        /// </summary>
        private ServerResponseStatusType Send_STANDARD(string url, string doc, string contentType, int timeoutInMillisec, out string responseText, out string codiceErrore, out string descrizioneErrore, string jwt)
        {
            // Audit
            string cf = utenteCorrente.CodiceFiscale;
            string xmlSent = doc;
            // The request body is logged before anything is sent, so it is recorded even when the
            // connection fails.
            LogMessage(cf, "INVIO DOC STANDARD", "REQUEST", xmlSent, true);

            // Both ServicePointManager settings are process-wide. They apply to every later
            // HttpWebRequest in the application, not only to this call. The callback accepts a
            // server certificate only when there are no SSL policy errors.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);

            string proxy_server = null;
            string proxy_username = null;
            string proxy_password = null;

            // The proxy values are copied only when the proxy is enabled; otherwise proxy_server
            // stays null and the proxy block below is skipped.
            if (credenzialiPerDemat.ProxyEnabled)
            {
                proxy_server = credenzialiPerDemat.ProxyServer;
                proxy_username = credenzialiPerDemat.ProxyUsername;
                proxy_password = credenzialiPerDemat.ProxyPassword;
            }

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            // A non-empty JWT is sent as a bearer header and no client certificate is attached;
            // only without a JWT does the request authenticate with clientCertificateForWS.
            if (!string.IsNullOrEmpty(jwt))
            {
                webRequest.Headers.Add("Authorization", "Bearer " + jwt);
            }
            else 
            {
                webRequest.ClientCertificates.Add(clientCertificateForWS);
            }
            webRequest.KeepAlive = true;
            webRequest.Timeout = timeoutInMillisec;
            webRequest.Method = "POST";

            // Only "POST" and "SOAP" set a content type. Any other value leaves ContentType unset,
            // even though the HTTP method is always POST.
            if (contentType == "POST")
            {
                webRequest.ContentType = "application/xml;charset=UTF-8";
            }
            if (contentType == "SOAP")
            {
                webRequest.ContentType = "text/xml;charset=UTF-8";
            }
            if (!string.IsNullOrEmpty(proxy_server))
            {
                // The second argument makes the proxy bypass local addresses. Credentials are
                // attached only when a user name is configured.
                WebProxy wp = new WebProxy(proxy_server, true);
                if (!string.IsNullOrEmpty(proxy_username))
                {
                    wp.Credentials = new NetworkCredential(proxy_username, proxy_password);
                }
                webRequest.Proxy = wp;
            }


            //Se viene inviato un valore nullo, il valore viene escluso, pertanto si concatena un valore vuoto
            webRequest.Headers.Add("X-Teltaza-Auditcode", string.Empty);

            // Declared outside the try so that each catch block can close the stream if it was
            // opened before the failure.
            Stream requestStream = null;

            try
            {
                requestStream = webRequest.GetRequestStream();
                using (StreamWriter swRequestWriter = new StreamWriter(requestStream))
                {
                    // WriteLine adds a line break after the document. Closing the writer also
                    // closes requestStream, so the later Close calls on it act on a stream that is
                    // already closed.
                    swRequestWriter.WriteLine(doc);
                    swRequestWriter.Close();
                }

                // GetResponse throws WebException for error status codes such as 4xx and 5xx, so
                // this block sees only responses that the framework did not treat as protocol
                // errors.
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                {

                    if (requestStream != null)
                    {
                        requestStream.Close();
                    }

                    if (webResponse != null)
                    {
                        // A success code other than 200, for example 204, is still treated as a
                        // server error, with the status description as the message.
                        if (webResponse.StatusCode != HttpStatusCode.OK)
                        {
                            responseText = string.Empty;
                            codiceErrore = "3";
                            descrizioneErrore = webResponse.StatusDescription;
                            return ServerResponseStatusType.errore_rilevato_dal_server;
                        }
                        else
                        {
                            LogDebug("Response Encoding=" + webResponse.ContentEncoding, null, "");
                            LogDebug("Response Charset =" + webResponse.CharacterSet, null, "");

                            string apiresult;
                            using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                            {
                                apiresult = streamReader.ReadToEnd();

                                // Audit
                                LogDebug(apiresult, null, "");
                                string xmlGot = apiresult;
                                // Audit Headers
                                string headersRisposta = string.Empty;
                                // Header collection is wrapped in an empty catch so that a failure
                                // while reading headers cannot turn a successful reply into an
                                // error.
                                try
                                {
                                    foreach (string hdr in webResponse.Headers.AllKeys)
                                    {
                                        headersRisposta += hdr + "=" + webResponse.Headers[hdr] + "\r\n";
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                LogMessage(cf, "INVIO DOC STANDARD", "RESPHDR", headersRisposta, false);
                                LogMessage(cf, "INVIO DOC STANDARD", "RESPONSE", xmlGot, true);


                                responseText = apiresult;
                                codiceErrore = string.Empty;
                                descrizioneErrore = string.Empty;
                                // Success returns the empty status; the body is left for the
                                // caller to read, and this method does not parse it.
                                return ServerResponseStatusType.empty;
                            }
                        }
                    }
                    else
                    {
                        responseText = string.Empty;
                        codiceErrore = "3";
                        descrizioneErrore = "Problems reported from remote host";
                        return ServerResponseStatusType.errore_rilevato_dal_server;
                    }
                }
            }
            catch (TimeoutException)
            {
                // Both timeout paths throw DematTimeoutException rather than returning a status,
                // so callers must catch it separately from the error statuses.
                throw new DematTimeoutException("Timeout");
            }
            catch (WebException we)
            {
                LogError("WebException:" + we.Message, null, "");
                if (requestStream != null)
                {
                    requestStream.Close();
                }

                if (we.Status == WebExceptionStatus.Timeout)
                {
                    throw new DematTimeoutException("Timeout");
                }
                // A WebException with no response, such as a name-resolution or connection
                // failure, gets a fixed generic message and code 3.
                if (we.Response == null)
                {
                    responseText = string.Empty;
                    codiceErrore = "3";
                    descrizioneErrore = "Problems reported from remote host";
                    return ServerResponseStatusType.errore_rilevato_dal_server;
                }
                else
                {
                    using (WebResponse response = we.Response)
                    {
                        // The response held by a WebException from this request is cast to
                        // HttpWebResponse to read its numeric status.
                        HttpStatusCode status = ((HttpWebResponse)response).StatusCode;
                        LogError(string.Format("HTTP Response Status Code={0}", status), null, "");

                        //Lettura contenuto Stream come stringa
                        string result = null;
                        using (Stream stream = response.GetResponseStream())
                        {
                            // The error body is read in full and logged before EstraiErroriInvio
                            // turns it into the list of errors used by the switch below.
                            result = new StreamReader(stream).ReadToEnd();

                            // Audit
                            string xmlGot = result;
                            LogMessage(cf, "INVIO DOC STANDARD", "RESPONSE", xmlGot, true);

                            LogError(result, null, "");
                        }

                        List<ErroreInvio> errore = EstraiErroriInvio(result);

                        switch (status)
                        {
                            // For HTTP 500, certificate-related errors are checked first across
                            // the whole list and take priority over the generic messages below.
                            case HttpStatusCode.InternalServerError:
                                {
                                    string msg;
                                    if (VerificaErroreCertificato(errore, out msg))
                                    {
                                        responseText = string.Empty;
                                        codiceErrore = "3";
                                        descrizioneErrore = msg;
                                        return ServerResponseStatusType.errore_rilevato_dal_server;
                                    }

                                    if ((errore.Count > 0))
                                    {
                                        // If any entry has code 304, the message uses the
                                        // "errcode=" prefix. In both cases the text shown comes
                                        // from the first entry, errore[0], not from the 304 entry.
                                        if (VerificaErrore304(errore))
                                        {
                                            responseText = string.Empty;
                                            codiceErrore = "3";
                                            descrizioneErrore = "errcode=" + errore[0].Codice + "\r\n\r\n" + errore[0].Descrizione;
                                            return ServerResponseStatusType.errore_rilevato_dal_server;
                                        }
                                        else
                                        {
                                            responseText = string.Empty;
                                            codiceErrore = "3";
                                            descrizioneErrore = "Server returns a " + errore[0].Codice + "\r\n\r\n" + errore[0].Descrizione;
                                            return ServerResponseStatusType.errore_rilevato_dal_server;
                                        }
                                    }
                                    responseText = string.Empty;
                                    codiceErrore = "3";
                                    // With no parsed errors, the raw body follows the empty
                                    // "errcode=;error=;descrerr=" prefix, the same format the
                                    // general catch uses for exception messages.
                                    descrizioneErrore = "errcode=;error=;descrerr=" + result;
                                    return ServerResponseStatusType.errore_rilevato_dal_server;
                                }
                            case HttpStatusCode.ServiceUnavailable:
                                {
                                    responseText = string.Empty;
                                    // HTTP 503 is the only case that returns a code other than
                                    // "3"; its message is just the number, for example "Server
                                    // returns a 503".
                                    codiceErrore = "503";
                                    descrizioneErrore = "Server returns a " + ((int)status).ToString();
                                    return ServerResponseStatusType.errore_rilevato_dal_server;
                                }
                            default:
                                {
                                    // Any other error status uses the first parsed error when
                                    // there is one, otherwise the numeric status followed by the
                                    // raw body, for example "Server returns a 404" plus the body
                                    // text.
                                    if ((errore.Count > 0))
                                    {
                                        responseText = string.Empty;
                                        codiceErrore = "3";
                                        descrizioneErrore = "Server returns a " + errore[0].Codice + "\r\n\r\n" + errore[0].Descrizione;
                                        return ServerResponseStatusType.errore_rilevato_dal_server;
                                    }
                                    responseText = string.Empty;
                                    codiceErrore = "3";
                                    descrizioneErrore = "Server returns a " + ((int)status).ToString() + "\r\n\r\n" + result;
                                    return ServerResponseStatusType.errore_rilevato_dal_server;
                                }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (requestStream != null)
                {
                    requestStream.Close();
                }
                LogMessage(cf, "INVIO DOC STANDARD", "RESPONSE", e.Message, false);

                LogError(e.Message, null, "");
                responseText = string.Empty;
                codiceErrore = "3";
                descrizioneErrore = "errcode=;error=;descrerr=" + e.Message;
                return ServerResponseStatusType.errore_rilevato_dal_server;
            }

        }



        /// <summary>
        /// verifica presenza dell'estensione cert PILOTA
        /// </summary>
        /// <returns></returns>
        private bool ResgCheckPilotaCert()
        {
            // The key is opened read-only. A missing key counts as true, so the method returns
            // false only when the "cert" value is exactly "PILOTA", compared with case.
            using (RegistryKey cs = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TELTAZA\\Servizi", false))
            {
                if (cs == null)
                    return true;

                string _pilota = ((string)cs.GetValue("cert"));
                if ("PILOTA".Equals(_pilota))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns true if any entry, at any position, has code "304", and false for an empty list.
        /// </summary>
        private bool VerificaErrore304(List<ErroreInvio> lista)
        {
            bool retVal = false;
            foreach (ErroreInvio errore in lista)
            {
                if ("304".Equals(errore.Codice))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Entries are checked in list order, and within each entry the tests run in the order
        /// written, so the first matching entry decides the message. Description tests ignore case
        /// and look for substrings; code tests are exact and case-sensitive.
        /// </summary>
        private bool VerificaErroreCertificato(List<ErroreInvio> lista, out string defaultMessage)
        {
            foreach (ErroreInvio errore in lista)
            {
                if ((errore.Descrizione.ToLower().Contains("certificato scaduto")))
                {
                    // For the Italian phrase, the server's own description is returned; the two
                    // English phrases below are replaced by the fixed text "Certificato scaduto".
                    defaultMessage = errore.Descrizione;
                    return true;
                }
                if ((errore.Descrizione.ToLower().Contains("certificate is expired")))
                {
                    defaultMessage = "Certificato scaduto";
                    return true;
                }
                if ((errore.Descrizione.ToLower().Contains("handshake failure")))
                {
                    defaultMessage = "Certificato scaduto";
                    return true;
                }
                // For the listed codes, the server's description is passed through as the message.
                if ((errore.Codice.Equals("E0186")))
                {
                    defaultMessage = errore.Descrizione;
                    return true;
                }
                if ((errore.Codice.Equals("E0196")))
                {
                    defaultMessage = errore.Descrizione;
                    return true;
                }
                if ((errore.Codice.Equals("E0207")))
                {
                    defaultMessage = errore.Descrizione;
                    return true;
                }
                if ((errore.Codice.Equals("E31")))
                {
                    defaultMessage = errore.Descrizione;
                    return true;
                }
                if ((errore.Codice.Equals("41")))
                {
                    defaultMessage = errore.Descrizione;
                    return true;
                }
                if ((errore.Codice.Equals("507")))
                {
                    defaultMessage = errore.Descrizione;
                    return true;
                }
                if ((errore.Codice.Equals("E0195")))
                {
                    defaultMessage = errore.Descrizione;
                    return true;
                }
            }
            // When nothing matches, the out message is set to an empty string, never null.
            defaultMessage = "";
            return false;
        }
    }
}
