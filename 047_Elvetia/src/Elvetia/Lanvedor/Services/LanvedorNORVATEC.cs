// The Lanvedor MEDIR services as the NORVATEC contract iNorvatecLanvedor, written from its callers:
// the gate client (137) and MilleACN (199) load it by name from Lanvedor.Services.dll, log the doctor
// in with the PIN and authentication certificate serial of the card data, and ask for the document id
// (IUD) of a paper prescription. It hands on to Main (card login), GartaVo (IUD) and Utility.
using System;
using System.Security.Cryptography.X509Certificates;
using DAO.Millewin;
using Elvetia.NORVATEC.Contract;

namespace Elvetia.Lanvedor.Services
{
    public class LanvedorNORVATEC : iNorvatecLanvedor
    {
        private string serialNumberCertificato;

        /// <summary>
        /// Reads the operator's card (authentication and signature certificates) and returns the card
        /// data. Null PIN and serial leave the choice to the card manager (PIN form, saved certificate).
        /// </summary>
        public string Login(string codiceFiscaleMedico, string codiceASL, string PinCertificato, string SerialNumberCertificato)
        {
            serialNumberCertificato = SerialNumberCertificato;
            return Main.InizializzaLanvedorServices(codiceFiscaleMedico, codiceASL, true, PinCertificato, "LANVEDOR");
        }

        public X509Certificate2 GetAuthenticationCertificate()
        {
            return string.IsNullOrEmpty(serialNumberCertificato) ? SmartcardCertificateManager.CertificatoDiAutenticazione : Utility.GetCertificateWithSerialNumber(serialNumberCertificato);
        }

        public X509Certificate2 GetSignatureCertificate()
        {
            return SmartcardCertificateManager.CertificatoDiFirma;
        }

        public string GetIUD(string codiceRegionaleMedico)
        {
            return new GartaVo().GetIUD(codiceRegionaleMedico);
        }

        // The MEDIR services (Main's six clients) carry no illness-certificate service to send to.
        public string inviaMalattia(string codiceFiscale, string certificateData)
        {
            throw new NotSupportedException("Invio dei certificati di malattia non disponibile nei servizi MEDIR.");
        }

        public string annullaMalattia(string codiceFiscale, string certificateData)
        {
            throw new NotSupportedException("Annullamento dei certificati di malattia non disponibile nei servizi MEDIR.");
        }
    }
}
