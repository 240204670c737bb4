/*
 * Sends SOAP 1.1 or 1.2 requests through HttpWebRequest and returns the reply envelope as text,
 * with helpers that read nodes from replies and turn faults into exceptions. SendSoapMessage
 * cleans the caller's envelope and fills its placeholders. For an XDS.b submission it wraps the
 * body, and when an attachment is given it frames the body as an MTOM multipart message before
 * writing it and handing the request to GetResponse. GetResponse reads the body, keeps only the
 * XML part of a multipart reply, and returns error bodies instead of throwing on HTTP failures, so
 * callers must check the text, for example with ParseFaultException. The proxy fields are read on
 * each send.
 */
namespace Elvetia.NORVATEC.Gate.DematDoge
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Net;
    using System.Xml.Schema;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Web;
    using System.Security.Authentication;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Net.Sockets;
    using System.Net.Security;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;

    public class BaseGatewayClient
    {
        /// <summary>
        /// Multipart part headers and boundaries are built with this sequence, and the
        /// body-splitting offsets in GetResponse assume two-character line ends.
        /// </summary>
        protected const string CRLF = "\r\n";
        /// <summary>
        /// When empty, the request keeps its default proxy; when set, a WebProxy that bypasses
        /// local addresses is used, with credentials only if ProxyUsername is non-empty.
        /// </summary>
        public string ProxyServer;
        public string ProxyUsername;
        public string ProxyPassword;
        /// <summary>
        /// Strips layout whitespace so the envelope goes out on one line: for example "&lt;a&gt;\n
        /// &lt;b&gt; x &lt;/b&gt;\n&lt;/a&gt;" becomes "&lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;".
        /// Every CR and LF is removed, including any inside text content, and spaces next to any
        /// '&gt;' or '&lt;' are dropped.
        /// </summary>
        private string CleanEnvelope(string SourceMessg)
        {
            string str1 = System.Text.RegularExpressions.Regex.Replace(SourceMessg, ">[\\s]+<", "><", RegexOptions.IgnoreCase);
            str1 = System.Text.RegularExpressions.Regex.Replace(str1, @"[\r\n]+", "", RegexOptions.IgnoreCase);
            str1 = System.Text.RegularExpressions.Regex.Replace(str1, ">[ ]+", ">", RegexOptions.IgnoreCase);
            str1 = System.Text.RegularExpressions.Regex.Replace(str1, "[ ]+<", "<", RegexOptions.IgnoreCase);
            return str1;
        }
        /// <summary>
        /// Names that match HttpWebRequest properties are set through those properties; any other
        /// name is added as a raw header, where WebHeaderCollection throws for restricted headers
        /// such as Content-Type.
        /// </summary>
        private void SetHeader(HttpWebRequest webrequest, string Name, string Value)
        {
            switch (Name)
            {
                case "Method":
                    webrequest.Method = Value;
                    return;
                case "Accept":
                    webrequest.Accept = Value;
                    return;
                default:
                    webrequest.Headers.Add(Name, Value);
                    return;
            }
        }
        protected static string GetSingleNodeValue(XmlNode ParentNode, string Path)
        {
            if (ParentNode == null)
                return null;
            // Serve per evitare di specificare il namespace
            string[] NodeNames = Path.Split('/');
            string NewPath = ".";
            foreach (string NodeName in NodeNames)
                NewPath += string.Format("//*[local-name()='{0}']", NodeName);
            XmlNode Node = ParentNode.SelectSingleNode(NewPath);
            if (Node != null)
                return Node.InnerText;
            else
                return null;
        }
        /// <summary>
        /// Reads the whole reply as UTF-8 and returns it as a string. Multipart replies are cut
        /// down to their XML part. A WebException yields the error body, or the exception message
        /// when no body can be read, so HTTP errors come back as text. Other exceptions are logged
        /// and rethrown. The reader and response are closed in the finally block.
        /// </summary>
        protected string GetResponse(HttpWebRequest webrequest)
        {
            StreamReader sr = null;
            string fullResponse = string.Empty;
            XmlDocument doc = new XmlDocument();
            HttpWebResponse webresponse = null;
            try
            {
                Stream responseStreamReader;
                try
                {
                    webresponse = (HttpWebResponse)webrequest.GetResponse();
                    Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
                    sr = new StreamReader(webresponse.GetResponseStream(), encoding);
                    responseStreamReader = webresponse.GetResponseStream();
                    string rawResponse = sr.ReadToEnd();
                    Logger.Debug("Response received: " + rawResponse);
                    // ORA ELABORA LA RICEZIONE: PER DAR EVIDENZA DI EVENTUALI ALLEGATI RICHIAMIAMO OPPORTUNAMENTE L'ELABORATORE DELLE RESPONSE MTOM
                    int idx2 = webresponse.ContentType.ToLower().IndexOf("boundary=");
                    if (idx2 > 0)
                    {
                        idx2 += "boundary=".Length;
                        // The boundary value is taken up to the next ';' or the end of the
                        // header. Quotes are stripped and "--" is added in front to form
                        // the delimiter as it appears in the body.
                        int idxEnd = webresponse.ContentType.IndexOf(";", idx2);
                        if (idxEnd < 0)
                            idxEnd = webresponse.ContentType.Length;
                        // Example: for `...; boundary="uuid:abc"; start=...` the slice is
                        // `"uuid:abc"`, which becomes `--"uuid:abc"` and then `--uuid:abc` once
                        // the quotes are removed.
                        string boundary = "--" + webresponse.ContentType.Substring(idx2, idxEnd - idx2);
                        boundary = boundary.Replace("\"", string.Empty);
                        List<string> parts = new List<string>();
                        int idx = -1, idxPrec = 0;
                        // Each part runs from two characters after one delimiter to two characters
                        // before the next, dropping the CRLF on each side. For
                        // "--B\r\nP1\r\n--B\r\nP2\r\n--B--" the parts are "P1" and "P2"; the first
                        // delimiter only sets the start, and the closing "--B--" ends the last
                        // part.
                        while ((idx = rawResponse.IndexOf(boundary, idx + 1)) >= 0)
                        {
                            if (idxPrec > 0)
                                parts.Add(rawResponse.Substring(idxPrec, idx - idxPrec - 2));
                            idxPrec = idx + boundary.Length + 2;
                        }
                        string msgEBXML = string.Empty;
                        int idxMsgEMXML = -1;
                        // If several parts contain "<?xml", the last one wins. Text before the
                        // declaration, which is the part's MIME headers, is cut off.
                        for (int j = 0; j < parts.Count; j++)
                        {
                            string part = parts[j];
                            idx = part.IndexOf("<?xml");
                            if (idx < 0)
                                continue;
                            msgEBXML = part.Substring(idx);
                            idxMsgEMXML = j;
                        }
                        // Raised inside the inner try, so the generic catch below logs it and
                        // rethrows it to the caller.
                        if (idxMsgEMXML < 0)
                            throw new Exception("Nessuna SOAPEnvelope rilevata nella response ricevuta!");
                        // LEGGE EVENTUALI CONTENUTI BASE64 RELATIVI AD ALLEGATI
                        int idxInc = msgEBXML.IndexOf("<xop:Include");
                        if (idxInc >= 0)
                        {
                            // The offset assumes the element is written exactly as `<xop:Include
                            // href="cid:`. The referenced id is URL-decoded and wrapped as a
                            // "Content-ID: <...>" header line so that the matching MIME part can
                            // be found by text search.
                            idxInc += "<xop:Include href=\"cid:".Length;
                            string attachId = msgEBXML.Substring(idxInc, msgEBXML.IndexOf("\"", idxInc) - idxInc);
                            attachId = "Content-ID: <" + HttpUtility.UrlDecode(attachId) + ">";
                            for (int j = 0; j < parts.Count; j++)
                            {
                                if (j == idxMsgEMXML)
                                    continue;
                                string part = parts[j];
                                foreach (string part2 in parts.ToList())
                                {
                                    idx = part2.IndexOf(attachId);
                                    if (idx < 0)
                                        continue;
                                    idx = part2.IndexOf("\r\n\r\n");
                                    if (idx < 0)
                                        break;
                                    idx += "\r\n".Length;
                                    string b64Content = part2.Substring(idx);
                                    parts[j] = part.Remove(idxInc, part.IndexOf(">", idxInc) - idxInc);
                                    parts[j] = part.Insert(idxInc, b64Content);
                                }
                                idx = parts[j].IndexOf("\r\n\r\n");
                                idx += "\r\n\r\n".Length;
                                parts[j] = parts[j].Substring(idx);
                            }
                        }
                        // Only the XML part found above is returned for multipart replies.
                        fullResponse = msgEBXML;
                    }
                    else
                        fullResponse = rawResponse;
                }
                catch (WebException ex)
                {
                    Logger.Error(ex);
                    string RawResponse = ex.Message;
                    if (ex.Response != null)
                    {
                        try
                        {
                            StreamReader drErrore = new StreamReader(ex.Response.GetResponseStream());
                            try
                            {
                                RawResponse = drErrore.ReadToEnd();
                            }
                            finally
                            {
                                if (drErrore != null)
                                    drErrore.Dispose();
                            }
                            Logger.Error("Response received (exception): " + RawResponse);
                        }
                        catch { }
                    }
                    fullResponse = RawResponse;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    throw;
                }
            }
            finally
            {
                if (sr != null)
                    sr.Close();
                if (webresponse != null)
                    webresponse.Close();
            }
            return fullResponse;
        }
        /// <summary>
        /// Both Pattern and Replacement are regex inputs, so "$" sequences in Replacement are
        /// treated as substitutions. Any failure is rethrown with ParameterDesc and the pattern in
        /// the message, wrapping the original exception.
        /// </summary>
        protected string RegexReplace(string Input, string Pattern, string Replacement, string ParameterDesc)
        {
            string result;
            try
            {
                result = System.Text.RegularExpressions.Regex.Replace(Input, Pattern, Replacement, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Errore sul parametro '{0}' ({1})", ParameterDesc, Pattern), ex);
            }
            return result;
        }
        /// <summary>
        /// Posts one SOAP message and returns the reply text from GetResponse. The envelope is
        /// cleaned first, then the SAML, message-UUID and "To" placeholders are filled. For SOAP
        /// 1.2 with an attachment, the envelope may be reshaped for ProvideAndRegisterDocumentSet-b
        /// and framed as MTOM. SoapToSend receives the final text part of the body, without the
        /// attachment bytes or the closing delimiter. TOut is in milliseconds and is used for both
        /// the connect/response and read/write timeouts.
        /// </summary>
        public string SendSoapMessage(string message, string action, string uri, SoapVersion Vers, int TOut, X1V1SecurityToken SecToken, byte[] soapAttachment, X509Certificate2 certificate, out string SoapToSend, bool mtomMode = true)
        {
            string fullResponse = string.Empty;
            string requestRawPayload = string.Empty;
            try
            {
                // Three fresh identifiers per call: the MIME boundary, the root part's Content-ID,
                // which the Content-Type "start" parameter names as "<0." + startId + ">", and the
                // attachment part's Content-ID.
                string bondaryId = ("uuid:" + Guid.NewGuid().ToString());
                string startId = ("urn:uuid:" + Guid.NewGuid().ToString());
                string startCID = Guid.NewGuid().ToString();
                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.CreateDefault(new System.Uri(uri));
                if (certificate != null)
                    webrequest.ClientCertificates.Add(certificate);
                webrequest.Timeout = TOut;
                webrequest.ReadWriteTimeout = TOut;
                if (Vers == SoapVersion.SOAP12)
                {
                    string contentType = @"application/soap+xml; charset=utf-8";
                    if (!string.IsNullOrEmpty(action))
                        contentType += @";action=""" + action + "\"";
                    // With an attachment in MTOM mode, the whole Content-Type is replaced by
                    // multipart/related describing an XOP root part; the action moves into this
                    // header's parameters.
                    if (soapAttachment != null && mtomMode)
                    {
                        contentType = "multipart/related";
                        contentType += "; type=\"" + "application/xop+xml" + "\"";
                        contentType += "; boundary=\"" + bondaryId + "\"";
                        contentType += "; start=\"" + "<0." + startId + ">" + "\"";
                        contentType += "; start-info=\"" + "application/soap+xml" + "\"";
                        if (!string.IsNullOrEmpty(action))
                        {
                            contentType += "; action=\"" + action + "\"";
                        }
                    }
                    webrequest.ContentType = contentType;
                }
                else
                    webrequest.ContentType = "text/xml; charset=utf-8";
                webrequest.Method = "POST";
                // SOAP 1.1 carries the action in a quoted SOAPAction header instead of the
                // Content-Type.
                if (Vers == SoapVersion.SOAP11 && !string.IsNullOrEmpty(action))
                    SetHeader(webrequest, "SOAPAction", @"""" + action + @"""");
                // EVENTUALE RIGA PROXY HTTP
                if (!string.IsNullOrEmpty(ProxyServer))
                {
                    WebProxy proxyObject = new WebProxy(ProxyServer, true);
                    if (!string.IsNullOrEmpty(ProxyUsername))
                        proxyObject.Credentials = new NetworkCredential(ProxyUsername, ProxyPassword);
                    webrequest.Proxy = proxyObject;
                }
                // Placeholders are filled after cleaning, so the inserted values keep their own
                // whitespace. Each is matched case-insensitively, and the SAML assertion is used
                // as a regex replacement string. A null token leaves the placeholder empty.
                SoapToSend = CleanEnvelope(message);
                SoapToSend = System.Text.RegularExpressions.Regex.Replace(SoapToSend, "PLACEHOLDER_SAMLASSERTION", SecToken != null ? SecToken.Assertion : string.Empty, RegexOptions.IgnoreCase);
                string messageUUID = "urn:uuid:" + Guid.NewGuid().ToString();
                SoapToSend = System.Text.RegularExpressions.Regex.Replace(SoapToSend, "PLACEHOLDER_MESSAGEUUID", messageUUID, RegexOptions.IgnoreCase);
                SoapToSend = RegexReplace(SoapToSend, "PLACEHOLDER_HEADER_TO", uri, "WS URI");
                string footerMTOM = "";
                if (Vers == SoapVersion.SOAP12)
                {
                    // Attachments are only handled for SOAP 1.2; under SOAP 1.1 soapAttachment
                    // adds nothing to the body.
                    if (soapAttachment != null)
                    {
                        if (action.Contains("ProvideAndRegisterDocumentSet-b"))
                        {
                            // PER INTEROPERABILITA NIST (XDS.b metadata pubblici):
                            // - I messaggi devono contenere anche l'elemento <ihe:ProvideAndRegisterDocumentSetRequest></ihe:ProvideAndRegisterDocumentSetRequest>
                            //   che deve contenere il metadata extrinsic object e l'elemento <ihe:Document id="[PLACEHOLDER_ID]"></ihe:Document> 
                            //   secondo le specifiche XDSAssertion per l'interoperabilità XDS.b. E' stato implementato un metodo semplice per 
                            //   includere questi elementi senza grosse modifiche sulle classi di messaggi preesistenti (Messagge Builder); 
                            //   Idealmente potrebbe essere più corretto includere questi pezzi in fase di crezione del messaggio.
                            SoapToSend = Regex.Replace(SoapToSend, "<lcm:SubmitObjectsRequest", "<ihe:ProvideAndRegisterDocumentSetRequest xmlns:ihe=\"urn:ihe:iti:xds-b:2007\"", RegexOptions.IgnoreCase);
                            SoapToSend = Regex.Replace(SoapToSend, "<rim:RegistryObjectList>", "<lcm:SubmitObjectsRequest>\n<rim:RegistryObjectList>", RegexOptions.IgnoreCase);
                            SoapToSend = Regex.Replace(SoapToSend, "</lcm:SubmitObjectsRequest>", "</lcm:SubmitObjectsRequest>\n</ihe:ProvideAndRegisterDocumentSetRequest>", RegexOptions.IgnoreCase);
                            // In MTOM mode the Document element points at the attachment part by
                            // its cid; otherwise the attachment is inlined as Base64 and no
                            // multipart framing follows.
                            if (mtomMode)
                            {
                                SoapToSend = Regex.Replace(SoapToSend, "</lcm:SubmitObjectsRequest>", "</lcm:SubmitObjectsRequest>\n<ihe:Document id=\"[PLACEHOLDER_ID]\">\n<xop:Include href=\"cid:[PLACEHOLDER_CDA_UID]\" xmlns:xop=\"http://www.w3.org/2004/08/xop/include\"/>\n</ihe:Document>", RegexOptions.IgnoreCase);
                                SoapToSend = SoapToSend.Replace("[PLACEHOLDER_CDA_UID]", startCID);
                            }
                            else
                            {
                                SoapToSend = Regex.Replace(SoapToSend, "</lcm:SubmitObjectsRequest>", "</lcm:SubmitObjectsRequest>\n<ihe:Document id=\"[PLACEHOLDER_ID]\">[PLACEHOLDER_CDA_BASE64]</ihe:Document>", RegexOptions.IgnoreCase);
                                SoapToSend = SoapToSend.Replace("[PLACEHOLDER_CDA_BASE64]", Convert.ToBase64String(soapAttachment));
                            }

                            // The rebuilt envelope is parsed so that the ExtrinsicObject id can be
                            // copied into the Document element, linking the content to its
                            // metadata entry. LoadXml throws if the string replacements produced
                            // malformed XML. The path only matches a SOAP 1.2 envelope.
                            XmlDocument SorceDocument = new XmlDocument();
                            SorceDocument.LoadXml(SoapToSend);
                            XmlNamespaceManager Nsm = new XmlNamespaceManager(SorceDocument.NameTable);
                            Nsm.AddNamespace("soap", "http://www.w3.org/2003/05/soap-envelope");
                            Nsm.AddNamespace("ihe", "urn:ihe:iti:xds-b:2007");
                            Nsm.AddNamespace("lcm", "urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0");
                            Nsm.AddNamespace("rim", "urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0");
                            string id = Utility.Tools.GetValue(SorceDocument, Nsm, "soap:Envelope/soap:Body/ihe:ProvideAndRegisterDocumentSetRequest/lcm:SubmitObjectsRequest/rim:RegistryObjectList/rim:ExtrinsicObject/@id");
                            SoapToSend = SoapToSend.Replace("[PLACEHOLDER_ID]", id);
                        }
                        if (mtomMode)
                        {
                            // The root part gets its MIME headers, with a Content-ID equal to the
                            // "start" parameter. It is followed by a boundary and the attachment
                            // part's headers, left open, because the raw attachment bytes are
                            // written to the stream after this text.
                            SoapToSend = "--" + bondaryId + CRLF +
                                "Content-ID: <0." + startId + ">" + CRLF +
                                "Content-Transfer-Encoding: 8bit" + CRLF +
                                "Content-Type: " + "application/xop+xml" + "; charset=utf-8; type=\"application/soap+xml\"" + CRLF +
                                CRLF + SoapToSend;
                            // Envelopes that carry their own xop reference to the attachment use
                            // this placeholder, which is pointed at the attachment part's cid.
                            SoapToSend = SoapToSend.Replace("PLACEHOLDER_ATTACHMENT_UUID", "cid:" + startCID);
                            SoapToSend = SoapToSend + CRLF + CRLF + "--" + bondaryId + CRLF;
                            SoapToSend = SoapToSend + "Content-ID: <" + startCID + ">" + CRLF +
                                "Content-Transfer-Encoding: binary" + CRLF +
                                "Content-Type: application/octet-stream" + CRLF +
                                CRLF;
                            // Closing delimiter, written after the attachment bytes. With the
                            // 41-character "uuid:<guid>" boundary it is 4 + 2 + 41 + 2 + 2 = 51
                            // bytes.
                            footerMTOM = CRLF + CRLF + "--" + bondaryId + "--" + CRLF;
                        }
                    }
                }
                Stream stm = null;
                //Write the SOAP envelope
                try
                {
                    // The SAML assertion is masked in the log; the request itself still carries
                    // it.
                    Logger.Debug("Sending message: " + (SecToken != null && !string.IsNullOrEmpty(SecToken.Assertion) ? SoapToSend.Replace(SecToken.Assertion, "[SAML ASSERTION]") : SoapToSend) + footerMTOM);
                    requestRawPayload = SoapToSend + footerMTOM;
                    // ContentLength must equal the bytes written below: the UTF-8 text, plus the
                    // raw attachment in MTOM mode, plus the footer. Example: a 2,000-byte text
                    // part, a 50,000-byte attachment and the 51-byte footer give 52,051.
                    int MyRequestSize = 0;
                    byte[] postByteArray = Encoding.UTF8.GetBytes(SoapToSend);
                    MyRequestSize += postByteArray.Length;
                    byte[] postByteArrayFooter = null;
                    if (!string.IsNullOrEmpty(footerMTOM))
                    {
                        postByteArrayFooter = Encoding.UTF8.GetBytes(footerMTOM);
                        MyRequestSize += postByteArrayFooter.Length;
                    }
                    if (soapAttachment != null && mtomMode)
                    {
                        MyRequestSize += soapAttachment.Length;
                    }
                    webrequest.ContentLength = MyRequestSize;
                    // The connection is closed after this exchange rather than reused.
                    webrequest.KeepAlive = false;
                    stm = webrequest.GetRequestStream();
                    // Write order matches the multipart layout: text part and open attachment
                    // headers, raw bytes, closing delimiter.
                    stm.Write(postByteArray, 0, postByteArray.Length);
                    if (soapAttachment != null && mtomMode)
                    {
                        stm.Write(soapAttachment, 0, soapAttachment.Length);
                    }
                    if (postByteArrayFooter != null)
                        stm.Write(postByteArrayFooter, 0, postByteArrayFooter.Length);
                    stm.Close();
                }
                catch (Exception ex)
                {
                    // The stream is closed on failure as well, and any error from closing is
                    // ignored so that the original exception is the one logged and rethrown.
                    try
                    {
                        if (stm != null)
                            stm.Close();
                    }
                    catch { }
                    Logger.Error("BEFORE GET RESPONSE " + ex.Message, ex);
                    throw ex;
                }
                fullResponse = GetResponse(webrequest);
                Logger.Debug("Response received: " + fullResponse);
            }
            catch (Exception E)
            {
                Logger.Error("GET RESPONSE " + E.Message, E);
                throw E;
            }
            return fullResponse;
        }
        /// <summary>
        /// Returns silently when the document has no SOAP 1.1 Body/Fault; otherwise it always
        /// throws. It first tries to build a SoapException from faultcode, faultstring, faultactor
        /// and the first child of detail, each accepted with or without the soap prefix.
        /// </summary>
        protected void ParseFaultException(XmlDocument doc)
        {
            XmlNamespaceManager xnm = new XmlNamespaceManager(doc.NameTable);
            // Gestione XML
            xnm.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            xnm.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            xnm.AddNamespace("wsrf-bf", "http://docs.oasis-open.org/wsrf/bf-2");
            XmlNode xn = doc.SelectSingleNode("//soap:Envelope/soap:Body/soap:Fault", xnm);
            if (xn == null)
                return;
            try
            {
                // Permette di formare un body fault e di farlo rilanciare come SoapException al chiamante
                string faultcode = xn.SelectSingleNode("faultcode | soap:faultcode", xnm).InnerText;
                string faultstring = xn.SelectSingleNode("faultstring | soap:faultstring", xnm).InnerText;
                string faultactor = xn.SelectSingleNode("faultactor | soap:faultactor", xnm).InnerText;
                XmlNode faultdetail = xn.SelectSingleNode("detail | soap:detail", xnm).ChildNodes[0];
                throw new System.Web.Services.Protocols.SoapException(faultstring, new XmlQualifiedName(faultcode), faultactor, faultdetail);
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                string Description = "";
                string ErrorCode = "";
                // Permette di leggere il BF:Fault e di restituire l'errore
                xn = xn.SelectSingleNode("detail", xnm).ChildNodes[0];
                Description = xn.SelectSingleNode("wsrf-bf:Description", xnm).InnerText;
                ErrorCode = xn.SelectSingleNode("wsrf-bf:ErrorCode", xnm).InnerText;
                throw new ArsenalException(ErrorCode, Description);
            }
        }
        /// <summary>
        /// One logger shared by all instances and named after this type, so derived classes log
        /// under the same name.
        /// </summary>
        static log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(BaseGatewayClient));
    }
}
