/*
 * Validates the PDTA15 clinical records attached to each patient, flags the patients whose values
 * are badly formatted or not allowed, and drives the 59Bis verification and send from the form.
 * AverificaPdta fills and sorts the shared _presenti and _PDTA15 lists, and the grid, the "only
 * selected" filter and the send button all read _presenti later. The verify button checks the
 * region, the period and the profile, then asks the extraction manager for a send mode and
 * collects credentials or a target file. It hands the work to a background worker. The
 * cell-formatting handlers colour error rows and fill in missing text while the grids paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Beans;
using log4net;
using Elvetia.Millewin.Contract;
using Utility;
using Newtonsoft.Json;
using Eu.Teltaza.MilleCommons.Utility;
using LACN;

namespace Flussi59BisCom
{
    public partial class FormEstr59Bis : Form
    {
        #region Helpers
        /// <summary>
        /// Each patient whose record is non-null is checked, flagged on its own Assistito59Bis
        /// object and appended to _presenti and _PDTA15; patients with a null record are left out
        /// of both lists. This method appends without clearing the lists first.
        /// </summary>
        private void AverificaPdta(Dictionary<Assistito59Bis, PDTA15> pdta)
        {
            foreach (var item in pdta)
            {
                if (item.Value != null)
                {
                    // Only receives the parse result; the checks need to know whether parsing
                    // succeeded, not the parsed value.
                    double dummyDouble;
                    // Empty strings pass, while a non-empty value that double.TryParse rejects
                    // under the current culture, for example "abc", adds a format error. Each
                    // failing field appends its own line, so three bad fields give three messages.
                    if (!string.IsNullOrEmpty(item.Value.RegMCV10Anni) && !double.TryParse(item.Value.RegMCV10Anni, out dummyDouble))
                    {
                        AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                    }

                    foreach (var bpco in item.Value.BpcoList)
                    {

                        // This one literal value is rejected outright. Unlike AddErrore, the
                        // appended message carries no "Errore Parametri PDTA15:" prefix.
                        if (bpco.RegICDIXbpco.Equals("274.0"))
                        {
                            item.Key.Errore = true;
                            item.Key.TipoErrore = tipoErrore.Errore;
                            item.Key.DescErrore += (string.IsNullOrEmpty(item.Key.DescErrore) ? string.Empty : Environment.NewLine) + Properties.Settings.Default.PDTA_ERR_VALORENONAMMESSO;
                        }
                        if (!string.IsNullOrEmpty(bpco.Per100FEV1) && !double.TryParse(bpco.Per100FEV1, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(bpco.RegStadioAgenas) && !double.TryParse(bpco.RegStadioAgenas, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(bpco.RegSaturazione) && !double.TryParse(bpco.RegSaturazione, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(bpco.RegMRC) && !double.TryParse(bpco.RegMRC, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                    }
                    foreach (var diabete in item.Value.DiabeteList)
                    {
                        if (!string.IsNullOrEmpty(diabete.RegGlicata) && !double.TryParse(diabete.RegGlicata, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(diabete.RegGlicemia) && !double.TryParse(diabete.RegGlicemia, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(diabete.RegCreatinina) && !double.TryParse(diabete.RegCreatinina, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(diabete.RegMicroAlbuminuria) && !double.TryParse(diabete.RegMicroAlbuminuria, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(diabete.RegColesteroloTOT) && !double.TryParse(diabete.RegColesteroloTOT, out dummyDouble))

                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(diabete.RegColesteroloLDL) && !double.TryParse(diabete.RegColesteroloLDL, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(diabete.RegColesteroloHDL) && !double.TryParse(diabete.RegColesteroloHDL, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(diabete.RegTrigliceridi) && !double.TryParse(diabete.RegTrigliceridi, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }

                        // A fundus text made only of spaces, like "   ", counts as empty after
                        // spaces are removed, and it is an error only when a fundus date is
                        // present. A null text skips this branch and the next one, because the
                        // next one also needs a non-empty value.
                        if (diabete.RegFundus != null && string.IsNullOrEmpty(diabete.RegFundus.Replace(" ", string.Empty)))
                        {
                            if (diabete.DataFundus != null)
                            {
                                item.Key.Errore = true;
                                item.Key.TipoErrore = tipoErrore.Errore;
                                item.Key.DescErrore += (string.IsNullOrEmpty(item.Key.DescErrore) ? string.Empty : Environment.NewLine) + Properties.Settings.Default.PDTA_ERR_FUNDUSEMPTY;
                            }
                        }
                        else if (!string.IsNullOrEmpty(diabete.RegFundus) && diabete.RegFundus.ToLower().Contains("da definire"))
                        {
                            item.Key.Errore = true;
                            item.Key.TipoErrore = tipoErrore.Errore;
                            item.Key.DescErrore += (string.IsNullOrEmpty(item.Key.DescErrore) ? string.Empty : Environment.NewLine) + Properties.Settings.Default.PDTA_ERR_FUNDUSNOTDONE;
                        }
                    }
                    foreach (var scompenso in item.Value.ScompensoList)
                    {
                        if (!string.IsNullOrEmpty(scompenso.RegCreatinina) && !double.TryParse(scompenso.RegCreatinina, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(scompenso.FE) && !double.TryParse(scompenso.FE, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(scompenso.RegstNYHA) && !double.TryParse(scompenso.RegstNYHA, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                        if (!string.IsNullOrEmpty(scompenso.RegBNP) && !double.TryParse(scompenso.RegBNP, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                    }
                    foreach (var tao in item.Value.TaoList)
                    {
                        if (!string.IsNullOrEmpty(tao.RegINR) && !double.TryParse(tao.RegINR, out dummyDouble))
                        {
                            AddErrore(item.Key, Properties.Settings.Default.PDTA_ERR_FORMATONUM);
                        }
                    }
                    // The key and the value are added at the same position, which the re-sorting
                    // below relies on to rebuild the pairing.
                    _presenti.Add(item.Key);
                    _PDTA15.Add(item.Value);
                }
            }
            try
            {
                // OrderBy is stable, so patients with the same surname and name keep the order in
                // which the dictionary was enumerated.
                _presenti = _presenti.OrderBy(a => a.Cognome).ThenBy(b => b.Nome).ToList();
                List<PDTA15> tmpSorted = new List<PDTA15>();

                // Rebuilds _PDTA15 so that index i matches _presenti[i] again after the sort. For
                // example, [Rossi id 1, Bianchi id 2] sorts to [Bianchi, Rossi], giving records
                // [Id 2, Id 1]. Find takes the first record with the same Id.
                foreach (var item in _presenti)
                {
                    PDTA15 p15 = _PDTA15.Find(a => item.Id == a.Id);
                    tmpSorted.Add(p15);
                }
                _PDTA15 = new List<PDTA15>(tmpSorted);
                // Keeps the whole input dictionary, including patients whose record was null.
                _pdta15Pres = pdta;
            }
            catch (Exception e)
            {
                _log.Error(e);
                throw e;
            }
        }
        /// <summary>
        /// Marks the patient as a hard error and appends the message on a new line when a
        /// description already exists. For example, two calls with message M give "Errore Parametri
        /// PDTA15: M " twice, one per line.
        /// </summary>
        private void AddErrore(Assistito59Bis pdta, String message)
        {
            pdta.Errore = true;
            pdta.TipoErrore = tipoErrore.Errore;
            pdta.DescErrore += (string.IsNullOrEmpty(pdta.DescErrore) ? string.Empty : Environment.NewLine) + "Errore Parametri PDTA15: " + message + " ";
        }
        /// <summary>
        /// Ritorna la lista dei dati spuntati tra quelli filtrati dalla maschera
        /// </summary>
        /// <returns></returns>
        private List<Assistito59Bis> ViewableList(List<Assistito59Bis> orig)
        {
            // When the checkbox is off the same list instance is returned, not a copy; when it is
            // on, a null Seleziona counts as not selected.
            if (!chkSoloSelezionati.Checked)
                return orig;
            else
                return orig.FindAll(a => a.Seleziona.HasValue && a.Seleziona.Value);
        }
        #endregion


        #region Event Handlers

        /// <summary>
        /// Every early return leaves the background worker unstarted. Credentials start from the
        /// cached fields and are replaced only when the login dialog runs.
        /// </summary>
        private void BtnVerificaClicked(object sender, EventArgs e)
        {
            string username = _username;
            string password = _password;
            var inviaSpontanei = rbtnSpontanei.Checked;
            var inviaNonSpontanei = rbntSimulati.Checked;

            List<Assistito59Bis> presenti = _presenti;

            // For region "150" with ASL "130", "100" or "110" the button only shows a message and
            // stops.
            if ((String.Equals(_millewin.User.CodiceRegione, "150", StringComparison.Ordinal)) && ((_millewin.User.CodiceAsl.Equals("130")) || (_millewin.User.CodiceAsl.Equals("100")) || (_millewin.User.CodiceAsl.Equals("110"))))
            {
                MessageBox.Show("Regione 150 " + Environment.NewLine + "Questa Estrazione non è abililitata per i flussi oncologici");
                return;
            } else {               
                // With profile "8" only the patients not marked as simulation are sent; _presenti
                // itself is not changed.
                if (_tp.Equals("8"))
                {
                    presenti = presenti.FindAll(p => p.IsSimulazione == false);
                }

                // Compares the pickers with the period saved by the last search, so a changed date
                // only warns and lets the user choose.
                if (_inizioPeriodo != dtp_inizioPeriodo.Value || _finePeriodo != dtp_finePeriodo.Value)
                {
                    if (MessageBox.Show("ATTENZIONE" + Environment.NewLine + "Il periodo selezionato è diverso da quello usato nella ricerca precedente" + Environment.NewLine + "Continuare ugualmente?", "59Bis", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                        DialogResult.No)
                        return;
                }
                // Verifica acts as a gate; a false result ends the click before any manager is
                // created.
                if (!Verifica())
                    return;


                // The manager is disposed when this block ends, which happens right after the
                // worker is started, since the worker receives only the InvioArgs.
                using (var estr = new Estrazione59BisManager(_millewin, _tp))
                {

                    estr.Log = _logEnabled;
                    estr.LogDir = _logDir;


                    SendMode mode;


                    try
                    {
                        // A failure to get the send mode is shown, logged and ends the click.
                        mode = estr.GetSendMode();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "59Bis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        _log.Error(this, ex);
                        return;
                    }

                    // For profile "0", answering Yes turns off login and switches to file output.
                    if (_tp == "0" && MessageBox.Show("Questo tipo di profilo, in verifica, consente la classificazione dei pazienti privi di PDTA15." + Environment.NewLine + "Questa funzionalità dovrà essere abilitata per il solo campione di dati rappresentativi della prima trasmissione del flusso." + Environment.NewLine + "Desideri disabilitare l'invio e di eseguire l'eventuale login su un nuovo url?", "59Bis", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        mode.Login = LoginType.None;
                        mode.Type = SendModeType.File;
                    }

                    // Runs after the profile "0" choice, so in these regions the type becomes Soap
                    // even then. For example, profile "0", answer Yes, region "130" gives Login
                    // None with type Soap.
                    if (_millewin.User.CodiceRegione == "130" || _millewin.User.CodiceRegione == "090")
                    {
                        mode.Type = SendModeType.Soap;
                    }


                    // The login dialog opens only when the mode needs a login and no password is
                    // cached. The username is taken from the dialog only in username and password
                    // mode.
                    if (mode.Login != LoginType.None && String.IsNullOrEmpty(password))
                    {
                        var dialog = new FormMultiLogin(_millewin);
                        dialog.AskUsername = mode.Login == LoginType.UsernamePassword;
                        dialog.ShowDialog();
                        if (dialog.DialogResult == DialogResult.OK)
                        {
                            if (mode.Login == LoginType.UsernamePassword)
                                username = dialog.Username;
                            password = dialog.Password;
                        }
                        else
                            return; //tutto annullato
                    }

                    string destFile = null;
                    // Only file mode asks for a destination; cancelling the save dialog ends the
                    // click, and in other modes destFile stays null.
                    if (mode.Type == SendModeType.File)
                    {
                        var dialog = new SaveFileDialog();
                        dialog.FileName = "semp";
                        dialog.DefaultExt = ".txt";
                        dialog.Filter = "File di testo|*.txt";
                        if (dialog.ShowDialog() != DialogResult.OK)
                            return;

                        destFile = dialog.FileName;
                    }

                    // If the worker is still running, the click does nothing, with no message.
                    if (!_backgroundJob.IsBusy)
                    {
                        _backgroundJob.RunWorkerAsync(new InvioArgs(mode, presenti, username, password, destFile, (User)cmbUser.SelectedItem));
                    }
                }
            }
        }



        private void BtnEsciClicked(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller see a cancel whatever way the form
            // is shown.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void CheckUncChanged(object sender, EventArgs e)
        {
            // Rebinding applies the "only selected" checkbox at once, without a new search.
            bndPresenti.DataSource = ViewableList(_presenti);
        }

        private void m_dgv_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Runs for every cell that is formatted; only rows whose colErrore cell holds true are
        /// changed, and the cast needs that cell to hold a bool.
        /// </summary>
        private void m_dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if ((bool)dataGridView1.Rows[e.RowIndex].Cells["colErrore"].Value == true)
                {
                    e.CellStyle.BackColor = Color.LightCoral;
                    e.CellStyle.WrapMode = DataGridViewTriState.True;

                    String message = String.Empty;
                    // Every cell of the row gets the same tooltip. For Avviso the tooltip is the
                    // row's own description, or "Errore" when it is empty; the other types map to
                    // a fixed word.
                    switch ((tipoErrore)dataGridView1.Rows[e.RowIndex].Cells["colTipoErrore"].Value)
                    {
                        case tipoErrore.Ok:
                            message = "Ok";
                            break;
                        case tipoErrore.Avviso:
                            if (String.IsNullOrEmpty(Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells["colDescErrore"].Value)))
                                message = "Errore";
                            else
                                message = dataGridView1.Rows[e.RowIndex].Cells["colDescErrore"].Value.ToString();
                            break;
                        case tipoErrore.Errore:
                            message = "Errore";
                            break;
                        case tipoErrore.Richiamo:
                            message = "Richiamo";
                            break;
                        case tipoErrore.Bloccante:
                            message = "Bloccante";
                            break;
                    }


                    ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = message;

                    //Mi aspetto un solo errore associato ad ogni ricovero gli errori vengono concatenati se sono più d'uno
                    if (e.ColumnIndex == ((DataGridView)sender).Columns["colDescErrore"].Index)
                    {
                        // Writes into the cell value, not just the displayed text, so an error row
                        // with an empty description keeps, for example, "Errore" after formatting.
                        if (((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null || string.IsNullOrEmpty(((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString()))
                        {
                            ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged here rather than rethrown, so the grid goes on
                // formatting the other cells.
                MessageBox.Show("Errore in m_dgv_CellFormatting" + Environment.NewLine + ex.Message, "59Bis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _log.Error(ex);
            }
        }
        /// <summary>
        /// Aggiorna la valorizzazione delle colonne con nome cognome e cf leggendo da assistitoEstr59Bis se mancanti nelle visite
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="val"></param>
        private void valorizzaColonna(int rowIndex, int columnIndex, DataGridView val, string colCf)
        {
            // Looks up the patient by the fiscal code in the column named by colCf and copies
            // surname, name or fiscal code into column 0, 1 or 2. Any other column index changes
            // nothing.
            try
            {
                // A row without a fiscal code is left as it is.
                if (val.Rows[rowIndex].Cells[colCf].Value == null)
                {
                    return;
                }
                // Find returns the first patient with that exact code, and when there is no match
                // the cells are left unchanged.
                var ass = _presenti.Find(ast => ast.CodiceFiscale == val.Rows[rowIndex].Cells[colCf].Value.ToString());
                if (ass != null)
                {
                    if (columnIndex == 0)
                    {
                        val.Rows[rowIndex].Cells[0].Value = ass.Cognome;
                    }
                    if (columnIndex == 1)
                    {
                        val.Rows[rowIndex].Cells[1].Value = ass.Nome;
                    }
                    if (columnIndex == 2)
                    {
                        val.Rows[rowIndex].Cells[2].Value = ass.CodiceFiscale;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                // Rethrows after logging, so the caller's catch shows the message box.
                throw;
            }
        }
        private void DataGridView1_CellFormattingVerificheSimulazioneInvio(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Nothing is filled in while the grid has no selected row.
            if (((DataGridView)sender).SelectedRows.Count <= 0)
                return;

            try
            {
                // The first three columns take their values from _presenti through the fiscal
                // code, and these writes change the stored cell values.
                if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
                {
                    valorizzaColonna(e.RowIndex, e.ColumnIndex, (DataGridView)sender, "CodiceFiscale");
                }
                else if (("260").Equals(_millewin.User.CodiceRegione) && e.ColumnIndex == ((DataGridView)sender).Columns["Prestazione"].Index) //nome prestazione
                {
                    // Reads the bound item at the same row index, which must be a Beans.Visita for
                    // the cast to work.
                    string nomePrest = ((Beans.Visita)bndVerifiche[e.RowIndex]).NomePrestazione;
                    if (!string.IsNullOrEmpty(nomePrest))
                    {
                        e.Value = nomePrest;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged instead of being rethrown, so painting goes on for
                // the other cells.
                MessageBox.Show("Errore in m_dgv_CellFormattingVerificheSimulazioneInvio" + Environment.NewLine + ex.Message, "59Bis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _log.Error(this, ex);
            }

        }
        #endregion
    }
}
