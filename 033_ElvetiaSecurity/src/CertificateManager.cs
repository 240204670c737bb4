/*
 * Finds, removes and interactively picks certificates in the Windows certificate stores, and
 * prompts for a smart-card PIN with a limited number of retries. Each store operation opens its
 * own X509Store, takes the first certificate of the matching collection and closes the store
 * before returning, so no store stays open between calls. The picker overloads fall through to the
 * current user's personal store when none is given, and the CN helper builds on the picker and the
 * two store-name mappers. The only state carried between calls is the static PIN attempt counter
 * used by setPinForm and its recursive retries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.IO;

namespace Elvetia.Security
{
    public class CertificateManager
    {
        public static Dictionary<string, X509Certificate2> PersonalCertStore = new Dictionary<string, X509Certificate2>();

        /// <summary>
        /// Returns the first certificate in the current user's personal store whose serial number
        /// matches, or null when none does; the store is opened read-only and closed before
        /// returning.
        /// </summary>
        public static X509Certificate2 GetCertificateWithSerialNumber(String SerialNumber)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            // Passing false for validOnly means expired or untrusted certificates still match.
            X509Certificate2Collection col = store.Certificates.Find(X509FindType.FindBySerialNumber, SerialNumber, false);
            X509Certificate2 cert = null;

            if (col.Count > 0)
            {
                // Only the first match is read, so if several certificates share the serial number
                // the rest are ignored.
                X509Certificate2Enumerator certEnum = col.GetEnumerator();
                certEnum.MoveNext();
                cert = certEnum.Current;
            }
            store.Close();
            return cert;
        }

        /// <summary>
        /// Rimozione del Certificato del Cliente dall'Archivio Certificati di Windows
        /// </summary>
        public static void RemoveCertificate(String SerialNumber)
        {
            try
            {
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // OpenExistingOnly makes Open fail rather than create the store when it does not
                // exist; ReadWrite is needed for Remove below.
                store.Open(OpenFlags.ReadWrite | OpenFlags.OpenExistingOnly);
                X509Certificate2Collection col = store.Certificates.Find(X509FindType.FindBySerialNumber, SerialNumber, false);
                X509Certificate2 cert = null;

                // With no match nothing is removed and no error is raised; with several, only the
                // first is removed.
                if (col.Count > 0)
                {
                    X509Certificate2Enumerator certEnum = col.GetEnumerator();
                    certEnum.MoveNext();
                    cert = certEnum.Current;
                    store.Remove(cert);
                }
                store.Close();
            }
            catch (Exception)
            { 
                // The bare throw passes the exception on with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Uses the current user's personal store; a null type shows every certificate in it.
        /// </summary>
        public static X509Certificate2 GetCertificateWithGui(enTipoCertificato? tipoCertificato = null)
        {
            return GetCertificateWithGui(tipoCertificato, StoreName.My, StoreLocation.CurrentUser);
        }

        /// <param name="tipoCertificato">autenticazione o firma</param>
        public static X509Certificate2 GetCertificateWithGui(enTipoCertificato? tipoCertificato, IntPtr HwndParent)
        {
            return GetCertificateWithGui(tipoCertificato, StoreName.My, StoreLocation.CurrentUser, HwndParent);
        }

        /// <summary>
        /// Lets the user choose one certificate from a store, filtered by key usage when a type is
        /// given, and returns null if the list is empty or the dialog is cancelled.
        /// </summary>
        public static X509Certificate2 GetCertificateWithGui(enTipoCertificato? tipoCertificato, StoreName store, StoreLocation location)
        {
            String messaggio = "Seleziona un certificato";
            X509KeyUsageFlags keyUsageFlag;

            X509Store storeNew = new X509Store(store, location);
            storeNew.Open(OpenFlags.ReadOnly);
            X509Certificate2 cert = null;
            X509Certificate2Collection collezione = storeNew.Certificates;
            if (tipoCertificato != null)
            {
                // Autenticazione filters on DigitalSignature; every other value, firma included,
                // filters on NonRepudiation and gets the signing prompt.
                if (tipoCertificato == enTipoCertificato.Autenticazione)
                {
                    keyUsageFlag = X509KeyUsageFlags.DigitalSignature;
                    messaggio = "Seleziona il certificato di autenticazione.";
                }
                else
                {
                    keyUsageFlag = X509KeyUsageFlags.NonRepudiation;
                    messaggio = "Seleziona il certificato di firma.";
                }

                collezione = storeNew.Certificates.Find(X509FindType.FindByKeyUsage, keyUsageFlag, false);
            }

            // SingleSelection makes the returned collection hold at most one certificate; it is
            // empty on cancel.
            X509Certificate2Collection col = X509Certificate2UI.SelectFromCollection(collezione, "Certificati", messaggio, X509SelectionFlag.SingleSelection);
            if (col.Count > 0)
            {
                X509Certificate2Enumerator certEnum = col.GetEnumerator();
                certEnum.MoveNext();
                cert = certEnum.Current;
            }

            storeNew.Close();
            return cert;
        }

        /// <summary>
        /// Same as the overload above, except that the dialog is shown as a child of the given
        /// window handle.
        /// </summary>
        public static X509Certificate2 GetCertificateWithGui(enTipoCertificato? tipoCertificato, StoreName store, StoreLocation location, IntPtr HwndParent)
        {
            String messaggio = "Seleziona un certificato";
            X509KeyUsageFlags keyUsageFlag;

            X509Store storeNew = new X509Store(store, location);
            storeNew.Open(OpenFlags.ReadOnly);
            X509Certificate2 cert = null;
            X509Certificate2Collection collezione = storeNew.Certificates;
            if (tipoCertificato != null)
            {
                if (tipoCertificato == enTipoCertificato.Autenticazione)
                {
                    keyUsageFlag = X509KeyUsageFlags.DigitalSignature;
                    messaggio = "Seleziona il certificato di autenticazione.";
                }
                else
                {
                    keyUsageFlag = X509KeyUsageFlags.NonRepudiation;
                    messaggio = "Seleziona il certificato di firma.";
                }

                collezione = storeNew.Certificates.Find(X509FindType.FindByKeyUsage, keyUsageFlag, false);
            }
            
            X509Certificate2Collection col = X509Certificate2UI.SelectFromCollection(collezione, "Certificati", messaggio, X509SelectionFlag.SingleSelection, HwndParent);
            if (col.Count > 0)
            {
                X509Certificate2Enumerator certEnum = col.GetEnumerator();
                certEnum.MoveNext();
                cert = certEnum.Current;
            }

            storeNew.Close();
            return cert;
        }

        public string GetCertificateCnWithGui(enTipoCertificato? tipoCertificato)
        { 
            return GetCertificateCnWithGui(tipoCertificato, StoreName.My, StoreLocation.CurrentUser);
        }

        /// <summary>
        /// Instance method, unlike the pickers. For a subject "CN=Test User, O=Example, C=IT"
        /// chosen from the defaults, this returns "CURRENT_USER\MY\Test User"; with nothing chosen
        /// it returns an empty string.
        /// </summary>
        public string GetCertificateCnWithGui(enTipoCertificato? tipoCertificato, StoreName store, StoreLocation location)
        {
            X509Certificate2 cert = GetCertificateWithGui(tipoCertificato, store, location);
            if (cert != null)
            {
                // Splitting on commas leaves the space after each comma, so a CN that is not the
                // first part keeps a leading space in the result.
                string[] TempNomeCert = cert.Subject.Split(',');
                String sCN = "";

                foreach (string s in TempNomeCert)
                {
                    if (s.Contains("CN="))
                    {
                        sCN = s;
                        break; ;
                    }
                }

                // If no part contains "CN=", sCN stays empty and the result ends with the store
                // name and a trailing backslash.
                sCN = sCN.Replace("CN=", "");
                return string.Format("{0}\\{1}\\{2}", GetStoreLocationString(location), GetStoreNameString(store), sCN);
            }
            else
                return string.Empty;
        }


        public string GetStoreNameString(StoreName name)
        {
            // Only My and Root get their own text; every other store name maps to "MY".
            switch (name)
            {
                case StoreName.My:
                    return "MY";
                case StoreName.Root:
                    return "ROOT";
                default:
                    return "MY";
            }
        }
        public string GetStoreLocationString(StoreLocation location)
        {
            // The default branch is reached only by a value outside the two defined locations.
            switch (location)
            {
                case StoreLocation.CurrentUser:
                    return "CURRENT_USER";
                case StoreLocation.LocalMachine:
                    return "LOCAL_MACHINE";
                default:
                    return "CURRENT_USER";
            }
        }

        /// <summary>
        /// Static, so the count is shared by every call in the process, including the recursive
        /// retries, as the card keeps its count of wrong PINs; it is set back to 1 when a PIN is
        /// accepted. It starts at 1 because the first prompt counts as attempt 1.
        /// </summary>
        private static int tentativoPin = 1;
        /// <summary>
        /// Shows the PIN dialog and checks the PIN against the certificate's private key, returning
        /// the PIN on success, an empty string on cancel, empty input or a non-PIN error, and
        /// "ULTIMO_TENTATIVO" once the retry limit is reached.
        /// </summary>
        public static string setPinForm(X509Certificate2 CertificatoDiAutenticazione, string codiceFiscaleOperatore, string CnsFileName)
        {
            string pin = string.Empty;
            
            // Form richiedi PIN
            frmPIN frm = new frmPIN();
            // The PIN is read only when the dialog returns OK, so closing or cancelling it leaves
            // pin empty.
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                pin = frm.PIN;
            }
            
            // Autenticazione del titolare col pin inserito
            if ( !string.IsNullOrEmpty(pin) )
            {
                try
                {                    
                    // Success is taken to mean that this call did not throw; any exception is
                    // handled below.
                    X509Certificate2Extension.SetPinForPrivateKey(CertificatoDiAutenticazione, pin);
                    
                    // Restituisce il pin
                    tentativoPin = 1;
                    return pin;

                }
                catch (Exception ex)
                {
                    // Verifica che il pin sia errato: in tal caso ritenta
                    if ( ex.Message.ToUpper().Contains("PIN") )
                    {
                        // Trace from the start value 1: the first wrong PIN makes it 2, shows
                        // "Tentativo 2 di 3" and retries; the second makes it 3, shows "Tentativo
                        // 3 di 3" and goes to the else branch.
                        tentativoPin++;
                        System.Windows.Forms.MessageBox.Show("PIN errato. Tentativo " + tentativoPin.ToString() + "  di 3.", "PIN ERRATO");
                        
                        if (tentativoPin < 3)
                        {
                            // The retry's result, including an empty string or "ULTIMO_TENTATIVO",
                            // is passed straight back to the first caller.
                            pin = setPinForm(CertificatoDiAutenticazione, codiceFiscaleOperatore, CnsFileName);
                            // Chiama ricorsivamente la funzione
                            return pin;
                        }
                        else
                        {
                            // The file named by CnsFileName is deleted before the final attempt is
                            // handed to the smart card software.
                            File.Delete(CnsFileName);
                            System.Windows.Forms.MessageBox.Show("PIN errato. L'ultimo tentativo verrà gestito direttamente dal software della SmartCard.");
                            return "ULTIMO_TENTATIVO";
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            
            }
            
            // Nessun pin correttamente inserito
            return string.Empty;

        }
    }
}
