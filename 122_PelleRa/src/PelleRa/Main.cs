/*
 * Authenticates an operator, identified by a 16-character fiscal code, against a certificate and
 * records the certificate serial and PIN for later reuse. InizializzaNORLEBEXServices is the entry
 * point. It validates the code, then either loads a local .p12 file or, through GetCertificate,
 * picks a smartcard certificate and gets its PIN from the cached value or a prompt. It then writes
 * the serial and PIN as XML to Fse\<code>.PelleRa. The PIN, serial, operator code and certificate
 * are static fields, so every Main instance shares them and SetCardData can seed them before
 * initialization runs. Paths under Fse\ and CardData\ are relative to the process working
 * directory, not the application folder.
 */
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Elvetia.Log;
using Elvetia.Security;
using Elvetia.Security.SmartcardLibrary;
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace PelleRa
{
    /// <summary>
    /// Class Main.
    /// </summary>
    public class Main
    {
        #region Variables

        /// <summary>
        /// The smartcard manager
        /// </summary>
        private SmartcardManager smartcardManager;

        /// <summary>
        /// The smartcard state
        /// </summary>
        private SmartcardState smartcardState;

        /// <summary>
        /// The number of card readers
        /// </summary>
        private int readersCount;

        private int auxCounter;

        /// <summary>
        /// The logger
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// The pin smart card
        /// </summary>
        private static string pinSmartCard;

        /// <summary>
        /// The cert Serial Number
        /// </summary>
        private static string certSerialNumber;
        /// <summary>
        /// The user information
        /// </summary>
        public UserInformation UserInfo;

        /// <summary>
        /// The current operator code
        /// </summary>
        private static string currentOperatorCode;

        /// <summary>
        /// The current client code.
        /// </summary>
        private static string currentClientCode;

        /// <summary>
        /// The certificate
        /// </summary>
        private static X509Certificate2 authenticationCertificate;

        /// <summary>
        /// The PELLERA service.
        /// </summary>
        private Servizi pelleRaServices;

        /// <summary>
        /// The wrong pin counter
        /// </summary>
        private static int wrongPinCount = 1;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Pin smartcard.
        /// </summary>
        /// <value>
        /// The Pin smartcard.
        /// </value>
        public string PinSmartCard
        {
            get
            {
                return pinSmartCard;
            }

            set
            {
                pinSmartCard = value;
            }
        }

        /// <summary>
        /// Gets or sets the codice fiscale operatore.
        /// </summary>
        /// <value>
        /// The codice fiscale operatore.
        /// </value>
        public static string CodiceFiscaleOperatore
        {
            get
            {
                return currentOperatorCode;
            }

            set
            {
                currentOperatorCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the codice asl.
        /// </summary>
        /// <value>
        /// The codice asl.
        /// </value>
        public static string CodiceASL
        {
            get
            {
                return currentClientCode;
            }

            set
            {
                currentClientCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the certificato di autenticazione.
        /// </summary>
        /// <value>
        /// The certificato di autenticazione.
        /// </value>
        public static X509Certificate2 CertificatoDiAutenticazione
        {
            get
            {
                return authenticationCertificate;
            }

            set
            {
                authenticationCertificate = value;
            }
        }

        /// <summary>
        /// Gets the PELLERA service.
        /// </summary>
        /// <value>
        /// The PELLERA service.
        /// </value>
        public Servizi PelleRaServices
        {
            get
            {
                return pelleRaServices;
            }

            // Only the constructor assigns the service object, so callers can read it but not
            // replace it.
            private set
            {
                pelleRaServices = value;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Main"/> class.
        /// </summary>
        public Main()
        {
            this.smartcardState = SmartcardState.IN_CMD;
            this.readersCount = 0;
            this.auxCounter = 0;
            this.UserInfo = null;
            // The log path has a folder per year and month under the application directory and a
            // file per day, built from unpadded numbers, so single-digit months and days appear as
            // one digit and all Main instances created on the same day use the same path.
            string filePath = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString()), "PelleRa" + DateTime.Now.Day.ToString() + ".log");

            LoggerManager.AddToLogger("PelleRa", new FileInfo(filePath));

            // The logger is static, so each new Main reassigns the one shared logger, which the
            // static methods below also use; they need a Main to have been constructed first for
            // the logger to be set.
            logger = LogManager.GetLogger("PelleRa", "PelleRa");

            PelleRaServices = new Servizi();
            if (this.smartcardManager == null)
            {
                this.smartcardManager = SmartcardManager.GetManager();
            }
        }

        /// <summary>
        /// Initializes the NORLEBEX services.
        /// </summary>
        /// <param name="codiceFiscaleOperatore">The codice fiscale operatore.</param>
        /// <param name="codiceASL">The codice asl.</param>
        /// <exception cref="ArgumentNullException">
        /// Codice fiscale operatore obbligatorio - codiceFiscaleOperatore
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Codice fiscale obbligatorio e a 16 caratteri. -  codiceFiscaleOperatore
        /// </exception>
        public string InizializzaNORLEBEXServices(string codiceFiscaleOperatore, string codiceASL)
        {
            try
            {
                this.UserInfo = new UserInformation(codiceFiscaleOperatore);

                logger.Debug("codiceASL " + codiceASL);

                if (string.IsNullOrEmpty(codiceFiscaleOperatore))
                    throw new ArgumentNullException("codiceFiscaleOperatore", "Codice fiscale operatore obbligatorio - codiceFiscaleOperatore");

                // The length check runs on the untrimmed value, so surrounding spaces count toward
                // the 16 required characters, and the stored code is trimmed only afterwards.
                if (!(codiceFiscaleOperatore.Length == 16))
                    throw new ArgumentException("Codice fiscale obbligatorio e a 16 caratteri. -  codiceFiscaleOperatore", "codiceFiscaleOperatore");

                CodiceFiscaleOperatore = codiceFiscaleOperatore.Trim();
                CodiceFiscaleOperatore = codiceFiscaleOperatore.Trim();

                this.readersCount = smartcardManager.ListReaders().Count;


                // The configuration switch is read as a string. Only a value equal to SI, ignoring
                // case, selects the local-certificate branch; anything else, including null or
                // empty, uses the smartcard.
                string useCertfromFiles = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("Fse", "usaCertificatiLocali");

                if (!string.IsNullOrEmpty(useCertfromFiles) && useCertfromFiles.ToUpper().Equals("SI"))
                {
                    try
                    {
                        // Both files are named after the trimmed operator code inside the
                        // CertificatiLocali folder of the application directory. A missing .pin
                        // file makes ReadAllText throw, while an empty one falls back to a fixed
                        // default PIN.
                        var filename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CertificatiLocali\\" + CodiceFiscaleOperatore + ".p12");
                        string pin = File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CertificatiLocali\\" + CodiceFiscaleOperatore + ".pin"));

                        if (string.IsNullOrEmpty(pin))
                            pin = "1234";

                        authenticationCertificate = new X509Certificate2(filename, pin);
                        // The card data written below are the local certificate's, as GetCertificate sets them for the card's
                        pinSmartCard = pin;
                        certSerialNumber = authenticationCertificate.SerialNumber;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading the files or opening the .p12 is replaced by
                        // this generic message, and the original exception is not kept; the outer
                        // catch then logs and rethrows it.
                        throw new Exception("Operazione non consentita" + Environment.NewLine + "Verificare i certificati locali");
                    }
                }
                else
                {
                    // Reader and card presence are checked only on the smartcard branch, and in
                    // this order, so a missing reader is reported before a missing card.
                    if (smartcardManager.ListReaders().Count == 0)
                    {
                        throw new Exception("Lettore smart card non connesso");
                    }

                    if (!smartcardManager.isAnySmartCardInserted())
                    {
                        throw new Exception("Smart Card non inserita");
                    }


                    // GetCertificate also sets the static pinSmartCard and certSerialNumber that
                    // are serialized below.
                    authenticationCertificate = GetCertificate(codiceFiscaleOperatore);
                }

                logger.Debug("Logged");

                var cardDatePELLERA = new CardData();

                cardDatePELLERA.SerialNumber = certSerialNumber;
                // The PIN is stored after conversion with StringToHex; ReadPinCode in
                // PelleRaNorvatec applies esa2string to this field when it reads the file back.
                cardDatePELLERA.Pin = pinSmartCard.StringToHex();

                // The same XML is written to Fse\<operator code>.PelleRa and returned to the
                // caller, so both hold identical content.
                WriteCardData(Serialize(cardDatePELLERA));


                return Serialize(cardDatePELLERA);
            }
            catch (Exception ex)
            {
                // Every failure, the argument checks included, is logged with the shared logger
                // and rethrown unchanged with its original stack trace.
                logger.Error(ex);
                throw;
            }
        }

        public static string leggiFileInMemoria(string key)
        {
            // The key is prefixed with FSEMemoria to form the name passed, together with 10000, to
            // MMF; the read result is returned before the using block disposes that instance.
            var ch = "FSEMemoria" + key;

            using (MMF m = new MMF(ch, 10000))
            {
                return m.LeggiFileMappatoInMemoria();
            }
        }
        /// <summary>
        /// Deserializes the specified file data.
        /// </summary>
        public static CardData Deserialize(string fileData)
        {
            // Encoding.ASCII turns any non-ASCII character into a question mark before parsing, so
            // the text must be plain ASCII to round-trip unchanged; malformed XML makes
            // XmlSerializer throw.
            byte[] byteArray = Encoding.ASCII.GetBytes(fileData);

            MemoryStream stream = new MemoryStream(byteArray);
            XmlSerializer xmlSer = new XmlSerializer(typeof(CardData));
            CardData cardDate = (CardData)xmlSer.Deserialize(stream);

            return cardDate;
        }

        /// <summary>
        /// Serializes the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>System.String.</returns>
        public string Serialize(CardData data)
        {
            MemoryStream stream = new MemoryStream();
            XmlSerializer xmlSer = new XmlSerializer(data.GetType());
            xmlSer.Serialize(stream, data);
            // The stream must be rewound after serialization, otherwise ReadToEnd starts at the
            // end and returns an empty string.
            stream.Position = 0;
            StreamReader streamReader = new StreamReader(stream);
            string serializedMessage = streamReader.ReadToEnd();


            return serializedMessage;
        }


        /// <summary>
        /// Gets the certificate.
        /// </summary>
        /// <param name="codiceFiscaleOperatore">The codice fiscale operatore.</param>
        /// <returns>X509Certificate2.</returns>
        public static X509Certificate2 GetCertificate(string codiceFiscaleOperatore)
        {
            X509Certificate2 certificate = null;
            string idCert = string.Empty;

            // The .idc file holds the serial of the certificate chosen earlier for this operator
            // code, which lets the lookup skip the selection dialog.
            FileInfo fileSerialNumber = new FileInfo("Fse\\" + codiceFiscaleOperatore + ".idc");

            if (fileSerialNumber.Exists)
            {
                try
                {
                    idCert = File.ReadAllText("Fse\\" + codiceFiscaleOperatore + ".idc");

                    if (idCert != null)
                    {
                        certificate = CertificateManager.GetCertificateWithSerialNumber(idCert);
                    }
                }
                catch (Exception ex)
                {
                    // A failed read or lookup is only logged; certificate stays null, and the
                    // dialog path below takes over.
                    logger.Error("Error in GetCertificate Fse.GetCertificate", ex);
                }
            }

            if (certificate == null)
            {
                // Clearing the PIN forces a prompt further down, because a newly chosen
                // certificate cannot reuse a PIN cached for another one.
                pinSmartCard = string.Empty;

                certificate = GetCertificateAndWriteSerialNumber();
            }
            else
            {
                // A cached serial that differs from the found certificate means the stored PIN
                // belongs to another card, so the PIN is cleared to force a new prompt. With no
                // cached serial, the current PIN is kept and applied.
                if (!string.IsNullOrEmpty(certSerialNumber) && certSerialNumber != certificate.SerialNumber)
                {
                    pinSmartCard = string.Empty;
                    certSerialNumber = certificate.SerialNumber;
                }
            }

            if (certificate != null)
            {
                // The value xxx is what GetPinForProtectedPrivateKey returns after the last
                // allowed wrong PIN; while it is set, no PIN is asked for or applied.
                if (pinSmartCard != "xxx")
                {
                    // An empty PIN opens the prompt. Otherwise the cached or preset PIN is applied
                    // to the private key directly, bypassing the dialog and its wrong-PIN
                    // counting.
                    if (string.IsNullOrEmpty(pinSmartCard))
                    {
                        pinSmartCard = GetPinForProtectedPrivateKey(certificate, codiceFiscaleOperatore);
                    }
                    else
                    {
                        certificate.SetPinForPrivateKey(pinSmartCard);
                    }
                    Directory.CreateDirectory("Fse\\");
                }
            }

            // The certificate's serial becomes the cached serial, which
            // InizializzaNORLEBEXServices then writes into the card data.
            certSerialNumber = certificate.SerialNumber;

            return certificate;
        }

        /// <summary>
        /// Writes the card data.
        /// </summary>
        /// <param name="cardData">The card data.</param>
        public static void WriteCardData(string cardData)
        {
            // Uses the static CodiceFiscaleOperatore, so it must be set first, as
            // InizializzaNORLEBEXServices does; an existing file for the same operator is
            // overwritten.
            Directory.CreateDirectory("Fse\\");
            File.WriteAllText("Fse\\" + CodiceFiscaleOperatore + ".PelleRa", cardData);
        }

        /// <summary>
        /// Gets the certificate with gui.
        /// </summary>
        /// <returns>X509Certificate2.</returns>
        public static X509Certificate2 GetCertificateAndWriteSerialNumber()
        {
            // The user picks a certificate in the dialog, filtered by enTipoCertificato.CFValido.
            // Its serial is saved to Fse\<operator code>.idc so the next GetCertificate call finds
            // it without asking.
            X509Certificate2 certificate = CertificateManager.GetCertificateWithGui(enTipoCertificato.CFValido);
            Directory.CreateDirectory("Fse\\");
            File.WriteAllText("Fse\\" + CodiceFiscaleOperatore + ".idc", certificate.SerialNumber);
            return certificate;
        }

        /// <summary>
        /// Gets the pin for protected private key.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <returns>String.</returns>
        private static string GetPinForProtectedPrivateKey(X509Certificate2 certificate, string operatorId)
        {
            string pin = string.Empty;

            Elvetia.Security.frmPIN pinForm = new Elvetia.Security.frmPIN();
            // Cancelling the dialog or confirming an empty PIN leaves pin empty, and the method
            // returns an empty string.
            if (pinForm.ShowDialog() == DialogResult.OK)
            {
                pin = pinForm.PIN;
            }

            if (!string.IsNullOrEmpty(pin))
            {
                try
                {
                    certificate.SetPinForPrivateKey(pin);

                    return pin;
                }
                catch (Exception ex)
                {
                    // Only errors whose message mentions PIN, in any letter case, count as wrong
                    // PINs; other failures return an empty string.
                    if (ex.Message.ToUpper().Contains("PIN"))
                    {
                        // wrongPinCount starts at 1 and is static. The first wrong PIN shows 2/3
                        // and retries through a recursive call, and the second shows 3/3 and
                        // stops. The count is shared by all calls in the process, and nothing in
                        // this class resets it.
                        wrongPinCount++;

                        MessageBox.Show("Pin errato " + wrongPinCount.ToString() + "/3","Attenzione");

                        if (wrongPinCount < 3)
                        {
                            pin = GetPinForProtectedPrivateKey(certificate, CodiceFiscaleOperatore);

                            return pin;

                        }
                        else
                        {
                            // After the last attempt, the serial file under CardData is deleted
                            // and xxx is returned, which GetCertificate treats as the marker to
                            // stop asking for a PIN.
                            File.Delete("CardData\\" + CodiceFiscaleOperatore + ".idc");

                            MessageBox.Show("Attenzione attendere 1 minuto prima di riprovare");
                            return "xxx";
                        }
                    }
                    else
                        return string.Empty;
                }

            }
            else
                return string.Empty;
        }


        /// <summary>
        /// Sets the card data.
        /// </summary>
        /// <param name="pin">The pin.</param>
        /// <param name="serialNumber">The serial number.</param>
        public void SetCardData(string pin, string serialNumber)
        {
            // Seeds the shared static PIN and serial, so a following InizializzaNORLEBEXServices
            // can match this serial in GetCertificate and apply this PIN without prompting.
            pinSmartCard = pin;
            certSerialNumber = serialNumber;
        }

        /// <summary>
        /// Determines whether [is smart card not present].
        /// </summary>
        /// <returns>Boolean.</returns>
        public bool SmartCardAssente()
        {
            // Both checks query the manager live, rather than using the readersCount stored during
            // initialization.
            return !smartcardManager.isAnySmartCardInserted();
        }

        /// <summary>
        /// Determines whether [is card reader not present].
        /// </summary>
        /// <returns>Boolean.</returns>
        public bool LettoreSmartCardAssente()
        {
            return smartcardManager.ListReaders().Count == 0;
        }
    }
}
