/*
 * Turns queued electronic prescriptions into delivered reminders and exposes the queries, storage
 * and credential calls a host needs around them. Push methods first call InitNorvatecFrameworkCore
 * so the base Core holds credentials and BackEnd, then let the base class send rows, then hand the
 * resulting PrescriptionSummary list to PostProcessReminder. PostProcessReminder picks one channel
 * per printed row from its dataset version: e-mail via GetPDF_ElencoNRE and sendReminderMailNRE,
 * document upload through HealthBookClient, or SMS via SendSms. Per-call MilleDbStorage and
 * AdoQueueDao instances do the database work. Shared state is the static logger and the static JWT
 * cache used by GetJwtToken, plus the instance ApiKey handed to the mail senders. Most public
 * methods catch their own exceptions and return a status such as "OK"/"KO", "0"/"1", -1 or null
 * instead of throwing.
 */
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using log4net.Config;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Framework;
using Elvetia.SendGrid.Utility;
using QuavoLio;
using Elvetia.Millewin.Contract;
using MyHealthBook.Client;
using MyHealthBook.Web.Api.Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using Utility;

namespace NorvatecFrameworkBLEngine
{
    /// <summary>
    /// Stateless apart from ApiKey and the two statics, so one instance can serve many requests;
    /// the push methods reinitialise the base Core on every call through InitNorvatecFrameworkCore.
    /// </summary>
    public class NorvatecFrameworkBLEngine : Elvetia.NORVATEC.Framework.Core
    {
        /// <summary>
        /// One logger shared by every instance; error paths below log here and then return a status
        /// value rather than rethrowing.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(NorvatecFrameworkBLEngine));
        /// <summary>
        /// JWT cache keyed by the doctor's fiscal code and shared by all instances of the engine;
        /// Dictionary is not thread-safe by itself, so GetJwtToken reads and writes it only inside
        /// lock blocks.
        /// </summary>
        private static Dictionary<string, string> mbJwtToken = new Dictionary<string, string>();
        /// <summary>
        /// Key stored per instance and passed to the mail-sending helpers; it is set once by the
        /// constructor and not changed afterwards.
        /// </summary>
        private string ApiKey { get; set; }
        public NorvatecFrameworkBLEngine(string ApiKey)
        {
            this.ApiKey = ApiKey;
        }

        /// <summary>
        /// Opens a storage connection for this call only and disposes it on exit; any exception,
        /// including a failed connection, is swallowed and reported as -1, so callers can tell
        /// failure apart from a real count of zero.
        /// </summary>
        public int GetPrescriptionCount(DBConnectionParams backEnd, string codice, string status, int dataset)
        {
            int retValue = -1;
            try
            {
                using (var mille = new MilleBridge.MilleDbStorage(backEnd))
                {
                    retValue = mille.CountPrescrizioni(codice, status, dataset);
                }
            }
            catch
            {
            }
            return retValue;
        }

        /// <summary>
        /// Same pattern as GetPrescriptionCount but the result maps one integer to a count; null
        /// means the call failed, while an empty dictionary means the query ran and found nothing.
        /// </summary>
        public Dictionary<int, int> GetPrescriptionMultiCount(DBConnectionParams backEnd, string codice, string status, int dataset)
        {
            Dictionary<int, int> retValue = null;
            try
            {
                using (var mille = new MilleBridge.MilleDbStorage(backEnd))
                {
                    retValue = mille.MultiCountPrescrizioni(codice, status, dataset);
                }
            }
            catch
            {
            }
            return retValue;
        }

        /// <summary>
        /// Unlike the count methods this one does not catch, so database or composition errors
        /// reach the caller. FRecuperaPrescrizioni fills the storage object's list properties,
        /// which are read back and composed before the using block disposes it.
        /// </summary>
        public List<Prescription> GetPrescriptions(DBConnectionParams backEnd, string status, string codice, int limit, int dataset = 0, string newStatus = "", bool update = false)
        {
            using (var mymille = new MilleBridge.MilleDbStorage(backEnd))
            {
                // Arguments go in the order codice, status, limit, update, dataset, newStatus,
                // which differs from this method's own parameter order; swapping status and codice
                // here would query the wrong rows.
                mymille.FRecuperaPrescrizioni(codice, status, limit, update, dataset, newStatus);
                // These lists are the result tables of the previous call; they are only valid
                // after FRecuperaPrescrizioni has run on the same storage instance.
                var imps = mymille.cart_impegnative;
                var rimps = mymille.cart_righe_impegnative;
                var accs = mymille.cart_accert;
                var riabils = mymille.cart_riabil;
                var teraps = mymille.cart_terap;
                var pazs = mymille.pazienti;
                var noss = mymille.nos021;
                var qs = mymille.app_queue_light;

                // Composition happens inside the using block so the lists are read while the
                // storage object is still alive.
                return componiPrescriptions(qs, imps, rimps, accs, riabils, teraps, pazs, noss);
            }
        }

        /// <summary>
        /// Returns a pipe-separated list of "code$label" pairs, or an empty string for any other
        /// txType or infoProject; those two are compared case-insensitively, regionCode exactly.
        /// Example: ("GATE", "Lista_Tipi_Demat", "042") yields the single pair
        /// "-2$Dematerializzata", while regionCode "120" yields the five-pair list.
        /// </summary>
        public string GetProjectAttribute(string txType, string infoProject, string regionCode)
        {
            var rtnAttribute = string.Empty;
            if (txType.ToLower() == "gate")
            {
                if (infoProject.ToLower() == "lista_tipi_demat")
                {
                    // Region codes are compared as exact strings, so "42" does not match "042".
                    if (regionCode == "160" || regionCode == "042")
                    {
                        rtnAttribute = "-2$Dematerializzata";
                    }
                    else if (regionCode == "180" || regionCode == "120" || regionCode == "070" || regionCode == "041" || regionCode == "020")
                    {
                        rtnAttribute = "1$Rossa|-4$Dematerializzata Mail con NRE e Promemoria|-7$Dematerializzata Mail con NRE|-6$Dematerializzata SMS con NRE|5$Promemoria su PridaDex|-2$Dematerializzata";
                    }
                    else
                    {
                        rtnAttribute = "1$Rossa|-4$Dematerializzata Invio NRE e Promemoria per mail|-7$Dematerializzata Mail con NRE|5$Promemoria su PridaDex|-2$Dematerializzata";
                    }
                }
            }
            return rtnAttribute;
        }

        /// <summary>
        /// Mails the printed reminders of the given prescriptions to one patient: loads summaries
        /// with their promemoria PDF, builds one attachment per printed row, renders the NRE/NRBE
        /// list PDF and sends it all through sendReminderMailNRE. Returns "OK" on success or when
        /// there is nothing to send, "KO" on any exception.
        /// </summary>
        public string SendMailNRE(DBConnectionParams backEnd, string userCf, string patientId, string patientCf, string mailAddress, string displayName, List<string> prescriptionsLst, string mail_promemoria_in_chiaro, bool solonre, string codiceregione)
        {
            var retValue = string.Empty;
            var tipoNRE = string.Empty;
            var bconSoloFarmaceuttiche = true;
            var attachmentName = string.Empty;
            try
            {
                // The final true asks PrescriptionInfoGet to load the base64 promemoria, which
                // only SATPE rows with a fop or pdf print stream receive.
                var reminderLst = PrescriptionInfoGetByPatient(backEnd, patientId, prescriptionsLst, true);
                // An empty result is treated as success so callers do not retry when no queue row
                // matched.
                if (reminderLst.Count == 0)
                {
                    logger.Debug("No reminder to send");
                    return "OK";
                }

                var attachments = new List<ExtendedPromemoriaEmailToken>();
                using (var conn = new MilleBridge.Queue.AdoQueueDao(backEnd))
                {
                    foreach (var tmp in reminderLst)
                    {
                        // Only rows in status 2 become attachments; the other rows are skipped
                        // here but still appear in the list PDF built below from the whole
                        // reminderLst.
                        if (tmp.Status == 2)
                        {
                            // A status-2 row without base64Promemoria makes FromBase64String
                            // throw, which ends the method with "KO" and no mail sent.
                            byte[] binary = Convert.FromBase64String(tmp.base64Promemoria);
                            var token = new ExtendedPromemoriaEmailToken();
                            token.PromemmoriaStream = new MemoryStream(binary);

                            token.IsTherapy = tmp.IsTherapy;
                            // Prefers the NRE and falls back to the NRBE; the same choice picks
                            // the list file name and the per-file label.
                            var v_nre = string.IsNullOrEmpty(tmp.NRE) ? tmp.NRBE : tmp.NRE;
                            attachmentName = string.IsNullOrEmpty(tmp.NRE) ? "Elenco_NRBE.pdf" : "Elenco_NRE.pdf";
                            // Example: NRE "ABCDE12345" with identifier "X9" gives label
                            // "ABCDE12345_X9"; with no NRE and NRBE "N1" the label is just "N1".
                            var v_label = string.IsNullOrEmpty(tmp.NRE) ? tmp.NRBE : tmp.NRE + "_" + tmp.CodiceIdentificativo;
                            // When both NRE and NRBE are empty the token is still added, but
                            // without Entry or Message.
                            if (!string.IsNullOrEmpty(v_nre))
                            {
                                token.Entry = "Promemoria " + v_label + ".pdf";
                                if (!string.IsNullOrEmpty(tmp.NRE))
                                {
                                    // Only the first four characters of the fiscal code plus "*"
                                    // go into the text; a fiscal code shorter than four characters
                                    // throws and the method returns "KO".
                                    token.Message = "n. " + v_nre + " del " + tmp.DataInserimento.ToString("dd/MM/yyyy") + " relativa al CF: " + patientCf.Substring(0, 4) + "*";
                                    tipoNRE = "NRE";
                                }
                                else
                                {
                                    token.Message = "NRBE: " + v_nre + " / PIN-NRBE: " + tmp.PinNRBE + " del " + tmp.DataInserimento.ToString("dd/MM/yyyy") + " relativa al CF: " + patientCf.Substring(0, 4) + "*";
                                    tipoNRE = "NRBE";
                                }
                            }
                            // tipoNRE and attachmentName are overwritten on each row, so with
                            // mixed rows the last one processed decides the subject word and the
                            // list file name.
                            attachments.Add(token);
                            // One non-therapy row is enough to switch the closing sentence from
                            // the pharmacy one to the generic one.
                            if (!tmp.IsTherapy)
                            {
                                bconSoloFarmaceuttiche = false;
                            }
                        }
                    }
                }
                // The list PDF is rendered after the loop because it needs the final tipoNRE; an
                // exception from rendering ends in "KO".
                var attach_ElencoNRE = GetPDF_ElencoNRE(reminderLst, userCf, patientCf, tipoNRE);
                var attach_ElencoNRE_obj = new ByteMemoryItem();
                attach_ElencoNRE_obj.PDFName = attachmentName;
                attach_ElencoNRE_obj.PDFStream = attach_ElencoNRE;
                logger.Info("sendReminderMailNRE userCf=" + userCf);
                // solonre is passed in the bdataset27 position, so a true value sends only the
                // list PDF and skips the promemoria attachments and password mail.
                sendReminderMailNRE(mailAddress, displayName, attachments, ApiKey, attach_ElencoNRE_obj, tipoNRE, bconSoloFarmaceuttiche, mail_promemoria_in_chiaro, solonre, userCf, codiceregione);
                retValue = "OK";
            }
            catch (Exception)
            {
                // Every failure collapses to "KO"; the exception itself is not logged here.
                retValue = "KO";
            }
            return retValue;
        }

        /// <summary>
        /// Computes whether pharmacy (therapy) and specialist promemoria may go out unencrypted.
        /// Each flag is true only when its nation-level resource is enabled and the caller's
        /// mail_promemoria_in_chiaro value is accepted; a missing resource counts as "no".
        /// </summary>
        private void SendPromemoriaByMailProtetto(
            string mail_promemoria_in_chiaro,
            out bool sendPromemoriaInChiaroFarma,
            out bool sendPromemoriaInChiaroSpecial)
        {
            object resDematFarmInChiaro = DAO.Millewin.ManagerProxy.getInstance()
                .PropertiesManager
                .getResourceForNation("mw_gate", "DEMAT_attiva_dematerializzata_farmaceutica_in_chiaro");

            object resDematSpecInChiaro = DAO.Millewin.ManagerProxy.getInstance()
                .PropertiesManager
                .getResourceForNation("mw_gate", "DEMAT_attiva_dematerializzata_specialistica_in_chiaro");

            // A null resource is mapped to "no" before string2logic, so an absent setting disables
            // sending in clear.
            sendPromemoriaInChiaroFarma = GenericUtils.string2logic(resDematFarmInChiaro == null ? "no" : resDematFarmInChiaro.ToString());
            sendPromemoriaInChiaroSpecial = GenericUtils.string2logic(resDematSpecInChiaro == null ? "no" : resDematSpecInChiaro.ToString());

            var sendPromemoriaInChiaro = false;
            // The test is a substring check against the pipe-separated literal, so values such as
            // "1", "yes" or "si" enable it, while "0" or an empty value leave it false.
            if (!string.IsNullOrEmpty(mail_promemoria_in_chiaro) &&
                "1|True|true|yes|si".Contains(mail_promemoria_in_chiaro))
            {
                sendPromemoriaInChiaro = true;
            }

            // Combines the two sources as a logical AND: config true plus caller "1" gives true;
            // config true plus caller "0" gives false; config false stays false whatever the
            // caller sends.
            if (sendPromemoriaInChiaroFarma)
            {
                sendPromemoriaInChiaroFarma = sendPromemoriaInChiaro;
            }

            if (sendPromemoriaInChiaroSpecial)
            {
                sendPromemoriaInChiaroSpecial = sendPromemoriaInChiaro;
            }
        }

        /// <summary>
        /// Builds and sends the reminder e-mail, then, if any attachment was encrypted, a second
        /// e-mail carrying the password. bdataset27 drops all promemoria attachments; the NRE list
        /// PDF is attached in every case.
        /// </summary>
        private void sendReminderMailNRE(string mail_address, string displayName, List<ExtendedPromemoriaEmailToken> attachments, string ApiKey, ByteMemoryItem attachElencoNRE, string tipoNRE, bool bSoloFarmaceutiche, string mail_promemoria_in_chiaro, bool bdataset27, string cfmedico, string codiceregione)
        {
            List<Utility.SMTPEmail.PDFMemoryItem> allegati = new List<Utility.SMTPEmail.PDFMemoryItem>();
            bool sendPromemoriaInChiaroFarma;
            bool sendPromemoriaInChiaroSpecial;

            // Verifico l'invio in chiaro grazie alle impostazione
            SendPromemoriaByMailProtetto(
                mail_promemoria_in_chiaro,
                out sendPromemoriaInChiaroFarma,
                out sendPromemoriaInChiaroSpecial);

            var pwd = string.Empty;
            var bProtected = false;
            Utility.SMTPEmail.PDFMemoryItem oggettoAllegato = null;
            // In dataset-27 mode pwd stays empty and bProtected stays false, so no promemoria
            // files and no password mail go out.
            if (!bdataset27)
            {
                // One password is generated per call and shared by every encrypted attachment in
                // this mail.
                pwd = GenericUtils.Generate_Password();
                foreach (var entry in attachments)
                {
                    // Therapy attachments follow the pharmacy flag, all others the specialist
                    // flag; a match adds the original stream unencrypted and skips the zip step.
                    if ((sendPromemoriaInChiaroFarma && entry.IsTherapy) ||
                        (sendPromemoriaInChiaroSpecial && !entry.IsTherapy))
                    {
                        oggettoAllegato = new Utility.SMTPEmail.PDFMemoryItem();
                        oggettoAllegato.PDFName = entry.Entry;
                        oggettoAllegato.PDFStream = entry.PromemmoriaStream;
                        allegati.Add(oggettoAllegato);
                        continue;
                    }

                    // Each remaining attachment is wrapped by Zip.EncriptMemoryStream with the
                    // shared password; setting bProtected here is what later triggers the password
                    // mail.
                    MemoryStream stream = Zip.EncriptMemoryStream(entry.PromemmoriaStream, pwd);
                    bProtected = true;
                    oggettoAllegato = new Utility.SMTPEmail.PDFMemoryItem();
                    oggettoAllegato.PDFName = entry.Entry;
                    oggettoAllegato.PDFStream = stream;
                    allegati.Add(oggettoAllegato);
                }
            }
            // Subject is stamped with local time; in dataset-27 mode it names tipoNRE ("NRE" or
            // "NRBE"), otherwise "Promemoria".
            var subject = DateTime.Now.ToString("yyyy-MM-dd H:mm:ss") + " - Notifica avvenuto invio " + (bdataset27 ? tipoNRE : "Promemoria");
            var message = "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione";
            message += "<br/>";
            // Singular or plural wording depends only on the attachment count, and every
            // attachment's Message is listed even in dataset-27 mode where the files themselves
            // are not attached.
            message += attachments.Count == 1 ? "Ecco la sua ricetta elettronica: " : "Ecco le sue ricette elettroniche: ";
            message += "<br/>";
            foreach (ExtendedPromemoriaEmailToken entry in attachments)
            {
                message += entry.Message;
                message += "<br/>";
            }
            if (bSoloFarmaceutiche)
            {
                message += "Per il ritiro del farmaco può recarsi in Farmacia ricordando di portare con sé la sua Tessera Sanitaria";
            }
            else
            {
                message += "Porti con sé la sua tessera sanitaria";
            }

            // The list PDF is appended last, after the promemoria files, and is added
            // unconditionally.
            oggettoAllegato = new Utility.SMTPEmail.PDFMemoryItem();
            oggettoAllegato.PDFName = attachElencoNRE.PDFName;
            // PDFStream on ByteMemoryItem is a byte array, so it is wrapped in a new MemoryStream
            // for the SMTP attachment type.
            var memorystream = new MemoryStream(attachElencoNRE.PDFStream);
            oggettoAllegato.PDFStream = memorystream;
            allegati.Add(oggettoAllegato);

            // pezza per aggiungere testo a piè di pagina nelle mail
            if (System.IO.File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailPromemoria.txt")))
            {
                message += Environment.NewLine;
                message += File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailPromemoria.txt"));
            }

            // Sender is the literal prefix followed by the caller-supplied display name and a
            // fixed no-reply address.
            var from = "#wEb#"+displayName+" <no-reply@notifications.example>";
            var cc = string.Empty;
            var bcc = string.Empty;
            var listmail = string.Empty;
            // Practitioner and Country tag the mail with the doctor's fiscal code and region code
            // passed down by the caller.
            var mailProperties = new Utility.SMTPEmail.MailProperties();
            mailProperties.Practitioner = cfmedico;
            mailProperties.Country = codiceregione;
            mailProperties.KeyValues = new Dictionary<string, string>(); // mandiamo subito SendMail perchè i reports differenziano le mail di promemoria e nre da queste
            mailProperties.KeyValues.Add("mail_type", "BS.SendMail");
            // The content mail is sent first; if it throws, the password mail below is not sent
            // and the exception reaches the caller.
            DAO_BASE.MailManager.sendEmail(from, mail_address, subject, allegati, message, mailProperties, cc, bcc, listmail);
            // Subject for the follow-up is rebuilt with a fresh timestamp, so it can differ from
            // the first mail's subject by a few seconds.
            subject = DateTime.Now.ToString("yyyy-MM-dd H:mm:ss") + " - Notifica password relativa al Promemoria ricevuto";
            if (bProtected)
            {
                // The password goes in a separate mail with no attachments, reusing the same
                // sender, recipient and mail properties.
                message = GenericUtils.MessageToSendPWDByMail(pwd, "promemoria");
                DAO_BASE.MailManager.sendEmail(from, mail_address, subject, null, message, mailProperties, cc, bcc, listmail);
            }
        }

        /// <summary>
        /// Renders the NRE/NRBE list as a PDF byte array: builds an XML document with the patient's
        /// barcode and masked fiscal code, a ColonnaErogabile flag and one Nre node per
        /// prescription, transforms it with ElencoNRE_to_PDF.xsl, then renders the result through
        /// FOEngine with XML_COPY.xsl. Errors are logged and rethrown to the caller.
        /// </summary>
        private byte[] GetPDF_ElencoNRE(List<PrescriptionSummary> selectedPrescriptions, string cfMedico, string cfPaziente, string tipoNRE)
        {
            byte[] ret = null;
            try
            {
                // The column is enabled when either of the two nation-level resources is true; the
                // second one is read only when the first is false or missing.
                object resDematFarmEmail = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "DEMAT_attiva_dematerializzata_fascia_c_farmaceutica_email");
                bool bElencoErogabile = GenericUtils.string2logic(resDematFarmEmail == null ? "no" : resDematFarmEmail.ToString());
                if (!bElencoErogabile)
                {
                    object resDematFarmEmailSoloNRE = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "DEMAT_attiva_dematerializzata_fascia_c_farmaceutica_email_solo_nre");
                    bElencoErogabile = GenericUtils.string2logic(resDematFarmEmailSoloNRE == null ? "no" : resDematFarmEmailSoloNRE.ToString());
                }
                //Forzatura per non erogabile (FIX su data discussione NRE SOLO)
                if (tipoNRE.Equals("NRE"))
                {
                    // A list labelled "NRE" always gets the column disabled regardless of
                    // configuration; "NRBE" or an empty tipoNRE keep the configured value.
                    bElencoErogabile = false;
                }

                XmlDocument doc = new XmlDocument();
                // The root element name is what the XSL template matches on, so it must stay in
                // step with ElencoNRE_to_PDF.xsl.
                doc.LoadXml("<OneEmergenza />");

                XmlElement el_CFPaziente128 = doc.CreateElement("CFPaziente128");
                // Barcode text is first built with Code128 start type A; if the output contains
                // either of the two checked characters it is rebuilt with start type C. The same
                // two-step pattern repeats for every barcode below.
                el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(cfPaziente, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.A);

                //Gestione caratteri speciali
                if (el_CFPaziente128.InnerText.Contains("Ï") || el_CFPaziente128.InnerText.Contains("Ì"))
                {
                    el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(cfPaziente, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.C);
                }

                doc.DocumentElement.AppendChild(el_CFPaziente128);

                XmlElement el_CFPaziente = doc.CreateElement("CFPaziente");
                // Same masking as the mail text: first four characters plus "*".
                el_CFPaziente.InnerText = cfPaziente.Substring(0, 4) + "*";
                doc.DocumentElement.AppendChild(el_CFPaziente);

                XmlElement el_ColonnaErogabile = doc.CreateElement("ColonnaErogabile");
                // Written as the .NET bool text, "True" or "False", which is what the template
                // receives.
                el_ColonnaErogabile.InnerText = bElencoErogabile.ToString();
                doc.DocumentElement.AppendChild(el_ColonnaErogabile);

                XmlElement el_ElencoNRE = doc.CreateElement("ElencoNre");
                // Every summary in the list gets a node, whatever its status, so the PDF can list
                // rows that were not mailed.
                foreach (var prescription in selectedPrescriptions)
                {
                    XmlElement nreNode = doc.CreateElement("Nre");

                    //NRE
                    var nre1 = prescription.NRE?.Substring(0, 5);
                    // The NRE is split into its first five characters and the rest, e.g.
                    // "ABCDEFGHIJ" becomes "ABCDE" and "FGHIJ"; a null NRE gives null for both
                    // parts via ?., while a non-null NRE shorter than five characters throws.
                    var nre2 = prescription.NRE?.Substring(5);
                    //NRBE e PIN
                    var nrbe = prescription.NRBE;
                    var pinNrbe = prescription.PinNRBE;
                    // el_CFPaziente128 is reused as a scratch variable for each barcode element;
                    // the earlier elements stay in the document because they were already
                    // appended.
                    el_CFPaziente128 = doc.CreateElement("Nre128_1");
                    el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nre1, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.A);
                    if (el_CFPaziente128.InnerText.Contains("Ï") || el_CFPaziente128.InnerText.Contains("Ì"))
                    {
                        el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nre1, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.C);
                    }
                    nreNode.AppendChild(el_CFPaziente128);
                    XmlElement el_nre1 = doc.CreateElement("Nre_1");
                    el_nre1.InnerText = nre1;
                    nreNode.AppendChild(el_nre1);

                    el_CFPaziente128 = doc.CreateElement("Nre128_2");
                    el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nre2, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.A);
                    if (el_CFPaziente128.InnerText.Contains("Ï") || el_CFPaziente128.InnerText.Contains("Ì"))
                    {
                        el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nre2, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.C);
                    }
                    nreNode.AppendChild(el_CFPaziente128);
                    XmlElement el_nre2 = doc.CreateElement("Nre_2");
                    el_nre2.InnerText = nre2;
                    nreNode.AppendChild(el_nre2);


                    // NRBE e PIN
                    el_CFPaziente128 = doc.CreateElement("Nrbe128");
                    // NRBE and PIN are encoded for every row, including NRE rows where they are
                    // empty or null.
                    el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nrbe, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.A);
                    if (el_CFPaziente128.InnerText.Contains("Ï") || el_CFPaziente128.InnerText.Contains("Ì"))
                    {
                        el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nrbe, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.C);
                    }
                    nreNode.AppendChild(el_CFPaziente128);
                    XmlElement el_nrbe = doc.CreateElement("Nrbe");
                    el_nrbe.InnerText = nrbe;
                    nreNode.AppendChild(el_nrbe);

                    el_CFPaziente128 = doc.CreateElement("PinNrbe128");
                    el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(pinNrbe, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.A);
                    if (el_CFPaziente128.InnerText.Contains("Ï") || el_CFPaziente128.InnerText.Contains("Ì"))
                    {
                        el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(pinNrbe, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.C);
                    }
                    nreNode.AppendChild(el_CFPaziente128);
                    XmlElement el_pinnrbe = doc.CreateElement("PinNrbe");
                    el_pinnrbe.InnerText = pinNrbe;
                    nreNode.AppendChild(el_pinnrbe);

                    XmlElement Data = doc.CreateElement("Data");
                    // Date is the summary's DataInserimento in day/month/year form.
                    Data.InnerText = prescription.DataInserimento.ToString("dd/MM/yyyy");
                    nreNode.AppendChild(Data);

                    XmlElement ConcessoSSN = doc.CreateElement("ConcessoSSN");
                    // IsConcessoSSN becomes "True" or "False" in the XML.
                    ConcessoSSN.InnerText = prescription.IsConcessoSSN.ToString();
                    nreNode.AppendChild(ConcessoSSN);

                    el_ElencoNRE.AppendChild(nreNode);
                }
                doc.DocumentElement.AppendChild(el_ElencoNRE);

                // The template is looked up by name through ManagerProxy, so the file must be
                // registered with its XsltManager.
                string xsltemplate = ManagerProxy.getInstance().XsltManager.getResource("ElencoNRE_to_PDF.xsl");
                // The first transform produces the text that FOEngine renders below; XmlResolver
                // lets the template resolve its includes.
                string xmldonwload = MilleUtils.TransformXml(doc.InnerXml, xsltemplate, ManagerProxy.getInstance().XmlResolver);

                var bytes = System.Text.Encoding.UTF8.GetBytes(xmldonwload);

                var xsl = new ElveTia.Fo.FOEngine();
                string transform = ManagerProxy.getInstance().XsltManager.getResource("XML_COPY.xsl");
                // RenderBase64 returns the document as base64, decoded here to the raw bytes
                // attached to the mail.
                ret = Convert.FromBase64String(xsl.RenderBase64(transform, System.Text.Encoding.UTF8.GetString(bytes)));
            }
            catch (Exception ex)
            {
                logger.Error("Errore " + ex.Message);
                // Rethrown so SendMailNRE answers "KO" and PostProcessReminder runs its
                // mail-failure branch.
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Variant of GetPDF_ElencoNRE that writes only the NRE parts (no NRBE or PIN nodes),
        /// switches to start type C only on the first of the two characters, keeps the configured
        /// ColonnaErogabile value whatever the list type, and lets exceptions propagate without
        /// logging.
        /// </summary>
        private static byte[] oldGetPDF_ElencoNRE(List<PrescriptionSummary> selectedPrescriptions, string cfMedico, string cfPaziente)
        {
            object resDematFarmEmail = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "DEMAT_attiva_dematerializzata_fascia_c_farmaceutica_email");
            bool bElencoErogabile = GenericUtils.string2logic(resDematFarmEmail == null ? "no" : resDematFarmEmail.ToString());
            if (!bElencoErogabile)
            {
                object resDematFarmEmailSoloNRE = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "DEMAT_attiva_dematerializzata_fascia_c_farmaceutica_email_solo_nre");
                bElencoErogabile = GenericUtils.string2logic(resDematFarmEmailSoloNRE == null ? "no" : resDematFarmEmailSoloNRE.ToString());
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<OneEmergenza />");

            XmlElement el_CFPaziente128 = doc.CreateElement("CFPaziente128");
            el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(cfPaziente, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.A);

            //Gestione caratteri speciali
            if (el_CFPaziente128.InnerText.Contains("Ï"))
            {
                el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(cfPaziente, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.C);
            }

            doc.DocumentElement.AppendChild(el_CFPaziente128);

            XmlElement el_CFPaziente = doc.CreateElement("CFPaziente");
            el_CFPaziente.InnerText = cfPaziente.Substring(0, 4) + "*";
            doc.DocumentElement.AppendChild(el_CFPaziente);

            XmlElement el_ColonnaErogabile = doc.CreateElement("ColonnaErogabile");
            el_ColonnaErogabile.InnerText = bElencoErogabile.ToString();
            doc.DocumentElement.AppendChild(el_ColonnaErogabile);

            XmlElement el_ElencoNRE = doc.CreateElement("ElencoNre");
            foreach (var prescription in selectedPrescriptions)
            {
                XmlElement nreNode = doc.CreateElement("Nre");

                var nre1 = prescription.NRE?.Substring(0, 5);
                var nre2 = prescription.NRE?.Substring(5);

                el_CFPaziente128 = doc.CreateElement("Nre128_1");
                el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nre1, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.A);

                //Gestione caratteri speciali
                if (el_CFPaziente128.InnerText.Contains("Ï"))
                {
                    el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nre1, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.C);
                }

                nreNode.AppendChild(el_CFPaziente128);

                XmlElement el_nre1 = doc.CreateElement("Nre_1");
                el_nre1.InnerText = nre1;
                nreNode.AppendChild(el_nre1);

                el_CFPaziente128 = doc.CreateElement("Nre128_2");
                el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nre2, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.A);

                //Gestione caratteri speciali
                if (el_CFPaziente128.InnerText.Contains("Ï"))
                {
                    el_CFPaziente128.InnerText = Eu.Teltaza.MilleCommons.Utility.MilleUtils.Code128(nre2, Eu.Teltaza.MilleCommons.Utility.MilleUtils.C128StartType.C);
                }

                nreNode.AppendChild(el_CFPaziente128);

                XmlElement el_nre2 = doc.CreateElement("Nre_2");
                el_nre2.InnerText = nre2;
                nreNode.AppendChild(el_nre2);

                XmlElement Data = doc.CreateElement("Data");
                Data.InnerText = prescription.DataInserimento.ToString("dd/MM/yyyy");
                nreNode.AppendChild(Data);

                XmlElement ConcessoSSN = doc.CreateElement("ConcessoSSN");
                ConcessoSSN.InnerText = prescription.IsConcessoSSN.ToString();
                nreNode.AppendChild(ConcessoSSN);

                el_ElencoNRE.AppendChild(nreNode);
            }
            doc.DocumentElement.AppendChild(el_ElencoNRE);

            string xsltemplate = ManagerProxy.getInstance().XsltManager.getResource("ElencoNRE_to_PDF.xsl");
            string xmldonwload = MilleUtils.TransformXml(doc.InnerXml, xsltemplate, ManagerProxy.getInstance().XmlResolver);

            var bytes = System.Text.Encoding.UTF8.GetBytes(xmldonwload);

            var xsl = new ElveTia.Fo.FOEngine();
            string transform = ManagerProxy.getInstance().XsltManager.getResource("XML_COPY.xsl");
            return Convert.FromBase64String(xsl.RenderBase64(transform, System.Text.Encoding.UTF8.GetString(bytes)));
        }

        /// <summary>
        /// Sends one SMS per printed summary through WebQuavoLio, using contact and credential
        /// values taken from Dparameters. Returns "OK" when the loop completes and "KO" on the
        /// first exception; SMS already sent before the failure are not undone.
        /// </summary>
        public string SendSms(Dictionary<string, QueueParameter> Dparameters, List<PrescriptionSummary> reminderLst)
        {
            var retValue = string.Empty;

            try
            {
                string patientId, patientCf, PhoneNumber, ProfessionistaCf, ProfessionistaAsl, ProfessionistaRegione, user, pwd;
                // Phone number, professional data and user and password for the SMS service are
                // extracted once and reused for every item.
                DparEstraiValori(Dparameters, out patientId, out patientCf, out PhoneNumber, out ProfessionistaCf, out ProfessionistaAsl, out ProfessionistaRegione, out user, out pwd);
                foreach (var tmp in reminderLst)
                {
                    // NRE is preferred; NRBE is used for rows that have no NRE.
                    var nre = !string.IsNullOrEmpty(tmp.NRE) ? tmp.NRE : tmp.NRBE;
                    var prescriptionId = tmp.IdPrescrizione;
                    var PublImpegnativa = tmp.PublImpegnativa;
                    var tipoImpegnativa = tmp.IsTherapy;
                    var data_invio = tmp.DataInserimento.ToString("yyyy-MM-dd");
                    // Status is compared as text against "2"; rows in any other status send
                    // nothing.
                    if (tmp.Status.ToString().Equals("2"))
                    {
                        WebQuavoLio sms = new WebQuavoLio();
                        string PdfName, xmlDemat;
                        // Decodes PublImpegnativa into a PDF name and a base64 dematerialised XML;
                        // a missing or non-base64 value throws and the method returns "KO".
                        ExtractMelsarixXml(patientId, PublImpegnativa, out PdfName, out xmlDemat);
                        List<String> PdfBase64 = new List<string>();
                        // The PDF payload is a one-element list holding an empty string; the
                        // document travels as xmlDemat instead.
                        PdfBase64.Add("");



                        string sender_name = ProfessionistaAsl;
                        string pz_nre = nre;
                        // Although named pz_cf, this variable carries the phone number and is the
                        // first argument of SendSMS.
                        string pz_cf = PhoneNumber;
                        var praticante_cf = ProfessionistaCf;
                        var cfUtenteInoltrato = patientCf;
                        var regione = ProfessionistaRegione;

                        ((AbstractSmsMain)sms).SendSMS(pz_cf, pz_nre, cfUtenteInoltrato, praticante_cf, regione, sender_name, PdfBase64,
                                        user, pwd, PdfName, xmlDemat, data_invio, (WebProxy)null);
                        logger.Info("SendSms ProfessionistaCf=" + praticante_cf + " nre=" + nre);
                    }

                }
                // Reached only if every item was handled without an exception.
                retValue = "OK";
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                retValue = "KO";
            }
            return retValue;
        }

        /// <summary>
        /// Reads SMS contact and login values from the queue parameters. A non-empty SMS_number
        /// overrides PhoneNumber, and lowercase keys take priority over uppercase ones: if
        /// lazio_pwd is empty, LAZIO_pwd is used, and the same for lazio_uid and LAZIO_uid.
        /// </summary>
        private static void DparEstraiValori(Dictionary<string, QueueParameter> Dparameters, out string patientId, out string patientCf, out string PhoneNumber, out string ProfessionistaCf, out string ProfessionistaAsl, out string ProfessionistaRegione, out string user, out string pwd)
        {
            patientId = Dparameters.GetParameter("IdAssistitoMw");
            patientCf = Dparameters.GetParameter("CfAssistitoMw");
            PhoneNumber = Dparameters.GetParameter("PhoneNumber");
            // Estrazione numero di cellulare nuova regola LAZIO(sfruttabile anche per altre regioni)(potrebbe essere aggiuntoo alla lista headers in gate.txt)
            var sms_number = Dparameters.GetParameter("SMS_number");
            // Example: PhoneNumber "3331111111" and SMS_number "3332222222" gives 3332222222; an
            // empty SMS_number keeps the first.
            if (!string.IsNullOrEmpty(sms_number))
            {
                PhoneNumber = sms_number;
            }
            logger.Info(String.Format(@"SendSms DparEstraiValori sms_number= {0}  PniheNUmber={1}", sms_number, PhoneNumber));

            // These three values travel unchanged into SendSMS as sender, practitioner code and
            // region.
            ProfessionistaCf = Dparameters.GetParameter("ProfessionistaCf");
            ProfessionistaAsl = Dparameters.GetParameter("ProfessionistaAsl");
            ProfessionistaRegione = Dparameters.GetParameter("ProfessionistaRegione");
            logger.Info(String.Format(@"SendSms DparEstraiValori professionistaCf= {0}, professonistaAsl={1}, ProfessionistaRegione={2} ", ProfessionistaCf, ProfessionistaAsl, ProfessionistaRegione));

            // User and password are not written to the log, unlike the other extracted values.
            pwd = Dparameters.GetParameter("lazio_pwd");
            if (string.IsNullOrEmpty(pwd))
            {
                pwd = Dparameters.GetParameter("LAZIO_pwd");
            }
            user = Dparameters.GetParameter("lazio_uid");
            if (string.IsNullOrEmpty(user))
            {
                user = Dparameters.GetParameter("LAZIO_uid");
            }
        }

        /// <summary>
        /// JSON-driven overload: the PrescriptionLst parameter must hold a JSON array of objects
        /// with lowercase keys. Each object whose "status" is the string "2" sends one SMS; a
        /// missing status or a non-object element throws and returns "KO".
        /// </summary>
        public string SendSms(Dictionary<string, QueueParameter> Dparameters)
        {
            var retValue = string.Empty;

            try
            {
                var prescriptionLst = Dparameters.GetParameter("PrescriptionLst");
                string patientId, patientCf, PhoneNumber, ProfessionistaCf, ProfessionistaAsl, ProfessionistaRegione, user, pwd;
                DparEstraiValori(Dparameters, out patientId, out patientCf, out PhoneNumber, out ProfessionistaCf, out ProfessionistaAsl, out ProfessionistaRegione, out user, out pwd);
                // Each element is cast to JObject, so arrays of plain values throw
                // InvalidCastException inside the try.
                foreach (Newtonsoft.Json.Linq.JObject prsJobj in Newtonsoft.Json.Linq.JArray.Parse(prescriptionLst))
                {
                    var nre = (string)prsJobj.GetValue("nre");
                    var prescriptionId = (string)prsJobj.GetValue("prescriptionid");
                    var PublImpegnativa = (string)prsJobj.GetValue("publimpegnativa");
                    var tipoImpegnativa = (string)prsJobj.GetValue("tipoimpegnativa");
                    // date_upd is passed to the SMS service as it is stored in JSON, without
                    // reformatting, unlike the other overload's yyyy-MM-dd.
                    var data_invio = (string)prsJobj.GetValue("date_upd");
                    if (((string)prsJobj.GetValue("status")).Equals("2"))
                    {
                        WebQuavoLio sms = new WebQuavoLio();
                        string PdfName, xmlDemat;
                        ExtractMelsarixXml(patientId, PublImpegnativa, out PdfName, out xmlDemat);
                        List<String> PdfBase64 = new List<string>();
                        PdfBase64.Add("");

                        string sender_name = ProfessionistaAsl;
                        string pz_nre = nre;
                        string pz_cf = PhoneNumber;
                        var praticante_cf = ProfessionistaCf;
                        var cfUtenteInoltrato = patientCf;
                        var regione = ProfessionistaRegione;

                        ((AbstractSmsMain)sms).SendSMS(pz_cf, pz_nre, cfUtenteInoltrato, praticante_cf, regione, sender_name, PdfBase64,
                                        user, pwd, PdfName, xmlDemat, data_invio, (WebProxy)null);
                        logger.Info("SendSms ProfessionistaCf=" + praticante_cf + " nre=" + nre);
                    }
                }
                retValue = "OK";
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                retValue = "KO";
            }
            return retValue;
        }

        /// <summary>
        /// Uploads one document to the health-book service. Returns "" on success and "message in
        /// source" on any failure, including a missing key, because the dictionary indexer throws
        /// KeyNotFoundException for each of the eight required keys.
        /// </summary>
        public string SendToPridadex(Dictionary<string, string> pridadexparams)
        {
            string retValue = "";
            try
            {
                var userName = pridadexparams["pridaDexUser"];
                var userPwd = pridadexparams["pridaDexPwd"];
                var userCf = pridadexparams["CfMedico"];
                var docTosend = pridadexparams["Documento"];
                var description = pridadexparams["Descrizione"];
                var filename = pridadexparams["Filename"];
                var patientCf = pridadexparams["CfPaziente"];
                var tokenmw = pridadexparams["Tokenmw"];
                logger.Info(String.Format("SendToPridadex userCf={0} PatientCf={1} pridaDexUser={2}", userCf, patientCf, userName));
                // An empty user is only logged; the call still proceeds and fails later if the
                // service rejects it.
                if (string.IsNullOrEmpty(userName))
                {
                    logger.Error("PridaDex User non definito per cf " + userCf);
                }
                // A region-level "pridadex_urltest" resource overrides the default endpoint when
                // present and non-empty.
                var endpoint = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_urltest", null);
                if (string.IsNullOrEmpty(endpoint))
                    endpoint = Elvetia.NORVATEC.Framework.StaticApi.PRIDADEX_URL;
                IHealthBookClient client = new HealthBookClient(endpoint, userName, userPwd);
                var jwtToken = string.Empty;
                // Without a Tokenmw value the cached per-doctor JWT from GetJwtToken is used; with
                // one, the token is exchanged through Authorize instead and the cache is bypassed.
                if (string.IsNullOrEmpty(tokenmw))
                    jwtToken = GetJwtToken(userCf, userName, userPwd, client);
                else
                    jwtToken = client.Authorize(tokenmw, string.Empty);
                var doc = new DocumentDto();
                doc.Descrizione = description;
                doc.Documento = docTosend;
                doc.Filename = filename;
                doc.Paziente = patientCf;
                // The document is uploaded for the patient's fiscal code under the supplied file
                // name and description.
                client.SetDocument(jwtToken, doc);
            }
            catch (Exception ex)
            {
                retValue = ex.Message + " in " + ex.Source;
            }
            return retValue;
        }

        /// <summary>
        /// Convenience overload for an encoded parameter string; it decodes it and takes the JSON
        /// path of SendSms.
        /// </summary>
        public string SendSms(string qDataExt)
        {
            return SendSms(qDataExt.DecodeParameters());
        }

        /// <summary>
        /// Converts a base64 PublImpegnativa into the PDF name and a base64 XML produced by the
        /// named XSL type. Invalid XML characters are stripped before decoding, and any decode or
        /// transform error propagates to the caller.
        /// </summary>
        private void ExtractMelsarixXml(string patient_id, string _PublImpegnativa, out string PdfName, out string xmlDemat)
        {
            PdfName = string.Empty;
            xmlDemat = string.Empty;

            // Stripping happens on the base64 text itself, before it is decoded to UTF-8.
            string tmp = MilleUtils.RemoveXmlInvalidChar(_PublImpegnativa);
            tmp = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(tmp));
            PdfName = GetPdfNameFromPublImpegnativa(tmp);

            try
            {
                // The XSL is obtained as a compiled Type by name, not as a text resource like the
                // other templates.
                Type t1 = MilleUtils.GetXsl("MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX");
                var _doc = new XmlDocument();
                _doc.LoadXml(MilleUtils.TransformXml(tmp, t1, DAO.Millewin.ManagerProxy.getInstance().XmlResolver));
                // Re-encoded as UTF-8 base64 so it can travel to the SMS service as plain text.
                xmlDemat = Convert.ToBase64String(new System.Text.UTF8Encoding().GetBytes(_doc.InnerXml));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Dispatches by MailType, case-sensitively: "PRO" sends promemoria mail (solonre false),
        /// "NRE" and "NRBE" send only the list (solonre true), anything else returns "FALSE"
        /// without sending.
        /// </summary>
        public string SendMail(DBConnectionParams backEnd, string userCf, string MailType, string patientId, string patientCf, string mailAddress, string displayName,
                                List<string> prescriptionsLst, string mail_promemoria_in_chiaro, string codiceregione)
        {
            var retValue = string.Empty;
            switch (MailType)
            {
                case "PRO":
                    {
                        retValue = SendMailNRE(backEnd, userCf, patientId, patientCf, mailAddress, displayName, prescriptionsLst, mail_promemoria_in_chiaro, false, codiceregione);
                        break;
                    }
                case "NRE":
                case "NRBE":
                    {
                        retValue = SendMailNRE(backEnd, userCf, patientId, patientCf, mailAddress, displayName, prescriptionsLst, mail_promemoria_in_chiaro, true, codiceregione);
                        break;
                    }
                default:
                    {
                        retValue = "FALSE";
                        break;
                    }
            }
            return retValue;
        }

        /// <summary>
        /// Mails every printed promemoria as an encrypted attachment through
        /// sendReminderMailPromemoria. For dataset versions starting with "2." or "3." it first
        /// rewrites the queue row to "2.3" or "3.3"; returns "OK" or "KO".
        /// </summary>
        public string SendMailPromemoria(DBConnectionParams backEnd, string patientId, string mailAddress, string displayName, List<string> prescriptionsLst)
        {
            var retValue = string.Empty;
            try
            {
                var reminderLst = PrescriptionInfoGetByPatient(backEnd, patientId, prescriptionsLst, true);
                if (reminderLst.Count == 0)
                {
                    logger.Debug("No reminder to send");
                    return "OK";
                }

                var attachments = new List<PromemeoriaMailToken>();
                using (var conn = new MilleBridge.Queue.AdoQueueDao(backEnd))
                {
                    foreach (var tmp in reminderLst)
                    {
                        if (tmp.Status == 2)
                        {
                            byte[] binary = Convert.FromBase64String(tmp.base64Promemoria);
                            var memory = new PromemeoriaMailToken();
                            memory.PromemmoriaStream = new MemoryStream(binary);
                            // The file name always uses NRE and identifier; a row without NRE
                            // yields "Promemoria _<identifier>.pdf".
                            memory.Entry = "Promemoria " + tmp.NRE + "_" + tmp.CodiceIdentificativo + ".pdf";
                            attachments.Add(memory);

                            // A null DatasetVersion throws here and the method answers "KO".
                            if (tmp.DatasetVersion.StartsWith("2.") || tmp.DatasetVersion.StartsWith("3."))
                            {
                                var prescriptionDone = conn.FindById(tmp.Id);
                                // Example: "2.4" becomes "2.3" and "3.6" becomes "3.3"; the row is
                                // saved before the mail is sent, so a later mail failure leaves
                                // the new version in place.
                                prescriptionDone.DataSetVersion = (tmp.DatasetVersion.StartsWith("2.") ? "2.3" : "3.3");
                                conn.Push(prescriptionDone);
                            }
                        }
                    }
                }
                // Runs after the connection is closed; its exceptions are caught below and
                // reported as "KO".
                sendReminderMailPromemoria(mailAddress, displayName, attachments, ApiKey);
                retValue = "OK";
            }
            catch (Exception)
            {
                retValue = "KO";
            }
            return retValue;
        }

        /// <summary>
        /// Looks up a single prescription by wrapping its id in a one-element list; returns the
        /// first match, or null when none matches or any error occurs.
        /// </summary>
        public PrescriptionSummary GetPrescriptionByPatient(DBConnectionParams backEnd, string prescriptionId, string patientId, bool getPromemoria)
        {
            PrescriptionSummary retValue = null;
            try
            {
                var reminderLst = new List<string>();
                reminderLst.Add(prescriptionId);
                var prescriptionLst = PrescriptionInfoGetByPatient(backEnd, patientId, reminderLst, getPromemoria);
                if (prescriptionLst.Count > 0) retValue = prescriptionLst[0];
            }
            catch
            {
            }
            return retValue;
        }

        /// <summary>
        /// Marks a queue row deleted when the caller is allowed to; returns true only when the row
        /// exists, the permission test passes and the push completes. A missing row or a failed
        /// test returns false, and exceptions are logged and also give false.
        /// </summary>
        public bool PrescriptionDeleteLight(DBConnectionParams cnnParameters, string user_id, string appqueue_id, string prescription_id, string prescriptor_id, string motivazione)
        {
            bool retval = false;
            try
            {
                QueueRow Row = null;
                using (var conn = new MilleBridge.Queue.AdoQueueDao(cnnParameters))
                {
                    Row = conn.FindById(appqueue_id);
                    if (Row != null)
                    {
                        // Only the row's prescriber (its receiver), or the user whose hex-encoded id
                        // matches the row's sender, may mark the row as deleted.
                        if ((user_id == prescriptor_id && prescriptor_id == Row.ReceiverId.StringToHex()) || (user_id == Row.SenderId.StringToHex()))
                        {
                            // Info is cleared and the caller's reason replaces Note before the row
                            // is saved.
                            Row.Status = PrescriptionStatus.Deleted;
                            Row.Info = "";
                            Row.Note = motivazione;
                            conn.Push(Row);
                            retval = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return retval;
        }

        /// <summary>
        /// Decompresses a JSON object whose properties hold JSON arrays as strings, deserialises
        /// six tables and saves them together. Returns "1" only when SaveBeans succeeds, then calls
        /// CheckGettone for the patient code; otherwise "0".
        /// </summary>
        public string StoreDataIntoCloud(DBConnectionParams backEnd, string stream)
        {
            string retval = "0";
            try
            {
                List<object> objdata = new List<object>();
                List<MilleBridge.DBModel.app_queue> app_queue = new List<MilleBridge.DBModel.app_queue>();
                List<MilleBridge.DBModel.cart_impegnative> cart_impegnative = new List<MilleBridge.DBModel.cart_impegnative>();
                List<MilleBridge.DBModel.cart_righe_impegnative> cart_righe_impegnative = new List<MilleBridge.DBModel.cart_righe_impegnative>();
                List<MilleBridge.DBModel.cart_accert> cart_accert = new List<MilleBridge.DBModel.cart_accert>();
                List<MilleBridge.DBModel.cart_riabil> cart_riabil = new List<MilleBridge.DBModel.cart_riabil>();
                List<MilleBridge.DBModel.cart_terap> cart_terap = new List<MilleBridge.DBModel.cart_terap>();
                string codice = string.Empty;
                try
                {
                    // Parse or deserialise errors are swallowed by the inner catch; if they happen
                    // before codice is set, nothing is saved and "0" is returned.
                    Newtonsoft.Json.Linq.JObject meObj = Newtonsoft.Json.Linq.JObject.Parse(stream.UncompressedString());
                    app_queue = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.app_queue>>((string)meObj["app_queue"]);
                    objdata.Add(app_queue);
                    cart_impegnative = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_impegnative>>((string)meObj["cart_impegnative"]);
                    objdata.Add(cart_impegnative);
                    cart_righe_impegnative = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_righe_impegnative>>((string)meObj["cart_righe_impegnative"]);
                    // The patient code is taken from the first prescription line; with no lines
                    // the upload is treated as empty.
                    if (cart_righe_impegnative.Count > 0)
                    {
                        codice = cart_righe_impegnative[0].codice;
                    }
                    // SaveBeans receives the lists in this fixed order: queue, impegnative, lines,
                    // accert, riabil, terap.
                    objdata.Add(cart_righe_impegnative);
                    cart_accert = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_accert>>((string)meObj["cart_accert"]);
                    objdata.Add(cart_accert);
                    cart_riabil = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_riabil>>((string)meObj["cart_riabil"]);
                    objdata.Add(cart_riabil);
                    cart_terap = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_terap>>((string)meObj["cart_terap"]);
                    objdata.Add(cart_terap);
                }
                catch (Exception)
                { }
                if (!string.IsNullOrEmpty(codice))
                {
                    using (var mille = new MilleBridge.MilleDbStorage(backEnd))
                    {
                        // CheckGettone runs only after a successful save, with the same storage
                        // instance.
                        if (mille.SaveBeans(objdata))
                        {
                            retval = "1";
                            mille.CheckGettone(codice);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return retval;
        }

        /// <summary>
        /// Variant of StoreDataIntoCloud that splits the upload by patient and saves each patient
        /// separately. cart_mlocal is optional. Returns "1" if at least one patient was saved; a
        /// failure for one patient is logged and the loop moves on.
        /// </summary>
        public string StoreDataIntoCloudByPatient(DBConnectionParams backEnd, string stream)
        {
            string retVal = "0";
            try
            {
                List<object> toStorebs = new List<object>();

                List<MilleBridge.DBModel.app_queue> app_queue = new List<MilleBridge.DBModel.app_queue>();
                List<MilleBridge.DBModel.cart_impegnative> cart_impegnative = new List<MilleBridge.DBModel.cart_impegnative>();
                List<MilleBridge.DBModel.cart_righe_impegnative> cart_righe_impegnative = new List<MilleBridge.DBModel.cart_righe_impegnative>();
                List<MilleBridge.DBModel.cart_accert> cart_accert = new List<MilleBridge.DBModel.cart_accert>();
                List<MilleBridge.DBModel.cart_riabil> cart_riabil = new List<MilleBridge.DBModel.cart_riabil>();
                List<MilleBridge.DBModel.cart_terap> cart_terap = new List<MilleBridge.DBModel.cart_terap>();
                List<MilleBridge.DBModel.cart_mlocal> cart_mlocal = new List<MilleBridge.DBModel.cart_mlocal>();

                // Lista codici assisititi da elaborare
                List<string> patient_codes = new List<string>();
                string codice = string.Empty;
                try
                {
                    // A decompress or parse failure leaves patient_codes empty, so the loop below
                    // does nothing and "0" is returned.
                    Newtonsoft.Json.Linq.JObject meObj = Newtonsoft.Json.Linq.JObject.Parse(stream.UncompressedString());
                    string appqueueTable = (string)meObj["app_queue"];
                    app_queue = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.app_queue>>(appqueueTable);
                    appqueueTable = (string)meObj["cart_impegnative"];
                    cart_impegnative = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_impegnative>>(appqueueTable);
                    appqueueTable = (string)meObj["cart_righe_impegnative"];
                    cart_righe_impegnative = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_righe_impegnative>>(appqueueTable);
                    appqueueTable = (string)meObj["cart_accert"];
                    cart_accert = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_accert>>(appqueueTable);
                    appqueueTable = (string)meObj["cart_riabil"];
                    cart_riabil = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_riabil>>(appqueueTable);
                    appqueueTable = (string)meObj["cart_terap"];
                    cart_terap = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_terap>>(appqueueTable);
                    appqueueTable = (string)meObj["cart_mlocal"];
                    // A missing cart_mlocal property gives a null string, so the list stays empty
                    // instead of being deserialised.
                    if(appqueueTable != null)
                    {
                        cart_mlocal = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MilleBridge.DBModel.cart_mlocal>>(appqueueTable);
                    }
                    // Queue patient ids are hex-encoded; duplicates are removed so each patient is
                    // stored once.
                    patient_codes = app_queue.Select(p => p.patient_id).Distinct().ToList();
                }
                catch (Exception ex)
                {
                    logger.Error("Error Uncompressing Data!");
                    logger.Error(ex);
                }
                // Itero sui pazienti e mi faccio i dati per i pazienti con impegnative
                foreach (string patient_code in patient_codes)
                {
                    // The shared list and code are reset each iteration so one patient's data
                    // never leaks into the next save.
                    toStorebs.Clear();
                    codice = string.Empty;
                    try
                    {
                        // Only patients with at least one prescription line are stored; the other
                        // tables are compared against the decoded code, the queue against the
                        // encoded id.
                        if (cart_righe_impegnative.Where(x => x.codice == patient_code.HexToString()).ToList().Count > 0)
                        {
                            codice = patient_code.HexToString();
                            toStorebs.Add(app_queue.Where(x => x.patient_id == patient_code).ToList());
                            toStorebs.Add(cart_impegnative.Where(x => x.codice == codice).ToList());
                            toStorebs.Add(cart_righe_impegnative.Where(x => x.codice == codice).ToList());
                            toStorebs.Add(cart_accert.Where(x => x.codice == codice).ToList());
                            toStorebs.Add(cart_riabil.Where(x => x.codice == codice).ToList());
                            toStorebs.Add(cart_terap.Where(x => x.codice == codice).ToList());
                            toStorebs.Add(cart_mlocal.Where(x => x.codice == codice).ToList());
                        }

                    }
                    catch (Exception ex)
                    {
                        logger.Error("Error creating beansToStore!");
                        logger.Error(ex);
                    }
                    if (!string.IsNullOrEmpty(codice))
                    {
                        using (var mille = new MilleBridge.MilleDbStorage(backEnd))
                        {
                            try
                            {
                                if (mille.SaveBeans(toStorebs))
                                {
                                    // Later successes leave "1" in place and later failures do not
                                    // revert it.
                                    if (retVal == "0") retVal = "1";
                                }
                            }
                            catch (Exception ex)
                            {
                                logger.Error(ex);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the storage query result compressed to base64, or "0" when the storage call
        /// throws; the failure is logged with the patient code.
        /// </summary>
        public string PrescriptionRetrieve(DBConnectionParams backEnd, string status, string codice, int limit, int dataset = 0, string newStatus = "", bool update = false)
        {
            string retval = "0";
            try
            {
                using (var mille = new MilleBridge.MilleDbStorage(backEnd))
                {
                    retval = mille.GetPrescriptions(codice, status, limit, update, dataset, newStatus);
                }
                retval = retval.CompressedBase64String();
            }
            catch
            {
                logger.Error("Failed to retrieve prescriptions for CODICE " + codice);
            }
            return retval;
        }

        /// <summary>
        /// Pushes a prescription received from the physician client. Parameters are decoded and
        /// extended with fixed proxy and smartcard options; only for caller "millelight" the
        /// project keys are normalised and written back into qDataExt. Then the base Core is
        /// initialised, PrescriptionPushExt runs, and PostProcessReminder delivers the reminders.
        /// </summary>
        public List<PrescriptionSummary> PrescriptionPushFromPhysician(DBConnectionParams backEnd,
                                                                       string qDataExt,
                                                                       string qDataInt,
                                                                       string senderIdStr,
                                                                       string patientId,
                                                                       string prescriptionId,
                                                                       string qDataPrint,
                                                                       string receiverIdStr,
                                                                       string project,
                                                                       string dataSetVersion,
                                                                       string iup,
                                                                       bool noCheck,
                                                                       NorvatecUser norvatecUser,
                                                                       NorvatecUser titolare,
                                                                       string mail_promemoria_in_chiaro)
        {
            IdMwUser senderId = IdMwUser.GetIdMw(senderIdStr);
            IdMwUser receiverId = IdMwUser.GetIdMw(receiverIdStr);

            bool bEnabledForRePrint = true;

            var Dparameters = qDataExt.DecodeParameters();
            // The internal payload is copied into the parameter set so later steps can read
            // PublImpegnativa from it.
            Dparameters.AddParameter("PublImpegnativa", qDataInt);
            //Aggiunta attributi di configurazioni provenienza da entity-config, possibilità di overridare                
            Dparameters.AddParameter("OPZIONI\\proxyusername", "");
            Dparameters.AddParameter("OPZIONI\\proxyserver", "");
            Dparameters.AddParameter("OPZIONI\\proxypassword", "");
            Dparameters.AddParameter("OPZIONI\\proxydisabled", "no");
            Dparameters.AddParameter("sogei_usesmartcard", "no");


            var caller = Dparameters.GetParameter("Caller").ToLower();
            var isToDemat = false;
            // For other callers isToDemat stays false and qDataExt is passed unchanged, while the
            // local Dparameters still carry the added options for PostProcessReminder.
            if (caller == "millelight") //Elaboro il progetto solo se il caller è millelight per l'occasione
            {
                isToDemat = ChooseDllAndPrintForDemat(Dparameters);
                qDataExt = Dparameters.EncodeParameters();
            }

            // Must run before the push and before BackEnd is read below; that BackEnd is the
            // base-class property, not the backEnd argument.
            InitNorvatecFrameworkCore(norvatecUser, titolare, backEnd);


            // bEnabledForRePrint is always true on this path.
            var resultLst = PrescriptionPushExt(qDataExt, qDataInt, senderId, patientId, prescriptionId, qDataPrint, receiverId, project, dataSetVersion, iup, noCheck, bEnabledForRePrint, isToDemat);
            logger.Debug("Processed " + resultLst.Count.ToString());

            // The practitioner's fiscal code is passed as userCf, which keys the JWT cache and
            // appears in the mail properties.
            PostProcessReminder(resultLst, Dparameters, BackEnd, norvatecUser.CodiceFiscale, mail_promemoria_in_chiaro);
            return resultLst;
        }

        /// <summary>
        /// Resumes suspended queue rows according to the user's choice per row id. Each row is set
        /// to SendingTooMany, adjusted for its action and saved; rows still to dematerialise are
        /// sent together after the loop, the others get a reminder built from the row itself.
        /// Results list the latter first, then the sent rows.
        /// </summary>
        public List<PrescriptionSummary> PrescriptionPushSuspended(DBConnectionParams backEnd,
                                                                    NorvatecUser norvatecUser,
                                                                    Dictionary<string, int> toProcessDataMap)
        {
            var sendAgainLst = new List<PrescriptionSummary>();
            InitNorvatecFrameworkCore(norvatecUser, norvatecUser, backEnd);

            List<QueueRow> sendPridadexLst = new List<QueueRow>();
            // The connection comes from the base BackEnd set by the Init call above.
            using (var conn = new MilleBridge.Queue.AdoQueueDao(BackEnd.CloneToDbConnectionParams()))
            {
                foreach (KeyValuePair<string, int> toProcess in toProcessDataMap)
                {
                    var toProcessData = toProcess.Key;
                    var action = (DialogManagerActionType)toProcess.Value;
                    // A missing id returns null and the next line throws; nothing here catches it.
                    var qData = conn.FindById(toProcessData);
                    qData.Status = PrescriptionStatus.SendingTooMany;
                    qData.Info = string.Empty;
                    qData.TimeLast = DateTime.Now;
                    var Dparameters = qData.DataExt.DecodeParameters();
                    // Project keys are normalised in this local copy only; qData.DataExt is saved
                    // unchanged.
                    bool isToDemat = ChooseDllAndPrintForDemat(Dparameters);
                    var serviceCode = "";
                    if (Dparameters.ContainsKey("Servizio"))
                    {
                        serviceCode = Dparameters["Servizio"].Value;
                    }

                    switch (action)
                    {
                        case DialogManagerActionType.ModifyConfig:
                            {
                                // Replace acts on every "2." in the text, e.g. "2.3" becomes
                                // "1.3".
                                qData.DataSetVersion = qData.DataSetVersion.Replace("2.", "1.");
                                break;
                            }
                        case DialogManagerActionType.Cancel:
                            {
                                var genesisMessage = Dparameters.GetParameter("SuspensionGenesisMessage");
                                // Cancel overrides the earlier status, clears the service code and
                                // records the suspension message in Info.
                                qData.Status = PrescriptionStatus.Deleted;
                                serviceCode = "";
                                qData.Info = "Prescrizione annullata dall'utente (" + genesisMessage + ")";
                                isToDemat = false;
                                break;
                            }
                        case DialogManagerActionType.JustContinue:
                            {
                                break;
                            }
                        default:
                            {
                                // An unrecognised action is not sent, only saved with the
                                // SendingTooMany status and logged.
                                isToDemat = false;
                                logger.Warn("No valid selection " + action.ToString());
                                break;
                            }
                    }
                    // The row is saved before any sending, so the status change persists even if
                    // sending fails later.
                    conn.Push(qData);
                    if (isToDemat)
                    {
                        sendPridadexLst.Add(qData);
                    }
                    else
                    {
                        var dummyReminder = StaticApi.CreateRemainderFromQueueRow(qData, StaticApi.GetApplicationService(serviceCode));
                        // "0" does not occur in the accepted list, so any promemoria mailed here
                        // go out encrypted.
                        var varMailActiveValue = "0";
                        PostProcessReminder(new List<PrescriptionSummary> { dummyReminder }, Dparameters, BackEnd, norvatecUser.CodiceFiscale, varMailActiveValue);
                        sendAgainLst.Add(dummyReminder);
                    }
                }
            }

            // Effettua la send per le prescrizioni che necessitano un repeat
            var tmp = base.SendSelectedPrescriptionsMgr(sendPridadexLst);

            // Non-demat reminders are listed before the results of the batch send.
            var reminderLst = new List<PrescriptionSummary>();
            reminderLst.AddRange(sendAgainLst);
            reminderLst.AddRange(tmp);
            return reminderLst;
        }

        /// <summary>
        /// Completes a prescription prepared by a secretary. The queue row found by id gets the new
        /// payload and merged parameters, with LANVEDOR rewritten to MELSARIX, and is saved. If the
        /// project does not dematerialise, a reminder built from the row is returned without
        /// sending; otherwise the row is sent and its reminders delivered.
        /// </summary>
        public List<PrescriptionSummary> PrescriptionPushFromSecretary(DBConnectionParams backEnd, string prescriptionId, string publ_impegnativa, NorvatecUser norvatecUser, string qDataExt_app, string mail_promemoria_in_chiaro)
        {
            var retValue = new List<PrescriptionSummary>();
            IdMwUser TitolareID = null;
            var Dparameters = qDataExt_app.DecodeParameters();
            Dparameters.AddParameter("PublImpegnativa", publ_impegnativa);
            //Aggiunta attributi di configurazioni provenienza da entity-config, possibilità di overridare                
            Dparameters.AddParameter("OPZIONI\\proxyusername", "");
            Dparameters.AddParameter("OPZIONI\\proxyserver", "");
            Dparameters.AddParameter("OPZIONI\\proxypassword", "");
            Dparameters.AddParameter("OPZIONI\\proxydisabled", "no");
            Dparameters.AddParameter("sogei_usesmartcard", "no");

            InitNorvatecFrameworkCore(norvatecUser, norvatecUser, backEnd);

            QueueRow toUpdate = null;
            // The prescriptionId argument is used as the queue row id; a missing row throws out of
            // this method.
            using (var conn = new MilleBridge.Queue.AdoQueueDao(BackEnd.CloneToDbConnectionParams()))
            {
                toUpdate = conn.FindById(prescriptionId);
                // Reassigned to the row's own prescription id, which is what the log line below
                // shows.
                prescriptionId = toUpdate.PrescriptionId;
                toUpdate.DataInt = publ_impegnativa;
                toUpdate.DateUpd = DateTime.Now;
                toUpdate.TimeLast = DateTime.Now;

                TitolareID = new IdMwUser(toUpdate.ReceiverId);
                // The row's receiver becomes the holder id passed to the downstream project code.
                Dparameters.AddParameter("IdTitolareAssistitoMw", TitolareID.IdEsa);

                var tmpparams = toUpdate.DataExt.DecodeParameters();
                // Each incoming parameter is added over the set already stored on the row, so
                // values from this call are merged on top of the earlier ones.
                foreach (KeyValuePair<string, QueueParameter> item in Dparameters)
                {
                    tmpparams.AddParameter(item.Key, item.Value.Value);
                }
                var progetto = tmpparams["Progetto"];
                // LANVEDOR is replaced by MELSARIX before saving.
                if ("LANVEDOR".Equals(progetto.Value))
                {
                    // Toglie il nome progetto dato da Gate per passare solo quello attivo in norvatec, al momento melsarix
                    var pPpogetto = new QueueParameter("Progetto", "MELSARIX");
                    tmpparams.Remove("Progetto");
                    tmpparams.Add("Progetto", pPpogetto);
                }
                // DataExt is encoded now, so the changes ChooseDllAndPrintForDemat makes below are
                // not saved with the row.
                toUpdate.DataExt = tmpparams.EncodeParameters();
                // Push returns the saved row, which replaces toUpdate for the send and the
                // reminder step.
                toUpdate = conn.Push(toUpdate);
                logger.Info("Prescrizione: '" + prescriptionId + "' salvata con successo nel db.");

                if (!ChooseDllAndPrintForDemat(tmpparams))
                {
                    var dummyReminder = StaticApi.CreateRemainderFromQueueRow(toUpdate, StaticApi.GetApplicationService(tmpparams.GetParameter("Servizio")));
                    retValue.Add(dummyReminder);
                    return retValue;
                }
            }
            try
            {
                // Runs outside the using block; a failure is logged and the possibly empty list is
                // returned.
                retValue = base.SendSelectedPrescriptionsMgr(toUpdate);
                // Reminder settings come from the row's saved DataExt, not from the merged
                // dictionary.
                var DparametersInDb = toUpdate.DataExt.DecodeParameters();
                PostProcessReminder(retValue, DparametersInDb, BackEnd, norvatecUser.CodiceFiscale, mail_promemoria_in_chiaro);
            }
            catch (Exception ex)
            {
                logger.Error("Failed to process prescriptions ", ex);
            }
            return retValue;
        }

        /// <summary>
        /// Handles host events; only "CONTROLLA_GRUPPI_FASCICOLAZIONE" produces output, the
        /// JSON-serialised result of PreparaAmbienteDemat_get_sql. Any other event returns an empty
        /// string. Invalid option JSON throws to the caller.
        /// </summary>
        public string NotifyEvent(string s_nome_evento, string s_demat_options, string s_rg_regole_stream)
        {
            string retVal = string.Empty;

            Newtonsoft.Json.Linq.JObject meObj = Newtonsoft.Json.Linq.JObject.Parse(s_demat_options);

            string s_RegionCode = (string)meObj["RegionCode"];
            bool b_DematSpecialistica = false;
            // A direct cast is used here, so a property holding an object or array throws;
            // CustomSettings below uses "as" and is simply ignored in that case.
            Newtonsoft.Json.Linq.JValue dummyJValue = (Newtonsoft.Json.Linq.JValue)meObj["DematSpecialistica"];
            if (dummyJValue != null) b_DematSpecialistica = (bool)dummyJValue.Value;
            bool b_DematFarmaceutica_nossn = false;
            dummyJValue = (Newtonsoft.Json.Linq.JValue)meObj["DematFarmaceutica_nossn"];
            if (dummyJValue != null) b_DematFarmaceutica_nossn = (bool)dummyJValue.Value;
            string s_CustomSettings = "";
            dummyJValue = (meObj["CustomSettings"] as Newtonsoft.Json.Linq.JValue);
            if (dummyJValue != null) s_CustomSettings = (string)dummyJValue.Value;

            if (s_nome_evento == "CONTROLLA_GRUPPI_FASCICOLAZIONE")
            {
                using (var rgregengine = new CoreBusiness.rgregole.RGREngine())
                {
                    retVal = Newtonsoft.Json.JsonConvert.SerializeObject(rgregengine.PreparaAmbienteDemat_get_sql(s_RegionCode, b_DematSpecialistica, b_DematFarmaceutica_nossn, s_CustomSettings));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Loads the queue rows for the requested prescriptions of one patient and maps each to a
        /// summary. A count mismatch, e.g. 3 ids requested and 2 rows found, is only logged; the
        /// summaries that were found are still returned.
        /// </summary>
        private List<PrescriptionSummary> PrescriptionInfoGetByPatient(DBConnectionParams cnnParameters, string patientId, List<string> prescriptionLst, bool get_promemoria)
        {
            IList<QueueRow> prescrDoneLst;
            using (var conn = new MilleBridge.Queue.AdoQueueDao(cnnParameters))
            {
                // The connection is closed before mapping, so PrescriptionInfoGet works on
                // detached rows.
                prescrDoneLst = conn.FindAllQueueRow(prescriptionLst, patientId);
            }
            if (prescriptionLst.Count != prescrDoneLst.Count)
            {
                logger.Warn("BAD DATA are expected " + prescriptionLst.Count.ToString() + " QueueRow and were retrieved " + prescrDoneLst.Count.ToString());
            }
            var retLst = new List<PrescriptionSummary>();
            foreach (QueueRow tmp in prescrDoneLst) retLst.Add(PrescriptionInfoGet(tmp, get_promemoria));
            return retLst;
        }
        private PrescriptionSummary PrescriptionInfoGetById(DBConnectionParams backEnd, string id, bool get_promemoria)
        {
            QueueRow prescrDone;
            using (var conn = new MilleBridge.Queue.AdoQueueDao(backEnd))
            {
                prescrDone = conn.FindById(id);
            }
            return PrescriptionInfoGet(prescrDone, get_promemoria);
        }

        /// <summary>
        /// Maps a queue row to a summary. For SATPE rows with dataset 2.x the Iup fills
        /// CodiceIdentificativo and NRE, NRBE and PIN are copied; every other case copies Iup into
        /// NRE. The printed promemoria is loaded only for status 2, SATPE, and when get_promemoria
        /// is true.
        /// </summary>
        private PrescriptionSummary PrescriptionInfoGet(QueueRow prescrDone, bool get_promemoria)
        {
            var serviceCode = prescrDone.DataExt.DecodeParameters().GetParameter("Servizio");
            PrescriptionSummary ret = new PrescriptionSummary();
            ret.IdPrescrizione = prescrDone.PrescriptionId;
            ret.Id = prescrDone.Id;
            ret.DatasetVersion = prescrDone.DataSetVersion;
            // Therapy is detected by the "TER" code found in the raw DataExt text.
            if (FindTipoImpegnativa(prescrDone.DataExt) == "TER")
            {
                ret.IsTherapy = true;
            }
            else
            {
                ret.IsTherapy = false;
            }
            if (serviceCode == "SATPE")
            {
                // Null DatasetVersion throws here for SATPE rows.
                if (ret.DatasetVersion.StartsWith("2."))
                {
                    if (!string.IsNullOrEmpty(prescrDone.Iup))
                    {
                        ret.CodiceIdentificativo = prescrDone.Iup;
                    }
                    if (!string.IsNullOrEmpty(prescrDone.Nre))
                    {
                        ret.NRE = prescrDone.Nre;
                    }
                    if (!string.IsNullOrEmpty(prescrDone.Nrbe))
                    {
                        ret.NRBE = prescrDone.Nrbe;
                    }
                    if (!string.IsNullOrEmpty(prescrDone.PinNrbe))
                    {
                        ret.PinNRBE = prescrDone.PinNrbe;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(prescrDone.Iup))
                    {
                        ret.NRE = prescrDone.Iup;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(prescrDone.Iup))
            {
                ret.NRE = prescrDone.Iup;
            }
            ret.Descrizione = prescrDone.Info;
            ret.Status = (int)prescrDone.Status;
            ret.StatusDescr = prescrDone.Status.Decode();
            ret.DataInserimento = prescrDone.DateUpd;
            if (ret.Status == 2)
            {
                if (get_promemoria)
                {
                    if (serviceCode == "SATPE")
                    {
                        // The print buffer yields a format key and a payload; only "fop" and "pdf"
                        // keys, in any letter case, produce a promemoria.
                        var printStream = GenericUtils.GetPrintStream(prescrDone.PrintBuffer);
                        if (printStream.Value != string.Empty)
                        {
                            if (printStream.Key.ToLower() == "fop" || printStream.Key.ToLower() == "pdf")
                            {
                                string fileStream = printStream.Value;
                                // A fop payload is decoded from base64 and rendered through
                                // FOEngine with XML_COPY.xsl; a pdf payload is already base64 and
                                // is stored as it is.
                                if (printStream.Key.ToLower() == "fop")
                                {
                                    var xsl = new ElveTia.Fo.FOEngine();

                                    var bytes = GenericUtils.base64Decode(printStream.Value);
                                    string transform = ManagerProxy.getInstance().XsltManager.getResource("XML_COPY.xsl");
                                    fileStream = xsl.RenderBase64(transform, System.Text.Encoding.UTF8.GetString(bytes));
                                }
                                ret.base64Promemoria = fileStream;
                            }
                        }
                    }
                }
            }

            // Rows without an NRBE count as SSN-covered; any NRBE marks the row as not covered.
            if (string.IsNullOrEmpty(prescrDone.Nrbe))
            {
                ret.IsConcessoSSN = true;
            }
            else
            {
                ret.IsConcessoSSN = false;
            }

            return ret;
        }

        /// <summary>
        /// Finds the tipo impegnativa by a plain text search in the encoded DataExt and takes the
        /// three characters after the marker. Example: '...name="TipoImpegnativa"&gt;TER&lt;...'
        /// yields "TER"; no marker yields "", and fewer than three following characters throws.
        /// </summary>
        private string FindTipoImpegnativa(string dataExt)
        {
            string key = "name=\"TipoImpegnativa\">";
            string tipo_impegnativa = string.Empty;
            if (dataExt.Contains(key))
            {
                int index = dataExt.IndexOf(key);
                tipo_impegnativa = dataExt.Substring(index + key.Length, 3);
            }
            return tipo_impegnativa;
        }

        [Obsolete("IsDematActiveForProject is deprecated, please use ChooseDllAndPrintForDemat instead.")]
        private bool IsDematActiveForProject(Dictionary<string, QueueParameter> Dparameters)
        {
            bool isToDemat = false;

            if (Dparameters.ContainsKey("Progetto"))
            {
                string currentProject = Dparameters["Progetto"].Value;
                if (currentProject == "MELSARIX" || currentProject == "VENETO" || currentProject == "OBDALIN"
                    || currentProject == "CYVINIA" || currentProject == "UMBRIA" || currentProject == "EVRALIA"
                    || currentProject == "SOLE" || currentProject == "LANVEDOR" || currentProject == "TOSCANA")
                {
                    isToDemat = true;
                }                
            }

            return isToDemat;
        }

        // Restituisce vero se il progetto prevede la dematerializzazione
        // Inoltre modifica la chiave progetto inserendo il valore restituito dallo switch in modo da alleviare i parsing dei progetti
        // e uniformare qualunque sia il progetto selezioanto dall'utente
        private bool ChooseDllAndPrintForDemat(Dictionary<string, QueueParameter> Dparameters)
        {
            // Normalises the Progetto parameter: maps the upper-cased name to a DLL suffix and a
            // project name, writes Progetto_filename, Progetto_assembly_name and Progetto back
            // into Dparameters, and returns whether the project dematerialises.
            bool retBool = false;
            // Upper-casing makes matching case-insensitive, e.g. "integrazione_lazio" selects the
            // LAZIO case.
            var progetto = Dparameters.GetParameter("Progetto").ToUpper();
            string pDllFilename = "";
            bool isSoleExcluded = false;
            switch (progetto)
            {
                case "INTEGRAZIONE_SOGEI":
                    {
                        // INTEGRAZIONE_SOGEI uses the same DLL and project name as the fallback
                        // case, without the warning.
                        pDllFilename = "MELSARIX";
                        progetto = "MELSARIX";
                        retBool = true;
                        break;
                    }
                case "INTEGRAZIONE_DOGE":
                case "INTEGRAZIONE_DOGE_DALBENO":
                case "INTEGRAZIONE_DOGE_SIGMA":
                case "INTEGRAZIONE_DOGE_SOLINFO":
                case "INTEGRAZIONE_INTEROSP":
                case "INTEGRAZIONE_VI_ULSS5":
                case "INTEGRAZIONE_PD_ULSS15":
                case "INTEGRAZIONE_PD_ULSS16":
                    {
                        // All listed integrations share the DOGE DLL and are reported as project
                        // VENETO.
                        pDllFilename = "DOGE";
                        progetto = "VENETO";
                        retBool = true;
                        break;
                    }
                case "INTEGRAZIONE_QUAVETIA":
                    {
                        // No retBool assignment, so QUAVETIA returns false and callers treat it as
                        // not dematerialised.
                        pDllFilename = "QUAVETIA";
                        progetto = "QUAVETIA";
                        break;
                    }
                case "INTEGRAZIONE_NORLEBEX":
                    {
                        pDllFilename = "NORLEBEX";
                        progetto = "NORLEBEX";
                        break;
                    }
                case "INTEGRAZIONE_OBDALIN":
                case "OBDALIN":
                    {
                        pDllFilename = "OBDALIN";
                        progetto = "OBDALIN";
                        retBool = true;
                        break;
                    }
                case "INTEGRAZIONE_CYVINIA":
                    {
                        pDllFilename = "CYVINIA";
                        progetto = "CYVINIA";
                        retBool = true;
                        break;
                    }
                case "INTEGRAZIONE_TELBELIA":
                    {
                        pDllFilename = "TELBELIA";
                        progetto = "TELBELIA";
                        break;
                    }
                case "INTEGRAZIONE_LANVEDOR":
                    {
                        pDllFilename = "LANVEDOR";
                        // LANVEDOR keeps its own DLL but is reported as project MELSARIX.
                        progetto = "MELSARIX";
                        retBool = true;
                        break;
                    }
                case "INTEGRAZIONE_SISS":
                    {
                        pDllFilename = "NORNEZA";
                        progetto = "SISS";
                        // SISS and TOSCANA count as dematerialised only when an AccessToken
                        // parameter is present; QUAVETIA, NORLEBEX and TELBELIA never do.
                        retBool = !string.IsNullOrEmpty(Dparameters.GetParameter("AccessToken"));
                        break;
                    }
                case "INTEGRAZIONE_SOLE":
                    {
                        pDllFilename = "SOLE";
                        progetto = "SOLE";
                        // SOLE names its own assembly and file; isSoleExcluded keeps the generic
                        // naming below from replacing them.
                        Dparameters.AddParameter("Progetto_filename", "Eu.Teltaza.MilleDemat.dll");
                        Dparameters.AddParameter("Progetto_assembly_name", "Eu.Teltaza.MilleDemat.DEMAT_SOLE");
                        isSoleExcluded = true;
                        retBool = true;
                        break;
                    }
                case "INTEGRAZIONE_TOSCANA":
                    {
                        pDllFilename = "TOSCANA";
                        progetto = "TOSCANA";
                        retBool = !string.IsNullOrEmpty(Dparameters.GetParameter("AccessToken"));
                        break;
                    }
                case "INTEGRAZIONE_UMBRIA":
                    {
                        pDllFilename = "X1V1";
                        progetto = "UMBRIA";
                        // The extra factory key is set only for this project.
                        Dparameters.AddParameter("pd_x1v1_factory", "X1V1");
                        retBool = true;
                        break;
                    }
                case "INTEGRAZIONE_LAZIO":
                    {
                        // LAZIO loads its own DLL but reports MELSARIX as the project.
                        pDllFilename = "LAZIO";
                        progetto = "MELSARIX";
                        retBool = true;
                        break;
                    }
                case "INTEGRAZIONE_EVRALIA":
                    {
                        pDllFilename = "EVRALIA";
                        progetto = "EVRALIA";
                        retBool = true;
                        break;
                    }
                // Any unknown project, including an empty one, falls back to MELSARIX and returns true.
                default:
                    {
                        pDllFilename = "MELSARIX";
                        progetto = "MELSARIX";
                        retBool = true;
                        logger.Warn("Using default project MELSARIX");
                        break;
                    }
            }
            if (!isSoleExcluded)
            {
                // Example: for INTEGRAZIONE_UMBRIA this gives DEMAT_X1V1.dll and
                // Elvetia.NORVATEC.Gate.DEMAT_X1V1, while Progetto becomes UMBRIA.
                Dparameters.AddParameter("Progetto_filename", "DEMAT_" + pDllFilename + ".dll");
                Dparameters.AddParameter("Progetto_assembly_name", "Elvetia.NORVATEC.Gate.DEMAT_" + pDllFilename);
            }
            // Written last, with the normalised name, so later readers of Progetto see MELSARIX,
            // VENETO and the like rather than the INTEGRAZIONE_ names.
            Dparameters.AddParameter("Progetto", progetto);
            return retBool;
        }

        /// <summary>
        /// Sends all promemoria encrypted with one fresh password, then a second mail carrying that
        /// password; both go through MailUtility with ApiKey. Unlike sendReminderMailNRE there is
        /// no in-clear option and no list PDF.
        /// </summary>
        private void sendReminderMailPromemoria(string mail_address, string displayName, List<PromemeoriaMailToken> attachments, string ApiKey)
        {
            Dictionary<string, byte[]> dictAttachments = new Dictionary<string, byte[]>();
            string pwd = GenericUtils.Generate_Password();
            // Zippo malamente tutti i pdf in un file crittografato per proteggere i PII per venire incontro alle specifiche etc etc.
            foreach (PromemeoriaMailToken entry in attachments)
            {
                MemoryStream stream = Zip.EncriptMemoryStream(entry.PromemmoriaStream, pwd);
                // Dictionary.Add throws ArgumentException when two attachments share the same
                // Entry name.
                dictAttachments.Add(entry.Entry, stream.ToArray());
            }
            var subject = "Notifica avvenuto invio Promemoria (invio del: " + DateTime.Now.ToString("yyyy-MM-dd H:mm:ss") + ")";
            var message = "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione";
            // pezza per aggiungere testo a piè di pagina nelle mail
            if (System.IO.File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailPromemoria.txt")))
            {
                message += Environment.NewLine;
                message += File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MailPromemoria.txt"));
            }
            // The content mail is sent before the password mail; if it throws, the password is
            // never sent.
            MailUtility.SendSingleMail(subject, message, mail_address, "no-reply@notifications.example", displayName, "BS.Mail", ApiKey, true, dictAttachments);

            subject = DateTime.Now.ToString("yyyy-MM-dd H:mm:ss") + " - Notifica password relativa al Promemoria ricevuto";
            message = GenericUtils.MessageToSendPWDByMail(pwd, "promemoria");
            // The password mail carries no attachments.
            MailUtility.SendSingleMail(subject, message, mail_address, "no-reply@notifications.example", displayName, "BS.Mail", ApiKey, true);
        }

        /// <summary>
        /// Joins queue rows with impegnative, their lines, therapy or test details and patient
        /// records into flat Prescription objects. Queue rows with no matching impegnativa are
        /// skipped; every kept row needs a matching patient and contact record, or the member
        /// access below throws.
        /// </summary>
        private List<Prescription> componiPrescriptions(
            List<MilleBridge.DBModel.app_queue_light> qs,
            List<MilleBridge.DBModel.cart_impegnative> imps,
            List<MilleBridge.DBModel.cart_righe_impegnative> rimps,
            List<MilleBridge.DBModel.cart_accert> accs,
            List<MilleBridge.DBModel.cart_riabil> riabils,
            List<MilleBridge.DBModel.cart_terap> teraps,
            List<MilleBridge.DBModel.pazienti> pazs,
            List<MilleBridge.DBModel.pazienti_nos02> noss)
        {
            var ret = new List<Prescription>();
            foreach (var q in qs)
            {
                // Compongo l'impegnativa
                var pid = q.prescription_id.Length == 7 ? q.prescription_id : q.prescription_id.esa2string();
                // Ids of the expected length (7 for prescriptions, 22 for patients) are used as
                // they are; any other length is converted with esa2string before matching.
                var pazid = q.patient_id.Length == 22 ? q.patient_id : q.patient_id.esa2string();
                var myimp = imps.Find(imp => imp.rowid == pid);
                if (myimp == null) continue;

                var presc = new Prescription();
                presc.Id = q.id.ToString();
                presc.PrescriptionId = q.prescription_id;
                presc.PatientId = q.patient_id;

                presc.dataset_version = q.dataset_version;
                // Only "TER" and "ACC" set Tipo; any other operation leaves it null, and the line
                // loop then adds nothing to the description.
                switch (myimp.tipo_operaz)
                {
                    case "TER":
                        presc.Tipo = "T";
                        break;
                    case "ACC":
                        presc.Tipo = "A";
                        break;
                }
                // Queue per invio a sac o pre ko
                presc.Status = q.status.ToString();
                // For status "8" the error code is read from the asyncQueueManagementChoiceType
                // parameter when present.
                if (presc.Status == "8")
                {
                    var parameters = q.data_ext.DecodeParameters();
                    var key = "asyncQueueManagementChoiceType";
                    if (parameters.ContainsKey(key))
                    {
                        presc.ErrorCode = parameters[key].Value;
                    }
                }
                presc.Info = q.info;
                // Righe dell'impegnativa
                var rimpLst = rimps.FindAll(rimp => rimp.rowid_imp == myimp.rowid);
                string s1 = "";
                string s2 = "";
                foreach (var rimp in rimpLst)
                {
                    switch (presc.Tipo)
                    {
                        case "T":
                            var r = teraps.Find(ter => ter.rowid == rimp.rowid_tar);
                            // Example: two therapy lines "A" with 1 piece and "B" with 2 give
                            // description "A 1\nB 2\n" and a note of both te_tipo_o values, each
                            // followed by a space.
                            s1 = s1 + r.co_des + " " + r.te_npezzi + "\n";
                            s2 = s2 + r.te_tipo_o + " ";
                            break;
                        case "A":
                            var r2 = accs.Find(acc => acc.rowid == rimp.rowid_tar);
                            s1 = s1 + r2.ac_des + "\n";
                            s2 = s2 + r2.ac_mem + " ";
                            break;
                    }
                }
                // Compongo l'impegnativa
                presc.Data = myimp.data_open?.ToString("yyyy-MM-dd");
                presc.Descrizione = s1;
                presc.Quantita = myimp.totale_conf;
                presc.Nota = s2;
                presc.Esenzione = myimp.cod_ese;
                // Componogli assisisti
                var paz = pazs.Find(p1 => p1.codice == pazid);
                presc.Cognome = paz.cognome;
                presc.Nome = paz.nome;
                presc.CodiceFiscale = paz.codice_fiscale;
                var nos = noss.Find(nos1 => nos1.codice == paz.codice);
                presc.Email = nos.email;
                presc.Indirizzo = nos.resid_indi;
                presc.Comune = nos.comu_resid;
                presc.Cap = nos.resid_cap;
                presc.Provincia = nos.resid_pro;
                presc.Telefono = nos.pa_tel;
                presc.Cellulare = nos.tel_cell;
                presc.IsDelete = q.data_ext.Contains("SAASPE") ? "true" : "false"; // data_ext.EssereSPE

                ret.Add(presc);
            }

            return ret;
        }

        /// <summary>
        /// Copies the database settings into the framework's connection type, chooses the plugin
        /// directory and calls base.Init with the user, the holder and "DAOWeb.dll". Exceptions are
        /// logged and swallowed, so the caller continues even if Init failed.
        /// </summary>
        private void InitNorvatecFrameworkCore(NorvatecUser norvatec_user, NorvatecUser titolare, DBConnectionParams db_cnn_params)
        {
            try
            {
                var username = norvatec_user.Username;
                var password = norvatec_user.Password;
                var tipo = norvatec_user.Tipo_s;
                var backEndParams = new BackEndConnectionsParams();
                backEndParams.HostName = db_cnn_params.HostName;
                backEndParams.DataBaseName = db_cnn_params.DataBaseName;
                backEndParams.UserName = db_cnn_params.UserName;
                backEndParams.UserPassword = db_cnn_params.UserPassword;
                // The framework expects the port as a string.
                backEndParams.PortNumber = db_cnn_params.PortNumber.ToString();
                backEndParams.Optionalpars = db_cnn_params.Optionalpars;
                // Example: a base directory containing "millewin" but not "\bs\" uses the
                // directory itself; any other, including one under "\bs\", uses its "bin"
                // subfolder.
                if (AppDomain.CurrentDomain.BaseDirectory.ToLower().Contains("millewin") && !AppDomain.CurrentDomain.BaseDirectory.ToLower().Contains("\\bs\\"))
                {
                    GlobalsNorvatec.PluginPathDir = AppDomain.CurrentDomain.BaseDirectory;
                }
                else
                {
                    GlobalsNorvatec.PluginPathDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin");
                }
                var user = norvatec_user.toIUser();
                logger.Info("Mi collego alla norvatec con le seguenti credenziali:" + username);
                // The holder is a separate user; the physician and suspended paths pass the same
                // user twice.
                base.Init(tipo, username, password, backEndParams, user, titolare.toIUser(), "DAOWeb.dll");
            }
            catch (Exception ex)
            {
                logger.Error("Errore nel formato del comando di Login", ex);
            }
        }

        /// <summary>
        /// Sends the reminder for each printed prescription through one channel chosen by dataset
        /// version: 2.3, 2.7 and 3.3 by e-mail, 2.4 and 3.4 via PridaDex, and 2.6 by SMS.
        /// </summary>
        private void PostProcessReminder(List<PrescriptionSummary> reminderLst, Dictionary<string, QueueParameter> Dparameters, Elvetia.NORVATEC.Contract.BackEndConnectionsParams BackEnd, string userCf, string mail_promemoria_in_chiaro)
        {
            // Despite its name, patientId holds the patient's fiscal code (CfAssistitoMw); it goes
            // into mail text, the list PDF and uploads.
            var patientId = Dparameters.GetParameter("CfAssistitoMw");
            var mail_address = Dparameters.GetParameter("mailPaziente");
            var EMAIL_address = Dparameters.GetParameter("EMAIL_address");
            // A non-empty EMAIL_address overrides mailPaziente.
            if (!string.IsNullOrEmpty(EMAIL_address)) mail_address = EMAIL_address;

            // The key is read as spelled, "diplayName".
            var displayName = Dparameters.GetParameter("diplayName");
            var isPridaDexActive = false;
            var pridaDexUser = string.Empty;
            var pridaDexPwd = string.Empty;
            // The professional's region is what sendReminderMailNRE receives as its region code.
            var validCountryInPridaDex = Dparameters.GetParameter("ProfessionistaRegione");
            string attachmentName = null;
            var tokenmw = string.Empty;

            // A missing or unparseable value leaves the flag false.
            bool.TryParse(Dparameters.GetParameter("isPridaDexActive"), out isPridaDexActive);
            if (isPridaDexActive)
            {
                pridaDexUser = Dparameters.GetParameter("pridaDexUser");
                pridaDexPwd = Dparameters.GetParameter("pridaDexPwd");
                tokenmw = Dparameters.GetParameter("tokenauthAdMw");
            }

            bool bSendMail = !string.IsNullOrEmpty(mail_address);
            // PridaDex is used only when it is flagged active and there is either a full
            // username/password pair or a tokenauthAdMw token.
            isPridaDexActive = isPridaDexActive && ((!string.IsNullOrEmpty(pridaDexUser) && !string.IsNullOrEmpty(pridaDexPwd)) || !string.IsNullOrEmpty(tokenmw));

            bool bconSolofarmaceuttiche = true;
            string tipoNRE = string.Empty;
            bool bSendSMS = true;
            bool bTest = false;
            IHealthBookClient iClient = null;
            var listAttachments = new List<ExtendedPromemoriaEmailToken>();
            // One connection serves every save in this method, including the failure rollback
            // after the mail attempt.
            using (var conn = new MilleBridge.Queue.AdoQueueDao(BackEnd.CloneToDbConnectionParams()))
            {
                var toUpdateLst = new List<QueueRow>();
                foreach (var tmp in reminderLst)
                {
                    if (tmp.Status == 2)        // Printed
                    {
                        var prescriptionDone = tmp.prescrDone;
                        // Rows whose DataExt contains "SAASPE" are deleted from the queue instead
                        // of receiving a reminder.
                        if (prescriptionDone.DataExt.Contains("SAASPE"))       // data_ext.EssereSPE
                        {
                            conn.Delete(prescriptionDone.PrescriptionId, prescriptionDone.PatientId, prescriptionDone.Note);
                            continue;
                        }


                        var promemoriaLabel = string.IsNullOrEmpty(tmp.NRE) ? tmp.NRBE : tmp.NRE + "_" + tmp.CodiceIdentificativo;
                        var pdfName = "Promemoria " + promemoriaLabel + ".pdf";

                        var base64Pdf = "";
                        // When the summary carries no promemoria, it is loaded again from the
                        // queue row.
                        if (string.IsNullOrEmpty(tmp.base64Promemoria))
                        {
                            // Caso in cui l'erogazione non sia andata a buon fine
                            base64Pdf = this.PrescriptionInfoGet(prescriptionDone, true).base64Promemoria;
                        }
                        else
                        {
                            base64Pdf = tmp.base64Promemoria;
                        }

                        // Channels are tried in order mail, upload, SMS; a row on version 2.3 with
                        // no mail address falls through to the later tests and, not matching them,
                        // gets no reminder.
                        if (bSendMail && (tmp.DatasetVersion == "2.3" || tmp.DatasetVersion == "2.7" || tmp.DatasetVersion == "3.3"))
                        {
                            var attachment = new ExtendedPromemoriaEmailToken();
                            attachment.PromemmoriaStream = new MemoryStream(Convert.FromBase64String(base64Pdf));
                            attachment.Entry = pdfName;
                            attachment.IsTherapy = tmp.IsTherapy;
                            listAttachments.Add(attachment);                    
                            // Any 2.7 row switches the whole mail to dataset-27 mode, where only
                            // the list PDF is attached.
                            if (tmp.DatasetVersion == "2.7") bTest = true;

                            // The list file name is set by the first mailed row and not changed
                            // afterwards.
                            if (string.IsNullOrEmpty(attachmentName))
                            {
                                attachmentName = string.IsNullOrEmpty(tmp.NRE) ? "Elenco_NRBE.pdf" : "Elenco_NRE.pdf";
                            }
                            var beansParams = prescriptionDone.DataExt.DecodeParameters();
                            // When both CUP keys are present, the booking document is mailed as an
                            // extra attachment next to the promemoria.
                            if (beansParams.ContainsKey("CupReservation") && beansParams.ContainsKey("CupDocument"))
                            {
                                var phrmcyPrintStream = Utility.GenericUtils.GetPrintStream(beansParams["CupDocument"].Value);

                                var attachmentCup = new ExtendedPromemoriaEmailToken();
                                attachmentCup.PromemmoriaStream = new MemoryStream(Convert.FromBase64String(phrmcyPrintStream.Value));

                                tmp.Descrizione += "\r\nPromemoria inviato per e-mail al paziente";

                                var v_nre_cup = string.IsNullOrEmpty(tmp.NRE) ? tmp.NRBE : tmp.NRE;
                                attachmentCup.Entry = "Prenotazione " + promemoriaLabel + ".pdf";
                                attachmentCup.Message = "n. " + v_nre_cup + " del " + tmp.DataInserimento.ToString("dd/MM/yyyy") + " relativa al CF: " + patientId.Substring(0, 4) + "*";
                                attachmentCup.IsTherapy = tmp.IsTherapy;
                                listAttachments.Add(attachmentCup);
                                if (tmp.DatasetVersion == "2.7") bTest = true;
                            }
                            tmp.IsConcessoSSN = !string.IsNullOrEmpty(tmp.NRE); //Non devo passare attraverso NORVATECClient per ricreare l'oggetto, vi è solo una variabile che dice se la prescrizione è concessa

                            if (!tmp.IsTherapy)
                            {
                                bconSolofarmaceuttiche = false;
                            }
                            attachment.Entry = pdfName;
                            var v_nre = !string.IsNullOrEmpty(tmp.NRE) ? tmp.NRE : tmp.NRBE;
                            if (!string.IsNullOrEmpty(tmp.NRE))
                            {
                                attachment.Message = "n. " + v_nre + " del " + tmp.DataInserimento.ToString("dd/MM/yyyy") + " relativa al CF: " + patientId.Substring(0, 4) + "*";
                                tipoNRE = "NRE";
                            }
                            else
                            {
                                attachment.Message = "NRBE: " + v_nre + " / PIN-NRBE: " + tmp.PinNRBE + " del " + tmp.DataInserimento.ToString("dd/MM/yyyy") + " relativa al CF: " + patientId.Substring(0, 4) + "*";
                                tipoNRE = "NRBE";
                            }

                            // Caso di download e stampa di una copia esplicitamente accettata da utente e quindi salvata nel db
                            toUpdateLst.Add(prescriptionDone);
                            // Printed is saved here, before the mail is sent; the failure branch
                            // below resets DataSetVersion to "2.0" but leaves Printed as set.
                            prescriptionDone.Printed = true;
                            conn.Push(prescriptionDone);
                        }
                        else if (isPridaDexActive && (tmp.DatasetVersion == "2.4" || tmp.DatasetVersion == "3.4"))
                        {
                            try
                            {
                                // The upload client is created on first use and reused for the
                                // remaining rows, with the credentials read above.
                                if (iClient == null)
                                {
                                    var endpoint = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_urltest", null);
                                    if (string.IsNullOrEmpty(endpoint))
                                        endpoint = Elvetia.NORVATEC.Framework.StaticApi.PRIDADEX_URL;
                                    iClient = new HealthBookClient(endpoint, pridaDexUser, pridaDexPwd);
                                }
                                var jwtToken = string.Empty;
                                // Same token choice as SendToPridadex: the cached JWT unless a
                                // tokenauthAdMw value is present.
                                if (string.IsNullOrEmpty(tokenmw))
                                    jwtToken = this.GetJwtToken(userCf, pridaDexUser, pridaDexPwd, iClient);
                                else
                                    jwtToken = iClient.Authorize(tokenmw, string.Empty);
                                var docTosend = new DocumentDto();
                                var v_nre = !string.IsNullOrEmpty(tmp.NRE) ? tmp.NRE : tmp.NRBE;
                                docTosend.Descrizione = "Promemoria " + v_nre;
                                docTosend.Documento = base64Pdf;
                                docTosend.Filename = pdfName;
                                docTosend.Paziente = patientId;
                                // The promemoria and, when present, the CUP document are uploaded
                                // as separate documents for the same patient.
                                iClient.SetDocument(jwtToken, docTosend);
                                if (!tmp.IsTherapy)
                                {
                                    bconSolofarmaceuttiche = false;
                                }
                                Dictionary<string, QueueParameter> beansParams = prescriptionDone.DataExt.DecodeParameters();
                                if (beansParams.ContainsKey("CupReservation") && beansParams.ContainsKey("CupDocument"))
                                {
                                    var phrmcyPrintStream = Utility.GenericUtils.GetPrintStream(beansParams["CupDocument"].Value);
                                    var docTosend2 = new DocumentDto();
                                    docTosend2.Descrizione = "Prenotazione " + v_nre;
                                    docTosend2.Documento = phrmcyPrintStream.Value;
                                    docTosend2.Filename = "Prenotazione  " + promemoriaLabel + ".pdf";
                                    docTosend2.Paziente = patientId;
                                    iClient.SetDocument(jwtToken, docTosend2);
                                }
                                // Appended to the description the caller receives back.
                                tmp.Descrizione += "\r\n Promemoria inviato via Pridadex al paziente";
                                prescriptionDone.Printed = true;
                                conn.Push(prescriptionDone);
                            }
                            catch (Exception ex)
                            {
                                logger.Warn("Failed to send reminder to PridaDex", ex);
                                // Resetting to 2.0 moves the row out of the 2.x channel versions
                                // that select a reminder channel, so it is not picked up again
                                // through PridaDex.
                                prescriptionDone.DataSetVersion = "2.0";
                                conn.Push(prescriptionDone);
                                tmp.Descrizione += "\r\nErrore durante l'invio del promemoria :" + ex.Message;
                            }
                        }
                        else if (bSendSMS && tmp.DatasetVersion == "2.6")
                        {
                            if (string.IsNullOrEmpty(tmp.NRE))
                            {
                                tipoNRE = "NRBE";
                                // NRE_id_eff must already exist in Dparameters; for an NRBE row it
                                // is overwritten with the NRBE, and the change stays for later
                                // rows.
                                Dparameters["NRE_id_eff"].Value = tmp.NRBE;
                            }
                            // SendSms is given only this item.
                            if (SendSms(Dparameters, new List<PrescriptionSummary> { tmp }).ToUpper().Equals("OK"))
                            {
                                prescriptionDone.Printed = true;
                                conn.Push(prescriptionDone);
                            }
                        }
                    }
                }
                // The mail is sent once for all rows collected above, after the loop, so one
                // failure affects them all.
                if (listAttachments.Count > 0)
                {
                    try

                    {
                        // The list PDF covers the whole reminderLst, including rows sent by other
                        // channels or skipped.
                        var attach_ElencoNRE = this.GetPDF_ElencoNRE(reminderLst, userCf, patientId, tipoNRE);
                        var attach_ElencoNRE_obj = new ByteMemoryItem();
                        attach_ElencoNRE_obj.PDFName = attachmentName;
                        attach_ElencoNRE_obj.PDFStream = attach_ElencoNRE;
                        // bTest is passed as bdataset27, and the professional's region as the
                        // region code.
                        sendReminderMailNRE(mail_address, displayName, listAttachments, ApiKey, attach_ElencoNRE_obj, tipoNRE, bconSolofarmaceuttiche, mail_promemoria_in_chiaro, bTest, userCf, validCountryInPridaDex); // validCountryInPridaDex è il codiceregione
                        foreach (var toUpdate in toUpdateLst)
                        {
                            // Summaries are matched back by Id to report delivery.
                            reminderLst.Find(p => p.Id == toUpdate.Id).Descrizione += "\r\nPromemoria inviato per e-mail al paziente";
                        }
                    }
                    catch (Exception e)
                    {
                        logger.Warn("Failed to send reminder via mail", e);
                        foreach (var toUpdate in toUpdateLst)
                        {
                            // Each row whose mail failed has its DataSetVersion reset to "2.0" and
                            // is saved.
                            toUpdate.DataSetVersion = "2.0";
                            conn.Push(toUpdate);
                            reminderLst.Find(p => p.Id == toUpdate.Id).Descrizione += "\r\nErrore durante l'invio del promemoria";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a minimal user from the id and fiscal code and delegates to the
        /// encrypted-credential wrapper; the same pattern serves the three methods below.
        /// </summary>
        public string ML_GetPassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, string codiceFiscaleUtenteMw, string idUtenteMw, DBConnectionParams backEnd)
        {
            return DAO.Millewin.EncryptedCredentialsWrapper.ML_GetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, new User { IdMw = new IdMwUser(idUtenteMw), CodiceFiscale = codiceFiscaleUtenteMw }, backEnd);
        }

        public string ML_GetPin(string credentialsId, string codiceFiscaleIntestatarioCredenziali, string codiceFiscaleUtenteMw, string idUtenteMw, DBConnectionParams backEnd)
        {
            return DAO.Millewin.EncryptedCredentialsWrapper.ML_GetPin(credentialsId, codiceFiscaleIntestatarioCredenziali, new User { IdMw = new IdMwUser(idUtenteMw), CodiceFiscale = codiceFiscaleUtenteMw }, backEnd);
        }

        public Credenziali ML_GetCredenziali(string credentialsId, string codiceFiscaleIntestatarioCredenziali, string codiceFiscaleUtenteMw, string idUtenteMw, DBConnectionParams backEnd)
        {
            return DAO.Millewin.EncryptedCredentialsWrapper.ML_GetCredenziali(credentialsId, codiceFiscaleIntestatarioCredenziali, new User { IdMw = new IdMwUser(idUtenteMw), CodiceFiscale = codiceFiscaleUtenteMw }, backEnd);
        }

        public void SetCredenziali(string credentialsId, string codiceFiscaleIntestatarioCredenziali, string codiceFiscaleUtenteMw, string idUtenteMw, string regione, DBConnectionParams backEnd, Credenziali cred)
        {
            // Region is added to the user only here; the true flag and the "_uid" literal are
            // passed through unchanged.
            DAO.Millewin.EncryptedCredentialsWrapper.SetCredenziali(credentialsId, true, codiceFiscaleIntestatarioCredenziali, new User { IdMw = new IdMwUser(idUtenteMw), CodiceFiscale = codiceFiscaleUtenteMw, CodiceRegione = regione }, cred, backEnd, "_uid");
        }

        /// <summary>
        /// Returns a JWT for the doctor, reusing the cached one while IsValidJwt accepts it and
        /// otherwise logging in again with the given credentials. The lock covers only dictionary
        /// access, so two threads can both log in; the last one to write keeps its token.
        /// </summary>
        public string GetJwtToken(string cfMedico, string username, string password, IHealthBookClient client)
        {
            string tmpToken;
            lock (mbJwtToken)
            {
                tmpToken = mbJwtToken.ContainsKey(cfMedico) ? mbJwtToken[cfMedico] : string.Empty;
            }
            var jwtValid = GenericUtils.IsValidJwt(tmpToken);
            if (string.IsNullOrEmpty(tmpToken) || !jwtValid)
            {
                // The new token replaces the cached entry; Remove then Add avoids a duplicate-key
                // exception when an expired token is present.
                tmpToken = client.JwtLogin(username, password, "T");
                lock (mbJwtToken)
                {
                    mbJwtToken.Remove(cfMedico);
                    mbJwtToken.Add(cfMedico, tmpToken);
                }
            }
            return tmpToken;
        }
    }
}
