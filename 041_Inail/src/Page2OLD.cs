/*
 * Binds one medical certificate object to the form controls in both directions. SetCertificato
 * copies the certificate's data into the controls. Save copies the controls back into the same
 * object and can then run CompletedMandatory, which checks the certificate's fields rather than
 * the controls. The event handlers keep dependent controls enabled and colored to match the
 * selections. The municipality handlers and the problem picker write into the certificate or the
 * text boxes at once. SetCertificato must run before Save or before the user uses the municipality
 * controls, since those paths dereference the certificate field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Beans;
using Beans.Interface;

using log4net;

using Inail.Controls;


namespace Inail
{
    /// <summary>
    /// User control rappresentante la pagina 2 delle informazioni sul paziente
    /// </summary>
    public partial class Page2 : UserControl
    {
        #region Fields
        /// <summary>
        /// The bound certificate. It stays null until SetCertificato is called, and Save,
        /// CompletedMandatory, btnDoctor_Click and chkLocalCode_CheckedChanged all read or write
        /// through it.
        /// </summary>
        private Inail_CertificatoMedico certificato;
        /// <summary>
        /// Compared with "20" in the constructor and in CompletedMandatory. That value hides the
        /// protocol number field and drops its mandatory check.
        /// </summary>
        private string version;
        /// <summary>
        /// Passed to millebridgeLogic to fetch this patient's problem list and SOVP entries in
        /// btnOpenProblem_Click.
        /// </summary>
        private IIdMw patientId;
        /// <summary>
        /// Shared service used for the Istat-to-municipality lookup, the municipality search
        /// dialog, the problem list and SOVP retrieval.
        /// </summary>
        private MillebridgeLogic millebridgeLogic;
        private static readonly ILog log = LogManager.GetLogger(typeof(Page2));
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Builds the controls first, so the visibility and text changes below apply to controls
        /// that already exist; liNazioni is accepted but not stored.
        /// </summary>
        public Page2(string versione, MillebridgeLogic m, List<NazioneCittadinanza> liNazioni, IIdMw patientId)
        {
            // Inizializza i componenti grafici
            this.InitializeComponent();
            // Ricorda la versione
            this.version = versione;
            this.patientId = patientId;
            this.millebridgeLogic = m;
            // Se la versione corrente è la 20
            if (versione == "20")
            {
                // Nasconde il numero di protocollo
                this.txtNumProtocollo.Visible = false;
                this.label8.Visible = false;
            }
            else
            {
                this.label8.Visible = true;
                this.txtNumProtocollo.Visible = true;
                // Prefills the read-only protocol field with the two-digit current year. Save
                // copies this text verbatim into IdentificativoCertificatoUtente.
                this.txtNumProtocollo.Text = DateTime.Now.ToString("yy");
            }
        }
        #endregion Constructors

        #region Public methods
        /// <summary>
        /// Imposta il riferimento al certificato
        /// </summary>
        /// <param name="c">
        /// Il certificato con cui eseguire il binding
        /// </param>
        public void SetCertificato(Inail_CertificatoMedico c)
        {
            // Keeps the reference itself, so every later Save and every event handler writes into
            // the caller's certificate object.
            this.certificato = c;

            // Nazione
            if ((!string.IsNullOrEmpty(this.certificato.DatiCertificato.CodiceIstat)) && this.certificato.DatiCertificato.CodiceIstat != "In Istruzione...")
            {
                // Reached only for a non-empty code that is not the "In Istruzione..."
                // placeholder. If the box was unchecked, setting it to checked raises
                // chkLocalCode_CheckedChanged.
                this.chkLocalCode.Checked = true;

                #region Comune
                try
                {
                    string nomeComune = null;
                    // The lookup can return null or a city with an empty name. Both cases fall
                    // through to the else branch, which shows the raw Istat code instead of a
                    // name.
                    Eu.Teltaza.MilleCommons.Beans.ICity comuneTemp = this.millebridgeLogic.GetComuneFromIstat(this.certificato.DatiCertificato.CodiceIstat);
                    if (comuneTemp != null)
                        nomeComune = comuneTemp.Nome;

                    if (!string.IsNullOrEmpty(nomeComune))
                    {
                        // NomeComune is rewritten from the box text, so the certificate always
                        // carries whatever the user sees.
                        this.tb_Comune.Text = nomeComune;
                        this.certificato.DatiCertificato.NomeComune = this.tb_Comune.Text;
                    }
                    else
                    {
                        this.tb_Comune.Text = this.certificato.DatiCertificato.CodiceIstat;
                        this.certificato.DatiCertificato.NomeComune = this.tb_Comune.Text;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the lookup gets the same fallback as a missing name: the
                    // raw code is shown and stored. It is logged at debug level only.
                    this.tb_Comune.Text = this.certificato.DatiCertificato.CodiceIstat;
                    this.certificato.DatiCertificato.NomeComune = this.tb_Comune.Text;
                    log.Debug(this, ex);
                }
                #endregion Comune
            }
            else
            {
                // Se il codice istat non è valido
                if (!string.IsNullOrEmpty(this.certificato.DatiCertificato.CodiceIstat))
                {
                    // The placeholder code shows the placeholder text. An empty or null code skips
                    // both branches and leaves tb_Comune as it was.
                    this.tb_Comune.Text = "In Istruzione...";
                    this.certificato.DatiCertificato.NomeComune = this.tb_Comune.Text;
                }
            }

            if (this.certificato.DatiCertificato.TipoCertificato.HasValue)
            {
                // Maps certificate type to combo index as C→1, D→2, P→0. This is the inverse of
                // the mapping in Save, so the two must change together; any other value leaves the
                // selection untouched.
                if (this.certificato.DatiCertificato.TipoCertificato.Value == PCDType.C)
                    this.cbo_Compl_Locali.SelectedIndex = 1;
                else if (this.certificato.DatiCertificato.TipoCertificato.Value == PCDType.D)
                    this.cbo_Compl_Locali.SelectedIndex = 2;
                else if (this.certificato.DatiCertificato.TipoCertificato.Value == PCDType.P)
                    this.cbo_Compl_Locali.SelectedIndex = 0;

            }

            //Nome Malattia
            this.txtSocieta.Text = this.certificato.DatiCertificato.Diagnosi;

            // Esame obiettivo
            this.txtAltreComplicazioni.Text = this.certificato.DatiCertificato.EsameObiettivo;

            // Tipo prognosi
            if (this.certificato.DatiCertificato.Prognosi != null)
            {
                // Exact type comparison, so a subclass of PrognosiNormale would match none of the
                // branches.
                if (this.certificato.DatiCertificato.Prognosi.GetType() == typeof(PrognosiNormale))
                {
                    // Changing SelectedIndex raises cbo_Annotazioni_Ric_Ass_SelectedIndexChanged,
                    // which enables and colors both pickers for indexes 0 and 1. The checks below
                    // only copy dates that are present.
                    this.cbo_Annotazioni_Ric_Ass.SelectedIndex = 0;
                    PrognosiNormale tipoPrognosi = (PrognosiNormale)this.certificato.DatiCertificato.Prognosi;

                    if (tipoPrognosi.DataInizioPrognosi.HasValue)
                    {
                        this.dtpInizioProtocol.Enabled = true;
                        this.dtpInizioProtocol.Value = tipoPrognosi.DataInizioPrognosi.Value;
                    }

                    if (tipoPrognosi.DataFinePrognosi.HasValue)
                    {
                        this.dtpGuarigione_giorno.Enabled = true;
                        this.dtpGuarigione_giorno.Value = tipoPrognosi.DataFinePrognosi.Value;
                    }

                }
                else if (this.certificato.DatiCertificato.Prognosi.GetType() == typeof(PrognosiRiservata))
                {
                    // A reserved prognosis carries only a start date. The end picker keeps
                    // whatever value it already had.
                    this.cbo_Annotazioni_Ric_Ass.SelectedIndex = 1;
                    PrognosiRiservata tipoPrognosi = (PrognosiRiservata)this.certificato.DatiCertificato.Prognosi;
                    if (tipoPrognosi.DataInizioPrognosi.HasValue)
                    {
                        this.dtpInizioProtocol.Enabled = true;
                        this.dtpInizioProtocol.Value = tipoPrognosi.DataInizioPrognosi.Value;
                    }

                }
                else if (this.certificato.DatiCertificato.Prognosi.GetType() == typeof(AssenzaPrognosi))
                {
                    // Index 2 makes the change handler disable and grey both date pickers.
                    this.cbo_Annotazioni_Ric_Ass.SelectedIndex = 2;

                }


            }

            // Osservazioni medico
            this.cbo_Lesioni_Corpi_Estranei.Text = this.certificato.DatiCertificato.OsservazioniMedico;

            // Ricovero
            if (this.certificato.DatiCertificato.Ricovero != null)
            {
                if (this.certificato.DatiCertificato.Ricovero.GetType() == typeof(StrutturaRicovero))
                {
                    // Index 0 enables and unlocks txtDiagnosi for the facility name. The Enabled
                    // change also fires txtDiagnosi_EnabledChanged, which recolors the box.
                    this.cbo_Acertamento.SelectedIndex = 0;
                    StrutturaRicovero strutturaRicovero = (StrutturaRicovero)this.certificato.DatiCertificato.Ricovero;
                    this.txtDiagnosi.Enabled = true;
                    this.txtDiagnosi.ReadOnly = false;
                    this.txtDiagnosi.Text = strutturaRicovero.GetValue();
                }
                else if (this.certificato.DatiCertificato.Ricovero.GetType() == typeof(Ricoverato))
                {
                    // Index 1 clears and locks the facility text, matching what
                    // cbo_Acertamento_SelectedIndexChanged does for the same index.
                    this.cbo_Acertamento.SelectedIndex = 1;
                    this.txtDiagnosi.Text = "";
                    this.txtDiagnosi.ReadOnly = true;
                    this.txtDiagnosi.Enabled = false;
                }
            }

        }

        /// <summary>
        /// Verifica se sono inseriti i campi richiesti
        /// </summary>
        /// <returns>
        /// <list type="bullet">
        /// <item><c>true</c> se tutti i campi obbligatori sono stati compilati</item>
        /// <item><c>false</c> se almeno un campo obbligatorio non è stato compilato</item>
        /// </list>
        /// </returns>
        private bool CompletedMandatory()
        {
            // Never set to false. Every failed check returns false early, so callers see at most
            // one message per call.
            bool mandatoryCompleted = true;

            #region ID

            // Checks run in a fixed order and stop at the first missing field. They read the
            // certificate, so Save must have copied the controls in before this runs.
            if (this.version != "20" && string.IsNullOrEmpty(this.certificato.DatiCertificato.IdentificativoCertificatoUtente))
            {
                MessageBox.Show("--> Il Campo 'n. del referto del Pronto Soccorso' è obbligatorio");
                return false;
            }

            #endregion ID  

            #region Comune
            // The "In Istruzione..." placeholder is non-empty, so an unchecked "Italia" box passes
            // this check.
            if (string.IsNullOrEmpty(this.certificato.DatiCertificato.CodiceIstat))
            {
                MessageBox.Show("--> Il Campo 'Comune' è obbligatorio");
                return false;
            }
            #endregion Comune

            #region TipoCertificato

            // Null unless Save mapped a selected index or the certificate already had a type;
            // index -1 in Save does not set it.
            if (!this.certificato.DatiCertificato.TipoCertificato.HasValue)
            {
                MessageBox.Show("--> Il Campo 'Luogo della visita' è obbligatorio");
                return false;
            }

            #endregion TipoCertificato

            #region EsameObiettivo
            if (string.IsNullOrEmpty(this.certificato.DatiCertificato.EsameObiettivo))
            {
                MessageBox.Show("--> Il Campo 'Dinamica' è obbligatorio");
                return false;
            }

            #endregion EsameObiettivo  

            #region Diagnosi
            if (string.IsNullOrEmpty(this.certificato.DatiCertificato.Diagnosi))
            {
                MessageBox.Show("--> Il Campo 'Diagnosi' è obbligatorio");
                return false;
            }

            #endregion Diagnosi   
 
            #region Prognosi
            if (this.certificato.DatiCertificato.Prognosi == null)
            {
                MessageBox.Show("--> Il Campo 'Prognosi' è obbligatorio");
                return false;
            }
            #endregion Prognosi 

            #region Ricovero
            if (this.certificato.DatiCertificato.Ricovero == null)
            {
                MessageBox.Show("--> Il Campo 'Ricovero' è obbligatorio");
                return false;
            }

            // Only a hospital-facility admission needs a name. A Ricoverato instance passes
            // without any text.
            if (this.certificato.DatiCertificato.Ricovero.GetType() == typeof(StrutturaRicovero) && string.IsNullOrEmpty(((StrutturaRicovero)this.certificato.DatiCertificato.Ricovero).GetValue()))
            {
                MessageBox.Show("--> Il Campo 'Struttura di ricovero' è obbligatorio");
                return false;
            }
            #endregion Ricovero

            return mandatoryCompleted;
        }

        /// <summary>
        /// Salva i campi richiesti
        /// </summary>
        /// <param name="boCheckMandatory">
        /// <list type="bullet">
        /// <item><c>true</c> se devo verificare anche di aver popolato tutti i campi obbligatori</item>
        /// <item><c>false</c> se devo verificare solamente di aver completato il passaggio di pagina </item>
        /// </list>
        /// </param>
        public bool Save(bool boCheckMandatory)
        {
            // The difference includes the time of day. For a picker value 3 days ago, TotalDays is
            // about 3, which is more than 2, so the user is asked. Cancel returns before any field
            // is written.
            if ((DateTime.Now - this.dtpDateProtocol.Value).TotalDays > 2) {
                if (MessageBox.Show("Data di infortunio antecedente 2 giorni. Continuare il salvataggio senza modificarla?", "Attenzione!", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                {
                    return false;
                }
            }

            #region TipoCertificato
            // Tipo certificato
            if (this.cbo_Compl_Locali.SelectedIndex == 0)
                this.certificato.DatiCertificato.TipoCertificato = PCDType.P;
            else if (this.cbo_Compl_Locali.SelectedIndex == 1)
                this.certificato.DatiCertificato.TipoCertificato = PCDType.C;
            else if (this.cbo_Compl_Locali.SelectedIndex == 2)
                this.certificato.DatiCertificato.TipoCertificato = PCDType.D;


            #endregion TipoCertificato 

            #region Costanti
            // The index mapping above (0→P, 1→C, 2→D) mirrors SetCertificato. With no selection
            // (-1) the previous TipoCertificato stays in place.
            this.certificato.DatiCertificato.Diagnosi = this.txtSocieta.Text;
            this.certificato.DatiCertificato.EsameObiettivo = this.txtAltreComplicazioni.Text;
            #endregion Costanti

            // Guarito
            if (this.cbo_Annotazioni_Ric_Ass.SelectedIndex == 0)
            {
                // Each save builds a new prognosis object that replaces the old one. Both dates
                // are read from the pickers even when they are disabled. With no selection (-1) no
                // branch runs and the earlier Prognosi is kept.
                PrognosiNormale tipoPrognosi = new PrognosiNormale();
                tipoPrognosi.DataInizioPrognosi = this.dtpInizioProtocol.Value;
                tipoPrognosi.DataFinePrognosi = this.dtpGuarigione_giorno.Value;
                this.certificato.DatiCertificato.Prognosi = tipoPrognosi;
            }
            // Prognosi riservata
            else if (this.cbo_Annotazioni_Ric_Ass.SelectedIndex == 1)
            {
                PrognosiRiservata tipoPrognosi = new PrognosiRiservata();
                // A reserved prognosis is always saved with PrognosiR set to S and only a start
                // date.
                tipoPrognosi.PrognosiR = SINOType.S;
                tipoPrognosi.DataInizioPrognosi = this.dtpInizioProtocol.Value;
                this.certificato.DatiCertificato.Prognosi = tipoPrognosi;
            }
            // Assenza di prognosi
            else if (this.cbo_Annotazioni_Ric_Ass.SelectedIndex == 2)
            {
                // An absence of prognosis carries no dates, matching the disabled pickers for
                // index 2.
                AssenzaPrognosi tipoPrognosi = new AssenzaPrognosi();
                this.certificato.DatiCertificato.Prognosi = tipoPrognosi;
            }


            // Overwrites OsservazioniMedico unconditionally, so an empty box clears the stored
            // value.
            this.certificato.DatiCertificato.OsservazioniMedico = this.cbo_Lesioni_Corpi_Estranei.Text;

            // Ricovero in ospedale
            if (this.cbo_Acertamento.SelectedIndex == 0)
            {
                // Stores the facility text even when it is empty. CompletedMandatory then rejects
                // it if mandatory checking is requested.
                StrutturaRicovero tipoRicovero = new StrutturaRicovero(this.txtDiagnosi.Text);
                this.certificato.DatiCertificato.Ricovero = tipoRicovero;
            }
            // Non è stato ricoverato
            else if (this.cbo_Acertamento.SelectedIndex == 1)
            {
                // With no admission selection (-1) neither branch runs and the previous Ricovero
                // object is kept.
                Ricoverato tipoRicovero = new Ricoverato();
                this.certificato.DatiCertificato.Ricovero = tipoRicovero;
            }
            
            // Copied whatever the version, including when the field is hidden for version "20".
            // Mandatory checking runs only after every field has been written.
            this.certificato.DatiCertificato.IdentificativoCertificatoUtente = this.txtNumProtocollo.Text;

            // Se devo verificare di aver compilato tutti i campi obbligatori
            return (!boCheckMandatory) || this.CompletedMandatory();
        }
        #endregion Public methods

        #region Event handling

        /// <summary>
        /// Enables the two prognosis date pickers and colors them as required for "Guarito" or
        /// "Prognosi riservata"; it disables and greys them otherwise.
        /// </summary>
        private void cbo_Annotazioni_Ric_Ass_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region CboVisitaSelezionato

            // Assenza di prognosi o nessuna selezione
            if (this.cbo_Annotazioni_Ric_Ass.SelectedIndex == 2 || this.cbo_Annotazioni_Ric_Ass.SelectedIndex == -1)
            {
                // Index -1 occurs when nothing is selected and is treated like absence of
                // prognosis.
                this.dtpInizioProtocol.BackColor = SystemColors.Control;
                this.dtpGuarigione_giorno.BackColor = SystemColors.Control;
                this.dtpInizioProtocol.Enabled = false;
                this.dtpGuarigione_giorno.Enabled = false;
            }
            // Guarito o prognosi riservata
            else
            {
                this.dtpInizioProtocol.Enabled = true;
                this.dtpGuarigione_giorno.Enabled = true;
                this.dtpInizioProtocol.BackColor = Color.Aquamarine;
                this.dtpGuarigione_giorno.BackColor = Color.Aquamarine;
            }


            #endregion CboVisitaSelezionato

        }

        /// <summary>
        /// Index 0 lets the user type the facility name. Any other index, including -1, clears and
        /// locks the box so no stale name is saved.
        /// </summary>
        private void cbo_Acertamento_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region CboAcertamento

            if (this.cbo_Acertamento.SelectedIndex == 0)
            {
                this.txtDiagnosi.Enabled = true;
                this.txtDiagnosi.ReadOnly = false;
                // Returns early so the clearing steps below run only for indexes other than 0.
                return;
            }
            this.txtDiagnosi.Text = "";
            this.txtDiagnosi.ReadOnly = true;
            this.txtDiagnosi.Enabled = false;

            #endregion CboAcertamento


        }

        /// <summary>
        /// Aggiorna l'interfaccia grafica
        /// </summary>
        /// <param name="c">
        /// se scatenato dall'utente, riferimento al controllo chiamante
        /// </param>
        /// <param name="e">
        /// se scatenato dall'utente, informazioni sull'evento scatenato
        /// </param>
        private void txtDiagnosi_EnabledChanged(object c, EventArgs e)
        {
            #region
            // Raised for every Enabled change, whether from SetCertificato or
            // cbo_Acertamento_SelectedIndexChanged. This keeps the required-field color in step
            // with editability.
            if (this.txtDiagnosi.Enabled)
                this.txtDiagnosi.BackColor = Color.Aquamarine;
            else
                this.txtDiagnosi.BackColor = SystemColors.Control;
            #endregion
        }

        /// <summary>
        /// Opens the municipality search dialog. On OK the name and Istat code are written into the
        /// certificate at once rather than waiting for Save; Cancel changes nothing.
        /// </summary>
        private void btnDoctor_Click(object c, EventArgs e)
        {
            Eu.Teltaza.MilleCommons.Beans.Comune comune = null;
            using (var frm = new frmRicercaComune(this.millebridgeLogic))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    comune = frm.Comune;
                    this.tb_Comune.ReadOnly = false;
                    this.tb_Comune.Text = comune.Nome;
                    this.tb_Comune.ReadOnly = true;
                    this.certificato.DatiCertificato.CodiceIstat = comune.CodiceIstat;
                    this.certificato.DatiCertificato.NomeComune = this.tb_Comune.Text;
                }
            }
        }

        /// <summary>
        /// Checked clears the code, so the user must pick a municipality through the dialog.
        /// Unchecked stores the "In Istruzione..." placeholder as both code and name and disables
        /// the browse button.
        /// </summary>
        private void chkLocalCode_CheckedChanged(object c, EventArgs e)
        {
            if (this.chkLocalCode.Checked == true)
            {
                this.btnOpenComune.Enabled = true;
                this.tb_Comune.Text = "";
                // An empty code fails the 'Comune' check in CompletedMandatory until a
                // municipality is chosen.
                this.certificato.DatiCertificato.CodiceIstat = "";
                this.certificato.DatiCertificato.NomeComune = this.tb_Comune.Text;
            }
            else
            {
                this.btnOpenComune.Enabled = false;
                this.tb_Comune.Text = "In Istruzione...";
                this.certificato.DatiCertificato.CodiceIstat = "In Istruzione...";
                this.certificato.DatiCertificato.NomeComune = this.tb_Comune.Text;
            }
        }

        private void btnOpenProblem_Click(object sender, EventArgs e)
        {
            // Loads the patient's problems into a selection dialog. Nothing happens unless the
            // user confirms with OK and a problem is selected.
            using (var frm = new frmProblemiPaziente(this.millebridgeLogic.GetListaProblemi(this.patientId)))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    Problema problema = frm.problema;
                    if (problema != null)
                    {
                        try
                        {
                            // The problem description goes into the diagnosis box before the SOVP
                            // lookup, so it stays filled even if the lookup throws.
                            txtSocieta.Text = problema.Descrizione;

                            List<SOVP> sovps = this.millebridgeLogic.GetSOVP(this.patientId, problema.IdProblemaMw);
                            String descrizione = "";
                            // Starts at DateTime.MinValue, so any RichAccertamenti entry with a
                            // later open date replaces it. An entry whose DataOpen is null
                            // compares false and is skipped.
                            DateTime maxData = default(DateTime);
                            foreach (SOVP sovp in sovps)
                            {
                                // Keeps the most recently opened RichAccertamenti entry. With
                                // entries opened on two different days, the later one's
                                // description wins; with no match the box is cleared to "".
                                if (sovp.Tipo == SOVPType.RichAccertamenti && sovp.DataOpen > maxData)
                                {
                                    descrizione = sovp.Descrizione;
                                    maxData = sovp.DataOpen.Value;
                                }
                            }
                            txtAltreComplicazioni.Text = descrizione;

                        }
                        catch (Exception ex)
                        {
                            // Failures are logged as warnings and not shown to the user; the
                            // description set above is left in place.
                            log.Warn(this, ex);
                        }


                    }
                }
            }
        }
        #endregion Event handling
    }
}
