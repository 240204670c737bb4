/*
 * Dialog that asks the user to pick a reporting centre for a recorded exam, sends the report
 * request and stores a pending examination record. The constructor only keeps the identifiers it
 * is given. Load sets the title from the chosen exam code, fills the centre list from a JSON file
 * and prefills the read-only VAT fields. It also prefills the therapy and history boxes by
 * filtering the patient's therapies and problems against code lists. Invia builds the request,
 * calls the remote service, then CreaAccertamento saves the examination and a transaction row
 * before the form closes. bCloseForm is shared by both buttons and FormClosing, so closing with
 * the window's X goes through the same cancel prompt.
 */
using Beans;
using Beans.Interface;
using DAO.Millewin;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Elvetia.Millewin.Contract;
using MilleECG.GIMA;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Utility;
using Eu.Teltaza.MilleCommons.Utility;

namespace MilleECG
{
    public partial class frmCentraleDiRefertazione : Form
    {
 
        /// <summary>
        /// Kept only to be passed to the service call in btnInvia_Click.
        /// </summary>
        private WebProxy _webProxy;
        private readonly string _gimaPatientID;
        private Beans.IUser _practitioner;
        private Beans.IdMwPatient _pazienteId;
        private readonly string _file_Id;
        private readonly string _metaData;
        private readonly string _rowIdAccertamento;
        private readonly string _transactionID;
        private readonly string _accScelto;
        /// <summary>
        /// Static, so every new instance overwrites the value seen by all instances; the adapters
        /// and DB helpers in this class read it.
        /// </summary>
        public static DBConnectionParams _connectionParams = null;
        /// <summary>
        /// Set to true just before each Close() from a button, so FormClosing lets that close
        /// through without prompting again.
        /// </summary>
        private bool bCloseForm = false;

        private DelegateLogHelper LogHelper { get; set; }

        /// <summary>
        /// Only stores its arguments; no data is loaded until the Load event runs.
        /// </summary>
        public frmCentraleDiRefertazione(string gimaPatientID, Beans.IUser practitioner, Beans.IdMwPatient pazienteId, string file_Id, string metaData, string rowIdAccertamento, DBConnectionParams cnnPar, DelegateLogHelper logHelper, WebProxy webProxy, string transactionID, string accScelto)
        {
            InitializeComponent();

            LogHelper = logHelper;
            _webProxy = webProxy;
            new PazienteAdapter(cnnPar);
            _practitioner = practitioner;
            _gimaPatientID = gimaPatientID;
            _pazienteId = pazienteId;
            _connectionParams = cnnPar;
            _file_Id = file_Id;
            _rowIdAccertamento = rowIdAccertamento;
            _metaData = metaData;
            _transactionID = transactionID;
            _accScelto = accScelto;
        }

        private void frmCentraleDiRefertazione_Load(object sender, EventArgs e)
        {
            // Any other code keeps the title set in the designer.
            if (_accScelto == "7275")
                this.Text = @"Holter pressorio - GIMA";
            else if (_accScelto == "7166")
                this.Text = @"ECG - GIMA";

            // If the JSON file is missing, the combo keeps its designer string items instead of
            // CentraleDiRefertazione objects.
            LoadCentraliFromJson();

            txtPIVA.Text = _practitioner.PartitaIva;
            // Sending is allowed only when the practitioner has a VAT number, because it is sent
            // as doctor_id.
            btnInvia.Enabled = !string.IsNullOrEmpty(txtPIVA.Text);
            txtPIVA.ReadOnly = true;
            txtPIVA.BackColor = Color.LightGray;

            txtPIVACoop.Text = GIMAMethods.GetPIVACooperativa(_connectionParams, _practitioner.IdMw);
            txtPIVACoop.ReadOnly = true;
            txtPIVACoop.BackColor = Color.LightGray;

            txtTerapia.Text = LoadTerapieCardiologicheContinuative();
            txtAnamnesi.Text = LoadProblemiCardiologici(_accScelto);
        }

        /// <summary>
        /// Returns the distinct names of the patient's therapies whose ATC code matches the
        /// cardiology list, one per line. Returns an empty string when there are no therapies or
        /// when any step throws; the error is only logged.
        /// </summary>
        private string LoadTerapieCardiologicheContinuative()
        {
            try
            {
                ITerapiaAdapter<Terapia> terapiaAdapter = new TerapiaAdapter(_connectionParams);
                List<Terapia> terapie = terapiaAdapter.GetTerapieByPatient(_pazienteId.IdStr, null, null, true, true);

                if (terapie != null && terapie.Count > 0)
                {
                    // ATC cardiologici (aggiungi/adatta a piacimento)
                    string listaAtcCard = "C%,B01%";
                    // A non-empty configured resource replaces the built-in list entirely rather
                    // than extending it.
                    string listaAtcCardRes = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "lista_atc_cardiologici");
                    if (!string.IsNullOrEmpty(listaAtcCardRes))
                        listaAtcCard = listaAtcCardRes;

                    // Empty entries from doubled or trailing commas are dropped and spaces are
                    // trimmed, so "C%, B01%" works too.
                    List<string> atcList = listaAtcCard.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                                       .Select(x => x.Trim())
                                                       .ToList();

                    // Tutti quelli che iniziano con uno di questi codici
                    var terapieCardiologiche = terapie
                        .Where(t => !string.IsNullOrEmpty(t.ATC.CodiceAtc) &&
                                    atcList.Any(atc =>
                                        (atc.EndsWith("%") && t.ATC.CodiceAtc.StartsWith(atc.TrimEnd('%'))) ||
                                        (!atc.EndsWith("%") && t.ATC.CodiceAtc == atc)
                                    ))
                        .Select(t => t.Nome)
                        .Distinct();

                    return string.Join("\r\n", terapieCardiologiche);
                }
            }
            catch (Exception ex)
            {
                LogHelper?.LogError(ex.Message, ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the history text from the patient's problems whose ICD9 code is in the list
        /// chosen by accScelto, joining their distinct descriptions with CRLF. For a code other
        /// than the two handled, the list is empty and so is the result; errors are logged and also
        /// give an empty string.
        /// </summary>
        private string LoadProblemiCardiologici(string accScelto)
        {
            try
            {
                IProblemaPrescrAdapter<Problema> problemaAdapter = new ProblemaPrescrAdapter(_connectionParams);
                List<Problema> problemi = problemaAdapter.GetProblemiByPatient(false, _pazienteId.IdStr, null, false, true, true);

                if (problemi != null && problemi.Count > 0)
                {
                    // Same matching rule as the therapies: "427%" matches "427.31" by prefix,
                    // while "414.0" matches only that exact code and not "414.01".
                    string listaProbCard = "43%,394%,401%,402%,402.91,403%,404%,405%,410%,412%,413%,414.0,414.8,414.9,424%,426.0,426.1,426.6,427%,428%,436%,436/81,440%,441.0,441.1,441.2,441.3,441.4,441.5,443.1,447.1,447.9,451%,452%,453%,454%,455%,456%,459%,746%,785.0";
                    string listaProbCardRes = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "lista_problemi_cardiologici");
                    if (!string.IsNullOrEmpty(listaProbCardRes))
                        listaProbCard = listaProbCardRes;
                    // riquadri per Holter
                    string listaProbHolter = "346%,307.81,784.0,441%,436%,780.2," + listaProbCard;
                    // The Holter default adds extra codes in front of the cardiology list, but a
                    // configured Holter resource replaces the whole list, cardiology codes
                    // included.
                    string listaProbHolterRes = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "lista_problemi_holter");
                    if (!string.IsNullOrEmpty(listaProbHolterRes))
                        listaProbHolter = listaProbHolterRes;

                    string listaProblemiCardiologici = string.Empty;

                    if (accScelto == "7275")
                        listaProblemiCardiologici = listaProbHolter;
                    else if (accScelto == "7166")
                        listaProblemiCardiologici= listaProbCard;

                    List<string> codeProbList = listaProblemiCardiologici.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                                       .Select(x => x.Trim())
                                                       .ToList();

                    // Problems without an Id or an ICD9 code are skipped before matching.
                    var problemiCardiologici = problemi
                        .Where(p => !string.IsNullOrEmpty(p.Id) && !string.IsNullOrEmpty(p.Icd9) &&codeProbList.Any(
                                        code =>
                                            (code.EndsWith("%") && p.Icd9.StartsWith(code.TrimEnd('%'))) ||
                                            (!code.EndsWith("%") && p.Icd9 == code)
                                        ))                        
                        .Select(t => t.Descrizione)
                        .Distinct();

                    return string.Join("\r\n", problemiCardiologici);
                }
            }
            catch (Exception ex)
            {
                LogHelper?.LogError(ex.Message, ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads GIMA\CentraliDiRefertazione.json under the application folder and binds it to the
        /// combo. Display and value members are set before DataSource so the binding uses them
        /// straight away. Read or parse errors are logged and the list is left as it was.
        /// </summary>
        private void LoadCentraliFromJson()
        {
            try
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string percorso = Path.Combine(Path.Combine(baseDir, "GIMA"), "CentraliDiRefertazione.json");

                if (File.Exists(percorso))
                {
                    string jsonData = File.ReadAllText(percorso);
                    List<CentraleDiRefertazione> centraliList = JsonConvert.DeserializeObject<List<CentraleDiRefertazione>>(jsonData);

                    cmbCentrali.DisplayMember = "Descrizione";
                    cmbCentrali.ValueMember = "Codice";
                    cmbCentrali.DataSource = centraliList;
                }
            }
            catch (Exception ex)
            {
                LogHelper?.LogError(ex.Message, ex);
            }
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            // Also called from FormClosing; on No, bCloseForm stays false, which FormClosing uses
            // to cancel the close.
            if (MessageBox.Show("Confermi l'annullamento?", "MilleDevice", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Cancel;
                bCloseForm = true;
                this.Close();
            }
        }

        /// <summary>
        /// Opens a connection from the given factory with the shared connection string; the caller
        /// owns it and must dispose it.
        /// </summary>
        protected internal DbConnection CreateConnection(DbProviderFactory _providerFactory)
        {
            DbConnection connection = (DbConnection)_providerFactory.CreateConnection();
            connection.ConnectionString = _connectionParams.ConnectionString();
            connection.Open();

            return connection;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Saves the examination with the current time, the practitioner and the patient. Its
        /// Risultato holds a JSON snapshot of the pending request (status, file, centre, device
        /// row, metadata, patient and transaction ids). It then adds a row linking the examination
        /// Id to the transaction id and asks the client to refresh its examinations tab. Returns
        /// true when every step finishes; any exception goes up to the caller.
        /// </summary>
        public bool CreaAccertamento(string centraleDiRefertazione, string accScelto)
        {
            bool bRes = false;

            try
            {
                IAccertamentoPrescrAdapter<Accertamento> accertamentoPrescrAdapter = new AccertamentoPrescrAdapter(_connectionParams);
                Accertamento accertamento = new Accertamento();
                accertamento.DataEsecuzione = DateTime.Now;
                accertamento.IdMedico = _practitioner.IdMw; // scrivo l'utente
                accertamento.IdPazienteMw = _pazienteId;
                // The Id is needed before Store because the transaction row below refers to it.
                accertamento.Id = GIMAMethods.GetIdUnivocoPerAccertamento(_pazienteId.IdStr, _connectionParams); //nessuna associazione a problema nell'agenda clinica
                accertamento.IdProblema = "01";

                ECGInAttesaDiRefertazione ecgAttesa = new ECGInAttesaDiRefertazione
                {
                    Status = "refertazione_in_corso",
                    File_Id = _file_Id,
                    Centrale_di_Refertazione = centraleDiRefertazione,
                    RowId_Ecg_da_Dispositivo = _rowIdAccertamento,
                    MetaData = _metaData,
                    Gima_Patient_Id = _gimaPatientID,
                    Transaction_Id = _transactionID,
                };

                accertamento.Risultato = JsonConvert.SerializeObject(ecgAttesa);

                // Marks the record as still in progress until a report arrives.
                accertamento.ValoreBreve = "->"; //in servizio

                // For an accScelto other than these two codes nothing is stored, yet the
                // transaction row is still inserted.
                if (accScelto == "7166")
                    accertamentoPrescrAdapter.Store(accertamento, false, "7167"); // ECG
                else if (accScelto == "7275")
                    accertamentoPrescrAdapter.Store(accertamento, false, "7276"); // Holter

                //Inserimento in cart_virtual, cmq serve per altro
                string insertQuery = "INSERT INTO cart_virtual (codice, rowid, userid, virtual_id, virtual_sub_id, item_id, valore) VALUES ('" + SqlText(_pazienteId.IdStr) + "', '" + SqlText(MilleBridgeUtility.getUid6()) + "', '" + SqlText(_practitioner.IdMw.IdStr) + "', 'prescrizione_accertamento', '" + SqlText(accertamento.Id) + "', 'transaction_id', '" + SqlText(_transactionID) + "');";
                using (MilleDbStorage db = new MilleDbStorage(_connectionParams))
                {
                    DbProviderFactory factory = db.ProviderFactory;

                    using (DbConnection connection = CreateConnection(factory))
                    {
                        db.SqlExecute(insertQuery);
                    }
                }

                // Refresh tab accertamenti MW
                IMillewin _ManagerMW = new Millewin();
                // Connects with the practitioner's own credentials just for the refresh and
                // disconnects right after.
                _ManagerMW.Connetti("ECG GIMA", String.Empty, _practitioner.Username, _practitioner.Password, null);
                _ManagerMW.RefreshTabAccertamentiMW();
                _ManagerMW.Disconnetti();

                bRes = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return bRes;
        }

        /// <summary>
        /// Only closes started by the user and not yet confirmed are handled; they show the cancel
        /// prompt and are cancelled if the user answers No. Closes from code, or with bCloseForm
        /// already true, pass through unchanged.
        /// </summary>
        private void frmCentraleDiRefertazione_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!bCloseForm)
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    btnAnnulla_Click(sender, null);
                    // When the user confirmed, btnAnnulla_Click has already set bCloseForm and
                    // called Close again, so this close is not cancelled.
                    e.Cancel = !bCloseForm;
                }
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Order matters: the service call comes first, so if it throws, no examination is stored
        /// and the form stays open with the error shown.
        /// </summary>
        private void btnInvia_Click(object sender, EventArgs e)
        {
            try
            {
                // A null selection happens when the combo has no items or none is selected.
                if (cmbCentrali.SelectedItem == null)
                {
                    MessageBox.Show("Centrale di refertazione non selezionata.", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                this.Cursor = Cursors.WaitCursor;
                // The cast needs the combo to have been bound from the JSON file.
                CentraleDiRefertazione centrale = (CentraleDiRefertazione)cmbCentrali.SelectedItem;

                // customer_id falls back to the practitioner's VAT when no cooperative VAT was
                // found.
                var jsonData = new RichiestaRefertazioneDaCentrale
                {
                    file_id = _file_Id,
                    destination = centrale.Codice,
                    doctor_id = _practitioner.PartitaIva,
                    customer_id = (string.IsNullOrEmpty(txtPIVACoop.Text)) ? _practitioner.PartitaIva : txtPIVACoop.Text,
                    medications = txtTerapia.Text,
                    request_reason = txtMotivo.Text,
                    medical_history = txtAnamnesi.Text,
                    notes = txtNote.Text,
                };
                // Any code other than the two handled sends an empty measure_type.
                string measure_type = string.Empty;
                if (_accScelto == "7166")
                    measure_type = "ecg12";
                else if (_accScelto == "7275")
                    measure_type = "abpm";
                jsonData.measure_type = measure_type;
                GIMAServices gs = new GIMAServices(LogHelper);
                gs.CallCentraleDiRefertazione(jsonData, _webProxy);
                CreaAccertamento(centrale.Codice, _accScelto);
                string notificaJson = JsonConvert.SerializeObject(new { Centrale = "GIMA", DoctorID = _practitioner.PartitaIva });
                // A failed notification is only logged and does not stop the success path.
                try
                {
                    NorvatecNotificationHelper.NotificaEvento("START_NOTIFICATION_CENTER", notificaJson, string.Empty, 10000);
                }
                catch (Exception ex2)
                {
                    LogHelper?.LogError(ex2.Message, ex2);
                }

                if (_accScelto == "7166")
                    MessageBox.Show($"L'operazione potrebbe richiedere fino a 15 minuti. Alla ricezione del referto ti verrà inviata una notifica", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else if (_accScelto == "7275")
                    MessageBox.Show($"L'operazione potrebbe richiedere fino a 24 ore. Alla ricezione del referto ti verrà inviata una notifica", "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // Setting bCloseForm before Close keeps FormClosing from showing the cancel
                // prompt.
                DialogResult = DialogResult.OK;
                bCloseForm = true;
                this.Close();
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, "MilleDevice", MessageBoxButtons.OK, MessageBoxIcon.Error);
                LogHelper?.LogError(ex1.Message, ex1);
            }
            finally
            {
                // Runs on every path, including the early return for a missing selection.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
