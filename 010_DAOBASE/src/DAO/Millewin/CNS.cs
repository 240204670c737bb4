/*
 * Picks the operator's smart-card certificate for SOGEI calls and keeps its serial number in a
 * per-operator file, so later calls find the certificate in the store without asking again. When
 * that file is missing, the user selects a certificate through a dialog and its serial is written.
 * The cached serial is then looked up, and the user is asked again if the lookup finds nothing.
 * The PIN is taken from the session or asked for once and saved there. Two helpers report whether
 * no card is inserted or no reader is attached.
 */
using System;
using System.IO;
using Elvetia.Security;
using System.Security.Cryptography.X509Certificates;
using Elvetia.Security.SmartcardLibrary;

using Utility;
using Utility.SoapClient;

namespace DAO.Millewin
{
    public static class CNS
    {
        public static X509Certificate2 ImpostaCertificatoSogei(string codiceFiscaleOperatore, ref string pinSmartCard)
        {
            
            X509Certificate2 cert;
            string sAuthStore = string.Empty;
            // The path is relative to the working directory, with one cache file per fiscal code.
            FileInfo tmp = new FileInfo("SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp");
            if (!tmp.Exists)
            {
                X509Certificate2 _userCert;
                _userCert = CertificateManager.GetCertificateWithGui();

                Directory.CreateDirectory("SOGEI\\CNS_CERT\\");

                File.WriteAllText("SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp", _userCert.SerialNumber);
            }

            try
            {
                // A read failure is swallowed and leaves the serial empty, so the store lookup
                // below decides whether the certificate is chosen again.
                sAuthStore = File.ReadAllText("SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp");
            }
            catch (Exception)
            {
            }

            cert = ManagerProxy.getInstance().CertManager.getResourceFromStore(sAuthStore, false);
            if (cert == null)
            {
                // The cached serial has no match (card changed or removed): the certificate is
                // chosen again and its serial replaces the cached one.
                cert = CertificateManager.GetCertificateWithGui();
                File.WriteAllText("SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp", cert.SerialNumber);
            }

            // "SC_PIN" is shared for the session: only the first call shows the PIN form, and
            // later calls apply the stored PIN straight to the private key.
            pinSmartCard = MW_SessionParams.Get("SC_PIN");

            if (string.IsNullOrEmpty(pinSmartCard))
            {
                // The form also receives the cache file path.
                pinSmartCard = CertificateManager.setPinForm(cert, codiceFiscaleOperatore, "SOGEI\\CNS_CERT\\" + codiceFiscaleOperatore + "_aut.tmp");
                MW_SessionParams.Put("SC_PIN", pinSmartCard);
            }
            else
            {
                cert.SetPinForPrivateKey(pinSmartCard);
            }

            return cert;
        }

        public static bool SmartCardAssente(SmartcardManager scm)
        {
            return !scm.isAnySmartCardInserted();
        }

        public static bool LettoreSmartCardAssente(SmartcardManager scm)
        {
            // True only when the reader list is empty.
            if (scm.ListReaders().Count == 0)
                return true;
            return false;
        }
    }
}
