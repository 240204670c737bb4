/*
 * Exposes the operator login through the iNorvatecPelleRa contract by delegating to Main. Login
 * starts a fresh authentication and returns the card-data XML. ReadPinCode first restores the
 * serial and PIN saved by an earlier login into Main's shared static fields, then reruns
 * initialization so the saved PIN is reused instead of asked for, and returns the resulting PIN.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace PelleRa
{
    using Eu.Teltaza.MilleCommons.Beans.Beans;
    using Eu.Teltaza.MilleCommons.Utility;
    using log4net;
    using Elvetia.NORVATEC.Contract;
    using System.IO;

    /// <summary>
    /// Class PelleRaNorvatec.
    /// </summary>
    public class PelleRaNorvatec : iNorvatecPelleRa
    {
        /// <summary>
        /// The logger (log4net)
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// PELLERA main class
        /// </summary>
        private Main main;

        /// <summary>
        /// Start to PELLERA
        /// </summary>
        /// <param name="codiceFiscaleMedico">The codice fiscale medico.</param>
        /// <param name="codiceASL">The codice asl.</param>
        /// <returns>String.</returns>
        public string Login(string codiceFiscaleMedico, string codiceASL)
        {
            try
            {
                this.main = new Main();
                string xmlResult = this.main.InizializzaNORLEBEXServices(codiceFiscaleMedico, codiceASL);


                return xmlResult;
            }
            catch (Exception ex)
            {
                // Any exception is logged with the static logger from the type initializer and
                // rethrown unchanged to the caller.
                logger.Error(ex);

                throw;
            }
        }

        public string ReadPinCode()
        {
            string pin = "";
            string serial = "";

            main = new Main();

            // ReadAllText throws when no .PelleRa file exists for the current user's fiscal code;
            // the emptiness check below only covers an empty file.
            string fileData = System.IO.File.ReadAllText("Fse\\" + ((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale + ".PelleRa");

            if (!string.IsNullOrEmpty(fileData))
            {

                CardData cardData = Main.Deserialize(fileData);

                pin = cardData.Pin.esa2string();

                serial = cardData.SerialNumber;

                Directory.CreateDirectory("CardData\\");
                // The restored serial is also written to CardData\<fiscal code>.idc, the file
                // GetPinForProtectedPrivateKey deletes after the last wrong PIN.
                System.IO.File.WriteAllText("CardData\\" + ((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale + ".idc", serial);

                // This must come before the initialization call so that GetCertificate sees this
                // serial and PIN instead of clearing them.
                main.SetCardData(pin, serial);
            }

            main.InizializzaNORLEBEXServices(((Beans.INorvatecUser)Elvetia.Millewin.Contract.Globals.Millewin.User).CodiceFiscale, ((Beans.INorvatecUser)Elvetia.Millewin.Contract.Globals.Millewin.User).CodiceAsl);

            // The returned PIN is whatever initialization left in the shared field, which differs
            // from the saved one if GetCertificate had to prompt again.
            pin = main.PinSmartCard;

            return pin;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PelleRaNorvatec"/> class.
        /// </summary>
        public PelleRaNorvatec()
        {
        }

        /// <summary>
        /// Initializes the <see cref="PelleRaNorvatec"/> class.
        /// </summary>
        static PelleRaNorvatec()
        {
            logger = LogManager.GetLogger(typeof(PelleRaNorvatec));
        }
    }
}
