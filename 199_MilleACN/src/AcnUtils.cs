/*
 * Helpers for the sick-leave certificate flow, built on the IMillewin contract and the Globals
 * user. They pick which holders get credentials set, map certificate data to a patient, and
 * register a sent certificate with its attachment. They also write certificates to temporary files
 * and mail them. The print methods return a temp path that SaveCertificate or SendMail can then
 * take as input. SendMail encrypts a PDF before sending it and mails the password separately.
 * Failures are logged, and SendMail also shows them in a message box, so callers get no exception
 * back.
 */
using DAO;
using DAO_BASE;
using IllnessCertificate;
using IllnessCertificate.Beans;
using Elvetia.Millewin.Contract;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Utility;
using Beans;
using Beans.Beans;
using log4net;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;
using Utility.SMTPEmail;

namespace MilleACN
{
    class AcnUtils
    {
        /// <summary>
        /// One logger shared by all the static helpers below, which log under the class name.
        /// </summary>
        static ILog Logger = LogManager.GetLogger(typeof(AcnUtils));

        /// <summary>
        /// SendToMelsarixByProject skips this code and INTEGRAZIONE_SOGEI_MELSARIX without reading
        /// their project properties.
        /// </summary>
        const string INTEGRAZIONE_SOGEI = "integrazione_sogei";
        const string INTEGRAZIONE_SOGEI_INPS = "integrazione_sogei_inps";
        const string INTEGRAZIONE_SOGEI_MELSARIX = "integrazione_sogei_melsarix";

        public static List<User> ElencoTitolariPerImpostazioneCredenziali()
        {
            // The first element is always the current Millewin user, cast to User, whatever its
            // type.
            List<User> l = new List<User>();
            var millewin = Globals.Millewin;
            l.Add((User)millewin.User);

            // Only administrative users also get their associates, and among them only those who
            // do not send to MELSARIX by project.
            if (millewin.User.Tipo == TipoUtente.AMMINISTRATIVO)
            {
                // Associates are fetched by the IdMw of Globals.User, while the type check above
                // reads Globals.Millewin.User.
                foreach (User u in millewin.GetListaAssocianti(((User)Globals.User).IdMw))
                {
                    if (!SendToMelsarixByProject(u.CodiceFiscale, millewin))
                        l.Add(u);
                }
            }

            return l;
        }

        /// <summary>
        /// Returns true at the first project, other than the two skipped codes, whose
        /// "invio_al_melsarix_da_progetto" property reads "true" in any letter case. An empty
        /// project list gives false. Example: projects "integrazione_sogei" and "p1", with p1 set
        /// to "TRUE", give true.
        /// </summary>
        public static bool SendToMelsarixByProject(string cfUtente, IMillewin millewin)
        {
            bool retVal = false;
            List<string> projects = millewin.GetListaProgetti(cfUtente);

            foreach (string project in projects)
            {
                if (project == INTEGRAZIONE_SOGEI)
                    continue;

                if (project == INTEGRAZIONE_SOGEI_MELSARIX)
                    continue;

                // cerca proprietà di invio al MELSARIX
                if (millewin.GetInfoProgettoWrap(project, "invio_al_melsarix_da_progetto").ToLower() == "true")
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Copies worker identity and residence into a new Paziente, creating fresh Indirizzo and
        /// Comune objects for the residence.
        /// </summary>
        public static Paziente ImpostaPazienteFromCertificateData(IllnessCertificateData cData)
        {
            Paziente p = new Paziente();
            p.CodiceFiscale = cData.Lavoratore.CodiceFiscale;
            p.Cognome = cData.Lavoratore.Cognome;
            p.Nome = cData.Lavoratore.Nome;
            // Only an exact "M" maps to Sesso.M, so "m", null or any other value becomes Sesso.F.
            p.Sesso = cData.Lavoratore.Sesso == "M" ? Sesso.M : Sesso.F;
            p.DataNascita = cData.Lavoratore.DataNascita;
            p.ComuneNascita = cData.Lavoratore.ComuneNascita;
            p.ProvinciaNascita = cData.Lavoratore.ProvinciaNascita;
            p.Residenza = new Eu.Teltaza.MilleCommons.Beans.Indirizzo();
            p.Residenza.Via = cData.Residenza.Via;
            p.Residenza.Cap = cData.Residenza.Cap;
            p.Residenza.Comune = new Eu.Teltaza.MilleCommons.Beans.Comune();
            p.Residenza.Comune.CodiceCatastale = cData.Residenza.CodiceCatastale;
            p.Residenza.Comune.Nome = cData.Residenza.Comune;
            p.Residenza.Provincia = cData.Residenza.Provincia;
            return p;
        }

        /// <summary>
        /// Registers the certificate file at filename as an attachment of patient IdPaziente. The
        /// name, id, date and period all depend on the send type.
        /// </summary>
        public static void SaveCertificate(string filename, IllnessCertificateData Data, string IdPaziente, TipoInvio TI, IMillewin millewin, string testoAggiuntivo = "")
        {
            string nomeAllegato = string.Empty;
            // Any TipoInvio other than these three leaves nomeAllegato empty.
            switch (TI)
            {
                case TipoInvio.INIZIALE:
                    nomeAllegato = "INPS_" + Data.Receipt.IdCertificato;
                    break;
                case TipoInvio.RETTIFICA:
                    nomeAllegato = "INPS_" + Data.Receipt.IdCertificato + "_RETTIF";
                    break;
                case TipoInvio.ANNULLAMENTO:
                    nomeAllegato = "INPS_" + Data.Receipt.IdCertificato + "_ANNULL";
                    break;
            }

            // Keeps names at most 24 characters. Example: an 18-character id with "_RETTIF" gives
            // 5+18+7 = 30 characters, cut to "INPS_" + id + "_", so the suffix is lost.
            if (nomeAllegato.Length > 24)
                nomeAllegato = nomeAllegato.Substring(0, 24);

            // A cancellation is registered under its own IdAnnullamento; the other types use the
            // certificate id.
            string id = TI == TipoInvio.ANNULLAMENTO ? Data.Receipt.IdAnnullamento : Data.Receipt.IdCertificato;
            string descrizioneAllegato = "Certificato Malattia " + nomeAllegato + testoAggiuntivo;
            string path = filename;
            // A cancellation is dated today; the other types use the release date.
            DateTime d = TI == TipoInvio.ANNULLAMENTO ? DateTime.Today : Data.DataRilascio;

            if (TI != TipoInvio.ANNULLAMENTO)
            {
                // A continuation certificate counts its period from the release date; the other
                // types count from DataInizio.
                DateTime? periodoInizio = Data.TipoCertificato == TipoCertificato.CONTINUATIVO ? Data.DataRilascio : Data.DataInizio;
                // The day count includes both ends: start on the 10th and end on the 12th gives 2
                // + 1 = 3. Convert.ToInt32 rounds fractional days, and the cast needs
                // periodoInizio to have a value.
                int numeroGiorni = Convert.ToInt32((Data.DataFine - (DateTime)periodoInizio).TotalDays) + 1;
                var info = millewin.InserisciCertificatoConAllegato(IdPaziente, nomeAllegato, id, descrizioneAllegato, path, d, periodoInizio, numeroGiorni, Data.CodiceDiagnosi);
            }
            else
            {
                // A cancellation carries no period start, day count or diagnosis.
                var info = millewin.InserisciCertificatoConAllegato(IdPaziente, nomeAllegato, id, descrizioneAllegato, path, d, null, null, null);

            }

        }

        public static void SendMail(string email_address, string attached_file, IMillewin millewin)
        {
            // Fills the sender data from the current Millewin user, including the title.
            SendMail(email_address, attached_file, millewin.User.Nome, millewin.User.Cognome, millewin.User.CodiceFiscale, millewin.User.CodiceRegione, millewin, millewin.User.Qualifica);
        }

        /// <summary>
        /// Mails the file with proxy settings from the stored credentials. A PDF goes zip-encrypted
        /// with a fresh password, and the password follows in a second mail. Any other file goes as
        /// is.
        /// </summary>
        public static void SendMail(string email_address, string attached_file, string nome, string cognome, string cfMedico, string regione, IMillewin millewin, string qualifica = "")
        {
            try
            {
                var credenziali = new CredenzialiManager(millewin).GetCredenziali();
                List<PDFMemoryItem> attachments = new List<PDFMemoryItem>();

                // Creo la nuova password per il certificato criptato
                string pwd = GenericUtils.Generate_Password();
                // The file is read twice: as text to test for the "%PDF" prefix, then as bytes for
                // the attachment.
                bool isPdf = File.ReadAllText(attached_file).StartsWith("%PDF");
                MemoryStream ms = new MemoryStream(File.ReadAllBytes(attached_file));

                // Creo l'item di tipo PDF
                PDFMemoryItem item = new PDFMemoryItem();
                if (isPdf)
                {
                    // solo se è un pdf lo cripto, altrimenti invio così com'è (es. stampa in txt)
                    item.PDFStream = Zip.EncriptMemoryStream(ms, pwd);
                }
                else
                {
                    // tipo stampa "Normale in txt", si invia in chiaro
                    item.PDFStream = ms;
                }
                item.PDFName = Path.GetFileName(attached_file);
                attachments.Add(item);


                MailProperties mailProps = new MailProperties();
                mailProps.Practitioner = cfMedico;
                mailProps.Country = regione;
                mailProps.KeyValues = new Dictionary<string, string>();
                mailProps.KeyValues.Add("mail_type", "inps");

                // The title and its space are added only when present. Example: "Dott.", "Nome",
                // "Cognome" give "Dott. Nome Cognome"; an empty title gives "Nome Cognome".
                string titolareSign = (string.IsNullOrEmpty(qualifica) ? string.Empty : qualifica + " ") + nome + " " + cognome;
                // The signature is the sender's display name, and the subject starts with the
                // current timestamp.
                MailManager.sendEmail("\"" + titolareSign + "\" <no-reply@notifiche.example>",
                                       email_address,
                                       DateTime.Now.ToString("yyyy-MM-dd H:mm:ss") + " - Notifica avvenuto invio Certificato di malattia",
                                       attachments,
                                       "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione.", mailProps,
                                       credenziali.ProxyServer, credenziali.ProxyUsername, credenziali.ProxyPassword);

                // The password mail goes out only after the first send returns; if that send
                // throws, the catch below skips it.
                if (isPdf)
                {
                    // Se ho criptato il file, invio anche la mail con la password
                    string testo = GenericUtils.MessageToSendPWDByMail(pwd, "certificato");
                    MailManager.SendEmailSSL(string.Empty,
                                             email_address,
                                             DateTime.Now.ToString("yyyy-MM-dd H:mm:ss") + " - Notifica password relativa al Certificato di malattia ricevuto",
                                             string.Empty,
                                             testo, titolareSign, mailProps,
                                             credenziali.ProxyServer, credenziali.ProxyUsername, credenziali.ProxyPassword);
                }
            }
            catch (Exception e)
            {
                // Every failure, including a missing file or credentials, ends here: it is shown,
                // logged and not rethrown.
                MessageBox.Show(e.Message);
                Logger.Error(nameof(AcnUtils), e);
            }
        }

        /// <summary>
        /// Writes the entry's Blob unchanged to a temp file named by the current second. Subtype
        /// "D" gets ".txt" and all others ".pdf". FileMode.Create overwrites a file left by an
        /// earlier call in the same second.
        /// </summary>
        public static string print_PDF(QueueEntry entry)
        {
            string filename = string.Empty;
            try
            {
                string ext = (entry.Subtype == "D") ? ".txt" : ".pdf";

                filename = "certMalattia_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ext;
                filename = System.IO.Path.Combine(System.IO.Path.GetTempPath(),
                                                  filename);

                using (FileStream fs = new FileStream(filename,
                                                      FileMode.Create,
                                                      FileAccess.Write))
                {
                    using (BinaryWriter bw = new BinaryWriter(fs))
                    {
                        bw.Write(entry.Blob);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(AcnUtils), ex);
            }

            // The path is assigned before writing, so it comes back even when the write failed; it
            // stays empty only if building the name threw.
            return filename;
        }

        /// <summary>
        /// Opens the print-type dialog as a modal, topmost window owned by f. Cancel gives null;
        /// any other result returns the form's TipoStampa.
        /// </summary>
        public static TipoStampa? GetTipoStampa(Form f)
        {
            // Formio di selezione tipo di stampa
            frmCertMalTipoStampa frm = new frmCertMalTipoStampa();
            frm.Owner = f;
            frm.TopMost = true;
            frm.ShowDialog();

            if (frm.DialogResult == DialogResult.Cancel)
                return null;

            var tipoStampa = frm.TipoStampa;

            return tipoStampa;
        }

        public static string rePrint_PDF(IllnessCertificate.TipoStampa tipostampa, IllnessCertificateData cData)
        {
            string filename = string.Empty;
            try
            {
                // Always renders as an INIZIALE send, and passes a bool that is true only for
                // TipoStampa.NORMAL.
                string content = MedicalCertificate.GetCertificateToPrint(cData, TipoInvio.INIZIALE, tipostampa == TipoStampa.NORMAL);

                filename = "certMalattia_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                filename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), filename);

                // The rendered string is written with the system default encoding into a file
                // named ".pdf", overwriting any file of the same name.
                using (StreamWriter sw = new StreamWriter(filename, false, Encoding.Default))
                {
                    sw.Write(content);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(AcnUtils), ex);
            }

            return filename;
        }
    }

    /// <summary>
    /// A queue entry from the certificate history that can read back the certificate id held in its
    /// XML Data.
    /// </summary>
    class CertStoricoEntry : QueueEntry
    {
        /// <summary>
        /// For subtype "D" it deserializes Data as IllnessCertificateData on every read and returns
        /// Receipt.IdCertificato. Other subtypes give an empty string, and malformed XML makes the
        /// getter throw.
        /// </summary>
        public string ProtocolloAnnullato
        {
            get
            {
                if (this.Subtype == "D")
                {
                    IllnessCertificateData eCert;

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(IllnessCertificateData));
                    using (var sr = new StringReader(Data))
                    {
                        eCert = (IllnessCertificateData)xmlSerializer.Deserialize(sr);
                    }

                    return eCert.Receipt.IdCertificato;
                }

                return string.Empty;
            }
        }
    }
}
