/*
 * Sends queued illness certificates and records the outcome in the queue database.
 * DispatchCertificate deserializes the XML held in a QueueEntry and sends it either through the
 * LACN MedicalCertificateManager or through a Lanvedor gateway instance. It then mails and
 * archives the returned report and stamps the entry with status, protocol, response text and
 * report bytes. On success it opens a printable copy and queues follow-up entries for each project
 * enabled for the user. update_app_queue_info then saves the entry and retires any certificate it
 * replaced. Each database step opens and disposes its own QueueConsumerDao built from the stored
 * connection parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Elvetia.Millewin.Contract;
using Beans;
using Beans.Commons;
using MilleBridge.Queue;
using log4net;
using Utility;
using static IllnessCertificate.MedicalCertificate;
using IllnessCertificate;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Contract;
using LACN;

namespace MilleACN
{
    internal class INPSMgr : IDisposable
    {
        /// <summary>
        /// Connection parameters shared by every method here; each method builds a fresh
        /// QueueConsumerDao from them inside a using block instead of keeping a connection open.
        /// </summary>
        private DBConnectionParams Connection;
        /// <summary>
        /// The project-insert helpers and the cleanup loop report failures only through this logger
        /// and do not rethrow them, so those failures never change what DispatchCertificate
        /// returns.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger("AcnDialog", "AcnDialog");
        public INPSMgr (DBConnectionParams connection) {
            this.Connection = connection;
        }

        /// <summary>
        /// Deletes the current user's record-type "C" queue entries whose certificate end date
        /// (DataFine) is already in the past. Each entry is deserialized on its own, so a malformed
        /// payload is logged and skipped while the loop goes on to the next entry.
        /// </summary>
        private void _check_for_delete () {
            using (QueueConsumerDao dao = new QueueConsumerDao (this.Connection)) {
                List<string> recordType = new List<string> ();
                recordType.Add ("C");

                List<IdMwUser> IdUserList = new List<IdMwUser> ();
                IdUserList.Add (Globals.User.IdMw);

                // The two null arguments leave those filters unset, so the query is narrowed only
                // by record type and by the current user's id.
                List<QueueEntry> queueEntries = dao.Get (null, null, recordType, IdUserList);
                // One serializer is built before the loop and reused for every entry.
                XmlSerializer serializer = new XmlSerializer (typeof (IllnessCertificateData));
                foreach (QueueEntry item in queueEntries) {
                    try {
                        using (StringReader s = new StringReader (item.Data)) {
                            using ( IllnessCertificateData data = (IllnessCertificateData)serializer.Deserialize (s)) {
                                // The comparison is strict: an entry whose DataFine equals the
                                // current instant is kept.
                                if ( data.DataFine < DateTime.Now ) {
                                    dao.Delete (item.Id);
                                }
                            }
                        }
                    } catch ( Exception ex ) {
                        logger.Error (ex.StackTrace);
                    }
                }

                // Releases the local lists and the serializer and forces a garbage collection
                // before the DAO is disposed; the deletions above are already done, so this
                // affects only memory.
                serializer = null;
                recordType.Clear ();
                queueEntries.Clear ();
                IdUserList.Clear ();
                recordType = null;
                queueEntries = null;
                IdUserList = null;
                GC.Collect ();
            }
        }

        /// <param name="item">Il certificato da inviare</param>
        /// <param name="calledFromLanvedor">>true se il metodo è chiamato da MilleLanvedor.dll</param>
        /// <returns>Restituisce true se il processo di invio è eseguito correttamente oppure se l'errore è "applicativo" (esempio: Certificato già presente)</returns>
        public bool DispatchCertificate (QueueEntry item, bool calledFromLanvedor, iNorvatecLanvedor lanvedorInstance) {
            // Controllo credenziali TS 
            IMillewin mw = Globals.Millewin;
            // Before anything is sent, interactive calls stop here and return false while the TS
            // credentials are locked; calls from Lanvedor skip this check. The lock is set further
            // down when a send fails with Undefined, PinMissing or InvalidPin.
            CredenzialiManager cm = new CredenzialiManager (mw);
            if ( cm.CredenzialiTSLocked () && calledFromLanvedor == false ) {
                MessageBox.Show ("Servizi di invio bloccati perchè le credenziali dell'utente non sono valide.\n" + "Controllare o rinnovare le stesse se scadute collegandosi al portale Progetto Tessera Sanitaria.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // rc starts at Validation and changes only in the IllnessCertificateException handler.
            // The return value treats Validation and Missing as success, so a clean send returns
            // true through this initial value.
            IllnessCertificateErrorType rc = IllnessCertificateErrorType.Validation;

            // Stays empty if the send throws, which makes the later file deletion skip.
            string reportPath = string.Empty;
            bool isDoProtocol = false;

            TipoInvio tipoInvio = TipoInvio.Creazione;
            XmlSerializer serializer = new XmlSerializer (typeof (IllnessCertificateData));
            using (StringReader sr = new StringReader (item.Data)) {

                // Deserialization runs outside the try below. A malformed payload therefore throws
                // straight to the caller before the entry's status or the database is touched.
                IllnessCertificateData data = (IllnessCertificateData)serializer.Deserialize (sr);
                sr.Close ();

                try {
                    // Sub_Type selects the operation: "M" gives Rettifica, "D" gives Annullamento,
                    // and anything else, including null, stays Creazione.
                    if ( data.Sub_Type == "M" ) {
                        tipoInvio = TipoInvio.Rettifica;
                    }

                    if ( data.Sub_Type == "D" ) {
                        tipoInvio = TipoInvio.Annullamento;
                    }

                    // Set before the send and cleared by the exception handler, so it stays true
                    // only when the send, mailing and archiving below all completed.
                    isDoProtocol = true;

                    if ( calledFromLanvedor == false ) {
                        // Interactive path: the PIN kept on frmMain is passed by ref so the
                        // manager can read or replace it, and the possibly updated value is
                        // written back for the next send.
                        using (LACN.MedicalCertificateManager cf = new LACN.MedicalCertificateManager (mw)) {
                            string pin = frmMain.Pin;
                            reportPath = cf.SendAndSave (item.CertificateName, data, tipoInvio, data.TipoStampa == TipoStampa.CopiaAssistito, ref pin);
                            frmMain.Pin = pin;
                        }
                    } else {
                        // Lanvedor path: cancellations use a separate gateway call, while
                        // corrections and creations share inviaCertificato. Both calls return the
                        // path of a report file written to the temp folder.
                        if ( data.Sub_Type == "D" ) {
                            reportPath = LanvedorUtils.annullaCertificato (lanvedorInstance, Globals.User.CodiceFiscale, data);
                        } else
                            reportPath = LanvedorUtils.inviaCertificato (lanvedorInstance, Globals.User.CodiceFiscale, data);
                    }
                    logger.Debug ("file: " + reportPath);
                    string addr = string.Empty;
                    // The report is mailed only when the certificate carries an address; that
                    // address is also appended to the text passed to SaveCertificate.
                    if ( !string.IsNullOrEmpty (data.MailAddress) ) {//effettua l'invio
                        AcnUtils.SendMail (data.MailAddress, reportPath, mw);
                        addr = " - Inviato a: " + data.MailAddress;
                    }

                    AcnUtils.SaveCertificate (reportPath, data, item.CertificateName, tipoInvio, mw, addr);
                    System.Windows.Forms.Application.DoEvents ();

                    item.Status = "S";
                    item.MailAddress = data.MailAddress;
                    // The protocol comes from the receipt filled in by the send: the cancellation
                    // id for subtype "D", the certificate id otherwise.
                    item.Protocol = "D".Equals (data.Sub_Type) ? data.Receipt.IdAnnullamento : data.Receipt.IdCertificato;
                    // The report bytes are copied into the entry here because the file at
                    // reportPath is deleted after the queue update.
                    item.Blob = Utility.GenericUtils.getFileSteam (reportPath);
                    item.Subtype = data.Sub_Type;
                    string Response = "";
                    // All three TipoInvio values are covered, so Response is not left empty on the
                    // success path.
                    switch (tipoInvio) {
                    case TipoInvio.Creazione:
                        Response = "OK - Creazione";
                        break;
                    case TipoInvio.Rettifica:
                        Response = "OK - Rettifica";
                        break;
                    case TipoInvio.Annullamento:
                        Response = "OK - Annullamento";
                        break;
                    default:
                        break;
                    }
                    item.Response = Response;
                } catch ( IllnessCertificateException ex ) {
                    logger.Error (ex.Message);
                    rc = ex.ErrorType;

                    // Undefined, PinMissing and InvalidPin all lock the TS credentials, which
                    // makes the next interactive dispatch return false at the credential check.
                    // InvalidPin also deletes the stored PIN for the current user. Other error
                    // types fall through without locking.
                    switch (rc) {
                    case IllnessCertificateErrorType.Undefined:
                    case IllnessCertificateErrorType.PinMissing:
                    case IllnessCertificateErrorType.InvalidPin:

                        if ( ex.ErrorType == IllnessCertificateErrorType.InvalidPin ) {
                            DAO.Millewin.EncryptedCredentialsWrapper.DeletePin ("sogei", String.Empty, Globals.Millewin.User);
                        }

                        // Controllo credenziali TS 
                        cm.LockCredenzialiTS ();
                        break;
                    }
                    // Missing becomes warning status "W" and any other error becomes "E". In both
                    // cases the exception message becomes the response shown to the user below.
                    item.Status = rc == IllnessCertificateErrorType.Missing ? "W" : "E";
                    isDoProtocol = false;
                    item.Response = ex.Message;
                    System.Windows.Forms.Application.DoEvents ();
                } catch ( Exception ex ) {
                    logger.Error (ex);
                    throw;
                }

                // The send time is stamped on success and on handled errors alike.
                item.DateSend = DateTime.Now;
                if ( item.Status == "S" ) {

                    // Example: a successful correction ("M") arrives here with status "S". It is
                    // printed, moved to "C" and queued for each enabled project.
                    // update_app_queue_info then marks the corrected certificate's entry "X".
                    if ( isDoProtocol ) {


                        // Opens the file whose path AcnUtils.print_PDF returns, using the program
                        // associated with its extension.
                        System.Diagnostics.Process.Start (AcnUtils.print_PDF (item));

                        // The status must become "C" before the save below, because
                        // update_app_queue_info retires a replaced certificate only for entries in
                        // "C".
                        item.Status = "C";
                        // The enabled-project list is read once and checked against three project
                        // names; the Lanvedor entry depends on the call origin instead.
                        var projectsList = mw.GetListaProgetti (Globals.User.CodiceFiscale);

                        #region "Apulia"
                        if ( projectsList.Contains ("integrazione_telbelia") ) {
                            _insert_certificate_SIST (data.Serialize (), item);
                        }
                        #endregion

                        #region "Jalvebex"
                        //se "integrazione_jalvebex" è contenuto tra i progetti abilitati all'utente
                        if ( projectsList.Contains ("integrazione_jalvebex") ) {
                            _insert_certificate_JALVEBEX (data.Serialize (), item);
                        }
                        #endregion
                        #region "Lanvedor-Medir"
                        if ( calledFromLanvedor ) {
                            _insert_certificate_LANVEDOR (data, item, lanvedorInstance);
                        }
                        #endregion

                        #region "Molise"
                        if ( projectsList.Contains ("integrazione_molise") ) {
                            _insert_certificate_Molise (data.Serialize (), item);
                        }
                        #endregion
                    }
                }
                // Runs for every handled outcome, success or error, so the new status, response
                // and send time are saved either way.
                update_app_queue_info (item, data);
            }

            // The temporary report is removed after its bytes were stored in item.Blob; a deletion
            // failure is only logged.
            try {
                if ( !string.IsNullOrEmpty (reportPath) ) {
                    File.Delete (reportPath);
                }
            } catch ( Exception ex ) {
                logger.Error (ex);
            }

            // Any status other than "C" at this point means the handled-error path ran. The user
            // sees the heading for the attempted operation, followed by the error message.
            if ( ! item.Status.Equals ("C") ) {
                string ValidationForm = string.Empty;
                switch (tipoInvio) {
                case TipoInvio.Creazione:
                    ValidationForm = "Errore durante l'invio del Certificato:";
                    break;
                case TipoInvio.Rettifica:
                    ValidationForm = "Errore durante la rettifica del Certificato:";
                    break;
                case TipoInvio.Annullamento:
                    ValidationForm = "Errore durante l'annullamento del Certificato:";
                    break;
                }

                MessageBox.Show (ValidationForm + "\n" + item.Response, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Example: a send rejected with ErrorType Missing leaves status "W", shows the warning
            // and still returns true, while InvalidPin returns false.
            return (rc == IllnessCertificateErrorType.Validation) || (rc == IllnessCertificateErrorType.Missing); // sent with warning
        }

        /// <summary>
        /// Progetto messa a disposizione da Telbelia
        /// </summary>
        /// <param name="item"></param>
        private void _insert_certificate_SIST ( string Data, QueueEntry item ) {
            // Queues a new status "N", record-type "C" entry for the SIST_INPS project, carrying
            // the request XML and the protocol, subtype and certificate name of the sent item. Any
            // failure is logged and swallowed.
            try {
                using (QueueConsumerDao dao = new QueueConsumerDao (this.Connection)) {


                    QueueEntry qe = new QueueEntry ();

                    qe.RecordType = "C";//C per riconoscere che è il request del Certificato Malattia......
                    qe.Status = "N";
                    qe.UserIdMw = Globals.User.IdMw;
                    qe.Data = Data;//L'XML del Request

                    qe.Protocol = item.Protocol;
                    qe.Subtype = item.Subtype;
                    qe.CertificateName = item.CertificateName;
                    // DataSend holds the user's fiscal code, regional code and ASL code joined
                    // with "|", in that order.
                    qe.DataSend = string.Format ("{0}|{1}|{2}", Globals.User.CodiceFiscale, Globals.User.CodiceRegionale, Globals.User.CodiceAsl);
                    qe.ProjectName = "SIST_INPS";
                    qe = dao.Create (qe);
                }
            } catch ( Exception ex ) {
                logger.Error (ex.StackTrace);
            }

        }
        /// <summary>
        /// Queues a new status "N" entry for the MOLISE project, with the request XML as Data and
        /// the dispatch context encoded into DataSend.
        /// </summary>
        private void _insert_certificate_Molise ( string Data, QueueEntry item ) {
            string _trc = "INPSMgr.GetRequest_SATCER()";
            try {
                using (QueueConsumerDao dao = new QueueConsumerDao (this.Connection)) {
                    QueueEntry qe = new QueueEntry ();
                    qe.Data = Data;
                    qe.Status = "N";
                    qe.Protocol = item.Protocol;
                    qe.RecordType = "C";
                    qe.Subtype = item.Subtype;
                    qe.UserIdMw = Globals.User.IdMw;
                    qe.ProjectName = "MOLISE";
                    try {
                        // The eight keys are all distinct, so Add cannot hit a duplicate;
                        // IdAssistitoMw takes the certificate name. If building or encoding fails,
                        // the error is logged and the entry is still created without DataSend.
                        Dictionary<string, QueueParameter> parameters = new Dictionary<string, QueueParameter> ();
                        QueueParameter p2 = new QueueParameter ("Progetto", qe.ProjectName);
                        parameters.Add ("Progetto", (p2));
                        p2 = new QueueParameter ("Servizio", "SATCER");
                        parameters.Add ("Servizio", (p2));
                        p2 = new QueueParameter ("IdAssistitoMw", item.CertificateName);
                        parameters.Add ("IdAssistitoMw", (p2));
                        p2 = new QueueParameter ("IdUserMw", Globals.User.IdMw.IdEsa);
                        parameters.Add ("IdUserMw", (p2));
                        p2 = new QueueParameter ("UserCf", Globals.User.CodiceFiscale);
                        parameters.Add ("UserCf", (p2));
                        p2 = new QueueParameter ("UserCr", Globals.User.CodiceRegionale);
                        parameters.Add ("UserCr", (p2));
                        p2 = new QueueParameter ("UserCodiceAsl", Globals.User.CodiceAsl);
                        parameters.Add ("UserCodiceAsl", (p2));
                        p2 = new QueueParameter ("Protocollo", qe.Protocol);
                        parameters.Add ("Protocollo", (p2));
                        qe.DataSend = parameters.EncodeParameters ();
                    } catch ( Exception ex ) {
                        logger.Error (_trc + ": eccezione (" + ex.Message + ")");
                    }
                    qe = dao.Create (qe);

                }
            } catch ( Exception ex ) {
                logger.Error (ex.StackTrace);
            }
        }

        /// <summary>
        /// Same as the Molise entry but for the Jalvebexn project.
        /// </summary>
        private void _insert_certificate_JALVEBEX ( string Data, QueueEntry item ) {
            string _trc = "INPSMgr.GetRequest_SATCER()";
            try {
                using (QueueConsumerDao dao = new QueueConsumerDao (this.Connection)) {
                    QueueEntry qe = new QueueEntry ();
                    qe.Data = Data;
                    qe.Status = "N";
                    qe.Protocol = item.Protocol;
                    qe.RecordType = "C";
                    qe.Subtype = item.Subtype;
                    qe.UserIdMw = Globals.User.IdMw;
                    qe.ProjectName = "JALVEBEX";
                    try {
                        Dictionary<string, QueueParameter> parameters = new Dictionary<string, QueueParameter> ();
                        // ProjectName also feeds the Progetto parameter, which is the only value
                        // here that differs from the Molise entry.
                        QueueParameter p2 = new QueueParameter ("Progetto", qe.ProjectName);
                        parameters.Add ("Progetto", (p2));
                        p2 = new QueueParameter ("Servizio", "SATCER");
                        parameters.Add ("Servizio", (p2));
                        p2 = new QueueParameter ("IdAssistitoMw", item.CertificateName);
                        parameters.Add ("IdAssistitoMw", (p2));
                        p2 = new QueueParameter ("IdUserMw", Globals.User.IdMw.IdEsa);
                        parameters.Add ("IdUserMw", (p2));
                        p2 = new QueueParameter ("UserCf", Globals.User.CodiceFiscale);
                        parameters.Add ("UserCf", (p2));
                        p2 = new QueueParameter ("UserCr", Globals.User.CodiceRegionale);
                        parameters.Add ("UserCr", (p2));
                        p2 = new QueueParameter ("UserCodiceAsl", Globals.User.CodiceAsl);
                        parameters.Add ("UserCodiceAsl", (p2));
                        p2 = new QueueParameter ("Protocollo", qe.Protocol);
                        parameters.Add ("Protocollo", (p2));
                        qe.DataSend = parameters.EncodeParameters ();
                    } catch ( Exception ex ) {
                        logger.Error (_trc + ": eccezione (" + ex.Message + ")");
                    }
                    qe = dao.Create (qe);

                }
            } catch ( Exception ex ) {
                logger.Error (ex.StackTrace);
            }
        }

        /// <summary>
        /// Progetto DAO Medir
        /// </summary>
        /// <param name="item"></param>
        private void _insert_certificate_LANVEDOR ( IllnessCertificateData Data, QueueEntry item, iNorvatecLanvedor lanvedorInstance ) {
            // The IUD is requested from the gateway for the exemption code stored in the user's
            // LANVEDOR_CUR option. Any failure here or in the insert is logged and not rethrown.
            try {

                string pathologyCode = Globals.Millewin.GetIdPrivatoMedTrackPaziente ("LANVEDOR", null);
                string codiceEsen = Globals.Millewin.GetOpzionePerAssociante (Globals.User.CodiceFiscale, "LANVEDOR_CUR");
                string iud = lanvedorInstance.GetIUD (codiceEsen);
                using (QueueConsumerDao dao = new QueueConsumerDao (this.Connection)) {


                    QueueEntry qe = new QueueEntry ();

                    qe.Data = Data.Serialize ();
                    qe.PrescriptionId = iud;

                    // DataSend joins fiscal code, exemption code, ASL code and pathology code with
                    // "|"; string.Format turns a null value into an empty field.
                    qe.DataSend = string.Format ("{0}|{1}|{2}|{3}", Globals.User.CodiceFiscale, codiceEsen, Globals.User.CodiceAsl, pathologyCode);
                    qe.Status = "N";

                    qe.Protocol = item.Protocol;
                    qe.RecordType = "C";//C per riconoscere che è il request del Certificato Malattia......
                    qe.Subtype = item.Subtype;
                    // The user id is rebuilt from its IdEsa value rather than reusing
                    // Globals.User.IdMw.
                    qe.UserIdMw = new IdMwUser (Globals.User.IdMw.IdEsa);
                    qe.ProjectName = "MEDIR_INPS";
                    qe = dao.Create (qe);

                }
            } catch ( Exception ex ) {
                logger.Error (ex);
            }
        }

        /// <summary>
        /// Saves the entry, then, for a completed ("C") correction or cancellation, marks the
        /// earlier queue entry "X". A cancellation points at its own certificate id and a
        /// correction at the id of the certificate it replaces. If no entry has that protocol,
        /// nothing else changes.
        /// </summary>
        private void update_app_queue_info ( QueueEntry entry, IllnessCertificateData Data ) {
            using (QueueConsumerDao dao = new QueueConsumerDao (this.Connection)) {
                // The entry returned by Update is the one whose status and subtype are checked.
                entry = dao.Update (entry);
                if ( "C".Equals (entry.Status) ) {
                    // ReSharper disable once InvertIf
                    if ( "M".Equals (entry.Subtype) || "D".Equals (entry.Subtype) ) {
                        string oldprotocol = "D".Equals (entry.Subtype) ? Data.Receipt.IdCertificato : Data.Receipt.IdVecchioCertificato;
                        QueueEntry oldEntry = dao.GetByProtocol (oldprotocol);
                        if ( oldEntry != null ) {
                            oldEntry.Status = "X";
                            dao.Update (oldEntry);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the entry's stored report bytes to a temp file and opens it; subtype "D" gets
        /// ".txt" and all others ".pdf".
        /// </summary>
        private void print_PDF (QueueEntry entry) {
            string ext = entry.Subtype == "D" ? ".txt" : ".pdf";
            // The name carries a 14-digit timestamp down to the second. Two calls in the same
            // second reuse one name, and FileMode.Create overwrites the first file.
            string fname = "certMalattia_" + DateTime.Now.ToString ("yyyyMMddHHmmss") + ext;
            fname = Path.Combine (Path.GetTempPath (), fname);

            using (FileStream fs = new FileStream (fname, FileMode.Create, FileAccess.Write)) {
                using (BinaryWriter w = new BinaryWriter (fs)) {
                    w.Write (entry.Blob);
                }
            }


            System.Diagnostics.Process.Start (fname);
        }

        /// <summary>
        /// Nothing to release: every DAO is scoped to its own using block.
        /// </summary>
        public void Dispose () {

        }

    }
}
