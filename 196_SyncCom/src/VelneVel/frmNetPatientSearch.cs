/*
 * Runs a modal WinForms dialog that queries a remote server for patients, lets the user collect
 * some of the results and hands them back through public fields and DialogResult. Construction
 * fills the result-limit combo. For Collaboratore_Di_Studio and Sostituto users it also fills a
 * single-check list of titolari, and the chosen titolare supplies the user id, fiscal code and
 * connection JSON of each search. Cerca_Click passes the form fields to Ricerca, which sends a
 * SyncMLNetPatientRequestSearch through NetSearch and lets MostraResult fill the grid, with each
 * row tagged by its PazienteNet. Added rows go to a checked list that Conferma copies out before
 * closing with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using log4net.Config;
using Newtonsoft.Json.Linq;
using SyncClient;
using SyncMLContract;

namespace SyncCom.VelneVel
{
    /// <summary>
    /// The caller reads the outcome from DialogResult. OK means pazientiDaSincronizzare and
    /// PazienteDaVisitare were filled, Yes comes from Correggi and Cancel from Annulla.
    /// </summary>
    public class frmNetPatientSearch : Form
    {
        /// <summary>
        /// Signature of RunningEvent. IsRunning reads the returned bool as "an operation is in
        /// progress". When several handlers are attached, invoking the event yields only the value
        /// returned by the last handler.
        /// </summary>
        public delegate bool RunningScaricoEventHandler(object sender, EventArgs args);

        /// <summary>
        /// User id given to the constructor, stored only when user info is supplied. Ricerca uses
        /// it as the search user id unless a titolare is chosen.
        /// </summary>
        private string IDMWUTENTE;

        /// <summary>
        /// Decides whether the titolari list is shown, which buttons are enabled, when Ricerca
        /// sends a request, whether Conferma needs a titolare and whether the first added patient
        /// is pre-checked.
        /// </summary>
        private TipoUtente mTipoUtente;

        /// <summary>
        /// Starts as the user's own fiscal code, but Ricerca overwrites it with the chosen
        /// titolare's code. AccessoPazienteConsentito compares against whatever value the last
        /// search left here.
        /// </summary>
        private string mUserCf;

        /// <summary>
        /// Set only by the constructor that receives a Sync. It stays null with the other
        /// constructor, and then Ricerca skips token renewal.
        /// </summary>
        private Sync motoreSync;

        /// <summary>
        /// Header attached to every search request. Its credential data can be replaced in place
        /// when the token is renewed, so later requests reuse the renewed value.
        /// </summary>
        private SyncMLHdr mpHeader;

        /// <summary>
        /// Serialized JObject from GetJsonConnectionParameters. It is built at construction when
        /// user info exists and rebuilt in Ricerca for a titolare that has an RrsnetUsername.
        /// </summary>
        private string mpJsonCPK;

        /// <summary>
        /// Performs the remote search. It also supplies the user type and the titolari list when
        /// user info is missing or the user is a collaboratore or sostituto.
        /// </summary>
        private NetSearch mSearcher;

        /// <summary>
        /// Logs errors from searching and confirming. InitializeWithUserParameters fetches it again
        /// after log4net is configured.
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// Logs the informational messages written on confirmation.
        /// </summary>
        private static ILog loggerF;

        /// <summary>
        /// Results of the last search. MostraResult redraws the grid from this list, so toggling
        /// the deleted-patients checkbox refilters without a new request.
        /// </summary>
        private List<PazienteNet> resultsPatientSearch;

        /// <summary>
        /// Output for the caller: every patient in the selection list at the moment Conferma
        /// succeeds.
        /// </summary>
        public List<PazienteNet> pazientiDaSincronizzare;

        /// <summary>
        /// Output for the caller: the checked patient in the selection list, or null when none was
        /// checked on confirmation.
        /// </summary>
        public PazienteNet PazienteDaVisitare;

        /// <summary>
        /// Proxy handed to SearchPatientOnRemoteServer on each request.
        /// </summary>
        private WebProxy webproxy;

        /// <summary>
        /// Owns the tooltip component and is disposed in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Subscribers report whether a conflicting operation is running. Conferma and Correggi
        /// refuse to proceed while it returns true.
        /// </summary>
        public event RunningScaricoEventHandler RunningEvent;

        /// <summary>
        /// Loggers are fetched by name once per type. The instance setup fetches the first one
        /// again after loading the XML configuration.
        /// </summary>
        static frmNetPatientSearch()
        {
            logger = LogManager.GetLogger("NetPatientSearch");
            loggerF = LogManager.GetLogger("NetPatientSearchFile");
        }

        /// <summary>
        /// Takes the user info, header and proxy from the Sync and keeps the Sync itself so Ricerca
        /// can renew a basic-credential token before each request.
        /// </summary>
        public frmNetPatientSearch(string userId, NetSearch netSearcher, Sync motoreSync)
        {
            resultsPatientSearch = new List<PazienteNet>();
            // Must run before InitializeWithUserParameters, which sets data on cbSearchLimit and
            // listBox3 and toggles cmdCorreggiAnagrafica, controls that only exist after this
            // call.
            InitializeFormComponents();
            InitializeWithUserParameters(userId, motoreSync.User_Info, motoreSync.Header, netSearcher, motoreSync.webproxy);
            this.motoreSync = motoreSync;
        }

        /// <summary>
        /// Builds the form without a Sync, so motoreSync stays null and the header is sent exactly
        /// as given.
        /// </summary>
        public frmNetPatientSearch(string userId, IUser _user_info, SyncMLHdr head, NetSearch netSearcher, WebProxy proxy)
        {
            resultsPatientSearch = new List<PazienteNet>();
            InitializeFormComponents();
            InitializeWithUserParameters(userId, _user_info, head, netSearcher, proxy);
        }

        /// <summary>
        /// Shared setup for both constructors. It fills the result-limit combo, resolves user type,
        /// fiscal code and connection JSON, and prepares the titolari list and the Correggi button
        /// for the user type.
        /// </summary>
        private void InitializeWithUserParameters(string userId, IUser userInfo, SyncMLHdr head, NetSearch netSearcher, WebProxy proxy)
        {
            webproxy = proxy;
            // Loads log4net settings from config/logconfig.xml in the parent of the application
            // base directory. For a base directory ending in bin, the file is read from
            // bin\..\config\logconfig.xml.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."), "config/logconfig.xml")));
            logger = LogManager.GetLogger("NetPatientSearch");
            // Each entry pairs the limit sent to the server with its display text. The first
            // entry, key -1, is labelled ALLWITHPRIVACY. The other entries send their number
            // unchanged.
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
            list.Add(new KeyValuePair<int, string>(-1, Strings.Labels.PatientSearch.ALLWITHPRIVACY));
            list.Add(new KeyValuePair<int, string>(5, "5"));
            list.Add(new KeyValuePair<int, string>(10, "10"));
            list.Add(new KeyValuePair<int, string>(20, "20"));
            // Binding the pairs with DisplayMember Value and ValueMember Key makes SelectedItem a
            // KeyValuePair, which is why Cerca_Click casts it that way.
            cbSearchLimit.DataSource = new BindingSource(list, null);
            cbSearchLimit.DisplayMember = "Value";
            cbSearchLimit.ValueMember = "Key";
            // Selects the first entry, so a search with the combo untouched sends a limit of -1.
            cbSearchLimit.SelectedIndex = 0;
            mSearcher = netSearcher;
            // Without user info, IDMWUTENTE, mUserCf and mpJsonCPK stay null and only the user
            // type is resolved, through the searcher.
            if (userInfo != null)
            {
                // Falls back to the fiscal code when there is no RrsnetUsername.
                // GetJsonConnectionParameters applies the same fallback to its first argument.
                string text = userInfo.RrsnetUsername;
                if (string.IsNullOrEmpty(text))
                {
                    text = userInfo.CodiceFiscale;
                }

                IDMWUTENTE = userId;
                mTipoUtente = userInfo.Tipo;
                mUserCf = userInfo.CodiceFiscale;
                mpJsonCPK = GetJsonConnectionParameters(text, mUserCf).ToString();
            }
            else
            {
                mTipoUtente = mSearcher.GetTipo(userId);
            }

            mpHeader = head;
            // Fresh output state for this dialog instance. PazienteDaVisitare stays null unless a
            // patient is checked when confirming.
            pazientiDaSincronizzare = new List<PazienteNet>();
            PazienteDaVisitare = null;
            // Collaboratori and sostituti search on behalf of a titolare. Correggi is disabled for
            // a collaboratore and enabled again for a sostituto.
            if (mTipoUtente == TipoUtente.Collaboratore_Di_Studio || mTipoUtente == TipoUtente.Sostituto)
            {
                cmdCorreggiAnagrafica.Enabled = false;
                IList<IUser> utentiTitolariFromCollaboratore = mSearcher.GetUtentiTitolariFromCollaboratore(userId);
                foreach (IUser item in utentiTitolariFromCollaboratore)
                {
                    // Only the first titolare is added checked, giving Ricerca a default choice.
                    // clbSelTitolare_ItemCheck then keeps at most one checked.
                    if (listBox3.Items.Count == 0)
                    {
                        listBox3.Items.Add(item, isChecked: true);
                    }
                    else
                    {
                        listBox3.Items.Add(item, isChecked: false);
                    }
                }

                listBox3.Visible = true;
                if (mTipoUtente == TipoUtente.Sostituto)
                {
                    cmdCorreggiAnagrafica.Enabled = true;
                }

                // Returning here skips the code below, which hides the titolari list for every
                // other user type.
                return;
            }

            listBox3.Visible = false;
            cmdCorreggiAnagrafica.Enabled = true;
        }

        /// <summary>
        /// Reads the search fields, calls Ricerca under a wait cursor and turns any exception into
        /// a user message plus a log entry. The exception is not rethrown, so the cursor reset at
        /// the end always runs.
        /// </summary>
        private void Cerca_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                string firstName = textBoxPatientName.Text;
                string lastName = textBoxLastName.Text;
                string fiscalCode = textBoxFiscalCode.Text;
                // onlyMine is true only when rbAnagraficaWeb is checked. With the default
                // rbPazientiULibero it is false.
                bool searchMyPatient = rbAnagraficaWeb.Checked ? true : false;
                // Takes the Key of the bound pair. The "10" entry sends 10, and the first entry
                // sends -1.
                int key = ((KeyValuePair<int, string>)cbSearchLimit.SelectedItem).Key;
                Ricerca(firstName, lastName, fiscalCode, searchMyPatient, key);
            }
            catch (Exception ex)
            {
                // Checks run in order and the first match wins. The socket text and the three
                // connection texts are matched on the lowercased message, while "E0010" is matched
                // on the message as thrown. For example, a message containing "502" is shown
                // verbatim, and any unmatched message shows GENERIC_ERROR.
                if (ex.Message.ToLower().Contains("impossibile creare il socket"))
                {
                    MessageBox.Show(Strings.Messages.CONNECTION_ERROR);
                }
                else if (ex.Message.ToLower().Contains("502") || ex.Message.ToLower().Contains("no connection") || ex.Message.ToLower().Contains("couldn't connect"))
                {
                    MessageBox.Show(ex.Message);
                }
                else if (ex.Message.Contains("E0010"))
                {
                    MessageBox.Show(Strings.Messages.WSERROR);
                }
                else
                {
                    MessageBox.Show(Strings.Messages.GENERIC_ERROR);
                }

                // Every branch above logs the exception after the message box closes. Ricerca has
                // already logged it once before rethrowing.
                logger.Error(this, ex);
            }

            Cursor = Cursors.Default;
        }

        private void Annulla_Click(object sender, EventArgs e)
        {
            // Cancel tells the caller to ignore pazientiDaSincronizzare and PazienteDaVisitare.
            base.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Confirmation is refused while RunningEvent reports activity and needs at least one
        /// patient in the selection list. The Conferma button is also disabled until a patient is
        /// added.
        /// </summary>
        private void ConfermaDati_Click(object sender, EventArgs e)
        {
            if (IsRunning())
            {
                MessageBox.Show(Strings.Messages.SERVERSEARCHERROR);
            }
            else if (listBox1.Items.Count > 0)
            {
                InserisciNelloStudio();
            }
            else
            {
                MessageBox.Show(Strings.Messages.NESSUN_PAZIENTE_SELEZIONATO);
            }
        }

        /// <summary>
        /// No subscribers means not running. Otherwise the event is invoked synchronously with an
        /// empty EventArgs and its bool result is used.
        /// </summary>
        private bool IsRunning()
        {
            return RunningEvent != null && RunningEvent(this, new EventArgs());
        }

        /// <summary>
        /// Wired to the grid's CellDoubleClick. RowIndex is -1 for the header row, which is
        /// ignored.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // The row Tag holds the PazienteNet that MostraResult attached to the row.
                PopolaElencoPazienti((PazienteNet)dataGridView1.Rows[e.RowIndex].Tag);
            }
        }

        /// <summary>
        /// The grid allows one selected row at a time, so at most one patient is added per click.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                PopolaElencoPazienti((PazienteNet)dataGridView1.SelectedRows[0].Tag);
            }
            else
            {
                MessageBox.Show(Strings.Messages.NESSUNA_RIGA_SELEZIONATA);
            }
        }

        /// <summary>
        /// Removes only the first checked item. Because the list keeps at most one item checked,
        /// that is the checked item. Nothing is removed when none is checked.
        /// </summary>
        private void btnRimuovi_Click(object sender, EventArgs e)
        {
            if (listBox1.CheckedItems.Count > 0)
            {
                listBox1.Items.Remove(listBox1.CheckedItems[0]);
            }

            // With the list empty, Conferma is disabled again until PopolaElencoPazienti adds a
            // patient.
            if (listBox1.Items.Count == 0)
            {
                cmdConfermaDatiAnagrafici.Enabled = false;
            }
        }

        /// <summary>
        /// Makes the selection list behave like a single choice. When an item becomes checked,
        /// every other item is unchecked. Those calls raise ItemCheck with Unchecked, which this
        /// handler ignores, so it does not recurse.
        /// </summary>
        private void clbElencoPazientiSel_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
            {
                for (int i = 0; i < listBox1.Items.Count; i++)
                {
                    if (e.Index != i)
                    {
                        listBox1.SetItemChecked(i, value: false);
                    }
                }
            }
        }

        /// <summary>
        /// Closes with Yes instead of OK, so the caller can tell Correggi apart from a
        /// confirmation. It is refused while RunningEvent reports activity.
        /// </summary>
        private void correggi_Click(object sender, EventArgs e)
        {
            if (IsRunning())
            {
                MessageBox.Show(Strings.Messages.SERVERSEARCHERROR);
                return;
            }

            base.DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Shows the wait cursor while the caller processes the closing dialog. FormClosed restores
        /// it.
        /// </summary>
        private void frmNetPatientSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            Cursor = Cursors.WaitCursor;
        }

        private void frmNetPatientSearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same single-choice rule as the patient list, applied to the titolari list.
        /// </summary>
        private void clbSelTitolare_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
            {
                for (int i = 0; i < listBox3.Items.Count; i++)
                {
                    if (e.Index != i)
                    {
                        listBox3.SetItemChecked(i, value: false);
                    }
                }
            }
        }

        /// <summary>
        /// Sends one search request and shows its results. Collaboratori and sostituti must have a
        /// titolare checked, and the request is sent only if that titolare has an RrsnetUsername.
        /// Any exception from the request is logged and rethrown to Cerca_Click.
        /// </summary>
        private void Ricerca(string nomeSearch, string cognomeSearch, string cf, bool onlyMine, int limit)
        {
            // Reset before any check. Returning early leaves an empty result list while the grid
            // still shows the previous rows.
            resultsPatientSearch = new List<PazienteNet>();
            // Defaults to the constructor's user id. It is replaced by the checked titolare's id
            // for collaboratori and sostituti.
            string idUser = IDMWUTENTE;
            bool titolareHasRrsnetUser = false;
            if (mTipoUtente == TipoUtente.Collaboratore_Di_Studio || mTipoUtente == TipoUtente.Sostituto)
            {
                // Without a checked titolare, the method returns with a message and sends no
                // request.
                if (listBox3.CheckedItems.Count < 1)
                {
                    MessageBox.Show("Inserire un titolare di riferimento");
                    return;
                }

                // The titolare's fiscal code replaces mUserCf even when no request follows. This
                // changes which doctor AccessoPazienteConsentito treats as the user.
                IUser user = (IUser)listBox3.CheckedItems[0];
                mUserCf = user.CodiceFiscale;
                idUser = user.IdMw.IdStr;
                // Without an RrsnetUsername, the warning is shown, titolareHasRrsnetUser stays
                // false and the condition below skips the request. mpJsonCPK keeps its previous
                // value.
                if (string.IsNullOrEmpty(user.RrsnetUsername))
                {
                    MessageBox.Show("Non è possibile effettuare ricerche sul web per il titolare di riferimento selezionato." + Environment.NewLine + "Per effettuare ricerche web, selezionare un titolare contenuto in elenco con codice utente rrsnet associato.", "Operazione non autorizzata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Rebuilds the connection JSON for the titolare, so the request carries the
                    // titolare's username and fiscal code rather than the logged-in user's.
                    mpJsonCPK = GetJsonConnectionParameters(user.RrsnetUsername, user.CodiceFiscale).ToString();
                    titolareHasRrsnetUser = true;
                }
            }

            // The remote search runs when a titolare with an rrsnet username was chosen, or when
            // the user is neither a Collaboratore_Di_Studio nor a Sostituto. A collaboratore or
            // sostituto whose chosen titolare has no rrsnet username gets the warning and no search.
            if (titolareHasRrsnetUser || (mTipoUtente != TipoUtente.Collaboratore_Di_Studio && mTipoUtente != TipoUtente.Sostituto))
            {
                // With basic credentials, the token is checked and renewed before each request
                // through motoreSync; a form built from a header alone has none and sends the
                // header as it was given.
                if (mpHeader.Credential.Type == SyncMLHCredType.Basic && motoreSync != null)
                {
                    // VerifyAndRenewToken may return a new credential. It is stored back into the
                    // shared header so this request and later ones use it.
                    mpHeader.Credential.Data = motoreSync.VerifyAndRenewToken(mpHeader.Credential.Data);
                }

                try
                {
                    // The three text criteria are uppercased with the invariant culture, so
                    // "rossi" is sent as "ROSSI". An empty field is sent as an empty string.
                    SyncMLNetPatientRequestSearch syncMLNetPatientRequestSearch = new SyncMLNetPatientRequestSearch();
                    syncMLNetPatientRequestSearch.JsonConnectionParameters = mpJsonCPK;
                    syncMLNetPatientRequestSearch.Header = mpHeader;
                    syncMLNetPatientRequestSearch.nomeSearch = nomeSearch.ToUpperInvariant();
                    syncMLNetPatientRequestSearch.cognomeSearch = cognomeSearch.ToUpperInvariant();
                    syncMLNetPatientRequestSearch.codiceFiscaleSearch = cf.ToUpperInvariant();
                    syncMLNetPatientRequestSearch.onlyMine = onlyMine;
                    syncMLNetPatientRequestSearch.idUser = idUser;
                    // Carries the combo's key unchanged, so -1 from the first entry reaches the
                    // server as -1.
                    syncMLNetPatientRequestSearch.limit = limit;
                    SyncMLNetPatientRequestSearch request = syncMLNetPatientRequestSearch;
                    // idUser goes both into the request and as a separate argument to the
                    // searcher.
                    resultsPatientSearch = mSearcher.SearchPatientOnRemoteServer(request, idUser, webproxy);
                    // Shows deleted patients only if the checkbox is ticked, the same filter the
                    // checkbox handler applies later.
                    MostraResult(chbPatientDeleted.Checked);
                }
                catch (Exception ex)
                {
                    logger.Error(this, ex);
                    // Rethrowing hands the exception to Cerca_Click, which picks the user message
                    // from its text.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from resultsPatientSearch. It always clears the grid first. A null
        /// list leaves the grid empty silently, while an empty list also shows
        /// NESSUN_PAZIENTE_CONCISPONDE_AI_CRITERI.
        /// </summary>
        private void MostraResult(bool mostraPazientiCancellati = false)
        {
            dataGridView1.Rows.Clear();
            if (resultsPatientSearch == null)
            {
                return;
            }

            if (resultsPatientSearch.Count <= 0)
            {
                MessageBox.Show(Strings.Messages.NESSUN_PAZIENTE_CONCISPONDE_AI_CRITERI);
                return;
            }

            foreach (PazienteNet item in resultsPatientSearch)
            {
                // Patients with privacy 1 are never listed. A patient whose DataRevoca is at or
                // before now is listed only when mostraPazientiCancellati is true. For example, a
                // revocation dated yesterday is hidden with the checkbox off, while one dated
                // tomorrow is shown as an ordinary patient. Deceased patients without a revocation
                // are always listed.
                if (item.privacy != 1 && (!item.DataRevoca.HasValue || !(item.DataRevoca <= DateTime.Now) || mostraPazientiCancellati))
                {
                    // Rows.Add returns the new row's index. The cells below are filled by column
                    // position: 0 name, 1 birth date, 2 fiscal code, 3 status, 4 privacy, 5
                    // doctor.
                    int index = dataGridView1.Rows.Add();
                    dataGridView1.Rows[index].Cells[0].Value = item.cognome + " " + item.nome;
                    if (item.nascita.HasValue)
                    {
                        // Birth date as day/month/four-digit year. A missing date leaves the cell
                        // empty.
                        dataGridView1.Rows[index].Cells[1].Value = item.nascita.Value.ToString("dd/MM/yyyy");
                    }
                    else
                    {
                        dataGridView1.Rows[index].Cells[1].Value = string.Empty;
                    }

                    dataGridView1.Rows[index].Cells[2].Value = item.codice_fiscale;
                    string text = "";
                    Convenzione? convenzione = Utils.ConvertConvenzione(item.TipoConvenzione);
                    // Status precedence: deceased first, then revoked, then the convention. A
                    // deceased patient shows "Paziente deceduto" even if also revoked. A
                    // convention that converts to none of the four listed values leaves the cell
                    // empty.
                    if (item.DataDecesso.HasValue)
                    {
                        text = "Paziente deceduto";
                        dataGridView1.Rows[index].DefaultCellStyle.BackColor = Color.LightSalmon;
                    }
                    else if (item.DataRevoca.HasValue && item.DataRevoca <= DateTime.Now)
                    {
                        text = "Paziente cancellato";
                        dataGridView1.Rows[index].DefaultCellStyle.BackColor = Color.LightSalmon;
                    }
                    else if (convenzione == Convenzione.SSN)
                    {
                        text = "SSN";
                    }
                    else if (convenzione == Convenzione.Regionale)
                    {
                        text = "ASL REGIONALE";
                    }
                    else if (convenzione == Convenzione.Straniero)
                    {
                        text = "STRANIERO";
                    }
                    else if (convenzione == Convenzione.Privato)
                    {
                        text = "PRIVATO";
                    }

                    dataGridView1.Rows[index].Cells[3].Value = text;
                    // Privacy -1 is shown as "Riservato". Any other level is shown as its number.
                    dataGridView1.Rows[index].Cells[4].Value = ((item.privacy != -1) ? item.privacy.ToString() : "Riservato");
                    dataGridView1.Rows[index].Cells[5].Value = item.cognomeuser + " " + item.nomeuser;
                    // Keeps the patient on the row so double-click and Aggiungi can retrieve it
                    // without looking it up again.
                    dataGridView1.Rows[index].Tag = item;
                }
            }
        }

        /// <summary>
        /// Copies the selection list into the public outputs and closes with OK. A Sostituto must
        /// have a titolare checked, and that titolare's id is stamped on every patient as
        /// TitolareRiferimento. For other user types the stamped value is an empty string.
        /// </summary>
        private void InserisciNelloStudio()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                string iDMWTitolare = string.Empty;
                if (mTipoUtente == TipoUtente.Sostituto)
                {
                    // Takes the checked titolare's id, or null when none is checked. Both null and
                    // an empty id stop the confirmation with CHOSSENOT and leave the dialog open.
                    iDMWTitolare = listBox3.CheckedItems.Count > 0 ? ((IUser)listBox3.CheckedItems[0])?.IdMw.IdStr : null;
                    if (string.IsNullOrEmpty(iDMWTitolare))
                    {
                        MessageBox.Show(Strings.Messages.CHOSSENOT);
                        loggerF.Info("Selezione titolare non valida!\n");
                        Cursor = Cursors.Default;
                        return;
                    }
                }

                // Cleared first, so repeated confirmations never accumulate patients. All listed
                // patients are copied, not only the checked one.
                pazientiDaSincronizzare.Clear();
                foreach (PazienteNet item in listBox1.Items)
                {
                    item.TitolareRiferimento = iDMWTitolare;
                    pazientiDaSincronizzare.Add(item);
                }

                // The checked patient becomes the one to visit. With nothing checked,
                // PazienteDaVisitare keeps its previous value.
                if (listBox1.CheckedItems.Count > 0)
                {
                    PazienteDaVisitare = (PazienteNet)listBox1.CheckedItems[0];
                }
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }

            // These closing lines run whether or not the block above threw. A caught exception is
            // only logged.
            loggerF.Info("Conferma e Inserimento anagrafica: Success\n");
            Cursor = Cursors.Default;
            base.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Adds a grid patient to the selection list unless it is already there, by the list's
        /// Contains, or AccessoPazienteConsentito refuses it. Each addition enables Conferma and
        /// resizes the list columns.
        /// </summary>
        private void PopolaElencoPazienti(PazienteNet pn)
        {
            if (!listBox1.Items.Contains(pn) && AccessoPazienteConsentito(pn.privacy, pn.cfMedico))
            {
                // The first patient added is pre-checked, making it the default
                // PazienteDaVisitare, except for a Collaboratore_Di_Studio, whose additions always
                // start unchecked.
                if (mTipoUtente != TipoUtente.Collaboratore_Di_Studio && listBox1.Items.Count < 1)
                {
                    listBox1.Items.Add(pn, isChecked: true);
                }
                else
                {
                    listBox1.Items.Add(pn, isChecked: false);
                }

                cmdConfermaDatiAnagrafici.Enabled = true;
                // The list is multi-column, so the column width is reset to fit the widest entry
                // after each addition.
                listBox1.ColumnWidth = LarghezzaMassimaColonna();
            }
        }

        /// <summary>
        /// Access is granted when the patient's reference doctor has the same fiscal code as
        /// mUserCf. Otherwise only privacy levels 0, 2, 3 and 4 are accepted. Levels 1, -1 or any
        /// other value are refused with SELFDELETED, so callers need not show their own message.
        /// </summary>
        private bool AccessoPazienteConsentito(int livelloPrivacy, string cfMedicoRiferimento)
        {
            bool result = false;
            if (mUserCf == cfMedicoRiferimento)
            {
                result = true;
            }
            else
            {
                switch (livelloPrivacy)
                {
                    case 0:
                    case 2:
                    case 3:
                    case 4:
                        result = true;
                        break;
                }
            }

            if (!result)
            {
                MessageBox.Show(Strings.Messages.SELFDELETED);
            }

            return result;
        }

        /// <summary>
        /// Returns the widest item text in the list's font plus 15 pixels of padding. An item
        /// measuring 120 gives 135. An empty list gives 0.
        /// </summary>
        private int LarghezzaMassimaColonna()
        {
            Font font = listBox1.Font;
            int maxWidth = 0;
            foreach (object item in listBox1.Items)
            {
                // Uses the item's own ToString, the same text the list displays, so the
                // measurement matches what is drawn.
                int itemWidth = TextRenderer.MeasureText(((PazienteNet)item).ToString(), font).Width + 15;
                if (itemWidth > maxWidth)
                {
                    maxWidth = itemWidth;
                }
            }

            return maxWidth;
        }

        /// <summary>
        /// Builds the connection parameters that Ricerca serializes into each request. User_name
        /// falls back to the fiscal code when userName is empty. The server address, port,
        /// connection type and timeout are always sent with the fixed values below.
        /// </summary>
        protected JObject GetJsonConnectionParameters(string userName, string CodiceFiscale)
        {
            JObject jObject = new JObject();
            jObject.Add("EnableSync", true);
            jObject.Add("User_name", ((!string.IsNullOrEmpty(userName)) ? userName : CodiceFiscale));
            jObject.Add("User_Identificativo_Fiscale", CodiceFiscale);
            jObject.Add("Server_IP_Sync", "");
            jObject.Add("Server_Port_Sync", "");
            jObject.Add("Connection_Type_Sync", "");
            jObject.Add("Server_Timeout_Sync", 0);
            return jObject;
        }

        /// <summary>
        /// Pressing Enter in the surname box starts a search, just like the Cerca button.
        /// </summary>
        private void textBoxLastName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Cerca_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// Pressing Enter in the first-name box starts a search.
        /// </summary>
        private void textBoxPatientName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Cerca_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// Pressing Enter in the fiscal-code box starts a search.
        /// </summary>
        private void textBoxFiscalCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Cerca_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// Pressing Enter on the result-limit combo starts a search with the selected limit.
        /// </summary>
        private void cbSearchLimit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Cerca_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// Redraws from the cached results with the new filter and sends no request. With no cached
        /// results, it shows the no-match message.
        /// </summary>
        private void chbPatientDeleted_CheckedChanged(object sender, EventArgs e)
        {

            MostraResult(chbPatientDeleted.Checked);
        }

        /// <summary>
        /// Selecting this option resets the deleted filter and shows the checkbox. If the box was
        /// ticked, unticking it raises CheckedChanged and redraws the grid.
        /// </summary>
        private void rbPazientiULibero_CheckedChanged(object sender, EventArgs e)
        {
            if (rbPazientiULibero.Checked)
            {
                chbPatientDeleted.Checked = false;
                chbPatientDeleted.Visible = true;
            }
        }

        /// <summary>
        /// Selecting this option resets and hides the deleted filter, so deleted patients stay
        /// hidden for these searches.
        /// </summary>
        private void rbAnagraficaWeb_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAnagraficaWeb.Checked)
            {
                chbPatientDeleted.Checked = false;
                chbPatientDeleted.Visible = false;
            }
        }

        /// <summary>
        /// Disposes the component container holding the tooltip before the base form releases its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        #region codice designer

        /// <summary>
        /// Controls created by InitializeFormComponents. The handlers above refer to them by these
        /// names.
        /// </summary>
        private TextBox textBoxPatientName;

        private Label LbNome;

        private TextBox textBoxLastName;

        private Label LbCognome;

        private TextBox textBoxFiscalCode;

        private Label LbCodiceFiscale;

        private Button cmdCercaAnagrafica;

        private Button cmdConfermaDatiAnagrafici;

        private Button cmdAnnullaGestioneAnagrafica;

        private DataGridView dataGridView1;

        private Button cmdCorreggiAnagrafica;

        private GroupBox gbOnlyMyPatients;

        private RadioButton rbPazientiULibero;

        private RadioButton rbAnagraficaWeb;

        private ComboBox cbSearchLimit;

        private Label LbSearchLimit;

        private CheckedListBox listBox1;

        private Label LbElencoPazienti;

        private Button cmdAggiungi;

        private Button cmdRimuovi;

        private Label LbConfermaCorrezione;

        private ToolTip ToolTipPatientSearchForm;

        private FlowLayoutPanel flowLayoutPanel;

        private Panel panel1;

        private Panel panel2;

        private Panel panel3;

        private CheckedListBox listBox3;

        private Label LbTitolareRiferimento;

        private DataGridViewTextBoxColumn Column1;

        private DataGridViewTextBoxColumn Column2;

        private DataGridViewTextBoxColumn Column3;

        private DataGridViewTextBoxColumn Column4;

        private DataGridViewTextBoxColumn Column5;

        private DataGridViewTextBoxColumn Column6;

        private CheckBox chbPatientDeleted;

        /// <summary>
        /// Creates, configures and nests every control, wires each handler above to its event, and
        /// resumes layout at the end. It must run before any code touches a control.
        /// </summary>
        private void InitializeFormComponents()
        {
            this.components = new System.ComponentModel.Container();
            this.textBoxPatientName = new System.Windows.Forms.TextBox();
            this.LbNome = new System.Windows.Forms.Label();
            this.textBoxLastName = new System.Windows.Forms.TextBox();
            this.LbCognome = new System.Windows.Forms.Label();
            this.textBoxFiscalCode = new System.Windows.Forms.TextBox();
            this.LbCodiceFiscale = new System.Windows.Forms.Label();
            this.cmdCercaAnagrafica = new System.Windows.Forms.Button();
            this.cmdConfermaDatiAnagrafici = new System.Windows.Forms.Button();
            this.cmdAnnullaGestioneAnagrafica = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdCorreggiAnagrafica = new System.Windows.Forms.Button();
            this.gbOnlyMyPatients = new System.Windows.Forms.GroupBox();
            this.rbPazientiULibero = new System.Windows.Forms.RadioButton();
            this.rbAnagraficaWeb = new System.Windows.Forms.RadioButton();
            this.cbSearchLimit = new System.Windows.Forms.ComboBox();
            this.LbSearchLimit = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.CheckedListBox();
            this.LbElencoPazienti = new System.Windows.Forms.Label();
            this.cmdAggiungi = new System.Windows.Forms.Button();
            this.cmdRimuovi = new System.Windows.Forms.Button();
            this.LbConfermaCorrezione = new System.Windows.Forms.Label();
            this.ToolTipPatientSearchForm = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbPatientDeleted = new System.Windows.Forms.CheckBox();
            this.LbTitolareRiferimento = new System.Windows.Forms.Label();
            this.listBox3 = new System.Windows.Forms.CheckedListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)this.dataGridView1).BeginInit();
            this.gbOnlyMyPatients.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            // Layout is suspended on the form and its containers while controls are added, and
            // resumed at the end of this method.
            this.SuspendLayout();
            // 
            // textBoxPatientName
            // 
            this.textBoxPatientName.Location = new System.Drawing.Point(107, 44);
            this.textBoxPatientName.Name = "textBoxPatientName";
            this.textBoxPatientName.Size = new System.Drawing.Size(242, 20);
            this.textBoxPatientName.TabIndex = 1;
            this.textBoxPatientName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPatientName_KeyDown);
            // 
            // LbNome
            // 
            this.LbNome.AutoSize = true;
            this.LbNome.Location = new System.Drawing.Point(22, 47);
            this.LbNome.Name = "LbNome";
            this.LbNome.Size = new System.Drawing.Size(35, 13);
            this.LbNome.TabIndex = 51;
            this.LbNome.Text = "Nome";
            // 
            // textBoxLastName
            // 
            this.textBoxLastName.Location = new System.Drawing.Point(107, 13);
            this.textBoxLastName.Name = "textBoxLastName";
            this.textBoxLastName.Size = new System.Drawing.Size(242, 20);
            this.textBoxLastName.TabIndex = 0;
            this.textBoxLastName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLastName_KeyDown);
            // 
            // LbCognome
            // 
            this.LbCognome.AutoSize = true;
            this.LbCognome.Location = new System.Drawing.Point(22, 16);
            this.LbCognome.Name = "LbCognome";
            this.LbCognome.Size = new System.Drawing.Size(52, 13);
            this.LbCognome.TabIndex = 50;
            this.LbCognome.Text = "Cognome";
            // 
            // textBoxFiscalCode
            // 
            this.textBoxFiscalCode.Location = new System.Drawing.Point(107, 77);
            // Accepts at most 16 characters in the fiscal-code box.
            this.textBoxFiscalCode.MaxLength = 16;
            this.textBoxFiscalCode.Name = "textBoxFiscalCode";
            this.textBoxFiscalCode.Size = new System.Drawing.Size(242, 20);
            this.textBoxFiscalCode.TabIndex = 2;
            this.textBoxFiscalCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFiscalCode_KeyDown);
            // 
            // LbCodiceFiscale
            // 
            this.LbCodiceFiscale.AutoSize = true;
            this.LbCodiceFiscale.Location = new System.Drawing.Point(22, 80);
            this.LbCodiceFiscale.Name = "LbCodiceFiscale";
            this.LbCodiceFiscale.Size = new System.Drawing.Size(76, 13);
            this.LbCodiceFiscale.TabIndex = 52;
            this.LbCodiceFiscale.Text = "Codice Fiscale";
            // 
            // cmdCercaAnagrafica
            // 
            this.cmdCercaAnagrafica.Location = new System.Drawing.Point(452, 108);
            this.cmdCercaAnagrafica.Name = "cmdCercaAnagrafica";
            this.cmdCercaAnagrafica.Size = new System.Drawing.Size(75, 23);
            this.cmdCercaAnagrafica.TabIndex = 7;
            this.cmdCercaAnagrafica.Text = "Cerca";
            this.cmdCercaAnagrafica.UseVisualStyleBackColor = true;
            // The Cerca button and the Enter key handlers all go through Cerca_Click.
            this.cmdCercaAnagrafica.Click += new System.EventHandler(this.Cerca_Click);
            // 
            // cmdConfermaDatiAnagrafici
            // 
            this.cmdConfermaDatiAnagrafici.Enabled = false;
            // Conferma starts disabled and is enabled only after PopolaElencoPazienti adds a
            // patient.
            this.cmdConfermaDatiAnagrafici.Location = new System.Drawing.Point(497, 3);
            this.cmdConfermaDatiAnagrafici.Name = "cmdConfermaDatiAnagrafici";
            this.cmdConfermaDatiAnagrafici.Size = new System.Drawing.Size(75, 23);
            this.cmdConfermaDatiAnagrafici.TabIndex = 13;
            this.cmdConfermaDatiAnagrafici.Text = "Conferma";
            this.cmdConfermaDatiAnagrafici.UseVisualStyleBackColor = true;
            this.cmdConfermaDatiAnagrafici.Click += new System.EventHandler(this.ConfermaDati_Click);
            // 
            // cmdAnnullaGestioneAnagrafica
            // 
            this.cmdAnnullaGestioneAnagrafica.Location = new System.Drawing.Point(416, 3);
            this.cmdAnnullaGestioneAnagrafica.Name = "cmdAnnullaGestioneAnagrafica";
            this.cmdAnnullaGestioneAnagrafica.Size = new System.Drawing.Size(75, 23);
            this.cmdAnnullaGestioneAnagrafica.TabIndex = 14;
            this.cmdAnnullaGestioneAnagrafica.Text = "Annulla";
            this.cmdAnnullaGestioneAnagrafica.UseVisualStyleBackColor = true;
            this.cmdAnnullaGestioneAnagrafica.Click += new System.EventHandler(this.Annulla_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
            {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView1.Location = new System.Drawing.Point(3, 213);
            // Single full-row selection lets btnAdd_Click take the first selected row as the
            // user's choice.
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(575, 172);
            this.dataGridView1.TabIndex = 9;
            // Double-clicking a cell adds that row's patient through listView1_MouseDoubleClick.
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.listView1_MouseDoubleClick);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column1.HeaderText = "Paziente";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 85;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column2.HeaderText = "Data di nascita";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 95;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column3.HeaderText = "Codice Fiscale";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 93;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column4.HeaderText = "Convenzione";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 53;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.Column5.HeaderText = "Privacy";
            this.Column5.MaxInputLength = 5;
            this.Column5.MinimumWidth = 50;
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 50;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column6.HeaderText = "Medico di medicina generale";
            this.Column6.MinimumWidth = 100;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // cmdCorreggiAnagrafica
            // 
            this.cmdCorreggiAnagrafica.Location = new System.Drawing.Point(6, 4);
            this.cmdCorreggiAnagrafica.Name = "cmdCorreggiAnagrafica";
            this.cmdCorreggiAnagrafica.Size = new System.Drawing.Size(75, 23);
            this.cmdCorreggiAnagrafica.TabIndex = 15;
            this.cmdCorreggiAnagrafica.Text = "Correggi";
            this.cmdCorreggiAnagrafica.UseVisualStyleBackColor = true;
            this.cmdCorreggiAnagrafica.Click += new System.EventHandler(this.correggi_Click);
            // 
            // gbOnlyMyPatients
            // 
            this.gbOnlyMyPatients.Controls.Add(this.rbPazientiULibero);
            this.gbOnlyMyPatients.Controls.Add(this.rbAnagraficaWeb);
            this.gbOnlyMyPatients.Location = new System.Drawing.Point(395, 13);
            this.gbOnlyMyPatients.Name = "gbOnlyMyPatients";
            this.gbOnlyMyPatients.Size = new System.Drawing.Size(132, 65);
            this.gbOnlyMyPatients.TabIndex = 4;
            this.gbOnlyMyPatients.TabStop = false;
            this.gbOnlyMyPatients.Text = "Criterio di ricerca";
            // 
            // rbPazientiULibero
            // 
            this.rbPazientiULibero.AutoSize = true;
            // This option starts checked, so a new dialog sends onlyMine false and shows the
            // deleted-patients checkbox.
            this.rbPazientiULibero.Checked = true;
            this.rbPazientiULibero.Location = new System.Drawing.Point(17, 41);
            this.rbPazientiULibero.Name = "rbPazientiULibero";
            this.rbPazientiULibero.Size = new System.Drawing.Size(100, 17);
            this.rbPazientiULibero.TabIndex = 6;
            this.rbPazientiULibero.TabStop = true;
            this.rbPazientiULibero.Text = "Pazienti uLibero";
            this.rbPazientiULibero.UseVisualStyleBackColor = true;
            this.rbPazientiULibero.CheckedChanged += new System.EventHandler(this.rbPazientiULibero_CheckedChanged);
            // 
            // rbAnagraficaWeb
            // 
            this.rbAnagraficaWeb.AutoSize = true;
            this.rbAnagraficaWeb.Location = new System.Drawing.Point(17, 18);
            this.rbAnagraficaWeb.Name = "rbAnagraficaWeb";
            this.rbAnagraficaWeb.Size = new System.Drawing.Size(88, 17);
            this.rbAnagraficaWeb.TabIndex = 5;
            this.rbAnagraficaWeb.Text = "Anagrafica Web";
            this.rbAnagraficaWeb.UseVisualStyleBackColor = true;
            this.rbAnagraficaWeb.CheckedChanged += new System.EventHandler(this.rbAnagraficaWeb_CheckedChanged);
            // 
            // cbSearchLimit
            // 
            this.cbSearchLimit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbSearchLimit.FormattingEnabled = true;
            this.cbSearchLimit.Location = new System.Drawing.Point(182, 109);
            this.cbSearchLimit.Name = "cbSearchLimit";
            this.cbSearchLimit.Size = new System.Drawing.Size(167, 21);
            this.cbSearchLimit.TabIndex = 3;
            this.cbSearchLimit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbSearchLimit_KeyDown);
            // 
            // LbSearchLimit
            // 
            this.LbSearchLimit.AutoSize = true;
            this.LbSearchLimit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LbSearchLimit.Location = new System.Drawing.Point(21, 113);
            this.LbSearchLimit.Name = "LbSearchLimit";
            this.LbSearchLimit.Size = new System.Drawing.Size(137, 13);
            this.LbSearchLimit.TabIndex = 53;
            this.LbSearchLimit.Text = "Limite risultati di ricerca (-1 = nessuno3)";
            // 
            // listBox1
            // 
            this.listBox1.CheckOnClick = true;
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(3, 404);
            this.listBox1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            // MultiColumn lays patients out side by side, which is why PopolaElencoPazienti keeps
            // ColumnWidth in step with the widest entry.
            this.listBox1.MultiColumn = true;
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(575, 79);
            this.listBox1.TabIndex = 10;
            this.listBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbElencoPazientiSel_ItemCheck);
            // 
            // LbElencoPazienti
            // 
            this.LbElencoPazienti.AutoSize = true;
            this.LbElencoPazienti.Dock = System.Windows.Forms.DockStyle.Top;
            this.LbElencoPazienti.Location = new System.Drawing.Point(3, 388);
            this.LbElencoPazienti.Name = "LbElencoPazienti";
            this.LbElencoPazienti.Size = new System.Drawing.Size(146, 13);
            this.LbElencoPazienti.TabIndex = 15;
            this.LbElencoPazienti.Text = "Elenco pazienti";
            // 
            // cmdAggiungi
            // 
            this.cmdAggiungi.Location = new System.Drawing.Point(466, 3);
            this.cmdAggiungi.Name = "cmdAggiungi";
            this.cmdAggiungi.Size = new System.Drawing.Size(106, 23);
            this.cmdAggiungi.TabIndex = 11;
            this.cmdAggiungi.Text = "Aggiungi";
            this.cmdAggiungi.UseVisualStyleBackColor = true;
            this.cmdAggiungi.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cmdRimuovi
            // 
            this.cmdRimuovi.Location = new System.Drawing.Point(338, 3);
            this.cmdRimuovi.Name = "cmdRimuovi";
            this.cmdRimuovi.Size = new System.Drawing.Size(122, 23);
            this.cmdRimuovi.TabIndex = 12;
            this.cmdRimuovi.Text = "Rimuovi";
            this.ToolTipPatientSearchForm.SetToolTip(this.cmdRimuovi, "Rimuove il paziente selezionato dall\'elenco");
            this.cmdRimuovi.UseVisualStyleBackColor = true;
            this.cmdRimuovi.Click += new System.EventHandler(this.btnRimuovi_Click);
            // 
            // LbConfermaCorrezione
            // 
            this.LbConfermaCorrezione.AutoSize = true;
            this.LbConfermaCorrezione.Location = new System.Drawing.Point(221, 29);
            this.LbConfermaCorrezione.Name = "LbConfermaCorrezione";
            this.LbConfermaCorrezione.Size = new System.Drawing.Size(327, 13);
            this.LbConfermaCorrezione.TabIndex = 18;
            this.LbConfermaCorrezione.Text = "Seleziona un paziente ed aggiungilo all\'elenco. Ripeti l\'opereazione per l\'eventual" +
                "e altro paziente.";
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // Controls stack top to bottom in this order: search fields, titolare label and list,
            // results grid, selection label and list, add/remove buttons, then confirm buttons.
            this.flowLayoutPanel.Controls.Add(this.panel1);
            this.flowLayoutPanel.Controls.Add(this.LbTitolareRiferimento);
            this.flowLayoutPanel.Controls.Add(this.listBox3);
            this.flowLayoutPanel.Controls.Add(this.dataGridView1);
            this.flowLayoutPanel.Controls.Add(this.LbElencoPazienti);
            this.flowLayoutPanel.Controls.Add(this.listBox1);
            this.flowLayoutPanel.Controls.Add(this.panel2);
            this.flowLayoutPanel.Controls.Add(this.panel3);
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            // The panel's width is held between 567 and 583 pixels while it auto-sizes, so only
            // the height grows with its content.
            this.flowLayoutPanel.MaximumSize = new System.Drawing.Size(583, 0);
            this.flowLayoutPanel.MinimumSize = new System.Drawing.Size(567, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(583, 562);
            this.flowLayoutPanel.TabIndex = 19;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chbPatientDeleted);
            this.panel1.Controls.Add(this.gbOnlyMyPatients);
            this.panel1.Controls.Add(this.textBoxPatientName);
            this.panel1.Controls.Add(this.LbNome);
            this.panel1.Controls.Add(this.textBoxLastName);
            this.panel1.Controls.Add(this.LbCognome);
            this.panel1.Controls.Add(this.textBoxFiscalCode);
            this.panel1.Controls.Add(this.LbSearchLimit);
            this.panel1.Controls.Add(this.LbCodiceFiscale);
            this.panel1.Controls.Add(this.cbSearchLimit);
            this.panel1.Controls.Add(this.cmdCercaAnagrafica);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(575, 143);
            this.panel1.TabIndex = 0;
            // 
            // chbPatientDeleted
            // 
            this.chbPatientDeleted.AutoSize = true;
            this.chbPatientDeleted.Location = new System.Drawing.Point(412, 84);
            this.chbPatientDeleted.Name = "chbPatientDeleted";
            this.chbPatientDeleted.Size = new System.Drawing.Size(99, 17);
            this.chbPatientDeleted.TabIndex = 54;
            this.chbPatientDeleted.Text = "Cancellati/Morti";
            this.chbPatientDeleted.UseVisualStyleBackColor = true;
            this.chbPatientDeleted.CheckedChanged += new System.EventHandler(this.chbPatientDeleted_CheckedChanged);
            // 
            // LbTitolareRiferimento
            // 
            this.LbTitolareRiferimento.AutoSize = true;
            this.LbTitolareRiferimento.Dock = System.Windows.Forms.DockStyle.Top;
            this.LbTitolareRiferimento.Location = new System.Drawing.Point(3, 143);
            this.LbTitolareRiferimento.Name = "LbTitolareRiferimento";
            this.LbTitolareRiferimento.Size = new System.Drawing.Size(55, 13);
            this.LbTitolareRiferimento.TabIndex = 22;
            this.LbTitolareRiferimento.Text = "Titolare di riferimento";
            // 
            // listBox3
            // 
            this.listBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBox3.FormattingEnabled = true;
            this.listBox3.Location = new System.Drawing.Point(3, 159);
            this.listBox3.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.listBox3.MultiColumn = true;
            this.listBox3.Name = "listBox3";
            this.listBox3.Size = new System.Drawing.Size(575, 49);
            this.listBox3.TabIndex = 8;
            // Hidden by default. InitializeWithUserParameters shows it only for collaboratori and
            // sostituti.
            this.listBox3.Visible = false;
            // Keeps at most one titolare checked, since Ricerca and InserisciNelloStudio read only
            // the first checked item.
            this.listBox3.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbSelTitolare_ItemCheck);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmdAggiungi);
            this.panel2.Controls.Add(this.cmdRimuovi);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 483);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(575, 30);
            this.panel2.TabIndex = 16;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmdCorreggiAnagrafica);
            this.panel3.Controls.Add(this.cmdConfermaDatiAnagrafici);
            this.panel3.Controls.Add(this.LbConfermaCorrezione);
            this.panel3.Controls.Add(this.cmdAnnullaGestioneAnagrafica);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 513);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(575, 48);
            this.panel3.TabIndex = 20;
            // 
            // frmNetPatientSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(584, 562);
            this.Controls.Add(this.flowLayoutPanel);
            // Fixed-size dialog without minimize, maximize or icon, centred on its parent and kept
            // above other windows.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNetPatientSearch";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ricerca Nazionale";
            this.TopMost = true;
            // The two close handlers set the wait cursor on closing and restore it once the form
            // has closed.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNetPatientSearch_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNetPatientSearch_FormClosed);
            ((System.ComponentModel.ISupportInitialize)this.dataGridView1).EndInit();
            // Layout resumes inner containers first and the form last, so the auto-sized panel and
            // form measure their final contents.
            this.gbOnlyMyPatients.ResumeLayout(false);
            this.gbOnlyMyPatients.PerformLayout();
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion codice designer
    }
}
