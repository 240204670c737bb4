/*
 * Wraps a SOAP signing service client so callers can request an OTP, open a signing session, sign
 * base64 documents in it and close it. Each call turns the service reply, or any exception, into a
 * small code/message response object. OpenSignSession records the session id it gets with code
 * "OK" in MyCurrentlyOpenedSession, CloseSignSession clears it, and the finalizer closes whatever
 * is still recorded. Every public call logs the request and response XML from TraceExtension in
 * its finally block, so logging happens whether the call succeeded or threw.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace RalreDor
{
    /// <summary>
    /// Each instance owns its own service client and remembers at most one open session id, but the
    /// TLS settings it writes are process-wide statics.
    /// </summary>
    public class RalreDorEngine
    {
        /// <summary>
        /// Runs on the finalizer thread when the instance is collected and closes a session that
        /// OpenSignSession left recorded. The empty catch keeps a network or service exception from
        /// escaping a finalizer, which would terminate the process.
        /// </summary>
        ~RalreDorEngine()
        {
            try {                
                if (!String.IsNullOrEmpty(MyCurrentlyOpenedSession)) {
                    CloseSignSession(MyCurrentlyOpenedSession);
                }
            } 
            catch {
            }
        } 

        /// <summary>
        /// endpointUrl replaces the client's Url only when it is non-empty; null or "" keeps
        /// whatever Url the client was constructed with.
        /// </summary>
        public RalreDorEngine(string endpointUrl)
        {
            MyCurrentlyOpenedSession = String.Empty;
            // ServicePointManager is static, so this callback and the protocol set apply to every
            // HTTP request in the process, not only to this client. The callback accepts a server
            // certificate only when validation reported no SslPolicyErrors.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            // Assigning the flag combination replaces, rather than adds to, any protocol set
            // configured earlier.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            myralredorProxy = new it.brinoria.valdera.ralredor.SyncSignService();
            if (!string.IsNullOrEmpty(endpointUrl))
                myralredorProxy.Url = endpointUrl;
        }

        /// <summary>
        /// Sends a username lookup and returns the user element of the reply. Unlike the public
        /// calls it has no try/catch, so service faults, or a reply without GetUserInfoResp1, reach
        /// the caller as exceptions.
        /// </summary>
        it.brinoria.valdera.ralredor.typeSigningUser GetUserInfo(string user)
        {
            it.brinoria.valdera.ralredor.GetUserInfoReq request = new it.brinoria.valdera.ralredor.GetUserInfoReq();
            it.brinoria.valdera.ralredor.typeGetUserInfoReq gReq = new it.brinoria.valdera.ralredor.typeGetUserInfoReq();
            gReq.username = user;
            request.GetUserInfoReq1 = gReq;
            return myralredorProxy.GetUserInfo(request).GetUserInfoResp1.user;
        }

        /// <summary>
        /// Masks the text content of password and otp elements, with or without a namespace prefix,
        /// before XML is logged. Null or empty input is returned as is.
        /// </summary>
        private static string HideCredentials(string xml)
        {
            if (String.IsNullOrEmpty(xml))
                return xml;
            // Group 1 keeps the opening tag with its attributes, and the text up to the next '<'
            // becomes ***. For example, <ns:password type="x">abc</ns:password> becomes
            // <ns:password type="x">***</ns:password>. The \b keeps tags such as <passwordHint>
            // from matching, and closing tags never match because '/' cannot follow '<' in the
            // pattern.
            return Regex.Replace(xml, @"(<(?:[\w.-]+:)?(?:password|otp)\b[^>]*>)[^<]*", "$1***");
        }

        /// <summary>
        /// Asks the service to dispatch an OTP for the user sent as ssn, with the given password.
        /// It returns the service code and message, or code "KO" with the exception text when the
        /// call throws.
        /// </summary>
        public Response OTP_request(string userName, string password)
        {
            it.brinoria.valdera.ralredor.DespatchOtpReq request = new it.brinoria.valdera.ralredor.DespatchOtpReq();
            it.brinoria.valdera.ralredor.typeUser myUser = new it.brinoria.valdera.ralredor.typeUser();
            myUser.ssn = userName;
            it.brinoria.valdera.ralredor.typeCredentials myCreds = new it.brinoria.valdera.ralredor.typeCredentials();
            myCreds.password = password;
            // The credentials type goes out as the fixed string "1" here, while OpenSignSession
            // leaves it unset.
            myCreds.type = "1";
            request.DespatchOtpReq1 = new it.brinoria.valdera.ralredor.typeDespatchOtpReq();
            request.DespatchOtpReq1.credentials = myCreds;
            request.DespatchOtpReq1.user = myUser;
            Response response = new Response();
            try
            {
                // A reply lacking DespatchOtpResp1 or its message throws a NullReferenceException
                // here, and the catch turns that into a "KO" response too.
                it.brinoria.valdera.ralredor.DespatchOtpResp millewinResponse = myralredorProxy.DespatchOtp(request);
                response.code = millewinResponse.DespatchOtpResp1.message.code;
                response.message = millewinResponse.DespatchOtpResp1.message.message;
            }
            catch (Exception exc)
            {
                response.code = "KO";
                response.message = exc.Message;
            }
            finally
            {
                // Logging sits in finally so the XML is kept for both successful and failed calls.
                // The request passes through HideCredentials so the password does not reach the
                // debug log.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    // Salva requestXML 
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(
                        HideCredentials(TraceExtension.TraceExtension.XmlRequest.InnerXml),
                        "XmlRequest",
                        "RalreDorEngine",
                        "SaveRequestXmlWs",
                        false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    // Salva responseXML
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                        TraceExtension.TraceExtension.XmlResponse.InnerXml,
                        "XmlResponse",
                        "RalreDorEngine",
                        "SaveResponseXmlWs",
                        false);
            }
            return response;
        }

        /// <summary>
        /// Opens a signing session with password and OTP. When logFilePAth is non-empty, the
        /// request and response XML are also written there as requestXML.xml and responseXML.xml,
        /// overwriting earlier copies.
        /// </summary>
        public OpenSignSessionResponse OpenSignSession(string userName, string password, string otp, string logFilePAth)
        {
            // Repeats the constructor's process-wide TLS settings, so they are in force for this
            // call even if other code changed them after construction.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // costruisce la request...
            it.brinoria.valdera.ralredor.OpenSignSessionReq request = new it.brinoria.valdera.ralredor.OpenSignSessionReq();
            it.brinoria.valdera.ralredor.typeOpenSignSessionReq req = new it.brinoria.valdera.ralredor.typeOpenSignSessionReq();
            it.brinoria.valdera.ralredor.typeUser myUser = new it.brinoria.valdera.ralredor.typeUser();
            myUser.ssn = userName;
            req.user = myUser;
            it.brinoria.valdera.ralredor.typeCredentials myCreds = new it.brinoria.valdera.ralredor.typeCredentials();
            myCreds.password = password;
            myCreds.otp = otp;
            req.credentials = myCreds;
            request.OpenSignSessionReq1 = req;
            OpenSignSessionResponse response = new OpenSignSessionResponse();
            try
            {
                it.brinoria.valdera.ralredor.OpenSignSessionResp millewinResponse = myralredorProxy.OpenSignSession(request);
                response.session = millewinResponse.OpenSignSessionResp1.sessionId;
                response.code = millewinResponse.OpenSignSessionResp1.message.code;
                response.message = millewinResponse.OpenSignSessionResp1.message.message;
                // Only an "OK" reply records the session, so a failed open leaves any previously
                // recorded id untouched.
                if (response.code == "OK")
                    // registra l'identificativo della sessione aperta
                    MyCurrentlyOpenedSession = response.session;
            } catch (Exception e) {
                response.code = "KO";
                response.message = e.Message;
            } finally {
                if (TraceExtension.TraceExtension.XmlRequest != null) {
                    // File.WriteAllText does not create directories, so the folder in logFilePAth
                    // must already exist. If it does not, the exception leaves this finally block
                    // and replaces the normal return.
                    if (!String.IsNullOrEmpty(logFilePAth))
                        File.WriteAllText(Path.Combine(logFilePAth, "requestXML.xml"), HideCredentials(TraceExtension.TraceExtension.XmlRequest.InnerXml));
                    // Salva requestXML 
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(
                        HideCredentials(TraceExtension.TraceExtension.XmlRequest.InnerXml),
                        "XmlRequest",
                        "RalreDorEngine",
                        "SaveRequestXmlWs",
                        false);
                }
                if (TraceExtension.TraceExtension.XmlResponse != null) {
                    if (!String.IsNullOrEmpty(logFilePAth))
                        File.WriteAllText(Path.Combine(logFilePAth, "responseXML.xml"), TraceExtension.TraceExtension.XmlResponse.InnerXml);
                    // Salva responseXML
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                        TraceExtension.TraceExtension.XmlResponse.InnerXml,
                        "XmlResponse",
                        "RalreDorEngine",
                        "SaveResponseXmlWs",
                        false);
                }
            }
            return response;
        }

        /// <summary>
        /// Closes the given session and returns the reply's session id, code and message, or "KO"
        /// with the exception text.
        /// </summary>
        public CloseSignSessionResponse CloseSignSession(string session)
        {
            // costruisce la request...
            it.brinoria.valdera.ralredor.CloseSignSessionReq request = new it.brinoria.valdera.ralredor.CloseSignSessionReq();
            it.brinoria.valdera.ralredor.typeCloseSignSessionReq req = new it.brinoria.valdera.ralredor.typeCloseSignSessionReq();
            req.sessionId = session;
            request.CloseSignSessionReq1 = req;
            CloseSignSessionResponse response = new CloseSignSessionResponse();
            try {
                it.brinoria.valdera.ralredor.CloseSignSessionResp millewinResponse = myralredorProxy.CloseSignSession(request);
                response.session = millewinResponse.CloseSignSessionResp1.sessionId;
                response.code = millewinResponse.CloseSignSessionResp1.message.code;
                response.message = millewinResponse.CloseSignSessionResp1.message.message;
            } catch (Exception exc) {
                response.code = "KO";
                response.message = exc.Message;
            } finally {
                // The recorded session is cleared whatever the outcome and whichever id was
                // passed, so after any close attempt the finalizer does not retry it.
                MyCurrentlyOpenedSession = String.Empty;
                if (TraceExtension.TraceExtension.XmlRequest != null) 
                    // Salva requestXML 
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(
                        TraceExtension.TraceExtension.XmlRequest.InnerXml,
                        "XmlRequest",
                        "RalreDorEngine",
                        "SaveRequestXmlWs",
                        false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    // Salva responseXML
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                        TraceExtension.TraceExtension.XmlResponse.InnerXml,
                        "XmlResponse",
                        "RalreDorEngine",
                        "SaveResponseXmlWs",
                        false);
            }
            return response;
        }

        /// <summary>
        /// Signs one base64 document inside an open session and returns the signed document as
        /// base64 with the service code and message. When the call throws, base64DocSigned is not
        /// assigned and code is "KO".
        /// </summary>
        public SignDocResponse SignDoc(string session, string base64DocToSign, bool automatic, string docType, string signMode, string processId, string url)
        {
            // costruisce la request...
            it.brinoria.valdera.ralredor.SignDocReq request = new it.brinoria.valdera.ralredor.SignDocReq();
            it.brinoria.valdera.ralredor.typeSignDocReq req = new it.brinoria.valdera.ralredor.typeSignDocReq();
            req.sessionId = session;
            req.automatic = automatic;
            it.brinoria.valdera.ralredor.typeDocument doc = new it.brinoria.valdera.ralredor.typeDocument();
            doc.docBin = base64DocToSign;
            doc.docType = docType; 
            it.brinoria.valdera.ralredor.typeSignProperties props = new it.brinoria.valdera.ralredor.typeSignProperties();
            props.signMode = signMode;
            // Only the exact, case-sensitive string "PADES" adds PAdES properties; any other
            // signMode is sent without padesProperties being assigned.
            if (signMode == "PADES")
            {
                props.padesProperties = new it.brinoria.valdera.ralredor.typePadesProperties();
                props.padesProperties.page = "1"; //finchè non è possibile da UI specificarlo è sempre la prima pagina.
            }
            props.processId = processId;
            req.document = doc;
            req.signProperties = props;
            request.SignDocReq1 = req;
            SignDocResponse response = new SignDocResponse();
            try
            {
                // A missing SignDocResp1 or message in the reply throws here and is reported
                // through the catch as "KO".
                it.brinoria.valdera.ralredor.SignDocResp millewinResponse = myralredorProxy.SignDoc(request);
                response.session = millewinResponse.SignDocResp1.sessionId;
                response.base64DocSigned = millewinResponse.SignDocResp1.signedDocBin;
                response.code = millewinResponse.SignDocResp1.message.code;
                response.message = millewinResponse.SignDocResp1.message.message;
            }
            catch (Exception exc)
            {
                response.code = "KO";
                response.message = exc.Message;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    // Salva requestXML 
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(
                        TraceExtension.TraceExtension.XmlRequest.InnerXml,
                        "XmlRequest",
                        "RalreDorEngine",
                        "SaveRequestXmlWs",
                        false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                    // Salva responseXML
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(
                        TraceExtension.TraceExtension.XmlResponse.InnerXml,
                        "XmlResponse",
                        "RalreDorEngine",
                        "SaveResponseXmlWs",
                        false);
            }
            return response;
        }
        /// <summary>
        /// Generated SOAP client shared by every service call, created once in the constructor and
        /// reused for the life of the instance.
        /// </summary>
        private RalreDor.it.brinoria.valdera.ralredor.SyncSignService myralredorProxy;
        /// <summary>
        /// Session id from the last successful OpenSignSession. It is empty initially and after any
        /// CloseSignSession call, and the finalizer reads it.
        /// </summary>
        private string MyCurrentlyOpenedSession;

    }
}
