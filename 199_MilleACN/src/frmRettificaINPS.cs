/*
 * Dialog for rectifying an existing INPS sick-leave certificate. Load clears the fields and calls
 * ManageIdSincro with true for the patient's titolare; Shown fills the worker and doctor data;
 * FormClosing calls ManageIdSincro with false. The OK button asks for a print type when SISS is
 * not active, then InviaESalvaCertificato builds the certificate data. That data comes from
 * CertificateFromXml, from a lookup by protocol, or from the form fields. It is stamped with
 * subtype "M", the new end date, the receipt id and the doctor, and may get a mail address. It is
 * then either stored in the queue and dispatched through INPSMgr, or sent to SISS with
 * ACTION_MODIFY.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Beans;
using DAO;
using DAO.Config;
using IllnessCertificate;
using log4net;
using log4net.Config;
using LACN_20.Common;
using MilleBridge;
using MilleBridge.Queue;
using MilleCommons.Utility;
using Elvetia.Millewin.Contract;
using MilleACN.Configuration;
using MilleACN.Controls;
using MilleACN.SissTranslate;
using LACN_20.Acn;
using Logger;

namespace MilleACN {
    public partial class frmRettificaINPS : Form {
        #region Variabili e Costanti

        private static ILog logger = LogManager.GetLogger("AcnDialog", "AcnDialog");
        /// <summary>
        /// Set by the constructor or the Paziente setter, and replaced in Load when the form is
        /// opened from Mirapico with a certificate already supplied.
        /// </summary>
        Beans.Paziente paziente;
        Utility.DBConnectionParams _cnnPostgresql;
        Boolean _calledFromMirapico = false;
        /// <summary>
        /// Action code passed to the SISS send when SISS is active.
        /// </summary>
        private const string ACTION_MODIFY = "MODIFY";

        #endregion

        /// <summary>
        /// When set before the form loads, InviaESalvaCertificato uses this certificate as the base
        /// instead of looking one up by protocol.
        /// </summary>
        public IllnessCertificate.IllnessCertificateData CertificateFromXml {
            get {
                return this.certificateFromXml;
            }
            set {
                certificateFromXml = value;
            }
        }

        public Beans.Paziente Paziente {
            set {
                this.paziente = value;
            }
        }


        #region Contructors

        /// <summary>
        /// The protocol is kept apart from the text box and is copied into tbProtocollo only by
        /// LoadPaziente, which runs only when Millewin is installed.
        /// </summary>
        public frmRettificaINPS(Beans.Paziente vpaziente, string protocoll,
                                Utility.DBConnectionParams Cnn, Boolean calledFromMirapico) {
            InitializeComponent();
            this._cnnPostgresql = Cnn;
            this.paziente = vpaziente;
            this._protocoll = protocoll;
            this._calledFromMirapico = calledFromMirapico;
        }

        #endregion

        private void btnAnnulla_Click ( object sender, System.EventArgs e ) {
            this.Close ();
        }


        /// <summary>
        /// Highlights the two fields that InviaESalvaCertificato reads as user input: the protocol
        /// and the new prognosis end date.
        /// </summary>
        private void EvidenziaCampiObbligatori ( ) {
            Color c = Color.Aquamarine;

            //certificato
            this.tbProtocollo.BackColor = c;
            this.editPrognosiAl.BackColor = c;
        }

        private void btnOk_Click ( object sender, System.EventArgs e ) {
            try {
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents ();

                TipoStampa stampa = TipoStampa.UNDEFINED;

                // Without SISS the user must pick a print type, and a null result means the choice
                // was cancelled, so the method returns and the form stays open. With SISS the type
                // stays UNDEFINED.
                if ( ! frmMain.SissActive ) {
                    object o = AcnUtils.GetTipoStampa ( this );
                    if ( o == null )
                        return;

                    stampa = (IllnessCertificate.TipoStampa)o;
                }

                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents ();

                InviaESalvaCertificato ( stampa );

            }
            catch ( Exception ex ) {
                // Returning here skips Close, so after an error the dialog stays open with its
                // data for another attempt; the finally block still restores the cursor.
                MessageBox.Show ( ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error );
                return;
            }
            finally {
                this.Cursor = Cursors.Default;
            }
            // Reached only when sending succeeded.
            this.Close ();
        }

        /// <summary>
        /// //Invio e salvataggio del certificato
        /// </summary>
        /// <param name="TipoStampa"></param>
        /// <returns></returns>
        private string InviaESalvaCertificato (IllnessCertificate.TipoStampa TipoStampa ) {
            // Returns string.Empty on success; every failure is left to propagate to btnOk_Click,
            // which shows it.
            IllnessCertificateData icd;

            if (this.CertificateFromXml != null)
                icd = this.CertificateFromXml;
            else {
                // Looks up the stored certificate for this patient and the typed protocol.
                icd = frmMain.DammiCertificatoDaProtocollo ( this.paziente, this.tbProtocollo.Text );

                // If no certificate is found, a new one is built from the form's worker fields.
                // DataInizio and DataRilascio are left at the default DateTime value.
                if (icd == null) {
                    icd = new IllnessCertificateData ();
                    icd.DataInizio = new DateTime ();
                    icd.DataRilascio = new DateTime ();
                    IllnessCertificate.Lavoratore l = new IllnessCertificate.Lavoratore ();
                    l.CodiceFiscale = this.tbLavoratoreCodFisc.Text;
                    l.Cognome = this.tbLavoratoreCognome.Text;
                    l.ComuneNascita = this.lLavoratoreNascitaLuogo.Text;
                    l.CodiceComuneNascita = this.paziente.CodiceComuneNascita;
                    l.DataNascita = this.dpLavoratoreDataNascita.Value;
                    l.Nome = this.tbLavoratoreNome.Text;
                    l.ProvinciaNascita = this.lLavoratoreNascitaProv.Text;
                    icd.Lavoratore = l;
                    // A language other than ITALIANO or TEDESCO leaves icd.Lingua at its default.
                    switch (this.paziente.Lingua) {
                    case Lingua.ITALIANO:
                        icd.Lingua = IllnessCertificate.Language.IT;
                        break;
                    case Lingua.TEDESCO:
                        icd.Lingua = IllnessCertificate.Language.DE;
                        break;
                    } 
                }
            }
            // Avviene l'invio, genero il messaggio
            icd.TipoStampa = TipoStampa;
            // The same "M" value is written as Subtype on the queue entry in
            // prepare_for_insert_certificate.
            icd.Sub_Type = "M";

            // Overwrites the end date of whichever certificate was chosen with the picker value.
            icd.DataFine = this.editPrognosiAl.Value;

            IllnessCertificate.Receipt r = new IllnessCertificate.Receipt();
            // The receipt id comes from the text box, so the typed protocol is used even when the
            // certificate was supplied from XML.
            r.IdCertificato = this.tbProtocollo.Text;

            icd.Receipt = r;

            IllnessCertificate.Medico medico = new IllnessCertificate.Medico();
            medico.CodiceAsl = this.lASL.Text;
            // Fiscal code and name come from the logged-in user, while ASL and region come from
            // the labels that LoadMedico filled from the same user.
            medico.CodiceFiscale = ( ( Beans.User ) Globals.User ).CodiceFiscale;
            medico.CodiceRegione = this.lCodRegione.Text;
            medico.Cognome = ( ( Beans.User ) Globals.User ).Cognome;
            medico.Nome = ( ( Beans.User ) Globals.User ).Nome;
            icd.Medico = medico;

            //invio mail
            CredenzialiManager _credenzialiManager = new CredenzialiManager ( Globals.Millewin );
            // When enabled, the mail dialog opens prefilled with the patient's email and mobile
            // number stored by LoadPaziente. An address is set on the certificate only if that
            // dialog returns OK.
            bool _send_email = _credenzialiManager.GetSogeiSendMail ();

            if (_send_email) {
                using (frmNetServiceGui f = new frmNetServiceGui (this._email_address, this._sms_number)) {
                    f.Owner = this;
                    f.ShowDialog ();
                    if (f.DialogResult == DialogResult.OK)
                        icd.MailAddress = f.email_address;
                }
            }
            // Ora invio tutto a Sogei o desktop o SISS.
            try {
                Beans.Commons.QueueEntry entry;
                // Outside SISS the serialized certificate is first persisted as a queue entry, and
                // the created entry is what gets dispatched.
                if (!frmMain.SissActive) {
                    using (INPSMgr app = new INPSMgr (this._cnnPostgresql)) {
                        entry = null;
                        entry = prepare_for_insert_certificate (this.paziente.IdMw.IdEsa, icd.Serialize ());
                        app.DispatchCertificate (entry, frmMain.CalledFromMedir, frmMain.LanvedorInstance);
                    }
                }
                else {
                    CertificatoMalattia cm = new CertificatoMalattia ();
                    bool dummy = false;
                    // The out flag reports success, and false is turned into an exception that
                    // reaches the user through btnOk_Click.
                    cm._send_data_to_siss (icd, ACTION_MODIFY, this.paziente.IdMw.IdEsa, Globals.Millewin, out dummy);
                    if (!dummy)
                        throw new Exception ("Rettifica del certificato non riuscita.");
                }
                return string.Empty;
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// //insert in DATACERT (o LACN_CERT per SISS)
        /// </summary>
        /// <param name="PatientId"></param>
        /// <param name="Data"></param>
        private Beans.Commons.QueueEntry prepare_for_insert_certificate (String PatientId, String Data) {
            // Builds a queue entry with record type "C", subtype "M" and status "N".
            // CertificateName holds the patient's IdEsa and Data holds the serialized certificate.
            // The entry returned by dao.Create is what the caller dispatches.
            try {
                using (QueueConsumerDao dao = new QueueConsumerDao (this._cnnPostgresql)) {
                    Beans.Commons.QueueEntry entry = new Beans.Commons.QueueEntry ();
                    entry.CertificateName = PatientId;
                    entry.RecordType = "C";
                    entry.Subtype = "M";
                    entry.Status = "N";
                    entry.Data = Data;
                    entry.UserIdMw = ( ( Beans.User ) Globals.User ).IdMw;
                    entry = dao.Create (entry);
                    return entry;
                }
            }
            catch (Exception ex) {
                // Only the stack trace is logged before rethrowing, so the message reaches the
                // user through the caller.
                logger.Error (ex.StackTrace);
                throw;
            }
        }


        /// <summary>
        /// ClearData runs first so the designer placeholder texts, such as "lASL", are blank before
        /// Shown fills in real values.
        /// </summary>
        private void frmRettificaINPS_Load ( object sender, System.EventArgs e ) {
            this.ClearData ();

            // From Mirapico, the patient is rebuilt from the supplied certificate so that later
            // steps use that certificate's worker.
            if ( this.certificateFromXml != null && this._calledFromMirapico) 
                this.paziente = AcnUtils.ImpostaPazienteFromCertificateData ( this.CertificateFromXml);
            

            // Paired with the call passing false in FormClosing. Errors are only logged so the
            // dialog still opens.
            try {
                using ( MilleDbStorage Cs_Prog = new MilleDbStorage ( this._cnnPostgresql ) )
                    Cs_Prog.ManageIdSincro ( this.paziente.IDTitolare.IdStr, string.Empty, true );
            }
            catch ( Exception ex ) {
                logger.Error ( ex );
            }
        }

        private void ClearData ( ) {
            // The prognosis end date defaults to today.
            DateTime today = DateTime.Today;

            this.lCognomeNome.Text = string.Empty;
            this.lCodRegione.Text = string.Empty;
            this.lASL.Text = string.Empty;

            this.tbLavoratoreCognome.Text = string.Empty;
            this.tbLavoratoreNome.Text = string.Empty;
            this.tbLavoratoreCodFisc.Text = string.Empty;

            this.lLavoratoreNascitaLuogo.Text = string.Empty;
            this.lLavoratoreNascitaProv.Text = string.Empty;

            this.tbProtocollo.Text = string.Empty;

            this.editPrognosiAl.Value = today;
            
        }

        string _sms_number = string.Empty;
        string _email_address = string.Empty;
        string _protocoll = string.Empty;
        private IllnessCertificateData certificateFromXml;

        private void LoadPaziente () {
            Beans.Paziente p;
            p = this.paziente;

            //Paziente
            this.tbLavoratoreCognome.Text = p.Cognome;
            this.tbLavoratoreNome.Text = p.Nome;
            this.tbLavoratoreCodFisc.Text = p.CodiceFiscale;

            // DataNascita is nullable; when it is null the picker keeps its current value.
            if ( p.DataNascita != null )
                this.dpLavoratoreDataNascita.Value = ( DateTime ) p.DataNascita;

            this.lLavoratoreNascitaLuogo.Text = p.ComuneNascita;
            this.lLavoratoreNascitaProv.Text = p.ProvinciaNascita;

            this.tbProtocollo.Text = this._protocoll;

            // Stored for the mail dialog opened in InviaESalvaCertificato.
            this._sms_number = p.Cellulare;
            this._email_address = p.Email;
        }

        private void LoadMedico () {
            this.lCognomeNome.Text = ( ( Beans.User ) Globals.User ).Cognome + " " + ( ( Beans.User ) Globals.User ).Nome;
            // Trim drops the joining space when surname or name is empty; for example an empty
            // surname with name "Anna" gives " Anna", which becomes "Anna".
            this.lCognomeNome.Text = this.lCognomeNome.Text.Trim ();

            this.lCodRegione.Text = ( ( Beans.User ) Globals.User ).CodiceRegione;
            this.lASL.Text = ( ( Beans.User ) Globals.User ).CodiceAsl;
        }

        private void frmRettificaINPS_Shown ( object sender, System.EventArgs e ) {

            // Patient data is loaded only when Millewin is installed; otherwise the worker fields
            // stay as ClearData left them.
            if ( Globals.MillewinInstalled ) {
                try {
                    this.LoadPaziente ();
                }
                catch ( Exception ex ) {
                    MessageBox.Show ( ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    this.Close ();
                }
            }

            this.LoadMedico ();

            this.EvidenziaCampiObbligatori ();
        }

        /// <summary>
        /// Reverses the ManageIdSincro call made in Load. Errors are only logged so closing is
        /// never blocked.
        /// </summary>
        private void frmRettificaINPS_FormClosing ( object sender, FormClosingEventArgs e ) {
            #region Assunzione canale Sanitario Paziente
            try {
                using ( MilleDbStorage Cs_Prog = new MilleDbStorage ( this._cnnPostgresql ) )
                    Cs_Prog.ManageIdSincro ( this.paziente.IDTitolare.IdStr, string.Empty, false );
            }
            catch ( Exception ex ) {
                logger.Error ( ex );
            }
            #endregion
        }
    }
}
