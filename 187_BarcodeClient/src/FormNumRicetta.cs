/*
 * Modal dialog where the user types a number in five parts: region (3 characters), year (2),
 * progressive (7), ASL (2) and type (1). The parts are joined in that order into one 15-character
 * barcode. Shown pre-fills the region, year and order checkbox. OK runs Controlla, saves through
 * _client.SetBarcode, logs with BarcodeClient.ScriviLogBlocchetto and then closes with
 * DialogResult.OK, after which the caller reads Barcode and OrdineInverso. The TextChanged
 * handlers move focus to the next box once the current box reaches its MaxLength.
 */
using System;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;

namespace Barcode.Client
{
    /// <summary>
    /// Finestra progettata per impostare il numero di ricetta del blocchetto 
    /// in sostituzione della barra del database
    /// </summary>
    public partial class FormNumRicetta : Form
    {
        #region Campi

        /// <summary>
        /// Used both to validate the check code in Controlla and to save the barcode on OK.
        /// </summary>
        private IBarcodeClient _client;
        private string _nomeStampante;
        private string _codiceRegione;
        private string _annoCorrente;
        private string _user;
        /// <summary>
        /// Only asked whether the barcode already exists, in Controlla.
        /// </summary>
        private IMillewin _sylenor;

        #endregion

        #region Costruttori

        public FormNumRicetta(IBarcodeClient client, string nomeStampante, string codiceRegione, string anno, string user, IMillewin sylenor)
        {
            // Only stores values here; the boxes are filled later in FormNumRicetta_Shown, so
            // OrdineInverso can still be set after construction.
            InitializeComponent();

            _client = client;
            _nomeStampante = nomeStampante;
            _codiceRegione = codiceRegione;
            _annoCorrente = anno;
            _user = user;
            _sylenor = sylenor;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Set each time OK passes Controlla, even if the save then fails and the dialog stays
        /// open.
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// Read on Shown to preset the checkbox and overwritten from the checkbox on OK, so it
        /// serves as both input and output.
        /// </summary>
        public bool OrdineInverso { get; set; }

        #endregion

        #region Eventi

        private void FormNumRicetta_Shown(object sender, EventArgs e)
        {
            this.checkBoxOrdineInverso.Checked = OrdineInverso;
            // Assigning Text raises TextChanged, so a 3-character region followed by a 2-character
            // year moves focus on to the progressive box. The progressive, ASL and type boxes
            // start empty.
            this.textBoxRegione.Text = _codiceRegione;
           
            this.textBoxAnno.Text = _annoCorrente;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Controlla may show several message boxes and returns false if the user stops at any
            // warning; nothing is saved in that case.
            if(Controlla())
            {
                //Forma il barcode e salva le proprietà
                Barcode = textBoxRegione.Text + textBoxAnno.Text + textBoxProgressivo.Text + textBoxAsl.Text + textBoxTipo.Text;
                OrdineInverso = checkBoxOrdineInverso.Checked;

                //Salva e controlla la correttezza del barcode -> gestisce già le eccezioni di BL
                var retVal = 0;
                // A non-zero return code from SetBarcode means the barcode was not saved, so
                // nothing is logged and the dialog stays open.
                _client.SetBarcode(_nomeStampante, Barcode, OrdineInverso, out retVal);
                if (retVal != 0)
                    return;

                //Logga l'operazione -> gestisce già le eccezioni di BL
                BarcodeClient.ScriviLogBlocchetto(_nomeStampante, Barcode, _user, true);

                // Setting DialogResult on a modal form closes it, so the form only closes after a
                // zero return code and the log entry.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Checks run in a fixed order: all five boxes non-empty, then exact lengths of region,
        /// year, progressive and ASL, then the check code, then the duplicate lookup. The first
        /// failure shows a message and returns false. The type box needs no length check because
        /// its MaxLength of 1 plus the non-empty check already force one character.
        /// </summary>
        private bool Controlla()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                //Controllare Codice Regione
                if (string.IsNullOrEmpty(textBoxRegione.Text))
                {
                    MessageBox.Show("I campi non possono essere vuoti.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //Controllare Anno
                if (string.IsNullOrEmpty(textBoxAnno.Text))
                {
                    MessageBox.Show("I campi non possono essere vuoti.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //Controllare Progressivo
                if (string.IsNullOrEmpty(textBoxProgressivo.Text))
                {
                    MessageBox.Show("I campi non possono essere vuoti.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //Controllare Asl
                if (string.IsNullOrEmpty(textBoxAsl.Text))
                {
                    MessageBox.Show("I campi non possono essere vuoti.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //Controllare Tipo Ricetta
                if (string.IsNullOrEmpty(textBoxTipo.Text))
                {
                    MessageBox.Show("I campi non possono essere vuoti.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //controlla che Regione (codice aziendale/istat) sia di tre cifre
                if (textBoxRegione.Text.Length != 3)
                {
                    MessageBox.Show("Formato codice regione non valido.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //controlla che anno sia di due cifre
                if (textBoxAnno.Text.Length != 2)
                {
                    MessageBox.Show("Formato anno non valido.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //controlla che progressivo sia di 7 cifre
                if (textBoxProgressivo.Text.Length != 7)
                {
                    MessageBox.Show("Formato progressivo non valido.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                //controlla che Asl sia di due cifre
                if (textBoxAsl.Text.Length != 2)
                {
                    MessageBox.Show("Formato codice Asl non valido.", "Barcode",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Same concatenation as buttonOK_Click: 3+2+7+2+1 characters give a 15-character
                // code. A failed check code is only a warning, and answering Yes continues to the
                // duplicate lookup.
                var codice = textBoxRegione.Text + textBoxAnno.Text + textBoxProgressivo.Text + textBoxAsl.Text + textBoxTipo.Text;
                //controlla che tipo regola sia corretta e che il barcode sia in un range corretto                
                if (!_client.CheckCodiceControllo(codice, textBoxTipo.Text))
                    if (
                        MessageBox.Show("Numero di ricetta non corretto.\nContinuare comunque?", "Barcode",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return false;
                    }
                // A barcode already known here is also only a warning, which the user can accept
                // with Yes.
                if (_sylenor.EsisteBarCodeInDB(codice))
                {
                    if (MessageBox.Show("Attenzione!" + Environment.NewLine + "Il blocchetto è  già presente a sistema." + Environment.NewLine +
                            "Desideri procedere comunque?", "Barcode",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on every return and on the rethrow, so the wait cursor set at the start is
                // always reset.
                Cursor.Current = Cursors.Default;
            }
        }

        private void buttonAnnulla_Click(object sender, EventArgs e)
        {
            // Closes with DialogResult.Cancel only after the user confirms with Yes; answering No
            // keeps the dialog open with its data.
            if (MessageBox.Show(
                    "I dati non sono stati salvati"+Environment.NewLine+"Continuare?",
                    "Barcode",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                DialogResult = DialogResult.Cancel;
        }

        private void textBoxRegione_TextChanged(object sender, EventArgs e)
        {
            // Moves focus to the year box once the region holds its 3 characters.
            if (textBoxRegione.TextLength == textBoxRegione.MaxLength)
                this.textBoxAnno.Focus();
        }

        private void textBoxProgressivo_TextChanged(object sender, EventArgs e)
        {
            // Wired in InitializeComponent to textBoxAnno's TextChanged: it tests the year box
            // and, at 2 characters, moves focus to the progressive box.
            if (textBoxAnno.TextLength == textBoxAnno.MaxLength)
                this.textBoxProgressivo.Focus();
        }

        private void textBoxAsl_TextChanged(object sender, EventArgs e)
        {
            // Wired to textBoxProgressivo's TextChanged; at 7 characters, focus goes to the ASL
            // box.
            if (textBoxProgressivo.TextLength == textBoxProgressivo.MaxLength)
                this.textBoxAsl.Focus();
        }

        private void textBoxTipo_TextChanged(object sender, EventArgs e)
        {
            // Wired to textBoxAsl's TextChanged; at 2 characters, focus goes to the type box,
            // which has no TextChanged handler of its own.
            if (textBoxAsl.TextLength == textBoxAsl.MaxLength)
                this.textBoxTipo.Focus();
        }
        #endregion
    }
}
