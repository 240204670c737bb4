using System.Security.Cryptography.X509Certificates;

namespace Utility
{
    public static partial class Tools
    {
        /// <summary>Saves a certificate as handed in by a TLS validation callback (DER).</summary>
        public static void SaveCertificateToFile(X509Certificate certificate, string fileName) =>
            SaveCertificateToFile(new X509Certificate2(certificate), fileName);
    }
}
