using System.Security.Cryptography.X509Certificates;

namespace Utility.Model
{
    /// <summary>The configuration (registry/resources) of the SAML identity provider of a project.</summary>
    public class RegValuesForGetSamlAssertion
    {
        public string Url;
        public string SecurityUrl;
        public string SecurityUrl_2;
        public X509Certificate2 CertificateToEncryptPassword;
        public X509Certificate2 CertificateToEncryptPassword_2;
        public bool UseSAMLAuth;
        public bool UseTestValues;
        public bool Cert_store_location_for_local_debug;
        public string ApplicationId;
        public string RequestContext;
        public string SPNameQualifier;
        public string UserClientAuthentication;
        public int AuthenticationValidMinutes;
        public string TestAudienceRestriction;
        public string TestIssuer;
        public string TestSubject;
        public string TestPatientId;
    }
}
