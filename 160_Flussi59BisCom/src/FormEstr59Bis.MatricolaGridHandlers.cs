/*
 * Event handlers for FormEstr59Bis that keep several grids and their data sources in step around
 * one selected patient. The CellFormatting handlers colour the first three columns through
 * SetRowColorMatricola, each with its own page key. Some of them also rewrite displayed values and
 * mark cells whose matching Assistiti entry carries a given error type. Each SelectedIndexChanged
 * handler reads the IdMwPatient from the selected row into the shared field pazienteCorrente, then
 * moves the Position of other sources to the entry that matches that patient's matricola and
 * DataEseguita. Every handler catches any exception, shows it in a message box and logs it.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Beans;

namespace Flussi59BisCom
{
    public partial class FormEstr59Bis : Form
    {
        //Trasformazione in valuta dataGridView
        private void dataGridView_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // The grid is taken from sender, so the same handler can serve any grid that has the
            // expected columns.
            DataGridView dgv = ((DataGridView)sender);
            // While the grid has no selected row, nothing is formatted, including the colouring
            // done by SetRowColorMatricola.
            if (dgv.SelectedRows.Count <= 0)
                return;
            try
            {
                // Only columns 0, 1 and 2 are passed to SetRowColorMatricola, and "paginaAltro" is
                // the page key this grid passes.
                if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
                    SetRowColorMatricola(e.RowIndex, e.ColumnIndex, (DataGridView)sender, "paginaAltro");

                // The diagnosis column is located by name, so its index can move without changing
                // this test.
                if (e.ColumnIndex == ((DataGridView)sender).Columns["tipoDiagnosi"].Index)
                {
                    // The diagnosis is read from the same row index in YEKtDSeMZX, not from
                    // sender, and its "id" cell must hold a MotivoRicovero for the cast to
                    // succeed.
                    MotivoRicovero diagnosi = ((MotivoRicovero)YEKtDSeMZX.Rows[e.RowIndex].Cells["id"].Value);
                    string diagn = diagnosi.CodiceICD9;
                    // The hyphen is added only when there is an ICD9 code. For example, code "A1"
                    // with Ipotesi "B" gives "A1-B", while an empty code with Ipotesi "B" gives
                    // just "B".
                    diagn += (string.IsNullOrEmpty(diagnosi.CodiceICD9) ? string.Empty : "-") + diagnosi.Ipotesi;
                    // The composed text is written into the cell's Value during formatting,
                    // replacing whatever was bound there for display.
                    dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = diagn;

                    // The error check runs only when the row has a MatricolaM value. Rows without
                    // one keep the default style.
                    if (dgv.Rows[e.RowIndex].Cells["MatricolaM"].Value != null)
                    {
                        // The lookup key is read from YEKtDSeMZX at the same row index, and Find
                        // returns the first Assistiti entry whose MatricolaM equals it.
                        Assistito59Bis assistito = Assistiti.Find(item => item.MatricolaM.Equals(YEKtDSeMZX.Rows[e.RowIndex].Cells["MatricolaM"].Value.ToString()));
                        // The cell is flagged only when three things hold together: the patient is
                        // marked in error, the error is MancanzaMotivoAccesso, and the composed
                        // diagnosis is empty.
                        if (assistito.Errore && assistito.TipoErrore == tipoErrore.MancanzaMotivoAccesso
                            && string.IsNullOrEmpty(diagn))
                        {
                            // BackColor set on e.CellStyle applies to this rendering of the cell.
                            // The tooltip is stored on the cell itself and stays after formatting.
                            e.CellStyle.BackColor = System.Drawing.Color.LightCoral;
                            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "E' obbligatorio inserire tipo di diagnosi!";
                        }
                    }
                }
            }
            catch (Exception _ex)
            {
                // The same message box and log call end every handler here, so any failure in a
                // formatting pass is shown to the user as it happens.
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }

        /// <summary>
        /// Formatting handler for the services grid. It highlights rows whose MatricolaM is missing
        /// from ListaCodici, then applies the shared first-three-columns colouring with the
        /// "paginaPrestazioni" key.
        /// </summary>
        private void dataGridView_CellFormattingP(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (((DataGridView)sender).SelectedRows.Count <= 0)
                return;
            try
            {
                // The row is highlighted only if ListaCodici contains neither the fixed literal
                // code nor this row's MatricolaM. If the literal is present, no row is ever
                // highlighted here.
                if (!ListaCodici.Contains("326778")
                    && !ListaCodici.Contains(((DataGridView)sender).Rows[e.RowIndex].Cells["MatricolaM"].Value.ToString()))
                {
                    // This highlighting applies to whichever column is being formatted, so every
                    // cell of a matching row turns yellow and gets the tooltip.
                    e.CellStyle.BackColor = System.Drawing.Color.LightYellow;
                    ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Errore!";
                }

                // The colouring runs after the yellow check. The order lets SetRowColorMatricola
                // act on the cell style after the highlight has been set.
                if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
                    SetRowColorMatricola(e.RowIndex, e.ColumnIndex, (DataGridView)sender, "paginaPrestazioni");
            }
            catch (Exception _ex)
            {
                // An exception from a missing MatricolaM value or column ends the handler here,
                // before the colouring step runs.
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }
        /// <summary>
        /// Handles a new selection in TNptlR35X5 by making its patient current and moving each
        /// dependent source to the record for that patient and date.
        /// </summary>
        private void tabPageDettagli_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With nothing selected there is no patient to sync, so all positions stay as they
            // are.
            if (TNptlR35X5.SelectedRows.Count <= 0)
                return;

            try
            {
                // The "id" cell of the first selected row must hold an IdMwPatient. With
                // multi-select, only SelectedRows[0] is used.
                IdMwPatient _tmpId = (IdMwPatient)TNptlR35X5.Rows[TNptlR35X5.SelectedRows[0].Index].Cells["id"].Value;
                // Resyncing is skipped when the selected patient has the same IdEsa as the current
                // one, so reselecting the same record does not move any source.
                if (pazienteCorrente == null || _tmpId.IdEsa != pazienteCorrente.IdEsa)
                {
                    // pazienteCorrente is shared by all the selection handlers, so a change made
                    // here also decides whether the others will resync next time.
                    pazienteCorrente = _tmpId;

                    int _index;
                    // Each source is searched only when it has items. An empty source is left
                    // alone.
                    if (iuAtAOuE9X.Count > 0)
                    {
                        // Visita is matched on three keys: patient id, MatricolaA and the date.
                        // DataEseguita must be in yyyy-MM-dd form, and a parse failure throws to
                        // the catch, so none of the later sources is synced.
                        _index = Visita.IndexOf(Visita.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        // Find returns null when nothing matches, and IndexOf then gives -1. In
                        // that case the position is left unchanged instead of being cleared.
                        if (_index >= 0)
                            iuAtAOuE9X.Position = _index;
                    }
                    // P0lexho5o4 is aligned by index with Visita2, using the same three keys as
                    // Visita.
                    if (P0lexho5o4.Count > 0)
                    {
                        _index = Visita2.IndexOf(Visita2.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            P0lexho5o4.Position = _index;
                    }
                    // For Ricoveri the patient and date come from the fields _paziente and
                    // _dataRicovero, and these are compared with DataEseguita.
                    if (UPttuw2QJu.Count > 0)
                    {
                        _index = Ricoveri.IndexOf(Ricoveri.Find(item => item._paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                          && item.Matricola == pazienteCorrente.MatricolaA
                                                                          && item._dataRicovero == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            UPttuw2QJu.Position = _index;
                    }
                    // PPIP is matched on matricola and date only, so the first entry with that
                    // pair wins even if several patients share it.
                    if (chOtx7NAqO.Count > 0)
                    {
                        _index = PPIP.IndexOf(PPIP?.Find(item => item.Matricola == pazienteCorrente.MatricolaA
                                                                         && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            chOtx7NAqO.Position = _index;
                    }
                    // PDTA entries are matched by MatricolaA and DataEseguita, and the index found
                    // drives ojaeKUXbdZ.
                    if (ojaeKUXbdZ.Count > 0)
                    {
                        _index = PDTA.IndexOf(PDTA.Find(item => item.MatricolaA == pazienteCorrente.MatricolaA
                                                                         && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            ojaeKUXbdZ.Position = _index;
                    }
                    // These two sources are synced only while m_CalledByStoricizzazioneDati is set. Otherwise they
                    // keep their current position.
                    if (m_CalledByStoricizzazioneDati && oypHvArELM.Count > 0)
                    {
                        // The lookup here is the same as for PDTA, but on UPgtvDFqxs, and the
                        // result moves oypHvArELM.
                        _index = UPgtvDFqxs.IndexOf(UPgtvDFqxs.Find(item => item.MatricolaA == pazienteCorrente.MatricolaA
                                                                        && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            oypHvArELM.Position = _index;
                    }
                    if (m_CalledByStoricizzazioneDati && CexH3PZU3b.Count > 0)
                    {
                        // The lookup is the same again, this time on aH9t3koU3t, and the result
                        // moves CexH3PZU3b.
                        _index = aH9t3koU3t.IndexOf(aH9t3koU3t.Find(item => item.MatricolaA == pazienteCorrente.MatricolaA
                                                                            && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            CexH3PZU3b.Position = _index;
                    }
                }
            }
            catch (Exception _ex)
            {
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }

        /// <summary>
        /// Selection handler for CFTt5DFofA. Besides the shared sync, it first moves oPgeskxgqh to
        /// the Assistiti entry of the new patient.
        /// </summary>
        private void tabPageErrori_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (CFTt5DFofA.SelectedRows.Count <= 0)
                return;

            try
            {
                // The patient is read from the first selected row's "id" cell, in the same way as
                // in the other selection handlers.
                IdMwPatient _tmpId = (IdMwPatient)CFTt5DFofA.Rows[CFTt5DFofA.SelectedRows[0].Index].Cells["id"].Value;
                if (pazienteCorrente == null || _tmpId.IdEsa != pazienteCorrente.IdEsa)
                {
                    pazienteCorrente = _tmpId;

                    // Assistiti is matched by Matricola against MatricolaA alone, with no date, so
                    // the first entry for that matricola is chosen.
                    int _index = Assistiti.IndexOf(Assistiti.Find(item => item.Matricola.Equals(pazienteCorrente.MatricolaA)));
                    if (_index >= 0)
                        oPgeskxgqh.Position = _index;

                    // In this handler Visita2 is matched on patient id and date only, without the
                    // MatricolaA test used in the other handlers.
                    if (P0lexho5o4.Count > 0)
                    {
                        _index = Visita2.IndexOf(Visita2.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            P0lexho5o4.Position = _index;
                    }
                    if (UPttuw2QJu.Count > 0)
                    {
                        _index = Ricoveri.IndexOf(Ricoveri.Find(item => item._paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                          && item.Matricola == pazienteCorrente.MatricolaA
                                                                          && item._dataRicovero == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            UPttuw2QJu.Position = _index;
                    }
                    // PPIP is synced before Visita here. The order does not change the result,
                    // because each source is looked up on its own.
                    if (chOtx7NAqO.Count > 0)
                    {
                        _index = PPIP.IndexOf(PPIP?.Find(item => item.Matricola == pazienteCorrente.MatricolaA
                                                                         && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            chOtx7NAqO.Position = _index;
                    }
                    // iuAtAOuE9X is moved to the index of the matching row in Visita.
                    if (iuAtAOuE9X.Count > 0)
                    {
                        _index = Visita.IndexOf(Visita.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            iuAtAOuE9X.Position = _index;
                    }
                    // PDTA is synced last. The two sources that depend on
                    // m_CalledByStoricizzazioneDati are not touched by this handler.
                    if (ojaeKUXbdZ.Count > 0)
                    {
                        _index = PDTA.IndexOf(PDTA.Find(item => item.MatricolaA == pazienteCorrente.MatricolaA
                                                                         && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            ojaeKUXbdZ.Position = _index;
                    }
                }
            }
            catch (Exception _ex)
            {
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }

        /// <summary>
        /// Selection handler for YEKtDSeMZX. It syncs Assistiti, Visita, Visita2, PPIP and PDTA,
        /// but not Ricoveri.
        /// </summary>
        private void tabPageDettagliRic_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (YEKtDSeMZX.SelectedRows.Count <= 0)
                return;

            try
            {
                // The IdMwPatient comes from the "id" cell of YEKtDSeMZX, the same grid that
                // dataGridView_CellFormatting reads MotivoRicovero from.
                IdMwPatient _tmpId = (IdMwPatient)YEKtDSeMZX.Rows[YEKtDSeMZX.SelectedRows[0].Index].Cells["id"].Value;
                if (pazienteCorrente == null || _tmpId.IdEsa != pazienteCorrente.IdEsa)
                {
                    pazienteCorrente = _tmpId;

                    // oPgeskxgqh is moved to the first Assistiti entry with this matricola. If
                    // none matches, it keeps its position.
                    int _index = Assistiti.IndexOf(Assistiti.Find(item => item.Matricola.Equals(pazienteCorrente.MatricolaA)));
                    if (_index >= 0)
                        oPgeskxgqh.Position = _index;

                    if (iuAtAOuE9X.Count > 0)
                    {
                        _index = Visita.IndexOf(Visita.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            iuAtAOuE9X.Position = _index;
                    }
                    if (P0lexho5o4.Count > 0)
                    {
                        _index = Visita2.IndexOf(Visita2.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            P0lexho5o4.Position = _index;
                    }
                    // PPIP is searched only when chOtx7NAqO has items, and the match uses
                    // matricola and date.
                    if (chOtx7NAqO.Count > 0)
                    {
                        _index = PPIP.IndexOf(PPIP?.Find(item => item.Matricola == pazienteCorrente.MatricolaA
                                                                         && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            chOtx7NAqO.Position = _index;
                    }

                    // This handler ends with the PDTA sync, and the later PDTA sources are left as
                    // they are.
                    if (ojaeKUXbdZ.Count > 0)
                    {
                        _index = PDTA.IndexOf(PDTA.Find(item => item.MatricolaA == pazienteCorrente.MatricolaA
                                                                         && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            ojaeKUXbdZ.Position = _index;
                    }
                }
            }
            catch (Exception _ex)
            {
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }

        /// <summary>
        /// Selection handler for XUHtXDX6b4. It syncs Assistiti, Visita, Visita2, Ricoveri and
        /// PDTA, but not PPIP.
        /// </summary>
        private void tabPageDettagliValdera_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (XUHtXDX6b4.SelectedRows.Count <= 0)
                return;

            try
            {
                // As in the other handlers, a cell value that is not an IdMwPatient makes the cast
                // throw, and the catch reports it.
                IdMwPatient _tmpId = (IdMwPatient)XUHtXDX6b4.Rows[XUHtXDX6b4.SelectedRows[0].Index].Cells["id"].Value;
                if (pazienteCorrente == null || _tmpId.IdEsa != pazienteCorrente.IdEsa)
                {
                    pazienteCorrente = _tmpId;

                    int _index = Assistiti.IndexOf(Assistiti.Find(item => item.Matricola.Equals(pazienteCorrente.MatricolaA)));
                    if (_index >= 0)
                        oPgeskxgqh.Position = _index;

                    if (iuAtAOuE9X.Count > 0)
                    {
                        _index = Visita.IndexOf(Visita.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            iuAtAOuE9X.Position = _index;
                    }
                    if (P0lexho5o4.Count > 0)
                    {
                        _index = Visita2.IndexOf(Visita2.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            P0lexho5o4.Position = _index;
                    }
                    // Ricoveri is matched on patient id, matricola and _dataRicovero.
                    if (UPttuw2QJu.Count > 0)
                    {
                        _index = Ricoveri.IndexOf(Ricoveri.Find(item => item._paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                          && item.Matricola == pazienteCorrente.MatricolaA
                                                                          && item._dataRicovero == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            UPttuw2QJu.Position = _index;
                    }

                    // ojaeKUXbdZ is moved to the PDTA entry with the same MatricolaA and date.
                    if (ojaeKUXbdZ.Count > 0)
                    {
                        _index = PDTA.IndexOf(PDTA.Find(item => item.MatricolaA == pazienteCorrente.MatricolaA
                                                                         && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            ojaeKUXbdZ.Position = _index;
                    }
                }
            }
            catch (Exception _ex)
            {
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }

        /// <summary>
        /// Selection handler for NNmtzoOxML. It syncs the other sources to the patient, then always
        /// rebinds the diabetes and BPCO lists from the current PDTA entry.
        /// </summary>
        private void tabPagePDTA_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Unlike the other selection handlers, the guards sit inside the try, so an error
                // here is shown and logged too.
                if (NNmtzoOxML.SelectedRows.Count <= 0)
                    return;
                if (NNmtzoOxML.Rows.Count == 0)
                    return;
                // A selected row with no col_MatricolaAJ value is ignored, so placeholder rows do
                // not change the current patient.
                if (NNmtzoOxML.Rows[NNmtzoOxML.SelectedRows[0].Index].Cells["col_MatricolaAJ"].Value == null)
                    return;

                // This grid stores the patient under "col_idMwPatJ" rather than "id".
                IdMwPatient _tmpId = (IdMwPatient)NNmtzoOxML.Rows[NNmtzoOxML.SelectedRows[0].Index].Cells["col_idMwPatJ"].Value;
                // The IdEsa check only skips the resync of other sources. The list rebinding below
                // runs on every selection change.
                if (pazienteCorrente == null || _tmpId.IdEsa != pazienteCorrente.IdEsa)
                {
                    pazienteCorrente = _tmpId;

                    int _index = Assistiti.IndexOf(Assistiti.Find(item => item.Matricola.Equals(pazienteCorrente.MatricolaA)));
                    if (_index >= 0)
                        oPgeskxgqh.Position = _index;
                    if (iuAtAOuE9X.Count > 0)
                    {
                        _index = Visita.IndexOf(Visita.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            iuAtAOuE9X.Position = _index;
                    }
                    if (P0lexho5o4.Count > 0)
                    {
                        _index = Visita2.IndexOf(Visita2.Find(item => item.Paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                        && item.Matricola == pazienteCorrente.MatricolaA
                                                                        && item.Data == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            P0lexho5o4.Position = _index;
                    }
                    if (UPttuw2QJu.Count > 0)
                    {
                        _index = Ricoveri.IndexOf(Ricoveri.Find(item => item._paziente.IdPaziente == pazienteCorrente.IdPaziente
                                                                          && item.Matricola == pazienteCorrente.MatricolaA
                                                                          && item._dataRicovero == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            UPttuw2QJu.Position = _index;
                    }
                    if (chOtx7NAqO.Count > 0)
                    {
                        _index = PPIP.IndexOf(PPIP?.Find(item => item.Matricola == pazienteCorrente.MatricolaA
                                                                         && item.DataEseguita == DateTime.ParseExact(pazienteCorrente.DataEseguita, "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                        if (_index >= 0)
                            chOtx7NAqO.Position = _index;
                    }
                }

                // ojaeKUXbdZ is not repositioned in this handler, so the lists shown come from
                // whatever PDTA entry is current there. Current must be a PDTA for the cast.
                uwKeYLUGNX.DataSource = ((PDTA)ojaeKUXbdZ.Current).ListDiabete;
                Ut6taFAk6i.DataSource = uwKeYLUGNX;
                // After the source is reassigned and the grid rebound, Refresh makes the grid
                // redraw from the new list.
                uwKeYLUGNX.CurrencyManager.Refresh();

                // The BPCO list is bound in the same three steps as the diabetes list: set the
                // DataSource, bind the grid, then refresh.
                tyZeMcZlKR.DataSource = ((PDTA)ojaeKUXbdZ.Current).ListBPCO;
                F7dtL9GQuk.DataSource = tyZeMcZlKR;
                tyZeMcZlKR.CurrencyManager.Refresh();
            }
            catch (Exception _ex)
            {
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }

        /// <summary>
        /// Formatting handler for the PDTA grid. It colours with "paginaPDTA", shows the Esito
        /// flags as Sì or No, and marks rows whose patient has a DatiPDTA error.
        /// </summary>
        private void dataGridViewPDTA_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = ((DataGridView)sender);
            if (dgv.SelectedRows.Count <= 0)
                return;
            try
            {
                if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
                    SetRowColorMatricola(e.RowIndex, e.ColumnIndex, dgv, "paginaPDTA");

                string valore;
                // The displayed column col_Esito1 gets its text from the hidden source cell
                // "Esito1" in the same row.
                if (e.ColumnIndex == dgv.Columns["col_Esito1"].Index)
                {
                    // The raw value is compared as a string, so both numeric 1 and text "1" map to
                    // the same label.
                    valore = dgv.Rows[e.RowIndex].Cells["Esito1"].Value.ToString();
                    switch (valore)
                    {
                        // Only "1" and "0" are translated. Any other value leaves the displayed
                        // cell unchanged.
                        case "1":
                            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "Sì";
                            break;
                        case "0":
                            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "No";
                            break;
                    }
                }

                // col_Esito2 follows the same mapping, using the source cell "Esito2".
                if (e.ColumnIndex == dgv.Columns["col_Esito2"].Index)
                {
                    valore = dgv.Rows[e.RowIndex].Cells["Esito2"].Value.ToString();
                    switch (valore)
                    {
                        case "1":
                            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "Sì";
                            break;
                        case "0":
                            dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "No";
                            break;
                    }
                }

                // The error styling is checked for every column, not only the Esito ones, so a
                // flagged patient's whole row is coloured.
                if (dgv.Rows[e.RowIndex].Cells["MatricolaM"].Value != null)
                {
                    Assistito59Bis assistito = Assistiti.Find(item => item.MatricolaM.Equals(dgv.Rows[e.RowIndex].Cells["MatricolaM"].Value.ToString()));
                    // Here the tooltip shows the patient's own DescErrore, not a fixed text, and
                    // the only error type that triggers it is DatiPDTA.
                    if (assistito.Errore && assistito.TipoErrore == tipoErrore.DatiPDTA)
                    {
                        e.CellStyle.BackColor = System.Drawing.Color.LightCoral;
                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = assistito.DescErrore;
                    }
                }
            }
            catch (Exception _ex)
            {
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }

        /// <summary>
        /// Formatting handler for the diabetes grid. It applies only the shared colouring of the
        /// first three columns, with the "paginaDiabete" key.
        /// </summary>
        private void dataGridViewDiabete_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = ((DataGridView)sender);
            if (dgv.SelectedRows.Count <= 0)
                return;
            try
            {
                // As in the other grids, the colouring is skipped entirely while the grid has no
                // selected row.
                if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
                    SetRowColorMatricola(e.RowIndex, e.ColumnIndex, (DataGridView)sender, "paginaDiabete");
            }
            catch (Exception _ex)
            {
                MessageBox.Show("Criticità riscontrata!" + System.Environment.NewLine + _ex.Message, "Errore!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, _ex);
            }
        }
    }
}
