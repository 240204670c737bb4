// The Lanvedor MEDIR services as the NORVATEC contract iNorvatecLanvedor, written from its callers:
// the gate client (137) and MilleACN (199) load it by name from Lanvedor.Services.dll, log the doctor
// in with the PIN and authentication certificate serial of the card data, ask for the document id
// (IUD) of a paper prescription, and send or cancel illness certificates (MilleACN's LanvedorUtils,
// which reads the receipt back). It hands on to Main (card login), GartaVo (IUD), Utility and 188's
// INPS client (MedicalCertificate).
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using IllnessCertificate;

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

        public string inviaMalattia(string codiceFiscale, string certificateData)
        {
            return Malattia(certificateData, TipoInvio.Nuovo, "", "InvioCertificato");
        }

        public string annullaMalattia(string codiceFiscale, string certificateData)
        {
            return Malattia(certificateData, TipoInvio.Annulla, "_annulla", "AnnullamentoCertificato");
        }

        /// <summary>
        /// Sends the certificate (IllnessCertificateData's XML) to INPS with the doctor's TS credentials and the
        /// mw_acn addresses, as MilleACN's own send (LACN.MedicalCertificateManager) does, signing in with the card this
        /// login read in card mode; returns the receipt's XML.
        /// </summary>
        private string Malattia(string certificateData, TipoInvio tipo, string opzione, string servizio)
        {
            IllnessCertificateData data;
            using (var reader = new StringReader(certificateData))
                data = (IllnessCertificateData)new XmlSerializer(typeof(IllnessCertificateData)).Deserialize(reader);
            Beans.Credenziali credenziali = Globals.Credentials.GetCredenziali();
            string url = Globals.Millewin.GetOpzione(Beans.TipoOpzione.Configurazione, "mw_acn\\SOGEI_urltest_certmalattia" + opzione);
            new MedicalCertificate(data.Medico.CodiceRegione).SendMgr(data, tipo, false, credenziali.Username, credenziali.Password, credenziali.Pincode,
                credenziali.ProxyEnabled, credenziali.ProxyServer, credenziali.ProxyUsername, credenziali.ProxyPassword,
                url == string.Empty ? "https://mirservice.sanita.finanze.it/TrasmissioneCertificatiWeb/services/" + servizio : url.Trim(),
                new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI", "SanitelCF.cer")), false, string.Empty,
                credenziali.Password == "cns_mode" ? GetAuthenticationCertificate() : null);
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(Receipt)).Serialize(writer, data.Receipt);
                return writer.ToString();
            }
        }
    }
}
