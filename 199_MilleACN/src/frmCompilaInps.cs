/*
 * Collects, checks and submits an illness certificate for one patient in one of four modes: new or
 * edit, rectify ("MODIFY"), cancel ("DELETE") or reprint ("SHOW"). The constructors set the mode
 * flags and, for an existing certificate, deserialize its XML into _cData. Load resets the fields,
 * fills the combos, may swap in a queued unsent certificate or CertificateFromXml, and sets the
 * sync flag; Shown then fills the patient, doctor, date limits and per-mode locks. The date
 * pickers and the prognosis-days spinner keep each other in step through two guard flags. OK
 * builds an IllnessCertificateData and sends it through the SISS branch when frmMain.SissActive,
 * otherwise it writes a queue row and dispatches it through INPSMgr; FormClosing clears the sync
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Elvetia.Millewin.Contract;
using MilleBridge;
using MilleBridge.Queue;
using MilleACN.SissTranslate;
using Utility;
using Beans;
using Beans.Commons;
using Beans.TrackingRecord.Service;
using Beans.TrackingRecord.Service.Operation;
using Beans.Beans;
using IllnessCertificate;
using DAO;
using MilleACN.Controls;

namespace MilleACN
{
    public partial class frmCompilaInps : Form
    {
        #region properties
        private static readonly ILog logger = LogManager.GetLogger("AcnDialog", "AcnDialog"); 
        /// <summary>
        /// Certificate being edited. It comes from the second constructor's XML, from a queued
        /// unsent entry, or from CertificateFromXml. LoadPaziente reads it when _bEdit is true, and
        /// ImpostaLimitiDatePrognosi reads its DataFine in rectify mode.
        /// </summary>
        private IllnessCertificateData _cData;
        /// <summary>
        /// Queue entry id. When it is set in plain edit mode (no rectify or cancel), OK updates
        /// that row instead of inserting a new one.
        /// </summary>
        private string _ID = string.Empty;
        /// <summary>
        /// Protocol number of an existing certificate. It is shown in lNumero and, for rectify and
        /// cancel, sent as Receipt.IdCertificato.
        /// </summary>
        private string _protocoll = string.Empty;
        /// <summary>
        /// True when the form starts from existing data: a non-empty sData, a requeued entry, or
        /// CertificateFromXml. LoadPaziente then fills the fields from _cData instead of from the
        /// patient record.
        /// </summary>
        private bool _bEdit;
        /// <summary>
        /// The next three mode flags are set only by the second constructor, each from one sAction
        /// string, so at most one of them is true.
        /// </summary>
        private bool _bRettifica;
        private bool _bAnnulla;
        private bool _bVisualizza;
        private const string ACTION_COMPILE = "COMPILE";
        /// <summary>
        /// Source of the settings read here: re-propose the last certificate, maximum prognosis
        /// days, and whether to ask for a mail address before sending.
        /// </summary>
        private CredenzialiManager cm;

        private IllnessCertificateData certificateFromXml = null;
        /// <summary>
        /// Must be assigned before Load runs. Load then uses it in place of any requeued entry,
        /// because it is applied after that entry.
        /// </summary>
        public IllnessCertificateData CertificateFromXml
        {
            get
            {
                return this.certificateFromXml;
            }

            set
            {
                this.certificateFromXml = value;
            }
        }

        private Paziente paziente = null;
        /// <summary>
        /// Write-only. Load and FormClosing read paziente.IDTitolare inside try blocks that only
        /// log failures, and LoadPaziente does nothing when it is null.
        /// </summary>
        public Paziente Paziente
        {
            set
            {
                this.paziente = value;
            }
        }

        private Utility.DBConnectionParams _cnnPostgresql;
        /// <summary>
        /// Null means no availability address. It is filled from _cData, from a domicile that
        /// differs from the residence, or by frmReperibilita, and reset to null by the delete
        /// button.
        /// </summary>
        private Reperibilita reperibilitaImpostata = null;
        /// <summary>
        /// Set while the date handlers write nupdGiorniPrognosi, so the spinner's handler does not
        /// move editPrognosiAl back in turn.
        /// </summary>
        private bool _bIgnoreEvent;
        /// <summary>
        /// Set while the spinner handler writes editPrognosiAl, so that picker's handler does not
        /// recompute the spinner it was driven by.
        /// </summary>
        private bool _bIgnoreEventP;
        /// <summary>
        /// Copied from the patient in LoadPaziente and offered as defaults in frmNetServiceGui.
        /// </summary>
        private string _sms_number = string.Empty;
        private string _email_address = string.Empty;

        #endregion properties

        #region constructors
        /// <summary>
        /// Constructor for a new certificate: _cData stays null and _bEdit stays false, so
        /// LoadPaziente fills the fields from the patient alone.
        /// </summary>
        public frmCompilaInps(Paziente vpaziente, Utility.DBConnectionParams Cnn)
        {
            cm = new CredenzialiManager(Globals.Millewin);

            InitializeComponent();
            this._cnnPostgresql = Cnn;        
            this.paziente = vpaziente;
            editDiagnosi.Focus();
        }

        /// <summary>
        /// Constructor for an existing certificate. An sAction other than the three strings checked
        /// below leaves every mode flag false, which gives plain editing of a queued entry
        /// identified by ID.
        /// </summary>
        public frmCompilaInps(string ID, Paziente vpaziente, string protocoll, string sData,
            Utility.DBConnectionParams Cnn, string sAction)
        {
            cm = new CredenzialiManager(Globals.Millewin);
            if (sAction == "MODIFY")
            {
                this._bRettifica = true;
            }

            if (sAction == "DELETE")
            {
                this._bAnnulla = true;
            }

            if (sAction == "SHOW")
            {
                this._bVisualizza = true;
            }
            InitializeComponent();

            this.paziente = vpaziente;
            this._protocoll = protocoll;
            this._ID = ID;
            this._cnnPostgresql = Cnn;
            // An empty sData counts as a new certificate even though the deserialization below
            // still runs.
            this._bEdit = (sData.Length > 0);
            XmlSerializer xmlSer = new XmlSerializer(typeof(IllnessCertificateData));
            using (StringReader reader = new StringReader(sData))
            {
                IllnessCertificateData cData = (IllnessCertificateData)xmlSer.Deserialize(reader);
                this._cData = cData;
            }

            // Only the button caption changes here; the flags themselves drive the rest of the
            // form's behaviour.
            if (_bRettifica)
            {
                this.btnOk.Text = "Rettifica Certificato";
            }
            else if (_bAnnulla)
            {
                this.btnOk.Text = "Annulla Certificato";
            }
            else if (_bVisualizza)
            {
                this.btnOk.Text = "Ristampa Certificato";
            }
            editDiagnosi.Focus();
        }
        #endregion constructors

        #region utility
        /// <summary>
        /// Runs before Shown, so _cData, _ID and paziente replaced here are what LoadPaziente sees
        /// later. ClearData goes first because its assignments fire the date handlers and reset the
        /// defaults (today and tomorrow).
        /// </summary>
        private void frmCompilaInps_Load(object sender, EventArgs e)
        {
            this.ClearData();
            // Under SISS the diagnosis text is capped at 100 characters instead of the 200 set in
            // the designer.
            if (frmMain.SissActive)
                this.editDiagnosi.MaxLength = 100;

            this.LoadComboAgevolazioni();
            this.LoadThreeStateCombo(cmbTrauma);
            this.LoadThreeStateCombo(cmbGiornataLavorata);

            #region ripropone ultimo certificato non inviato quando lanciato da remoto

            if (cm.GetSogeiRiproponiCertificato())
            {
                // A queued entry returned here replaces the certificate and its id. With _bEdit
                // true and _ID set, OK then updates that same row instead of creating another.
                QueueEntry queue = this.UltimoCertificatoNonInviato();
                if (queue != null)
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(IllnessCertificateData));
                    using (StringReader reader = new StringReader(queue.Data))
                    {
                        this._cData = (IllnessCertificateData)xmlSerializer.Deserialize(reader);
                    }
                    this._ID = queue.Id;
                    this._bEdit = true;
                }
            }

            #endregion ripropone ultimo certificato non inviato quando lanciato da remoto

            #region converte certificato ricevuta in entrata

            if (CertificateFromXml != null)
            {
                this._cData = CertificateFromXml;
                // The patient is rebuilt from the incoming certificate, so the caller's Paziente
                // value is discarded. _ID is not touched.
                this.paziente = AcnUtils.ImpostaPazienteFromCertificateData(this._cData);
                this._bEdit = true;
            }


            #endregion converte certificato ricevuta in entrata

            #region Set sendu status


            try
            {

                using (MilleDbStorage mDbStorage = new MilleDbStorage(this._cnnPostgresql))
                {
                    // Opened with true here and matched by a call with false in FormClosing. A
                    // failure is only logged and does not stop the form from opening.
                    mDbStorage.ManageIdSincro(this.paziente.IDTitolare.IdStr, string.Empty, true);
                }

            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }

            #endregion Set sendu status


        }

        /// <summary>
        /// Looks up today's most recently updated queue entry of record type "I" for this patient.
        /// Returns it only when its status is neither "C" nor "S"; an empty result or any other
        /// status gives null.
        /// </summary>
        private QueueEntry UltimoCertificatoNonInviato()
        {
            using (QueueConsumerDao dImb = new QueueConsumerDao(this._cnnPostgresql))
            {
                QueueEntry ret = null;

                List<string> ExcludedIDs = new List<string>();
                List<string> States = new List<string>();
                States.Add("C");
                List<string> destinationIDs = new List<string>();
                destinationIDs.Add(this.paziente.IdMw.IdEsa);
                List<string> recordType = new List<string>();
                recordType.Add("I");
                List<string> sortColumns = new List<string>();
                // The list is sorted by date_Upd descending, so element 0 is the latest update.
                sortColumns.Add("date_Upd desc");
                List<DateTime> deliveryParams = new List<DateTime>();
                // Both delivery date entries are today's date.
                deliveryParams.Add(DateTime.Today);
                deliveryParams.Add(DateTime.Today);

                List<QueueEntry> imbList = dImb.Get(
                    null,
                    ExcludedIDs,
                    States,
                    null,
                    destinationIDs,
                    sortColumns,
                    deliveryParams,
                    recordType
                    );
                if (imbList.Count > 0 && imbList[0].Status != "C" && imbList[0].Status != "S")
                    ret = imbList[0];
                return ret;
            }
        }

        private void ImpostaLimitiDataRilascio()
        {
            // In rectify, cancel and reprint modes the stored release date is left unbounded, so
            // an older date stays valid in the picker.
            if (dpDataRilascio.Value == DateTime.MinValue || _bRettifica || _bAnnulla || _bVisualizza)
                return;
            /*
             * assunto che la data di rilascio default sia quella di apertura del 
             * programma, si imposta la data di rilascio minima a ieri
             * */
            dpDataRilascio.MinDate = DateTime.Today.AddDays(-1);
            // The release date is then held to yesterday or today; for example, opened on day 10,
            // only days 9 and 10 can be picked.
            dpDataRilascio.MaxDate = DateTime.Today;
        }

        private void ImpostaLimitiDatePrognosi()
        {
            // Called from Shown and from every release-date change outside the three
            // existing-certificate modes.
            if (dpDataRilascio.Value == DateTime.MinValue)
                return;
            /*
             * data di rilascio determina i limiti massimi delle date di prognosi.
             * Questa chiamata viene effettuata:
             * - a atto dell'evento di cambio data di rilascio
             * - come iniziale, al caricamento 
             * */
            editPrognosiAl.MinDate = dpDataRilascio.Value;
            editAmmalatoDal.MaxDate = dpDataRilascio.Value;
            // The minimum day count covers start through release date inclusive: start on day 8
            // and release on day 10 give a difference of 2, so the minimum is 3.
            nupdGiorniPrognosi.Minimum = Convert.ToDecimal(GenericUtils.DayDiff(editAmmalatoDal.Value,
                                                                            editPrognosiAl.MinDate) + 1);
            if (_bRettifica)
            {
                editPrognosiAl.MaxDate = this._cData.DataFine;//le rettifiche saranno fatte aggiungendo giorni. 
                //Eliminando giorni, oltre a far perdere il senso al rettificare 
                //verrebbero segnalati in INPS come "Festivi" quelli eliminati
                
            }
        }

        /// <summary>
        /// Rectify highlights only the end date because DisabilitaCampiPerRettifica leaves no other
        /// required field editable.
        /// </summary>
        private void EvidenziaCampiObbligatori()
        {
            if (_bAnnulla || _bVisualizza)
                return;

            Color evidenzaColor = Color.Aquamarine;

            if (_bRettifica)
            {
                this.editPrognosiAl.BackColor = evidenzaColor;
            }
            else
            {
                this.editAmmalatoDal.BackColor = evidenzaColor;
                this.editPrognosiAl.BackColor = evidenzaColor;
                this.editDiagnosi.BackColor = evidenzaColor;
                this.tbLavoratoreCognome.BackColor = evidenzaColor;
                this.tbLavoratoreNome.BackColor = evidenzaColor;
                this.tbLavoratoreCodFisc.BackColor = evidenzaColor;
                this.dpLavoratoreDataNascita.BackColor = evidenzaColor;
                this.lLavoratoreNascitaLuogo.BackColor = evidenzaColor;
                this.lLavoratoreNascitaProv.BackColor = evidenzaColor;
                this.tbLavoratoreDomIndirizzo.BackColor = evidenzaColor;
                this.cmbLavoratoreDomCap.BackColor = evidenzaColor;
                this.lLavoratoreDomComune.BackColor = evidenzaColor;
                this.lLavoratoreDomProv.BackColor = evidenzaColor;
            }
        }

        /// <summary>
        /// Cancel and reprint lock the same controls. OK and Close stay active, so the user can
        /// only submit the stored certificate or leave.
        /// </summary>
        private void DisabilitaCampiPerAnnulla()
        {
            this.gbProtocollo.Enabled = false;
            this.gbDatiMedico.Enabled = false;
            this.gbDiagnosi.Enabled = false;
            this.gbDatiPrognosi.Enabled = false;
            this.gbLavAnag.Enabled = false;
            this.gbResidenza.Enabled = false;
            this.btnAddReperibilita.Enabled = false;
            this.btnDeleteReperibilita.Enabled = false;
            this.chkRecapitoTelefonico.Enabled = false;
        }
        private void DisabilitaCampiPerVisualizza()
        {
            this.gbProtocollo.Enabled = false;
            this.gbDatiMedico.Enabled = false;
            this.gbDiagnosi.Enabled = false;
            this.gbDatiPrognosi.Enabled = false;
            this.gbLavAnag.Enabled = false;
            this.gbResidenza.Enabled = false;
            this.btnAddReperibilita.Enabled = false;
            this.btnDeleteReperibilita.Enabled = false;
            this.chkRecapitoTelefonico.Enabled = false;
        }
        /// <summary>
        /// In rectify mode only the prognosis end date and the phone checkbox stay editable. The
        /// release date is locked through gbProtocollo, and the day spinner is disabled, so the
        /// span changes only through the end date.
        /// </summary>
        private void DisabilitaCampiPerRettifica()
        {
            this.gbProtocollo.Enabled = false;
            this.gbDatiMedico.Enabled = false;
            this.gbDiagnosi.Enabled = false;
            this.editAmmalatoDal.Enabled = false;
            this.nupdGiorniPrognosi.Enabled = false;
            this.rbInizio.Enabled = false;
            this.rbRicaduta.Enabled = false;
            this.rbContinuazione.Enabled = false;
            this.rbDomiciliare.Enabled = false;
            this.rbAmbulatoriale.Enabled = false;
            this.gbLavAnag.Enabled = false;
            this.gbResidenza.Enabled = false;
            this.btnAddReperibilita.Enabled = false;
            this.btnDeleteReperibilita.Enabled = false;

            this.cmbAgevolazioni.Enabled = false;
            this.cmbGiornataLavorata.Enabled = false;
            this.cmbTrauma.Enabled = false;
        }

        /// <summary>
        /// Called with the inverse of Globals.MillewinInstalled: when it is installed, name,
        /// surname and birth date are locked and the birth-place search is hidden.
        /// </summary>
        private void AbilitaCampi(bool abilita)
        {
            tbLavoratoreCognome.Enabled = abilita;
            tbLavoratoreNome.Enabled = abilita;
            dpLavoratoreDataNascita.Enabled = abilita;
            btnLavCercaComune.Visible = abilita;
        }
        private void LoadMedico()
        {
            // Trim drops the joining space when either the surname or the first name is empty.
            this.lCognomeNome.Text = (Globals.User.Cognome + ' '
                + Globals.User.Nome).Trim();
            this.lCodRegione.Text = Globals.User.CodiceRegione;
            this.lASL.Text = Globals.User.CodiceAsl;
        }

        /// <summary>
        /// Called from Shown after Load. Fields are filled from _cData when _bEdit is true,
        /// otherwise from the patient record. Every text and picker assignment here can fire a
        /// handler that clamps dates or reruns ButtonEnable.
        /// </summary>
        private void LoadPaziente()
        {
            
            if (this.paziente == null)
                return;

            // Defaults for a new certificate; edit mode overwrites them further down.
            this.lblReperibilita.Text = "Nessuna Reperibilità impostata";
            this.rbRuoloSSN.Checked = true;

            if (!_bEdit)
            {
                #region aggiorna tabella ALERIND se la vecchia residenza è diversa dalla nuova
                // New certificates only: the stored residence and domicile civic numbers are
                // compared with the patient's. Any difference, or a missing row, opens
                // frmSalvaNuovoIndirizzo modally before the form is filled.
                using (MilleDbStorage m = new MilleDbStorage(this._cnnPostgresql))
                {
                    bool UpdateALERIND_RES = false;
                    bool UpdateALERIND_DOM = false;
                    string alerindRegion = string.Empty;
                    // Single quotes are doubled because the codes are inserted into SQL string
                    // literals.
                    string codicePaziente = (this.paziente.IdMw.IdStr ?? string.Empty).Replace("'", "''");
                    string codiceTitolare = (paziente.IDTitolare.IdStr ?? string.Empty).Replace("'", "''");

                    alerindRegion = m.ScalarExecute(
                                                "SELECT resid_civico FROM nos_002 WHERE " +
                                                "codice = '" + codicePaziente + "' and pa_medi = '" + codiceTitolare + "'"
                                            )?.ToString();

                    // A null result, whether no row or a null column, counts as a changed address.
                    if (alerindRegion == null || !alerindRegion.Equals(
                        this.paziente.Residenza.Numero))
                        UpdateALERIND_RES = true;
                    else
                        UpdateALERIND_RES = false;

                    alerindRegion = m.ScalarExecute(
                                                "SELECT domi_civico FROM nos_002 WHERE " +
                                                "codice = '" + codicePaziente + "' and pa_medi = '" + codiceTitolare + "'"
                                            )?.ToString();
                    if (alerindRegion == null || !alerindRegion.Equals(
                        this.paziente.Domicilio.Numero))
                        UpdateALERIND_DOM = true;
                    else
                        UpdateALERIND_DOM = false;

                    if (UpdateALERIND_DOM || UpdateALERIND_RES)
                    {
                        frmSalvaNuovoIndirizzo generateMailForm= new frmSalvaNuovoIndirizzo(this._cnnPostgresql,
                            UpdateALERIND_RES, UpdateALERIND_DOM, paziente, Globals.User);
                            generateMailForm.ShowDialog();
                    }
                }
                #endregion
            }

            this.tbLavoratoreCognome.Text = this.paziente.Cognome;
            this.tbLavoratoreNome.Text = this.paziente.Nome;

            this.tbLavoratoreCodFisc.Text = "X"; //used to hit TextChanged Event to enable btnOk
            this.tbLavoratoreCodFisc.Text = _bEdit ? this._cData.Lavoratore.CodiceFiscale : this.paziente.CodiceFiscale;
            // With no birth date the picker keeps whatever value it already had.
            if (this.paziente.DataNascita != null)
                this.dpLavoratoreDataNascita.Value = (DateTime)this.paziente.DataNascita;
            this.lLavoratoreNascitaLuogo.Text = this.paziente.ComuneNascita;
            this.lLavoratoreNascitaProv.Text = this.paziente.ProvinciaNascita;
            if (this._bEdit)
            {
                this.tbLavoratoreDomIndirizzo.Text = this._cData.Residenza.Via;
                this.tbLavoratoreDomCivico.Text = this._cData.Residenza.NCivico;
            }
            else
            {
                this.tbLavoratoreDomIndirizzo.Text = this.paziente.Residenza.Via;
                // An empty house number is sent as "SNC".
                this.tbLavoratoreDomCivico.Text = string.IsNullOrEmpty(this.paziente.Residenza.Numero) ? "SNC" : this.paziente.Residenza.Numero;
            }
            this.lLavoratoreDomComune.Text = this._bEdit ? this._cData.Residenza.Comune : this.paziente.Residenza.Comune.Nome;

            // The CAP list is filled only when a municipality is known. The lookup uses the
            // upper-cased name.
            if (this.lLavoratoreDomComune.Text != null &&
                !string.IsNullOrEmpty(this.lLavoratoreDomComune.Text.ToString()))
            {
                using (CapManager cap = new CapManager(this._cnnPostgresql))
                {
                    foreach (Cap c in cap.GetCapList(this.lLavoratoreDomComune.Text.ToUpper()))
                    {
                        this.cmbLavoratoreDomCap.Items.Add(c.Id);
                    }
                }
            }
            // Setting Text to a listed CAP selects it. An unlisted value leaves SelectedIndex at
            // -1, which ButtonEnable treats as a missing CAP.
            this.cmbLavoratoreDomCap.Text = this._bEdit ? this._cData.Residenza.Cap : this.paziente.Residenza.Cap;
            //se viene aperto in modifica e il cap non è presente lo aggiunge.
            if (_bEdit)
            {
                // In edit mode a stored CAP that is missing from the list is added and selected,
                // so the saved certificate can still enable OK.
                if (!cmbLavoratoreDomCap.Items.Contains(cmbLavoratoreDomCap.Text))
                {
                    cmbLavoratoreDomCap.Items.Add(cmbLavoratoreDomCap.Text);
                    cmbLavoratoreDomCap.SelectedIndex = cmbLavoratoreDomCap.Items.Count - 1;
                }
            }
            else
            {
                // For a new certificate an unlisted CAP is blanked, and OK stays disabled until
                // the user picks one.
                if (this.cmbLavoratoreDomCap.SelectedIndex == -1)
                    this.cmbLavoratoreDomCap.Text = string.Empty;
            }
            this.lLavoratoreDomProv.Text = this._bEdit ? this._cData.Residenza.Provincia : this.paziente.Residenza.Provincia;
            this.lLavoratoreDomCodCatastale.Text = this._bEdit ?
                this._cData.Residenza.CodiceCatastale : this.paziente.Residenza.Comune.CodiceCatastale;

            // Defaults that apply whenever the edit branch below does not overwrite them.
            rbInizio.Checked = true;
            rbAmbulatoriale.Checked = true;

            if (this._bEdit)
            {
                this.rbInizio.Checked = this._cData.TipoCertificato == TipoCertificato.Inizio;
                this.rbContinuazione.Checked = this._cData.TipoCertificato == TipoCertificato.Continuazione;
                this.rbRicaduta.Checked = this._cData.TipoCertificato == TipoCertificato.Ricaduta;
                this.rbAmbulatoriale.Checked = this._cData.TipoVisita == TipoVisita.Ambulatoriale;
                this.rbDomiciliare.Checked = this._cData.TipoVisita == TipoVisita.Domiciliare;
                // Each assignment runs its ValueChanged handler. The start date is therefore
                // clamped against the end date ClearData left (tomorrow) and against today before
                // the stored end is applied.
                this.editAmmalatoDal.Value = this._cData.DataInizio;
                this.editPrognosiAl.Value = this._cData.DataFine;


                // Set after the prognosis dates; outside rectify, cancel and reprint its handler
                // reapplies the date limits.
                this.dpDataRilascio.Value = this._cData.DataRilascio;
                // Inclusive count: a start on day 3 and an end on day 7 give 7 - 3 + 1 = 5 days.
                this.nupdGiorniPrognosi.Value = Convert.ToDecimal(GenericUtils.DayDiff(editAmmalatoDal.Value,
                                                                                editPrognosiAl.Value) + 1);
                this.lCodNosologico.Text = this._cData.CodiceDiagnosi;
                this.editDiagnosi.Text = this._cData.NoteDiagnosi;
                // Trauma and GiornataLavorata hold the combo keys "", "true" or "false" from
                // LoadThreeStateCombo.
                if (this._cData.Trauma != null)
                    this.cmbTrauma.SelectedValue = this._cData.Trauma;
                if (this._cData.GiornataLavorata != null)
                    this.cmbGiornataLavorata.SelectedValue = this._cData.GiornataLavorata;
                this.rbRuoloSSN.Checked = this._cData.Ruolo == Ruolo.SSN;
                this.rbRuoloPrivato.Checked = this._cData.Ruolo == Ruolo.Privato;
                if (this._cData.Reperibilita != null)
                {
                    if (this._cData.Reperibilita.Indirizzo != null)
                    {
                        // A stored availability is kept only when at least one of its address
                        // fields is non-empty.
                        if (!string.IsNullOrEmpty(this._cData.Reperibilita.Indirizzo.Cap) ||
                        !string.IsNullOrEmpty(this._cData.Reperibilita.Indirizzo.CodiceCatastale) ||
                        !string.IsNullOrEmpty(this._cData.Reperibilita.Indirizzo.Comune) ||
                        !string.IsNullOrEmpty(this._cData.Reperibilita.Indirizzo.NCivico) ||
                        !string.IsNullOrEmpty(this._cData.Reperibilita.Indirizzo.Provincia) ||
                        !string.IsNullOrEmpty(this._cData.Reperibilita.Indirizzo.Via))
                        {
                            this.reperibilitaImpostata = new Reperibilita();
                            this.reperibilitaImpostata = this._cData.Reperibilita;
                            this.ImpostaTestoReperibilita();
                        }
                    }
                }
                // Agevolazioni enum values are the keys bound in LoadComboAgevolazioni.
                this.cmbAgevolazioni.SelectedValue = this._cData.Agevolazioni;

                if (this._bRettifica || this._bAnnulla || this._bVisualizza)
                {
                    this.lNumero.Text = this._protocoll;
                    if (this._bRettifica)
                    {
                        // Rectify starts the end date at today. ImpostaLimitiDatePrognosi, which
                        // runs later in Shown, then caps it at the stored end.
                        this.editPrognosiAl.Value = DateTime.Today;
                    }
                }
            }
            else
            {
                //Setto i valori predefiniti del nuovo certificato
                if (
                   (!string.IsNullOrEmpty(this.paziente.Domicilio.Via) &&
                   this.paziente.Domicilio.Via != this.paziente.Residenza.Via)
                   ||
                   (!string.IsNullOrEmpty(this.paziente.Domicilio.Numero) &&
                   this.paziente.Domicilio.Numero != this.paziente.Residenza.Numero)
                   )
                {
                    // A domicile whose street or number differs from the residence becomes the
                    // default availability address for a new certificate.
                    this.reperibilitaImpostata = new Reperibilita();
                    this.reperibilitaImpostata.Indirizzo = new Indirizzo_IC();
                    this.reperibilitaImpostata.Indirizzo.Via = this.paziente.Domicilio.Via;
                    // "SNC" is used only when there is a street but no house number; with neither,
                    // the number stays empty.
                    this.reperibilitaImpostata.Indirizzo.NCivico = string.IsNullOrEmpty(this.paziente.Domicilio.Numero) 
                        && !string.IsNullOrEmpty(this.paziente.Domicilio.Via) ? "SNC" : this.paziente.Domicilio.Numero;
                    this.reperibilitaImpostata.Indirizzo.Comune = this.paziente.Domicilio.Comune.Nome;
                    this.reperibilitaImpostata.Indirizzo.Cap = this.paziente.Domicilio.Cap;
                    if (!string.IsNullOrEmpty(this.reperibilitaImpostata.Indirizzo.Comune))
                    {
                        //non inserire CAPS non validi nella REPERIBILITA ACN
                        using (CapManager cap = new CapManager(this._cnnPostgresql))
                        {
                            if (!cap.CapIsValid(this.reperibilitaImpostata.Indirizzo.Comune.ToUpper(),
                                this.reperibilitaImpostata.Indirizzo.Cap))
                                this.reperibilitaImpostata.Indirizzo.Cap = string.Empty;
                        }
                    }
                    this.reperibilitaImpostata.Indirizzo.Provincia = this.paziente.Domicilio.Provincia;
                    this.reperibilitaImpostata.Indirizzo.CodiceCatastale = this.paziente.Domicilio.Comune.CodiceCatastale;
                    this.ImpostaTestoReperibilita();
                }
            }

            this._sms_number = this.paziente.Cellulare;
            this._email_address = this.paziente.Email;

            // Runs after the availability address is settled, because the button needs that
            // address to be complete.
            this.abilitaUsaDomicilio();
            // The mobile number is preferred. The landline is used only when the mobile is null,
            // not when it is empty.
            this.tbRecapitoTelefonico.Text = this.paziente.Cellulare ?? this.paziente.Telefono;
            
        }
        /// <summary>
        /// Shows "Usa Domicilio" only when some residence field is empty and the availability
        /// address has street, municipality, province and CAP. It is evaluated only from
        /// LoadPaziente.
        /// </summary>
        private void abilitaUsaDomicilio()
        {
            bool _visible = false;
            if (string.IsNullOrEmpty(tbLavoratoreDomIndirizzo.Text) ||
                string.IsNullOrEmpty(lLavoratoreDomComune.Text) ||
                string.IsNullOrEmpty(lLavoratoreDomProv.Text) ||
                string.IsNullOrEmpty(cmbLavoratoreDomCap.Text)
                )
            {
                if(
                reperibilitaImpostata != null &&
                !string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Via) &&
                !string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Comune) &&
                !string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Provincia) &&
                !string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Cap)
                )
                {
                    _visible = true;
                }
            }
            btnUsaDomicilio.Visible = _visible;
            return;
        }
        /// <summary>
        /// Builds the availability label with the optional surname line first, then street and
        /// number, CAP and municipality, and province, followed by the cadastral code in brackets
        /// when one is present.
        /// </summary>
        private void ImpostaTestoReperibilita()
        {
            lblReperibilita.Text = reperibilitaImpostata.Cognome +
                                    (string.IsNullOrEmpty(reperibilitaImpostata.Cognome) ? string.Empty : System.Environment.NewLine) +
                                    reperibilitaImpostata.Indirizzo.Via + " " + reperibilitaImpostata.Indirizzo.NCivico +
                                    Environment.NewLine + reperibilitaImpostata.Indirizzo.Cap + " " + reperibilitaImpostata.Indirizzo.Comune +
                                    Environment.NewLine + reperibilitaImpostata.Indirizzo.Provincia;
            if (!string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.CodiceCatastale))
                lblReperibilita.Text += " (" + reperibilitaImpostata.Indirizzo.CodiceCatastale + ")";
        }
        /// <summary>
        /// Resets the fields. Start today and end tomorrow give a default span of 2 days, and
        /// clearing the fiscal code runs ButtonEnable, which disables OK.
        /// </summary>
        private void ClearData()
        {
            DateTime now = DateTime.Today;
            this.lNumero.Text = string.Empty;
            this.dpDataRilascio.Value = now;
            this.lCognomeNome.Text = string.Empty;
            this.lCodRegione.Text = string.Empty;
            this.lASL.Text = string.Empty;
            DateTime tomorrow = now.AddDays(1);
            this.editAmmalatoDal.Value = now;
            this.editPrognosiAl.Value = tomorrow;
            this.lCodNosologico.Text = string.Empty;
            this.editDiagnosi.Text = string.Empty;
            this.tbLavoratoreCognome.Text = string.Empty;
            this.tbLavoratoreNome.Text = string.Empty;
            this.tbLavoratoreCodFisc.Text = string.Empty;
            this.lLavoratoreNascitaLuogo.Text = string.Empty;
            this.lLavoratoreNascitaProv.Text = string.Empty;
            this.tbLavoratoreDomIndirizzo.Text = string.Empty;
            this.lLavoratoreDomComune.Text = string.Empty;
            this.cmbLavoratoreDomCap.Items.Clear();
            this.cmbLavoratoreDomCap.Text = string.Empty;
            this.lLavoratoreDomProv.Text = string.Empty;
            this.lLavoratoreDomCodCatastale.Text = string.Empty;
        }
        #endregion utility

        #region buttons click

        /// <summary>
        /// Asks for confirmation when the day count exceeds the configured maximum; for example,
        /// with a maximum of 30, a value of 31 prompts. Answering No makes OK stop.
        /// </summary>
        private bool _bCheckLunghezzaPrognosi()
        {
            int MaxGGPrognosi = cm.GetSogeiMaxGGPrognosi();
            if (nupdGiorniPrognosi.Value > MaxGGPrognosi)
            {
                return (MessageBox.Show(
                    "Stai inviando un certificato con prognosi maggiore di "
                    + MaxGGPrognosi + " giorni. Confermi?", "Avviso",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
            }
            return true;
        }

        /// <summary>
        /// The order of steps is length check, field validation, a title suffix, print-type choice,
        /// then reprint or send. Every early return leaves the form open for correction.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string sCursorText;
            string sCurrentText;
            if (!this._bVisualizza)
            {
                if (!_bCheckLunghezzaPrognosi())
                    return;
            }
            bool ReperibilitaOK = true;
            // Field validation is skipped for cancel and reprint, which resend stored data with
            // locked fields.
            if (!_bAnnulla && !_bVisualizza)
            {
                if (reperibilitaImpostata != null)
                {
                    // Street and CAP must be given together; with either present the municipality
                    // is also required, and under SISS a surname as well.
                    if (string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Via) && !string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Cap))
                        ReperibilitaOK = false;
                    if (!string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Via) && string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Cap))
                        ReperibilitaOK = false;
                    if (ReperibilitaOK && string.IsNullOrEmpty(reperibilitaImpostata.Indirizzo.Comune))
                        ReperibilitaOK = false;
                    if (frmMain.SissActive)
                    {
                        if (ReperibilitaOK && string.IsNullOrEmpty(reperibilitaImpostata.Cognome))
                            ReperibilitaOK = false;
                    }

                    //la piattaforma non accetta certe lettere.
                    if (!string.IsNullOrEmpty(reperibilitaImpostata.Cognome) &&
                        reperibilitaImpostata.Cognome.Contains("-"))
                    {
                        MessageBox.Show("Carattere non valido nel nominativo della reperibilità: "
                            + reperibilitaImpostata.Cognome + Environment.NewLine +
                            "Correggere il dato per procedere all'invio.",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    //per la piattaforma il NCivico non deve superare i 15 caratteri.
                    if (reperibilitaImpostata?.Indirizzo?.NCivico.Length > 15)
                    {
                        MessageBox.Show("Il numero civico della reperibilità non può superare i 15 caratteri." +
                            Environment.NewLine + "Correggere il dato per procedere all'invio.",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (!ReperibilitaOK)
                {
                    MessageBox.Show("I dati di reperibilità non sono completi." + Environment.NewLine +
                        "Impostarli tramite il pulsante 'Aggiungi Reperibilità'.",
                        "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //per la piattaforma il NCivico non deve superare i 15 caratteri.
                if (tbLavoratoreDomCivico.Text.Length > 15)
                {
                    MessageBox.Show("Il numero civico del domicilio non può superare i 15 caratteri." +
                            Environment.NewLine + "Correggere il dato per procedere all'invio'.",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The phone number is checked only when the checkbox is ticked and the box is not
                // blank.
                if(chkRecapitoTelefonico.Checked && !string.IsNullOrWhiteSpace(tbRecapitoTelefonico.Text))
                {
                    if (!tbRecapitoTelefonico.Text.IsValid(Tools.ContactAddressType.Mobile, out string message, out string regex_example))
                    {
                        MessageBox.Show("Errore di validazione sul recapito telefonico:" 
                            + Environment.NewLine + message.ToLower());
                        return;
                    }
                }
            }
            if (_bRettifica)
            {
                sCursorText = " - Servizi INPS: Rettifica certificato di malattia in corso...";
            }
            else if (_bAnnulla)
            {
                sCursorText = " - Servizi INPS: Annullamento certificato di malattia in corso...";
            }
            else if (_bVisualizza)
            {
                sCursorText = " - Servizi INPS: Ristampa certificato di malattia in corso...";
            }
            else
            {
                sCursorText = " - Servizi INPS: Invio certificato di malattia in corso...";
            }

            // The original title is saved so the catch branch can remove the progress suffix after
            // a failure.
            sCurrentText = this.Text;
            this.Text += sCursorText;

            IllnessCertificate.TipoStampa TipoStampa = 0;
            // The print type is chosen for every mode except cancel and except under SISS, where
            // it stays 0. Closing the chooser with no choice aborts.
            if (!_bAnnulla && !frmMain.SissActive)
            {
                object oTipoStampa = AcnUtils.GetTipoStampa(this);
                if (oTipoStampa == null)
                    return;

                TipoStampa = (IllnessCertificate.TipoStampa)oTipoStampa;
            }
            try
            {
                if (_bVisualizza)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Reprint opens the file path returned by rePrint_PDF with the shell and
                    // closes the form without sending anything.
                    System.Diagnostics.Process.Start(AcnUtils.rePrint_PDF(TipoStampa, this._cData));
                    this.Close();
                }
                else
                {
                    // Disabled while sending so a second click cannot submit twice; finally
                    // re-enables it. The form closes only when the send reports success.
                    btnOk.Enabled = false;
                    if(InviaESalvaCertificato(TipoStampa))
                        this.Close();
                }
            }
            catch (Exception eX)
            {
                this.Text = sCurrentText;
                MessageBox.Show(eX.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                btnOk.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the certificate from the form fields, then either sends it to the regional system
        /// or queues and dispatches it. Returns the dispatch result, or the result of the regional
        /// send.
        /// </summary>
        private bool InviaESalvaCertificato(IllnessCertificate.TipoStampa TipoStampa)
        {
            using (IllnessCertificate.IllnessCertificateData cd = new IllnessCertificate.IllnessCertificateData())
            {
                this.Cursor = Cursors.WaitCursor;
                // Sub_Type is "I" for new, "M" for rectify and "D" for cancel, and matches the
                // queue Subtype set in _insert_certificate.
                if (!_bAnnulla) cd.TipoStampa = TipoStampa;
                cd.Sub_Type = "I";
                if (_bRettifica)
                {
                    cd.Sub_Type = "M";
                }
                if (_bAnnulla)
                {
                    cd.Sub_Type = "D";
                }
                cd.CodiceDiagnosi = this.lCodNosologico.Text;
                cd.DataFine = this.editPrognosiAl.Value;
                IllnessCertificate.Lavoratore lavoratore = new IllnessCertificate.Lavoratore();
                lavoratore.CodiceFiscale = tbLavoratoreCodFisc.Text;
                lavoratore.Cognome = tbLavoratoreCognome.Text;
                lavoratore.ComuneNascita = lLavoratoreNascitaLuogo.Text;
                // The birth municipality code comes from the patient record, while name, place and
                // province come from the form.
                lavoratore.CodiceComuneNascita = this.paziente.CodiceComuneNascita;
                
                lavoratore.DataNascita = dpLavoratoreDataNascita.Value;
                lavoratore.Nome = tbLavoratoreNome.Text;
                lavoratore.ProvinciaNascita = lLavoratoreNascitaProv.Text;
                // Any value other than Sesso.Maschio is sent as "F".
                lavoratore.Sesso = this.paziente.Sesso == Sesso.Maschio ? "M" : "F";
                cd.Lavoratore = lavoratore;
                cd.Luogo = "";
                IllnessCertificate.Medico medico = new IllnessCertificate.Medico();
                medico.CodiceAsl = this.lASL.Text;
                medico.CodiceFiscale = Globals.User.CodiceFiscale;
                medico.CodiceRegione = this.lCodRegione.Text;
                medico.Cognome = Globals.User.Cognome;
                medico.Nome = Globals.User.Nome;
                cd.Medico = medico;
                cd.DataInizio = this.editAmmalatoDal.Value;
                cd.DataRilascio = this.dpDataRilascio.Value;
                cd.NoteDiagnosi = this.editDiagnosi.Text;
                cd.Agevolazioni = (IllnessCertificate.Agevolazioni)this.cmbAgevolazioni.SelectedValue;
                // SelectedValue is the bound key, so these two fields carry "", "true" or "false".
                cd.Trauma = this.cmbTrauma.SelectedValue.ToString();
                cd.GiornataLavorata = this.cmbGiornataLavorata.SelectedValue.ToString();
                cd.Ruolo = this.rbRuoloSSN.Checked ? IllnessCertificate.Ruolo.SSN : IllnessCertificate.Ruolo.Privato;
                if (this.reperibilitaImpostata != null)
                    cd.Reperibilita = this.reperibilitaImpostata;
                Indirizzo_IC ricovero = new Indirizzo_IC();
                ricovero.Cap = cmbLavoratoreDomCap.Text;
                ricovero.CodiceCatastale = lLavoratoreDomCodCatastale.Text;
                ricovero.Comune = lLavoratoreDomComune.Text;
                ricovero.Provincia = lLavoratoreDomProv.Text;
                ricovero.Via = tbLavoratoreDomIndirizzo.Text;
                // The phone number is appended to the street, for example "Via N (Tel. ...)",
                // because the residence block is where the certificate carries it.
                if (chkRecapitoTelefonico.Checked && !string.IsNullOrEmpty(tbRecapitoTelefonico.Text))
                {
                    ricovero.Via += " (Tel. " + tbRecapitoTelefonico.Text + ")";
                }
                ricovero.NCivico = tbLavoratoreDomCivico.Text;
                cd.Residenza = ricovero;

                // With no radio checked the certificate keeps its own default for that field.
                if (rbAmbulatoriale.Checked)
                    cd.TipoVisita = IllnessCertificate.TipoVisita.Ambulatoriale;
                if (rbDomiciliare.Checked)
                    cd.TipoVisita = IllnessCertificate.TipoVisita.Domiciliare;

                if (rbInizio.Checked)
                    cd.TipoCertificato = IllnessCertificate.TipoCertificato.Inizio;
                if (rbContinuazione.Checked)
                    cd.TipoCertificato = IllnessCertificate.TipoCertificato.Continuazione;
                if (rbRicaduta.Checked)
                    cd.TipoCertificato = IllnessCertificate.TipoCertificato.Ricaduta;

                // Rectify and cancel refer to the existing certificate through its protocol
                // number.
                if (_bRettifica || _bAnnulla)
                {
                    IllnessCertificate.Receipt rec = new IllnessCertificate.Receipt();
                    rec.IdCertificato = this._protocoll;
                    cd.Receipt = rec;
                }

                // Only Italian and English are mapped; any other language leaves cd.Lingua at its
                // default.
                switch (this.paziente.Lingua)
                {
                    case Lingua.Italiano:
                        cd.Lingua = IllnessCertificate.Language.ITALIAN;
                        break;

                    case Lingua.Inglese:
                        cd.Lingua = IllnessCertificate.Language.INGLESE;
                        break;
                }

                #region NetService
                // The optional mail dialog sets only the email address; its result other than OK
                // leaves MailAddress unset.
                if (cm.GetSogeiSendMail())
                {
                    using (frmNetServiceGui netServiceGui = new frmNetServiceGui(
                        _email_address,
                       _sms_number))
                    {
                        netServiceGui.Owner = this;
                        netServiceGui.ShowDialog();
                        if (netServiceGui.DialogResult == DialogResult.OK)
                        {
                            cd.MailAddress = netServiceGui.email_address;
                        }
                    }
                }
                #endregion
                try
                {
                    // CheckData runs only for new and edited certificates; rectify and cancel skip
                    // it.
                    if(!_bRettifica && !_bAnnulla)
                        IllnessCertificate.MedicalCertificate.CheckData(cd);
                    
                    #region SISS
                    if (frmMain.SissActive)
                    {
                        bool succeeded = false;

                        SissTranslate.CertificatoMalattia consTranslate =
                            new SissTranslate.CertificatoMalattia();

                        // A successful regional send is recorded as a queue row with status "E"
                        // and a send date; a failed one keeps the form open.
                        consTranslate._send_data_to_siss(
                            cd,
                            ACTION_COMPILE,
                            this.paziente.IdMw.IdEsa,
                            Globals.Millewin,
                            out succeeded);

                        if (succeeded)
                        {
                            this._insert_certificate(
                            this.paziente.IdMw.IdEsa,
                            cd.Serialize(),
                            "E",
                            true);
                        }
                        return succeeded;
                    }
                    #endregion SISS

                    #region INPS
                    using (INPSMgr inpsMgr = new INPSMgr(this._cnnPostgresql))
                    {
                        QueueEntry imb = null;
                        // Only plain editing of a known queue row updates it. New certificates,
                        // rectifications and cancellations always insert a new row.
                        if (this._bEdit && !this._bRettifica && !this._bAnnulla && !string.IsNullOrEmpty(this._ID))
                        {
                            imb = this._update_certificate(this._ID, cd.Serialize());
                        }
                        else
                        {
                            imb = this._insert_certificate(this.paziente.IdMw.IdEsa, cd.Serialize());
                        }
                        // The dispatch result becomes the return value, which decides in
                        // btnOk_Click whether the form closes.
                        return inpsMgr.DispatchCertificate(imb, frmMain.CalledFromMedir, frmMain.LanvedorInstance);
                    }
                    #endregion INPS
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Reloads the row by id, sets its status back to "N" and replaces its data so it is
        /// dispatched again. Errors are logged with their stack trace and rethrown to btnOk_Click.
        /// </summary>
        private QueueEntry _update_certificate(string ID, string Data)
        {
            try
            {
                using (QueueConsumerDao dImb = new QueueConsumerDao(this._cnnPostgresql))
                {
                    QueueEntry imb = dImb.Get(ID);
                    imb.Status = "N";
                    imb.Data = Data;
                    dImb.Update(imb);
                    return imb;
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Creates a queue row for the patient with record type "C". Status defaults to "N" with no
        /// send date; the SISS branch passes "E" and stamps DateSend with the current time.
        /// </summary>
        private QueueEntry _insert_certificate(
            string PatientId,
            string Data,
            string Status = "N",
            bool setDateSend = false)
        {
            try
            {
                using (QueueConsumerDao dImb = new QueueConsumerDao(this._cnnPostgresql))
                {
                    QueueEntry imb = new QueueEntry();
                    // CertificateName holds the patient id passed in.
                    imb.CertificateName = PatientId;

                    imb.RecordType = "C";
                    imb.Status = Status;
                    imb.UserIdMw = Globals.User.IdMw;
                    imb.Data = Data;
                    if (_bRettifica)
                    {
                        imb.Subtype = "M";
                    }
                    else if (_bAnnulla)
                    {
                        imb.Subtype = "D";
                    }
                    else
                    {
                        imb.Subtype = "I";
                    }

                    if (setDateSend)
                        imb.DateSend = DateTime.Now;
                    // The entry returned by Create is passed back, not the one built here.
                    imb = dImb.Create(imb);
                    return imb;
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc.StackTrace);
                throw;
            }
        }
        private void btnClearDiagnosi_Click(object sender, EventArgs e)
        {
            ClearDiagnosi();
        }

        private void ClearDiagnosi()
        {
            this.lCodNosologico.Text = string.Empty;
            this.editDiagnosi.Text = string.Empty;
        }

        /// <summary>
        /// Cancel in the ICD9 search leaves the current code and text. A pick overwrites both, and
        /// the new text runs ButtonEnable.
        /// </summary>
        private void btnSearchNosologico_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            frmRicercaICD9 RicercaICD9 = new frmRicercaICD9(this._cnnPostgresql);
            RicercaICD9.Paziente = paziente;
            RicercaICD9.ShowDialog();
            this.Cursor = Cursors.Default;
            if (RicercaICD9.DialogResult == DialogResult.Cancel)
                return;
            this.lCodNosologico.Text = RicercaICD9.Codice.Codice;
            this.editDiagnosi.Text = RicercaICD9.Codice.Descrizione;
        }

        /// <summary>
        /// Sets only the displayed birth place and province; the birth municipality code sent comes
        /// from the patient record.
        /// </summary>
        private void btnLavCercaComune_Click(object sender, EventArgs e)
        {
            frmRicercaComune RicercaComune = new frmRicercaComune();
            RicercaComune.ShowDialog();
            if (RicercaComune.DialogResult == DialogResult.Cancel)
                return;
            Comune item = RicercaComune.Comune;
            this.lLavoratoreNascitaLuogo.Text = item.Nome;
            this.lLavoratoreNascitaProv.Text = item.Provincia;
        }

        /// <summary>
        /// Changing the municipality rebuilds the CAP list from scratch. The chosen municipality's
        /// CAP is selected when listed; otherwise the box is cleared, and a single available CAP is
        /// selected automatically.
        /// </summary>
        private void btnDomCercaComune_Click(object sender, EventArgs e)
        {
            frmRicercaComune RicercaComune = new frmRicercaComune();
            RicercaComune.ShowDialog();
            if (RicercaComune.DialogResult == DialogResult.Cancel)
                return;
            Comune item = RicercaComune.Comune;
            this.lLavoratoreDomComune.Text = item.Nome;
            this.cmbLavoratoreDomCap.Items.Clear();
            this.cmbLavoratoreDomCap.Text = string.Empty;

            using (CapManager cap = new CapManager(this._cnnPostgresql))
            {
                foreach (Cap c in cap.GetCapList(item.Nome.ToUpper()))
                {
                    this.cmbLavoratoreDomCap.Items.Add(c.Id);
                }
            }
            this.cmbLavoratoreDomCap.Text = item.Cap;
            if (cmbLavoratoreDomCap.SelectedIndex == -1)
            {
                cmbLavoratoreDomCap.Text = string.Empty;
                if (cmbLavoratoreDomCap.Items.Count == 1)
                    cmbLavoratoreDomCap.SelectedIndex = 0;
            }
            this.lLavoratoreDomProv.Text = item.Provincia;
            this.lLavoratoreDomCodCatastale.Text = item.CodiceCatastale;
        }
        #endregion buttons click

        #region value changed
        /// <summary>
        /// Clamps the start to no later than the end date and no later than today, then recomputes
        /// the spinner's minimum and value under _bIgnoreEvent. Writing Value here re-enters this
        /// handler, which finds nothing left to clamp.
        /// </summary>
        private void editAmmalatoDal_ValueChanged(object sender, EventArgs e)
        {
            if (editAmmalatoDal.Value > editPrognosiAl.Value)
            {
                editAmmalatoDal.Value = editPrognosiAl.Value;
            }
            if (editAmmalatoDal.Value > DateTime.Today)
            {
                editAmmalatoDal.Value = DateTime.Today;
            }
            _bIgnoreEvent = true;
            nupdGiorniPrognosi.Minimum =
                Convert.ToDecimal(GenericUtils.DayDiff(editAmmalatoDal.Value,
                                                   editPrognosiAl.MinDate) + 1);

            try
            {
                // NumericUpDown throws when Value falls outside Minimum..Maximum (0..500 by
                // default), which the catch reports as an invalid day count.
                nupdGiorniPrognosi.Value =
                    Convert.ToDecimal(GenericUtils.DayDiff(editAmmalatoDal.Value,
                                                       editPrognosiAl.Value) + 1);
            }
            catch (Exception exc)
            {
                logger.Error(exc);
                MessageBox.Show("Valore giorni prognosi non valido.", "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            _bIgnoreEvent = false;
            // Day values 6 and 0 of GenericUtils.DayOfWeek turn the start date red.
            int dow = GenericUtils.DayOfWeek(editAmmalatoDal.Value);
            if (dow == 6 || dow == 0)
            {
                editAmmalatoDal.ForeColor = Color.Red;
            }
            else
            {
                editAmmalatoDal.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Keeps the end on or after the start. An end earlier than yesterday jumps to today, not
        /// to yesterday: with today as day 10, an end of day 7 becomes day 10.
        /// </summary>
        private void editPrognosiAl_ValueChanged(object sender, EventArgs e)
        {
            if (editPrognosiAl.Value < editAmmalatoDal.Value)
            {
                editPrognosiAl.Value = editAmmalatoDal.Value;
            }
            if (editPrognosiAl.Value < DateTime.Today.AddDays(-1))
            {
                editPrognosiAl.Value = DateTime.Today;
            }
            int dow = GenericUtils.DayOfWeek(editPrognosiAl.Value);
            // The end date is also shown in red on a holiday, which the start date handler does
            // not check.
            if (dow == 6 || dow == 0 || GenericUtils.IsHoliday(editPrognosiAl.Value))
            {
                editPrognosiAl.ForeColor = Color.Red;
            }
            else
            {
                editPrognosiAl.ForeColor = Color.Black;
            }
            // Refresh repaints the picker so the new colour shows at once.
            editPrognosiAl.Refresh();
            _bIgnoreEvent = true;
            // Skipped when the spinner itself moved the end date, which avoids a feedback loop.
            if (!_bIgnoreEventP)
            {
                nupdGiorniPrognosi.Value =
                    Convert.ToDecimal(GenericUtils.DayDiff(editAmmalatoDal.Value,
                                                       editPrognosiAl.Value) + 1);
            }
            _bIgnoreEvent = false;
        }

        /// <summary>
        /// End date = start + (days - 1): a start on day 10 with 5 days gives day 14, the inverse
        /// of the +1 used in the date handlers.
        /// </summary>
        private void nupdGiorniPrognosi_ValueChanged(object sender, EventArgs e)
        {
            if (_bIgnoreEvent)
                return;
            DateTime a = editAmmalatoDal.Value;
            a = a.AddDays((Double)nupdGiorniPrognosi.Value - 1);
            _bIgnoreEventP = true;
            this.editPrognosiAl.Value = a;
            _bIgnoreEventP = false;
        }

        /// <summary>
        /// OK is enabled only with diagnosis text, a street, a fiscal code that passes
        /// CodiceFiscaleUtils.Check, and a listed CAP. It also needs either municipality plus
        /// province, or a cadastral code alone.
        /// </summary>
        private void ButtonEnable()
        {
            bool bEnable = false;
            bEnable = editDiagnosi.Text.Trim().Length > 0 &&
                      tbLavoratoreDomIndirizzo.Text.Trim().Length > 0 &&
                      Utility.CodiceFiscaleUtils.Check(tbLavoratoreCodFisc.Text) &&
                      (cmbLavoratoreDomCap.SelectedIndex >= 0);
            if (bEnable)
                bEnable = (!string.IsNullOrEmpty(lLavoratoreDomComune.Text) &&
                    !string.IsNullOrEmpty(lLavoratoreDomProv.Text)) || !string.IsNullOrEmpty(lLavoratoreDomCodCatastale.Text);
            btnOk.Enabled = bEnable;
        }

        private void editDiagnosi_TextChanged(object sender, EventArgs e)
        {
            ButtonEnable();
        }

        private void cmbLavoratoreDomCap_SelectedValueChanged(object sender, EventArgs e)
        {
            ButtonEnable();
        }

        private void tbLavoratoreCodFisc_TextChanged(object sender, EventArgs e)
        {
            ButtonEnable();
        }

        /// <summary>
        /// Outside the three existing-certificate modes it reapplies the prognosis limits and
        /// clamps the release date to yesterday or today with a warning. The corrected assignment
        /// re-enters this handler, so the limits are applied again with the final value.
        /// </summary>
        private void dpDataRilascio_ValueChanged(object sender, EventArgs e)
        {
            if (!_bRettifica && !_bAnnulla && !_bVisualizza)
            {
                ImpostaLimitiDatePrognosi();
                DateTime yesterday = DateTime.Today.AddDays(-1);
                if (dpDataRilascio.Value < yesterday)
                {
                    MessageBox.Show("La data di rilascio non può essere precedente a ieri.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dpDataRilascio.Value = yesterday;
                }
                if (dpDataRilascio.Value > DateTime.Today)
                {
                    MessageBox.Show("La data di rilascio non può essere successiva a oggi.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dpDataRilascio.Value = DateTime.Today;
                }
                //spostamento di date automatico per migliorare usabilita' del programma
                if (editAmmalatoDal.Value == DateTime.Today && dpDataRilascio.Value == yesterday)
                {
                    editAmmalatoDal.Value = yesterday;
                }
                // Releasing today raises the end date's minimum to today, so an end of yesterday
                // or earlier is moved up.
                if (editPrognosiAl.Value <= yesterday && dpDataRilascio.Value == DateTime.Today)
                {
                    editPrognosiAl.Value = DateTime.Today;
                }

            }
            int dow = GenericUtils.DayOfWeek(dpDataRilascio.Value);
            if (dow == 6 || dow == 0)
            {
                dpDataRilascio.ForeColor = Color.Red;
            }
            else
            {
                dpDataRilascio.ForeColor = Color.Black;
            }
        }

        private void cmbLavoratoreDomCap_TextChanged(object sender, EventArgs e)
        {
            ButtonEnable();
        }

        /// <summary>
        /// A typed five-digit numeric CAP that is not listed, such as "12345", is added and
        /// selected, because ButtonEnable accepts only a selected item.
        /// </summary>
        private void cmbLavoratoreDomCap_KeyUp(object sender, KeyEventArgs e)
        {
            int i;
            if (cmbLavoratoreDomCap.Text.Length == 5 && Int32.TryParse(cmbLavoratoreDomCap.Text, out i))
            {
                if (!cmbLavoratoreDomCap.Items.Contains(cmbLavoratoreDomCap.Text))
                {
                    cmbLavoratoreDomCap.Items.Add(cmbLavoratoreDomCap.Text);
                    //simula selezione 
                    cmbLavoratoreDomCap.SelectedIndex = cmbLavoratoreDomCap.Items.Count - 1;
                }
            }
        }
        #endregion value changed

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The limits are applied after LoadPaziente so they use the loaded dates. The mode locks
        /// come last so loading can still write to every control. The phone option starts unticked
        /// and disabled each time the form is shown.
        /// </summary>
        private void frmCompilaInps_Shown(object sender, EventArgs e)
        {
            try
            {
                LoadPaziente();
            }
            catch (Exception exc)
            {
                // A loading error is shown and logged before the form is closed.
                MessageBox.Show(exc.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                logger.Error(exc);

                this.Close();
            }
            this.AbilitaCampi(!Globals.MillewinInstalled);
            this.LoadMedico();
            this.EvidenziaCampiObbligatori();
            this.ImpostaLimitiDataRilascio();
            this.ImpostaLimitiDatePrognosi();
            if (_bRettifica)
            {
                this.DisabilitaCampiPerRettifica();
            }
            if (_bAnnulla)
            {
                this.DisabilitaCampiPerAnnulla();
            }
            if (_bVisualizza)
            {
                this.DisabilitaCampiPerVisualizza();
            }
            this.chkRecapitoTelefonico.Checked = false;
            this.tbRecapitoTelefonico.Enabled = false;
        }

        /// <summary>
        /// Binds a dictionary through a BindingSource with Key as value and Value as text.
        /// Items.Clear removes the item the designer placed in the list before DataSource is set.
        /// </summary>
        private void LoadComboAgevolazioni()
        {
            Dictionary<IllnessCertificate.Agevolazioni, string> cds =
                new Dictionary<Agevolazioni, string>();
            cds.Add(IllnessCertificate.Agevolazioni.Default, "-- Seleziona (non obbligatorio)");
            cds.Add(IllnessCertificate.Agevolazioni.Salvavita, "Terapia Salvavita");
            cds.Add(IllnessCertificate.Agevolazioni.CausaDiServizio, "Causa di Servizio");
            cds.Add(IllnessCertificate.Agevolazioni.Invalidita, "Invalidità Riconosciuta");
            cmbAgevolazioni.Items.Clear();
            cmbAgevolazioni.DataSource = new BindingSource(cds, null);
            cmbAgevolazioni.DisplayMember = "Value";
            cmbAgevolazioni.ValueMember = "Key";
            cmbAgevolazioni.SelectedValue = IllnessCertificate.Agevolazioni.Default;
        }

        /// <summary>
        /// Shared by the trauma and worked-day combos: the keys "", "true" and "false" are the
        /// strings stored in the certificate, with "" meaning no answer.
        /// </summary>
        private void LoadThreeStateCombo(ComboBox cmb)
        {
            Dictionary<string, string> cds =
                new Dictionary<string, string>();
            cds.Add(string.Empty, "-- Seleziona (non obbligatorio)");
            cds.Add("true", "SI");
            cds.Add("false", "NO");
            cmb.Items.Clear();
            cmb.DataSource = new BindingSource(cds, null);
            cmb.DisplayMember = "Value";
            cmb.ValueMember = "Key";
            cmb.SelectedValue = string.Empty;
        }

        /// <summary>
        /// The current availability, possibly null, is passed in to be edited. Cancel keeps the
        /// previous one.
        /// </summary>
        private void btnAddReperibilita_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            frmReperibilita Reperibilita = new frmReperibilita(this._cnnPostgresql);
            Reperibilita.Reperibilita = reperibilitaImpostata;
            Reperibilita.ShowDialog();
            this.Cursor = Cursors.Default;
            if (Reperibilita.DialogResult == DialogResult.Cancel)
                return;
            this.reperibilitaImpostata = Reperibilita.Reperibilita;
            this.ImpostaTestoReperibilita();
        }

        private void btnDeleteReperibilita_Click(object sender, EventArgs e)
        {
            // Dropping the availability also drops it from the next send, since
            // InviaESalvaCertificato copies it only when it is not null.
            this.reperibilitaImpostata = null;
            this.lblReperibilita.Text = "Nessuna Reperibilità impostata";
        }

        private void cmbAgevolazioni_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// These labels change only through code, and each change re-checks whether OK can be
        /// enabled.
        /// </summary>
        private void lLavoratoreDomComune_TextChanged(object sender, EventArgs e)
        {
            ButtonEnable();
        }

        private void lLavoratoreDomProv_TextChanged(object sender, EventArgs e)
        {
            ButtonEnable();
        }

        private void lLavoratoreDomCodCatastale_TextChanged(object sender, EventArgs e)
        {
            ButtonEnable();
        }

        /// <summary>
        /// Copies the complete availability address into the residence fields, adds the CAP list
        /// for that municipality, and adds and selects the availability CAP when it is not already
        /// listed.
        /// </summary>
        private void btnUsaDomicilio_Click(object sender, EventArgs e)
        {
            this.tbLavoratoreDomIndirizzo.Text = this.reperibilitaImpostata.Indirizzo.Via;
            this.tbLavoratoreDomCivico.Text = this.reperibilitaImpostata.Indirizzo.NCivico;
            this.lLavoratoreDomComune.Text = this.reperibilitaImpostata.Indirizzo.Comune;
            this.lLavoratoreDomProv.Text = this.reperibilitaImpostata.Indirizzo.Provincia;
            this.lLavoratoreDomCodCatastale.Text = this.reperibilitaImpostata.Indirizzo.CodiceCatastale;

            using (CapManager cap = new CapManager(this._cnnPostgresql))
            {
                foreach (Cap c in cap.GetCapList(this.lLavoratoreDomComune.Text.ToUpper()))
                {
                    this.cmbLavoratoreDomCap.Items.Add(c.Id);
                }
            }
            this.cmbLavoratoreDomCap.Text = this.reperibilitaImpostata.Indirizzo.Cap;
            if (!cmbLavoratoreDomCap.Items.Contains(cmbLavoratoreDomCap.Text))
            {
                cmbLavoratoreDomCap.Items.Add(cmbLavoratoreDomCap.Text);
                cmbLavoratoreDomCap.SelectedIndex = cmbLavoratoreDomCap.Items.Count - 1;
            }
        }

        private void btnUsaDomicilio_MouseHover(object sender, EventArgs e)
        {
            ToolTip myToolTip = new ToolTip();
            // Explains that the residence is incomplete and the domicile data can be used instead.
            myToolTip.SetToolTip(this.btnUsaDomicilio, "Dati residenza incompleti è possibile usare quelli del domicilio");
        }

        private void frmCompilaInps_FormClosing(object sender, FormClosingEventArgs e)
        {
            #region Set sendu status
            try
            {
                using (MilleDbStorage mDbStorage = new MilleDbStorage(this._cnnPostgresql))
                {
                    // Clears the flag set with true in Load; a failure is only logged, so closing
                    // is never blocked.
                    mDbStorage.ManageIdSincro(this.paziente.IDTitolare.IdStr, string.Empty, false);
                }

            }
            catch (Exception exc)
            {
                logger.Error(exc);
            }

            #endregion Set sendu status
        }

        private void chkRecapitoTelefonico_CheckedChanged(object sender, EventArgs e)
        {
            // The phone box is editable only while the checkbox is ticked; OK validates and sends
            // the number only in that state.
            tbRecapitoTelefonico.Enabled = chkRecapitoTelefonico.Checked;
        }

        private void tbRecapitoTelefonico_MouseHover(object sender, EventArgs e)
        {
            ToolTip myToolTip = new ToolTip();
            myToolTip.SetToolTip(this.tbRecapitoTelefonico,
                "Il recapito telefonico verrà inserito " +
                "nell'informazione: RESIDENZA O DOMICILIO ABITUALE");
        }

        private void chkRecapitoTelefonico_MouseHover(object sender, EventArgs e)
        {
            ToolTip myToolTip = new ToolTip();
            myToolTip.SetToolTip(this.chkRecapitoTelefonico,
                "Il recapito telefonico verrà inserito " +
                "nell'informazione: RESIDENZA O DOMICILIO ABITUALE");
        }
    }
}
