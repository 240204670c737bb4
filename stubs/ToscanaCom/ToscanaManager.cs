// Stand-in for ToscanaCom.dll, the Tuscany smart-card library (not in the repo, served by no
// registry), with the members PianiTerapeutici_TOSCANA (150) calls: ToscanaManager.GetCertificate
// finds the card holder's authentication certificate. Here there is no card reader: it looks in the
// current user's personal certificate store for a certificate with a private key whose subject
// holds the fiscal code, and fills the card data from it.
using System;
using System.Security.Cryptography.X509Certificates;

namespace ToscanaCom
{
    public class CardData
    {
        public string CodiceFiscale { get; set; }

        public string SerialNumber { get; set; }
    }

    public class ToscanaManager
    {
        /// <returns>The certificate, or null when the store holds none for that fiscal code.</returns>
        public X509Certificate2 GetCertificate(string codiceFiscale, bool showUi, ref CardData cardData)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    if (cert.HasPrivateKey && !string.IsNullOrEmpty(codiceFiscale) && cert.Subject.IndexOf(codiceFiscale, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        cardData = new CardData { CodiceFiscale = codiceFiscale, SerialNumber = cert.SerialNumber };
                        return cert;
                    }
                }
                return null;
            }
            finally
            {
                store.Close();
            }
        }
    }
}
