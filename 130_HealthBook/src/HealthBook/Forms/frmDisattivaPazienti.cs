/*
 * Builds a list of the doctor's enrolled patients who are still enabled remotely but whose local
 * record shows a death or a revocation date that has already passed, and lets the user deactivate
 * the selected ones. The Shown event calls LoadPazienti, which fills the binding source behind the
 * grid. The name boxes and the search button call FindPaziente, which jumps to the first row
 * matching both prefixes. The deactivate button walks the selected rows, deactivating each patient
 * remotely and then removing them from the registry. The constructor supplies the authentication,
 * connection parameters and data manager that every step shares.
 */
using System;
using System.Collections.Generic;
using HealthBook.Manager.Services;
using System.Linq;
using System.Windows.Forms;
using Beans;
using DAO;
using log4net;
using MyHealthBook.Web.Api.Dto;
using PazienteBean = Beans.Paziente;
using PazienteMW = Beans.PazienteMW;
using IPaziente = Beans.IPaziente;
using Utility;
using Elvetia.Millewin.Contract;

namespace HealthBook.Forms
{
    public partial class frmDisattivaPazienti : Form
    {
        /// <summary>
        /// Authentication passed to every remote call: the patient list, deactivation and
        /// single-patient lookup.
        /// </summary>
        private MMGAuthentication _mmgAuth = null;
        /// <summary>
        /// Used to build a fresh PazienteService for each local patient lookup.
        /// </summary>
        private DBConnectionParams _connectionParams = null;
        private static ILog Logger = LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");

        /// <summary>
        /// Supplies the current user's IdMw for local lookups and performs the registry removal
        /// after deactivation.
        /// </summary>
        private IMillewin _dataManager = null;
        public frmDisattivaPazienti(MMGAuthentication mmgAuth, DBConnectionParams connectionParams, IMillewin dataManager)
        {
            InitializeComponent();
            _mmgAuth = mmgAuth;
            _connectionParams = connectionParams;
            _dataManager = dataManager;
        }

        /// <summary>
        /// The message appears only when no grid row matches both the surname and name prefixes.
        /// </summary>
        private void btnCerca_Click(object sender, EventArgs e)
        {
            if (!FindPaziente())
                MessageBox.Show("Nessun paziente individuato.", SalutePersonale.programName, MessageBoxButtons.OK,
                         MessageBoxIcon.Information);
        }

        /// <summary>
        /// True when the remote lookup by fiscal code returns a patient, false when it returns
        /// null.
        /// </summary>
        private bool PazienteEsiste(string cf)
        {
            MMGCrud crud = new MMGCrud();
            return crud.getPaziente(_mmgAuth, cf) != null;
        }

        private void btnChiudi_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Switches the designer's single selection to full-row multi-select, because deactivation
        /// works on SelectedRows; the wait cursor covers the synchronous load.
        /// </summary>
        private void frmDisattivaPazienti_Shown(object sender, EventArgs e)
        {
            dgv_pazienti.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_pazienti.MultiSelect = true;

            Cursor.Current = Cursors.WaitCursor;
            LoadPazienti();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Works in two phases: first it fetches the remote patient list, then it checks each
        /// patient against the local database and keeps the ones that qualify.
        /// </summary>
        private void LoadPazienti()
        {
            MMGCheck mmgCheck = new MMGCheck();
            List<PatientDto4> listPatients;
            List<PazienteMW> servizi = new List<PazienteMW>();
            try
            {
                // If the remote list can't be fetched, the error is logged and shown, and the
                // method returns without rebinding the grid.
                listPatients = mmgCheck.GetListaPazienti(_mmgAuth);
                //PATIENTS DISABLED MUST BE EXCLUDED FROM LIST
                listPatients = listPatients.FindAll(item => !item.Disabilitato);
            }
            catch (Exception e)
            {
                Logger.Error("Service GetPatientList: " + e);
                MessageBox.Show("Errore durante il recupero della lista pazienti: " + e.Message, SalutePersonale.programName, MessageBoxButtons.OK,
                           MessageBoxIcon.Error);
                return;
            }

            foreach (PatientDto4 item in listPatients)
            {
                try
                {
                    PazienteService servizio = new PazienteService(_connectionParams);
                    // A null result means there is no local record for this fiscal code, and the
                    // patient is skipped silently.
                    IPaziente paz = servizio.GetPazienteLightByCodiceFiscale(_dataManager.User.IdMw, item.CodiceFiscale);
                    if (paz != null)
                    {
                        // Inclusion rule: a death is recorded, or a revocation date exists and is
                        // not later than now. For example, a revocation dated yesterday is
                        // included, but one dated tomorrow is not.
                        if (paz.Decesso != null || (paz.MmgDataRevoca != null && paz.MmgDataRevoca <= DateTime.Now))
                        {
                            // Copies only the fields the grid binds, plus IdMw, which
                            // btnDisattiva_Click later reads from the hidden IdMw column.
                            PazienteMW p = new PazienteMW();
                            p.IdMw = paz.IdMw;
                            p.Cognome = paz.Cognome;
                            p.Nome = paz.Nome;
                            p.CodiceFiscale = paz.CodiceFiscale;
                            p.DataNascita = paz.DataNascita;
                            p.Decesso = paz.Decesso;
                            p.MmgDataRevoca = paz.MmgDataRevoca;
                            servizi.Add(p);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors whose message contains "non trovato" (in any letter case) are only
                    // logged; other errors are also shown. Either way, the loop moves on to the
                    // next patient.
                    if (!ex.Message.ToLower().Contains("non trovato"))
                        MessageBox.Show("Errore durante il recupero dei dati paziente: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
                    Logger.Error("Errore durante il recupero dei dati paziente (" + item.CodiceFiscale + "): " + ex);
                }
            }

            // Rebinding replaces all grid rows. An empty result still binds, clearing the grid,
            // and then shows an information message.
            pazienteBindingSource.DataSource = servizi;
            if (servizi.Count <= 0)
                MessageBox.Show("Nessuno dei pazienti arruolati a PridaDex risulta Deceduto/Revocato.",
                    SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        private void btnArruola_MouseHover(object sender, EventArgs e)
        {
            ToolTip myTool = new ToolTip();
            myTool.SetToolTip(btnDisattiva, "Disattiva pazienti selezionati");
        }

        private void btnChiudi_MouseHover(object sender, EventArgs e)
        {
            ToolTip myTool = new ToolTip();
            myTool.SetToolTip(btnChiudi, "Chiudi");
        }

        private void dgv_pazienti_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Each keystroke in either box reruns the search, so the selection follows the typing.
        /// </summary>
        private void txt_cognome_TextChanged(object sender, EventArgs e)
        {
            FindPaziente();
        }

        private void txt_nome_TextChanged(object sender, EventArgs e)
        {
            FindPaziente();
        }

        /// <summary>
        /// Matches a row by case-insensitive prefix on both surname and name, and an empty box
        /// matches everything. For example, surname "ro" with an empty name selects the first row
        /// whose surname starts with "Ro". The method stops at the first match after making it the
        /// current cell and selecting it.
        /// </summary>
        private bool FindPaziente()
        {
            foreach (DataGridViewRow row in dgv_pazienti.Rows)
            {
                if (row.Cells["cognomeDataGridViewTextBoxColumn"].Value.ToString().ToLower().StartsWith(txt_cognome.Text.ToLower()) &&
                    row.Cells["nomeDataGridViewTextBoxColumn"].Value.ToString().ToLower().StartsWith(txt_nome.Text.ToLower()))
                {

                    dgv_pazienti.CurrentCell = dgv_pazienti.Rows[row.Index].Cells["cognomeDataGridViewTextBoxColumn"];
                    row.Selected = true;
                    return true;
                }
            }
            return false;
        }

        private void btnDisattiva_Click(object sender, EventArgs e)
        {
            if (dgv_pazienti.SelectedRows.Count <= 0)
            {
                MessageBox.Show("Selezionare i pazienti da disattivare.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The wording switches between singular and a count-based plural. Answering No aborts
            // before anything is changed.
            if (MessageBox.Show("Attenzione: Confermando questa operazione "
                        + (dgv_pazienti.SelectedRows.Count == 1 ? "il paziente selezionato potrà" : "i " + dgv_pazienti.SelectedRows.Count + " pazienti selezionati potranno") +
                        " ancora accedere al portale di PridaDex per ulteriori 30 giorni. L'accesso sarà limitato alla sola consultazione dei dati." + Environment.NewLine
                        + "Proseguire con l'operazione?", SalutePersonale.programName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            Cursor = Cursors.WaitCursor;
            foreach (DataGridViewRow row in dgv_pazienti.SelectedRows)
            {
                try
                {
                    // Remote deactivation comes first; if it throws, the outer catch shows the
                    // error and registry removal for that row is skipped.
                    string cf = row.Cells["codiceFiscaleDataGridViewTextBoxColumn"].Value.ToString();
                    MMGCrud crud = new MMGCrud();
                    crud.DeactivatePatient(_mmgAuth, cf);
                    try
                    {
                        PazienteService servizio = new PazienteService(_connectionParams);
                        // The hidden IdMw cell holds the IdMwPatient copied in LoadPazienti. A
                        // failure here is only logged, so the remote deactivation stays in effect.
                        IdMwPatient idMw = (IdMwPatient)row.Cells["IdMw"].Value;
                        _dataManager.RimuoviDaRegistro(true, idMw, "REG0037");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Errore per paziente non trovato durante rimozione da registro per disattivazione (" + cf + "): " + ex);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Errore imprevisto durante la disattivazione!" + Environment.NewLine + "(" + ex.Message + ")", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // This success message is shown even if some rows failed above. Singular or plural
            // wording again follows the SelectedRows count.
            MessageBox.Show((dgv_pazienti.SelectedRows.Count == 1 ? "Il paziente selezionato è stato disattivato" : "I pazienti selezionati sono stati disattivati")
                            + ", entro 30 giorni sarà comunque possibile " + (dgv_pazienti.SelectedRows.Count == 1 ? "riattivarlo" : "riattivarli") + " tramite la funzione 'Riattiva Paziente'.",
                            SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// When true, the next click selects every row; each click flips the flag and relabels the
        /// button to show the opposite action.
        /// </summary>
        private bool _selezionaTutto = true;
        private void btnSelezionaTutto_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgv_pazienti.Rows)
            {
                row.Selected = _selezionaTutto;
            }
            _selezionaTutto = !_selezionaTutto;
            btnSelezionaTutto.Text = _selezionaTutto ? "Seleziona Tutti" : "Deseleziona";
        }

        /// <summary>
        /// Fills the unbound DataDecesso column with the short date from the Morte held in the
        /// hidden Decesso cell, and does nothing while no row is selected.
        /// </summary>
        private void dgv_pazienti_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (((DataGridView)sender).SelectedRows.Count <= 0)
                return;
            try
            {
                if (e.ColumnIndex == ((DataGridView)sender).Columns["DataDecesso"].Index)
                {
                    e.Value = ((Morte)((DataGridView)sender).Rows[e.RowIndex].Cells["Decesso"].Value).Data.ToShortDateString();
                }
            }
            catch (Exception ex)
            {

                // A row without a death value throws on the cast or on Data; the exception is
                // logged, and the cell keeps its unformatted value.
                Logger.Error(ex);
            }
        }

        private void pazienteBindingSource_CurrentChanged(object sender, EventArgs e)
        {
        }
    }
}
