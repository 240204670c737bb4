/*
 * Keeps the operator's smartcard session in static state: project, fiscal code, ASL, PIN, and the
 * authentication and signing certificates. InizializzaSmartcard checks reader, card and fiscal
 * code, stores these values, opens a memory-mapped file named after the fiscal code, loads the
 * certificates and returns the authentication serial number and the PIN as CardData XML. Each
 * certificate is found by a serial number cached in a per-operator .tmp file, with a GUI selection
 * when no usable one is cached. The PIN comes from the mapped file or a dialog, with retries that
 * end in the "ULTIMO_TENTATIVO" sentinel.
 */
using Elvetia.Log;
using Elvetia.Security;
using Elvetia.Security.SmartcardLibrary;
using MilleMessage;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DAO.Millewin
{
    /// <summary>
    /// Gestisce la smartcard dell'operatore e i relativi certificati di autenticazione e firma.
    /// </summary>
    public static class SmartcardCertificateManager
    {
        /// <summary>
        /// Assigned only inside the _scm factory, so it can be used only once SCM has been read.
        /// InizializzaSmartcard reads SCM through LettoreSmartCardAssente before it logs anything.
        /// </summary>
        private static log4net.ILog Logger;
        private static Lazy<SmartcardManager> _scm = new Lazy<SmartcardManager>(() =>
        {
            // Registers the SmartcardManager logger from logCfg\SmartcardManager.log.xml under the
            // base directory, then returns the manager. The Lazy wrapper runs this factory at most
            // once per process.
            string pathToXml = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "SmartcardManager.log.xml");
            LoggerManager.AddToLogger("SmartcardManager", new FileInfo(pathToXml));
            Logger = log4net.LogManager.GetLogger("SmartcardManager", "SmartcardManager");
            return SmartcardManager.GetManager();
        }
        );
        /// <summary>
        /// Wrong-PIN counter shared by every call in the process and never reset here. It starts at
        /// 1 and is raised before the message, so the first wrong PIN is reported as "Tentativo 2
        /// di 3".
        /// </summary>
        static int tentativoPin = 1;

        private static SmartcardManager SCM
        {
            get { return _scm.Value; }
        }
        /// <summary>
        /// Proprietà che memorizza l'id di prodotto.
        /// </summary>
        public static string ProjectId { get; set; }
        /// <summary>
        /// Proprietà che memorizza il Codice Fiscale dell'operatore.
        /// </summary>
        public static string CodiceFiscaleOperatore { get; set; }
        /// <summary>
        /// Proprietà che memorizza il Codice ASL.
        /// </summary>
        public static string CodiceAsl { get; set; }
        /// <summary>
        /// Proprietà che memorizza il PIN del certificato.
        /// </summary>
        public static string PinCertificatoSmartCard { get; set; }
        /// <summary>
        /// Proprietà che memorizza il numero di serie del certificato di autenticazione.
        /// </summary>
        public static string SerialNumberCertAutenticazione { get; set; }
        /// <summary>
        /// Proprietà che gestisce il certificato di autenticazione.
        /// </summary>
        public static X509Certificate2 CertificatoDiAutenticazione { get; set; }
        /// <summary>
        /// Proprietà che gestisce il certificato di firma.
        /// </summary>
        public static X509Certificate2 CertificatoDiFirma { get; set; }
        /// <summary>
        /// Campo che memorizza istanza di Mmf.
        /// </summary>
        public static MMF Mmf;
        /// <summary>
        /// Metodo controlla se una carta di autenticazione è inserita all'interno del
        /// lettore di smartcard.
        /// </summary>
        /// <returns>true se la smartcard non è inserita</returns>
        public static bool SmartCardAssente()
        {
            return !SCM.isAnySmartCardInserted();
        }
        /// <summary>
        /// Metodo controlla se è presente un lettore smartcard collegato al PC.
        /// </summary>
        /// <returns>true se il lettore smartcard non è collegato/abilitato</returns>
        public static bool LettoreSmartCardAssente()
        {
            // Reports the reader as absent only when ListReaders returns an empty list.
            if (SCM.ListReaders().Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        ///  Metodo per l'inizializzazione della smartcard.
        /// </summary>
        /// <param name="codiceFiscaleOperatore">Composto da 16 caratteri alfanumerici</param>
        /// <returns>i dati della smartcard (numero di serie del certificato di autenticazione e PIN) serializzati in XML</returns>
        public static string InizializzaSmartcard(string projectId, string codiceFiscaleOperatore, string codiceASL, bool caricaAncheCertificatoDiFirma, string PinCertificato = null)
        {
            try
            {
                // The checks run in this order and each one throws. The length of 16 is checked on
                // the untrimmed fiscal code. The trimmed value is stored and names the mapped
                // file, while the untrimmed one is passed to ImpostaCertificati.
                if (LettoreSmartCardAssente())
                    throw new Exception("SmartCardReader_Not_Found");
                if (SmartCardAssente())
                    throw new Exception("SmartCard_Not_Found");
                if (string.IsNullOrWhiteSpace(codiceFiscaleOperatore))
                    throw new ArgumentNullException("codiceFiscaleOperatore", "Codice fiscale del medico mancante!");
                if (codiceFiscaleOperatore.Length != 16)
                    throw new ArgumentException("Verificare la lunghezza del codice fiscale!", "codiceFiscaleOperatore");
                ProjectId = projectId?.Trim();
                CodiceFiscaleOperatore = codiceFiscaleOperatore?.Trim();
                CodiceAsl = codiceASL?.Trim();
                // The pin may be null, a PIN or the "ULTIMO_TENTATIVO" sentinel;
                // ImpostaCertificati uses it to decide whether to prompt.
                PinCertificatoSmartCard = PinCertificato;

                Logger.Debug("Progetto:   " + ProjectId);
                Logger.Debug("Codice ASL:   " + CodiceAsl);
                Mmf = new MMF(CodiceFiscaleOperatore + ".pin", 10000);
                ImpostaCertificati(codiceFiscaleOperatore, caricaAncheCertificatoDiFirma);

                return Serialize(new CardData { SerialNumber = SerialNumberCertAutenticazione, Pin = PinCertificatoSmartCard });
            }
            catch (Exception ex)
            {
                // Every failure is logged and then rethrown unchanged.
                Logger.Error(ex);
                throw;
            }
        }
        private static void ImpostaCertificati(string codiceFiscaleOperatore, bool caricaAncheCertificatoDiFirma)
        {
            // The authentication certificate is always loaded; the signing certificate only on
            // request.
            CertificatoDiAutenticazione = ImpostaCertificato(codiceFiscaleOperatore, enTipoCertificato.Autenticazione);
            #region CERTIFICATO DI FIRMA
            if (caricaAncheCertificatoDiFirma)
            {
                CertificatoDiFirma = ImpostaCertificato(codiceFiscaleOperatore, enTipoCertificato.Firma);
            }
            #endregion
            // With the sentinel no PIN is applied. An empty PIN triggers SetPinForm, whose result
            // (a PIN, the sentinel, empty or null) replaces the stored PIN. A PIN given by the
            // caller is applied directly, with no retry.
            if (PinCertificatoSmartCard != "ULTIMO_TENTATIVO")
            {
                if (string.IsNullOrEmpty(PinCertificatoSmartCard))
                {
                    PinCertificatoSmartCard = SetPinForm();
                }
                else
                {
                    CertificatoDiAutenticazione.SetPinForPrivateKey(PinCertificatoSmartCard);
                }
            }
            // The serial number is stored both here and as session parameter SC_SERIAL_NUMBER.
            SerialNumberCertAutenticazione = CertificatoDiAutenticazione.SerialNumber;
            Utility.MW_SessionParams.Put("SC_SERIAL_NUMBER", SerialNumberCertAutenticazione);
        }

        private static X509Certificate2 ImpostaCertificato(string codiceFiscaleOperatore, enTipoCertificato tipoCertificato)
        {
            // The cache file path is GetAuthTmpPath() plus the fiscal code plus "_aut.tmp" or
            // "_firma.tmp", and it is relative. When the file is missing, GetCertificato asks the
            // user and writes the file, so the read below then finds it.
            string fileNameCertificato = enTipoCertificato.Autenticazione.Equals(tipoCertificato) ? "_aut.tmp" : "_firma.tmp";
            X509Certificate2 X509certificato = null;
            string cerReadTmpStr = string.Empty;
            if (new FileInfo(GetAuthTmpPath() + codiceFiscaleOperatore + fileNameCertificato).Exists == false)
            {
                X509certificato = GetCertificato(tipoCertificato);
            }
            try
            {
                cerReadTmpStr = File.ReadAllText(GetAuthTmpPath() + codiceFiscaleOperatore + fileNameCertificato);
            }
            catch (Exception)
            {
            }
            // If the GUI was not used, the cached serial number is looked up. A certificate whose
            // PrivateKey cannot be read as RSACryptoServiceProvider is dropped, and a GUI
            // selection takes its place.
            if (X509certificato == null)
            {
                if (cerReadTmpStr != null)
                {
                    X509certificato = CertificateManager.GetCertificateWithSerialNumber(cerReadTmpStr);
                    try
                    {
                        var priKey = (System.Security.Cryptography.RSACryptoServiceProvider)X509certificato.PrivateKey;
                    }
                    catch (Exception)
                    {
                        X509certificato = null;
                    }
                }
                if (X509certificato == null)
                    X509certificato = GetCertificato(tipoCertificato);
            }
            return X509certificato;
        }

        private static string GetAuthTmpPath()
        {
            // A ProjectId equal to "LANVEDOR" uses the fixed folder NORVATEC\MEDIR\. Any other
            // ProjectId, including null, is appended to NORVATEC\.
            if (!"LANVEDOR".Equals(ProjectId))
            {
                return @"NORVATEC\" + ProjectId;
            }
            else
            {
                return @"NORVATEC\MEDIR\";
            }
        }

        /// <summary>
        /// Metodo per caricare il certificato necessario per l'autenticazione
        /// </summary>
        /// <returns></returns>
        private static X509Certificate2 GetCertificato(enTipoCertificato tipoCertificato)
        {
            X509Certificate2 certificato;
            // Without a ProjectId, or when "<ProjectId>_mostra_mille_message_certificati" is "no",
            // the certificate is picked straight from the GUI. Otherwise an info wizard is shown
            // first, keyed e.g. "P1_FIRMA" or "P1_AUTENTICAZIONE" for ProjectId "P1".
            if (string.IsNullOrWhiteSpace(ProjectId) || "no".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_mostra_mille_message_certificati")))
            {
                certificato = CertificateManager.GetCertificateWithGui(tipoCertificato);
            }
            else
            {
                string keyInfo = enTipoCertificato.Firma.Equals(tipoCertificato) ? ProjectId + "_FIRMA" : ProjectId + "_AUTENTICAZIONE";
                using (MilleWizard miniWizard = new MilleWizard(MilleWizardType.MULTI_INFO_CERTIFICATE_SELECTION, new string[] {keyInfo}))
                {
                    miniWizard.ShowUntilDisposed("Seleziona certificato...");
                    certificato = CertificateManager.GetCertificateWithGui(tipoCertificato);
                }
            }

            // The chosen certificate's serial number is written to the cache file, creating the
            // folder if needed, so later calls for the same operator reuse it.
            Directory.CreateDirectory(GetAuthTmpPath());
            string fileNameCertificato = enTipoCertificato.Autenticazione.Equals(tipoCertificato) ? "_aut.tmp" : "_firma.tmp";
            File.WriteAllText(GetAuthTmpPath() + CodiceFiscaleOperatore + fileNameCertificato, certificato.SerialNumber);
            return certificato;
        }
        /// <summary>
        /// Metodo per acquisire i dati da tastiera (PIN della Smartcard).
        /// </summary>
        private static string SetPinForm()
        {
            // The PIN is looked for first in the mapped file, and the sentinel is returned
            // unchanged. If the file gives nothing, the dialog is shown. A cancelled dialog leaves
            // the PIN empty, and it is returned without being applied.
            string pinReadMmf = Mmf.LeggiFileMappatoInMemoria();
         
            if (pinReadMmf == "ULTIMO_TENTATIVO")
            {
                return pinReadMmf;  //pinReadMmf è il risultato della lettura del pin sul file mappato in memoria: se vale ULTIMO_TENTATIVO va restituito così com'è
            }
            if (string.IsNullOrEmpty(pinReadMmf))
            {
               frmPIN miForm = new frmPIN();
                if (miForm.ShowDialog() == DialogResult.OK)
                {
                    pinReadMmf = miForm.PIN;
                }
            }
            if (!string.IsNullOrEmpty(pinReadMmf))
            {
                try
                {
                    // On success the PIN is saved to the mapped file and to session parameter
                    // SC_PIN, so a later SetPinForm reads it back instead of prompting.
                    CertificatoDiAutenticazione.SetPinForPrivateKey(pinReadMmf);
                    Mmf.CreaFileMappatoInMemoria(pinReadMmf);
                    Utility.MW_SessionParams.Put("SC_PIN", pinReadMmf);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    // Errors are told apart by their message text. A message containing "PIN"
                    // counts as a wrong PIN, and "maximum number" or "numero massimo" within it
                    // means the card is locked. The logged PIN is masked with one asterisk per
                    // character.
                    if (ex.Message.Contains("PIN"))
                    {
                        Logger.Error("--------------------------------------------------------");
                        Logger.Error("INSERIMENTO PIN ERRATO:");
                        Logger.Error("PIN UTILIZZATO: '" + new string('*', pinReadMmf.Length) + "'");
                        Logger.Error("SERIAL NUMBER CERTIFICATO:  '" + CertificatoDiAutenticazione.SerialNumber);
                        Logger.Error("DATI CERTIFICATO:  '" + CertificatoDiAutenticazione?.ToString());
                        Logger.Error("--------------------------------------------------------");

                        if (ex.Message.ToLower().Contains("maximum number") || ex.Message.ToLower().Contains("numero massimo"))
                        {
                            System.Windows.Forms.MessageBox.Show("Impossibile accedere alla scheda. Raggiunto il numero massimo di tentativi di immissione del PIN");

                            //Le prossime operazioni con il pin verranno gestite dal software della Smartcard
                            Mmf.CreaFileMappatoInMemoria("ULTIMO_TENTATIVO");
                            pinReadMmf = "ULTIMO_TENTATIVO";
                        }
                        else
                        {
                            // Trace: the first wrong PIN raises the counter to 2 and asks again by
                            // recursion. The second raises it to 3, deletes both cache files and
                            // stores the sentinel, so the card's own software handles the last
                            // attempt.
                            tentativoPin++;
                            System.Windows.Forms.MessageBox.Show("PIN errato. Tentativo " + tentativoPin + "  di 3.", "PIN ERRATO");

                            if (tentativoPin < 3)
                            {
                                pinReadMmf = SetPinForm();
                            }
                            else
                            {
                                File.Delete(GetAuthTmpPath() + CodiceFiscaleOperatore + "_aut.tmp");
                                File.Delete(GetAuthTmpPath() + CodiceFiscaleOperatore + "_firma.tmp");
                                System.Windows.Forms.MessageBox.Show("PIN errato. L'ultimo tentativo verrà gestito direttamente dal software della SmartCard.");

                                //Le prossime operazioni con il pin verranno gestite dal software della Smartcard
                                Mmf.CreaFileMappatoInMemoria("ULTIMO_TENTATIVO");
                                pinReadMmf = "ULTIMO_TENTATIVO";
                            }
                        }
                    }
                    else
                    {
                        // Any other error deletes both cache files, so the next initialization
                        // selects the certificates again, and the method returns null.
                        File.Delete(GetAuthTmpPath() + CodiceFiscaleOperatore + "_aut.tmp");
                        File.Delete(GetAuthTmpPath() + CodiceFiscaleOperatore + "_firma.tmp");
                        System.Windows.Forms.MessageBox.Show("Errore durante la selezione del certificato dalla smart card, si consiglia di riavviare Millewin.");
                        pinReadMmf = null;
                    }
                }
            }
            return pinReadMmf;
        }

        private static string Serialize(CardData data)
        {

            // The XML is written to a memory stream, which is rewound to position 0 so the reader
            // starts at the beginning, and the full text is returned.
            MemoryStream ms = new MemoryStream();
            XmlSerializer xml = new XmlSerializer(data.GetType());
            xml.Serialize(ms, data);
            ms.Position = 0;
            return new StreamReader(ms).ReadToEnd();
        }
    }
}
