/*
 * Dialog in which the user chooses what an attachment is linked to: the patient, an existing
 * Allegato, or one of the patient's Accertamento, Certificato, SOVP, Problema, PianoTerapeutico or
 * Concessione records. Checking a radio button sets the reference kind, clears every stored
 * selection and reloads the grid through LogicLettura for the patient id given to the constructor.
 * Clicking a row's Seleziona button stores that row's bound object in the field for the current
 * mode. "Fine" closes with DialogResult.OK only when the selection state matches the mode. The
 * caller then reads Riferimento, the matching selection property and NotaAllegato.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Beans;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;
using log4net;
using Interface = Beans.Interface;
using GestioneAllegati.Tipi;

namespace GestioneAllegati {
    public partial class frmLinkAllegato : Form {
        private ILog logger = log4net.LogManager.GetLogger(typeof(frmLinkAllegato));

        /// <summary>
        /// Patient id passed to every LogicLettura query in PopolaAllegati; set once in the
        /// constructor.
        /// </summary>
        private Interface.IIdMw codicePaziente = null;
        private LogicLettura letturaDaDb = null;
        /// <summary>
        /// Kind of item the attachment is linked to; the constructor starts it at allegati to match
        /// the designer's default check on the "Paziente" button. Both patient mode and
        /// existing-attachment mode map to allegati, so a caller tells them apart by whether
        /// AllegatoSelezionato is non-null.
        /// </summary>
        private RiferimentoAllegato? riferimentoAllegato = null;
        /// <summary>
        /// At most one of these seven selection fields is meant to be non-null, and only the one
        /// for the checked mode. radioButton_CheckedChanged clears all of them on every mode
        /// change, and buttonAvanti_Click checks this state before accepting.
        /// </summary>
        private Accertamento accSelezionato = null;
        private Certificato certSelezionato = null;
        private SOVP descrizioneProblemaSelezionato = null;
        private Problema problemaSelezionato = null;
        private PianoTerapeutico pianoSelezionato = null;
        private Allegato allegatoSelezionato = null;
        private Concessione concessioneSelezionata = null;

        public Accertamento AccertamentoSelezionato {
            get { return accSelezionato; }
        }

        public Certificato CertificatoSelezionato {
            get { return certSelezionato; }
        }

        public SOVP DescrizioneProblemaSelezionato {
            get { return descrizioneProblemaSelezionato; }
        }

        public Problema ProblemaSelezionato {
            get { return problemaSelezionato; }
        }

        public PianoTerapeutico PianoTerapeuticoSelezionato {
            get { return pianoSelezionato; }
        }
        
        public Concessione ConcessioneSelezionata {
            get { return concessioneSelezionata; }
        }

        public RiferimentoAllegato? Riferimento
        {
            get { return riferimentoAllegato; }
        }

        public Allegato AllegatoSelezionato
        {
            get { return allegatoSelezionato; }
        }

        /// <summary>
        /// Reads and writes the note box directly; the designer caps typed input at 60 characters.
        /// After DisableNota the box holds an empty string.
        /// </summary>
        public string NotaAllegato
        {
            get { return textBoxNota.Text; }
            set { textBoxNota.Text = value; }
        }

        /// <summary>
        /// The designer leaves the Piano and Concessioni buttons hidden, and Piano also disabled;
        /// they are turned on here only when AllegatiUtils.VisualizzaConcessioni() returns true.
        /// The grid starts empty because patient mode sets no DataSource.
        /// </summary>
        public frmLinkAllegato(LogicLettura lettura, Interface.IIdMw idPaziente)
        {
            InitializeComponent();
            // Turned off so the grid shows only the three designer columns, whose DataPropertyName
            // values PopolaAllegati rebinds for each mode.
            dataGridView1.AutoGenerateColumns = false;
            riferimentoAllegato = RiferimentoAllegato.allegati;
            this.codicePaziente = idPaziente;
            this.letturaDaDb = lettura;
           
            if (AllegatiUtils.VisualizzaConcessioni())
            {
                this.radioButtonPiano.Visible = true;
                this.radioButtonPiano.Enabled = true;
                this.radioButtonConcessioni.Visible = true;
                this.radioButtonConcessioni.Enabled = true;
            }
        }

        public void SetPath(string title) {
            textBoxPath.Text = title;
        }

        /// <summary>
        /// Empties the note and locks the box; the caller should call this after construction,
        /// because nothing in the form re-enables the box.
        /// </summary>
        public void DisableNota()
        {
            textBoxNota.Text = null;
            textBoxNota.Enabled = false;
        }

        /// <summary>
        /// Fires for clicks on any cell's content, so it acts only on the Seleziona button column
        /// and ignores header clicks, whose row or column index is -1.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            try {
                DataGridView dgv = (DataGridView)sender;
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgv[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell) {
                    DataGridViewRow row = dgv.Rows[e.RowIndex];

                    // DataBoundItem is the object from the list PopolaAllegati bound for the
                    // current mode. An InvalidCastException or a null reference thrown in
                    // SetReturnValue is caught below and only logged, so the selection text and
                    // the button stay unchanged.
                    this.SetReturnValue(row.DataBoundItem);
                }
            } catch (Exception ex) {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Casts the clicked row's object to the type for the checked mode and stores it. It writes
        /// a label into textBoxSelezionato and re-enables "Fine", which radioButton_CheckedChanged
        /// disabled for every mode except the patient one. Since every mode change clears all
        /// fields first, only the current mode's field can become non-null here, which is the state
        /// buttonAvanti_Click requires.
        /// </summary>
        private void SetReturnValue(object o) {
            if (radioButtonAccertamento.Checked) {
                this.problemaSelezionato = null;
                this.certSelezionato = null;
                this.descrizioneProblemaSelezionato = null;
                this.accSelezionato = (Accertamento)o;
                this.pianoSelezionato = null;
                this.concessioneSelezionata = null;
                textBoxSelezionato.Text = "Accertamento: " + accSelezionato.Nome;
                buttonAvanti.Enabled = true;
            }
            else if (radioButtonCertificato.Checked) {
                this.problemaSelezionato = null;
                this.accSelezionato = null;
                this.descrizioneProblemaSelezionato = null;
                this.certSelezionato = (Certificato)o;
                this.pianoSelezionato = null;
                this.concessioneSelezionata = null;
                textBoxSelezionato.Text = "Certificato: " + certSelezionato.Nome;
                buttonAvanti.Enabled = true;
            }
            else if (radioButtonDescrizioniProblema.Checked) {
                this.problemaSelezionato = null;
                this.accSelezionato = null;
                this.certSelezionato = null;
                this.descrizioneProblemaSelezionato = (SOVP)o;
                this.pianoSelezionato = null;
                this.concessioneSelezionata = null;
                textBoxSelezionato.Text = "Descrizione: " + descrizioneProblemaSelezionato.Descrizione;
                buttonAvanti.Enabled = true;
            }
            else if (radioButtonProblema.Checked) {
                this.accSelezionato = null;
                this.certSelezionato = null;
                this.problemaSelezionato = (Problema)o;
                this.descrizioneProblemaSelezionato = null;
                this.pianoSelezionato = null;
                this.concessioneSelezionata = null;
                // The Problema label uses the same "Descrizione: " prefix as the SOVP branch; only
                // the text after it differs.
                textBoxSelezionato.Text = "Descrizione: " + problemaSelezionato.Descrizione;
                buttonAvanti.Enabled = true;
            }
            else if (radioButtonPiano.Checked)
            {
                this.accSelezionato = null;
                this.certSelezionato = null;
                this.certSelezionato = null;
                this.pianoSelezionato = (PianoTerapeutico)o;
                textBoxSelezionato.Text = "Piano terapeutico: " + pianoSelezionato.Nome;
                buttonAvanti.Enabled = true;
            }
            else if (radioButtonConcessioni.Checked)
            {
                this.accSelezionato = null;
                this.certSelezionato = null;
                this.certSelezionato = null;
                this.pianoSelezionato = null;
                this.concessioneSelezionata = (Concessione)o;
                // The label prefers the Ppip name; without a Ppip it falls back to the
                // authorization date, padded as day/month/four-digit year. With neither value the
                // text stays at "Autorizzazione: " set by the mode change, but "Fine" is still
                // enabled.
                if (concessioneSelezionata.Ppip != null)
                {
                    textBoxSelezionato.Text = "Autorizzazione: " + concessioneSelezionata.Ppip.Nome;
                }
                else if (concessioneSelezionata.DataAutorizzazione.HasValue)
                {
                    textBoxSelezionato.Text = "Autorizzazione: " + concessioneSelezionata.DataAutorizzazione.Value.ToString("dd/MM/yyyy");
                }
                    buttonAvanti.Enabled = true;
            }
            else if (radioButtonAllegatoEsistente.Checked)
            {
                this.accSelezionato = null;
                this.certSelezionato = null;
                this.descrizioneProblemaSelezionato = null;
                this.pianoSelezionato = null;
                this.allegatoSelezionato = (Allegato)o;
                // DataInserimento is joined through its default string conversion, so its format
                // follows the current culture.
                this.textBoxSelezionato.Text = "Allegato: " + allegatoSelezionato.DataInserimento;
                buttonAvanti.Enabled = true;
            }
            else {
                this.accSelezionato = null;
                this.certSelezionato = null;
                this.descrizioneProblemaSelezionato = null;
                this.pianoSelezionato = null;
                
                MessageBox.Show("Impossibile collegare l'accertamento", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Wired to every radio button, so one switch can raise it more than once. Each run reads
        /// whichever button is checked at that moment, so the outcome follows the final state. The
        /// Piano and Concessioni branches run only when VisualizzaConcessioni() has made those
        /// buttons visible. Every mode except the patient one shows the note warning and disables
        /// "Fine" until a row is picked.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e) {
            Cursor = Cursors.WaitCursor;
            if (radioButtonAllegato.Checked)
            {
                riferimentoAllegato = RiferimentoAllegato.allegati;
                this.textBoxSelezionato.Text = "Allegato al paziente";
                labelAvvisoNota.Visible = false;
                buttonAvanti.Enabled = true;
            }
            else if (radioButtonAccertamento.Checked)
            {
                riferimentoAllegato = RiferimentoAllegato.accertamenti;
                this.textBoxSelezionato.Text = "Accertamento: ";
                labelAvvisoNota.Visible = true;
                buttonAvanti.Enabled = false;
            }
            else if (radioButtonCertificato.Checked)
            {
                riferimentoAllegato = RiferimentoAllegato.certificati;
                this.textBoxSelezionato.Text = "Certificato: ";
                labelAvvisoNota.Visible = true;
                buttonAvanti.Enabled = false;
            }
            else if (radioButtonDescrizioniProblema.Checked)
            {
                riferimentoAllegato = RiferimentoAllegato.descrizioniProblemi;
                this.textBoxSelezionato.Text = "Descrizioni: ";
                labelAvvisoNota.Visible = true;
                buttonAvanti.Enabled = false;
            }
            else if (radioButtonPiano.Checked)
            {
                riferimentoAllegato = RiferimentoAllegato.pianiterapeutici;
                this.textBoxSelezionato.Text = "Piani terapeutici: ";
                labelAvvisoNota.Visible = true;
                buttonAvanti.Enabled = false;
            }
            else if (radioButtonConcessioni.Checked)
            {
                riferimentoAllegato = RiferimentoAllegato.concessioni;
                this.textBoxSelezionato.Text = "Autorizzazione: ";
                labelAvvisoNota.Visible = true;
                buttonAvanti.Enabled = false;
            }
            else if (radioButtonAllegatoEsistente.Checked)
            {
                this.riferimentoAllegato = RiferimentoAllegato.allegati;
                this.textBoxSelezionato.Text = "Allegato: ";
                this.labelAvvisoNota.Visible = true;
                buttonAvanti.Enabled = false;
            }
            else if (radioButtonProblema.Checked)
            {
                riferimentoAllegato = RiferimentoAllegato.problemi;
                this.textBoxSelezionato.Text = "Problemi: ";
                labelAvvisoNota.Visible = true;
                buttonAvanti.Enabled = false;
            }
            // Clears all seven selections so a pick from an earlier mode can't remain non-null and
            // fail the exactly-one check in buttonAvanti_Click.
            this.accSelezionato = null;
            this.certSelezionato = null;
            this.descrizioneProblemaSelezionato = null;
            this.pianoSelezionato = null;
            this.concessioneSelezionata = null;
            this.problemaSelezionato = null;
            this.allegatoSelezionato = null;
            PopolaAllegati();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Each branch rebinds the Data and Nome columns to the property names of that mode's item
        /// type before setting DataSource. Patient mode clears the grid instead. Query failures are
        /// logged and leave the previous DataSource in place, even though the column bindings may
        /// already have changed.
        /// </summary>
        private void PopolaAllegati() {
            try {
                if (radioButtonAllegato.Checked) {
                    this.dataGridView1.DataSource = null;
                }
                else if (radioButtonAccertamento.Checked) {
                    ColumnData.DataPropertyName = "DataRegistrazione";
                    ColumnNome.DataPropertyName = "Nome";
                    this.dataGridView1.DataSource = this.letturaDaDb.GetAccertamenti(this.codicePaziente);
                }
                else if (radioButtonCertificato.Checked) {
                    ColumnData.DataPropertyName = "DataRegistrazione";
                    ColumnNome.DataPropertyName = "Nome";
                    this.dataGridView1.DataSource = this.letturaDaDb.GetCertificati(this.codicePaziente);
                }
                else if (radioButtonDescrizioniProblema.Checked) {
                    ColumnData.DataPropertyName = "DataOpen";
                    ColumnNome.DataPropertyName = "Descrizione";
                    this.dataGridView1.DataSource = this.letturaDaDb.GetDiario(this.codicePaziente);
                }
                else if (radioButtonProblema.Checked) {
                    ColumnData.DataPropertyName = "DataOpen";
                    ColumnNome.DataPropertyName = "Descrizione";
                    this.dataGridView1.DataSource = this.letturaDaDb.GetProblemi(this.codicePaziente);
                }
                else if (radioButtonPiano.Checked)
                {
                    ColumnData.DataPropertyName = "DataAutorizzazione";
                    ColumnNome.DataPropertyName = "Nome";
                    this.dataGridView1.DataSource = this.letturaDaDb.GetPianiTerapeutici(this.codicePaziente);
                }
                else if (radioButtonConcessioni.Checked)
                {
                    // Each Concessione is wrapped in an ExtConcessione, and the Nome column binds
                    // to NomePpip, so the grid reads that column from the wrappers rather than
                    // from the records.
                    ColumnData.DataPropertyName = "DataAutorizzazione";
                    ColumnNome.DataPropertyName = "NomePpip";

                    List<ExtConcessione> extCon = new List<ExtConcessione>();
                    IEnumerable<Concessione> concessioniEnum = this.letturaDaDb.GetConcessioni(this.codicePaziente);
                    foreach (Concessione concessione in concessioniEnum)
                    {

                        ExtConcessione extConcessione = new ExtConcessione(concessione);
                        extCon.Add(extConcessione);
                    }
                    this.dataGridView1.DataSource = extCon;
                                                          
                }
                else if (radioButtonAllegatoEsistente.Checked)
                {
                    ColumnData.DataPropertyName = "DataInserimento";
                    ColumnNome.DataPropertyName = "Annotazione";
                    this.dataGridView1.DataSource = this.letturaDaDb.GetAllegatiAlPaziente(this.codicePaziente);
                }
            } catch (Exception ex) {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Patient mode always succeeds and clears every selection, so a caller sees only
        /// Riferimento set to allegati. Every other mode needs its own field non-null and all six
        /// others null. For example, in certificate mode a picked Certificato passes, while a mode
        /// with no row picked leaves its field null and shows "Selezione non valida".
        /// </summary>
        private void buttonAvanti_Click(object sender, EventArgs e) {
            bool bOk = false;
            if (radioButtonAllegato.Checked) {
                accSelezionato = null;
                certSelezionato = null;
                descrizioneProblemaSelezionato = null;
                problemaSelezionato = null;
                pianoSelezionato = null;
                allegatoSelezionato = null;
                concessioneSelezionata = null;
                bOk = true;
            }
            else if (radioButtonAccertamento.Checked) {
                if (problemaSelezionato == null && accSelezionato != null && certSelezionato == null && descrizioneProblemaSelezionato == null && pianoSelezionato == null && allegatoSelezionato == null && concessioneSelezionata == null)
                {
                    bOk = true;
                }
            }
            else if (radioButtonCertificato.Checked) {
                if (problemaSelezionato == null && accSelezionato == null && certSelezionato != null && descrizioneProblemaSelezionato == null && pianoSelezionato == null && allegatoSelezionato == null && concessioneSelezionata == null)
                {
                    bOk = true;
                }
            }
            else if (radioButtonDescrizioniProblema.Checked) {
                if (problemaSelezionato == null && accSelezionato == null && certSelezionato == null && descrizioneProblemaSelezionato != null && pianoSelezionato == null && allegatoSelezionato == null && concessioneSelezionata == null)
                {
                    bOk = true;
                }
            }
            else if (radioButtonProblema.Checked) {
                if (problemaSelezionato != null && accSelezionato == null && certSelezionato == null && descrizioneProblemaSelezionato == null && pianoSelezionato == null && allegatoSelezionato == null && concessioneSelezionata == null)
                {
                    bOk = true;
                }
            }
            else if (radioButtonPiano.Checked)
            {
                if (problemaSelezionato == null && accSelezionato == null && certSelezionato == null && descrizioneProblemaSelezionato == null && pianoSelezionato != null && allegatoSelezionato == null && concessioneSelezionata == null)
                {
                    bOk = true;
                }
            }
            else if (radioButtonConcessioni.Checked)
            {
                if (problemaSelezionato == null && accSelezionato == null && certSelezionato == null && descrizioneProblemaSelezionato == null && pianoSelezionato == null && allegatoSelezionato == null && concessioneSelezionata != null)
                {
                    bOk = true;
                }
            }
            else if (radioButtonAllegatoEsistente.Checked)
            {
                if (problemaSelezionato == null && accSelezionato == null && certSelezionato == null && descrizioneProblemaSelezionato == null && pianoSelezionato == null && allegatoSelezionato != null && concessioneSelezionata == null)
                {
                    bOk = true;
                }
            }
            if (bOk) {
                // Setting DialogResult already ends a modal ShowDialog; Close also covers a form
                // opened with Show.
                this.DialogResult = DialogResult.OK;
                this.Close();
            } else {
                MessageBox.Show("Selezione non valida");
            }
        }

        private void panelTop_Paint(object sender, PaintEventArgs e) {

        }

        private void radioButtonPiano_CheckedChanged(object sender, EventArgs e) {

        }
    }
}
