/*
 * Lets the user search patients through the injected NetSearch, show them in a grid, build a list
 * of patients to download and optionally check one to open in a visit. The caller reads the
 * outcome from DialogResult: OK comes with pazientiDaSincronizzare and PazienteDaVisitare filled,
 * Yes means "Rinvia tutti", and Cancel means the user gave up. The constructor sets _JsonParam and
 * _cfUserDiRiferimento from the logged user. For a Medico, each search overwrites both with the
 * doctor checked in checkedListMedico. listPazienti keeps the last search result so the revoked
 * filter can redraw the grid without a new request.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using SyncMLContract;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;


namespace SyncClient
{
    public partial class frmNetPatientSearch : Form
    {
        private string _userId;
        private TipoUtente _tipo;
        /// <summary>
        /// Tax code compared with each patient's cfMedico in CheckRRSpermission; it starts as the
        /// logged user's and is replaced by the checked doctor's on each Medico search.
        /// </summary>
        private string _cfUserDiRiferimento;
        private SyncMLHdr _head;
        /// <summary>
        /// Serialized connection JSON sent with every search request; rebuilt in _SearchPatient
        /// when searching on behalf of a checked doctor.
        /// </summary>
        private string _JsonParam;
        private NetSearch ns;
        /// <summary>
        /// Results of the last search, reset to an empty list at the start of each search and
        /// redrawn by _FillDatagrid.
        /// </summary>
        private List<PazienteNet> listPazienti = new List<PazienteNet>();
        /// <summary>
        /// Output for the caller: every patient in checkedListPatient at the moment Visita closed
        /// the form, checked or not.
        /// </summary>
        public List<PazienteNet> pazientiDaSincronizzare;
        /// <summary>
        /// Stays null unless a patient was checked when Visita closed the form.
        /// </summary>
        public PazienteNet PazienteDaVisitare;

        private static log4net.ILog logger = log4net.LogManager.GetLogger("SyncClient");
        private static log4net.ILog loggerAssistenza = log4net.LogManager.GetLogger("PazRete_Assistenza");

        /// <summary>
        /// Requires _user_info to implement INorvatecUser, since the casts below throw otherwise.
        /// </summary>
        public frmNetPatientSearch(string userId, IUser _user_info, SyncMLHdr head, NetSearch netSearcher)
        {
            InitializeComponent();

            // Set the maximum call range combobox
            List<KeyValuePair<int, string>> valuesComboBox = new List<KeyValuePair<int, string>>();
            // The Key is passed unchanged as the request limit, so "Tutti" sends -1 and "5" sends
            // 5.
            valuesComboBox.Add(new KeyValuePair<int, string>(-1, "Tutti"));
            valuesComboBox.Add(new KeyValuePair<int, string>(5, "5"));
            valuesComboBox.Add(new KeyValuePair<int, string>(10, "10"));
            valuesComboBox.Add(new KeyValuePair<int, string>(20, "20"));
            comboBoxMaxResutl.DataSource = new BindingSource(valuesComboBox, null);
            comboBoxMaxResutl.DisplayMember = "Value";
            comboBoxMaxResutl.ValueMember = "Key";
            // Index 0 makes "Tutti" (-1) the default limit.
            comboBoxMaxResutl.SelectedIndex = 0;

            //imposta l'username del titolare (se presente) per la ricerca in rete
            string usrTitolare = _user_info.RrsnetUsername;
            // Without an RRS username the user's tax code is used as the username.
            if (String.IsNullOrEmpty(usrTitolare))
            {
                usrTitolare = ((INorvatecUser)_user_info).CodiceFiscale;
            }

            _userId = userId;
            _tipo = _user_info.Tipo;
            _cfUserDiRiferimento = ((INorvatecUser)_user_info).CodiceFiscale;
            _head = head;
            _JsonParam = GetJsonConnectionParameters(usrTitolare, _cfUserDiRiferimento).ToString();
            ns = netSearcher;
            pazientiDaSincronizzare = new List<PazienteNet>();
            PazienteDaVisitare = null;
            // Non-medical users search as themselves and may resend. A Medico gets the doctor list
            // instead and cannot resend.
            if (_tipo != TipoUtente.Medico)
            {
                checkedListMedico.Visible = false;
                buttonInvia.Enabled = true;
            }
            else
            {
                buttonInvia.Enabled = false;
                List<MilleBridge.DBModel.users> ListaTitolariCollaboratore = ns.GetTitolariFromCollaboratore(userId);
                foreach (MilleBridge.DBModel.users _user in ListaTitolariCollaboratore)
                {                   
                    Beans.User u = new Beans.User();
                    u.Nome = _user.nomeuser;
                    u.Cognome = _user.cognomeuser;
                    u.CodiceFiscale = _user.ut_cf;
                    u.IdMw = new IdMwUser(_user.userid);
                        // Only the first doctor added starts checked, so a Medico can search
                        // without picking one first.
                        if (checkedListMedico.Items.Count == 0 )
                            checkedListMedico.Items.Add(u, true);
                        else
                            checkedListMedico.Items.Add(u, false);
                }
                checkedListMedico.Visible = true;
            }
        }

        /// <summary>
        /// Also run when Enter is pressed in the text boxes or the limit combo.
        /// </summary>
        private void buttonCerca_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {

                string nome = textBoxNome.Text;
                string cognome = textBoxCognome.Text;
                string codiceFiscale = textBoxCF.Text;
                Boolean soloMiei = radioButtonMine.Checked;
                // SelectedItem is a KeyValuePair because the combo is bound to the list built in
                // the constructor.
                int limitePazienti = ((KeyValuePair<int, string>)comboBoxMaxResutl.SelectedItem).Key;
                _SearchPatient(nome, cognome, codiceFiscale, soloMiei, limitePazienti);
            }
            catch (Exception exc)
            {
                // Errors are only logged and the user sees no message; the cursor is still
                // restored below because the catch swallows the exception.
                logger.Error(this, exc);
            }
            this.Cursor = Cursors.Default;
        }

        private void buttonChiudi_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void buttonVisita_Click(object sender, EventArgs e)
        {
            // Blocks a new visit while a download reported by NetSearch is still running.
            if (ns.GetStatoScaricamento())
            {
                MessageBox.Show("Sincronizzazione già in corso. Attendere il termine prima di procedere a una nuova sincronizzazione");
            }
            else
            {
                // A patient only needs to be in the list, not checked; with nothing checked
                // PazienteDaVisitare stays null.
                if (checkedListPatient.Items.Count > 0)
                    _SelectPatientAndClose();
                    // Chiudiamo la modale subito così il processo di fondo può iniziare
                else
                    MessageBox.Show("Nessun paziente selezionato");
            }
        }

        private void dataGridPazienti_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // RowIndex is -1 on the header row. Every data row's Tag holds the PazienteNet
                // that _FillDatagrid stored there.
                _AggiungiPazienteAllaCheckboxList((PazienteNet)dataGridPazienti.Rows[e.RowIndex].Tag);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (dataGridPazienti.SelectedRows.Count > 0)
            {
                _AggiungiPazienteAllaCheckboxList((PazienteNet)dataGridPazienti.SelectedRows[0].Tag);
            }
            else
            {
                MessageBox.Show("Nessun paziente selezionato");
            }
        }

        private void buttonRimuovi_Click(object sender, EventArgs e)
        {
            // The ItemCheck handler keeps at most one item checked, so only CheckedItems[0] can
            // exist.
            if (checkedListPatient.CheckedItems.Count > 0)
            {
                // Vedi sotto il motivo per cui al massimo c'e' un solo paziente selezionato
                checkedListPatient.Items.Remove(checkedListPatient.CheckedItems[0]);
            }
            // Visita is disabled once the list is empty, matching the check in buttonVisita_Click.
            if (checkedListPatient.Items.Count == 0)
                buttonVisita.Enabled = false;
        }

        private void checkedListPatient_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Quando mi vine chiesto di aggiungere un item con lo stato checked
            // ... allora deseleziono gli altri (c'e' sempre e solo uno checked)
            if (e.NewValue == CheckState.Checked)
            {
                // ItemCheck fires before the new state is applied. Unchecking the others raises
                // ItemCheck with NewValue Unchecked, which skips this loop, so there is no
                // recursion.
                for (int ix = 0; ix < checkedListPatient.Items.Count; ++ix)
                    if (e.Index != ix) checkedListPatient.SetItemChecked(ix, false);
            }
        }

        private void buttonInvia_Click(object sender, EventArgs e)
        {
            if (ns.GetStatoScaricamento())
            {
                MessageBox.Show("Scaricamento pazienti di rete in corso. Attendere il termine prima di procedere al rinvio");
            }
            else
            {
                // Yes tells the caller to resend all, as distinct from OK (visit/download) and
                // Cancel.
                this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                this.Close();
            }
        }

        private void frmNetPatientSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
        }

        private void frmNetPatientSearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void checkedListMedico_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Quando mi vine chiesto di aggiungere un item con lo stato checked
            // ... allora deseleziono gli altri (c'e' sempre e solo uno checked)
            if (e.NewValue == CheckState.Checked)
            {
                for (int ix = 0; ix < checkedListMedico.Items.Count; ++ix)
                    if (e.Index != ix) checkedListMedico.SetItemChecked(ix, false);
            }
        }

        private void _SearchPatient(string nome, string cognome, string codiceFiscale, Boolean soloMiei, int limitePazienti)
        {
            listPazienti = new List<PazienteNet>();
            string userId = _userId;
            Boolean cercaPerMedico = false;

            // A Medico searches on behalf of the checked doctor. That doctor's tax code and id
            // replace _cfUserDiRiferimento and userId before the username lookup, so they change
            // even if the lookup fails.
            if (_tipo == TipoUtente.Medico)
            {
                if (checkedListMedico.CheckedItems.Count >= 1)
                {
                    User u = (User)checkedListMedico.CheckedItems[0];
                    _cfUserDiRiferimento = u.CodiceFiscale;
                    userId = u.IdMw.IdStr;
                    string username = ns.GetRRSUsernameFromId(u.IdMw.IdStr);
                    // An empty username shows an error and leaves cercaPerMedico false, so no
                    // request is sent and the grid keeps its old rows.
                    if (String.IsNullOrEmpty(username))
                         MessageBox.Show("Impossibile collegarsi al server, controllare le credenziali", "Millecloud", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                    {
                        _JsonParam = GetJsonConnectionParameters(username, u.CodiceFiscale).ToString();
                        cercaPerMedico = true;
                    }
                }
                else
                {
                    MessageBox.Show("Prima selezionare un medico");
                    return;
                }
            }

            // se medico ricerco i pazienti del medico corrente        
            if (cercaPerMedico || _tipo != TipoUtente.Medico)
            {
                try
                {
                    SyncMLNetPatientRequestSearch pnr = new SyncMLNetPatientRequestSearch();
                    pnr.JsonConnectionParameters = _JsonParam;
                    pnr.Header = _head;
                    pnr.nomeSearch = nome.ToUpperInvariant();// search is case sensitive, so convert to uppercase
                    pnr.cognomeSearch = cognome.ToUpperInvariant();// search is case sensitive, so convert to uppercase
                    pnr.codiceFiscaleSearch = codiceFiscale.ToUpperInvariant();// search is case sensitive, so convert to uppercase 
                    pnr.onlyMine = soloMiei;
                    pnr.idUser = userId;
                    pnr.limit = limitePazienti;
                    listPazienti = ns.SearchPatientOnRemoteServer(pnr);
                    // If the request throws, the grid keeps its old rows while listPazienti is
                    // already empty, so a later filter toggle clears the grid.
                    _FillDatagrid(checkBoxRevocati.Checked);
                }
                catch (Exception exc)
                {
                    logger.Error(this, exc);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from listPazienti, hiding patients with a DataRevoca unless
        /// mostraRevocati is set. A null list leaves the grid empty without a message. An empty
        /// list shows "Nessun paziente trovato", including on a filter toggle.
        /// </summary>
        private void _FillDatagrid(Boolean mostraRevocati)
        {
             dataGridPazienti.Rows.Clear();
             if (listPazienti != null)
             {
                 if (listPazienti.Count > 0)
                 {
                     foreach (PazienteNet pazrete in listPazienti)
                     {
                         // Deceased patients without a revocation date are always shown; only
                         // revoked ones are filtered.
                         if (!pazrete.DataRevoca.HasValue || mostraRevocati)
                         {
                             int rowIndex = dataGridPazienti.Rows.Add();
                             dataGridPazienti.Rows[rowIndex].Cells[0].Value = pazrete.cognome + " " + pazrete.nome;
                             if (pazrete.nascita.HasValue)
                                 dataGridPazienti.Rows[rowIndex].Cells[1].Value = pazrete.nascita.Value.ToString("dd/MM/yyyy");
                             else
                                 dataGridPazienti.Rows[rowIndex].Cells[1].Value = string.Empty;
                             dataGridPazienti.Rows[rowIndex].Cells[2].Value = pazrete.codice_fiscale;
                             // Precedence is decease, then revocation, then convention. A patient
                             // both deceased and revoked shows "Deceduto". A null or unlisted
                             // convention leaves the cell empty.
                             string stato = "";
                             Convenzione? conv = Utils.ConvertConvenzione(pazrete.TipoConvenzione);
                             if (pazrete.DataDecesso.HasValue) {
                                 stato = "Deceduto";
                                 dataGridPazienti.Rows[rowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.LightSalmon;
                             }
                             else if(pazrete.DataRevoca.HasValue)
                             {
                                 stato = "Revocato";
                                 dataGridPazienti.Rows[rowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.LightSalmon;
                             }
                             else if (conv == Beans.Convenzione.SSN)
                                 stato = "SSN";
                             else if (conv == Beans.Convenzione.Libera_Professione)
                                 stato = "Libera Prof";
                             else if (conv == Beans.Convenzione.Speciali)
                                 stato = "Speciale";
                             else if (conv == Beans.Convenzione.Altro)
                                 stato = "Altro";
                             dataGridPazienti.Rows[rowIndex].Cells[3].Value = stato;
                             dataGridPazienti.Rows[rowIndex].Cells[4].Value = pazrete.privacy;
                             dataGridPazienti.Rows[rowIndex].Cells[5].Value = pazrete.cognomeuser + " " + pazrete.nomeuser;
                             // The Tag links the row to its PazienteNet for double-click and
                             // "Aggiungi alla lista".
                             dataGridPazienti.Rows[rowIndex].Tag = pazrete;
                         }
                     }
                 }
                 else
                 {
                     MessageBox.Show("Nessun paziente trovato");
                 }
             }
        }

        /// <summary>
        /// Copies the whole list, checked or not, into pazientiDaSincronizzare and the single
        /// checked item into PazienteDaVisitare. The form closes with OK even if the copy threw.
        /// </summary>
        private void _SelectPatientAndClose()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                pazientiDaSincronizzare.Clear();
                foreach (Object item in checkedListPatient.Items)
                    pazientiDaSincronizzare.Add((PazienteNet)item);
                if (checkedListPatient.CheckedItems.Count > 0)
                    PazienteDaVisitare = (PazienteNet)checkedListPatient.CheckedItems[0];
            }
            catch (Exception e)
            {
                logger.Error(this, e);
            }
            loggerAssistenza.Info("Inizio scarico pazienti");
           
            this.Cursor = Cursors.Default;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void _AggiungiPazienteAllaCheckboxList(PazienteNet pn)
        {
            // A patient already in the list is ignored, as is one that CheckRRSpermission rejects,
            // both without any message.
            if (!checkedListPatient.Items.Contains(pn))
            {
                if (CheckRRSpermission(pn.privacy, pn.cfMedico))
                {
                    // For a non-medical user the first patient added is checked automatically; a
                    // Medico must check one by hand.
                    if (_tipo != TipoUtente.Medico && checkedListPatient.Items.Count < 1)
                    {
                        checkedListPatient.Items.Add(pn, true);
                        buttonVisita.Enabled = true;
                    }
                    else
                    {
                        checkedListPatient.Items.Add(pn, false);
                        buttonVisita.Enabled = true;
                    }
                    // Column width is recomputed after each addition so the longest entry fits.
                    checkedListPatient.ColumnWidth = mkStrWidth();
                }
             }
        }

        /// <summary>
        /// Allows a patient whose cfMedico equals _cfUserDiRiferimento regardless of privacy.
        /// Otherwise only privacy 0, 2 or 3 pass. For example, privacy 1 with another doctor
        /// returns false.
        /// </summary>
        private Boolean CheckRRSpermission(int privacy, string cfmedico)
        {
            Boolean res = false;
            if (_cfUserDiRiferimento == cfmedico)
                res = true;
            else 
            {
                switch (privacy)
                {
                    case 0:
                    case 2:
                    case 3:
                        res = true;
                    break;
                    default:
                        break;
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the widest item text measured in the list's font plus 15 pixels of padding, or 0
        /// for an empty list.
        /// </summary>
        private int mkStrWidth()
        {
            Font font1 = checkedListPatient.Font;
            int maxWidth = 0;
            foreach (PazienteNet box in checkedListPatient.Items)
            {
                string itemText = box.ToString();
                int itemWidth = (int)TextRenderer.MeasureText(itemText, font1).Width + 15;
                if (itemWidth > maxWidth)
                {
                    maxWidth = itemWidth;
                }
            }
            return maxWidth;
        }

        /// <summary>
        /// UserName falls back to the tax code when userName is null or empty; for example ("",
        /// "ABC") gives UserName "ABC". Host, database and password are always empty and the port
        /// is always 0.
        /// </summary>
        protected JObject GetJsonConnectionParameters(string userName, string CodiceFiscale)
        {
            JObject json = new JObject(); 
            json.Add("FindOnMillenet", true);
            json.Add("UserName", (string.IsNullOrEmpty(userName) ? CodiceFiscale : userName));
            json.Add("CodiceFiscale", CodiceFiscale);
            json.Add("HostName", "");
            json.Add("DataBaseName", "");
            json.Add("UserPassword", "");
            json.Add("PortNumber", 0);

            return json;
        }

        private void textBoxCognome_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                buttonCerca_Click(this, new EventArgs());
        }

        private void textBoxNome_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                buttonCerca_Click(this, new EventArgs());
        }

        private void textBoxCF_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                buttonCerca_Click(this, new EventArgs());
        }

        private void comboBoxMaxResutl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                buttonCerca_Click(this, new EventArgs());
        }

        /// <summary>
        /// Re-filters the last results without sending a new request.
        /// </summary>
        private void checkBoxRevocati_CheckedChanged(object sender, EventArgs e)
        {
            _FillDatagrid(checkBoxRevocati.Checked);
        }

        /// <summary>
        /// Resetting the checkbox raises its CheckedChanged when it was checked, which redraws the
        /// grid without revoked patients.
        /// </summary>
        private void radioButtonNet_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNet.Checked)
            {
                checkBoxRevocati.Checked = false;
                checkBoxRevocati.Visible = true;
            }
        }

        private void radioButtonMine_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMine.Checked)
            {
                checkBoxRevocati.Checked = false;
                checkBoxRevocati.Visible = false;
            }
        }

    }
} // namespace SyncClient
