/*
 * Shows and edits the attachment settings: the main attachments folder, the extra search folders,
 * the scanner driver, the default view and, when the cloud is enabled, cloud usage and the
 * automatic download/upload flags. The constructor reads every value through LogicImpostazioni and
 * puts it into the controls. From then on each control's event handler writes its change back at
 * once, except the typed main path, which is checked and saved only when Chiudi is pressed. The
 * fields usaWia and tipiVisualizzazione hold the last stored value, so handlers can tell a real
 * user change from one caused by loading. The mass-send and encrypt buttons do no work here: they
 * close the form with DialogResult.Yes or DialogResult.Retry for the caller to act on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using GestioneAllegatiLib;
using Beans;
using log4net;
using Eu.Teltaza.MilleCommons.Beans;
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati
{
    public partial class frmImpostazioni : Form
    {
        private ILog logger = LogManager.GetLogger(typeof(frmImpostazioni));
        /// <summary>
        /// Reads and writes every setting; each handler depends on it, so it must be assigned
        /// before any control is given a stored value.
        /// </summary>
        private LogicImpostazioni impostazioniLogic;
        private IUser medicoLoggato;
        /// <summary>
        /// Stored scanner driver code: 1 is WIA, 2 is TWAIN legacy, and any other value is treated
        /// as plain TWAIN.
        /// </summary>
        private int usaWia;
        /// <summary>
        /// Last view type read from or successfully written to storage; TipoDiVisualizzazione
        /// exposes it to the caller after the dialog.
        /// </summary>
        private TipiVisualizzazione tipiVisualizzazione;
        public TipiVisualizzazione TipoDiVisualizzazione
        {            
            get
            {
                return tipiVisualizzazione;
            }
        }

        public frmImpostazioni(IUser utente, LogicCloud cloudLogic, LogicImpostazioni imp)
        {
            this.InitializeComponent();
            
            // Assigned right after InitializeComponent and before the populate calls, because
            // setting checked states below fires handlers that use medicoLoggato and
            // impostazioniLogic.
            this.medicoLoggato = utente;
            this.impostazioniLogic = imp;
            this.Text = this.Text + " - Versione: " + Application.ProductVersion;

            this.textBoxMain.Text = this.impostazioniLogic.GetMainPath();

            List<string> altreCartelleRicerca = this.impostazioniLogic.SavedPaths();
            
            //
            // Popolo la Grid dei parametri
            //
            this.PopolaGridPathAggiuntive(altreCartelleRicerca);

            //
            // Popolo i driver dello scanner
            //
            this.popolaDriverScanner();

            //
            // Popolo il tipo di visualizzazione
            //
            this.popolaVisualizzazione();

            //
            // Popolo i dati di utilizzo del cloud
            //
            tableLayoutPanel1.Visible = cloudLogic.CloudEnabled;
            
            // The cloud group box and the mass-send button are hidden and disabled in the designer
            // and are turned on only if this block gets through without an exception.
            if (cloudLogic.CloudEnabled)
            {
                try
                {
                    long spazioLibero, spazioTotale;
                    if (cloudLogic.GetSpazioOccupato(out spazioLibero, out spazioTotale))
                    {
                        long spazioOccupato = (spazioTotale - spazioLibero);
                        // The bar shows the free share, floored: 250 MB free of 1000 MB gives 25.
                        // With a total of 0 the division gives NaN or Infinity, Convert.ToInt32
                        // throws, and the catch below logs it, skipping the checkbox setup.
                        double percent = ((double)(spazioLibero)) / ((double)(spazioTotale)) * 100;

                        this.progressBarSpaceLeft.Maximum = 100;
                        this.progressBarSpaceLeft.Value = Convert.ToInt32(Math.Floor(percent));
                        // Bytes are divided by 1048576 (1024 × 1024) to get MB, shown with two
                        // decimals; 524288000 bytes shows as 500.00. This box receives the
                        // occupied amount, not the free amount.
                        this.textBoxSpazioLibero.Text = ((Convert.ToDouble(spazioOccupato)/1048576)).ToString("N2");                        
                        this.textBoxSpazioTotale.Text = ((Convert.ToDouble(spazioTotale) / 1048576)).ToString("N2");
                    }

                    // The designer starts both checkboxes checked, so each is set here to the
                    // stored value. Setting Checked fires the CheckedChanged handlers, which write
                    // the value back through impostazioniLogic.
                    if (impostazioniLogic.GetDownloadAutomatico(utente))
                    {
                        this.checkBoxDownloadAuto.Checked = true;
                    }
                    else
                    {
                        this.checkBoxDownloadAuto.Checked = false;
                    }
                    if (impostazioniLogic.GetUploadAutomatico(utente))
                    {
                        this.checkBoxUploadAutomatico.Checked = true;
                    }
                    else
                    {
                        this.checkBoxUploadAutomatico.Checked = false;
                    }
                    // Reached only when reading the usage and both flags raised no exception.
                    // Otherwise the group stays hidden and the stored flags are left unchanged.
                    this.groupBoxModalitaAuto.Enabled = true;
                    this.groupBoxModalitaAuto.Visible = true;
                    
                    this.buttonInvioMassivo.Visible = true;
                }
                catch (Exception e)
                {
                    logger.Error(e);
                }
            }
            // Only a TITOLARE user sees the encrypt button.
            if(utente.Tipo == TipoUtente.TITOLARE)
            {
                this.buttonCrypt.Visible = true;
            }
            else
            {
                this.buttonCrypt.Visible = false;
            }
        }

        /// <summary>
        /// Saves the chosen folder straight away. Because the text box now matches the stored path,
        /// CheckAndSaveMainPath finds no difference on close and does not save it again.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBoxMain.Text = this.folderBrowserDialog1.SelectedPath;

                if (impostazioniLogic.SetMainPath(this.textBoxMain.Text))
                {
                    MessageBox.Show("Cartella allegati modificata. Chiudere e riaprire la finestra degli allegati perchè tutte le modifiche abbiano effetto.", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch: each path becomes one unchecked row, and the button
        /// column shows its fixed "Sfoglia" text. A null or empty list leaves the grid empty.
        /// </summary>
        private void PopolaGridPathAggiuntive(List<string> strPaths)
        {
            this.dataGridViewRicerca.Rows.Clear();

            if (strPaths !=null && strPaths.Count > 0)
            {
                foreach (string strPath in strPaths)
                {
                    // The explicit false matters: buttonElimina_Click and CheckForCheckedValue
                    // cast column 0 straight to bool, and a null value would make that cast throw.
                    object[] dataToBind = {false, strPath};
                    this.dataGridViewRicerca.Rows.Add(dataToBind);
                }
            }

        }

        private void buttonAddFolder_Click(object sender, EventArgs e)
        {
            //
            // Aggiungi cartella
            // 
            this.Cursor = Cursors.WaitCursor; 
            try
            {
                if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    List<string> strPathList = new List<string>();
                    // SetAdditionalPath takes a list, so the single chosen folder is wrapped in a
                    // one-item list.
                    strPathList.Add(this.folderBrowserDialog1.SelectedPath);

                    // Aggiunge le cartelle ai settings
                    this.impostazioniLogic.SetAdditionalPath(strPathList);

                    // Aggiorno la grid
                    PopolaGridPathAggiuntive(this.impostazioniLogic.SavedPaths());
                }                
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            // Restored after the catch, so the wait cursor is cleared whether the dialog succeeds,
            // is cancelled or throws.
            this.Cursor = Cursors.Default; 
        }

        private void buttonElimina_Click(object sender, EventArgs e)
        {
            //
            // ELimina tutte le righe selezionate
            //
            this.Cursor = Cursors.WaitCursor; 
            try
            {
                // Paths are deleted by the text in column 1. The grid is rebuilt only after the
                // loop, so the collection being walked does not change during the loop.
                foreach (DataGridViewRow dgvRow in dataGridViewRicerca.Rows)
	            {
                    //
                    // Solo le righe selezionate dall'utente
                    //
                    bool bToDelete = (bool)dgvRow.Cells[0].Value;
                    if (bToDelete)
                    {
                        this.impostazioniLogic.DeleteAdditionalPath(dgvRow.Cells[1].Value.ToString());
                    }
                }

                // Aggiorno la grid
                PopolaGridPathAggiuntive(this.impostazioniLogic.SavedPaths());

                //Disabilita Elimina se non non ci sono righe selezionate
                this.buttonElimina.Enabled = this.CheckForCheckedValue();

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            this.Cursor = Cursors.Default; 
        }
        
        /// <summary>
        /// Returns true as soon as one row's column 0 is checked. If a cast throws, the error is
        /// logged and the value found so far, usually false, is returned.
        /// </summary>
        private bool CheckForCheckedValue()
        {
            bool checkedFound = false;
            
            try
            {
                foreach (DataGridViewRow dgvRow in dataGridViewRicerca.Rows)
                {
                    DataGridViewCheckBoxCell checkBox = (DataGridViewCheckBoxCell)dgvRow.Cells[0];
                    if ((bool)checkBox.Value)
                    {
                        checkedFound = true;
                        break;
                    }
                }                
            }
            catch (Exception e)
            {                
                logger.Error(e);
            }
            return checkedFound;
        }

        private void dataGridViewRicerca_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                //
                // Viene premuto "Sfoglia"
                //
                if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn &&
                    e.RowIndex >= 0)
                {
                    DataGridViewRow dgvRow = dgv.Rows[e.RowIndex];
                    
                    if (dgvRow.Cells.Count == 3)
                    {
                        string strOldPath = dgvRow.Cells[1].Value.ToString();
                        if (!string.IsNullOrEmpty(strOldPath))
                        {
                            // Opens the dialog on the row's current folder so the user starts from
                            // it.
                            this.folderBrowserDialog1.SelectedPath = strOldPath;
                        }

                        if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                        {
                            // The old path is removed only once the new folder is known to exist.
                            // A cancelled dialog or a bad folder leaves the stored path and the
                            // row untouched.
                            if (Directory.Exists(this.folderBrowserDialog1.SelectedPath))
                            {
                                //
                                // Elimina il vecchio path
                                //
                                this.impostazioniLogic.DeleteAdditionalPath(strOldPath);
                                
                                //
                                // Aggiunge il nuovo path
                                //
                                List<string> strPathList = new List<string>();
                                strPathList.Add(this.folderBrowserDialog1.SelectedPath);

                                // Aggiunge le cartelle ai settings
                                this.impostazioniLogic.SetAdditionalPath(strPathList);

                                // Only this cell is updated instead of rebuilding the grid, so the
                                // row keeps its position and its checkbox state.
                                dgvRow.Cells[1].Value = this.folderBrowserDialog1.SelectedPath;
                            }
                            else
                            {
                                MessageBox.Show("Cartella non valida", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                logger.Error(ex);
            }
            this.Cursor = Cursors.Default; 
        }

        private void dataGridViewRicerca_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the checkbox column controls whether Elimina is enabled; path edits from the
            // browse button are ignored here.
            if (e.ColumnIndex == 0)
            {
                this.buttonElimina.Enabled = CheckForCheckedValue();
            }
        }

        /// <summary>
        /// A checkbox cell stays in edit mode until it loses focus, so CellValueChanged would fire
        /// late. Committing here makes a click update the Elimina button at once.
        /// </summary>
        private void dataGridViewRicerca_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                DataGridView dgv = (DataGridView)sender;
                if (dgv.CurrentCell is DataGridViewCheckBoxCell) dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            this.Cursor = Cursors.Default; 
        }

        /// <summary>
        /// Fires only when the checked state really changes. During loading that means a stored
        /// false, which moves the designer's default true to false and writes false back.
        /// </summary>
        private void checkBoxDownloadAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxDownloadAuto.Checked)
            {
                impostazioniLogic.SetDownloadAutomatico(medicoLoggato, true);
            }
            else
            {
                impostazioniLogic.SetDownloadAutomatico(medicoLoggato, false);
            }
        }

        private void checkBoxUploadAutomatico_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxUploadAutomatico.Checked)
            {
                this.impostazioniLogic.SetUploadAutomatico(this.medicoLoggato, true);
            }
            else
            {
                this.impostazioniLogic.SetUploadAutomatico(this.medicoLoggato, false);
            }
        }

        /// <summary>
        /// Only this button checks and saves a main path typed by hand; the mass-send and encrypt
        /// buttons close without doing so.
        /// </summary>
        private void buttonChiudi_Click(object sender, EventArgs e)
        {
            CheckAndSaveMainPath();
            this.Close();
        }

        private void panelBottom_Paint(object sender, PaintEventArgs e)
        {

        }

        private void buttonInvioMassivo_Click(object sender, EventArgs e)
        {
            // The caller reads Yes as a request to send every attachment to the cloud.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void buttonCrypt_Click(object sender, EventArgs e)
        {
            // The caller reads Retry as a request to encrypt every attachment.
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }

        private void CheckAndSaveMainPath()
        {
            string pathCorrente = (this.textBoxMain.Text);
            string pathRegistro = this.impostazioniLogic.GetMainPathFromRegistry();
            // Both sides are upper-cased so that a difference in letter case alone, such as
            // C:\Allegati against c:\allegati, does not count as a change.
            if (!string.IsNullOrEmpty(pathCorrente))
                pathCorrente = pathCorrente.ToUpperInvariant();
            if (!string.IsNullOrEmpty(pathRegistro))
                pathRegistro = pathRegistro.ToUpperInvariant();
            // A null value on one side and an empty string on the other compare as different, so a
            // save is attempted in that case too.
            if (pathRegistro != pathCorrente)
            {
                if (impostazioniLogic.SetMainPath(this.textBoxMain.Text))
                {
                    MessageBox.Show("Cartella allegati modificata. Chiudere e riaprire la finestra degli allegati perchè tutte le modifiche abbiano effetto.", "Millewin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void popolaDriverScanner()
        {
            // usaWia is set before any radio button is checked. The handler then finds the checked
            // button already matching usaWia and writes nothing back during loading.
            this.usaWia = this.impostazioniLogic.GetScannerDriver(this.medicoLoggato);

            if (this.usaWia == 1)
            {
                this.radioButtonWIA.Checked = true;
            }
            else if (this.usaWia == 2)
            {
                this.radioButtonLegacy.Checked = true;
            }
            else
            {
                this.radioButtonTwain.Checked = true;
            }
        }

        /// <summary>
        /// Any count above 0 from SetScannerDriver counts as success; 0 or less returns false.
        /// </summary>
        private bool setDriverScanner(int usaDriverWia)
        {
            if (this.impostazioniLogic.SetScannerDriver(this.medicoLoggato, usaDriverWia) > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Wired to both TWAIN and WIA. Legacy has no handler of its own: picking it unchecks
        /// whichever of the other two was checked, and that uncheck brings control here. The branch
        /// for the current usaWia stores only a button other than the current one. Example: usaWia
        /// is 0 and WIA is clicked. The WIA event stores 1 and sets usaWia to 1. The TWAIN uncheck
        /// event then finds neither TWAIN nor Legacy checked, so it stores nothing.
        /// </summary>
        private void radioButtonTwain_CheckedChanged(object sender, EventArgs e)
        {
            if (this.usaWia == 1)
            {
                if (this.radioButtonTwain.Checked)
                {
                    if (this.setDriverScanner(0))
                    {
                        // usaWia changes only when the write succeeds. After a failed write the
                        // buttons no longer match usaWia, and the next click compares against the
                        // old value.
                        this.usaWia = 0;
                    }
                }
                else if (this.radioButtonLegacy.Checked)
                {
                    if (this.setDriverScanner(2))
                    {
                        this.usaWia = 2;
                    }
                }
            }
            else if (this.usaWia == 2) 
            {
                if (this.radioButtonTwain.Checked)
                {
                    if (this.setDriverScanner(0))
                    {
                        this.usaWia = 0;
                    }
                }
                else if (this.radioButtonWIA.Checked)
                {
                    if (this.setDriverScanner(1))
                    {
                        this.usaWia = 1;
                    }
                }
            }
            else 
            {
                if (this.radioButtonWIA.Checked)
                {
                    if (this.setDriverScanner(1))
                    {
                        this.usaWia = 1;
                    }
                }
                else if (this.radioButtonLegacy.Checked)
                {
                    if (this.setDriverScanner(2))
                    {
                        this.usaWia = 2;
                    }
                }
            }
        }

        private void popolaVisualizzazione()
        {
            // The field is set before checking a button. A stored value that matches none of the
            // three cases leaves the designer's larghezza button checked, while the field keeps
            // the stored value.
            this.tipiVisualizzazione = this.impostazioniLogic.GetTipoVisualizzazione(this.medicoLoggato);

            if (TipiVisualizzazione.centoPerCento == this.tipiVisualizzazione)
            {
                // This check fires radioButton100_CheckedChanged, which writes centoPerCento back
                // once. The designer's larghezza button becomes unchecked, and its handler stops
                // at the Checked test.
                radioButton100.Checked = true;
            }
            else if (TipiVisualizzazione.larghezza == this.tipiVisualizzazione)
            {
                radioButtonAdattaLargheazza.Checked = true;
            }
            else if (TipiVisualizzazione.pagina == this.tipiVisualizzazione)
            {
                radioButtonAdattaPagina.Checked = true;
            }
        }

        private void radioButtonAdattaLargheazza_CheckedChanged(object sender, EventArgs e)
        {
            // With &&, the unchecked button in each pair stops at the Checked test. Only the newly
            // checked button calls setAdatta, so one switch produces one write.
            if (this.radioButtonAdattaLargheazza.Checked && this.setAdatta(TipiVisualizzazione.larghezza))
            {
               this.tipiVisualizzazione = TipiVisualizzazione.larghezza;
            }
        }

        private void radioButtonAdattaPagina_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonAdattaPagina.Checked && this.setAdatta(TipiVisualizzazione.pagina))
            {
                this.tipiVisualizzazione = TipiVisualizzazione.pagina;
            }
        }

        private void radioButton100_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton100.Checked && this.setAdatta(TipiVisualizzazione.centoPerCento))
            {
                this.tipiVisualizzazione = TipiVisualizzazione.centoPerCento;
            }
        }

        /// <summary>
        /// Same success rule as setDriverScanner: a result of 0 or less leaves tipiVisualizzazione
        /// at its previous value.
        /// </summary>
        private bool setAdatta(TipiVisualizzazione tipo)
        {
            if (this.impostazioniLogic.SetTipoVisualizzazione(this.medicoLoggato, tipo) > 0)
            {
                return true;
            }

            return false;
        }

    }
}
