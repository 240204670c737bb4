/*
 * Resolves the certificates and the service address setting used for region code "010", through
 * the shared certificate and properties managers. Each certificate getter asks for a first file
 * and falls back to a second one when the manager returns null.
 */
using System.Security.Cryptography.X509Certificates;

namespace DAO.Millewin
{
    public static class CyviniaUtility
    {
        public static readonly string CYVINIA_REGION_CODE = "010";

        public static X509Certificate2 GetSSLCertificateName() {
            X509Certificate2 cert;

            cert = ManagerProxy.getInstance().CertManager.getResourceForRegion(@"cert\SIRPE\CASistemaCyvinia.cer", CYVINIA_REGION_CODE);
            
            if (cert != null)
                return cert;

            return ManagerProxy.getInstance().CertManager.getResourceForRegion(@"cert\SIRPE\svc-sanita-internet.reteunitaria.cyvinia.it.crt", CYVINIA_REGION_CODE);
        }

        public static X509Certificate2 GetCriptoCertificateName()
        {
            X509Certificate2 cert;

            cert = ManagerProxy.getInstance().CertManager.getResourceForRegion(@"cert\SIRPE\SIRPE_TEST_publicKey.cer", CYVINIA_REGION_CODE);
            
            if (cert != null)
                return cert;
            
            // Reached only when the first key file gives null.
            return ManagerProxy.getInstance().CertManager.getResourceForRegion(@"cert\SIRPE\REL_PROD_PUBKEY.cer", CYVINIA_REGION_CODE);
        }

        public static string UrlFromRegistry(string RegStr)
        {
            object res = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", RegStr, CYVINIA_REGION_CODE);

            // A missing setting yields an empty string, while a value that is not a string yields
            // null through the "as" cast.
            if (res == null)
            {
                return string.Empty;
            }
            
            return res as string;
        }
    }
}
