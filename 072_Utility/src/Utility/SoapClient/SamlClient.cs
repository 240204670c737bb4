using System;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;

namespace Utility.SoapClient
{
    /// <summary>Addresses and versions of a web service and of the identity provider that secures it.</summary>
    public class WebServiceConfig
    {
        public SoapVersion Version;
        public string WSUrl;
        public int SendTimeout = 60000;
        public string SecurityUrl;
        public SoapVersion SecurityVersion;
        public int SecurityTimeout = 60000;
    }

    /// <summary>What the SAML assertion is asked for: who, for which patient, service and audience, for how long.</summary>
    public class AuthenticationData
    {
        public string Nonce;
        public string RequestContext;
        public string SPProvidedID;
        public string SPNameQualifier;
        public string Issuer;
        public string Subject;
        public string PatientId;
        public string ApplicationId;
        public string AudienceRestriction;
        public string UserClientAuthentication;
        public int ValidMinutes;
        public string codOTP;
    }

    /// <summary>
    /// Client of the SAML identity provider at WebServiceConfig.SecurityUrl. The request carries a
    /// WS-Security UsernameToken whose password is encrypted with the provider's certificate
    /// (RSA PKCS#1, base 64) and the authentication data as elements of a GetSamlAssertion body
    /// (namespace urn:utility:saml); the TLS channel uses the caller's certificate. The answer's
    /// saml Assertion becomes the token, valid until its NotOnOrAfter (else ValidMinutes).
    /// </summary>
    public class SamlClient : SoapBaseClient
    {
        private const string Ns = "urn:utility:saml";
        private const string WsseNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private readonly WebServiceConfig _config;

        public SamlClient(WebServiceConfig config, LogExFunction delegateLog = null, LogFileFunction delegateLogFile = null) : base(delegateLog, delegateLogFile)
        {
            _config = config;
        }

        private static string X(string s) => SecurityElement.Escape(s ?? string.Empty);

        private static string UsernameToken(string username, string password, X509Certificate2 certToEncrypt, string nonce, DateTime created) =>
            "<soap:Header><wsse:Security xmlns:wsse=\"" + WsseNs + "\"><wsse:UsernameToken><wsse:Username>" + X(username) + "</wsse:Username>" +
            "<wsse:Password>" + X(Encrypt(certToEncrypt, password)) + "</wsse:Password><wsse:Nonce>" + X(nonce) + "</wsse:Nonce>" +
            "<Created>" + created.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) + "</Created></wsse:UsernameToken></wsse:Security></soap:Header>";

        private static string Encrypt(X509Certificate2 cert, string text) =>
            cert == null ? text : GenericUtils.EncryptBase64(GenericUtils.GetCryptoProvider(cert), text ?? string.Empty);

        private string Envelope(string header, string body) =>
            "<soap:Envelope xmlns:soap=\"" + (_config.SecurityVersion == SoapVersion.Soap12 ? "http://www.w3.org/2003/05/soap-envelope" : "http://schemas.xmlsoap.org/soap/envelope/") +
            "\">" + header + "<soap:Body>" + body + "</soap:Body></soap:Envelope>";

        public SoapSecurityToken GetSamlAssertion(string username, string password, AuthenticationData data, X509Certificate2 certificateToEncryptPwd,
            X509Certificate2 certWithPrivate, string syncUrl, string idServiceForLog)
        {
            DateTime created = time_sync2(syncUrl);
            var fields = typeof(AuthenticationData).GetFields().Where(f => f.GetValue(data) != null)
                .Select(f => "<" + f.Name + ">" + X(Convert.ToString(f.GetValue(data), CultureInfo.InvariantCulture)) + "</" + f.Name + ">");
            string request = Envelope(UsernameToken(username, password, certificateToEncryptPwd, data.Nonce, created),
                "<GetSamlAssertion xmlns=\"" + Ns + "\">" + string.Concat(fields) + "</GetSamlAssertion>");
            string answer = SendSoapMessage(request, Ns + "/GetSamlAssertion", _config.SecurityUrl ?? _config.WSUrl, _config.SecurityVersion,
                _config.SecurityTimeout, security_cert: certWithPrivate, strProtocollo: idServiceForLog);

            var doc = new XmlDocument();
            doc.LoadXml(answer);
            var assertion = doc.GetElementsByTagName("*").OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Assertion");
            if (assertion == null) throw new SoapClientException("NO_ASSERTION", "La risposta non contiene l'asserzione SAML");
            var notAfter = assertion.GetElementsByTagName("*").OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Conditions")?.GetAttribute("NotOnOrAfter");
            return new SoapSecurityToken
            {
                Assertion = assertion.OuterXml,
                Created = created,
                RequestContext = data.RequestContext,
                Expires = DateTime.TryParse(notAfter, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var exp)
                    ? exp.ToLocalTime() : created.AddMinutes(data.ValidMinutes > 0 ? data.ValidMinutes : 240),
            };
        }

        /// <summary>Changes the user's password at the identity provider (both passwords encrypted with its certificate).</summary>
        public void UpdatePassword(X509Certificate2 certificateToEncryptPwd, X509Certificate2 certWithPrivate, string username, string nonce,
            string oldPassword, string newPassword, DateTime created, string idServiceForLog)
        {
            string request = Envelope(UsernameToken(username, oldPassword, certificateToEncryptPwd, nonce, created),
                "<UpdatePassword xmlns=\"" + Ns + "\"><NewPassword>" + X(Encrypt(certificateToEncryptPwd, newPassword)) + "</NewPassword></UpdatePassword>");
            SendSoapMessage(request, Ns + "/UpdatePassword", _config.SecurityUrl ?? _config.WSUrl, _config.SecurityVersion,
                _config.SecurityTimeout, security_cert: certWithPrivate, strProtocollo: idServiceForLog);
        }
    }
}
