/*
 * Shows one patient's pending items of a single kind (messages, prescription requests,
 * appointments or measurements, chosen by the _tipoPendenza string) in a bound grid with a detail
 * pane, and sends the doctor's accept, reject or reply back through MMGCrud. The constructor binds
 * the supplied PendingRequestsDto, configures the grid columns for that kind, then filters the
 * list by the radio buttons; each change of the current row rebuilds the detail pane and the
 * button layout. Accepting or rejecting prescriptions goes through a batch path that may select
 * the patient locally and re-prescribe. Every other kind is handled row by row, and that path can
 * import attachments or store measurements in the local patient database. After an action the
 * bound item is marked "LETTO" in memory, the owner form's pending counter and patient-tree counts
 * are lowered, and the grid is refreshed. The Owner property must hold a frmMonitorSalutePersonale
 * before any action runs, because the handlers cast it.
 */
using HealthBook.Manager.Services;
using log4net;
using MyHealthBook.Web.Api.Dto;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Elvetia.Millewin.Contract;
using Beans;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using GestioneAllegatiLib;
using GestioneAllegatiCom;
using System.Text.RegularExpressions;
using Eu.Teltaza.MilleCommons.Beans;
using HealthBook.Forms;
using HealthBook.Utility;
using System.Net;
using Message = MyHealthBook.Web.Api.Dto.Message;
using Glicemia = MyHealthBook.Web.Api.Dto.Glicemia;
using BMI = MyHealthBook.Web.Api.Dto.BMI;

namespace HealthBook
{
    public partial class panelPendenze : UserControl
    {
        /// <summary>
        /// Shared by all instances of the control; most catch blocks below log through it, some
        /// before also showing a message box.
        /// </summary>
        private static ILog Logger =
            LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");

        private string _idPaziente;
        private string _idMedico;
        /// <summary>
        /// Selects the mode of the whole control: every switch below branches on "MESSAGGIO",
        /// "RICHIESTA", "APPUNTAMENTO" or "MISURAZIONE", and any other value matches no case in
        /// those switches.
        /// </summary>
        private string _tipoPendenza;
        private MMGAuthentication _mmgAuth;
        private string _siteUrl;
        /// <summary>
        /// Cache of the last 30 days of items, fetched on first need by FiltraListaPendenze for the
        /// complete and sent-to-patient views. It stays until btnInviaMessaggio_Click clears it
        /// after a message is sent, so switching filters back and forth reuses it without another
        /// web call.
        /// </summary>
        PendingRequestsDto elencoCompletoPendenze;
        /// <summary>
        /// Detail lists per measurement type, loaded in SetDataSource for the MISURAZIONE mode.
        /// InsertMisurazioneToDBMw looks accepted rows up in it by GUID, so it has to be loaded
        /// before any measurement is accepted with chart insertion.
        /// </summary>
        MisuraDto _dettaglioMisure = null;
        /// <summary>
        /// Raised by _mostra_dettaglio_pendenza when the patient last selected locally is missing
        /// or has a CodiceFiscale different from _idPaziente; also readable and writable through
        /// SelectPatientForSendPrescriptions.
        /// </summary>
        private bool _selectPatientForSendPrescriptions = false;
        private IMillewin _dataManager;
        private User _titolarePaziente;
        /// <summary>
        /// Local record of the patient, looked up on first need by matching _idPaziente against
        /// CodiceFiscale and reused by later actions; it stays null when the lookup finds nothing.
        /// </summary>
        private PazienteMW _pazienteMw;
        private DBConnectionParams _connParams;
        /// <summary>
        /// Owning form, cast to frmMonitorSalutePersonale wherever the control needs the ping
        /// timer, the doctor list, the pending counter, the session flags or the patient tree.
        /// </summary>
        private object _Owner;
        /// <summary>
        /// Left coordinates of the accept and reject buttons as laid out by the designer (423 and
        /// 502), captured once in the constructor; OrdinaPulsanti reuses these two slots to move
        /// buttons right when others are hidden.
        /// </summary>
        private int position1;
        private int position2;
        /// <summary>
        /// Temp path of the last document opened from the grid; fileProcess_Exited deletes the file
        /// named here, and opening another document overwrites the value.
        /// </summary>
        private string localFileName;
        /// <summary>
        /// Indica se dopo l'accetta di una prescrizione chiedere di selezionare il paziente in MW e poi fare la
        /// riprescrizione della terapia selezionata.
        /// </summary>
        public bool SelectPatientForSendPrescriptions
        {
            get { return _selectPatientForSendPrescriptions; }
            set { _selectPatientForSendPrescriptions = value; }
        }
        /// <summary>
        /// Evento generato quanto si esegue una azione sulla pendenza.
        /// </summary>
        public event EventHandler<AggiornaPendenzePazienteEventArgs> AggiornaPendenzePaziente;

        //Test per dataGridview_pendenze
        public void EnableDoubleBuffering()
        {
            //se il controllo è visibile nel designer non aggiungere la seguente riga nel costruttore
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);
            // UpdateStyles applies the style bits set just above to the control's window, so it
            // paints through an off-screen buffer; the constructor calls this before
            // InitializeComponent.
            this.UpdateStyles();
        }


        /// <summary>
        /// Write-only: the owner cannot be read back from this control, and every handler that
        /// casts _Owner and uses the result needs it to have been set first.
        /// </summary>
        public object Owner
        {
            set { _Owner = value; }
        }

        /// <summary>
        /// Hooked in the constructor rather than in the designer; it resizes each row just before
        /// painting, so wrapped text in columns such as Nota or Testo gets its full height.
        /// </summary>
        private void dataGridView_pendenze_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            dataGridView_pendenze.AutoResizeRow(e.RowIndex);
        }
        /// <summary>
        /// Toggle for btnSelezionaTutto: true means the next click selects all rows, false means it
        /// clears the selection.
        /// </summary>
        private bool _selezionaTutto = true;
        /// <summary>
        /// Source for the unread view; RetrieveListaPendenze replaces it after a reload, and
        /// FiltraListaPendenze filters it by Stato.
        /// </summary>
        private PendingRequestsDto _pendenze = new PendingRequestsDto();
        /// <summary>
        /// Stops cmbFiltraMisure_SelectedIndexChanged while the constructor is still building the
        /// control, so setting SelectedIndex in LoadComboFiltriMisure does not filter before the
        /// data is ready.
        /// </summary>
        private bool bLoadingPanel = true;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="idMedico"></param>
        /// <param name="tipoPendenza"></param>
        /// <param name="pendenze"></param>
        /// <param name="mmgAuth"></param>
        /// <param name="siteUrl"></param>
        /// <param name="dataManager"></param>
        /// <param name="titolarePaziente"></param>
        /// <param name="connParams"></param>
        public panelPendenze(string idPaziente, string idMedico, string tipoPendenza, PendingRequestsDto pendenze, MMGAuthentication mmgAuth, string siteUrl, IMillewin dataManager, User titolarePaziente, DBConnectionParams connParams)
        {
            bLoadingPanel = true;
            _connParams = connParams;
            _siteUrl = siteUrl;

            // A null list from the caller becomes an empty DTO, so SetDataSource can fill in its
            // empty collections instead of dereferencing null.
            if (pendenze == null)
            {
                pendenze = new PendingRequestsDto();
            }
            //Test per bug. messaggi di richieste non visualizzati
            EnableDoubleBuffering();

            // Must come before any use of the designer controls below; the accept and reject Left
            // values read next are the designer's 423 and 502.
            InitializeComponent();

            this.position1 = btn_accetta.Left;
            this.position2 = btn_rifiuta.Left;

            this._idPaziente = idPaziente;
            this._idMedico = idMedico;
            this._tipoPendenza = tipoPendenza;
            this._mmgAuth = mmgAuth;
            _dataManager = dataManager;

            _pendenze = pendenze;
            
            // Order matters here. ImpostazioniDefault sets MultiSelect and button visibility from
            // _tipoPendenza, and SetDataSource binds the list and, for measurements, loads the
            // details. The grid is bound next, so its columns are generated from the item type,
            // and only after that can GestioneColonneDgv find those columns by name.
            ImpostazioniDefault();

            SetDataSource(pendenze);

            this.dataGridView_pendenze.DataSource = pendenzaBindingSource;
            this.dataGridView_pendenze.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            dataGridView_pendenze.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataGridView_pendenze_RowPrePaint);

            this.GestioneColonneDgv();
            dataGridView_pendenze.Refresh();

            this.optInviatiDalMedico.Visible = this._tipoPendenza == "MESSAGGIO";
            // The send-message button depends both on the mode and on the logged-in user being a
            // doctor; _button_enable recomputes the same condition each time the detail pane
            // changes.
            this.btnInviaMessaggio.Visible = this._tipoPendenza == "MESSAGGIO" && _dataManager.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.MEDICO;
            this.cmbFiltraMisure.Visible = this._tipoPendenza == "MISURAZIONE";
            if (this.cmbFiltraMisure.Visible)
            {
                // Runs while bLoadingPanel is still true, so selecting index 0 there does not
                // start filtering yet.
                LoadComboFiltriMisure();
            }

            // Cleared before FiltraListaPendenze so that, in MISURAZIONE mode, the combo handler
            // it delegates to actually binds the filtered measurements.
            bLoadingPanel = false;

            _titolarePaziente = titolarePaziente;

            FiltraListaPendenze();
            // Pumps pending window messages so the grid can paint the filtered list before the
            // constructor returns.
            Application.DoEvents();
        }

        /// <summary>
        /// Fills the measurement filter with key/label pairs. The key "T" means no filter, and
        /// every other key is one or more measurement names joined by '|';
        /// cmbFiltraMisure_SelectedIndexChanged compares these names with the first word of each
        /// measurement's Nota. For example, "MINIMA|MASSIMA" keeps rows whose Nota starts with
        /// "MASSIMA " as well as rows starting with "MINIMA ".
        /// </summary>
        private void LoadComboFiltriMisure()
        {
            List<KeyValuePair<string, string>> myCollection = new List<KeyValuePair<string, string>>();
            myCollection.Add(new KeyValuePair<string, string>("T", "Tutte"));
            myCollection.Add(new KeyValuePair<string, string>("PESO|ALTEZZA", "Peso/Altezza"));
            myCollection.Add(new KeyValuePair<string, string>("MINIMA|MASSIMA", "Pressione"));
            myCollection.Add(new KeyValuePair<string, string>("FC", "Frequenza cardiaca"));
            myCollection.Add(new KeyValuePair<string, string>("GLICEMIA", "Glicemia"));
            myCollection.Add(new KeyValuePair<string, string>("INR", "INR"));
            myCollection.Add(new KeyValuePair<string, string>("SPO2", "Saturazione"));
            myCollection.Add(new KeyValuePair<string, string>("TEMPERATURA", "Temperatura"));
            myCollection.Add(new KeyValuePair<string, string>("FR", "Frequenza respiratoria"));

            DataGridViewComboBoxCell cmb = new DataGridViewComboBoxCell();
            foreach (KeyValuePair<string, string> item in myCollection)
            {
                cmb.Items.Add(item.Key);
            }
            cmbFiltraMisure.Items.Clear();
            // Binding through a BindingSource with DisplayMember "Value" and ValueMember "Key"
            // makes SelectedValue return the key string that the filter splits.
            cmbFiltraMisure.DataSource = new BindingSource(myCollection, null); ;
            cmbFiltraMisure.DisplayMember = "Value";
            cmbFiltraMisure.ValueMember = "Key";
            cmbFiltraMisure.SelectedIndex = 0;

        }

        

        /// <summary>
        /// Impostazioni che vengono applicate alla finestra delle pendenze dopo la sua creazione.
        /// </summary>
        private void ImpostazioniDefault()
        {
            // Starts with no action available; _mostra_dettaglio_pendenza shows the buttons again
            // once a row is current, and OrdinaPulsanti moves the send-message button into the
            // freed slot.
            this.btn_accetta.Visible = false;
            this.btn_rifiuta.Visible = false;
            this.txt_risposta.Enabled = false;

            OrdinaPulsanti();

            // Select-all and multi-row selection are offered only for prescriptions and
            // measurements, whose accept and reject handlers loop over all selected rows; messages
            // and appointments stay single-selection.
            this.btnSelezionaTutto.Visible = this._tipoPendenza == "RICHIESTA" || this._tipoPendenza == "MISURAZIONE";

            if (_tipoPendenza == "RICHIESTA")
            {
                grpb_dettaglio_pendenza.Text = "Prescrizioni da confermare: ";
                dataGridView_pendenze.MultiSelect = true;
            }
            else
            {
                grpb_dettaglio_pendenza.Text = "Dettaglio Pendenza";
                dataGridView_pendenze.MultiSelect = _tipoPendenza == "MISURAZIONE";
            }
        }

        /// <summary>
        /// Filtra le colonne da visualizzare per la datagrid delle pendenze.
        /// </summary>
        private void GestioneColonneDgv()
        {
            // Works on the columns generated from the bound item type: each block hides helper
            // properties, then shows the visible ones, sizes them and orders them through
            // DisplayIndex. An exception part-way is logged and shown, and the columns configured
            // before it keep their settings.
            try
            {
                dataGridView_pendenze.ContextMenuStrip = null;

                // Turning auto-generation off after the initial binding keeps these customised
                // columns when FiltraListaPendenze, the measurement filter and the sort handler
                // later replace the binding source's list.
                dataGridView_pendenze.AutoGenerateColumns = false;

                dataGridView_pendenze.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                switch (_tipoPendenza)
                {
                    case "MESSAGGIO":
                        // Declared in the first case, but since a switch shares one scope it is
                        // reused as the scratch column index in every case below.
                        int iUltimoMesasaggioIndex = -1;

                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("MessaggioID",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Sender",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("SenderID",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("TipoRisposta",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Stato",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Document",dataGridView_pendenze.Columns)].Visible = false;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Messaggio",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 160;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 0;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("DataInserimento",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        // A fresh DefaultCellStyle replaces the column's style before the format
                        // is set, so the date shows as two-digit day and month and four-digit year
                        // separated by '/', with no time.
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle = new DataGridViewCellStyle();
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 100;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Data Inserimento";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 1;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Risposta",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 180;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 2;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("DataRisposta",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle = new DataGridViewCellStyle();
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 100;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Data Risposta";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 3;

                        // Appends an unbound button column at the end.
                        // dataGridView_pendenze_CellPainting draws an icon in it only for rows
                        // that carry a Document, and dataGridView_pendenze_CellContentClick opens
                        // that document.
                        DataGridViewButtonColumn columnFile = new DataGridViewButtonColumn();
                        columnFile.Name = "BtnDettaglio";
                        columnFile.HeaderText = "";
                        columnFile.Width = 20;
                        columnFile.DisplayIndex = 4;
                        dataGridView_pendenze.Columns.Add(columnFile);

                        break;
                    case "RICHIESTA":
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("RichiestaID",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Stato",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("TipoRisposta",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("MINSAN",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("FARMACO",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Accettata",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("TerapiaId",dataGridView_pendenze.Columns)].Visible = false;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Testo",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 160;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 0;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Confezioni",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 60;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 1;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Nota",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 90;
                        // Nota sizes to its displayed content and wraps, so the AutoResizeRow call
                        // in RowPrePaint can grow the row to fit long notes.
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 2;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("DataInserimento",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle = new DataGridViewCellStyle();
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 80;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Data Inserimento";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 3;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Risposta",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 80;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 4;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("DataRisposta",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle = new DataGridViewCellStyle();
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 80;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Data Risposta";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 5;

                        // Same detail button as for messages; here the painting handler shows it
                        // only for rows whose MINSAN is set and not "999", and clicking it shows
                        // the latest local prescription of that product.
                        columnFile = new DataGridViewButtonColumn();
                        columnFile.Name = "BtnDettaglio";
                        columnFile.HeaderText = "";
                        columnFile.Width = 20;
                        columnFile.DisplayIndex = 6;
                        dataGridView_pendenze.Columns.Add(columnFile);

                        break;
                    case "APPUNTAMENTO":
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("RichiestaID",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Stato",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("TipoRisposta",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("TipoAppuntamento",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Studio",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("DataAppuntamento",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("OraAppuntamento",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Nota",dataGridView_pendenze.Columns)].Visible = false;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Testo",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 300;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 0;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("DataInserimento",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle = new DataGridViewCellStyle();
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 100;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Data Inserimento";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 1;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Risposta",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 180;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 2;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("DataRisposta",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle = new DataGridViewCellStyle();
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 100;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Data Risposta";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 3;

                        // Accettata stays visible as the appointment's outcome; CellFormatting
                        // also reads it to colour handled appointments green or coral.
                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Accettata",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 4;

                        break;
                    case "MISURAZIONE":
                        // Measurement rows show Nota as the measurement text, and the filter combo
                        // matches measurement names against its first word.
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("GUID",dataGridView_pendenze.Columns)].Visible = false;
                        dataGridView_pendenze.Columns[GenericUtility.GetColIndex("Automisurazione",dataGridView_pendenze.Columns)].Visible = false;
                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Nota", dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 300;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 0;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Misurazione";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].SortMode = DataGridViewColumnSortMode.Automatic;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("DataRilevazione",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle = new DataGridViewCellStyle();
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.Format = "dd'/'MM'/'yyyy HH:mm";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 100;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Data Rilevazione";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 1;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].SortMode = DataGridViewColumnSortMode.Automatic;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("DataRisposta",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle = new DataGridViewCellStyle();
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.Format = "dd'/'MM'/'yyyy";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 100;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Data Risposta";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 2;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].SortMode = DataGridViewColumnSortMode.Automatic;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("NotaMedico",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Width = 200;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 3;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].HeaderText = "Risposta";
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].SortMode = DataGridViewColumnSortMode.Automatic;

                        iUltimoMesasaggioIndex = GenericUtility.GetColIndex("Accettata",dataGridView_pendenze.Columns);
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].Visible = true;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].DisplayIndex = 4;
                        dataGridView_pendenze.Columns[iUltimoMesasaggioIndex].SortMode = DataGridViewColumnSortMode.Automatic;

                        break;

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString() + " metodo: GestioneColonneDgv");
                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Evento generato quanto si esegue una azione sulla pendenza.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnAggiornaPendenzePaziente(AggiornaPendenzePazienteEventArgs e)
        {
            // Copies the delegate to a local before the null test, so a handler removed on another
            // thread between the test and the call cannot turn the invocation into a call on null.
            EventHandler<AggiornaPendenzePazienteEventArgs> handler = AggiornaPendenzePaziente;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Event handler for binding's CurrentChanged event. It is used for show the detail of the pendenza.
        /// </summary>
        private void pendenzaBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Subscribed in SetDataSource, not in the designer; it runs whenever the binding
            // source's current item changes.
            _mostra_dettaglio_pendenza();
        }

        /// <summary>
        /// Sets the detail-pane controls in one place: accetta and rifiuta show or hide the two
        /// buttons, risposta enables the reply box and note shows the notes box. The send-message
        /// button is recomputed each time from the mode and the user type rather than taken from a
        /// parameter. Callers run OrdinaPulsanti afterwards to close the gaps.
        /// </summary>
        private void _button_enable(bool accetta, bool rifiuta, bool risposta, bool note)
        {
            btnInviaMessaggio.Visible = _tipoPendenza == "MESSAGGIO" && _dataManager.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.MEDICO;
            btn_accetta.Visible = accetta;
            btn_rifiuta.Visible = rifiuta;
            txt_note.Visible = note;
            txt_risposta.Enabled = risposta;
        }

        /// <summary>
        /// Mostra il dettaglio della pendenza nel pannello apposito.
        /// </summary>
        private void _mostra_dettaglio_pendenza()
        {
            // Resets the pane first (texts empty, checkbox hidden, no actions, notes shown), so a
            // mode that returns early because nothing is current leaves nothing from the previous
            // row.
            txt_messaggio.Text = string.Empty;
            txt_note.Text = string.Empty;
            this.chkDaRitirareInStudio.Visible = false;
            this._button_enable(false, false, false, true);


            MMGCrud crud = new MMGCrud();
            switch (_tipoPendenza)
            {
                case "MESSAGGIO":
                    // Messages use the binding source's current item. The marker text "MESSAGGIO
                    // DAL TUO MEDICO" identifies a message the doctor sent; every other message
                    // gets a title with the insertion date, plus the read date when DataRisposta
                    // has a value.
                    Message message = (Message)pendenzaBindingSource.Current;

                    if (message == null)
                        return;
                    if (message.Messaggio.Equals("MESSAGGIO DAL TUO MEDICO"))
                        grpb_dettaglio_pendenza.Text = string.Format("Messaggio dal medico  -  Inserito il  {0}",
                            message.DataInserimento);
                    else
                        grpb_dettaglio_pendenza.Text = string.Format("Messaggio dal paziente  -  Inserito il  {0}{1}",
                           message.DataInserimento, message.DataRisposta.HasValue ? "  -  Letto il  " + message.DataRisposta : string.Empty);
                    txt_messaggio.Text = message.Messaggio;
                    txt_risposta.Text = message.Risposta;
                    // A message is open unless its Stato is "LETTO" or "VISTO". Accept shows for
                    // open messages, and reject also needs an attached Document; a closed message
                    // keeps its reply visible but read-only.
                    var aperta = message.Stato != "LETTO" && message.Stato != "VISTO";
                    this._button_enable(aperta, message.Document != null & aperta, true, false);

                    txt_risposta.ReadOnly = !aperta;
                    break;

                case "RICHIESTA":
                    this.chkDaRitirareInStudio.Visible = true;
                    this.chkDaRitirareInStudio.Checked = false;
                    var functionalityPrescriptionAccept = true;

                    // Prescriptions read every selected row rather than the current item. Each
                    // drug goes on its own line, followed by its package count, or by its Nota
                    // when MINSAN is "999". With two rows, one with 2 packages and one with MINSAN
                    // "999", the box shows two lines, and the second ends with that row's note.
                    foreach (DataGridViewRow pendenza in dataGridView_pendenze.SelectedRows)
                    {
                        PrescriptionRequest request = (PrescriptionRequest)pendenza.DataBoundItem;
                        if (request == null) continue;

                        if (!string.IsNullOrEmpty(txt_messaggio.Text))
                            txt_messaggio.Text = txt_messaggio.Text + Environment.NewLine;
                        txt_messaggio.Text += request.FARMACO;


                        if (request.MINSAN != "999")
                            txt_messaggio.Text += " - (" + request.Confezioni + " confezioni)";
                        else
                            txt_messaggio.Text += " - " + request.Nota;

                        // The reply text, its read-only state and the pickup checkbox are taken
                        // from each row in turn, so after the loop they reflect the last selected
                        // row visited.
                        txt_risposta.Text = request.Risposta;
                        txt_risposta.ReadOnly = request.Stato == "LETTO";
                        chkDaRitirareInStudio.Enabled = request.Stato != "LETTO";
                        // One already handled row in the selection (Stato "LETTO" or "VISTO")
                        // hides accept and reject for the whole batch.
                        if (request.Stato == "LETTO" || request.Stato == "VISTO")
                            functionalityPrescriptionAccept = false;
                    }

                    _button_enable(functionalityPrescriptionAccept, functionalityPrescriptionAccept, true, true);

                    if (!functionalityPrescriptionAccept)
                        break;

                    // Reached only for actionable selections: when the patient last selected
                    // locally is missing or has a different CodiceFiscale, the flag is raised.
                    // Accepting later calls SelectPatientInMW in any case, and that method repeats
                    // the same comparison.
                    Paziente selectedPatient = _dataManager.GetUltimoPazienteSelezionatoLight();

                    if (selectedPatient == null || selectedPatient.CodiceFiscale != _idPaziente)
                        _selectPatientForSendPrescriptions = true;
                    break;

                case "APPUNTAMENTO":
                    AppointmentRequest appRequest = (AppointmentRequest)pendenzaBindingSource.Current;

                    if (appRequest == null)
                        return;

                    grpb_dettaglio_pendenza.Text = string.Format("Richiesta appuntamento  -  Inserito il  {0}{1}",
                        appRequest.DataInserimento, appRequest.DataRisposta.HasValue ? "  -  Letto il  " + appRequest.DataRisposta : string.Empty);

                    txt_messaggio.Text = appRequest.Testo;
                    // The notes box was cleared at the top, so after this append it holds only
                    // this appointment's Nota.
                    txt_note.Text += appRequest.Nota;

                    txt_risposta.Text = string.Empty;
                    txt_risposta.ReadOnly = appRequest.Stato == "LETTO";
                    // Appointments not yet "LETTO" can be accepted or rejected; unlike messages,
                    // "VISTO" does not close them here.
                    this._button_enable(appRequest.Stato != "LETTO", appRequest.Stato != "LETTO", true, true);
                    break;

                case "MISURAZIONE":
                    var functionalityAccept = true;

                    // With any row selected the title is generic. Only with no selection does it
                    // show the current measurement's date and, if it has been answered, the reply
                    // date.
                    if (dataGridView_pendenze.SelectedRows.Count > 0)
                    {
                        grpb_dettaglio_pendenza.Text = string.Format("Invio Misurazione");

                    }
                    else
                    {
                        Measure currentMeasure = (Measure)pendenzaBindingSource.Current;
                        if (currentMeasure != null)
                            grpb_dettaglio_pendenza.Text = string.Format("Invio Misurazione  -  Inserita il  {0}{1}",
                                currentMeasure.DataRilevazione, currentMeasure.DataRisposta.HasValue ? "  -  Letta il  " + currentMeasure.DataRisposta : string.Empty);
                    }

                    foreach (DataGridViewRow pendenza in dataGridView_pendenze.SelectedRows)
                    {
                        Measure request = (Measure)pendenza.DataBoundItem;

                        if (request == null) continue;

                        if (!string.IsNullOrEmpty(txt_messaggio.Text))
                            txt_messaggio.Text = txt_messaggio.Text + Environment.NewLine;

                        txt_messaggio.Text += request.Nota;

                        // If any selected measurement is already accepted, accept is hidden for
                        // the batch. Reject is never offered for measurements here, so
                        // OrdinaPulsanti moves accept into the right-hand slot.
                        if (request.Accettata == true)
                            functionalityAccept = false;
                    }

                    this._button_enable(functionalityAccept, false, true, false);

                    break;
            }
            // Runs for every mode, so the visible buttons are packed to the right after each
            // rebuild.
            this.OrdinaPulsanti();
        }

        /// <summary>
        /// Packs the visible action buttons into the slots position1 and position2 (423 and 502
        /// from the designer). With reject visible, accept goes to 423 and reject to 502. With only
        /// accept visible, accept goes to 502 and the send-message button to 423. With neither, the
        /// send-message button goes to 502. BringToFront keeps each moved button above any button
        /// left at the same spot.
        /// </summary>
        private void OrdinaPulsanti()
        {
            if (this.btn_rifiuta.Visible)
            {
                btn_rifiuta.Left = position2;
                btn_rifiuta.BringToFront();
                btn_accetta.Left = position1;
                btn_accetta.BringToFront();
            }
            else if (this.btn_accetta.Visible)
            {
                btn_accetta.Left = position2;
                btn_accetta.BringToFront();
                this.btnInviaMessaggio.Left = position1;
                this.btnInviaMessaggio.BringToFront();
            }
            else
            {
                this.btnInviaMessaggio.Left = position2;
                this.btnInviaMessaggio.BringToFront();
            }

        }

        /// <summary>
        /// Gestisce il click sul pulsante Letto che serve per impostare la risposta senza elaborarne il
        /// contenuto (ad esempio richieste avvenute mentre MMG era offline)
        /// </summary>
        private void btn_letto_Click(object sender, EventArgs e)
        {
            // Pauses the owner's ping timer during the action and turns it back on at the end,
            // also after a logged exception. Only the first selected row is handled, as an
            // accepted reply carrying the current reply text, and the list is reloaded from the
            // web service when _esegui_azione reports success.
            GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).PingTimerActivity(false);
            try
            {
                if (dataGridView_pendenze.SelectedRows.Count > 0 &&
                    _esegui_azione(true, true, txt_risposta.Text, dataGridView_pendenze.SelectedRows[0]))
                    this.AggiornaPannelloPendenze();
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).PingTimerActivity(true);
        }


        /// <summary>
        /// Decrementa il valore in parentesi all'interno del nodo selezionato nell'albero dei Pazienti.
        /// </summary>
        private void DecrementNodeValue()
        {
            // Finds the patient tree on the owner form by the name "tvPazienti", searching nested
            // controls, and takes the first match. The selected node and its direct parent each
            // have their counters lowered by one for the item just handled.
            TreeView treePazienti = (TreeView)((frmMonitorSalutePersonale)_Owner).Controls.Find("tvPazienti", true)[0];
            TreeNode selectedNode = treePazienti.SelectedNode;

            if (selectedNode != null)
            {
                DecrementaValoreInNodo(selectedNode);

                // The parent is changed only when its runtime type is exactly TreeNode; a parent
                // of a derived node type is skipped.
                if (selectedNode.Parent != null && selectedNode.Parent.GetType() == typeof(TreeNode))
                {
                    DecrementaValoreInNodo(selectedNode.Parent);
                }
            }

        }

        /// <summary>
        /// Every run of digits that starts at a word boundary goes through DecrementValueInString,
        /// so "Nodo (3)" becomes "Nodo (2)", and a text with two numbers such as "Gruppo 2 (5)"
        /// becomes "Gruppo 1 (4)".
        /// </summary>
        private static void DecrementaValoreInNodo(TreeNode selectedNode)
        {
            selectedNode.Text = Regex.Replace(selectedNode.Text, @"\b(\d+)",
                           new MatchEvaluator(DecrementValueInString), RegexOptions.Multiline);
        }

        /// <summary>
        /// Stops at zero: "0" stays "0" instead of becoming "-1", while "12" becomes "11". A digit
        /// run too large for Int32 makes Convert.ToInt32 throw.
        /// </summary>
        private static String DecrementValueInString(Match match)
        {
            if (Convert.ToInt32(match.Value) - 1 < 0)
                return "0";
            else
                return (Convert.ToInt32(match.Value) - 1).ToString();

        }

        /// <summary>
        /// Esegue le operazioni di settaggio del messaggio con i parametri passati (vedi eventi dei bottoni).
        /// </summary>
        /// <param name="letto"></param>
        /// <param name="accetta"></param>
        /// <param name="messaggio"></param>
        /// <returns></returns>
        private bool _esegui_azione(bool letto, bool accetta, string messaggio, DataGridViewRow row, bool bInsertMisurazione = false)
        {
            // Handles one row for messages, appointments or measurements and returns true when the
            // sending step inside its try succeeded. The switch builds the response; measurements
            // instead send their acceptance at once. The shared tail then sends the response,
            // shows the result, lowers the owner's pending counter and the tree counts, and marks
            // the bound item as read.
            var ret = false;
            MMGCrud crud = new MMGCrud();
            ResponseDto response = new ResponseDto();
            string MessaggioRitorno = string.Empty;
            bool result = false;

            switch (_tipoPendenza)
            {
                case "MESSAGGIO":
                    // Messages may carry a Document. Only an accepted message with a document goes
                    // through the attachment import below; otherwise just the response fields are
                    // filled.
                    Message message = (Message)row.DataBoundItem;
                    response.MessaggioID = message.MessaggioID;
                    response.TipoRisposta = message.TipoRisposta;
                    response.Accettato = accetta;
                    response.Risposta = messaggio;

                    if (accetta && message.Document != null)
                    {
                        // Looks up the doctor by _idMedico among the owner form's doctors; the
                        // result is used only by the cloud upload calls.
                        User myUser = ((frmMonitorSalutePersonale)_Owner).medici.FirstOrDefault(
                            u => u.CodiceFiscale.Equals(_idMedico));

                        // Loads the local patient once and caches it in _pazienteMw for later
                        // actions on this control.
                        if (_pazienteMw == null)
                        {
                            PazienteService ps = new PazienteService(_connParams);
                            _pazienteMw = ps.GetPazienteByCodiceFiscale(_titolarePaziente.IdMw, _idPaziente);
                        }

                        var additionalMessageCloud = string.Empty;
                        bool inviafilecloud = false;
                        using (MilleDbStorage ss = new MilleDbStorage(_connParams))
                        {
                            // Cloud upload is considered only when storage reports cloud enabled
                            // for the current user and the "Cloud_Attach_Enabled" resource
                            // evaluates true through StringToLogic.
                            inviafilecloud = ss.IsCloudEnabled(_dataManager.User.IdMw.IdStr) && ((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("", "Cloud_Attach_Enabled")).StringToLogic();
                        }
                        if (inviafilecloud)
                        {
                            // A patient without a CodiceFiscale, or with privacy level SENZAMED,
                            // is left out of the cloud upload. The question adds " e inviarlo al
                            // cloud" only when automatic upload is configured for the user.
                            inviafilecloud = !string.IsNullOrEmpty(_pazienteMw?.CodiceFiscale) && _pazienteMw.LivelloPrivacy != LivelloPrivacy.SENZAMED;

                            LogicImpostazioni logicAttachment = new GestioneAllegatiLib.LogicImpostazioni(_connParams);
                            var uploadauto = logicAttachment.GetUploadAutomatico(_dataManager.User);
                            additionalMessageCloud = uploadauto ? " e inviarlo al cloud" : string.Empty;
                        }

                        if (MessageBox.Show("Vuoi allegare il file alla cartella" + additionalMessageCloud + "?", "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The document is downloaded to the temp folder. Its note is the
                            // original name plus a 24-character import suffix, cut to 60
                            // characters: a 40-character name gives 64 characters, and the last 4
                            // are dropped.
                            string localfilename = DownloadDocument(message.Document);
                            string filenameWithoutPath = message.Document.Filename + " - Importato da Pridadex";
                            if (filenameWithoutPath.Length > 60)
                                filenameWithoutPath = filenameWithoutPath.Substring(0, 60);

                            // Without a local patient no attachment is created and descrAllegato
                            // stays null, which skips both the cloud upload and the follow-up
                            // prompt; AggiungiAllegato also returns null when storing fails.
                            var descrAllegato = _pazienteMw != null ? AggiungiAllegato(_pazienteMw.IdMw.IdEsa, localfilename, filenameWithoutPath) : null;

                            if (descrAllegato != null)
                            {
                                if (inviafilecloud)
                                {
                                    Importer import = new Importer();
                                    // Sends the attachment with its id as hex, the first letter of
                                    // its type in lower case and its page number. A second call
                                    // with empty id and type and page 0 follows only if the first
                                    // reports success. If either call returns false, the local
                                    // attachment stays and a manual-upload notice is shown. The
                                    // text returned in MessaggioRitorno is overwritten later when
                                    // the response is sent.
                                    bool isSent = import.InviaAllegato(true, descrAllegato.IdMedico.IdEsa, myUser.IdMw.IdEsa, descrAllegato.IdPazienteMw.IdEsa,
                                        descrAllegato.Id.StringToHex(), descrAllegato.Tipo.ToString().Substring(0, 1).ToLowerInvariant(), descrAllegato.Pagina, out MessaggioRitorno);
                                    
                                    if (isSent)
                                    {
                                        isSent = import.InviaAllegato(true, descrAllegato.IdMedico.IdEsa, myUser.IdMw.IdEsa, descrAllegato.IdPazienteMw.IdEsa,
                                            string.Empty, string.Empty, 0, out MessaggioRitorno);
                                    }

                                    if (!isSent)
                                    {
                                        MessageBox.Show("Il file è stato allegato alla cartella, ma non inviato al cloud. Si consiglia di effettuare l'upload manualmente dalla maschera Millewin: Gestione Allegati", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }

                                //apro gestione allegati millewin
                                var gestAllPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GestioneAllegati.exe");
                                // The prompt to open the attachment tool depends on the literal
                                // "1" as evaluated by StringToLogic, on the executable existing in
                                // the application directory, and on the owner form's per-session
                                // opt-out flag.
                                var richiediOperazioniSuAllegati = "1";
                                if (!string.IsNullOrEmpty(richiediOperazioniSuAllegati) && richiediOperazioniSuAllegati.StringToLogic() && File.Exists(gestAllPath) &&
                                    !((frmMonitorSalutePersonale)_Owner).nonMostrareRichiestaOperazioniSuAllegati)
                                {
                                    // TopMostMessageBox reports its "do not show again" checkbox
                                    // through result, and that value is stored on the owner form
                                    // whatever the answer, so a ticked box suppresses this prompt
                                    // for the rest of the session.
                                    if (TopMostMessageBox.Show("Vuoi effettuare altre operazioni sull'allegato?", "Info", MessageBoxButtons.YesNo, "Non mostrare più per questa sessione", false, ref result) == DialogResult.Yes)
                                    {
                                        // Passes the tool the user id (/U), the patient (/C), the
                                        // attachment record (/R), and cart_immagini under /T, the
                                        // same value AggiungiAllegato stores as Riferimento.
                                        var arguments = $"/U:{_dataManager.User.IdMw.IdEsa}";
                                        arguments += $" /C:{_pazienteMw.IdMw.IdEsa}";
                                        arguments += $" /R:{new IdMwGeneric(descrAllegato.Id).IdEsa}";
                                        arguments += " /T:cart_immagini";
                                        Process serviceProcess = new Process();
                                        serviceProcess.StartInfo.Arguments = arguments;
                                        serviceProcess.StartInfo.FileName = gestAllPath;
                                        serviceProcess.Start();
                                    }
                                    ((frmMonitorSalutePersonale)_Owner).nonMostrareRichiestaOperazioniSuAllegati = result;
                                }
                            }
                        }
                    }
                    break;

                case "APPUNTAMENTO":
                    AppointmentRequest app = (AppointmentRequest)row.DataBoundItem;
                    response.MessaggioID = app.RichiestaID;
                    response.TipoRisposta = app.TipoRisposta;
                    response.Accettato = accetta;
                    response.Risposta = messaggio;
                    break;

                case "MISURAZIONE":
                    // Measurements are answered through SetMeasureAcceptance right here, outside
                    // the try below, so a failure propagates to the button handler instead of
                    // producing the per-row error text.
                    Measure misura = (Measure)row.DataBoundItem;

                    MeasureAcceptanceDto dto = new MeasureAcceptanceDto();
                    dto.MisuraId = misura.GUID;
                    dto.NotaMedico = messaggio;
                    dto.Accettata = accetta;
                    crud.SetMeasureAcceptance(_mmgAuth, dto);

                    // Updates the bound Measure in place, so the grid shows the reply and the
                    // acceptance without a reload.
                    misura.NotaMedico = dto.NotaMedico;
                    misura.DataRisposta = DateTime.Now;
                    misura.Accettata = accetta;

                    //inserimento misura acquisita in MW se il medico ha accettato
                    if (bInsertMisurazione)
                    {
                        // Runs only when the doctor agreed to insert into the chart;
                        // InsertMisurazioneToDBMw finds the detailed values in _dettaglioMisure by
                        // GUID.
                        InsertMisurazioneToDBMw(misura);
                    }

                    break;
            }




            try
            {
                // On success, measurements leave MessaggioRitorno empty, so no per-row box appears
                // and btn_accetta_Click shows a single summary instead. Other kinds send the
                // response and report success. ret becomes true only if nothing in the try threw.
                if (_tipoPendenza != "MISURAZIONE")
                {
                    crud.SetPatientResponse(_mmgAuth, response);
                    MessaggioRitorno = "Risposta Inviata correttamente.";
                }

                ret = true;
            }
            catch (Exception ex)
            {
                MessaggioRitorno = "Errore nell'invio della risposta:";
                MessaggioRitorno += Environment.NewLine + ex.Message;
            }

            if (!string.IsNullOrEmpty(MessaggioRitorno))
                MessageBox.Show(MessaggioRitorno, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            ((frmMonitorSalutePersonale)_Owner).PendenzeTotali--;

            // The owner's counter above is lowered once per call after the try, whatever its
            // outcome. A BaseMessage item is then set to "LETTO" with the sent reply and the
            // current time, so the unread filter drops it on the next filtering. Appointments also
            // record the accept flag used for the green or coral colouring.
            var raw = row.DataBoundItem;
            if (raw is BaseMessage)
            {
                ((BaseMessage)raw).Stato = "LETTO";
                ((BaseMessage)raw).Risposta = response.Risposta;
                ((BaseMessage)raw).DataRisposta = DateTime.Now;
            }
            if (_tipoPendenza == "APPUNTAMENTO")
                (((AppointmentRequest)raw)).Accettata = accetta;

            dataGridView_pendenze.Refresh();

            // Lowers the counts in the patient tree and hides every action until another row
            // becomes current.
            DecrementNodeValue();

            this._button_enable(false, false, false, false);
            return ret;
        }

        /// <summary>
        /// Importa nel db locale l'allegato passato in ingresso
        /// </summary>
        /// <param name="paziente">paziente</param>
        /// <param name="filename">Localfilename</param>
        /// <param name="nota">nota</param>
        /// <returns>Ritorna l'id dell'allegato per poter aprire l'acquisizione, null in caso di errore</returns>
        private Allegato AggiungiAllegato(string paziente, string filename, string nota)
        {
            // A missing source file throws before the try, so this case reaches the caller instead
            // of returning null.
            if (!File.Exists(filename))
            {
                throw new Exception("Il file non esiste");
            }

            //Copio il file nella directory degli allegati così come fa millewin
            try
            {
                // The copy gets a new GUID name that keeps the original extension ("referto.pdf"
                // becomes "<guid>.pdf" in the images directory), so repeated imports of the same
                // name do not clash.
                string newDirName = GenericUtils.GetDirImmagini();
                string filenameRilasciato = Path.GetFileName(filename);
                string ext = Path.GetExtension(filenameRilasciato);
                filenameRilasciato = Guid.NewGuid().ToString() + ext;
                filenameRilasciato = Path.Combine(newDirName, filenameRilasciato);

                File.Copy(filename, filenameRilasciato);

                var enableEncAttach = "1";
                // Encryption of the stored copy depends on the literal "1" as evaluated by
                // StringToLogic; CriptaESostituisciFile replaces the copy in place.
                if (!string.IsNullOrEmpty(enableEncAttach) && enableEncAttach.StringToLogic())
                {
                    CriptaESostituisciFile(filenameRilasciato);
                }
                //inserimento allegato nel db
                IAllegatiAdapter<Allegato> allegatiStorage = new AllegatiAdapter(_connParams);
                Allegato allegato = new Allegato();

                // Record ids are generated again until CheckRowid finds no existing row for this
                // patient with that id.
                allegato.Id = MilleBridgeUtility.getUid6();
                while (allegatiStorage.CheckRowid(paziente, allegato.Id).Count > 0)
                    allegato.Id = MilleBridgeUtility.getUid6();

                allegato.IdPazienteMw = new IdMwPatient(paziente);
                allegato.DataInserimento = DateTime.Now;
                allegato.DataAggiornamento = allegato.DataInserimento;
                allegato.NomeFile = Path.GetFileName(filenameRilasciato);
                allegato.FullPathName = filenameRilasciato;
                allegato.NomeDirectory = newDirName;

                // Tests the ending of the lower-cased name, so "FOTO.JPG" counts as an image; any
                // other file is stored as a blob.
                if (allegato.NomeFile.ToLowerInvariant().EndsWith("jpg") || allegato.NomeFile.ToLowerInvariant().EndsWith("jpeg") ||
                    allegato.NomeFile.ToLowerInvariant().EndsWith("png"))
                {
                    allegato.Tipo = TipoAllegato.ALLEG_IMMAGINE;
                }
                else
                {
                    allegato.Tipo = TipoAllegato.ALLEG_BLOB;
                }
                allegato.Riferimento = "cart_immagini";
                allegato.Annotazione = nota;
                allegato.Pagina = 0;
                allegato.IdMedico = _dataManager.User.IdMw;
                allegato.Titolo = "Allegato al paziente";
                allegato.Testo = null;

                List<Allegato> allegatos = new List<Allegato> { allegato };

                // Returns the stored record when Store succeeds; a false result, or any exception
                // after the file check, returns null.
                if (allegatiStorage.Store(allegatos, true))
                {
                    return allegato;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return null;
        }
        /// <summary>
        /// Cifra e sostituisce il file in input con quello cifrato.
        /// </summary>
        /// <returns>True se il file risulta cifrato al termine dell'operazione</returns>
        public bool CriptaESostituisciFile(string fullPath)
        {
            // Returns true when the file at fullPath ends up encrypted. An already encrypted file
            // is left untouched and reported as true. Otherwise the file is encrypted into a temp
            // file named "ces_<guid>_<name>", which then overwrites the original.
            bool hasBeenReplaced = false;
            string pathEncrypted = null;
            try
            {
                string filenameSolo = Path.GetFileName(fullPath);
                pathEncrypted = Path.Combine(Path.GetTempPath(), "ces_" + Guid.NewGuid().ToString() + "_" + filenameSolo);

                var encrypt = false;
                // The stream is closed before encrypting, so the file is not held open while it is
                // read again and later overwritten.
                using (var fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
                {
                    if (!IsEncrypted(fs))
                        encrypt = true;
                    else
                        hasBeenReplaced = true; //già cifrato
                }
                if (encrypt)
                {
                    EncryptAttachment(fullPath, pathEncrypted);
                }
                //verifica se il file è stato cifrato
                if (File.Exists(pathEncrypted) & encrypt)
                {
                    //sostituisce il file non cifrato con uno cifrato
                    File.SetAttributes(fullPath, File.GetAttributes(fullPath) & ~FileAttributes.ReadOnly);
                    // Success is judged by the temp file existing, not by EncryptAttachment's
                    // return value; the ReadOnly attribute is cleared just before, so the
                    // overwrite of the original is allowed.
                    File.Copy(pathEncrypted, fullPath, true);
                    hasBeenReplaced = true;
                    File.Delete(pathEncrypted);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // On failure the temp file is removed if it was created; the result stays false
                // unless the file had already been found encrypted.
                if (!string.IsNullOrEmpty(pathEncrypted))
                    if (File.Exists(pathEncrypted))
                    {
                        File.Delete(pathEncrypted);
                    }
            }
            return hasBeenReplaced;
        }
        /// <summary>
        /// Wraps CryptoAttachment.IsEncrypted; any exception is logged and counts as not encrypted,
        /// which sends the file down the encryption path.
        /// </summary>
        public bool IsEncrypted(Stream cs)
        {
            bool ret = false;
            try
            {
                CryptoAttachment ca = new CryptoAttachment();
                ret = ca.IsEncrypted(cs);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Returns true only if EncryptFile finished without throwing; exceptions are logged and
        /// not rethrown.
        /// </summary>
        public bool EncryptAttachment(string inFile, string outFile)
        {
            bool ret = false;
            try
            {
                CryptoAttachment ca = new CryptoAttachment();
                ca.EncryptFile(inFile, outFile);
                ret = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// Writes one accepted measurement into the local patient database. The user is first
        /// registered through AggiuntiUtenteinUt_Story, and the patient is resolved once. The
        /// measurement's GUID is then looked up in the detail lists in a fixed order: BMI, heart
        /// rate, glucose, INR, pressure, temperature, saturation, respiratory rate. The first list
        /// with a match decides the insert and the method returns; a GUID found in none inserts
        /// nothing.
        /// </summary>
        private void InsertMisurazioneToDBMw(Measure mis)
        {

            try
            {
                PazienteService ps = new PazienteService(_connParams);

                _dataManager.AggiuntiUtenteinUt_Story(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb,
                    GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).nome_utente_mb);

                if (_pazienteMw == null)
                {
                    _pazienteMw = ps.GetPazienteByCodiceFiscale(_titolarePaziente.IdMw, _idPaziente);
                }

                // Without a local patient the user is warned and nothing is inserted; the
                // measurement still counts as accepted on the web side, because
                // SetMeasureAcceptance has already run.
                if (_pazienteMw == null)
                {
                    MessageBox.Show("Paziente non individuato. Verificare che il codice fiscale del paziente sia univoco nel db o che il titolare del paziente non si cambiato.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                var idPazienteMW = _pazienteMw.IdMw.IdEsa;

                // BMI and pressure use FindAll because one GUID can match several entries, such as
                // separate weight and height readings or separate Massima and Minima values, which
                // their insert helpers merge.
                var bmis = _dettaglioMisure.BMIS.FindAll(item => item.GUID == mis.GUID);
                if (bmis != null && bmis.Count > 0)
                {
                    InsertBMIToMwDb(ps, idPazienteMW, bmis);
                    return;
                }

                var fc = _dettaglioMisure.FCS.Find(item => item.GUID == mis.GUID);
                if (fc != null)
                {
                    InsertFrequenzaToMwDb(ps, idPazienteMW, fc);
                    return;
                }

                var glicemia = _dettaglioMisure.Glicemie.Find(item => item.GUID == mis.GUID);
                if (glicemia != null)
                {
                    InsertGlicemiaToMwDb(ps, idPazienteMW, glicemia);
                    return;
                }

                var inr = _dettaglioMisure.INRS.Find(item => item.GUID == mis.GUID);
                if (inr != null)
                {
                    InsertINRToMwDb(ps, idPazienteMW, inr);
                    return;
                }

                var pas = _dettaglioMisure.PAS.FindAll(item => item.GUID == mis.GUID);
                if (pas != null && pas.Count > 0)
                {
                    InsertPressioneToMwDb(ps, idPazienteMW, pas);
                    return;
                }

                var temperatura = _dettaglioMisure.Temperature.Find(item => item.GUID == mis.GUID);
                if (temperatura != null)
                {
                    InsertTemperaturaToMwDb(ps, idPazienteMW, temperatura);
                    return;
                }

                var saturazione = _dettaglioMisure.SPO2S.Find(item => item.GUID == mis.GUID);
                if (saturazione != null)
                {
                    InsertSaturazioneToMwDb(ps, idPazienteMW, saturazione);
                    return;
                }

                var fr = _dettaglioMisure.FRS.Find(item => item.GUID == mis.GUID);
                if (fr != null)
                {
                    InsertFRToMwDb(ps, idPazienteMW, fr);
                    return;
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show("Errore durante l'inserimento della misura nel DB: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps the reading to a Beans.Glicemia carrying the reading date, the owner's user_id_mb
        /// as doctor and Glucosio as text, then stores it.
        /// </summary>
        private void InsertGlicemiaToMwDb(PazienteService ps, string mwIdPaziente, Glicemia glicemia)
        {
            Beans.Glicemia g = new Beans.Glicemia
            {
                DataEsecuzione = glicemia.DataRilevazione,
                IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb),
                IdPazienteMw = new IdMwUser(mwIdPaziente),
                Valore = glicemia.Glucosio.ToString(),
                Risultato = "Ricevuta da PridaDex"
            };
            ps.SetGlicemiaPaziente(g);
        }
        /// <summary>
        /// Merges several pressure entries into one record: non-zero Massima and Minima values are
        /// kept, and later entries overwrite earlier ones. Entries {Massima 130, Minima 0} and
        /// {Massima 0, Minima 85} give "130" and "85". The date comes from the first entry; the
        /// caller passes the list only when it has at least one item.
        /// </summary>
        private void InsertPressioneToMwDb(PazienteService ps, string mwIdPaziente, List<PA> pressioni)
        {
            MisurePressione p = new MisurePressione();
            foreach (PA item in pressioni)
            {
                if (item.Massima != 0f)
                    p.Massima = item.Massima.ToString();
                if (item.Minima != 0f)
                    p.Minima = item.Minima.ToString();
            }
            p.DataEsecuzione = pressioni[0].DataRilevazione;
            p.IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb);
            p.IdPazienteMw = new IdMwUser(mwIdPaziente);
            p.Nota = "Ricevuta da PridaDex";
            ps.SetMisurePressionePaziente(p);
        }
        /// <summary>
        /// Heart rate is stored as a pressure record that carries only FrequenzaCardiaca.
        /// </summary>
        private void InsertFrequenzaToMwDb(PazienteService ps, string mwIdPaziente, FC frequenza)
        {
            MisurePressione mpress = new MisurePressione
            {
                DataEsecuzione = frequenza.DataRilevazione,
                IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb),
                IdPazienteMw = new IdMwUser(mwIdPaziente),
                FrequenzaCardiaca = frequenza.Frequenza.ToString(),
                Nota = "Ricevuta da PridaDex"
            };
            ps.SetMisurePressionePaziente(mpress);
        }
        /// <summary>
        /// INR goes into an Accertamento through ValoreBreve; temperature, saturation and
        /// respiratory rate below use the same shape with their own store calls.
        /// </summary>
        private void InsertINRToMwDb(PazienteService ps, string mwIdPaziente, INR inr)
        {
            Beans.Accertamento a = new Beans.Accertamento
            {
                DataEsecuzione = inr.DataRilevazione,
                IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb),
                IdPazienteMw = new IdMwUser(mwIdPaziente),
                ValoreBreve = inr.Valore.ToString(),
                Risultato = "Ricevuta da PridaDex"
            };
            ps.SetINRPaziente(a);
        }
        /// <summary>
        /// Stores each non-zero weight, height and index found in the entries. If no index arrived
        /// but both a weight and a height did, the BMI is computed from the last stored pair, with
        /// height in centimetres: 80 and 180 give 80 / (1.8 × 1.8) = 24.691…, rounded away from
        /// zero to 24.69 and dated like the weight.
        /// </summary>
        private void InsertBMIToMwDb(PazienteService ps, string mwIdPaziente, List<BMI> bmis)
        {
            Peso p = null;
            Altezza a = null;
            Beans.BMI b = null;

            foreach (BMI bmi in bmis)
            {
                if (bmi.Peso != 0f)
                {
                    p = new Peso();
                    p.DataEsecuzione = bmi.DataRilevazione;
                    p.IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb);
                    p.IdPazienteMw = new IdMwUser(mwIdPaziente);
                    p.Valore = bmi.Peso.ToString();
                    p.Nota = "Ricevuta da PridaDex";
                    ps.SetPesoPaziente(p);
                }

                if (bmi.Altezza != 0f)
                {
                    a = new Altezza();
                    a.DataEsecuzione = bmi.DataRilevazione;
                    a.IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb);
                    a.IdPazienteMw = new IdMwUser(mwIdPaziente);
                    a.Valore = bmi.Altezza.ToString();
                    a.Nota = "Ricevuta da PridaDex";
                    ps.SetAltezzaPaziente(a);
                }
                if (bmi.IndiceBMI != 0f)
                {
                    b = new Beans.BMI();
                    b.DataEsecuzione = bmi.DataRilevazione;
                    b.IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb);
                    b.IdPazienteMw = new IdMwUser(mwIdPaziente);
                    b.Valore = bmi.IndiceBMI.ToString();
                    b.Nota = "Ricevuta da PridaDex";
                    ps.SetBMIPaziente(b);
                }
            }

            if (b == null && p != null && a != null)
            {
                double bmiCalculated = Convert.ToDouble(p.Valore) / ((Convert.ToDouble(a.Valore) / 100.0) * (Convert.ToDouble(a.Valore) / 100.0));
                bmiCalculated = (double)Decimal.Round((decimal)bmiCalculated, 2, MidpointRounding.AwayFromZero);
                b = new Beans.BMI();
                b.DataEsecuzione = p.DataEsecuzione;
                b.IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb);
                b.IdPazienteMw = new IdMwUser(mwIdPaziente);
                b.Valore = bmiCalculated.ToString();
                ps.SetBMIPaziente(b);
            }
        }
        private void InsertTemperaturaToMwDb(PazienteService ps, string mwIdPaziente, Temperatura t)
        {
            Beans.Accertamento a = new Beans.Accertamento
            {
                DataEsecuzione = t.DataRilevazione,
                IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb),
                IdPazienteMw = new IdMwUser(mwIdPaziente),
                ValoreBreve = t.Valore.ToString(),
                Risultato = "Ricevuta da PridaDex"
            };
            ps.SetTemperaturaPaziente(a);
        }
        private void InsertSaturazioneToMwDb(PazienteService ps, string mwIdPaziente, SPO2 saturazione)
        {
            Beans.Accertamento a = new Beans.Accertamento
            {
                DataEsecuzione = saturazione.DataRilevazione,
                IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb),
                IdPazienteMw = new IdMwUser(mwIdPaziente),
                ValoreBreve = saturazione.Valore.ToString(),
                Risultato = "Ricevuta da PridaDex"
            };
            ps.SetSaturazionePaziente(a);
        }
        private void InsertFRToMwDb(PazienteService ps, string mwIdPaziente, FR fr)
        {
            Beans.Accertamento b = new Beans.Accertamento
            {
                DataEsecuzione = fr.DataRilevazione,
                IdMedico = new IdMwUser(GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).user_id_mb),
                IdPazienteMw = new IdMwUser(mwIdPaziente),
                ValoreBreve = fr.Valore.ToString(),
                Risultato = "Ricevuta da PridaDex"
            };
            ps.SetFRPaziente(b);
        }

        /// <summary>
        /// Puts WaitForSelectPatient back into the non-signalled state.
        /// </summary>
        public void StoptWaitForSelectPatient()
        {
            WaitForSelectPatient.Reset();
        }
        /// <summary>
        /// Static, so every panel instance shares one event. SelectPatientInMW waits on it for at
        /// most 10 seconds, and a signal releases one waiter before the event resets itself.
        /// </summary>
        private static AutoResetEvent WaitForSelectPatient = new AutoResetEvent(false);

        /// <summary>
        /// Esegue le operazioni di settaggio del messaggio con i parametri passati (vedi eventi dei bottoni).
        /// </summary>
        private bool _esegui_azione_prescrizioni(bool letto, bool accetta, string messaggio)
        {
            // Answers all selected prescription rows in one pass and returns true when the loop
            // and the message building finished without an exception. Accepting first needs the
            // patient selected locally; if SelectPatientInMW fails, nothing is sent and false is
            // returned. Rejecting skips that step, so Paziente stays null, and it is read only on
            // the accept path.
            var ret = false;
            bool modificatoDaMB = false;

            MMGCrud crud = new MMGCrud();
            ResponseDto response = new ResponseDto();
            //gestione dei messaggi
            //Prescrizioni: seleziona il paziente
            Paziente Paziente = null;
            if (accetta && !SelectPatientInMW(out Paziente))
            {
                return ret;
            }

            ret = false;
            string MessaggioRitorno;
            try
            {
                foreach (DataGridViewRow pendRow in dataGridView_pendenze.SelectedRows)
                {
                    PrescriptionRequest request = (PrescriptionRequest)pendRow.DataBoundItem;
                    if (request == null) continue;

                    // Only accepted rows with MINSAN other than "999" are re-prescribed locally,
                    // with their package count and TerapiaId; rows with "999" are only answered.
                    if (request.MINSAN != "999" && accetta)
                    {
                        _dataManager.RiprescriviTerapia(request.FARMACO, request.MINSAN, string.Empty, Paziente.IdMw.IdEsa, request.Confezioni, request.TerapiaId);
                        modificatoDaMB = true;
                    }
                    response.MessaggioID = request.RichiestaID;
                    response.TipoRisposta = request.TipoRisposta;
                    response.Accettato = accetta;
                    // When accepting with the pickup box ticked, the pickup sentence is appended
                    // to the reply: "Ok" becomes "Ok Prescrizione da ritirare in studio.".
                    response.Risposta = messaggio + (accetta && chkDaRitirareInStudio.Checked ? " Prescrizione da ritirare in studio." : string.Empty);

                    crud.SetPatientResponse(_mmgAuth, response);
                    // Each row is sent and counted on its own, so an exception on a later row
                    // leaves the earlier rows already answered, counted and marked.
                    GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).PendenzeTotali--;

                    DecrementNodeValue();

                    // Marks the bound item as read in memory, so the grid and the unread filter
                    // show the answer without a reload.
                    request.Stato = "LETTO";
                    request.Risposta = response.Risposta;
                    request.DataRisposta = DateTime.Now;
                    request.Accettata = accetta;
                }
                // The wording depends on the selection count: with two rows accepted and
                // re-prescribed the text says "Prescrizioni inserite", with one "Prescrizione
                // inserita".
                bool isMultiple = dataGridView_pendenze.SelectedRows.Count > 1;

                if (accetta)
                {
                    if (modificatoDaMB)
                    {
                        MessaggioRitorno = (isMultiple ? "Prescrizioni inserite" :
                        "Prescrizione inserita") + " in cartella." + Environment.NewLine +
                        "Procedere alla stampa/invio attraverso Millewin.";
                    }
                    else
                    {
                        MessaggioRitorno = "Al paziente è stata confermata la presa in carico " +
                        (isMultiple ? "delle richieste." : "della richiesta.") + Environment.NewLine +
                        "Procedere alla stampa/invio attraverso Millewin.";
                    }
                }
                else
                {
                    MessaggioRitorno = (isMultiple ? "Prescrizioni" : "Prescrizione") +
                    " rifiutata!" + Environment.NewLine + "Il rifiuto sarà notificato al paziente.";
                }

                ret = true;
            }
            catch (Exception ex)
            {
                MessaggioRitorno = "Errore nell'invio della risposta:";
                MessaggioRitorno += Environment.NewLine + ex.Message;
            }

            MessageBox.Show(MessaggioRitorno, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // After a local re-prescription the owner form is minimised. The pane's actions are
            // then hidden, and after a 2-second pause the data manager is asked to check messages
            // again.
            if (modificatoDaMB)
            {
                GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).WindowState = FormWindowState.Minimized;
            }

            dataGridView_pendenze.Refresh();

            this._button_enable(false, false, false, false);
            Thread.Sleep(2000);
            _dataManager.ForzaControlloMessaggi();

            return ret;
        }

        /// <summary>
        /// Returns true at once when the patient last selected locally has _idPaziente as
        /// CodiceFiscale, and hands that patient back through pazMw. Otherwise the local id comes
        /// from the cached _pazienteMw or from a lookup by CodiceFiscale and titolare.
        /// SetCurrentPatient then runs on a task, and after a bounded wait the selected patient is
        /// read again. A missing or different patient produces a warning and false.
        /// </summary>
        private bool SelectPatientInMW(out Paziente pazMw)
        {
            string idPazienteMW;
            bool isSelectedPatientInMw = false;
            pazMw = _dataManager.GetUltimoPazienteSelezionatoLight();
            if (pazMw?.CodiceFiscale == _idPaziente)
            {
                isSelectedPatientInMw = true;
            }
            else
            {
                idPazienteMW = _pazienteMw != null ? _pazienteMw.IdMw.IdEsa :
                                _dataManager.GetIdPazienteByCodiceFiscaleAndTitolare(_idPaziente, _titolarePaziente.IdMw);
                Task task = new Task(() =>
                {
                    _dataManager.SetCurrentPatient(idPazienteMW);
                });
                task.Start();

                // Pumps messages once, then the UI thread blocks on the event for up to 10 seconds
                // before re-reading the selection.
                Application.DoEvents();

                WaitForSelectPatient.WaitOne(10000);

                pazMw = _dataManager.GetUltimoPazienteSelezionatoLight();
                if (pazMw == null || pazMw != null && pazMw.CodiceFiscale != _idPaziente)
                {
                    MessageBox.Show("Impossibile completare l'operazione automaticamente, il paziente potrebbe non esistere o essere duplicato." + Environment.NewLine +
                        "Verificare e selezionare il paziente in Millewin.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    isSelectedPatientInMw = false;
                }
                else
                {
                    isSelectedPatientInMw = true;
                }
            }
            return isSelectedPatientInMw;
        }

        /// <summary>
        /// Aggiorna le informazioni della datagrid delle pendenze.
        /// </summary>
        private void AggiornaPannelloPendenze()
        {
            // Reloads from the web service, which also rebinds the grid and applies the current
            // filter again.
            RetrieveListaPendenze();
        }
       

        /// <summary>
        /// Picks what the grid shows from the radio buttons. The complete list is the last 30 days,
        /// fetched once and cached in elencoCompletoPendenze. The sent-to-patient view (messages
        /// only) keeps cached items whose Messaggio is the doctor-message marker. The default view
        /// keeps items from _pendenze whose Stato is not "LETTO". Measurements always go to the
        /// combo filter, which binds and refreshes on its own, hence the early returns.
        /// </summary>
        private void FiltraListaPendenze()
        {
            if (optElencoCompleto.Checked == true)
            {
                if (elencoCompletoPendenze == null)
                {
                    MMGCheck crudCheck = new MMGCheck();
                    elencoCompletoPendenze = crudCheck.GetRequests(_mmgAuth, this._idPaziente, this._tipoPendenza, 30); //imposto a 30 gg
                }
                switch (_tipoPendenza)
                {
                    case "MESSAGGIO":
                        pendenzaBindingSource.DataSource = elencoCompletoPendenze.Messaggi;
                        break;
                    case "RICHIESTA":
                        pendenzaBindingSource.DataSource = elencoCompletoPendenze.Prescrizioni;
                        break;
                    case "APPUNTAMENTO":
                        pendenzaBindingSource.DataSource = elencoCompletoPendenze.Appuntamenti;
                        break;
                    case "MISURAZIONE":
                        cmbFiltraMisure_SelectedIndexChanged(null, null);
                        return;
                }
            }
            else
            {
                if (optInviatiDalMedico.Checked == true && _tipoPendenza == "MESSAGGIO")
                {
                    if (elencoCompletoPendenze == null)
                    {
                        MMGCheck crudCheck = new MMGCheck();
                        elencoCompletoPendenze = crudCheck.GetRequests(_mmgAuth, this._idPaziente, this._tipoPendenza, 30); //imposto a 30 gg
                    }
                    pendenzaBindingSource.DataSource = elencoCompletoPendenze.Messaggi.FindAll(m => m.Messaggio.Equals("MESSAGGIO DAL TUO MEDICO"));
                }
                else
                {
                    switch (_tipoPendenza)
                    {
                        case "MESSAGGIO":
                            pendenzaBindingSource.DataSource = _pendenze.Messaggi.FindAll(m => m.Stato != "LETTO");
                            break;
                        case "RICHIESTA":
                            // Binding is suspended while the prescription list is swapped and
                            // resumed afterwards; pumping messages lets the grid redraw before the
                            // method continues.
                            pendenzaBindingSource.SuspendBinding();
                            pendenzaBindingSource.DataSource = _pendenze.Prescrizioni.FindAll(m => m.Stato != "LETTO");

                            pendenzaBindingSource.ResumeBinding();
                            Application.DoEvents();
                            break;
                        case "APPUNTAMENTO":
                            pendenzaBindingSource.DataSource = _pendenze.Appuntamenti.FindAll(m => m.Stato != "LETTO");
                            break;
                        case "MISURAZIONE":
                            cmbFiltraMisure_SelectedIndexChanged(null, null);
                            return;
                    }
                }
            }
            dataGridView_pendenze.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Ricarica la lista delle pendenze dal webservice rimpiazzando i dati delle data grid.
        /// </summary>
        private void RetrieveListaPendenze()
        {
            // Replaces _pendenze with a fresh web fetch, rebinds and applies the current filter
            // again; when no row is left, the detail boxes are emptied so text from the last
            // handled item does not remain.
            try
            {
                MMGCheck crud = new MMGCheck();
                _pendenze = crud.GetPendingRequests(_mmgAuth, _idPaziente);
                SetDataSource(_pendenze);
                FiltraListaPendenze();
                if (dataGridView_pendenze.RowCount <= 0)
                {
                    this.txt_messaggio.Text = "";
                    this.txt_risposta.Text = "";
                    this.txt_note.Text = "";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString() + " metodo: RetrieveListaPendenze");
                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Binds the list for the current mode, assigning the item type first and then the list. A
        /// null list in the DTO is replaced by an empty one, so later FindAll calls on _pendenze
        /// work on an empty collection. For measurements it also fetches the detail lists into
        /// _dettaglioMisure through GetMeasures, a web call made on every reload.
        /// </summary>
        private void SetDataSource(PendingRequestsDto pendenze)
        {
            switch (_tipoPendenza)
            {
                case "MESSAGGIO":
                    pendenzaBindingSource.DataSource = typeof(Message);
                    if (pendenze.Messaggi == null)
                        pendenze.Messaggi = new List<Message>();
                    pendenzaBindingSource.DataSource = pendenze.Messaggi;
                    break;
                case "RICHIESTA":
                    pendenzaBindingSource.DataSource = typeof(PrescriptionRequest);
                    if (pendenze.Prescrizioni == null)
                        pendenze.Prescrizioni = new List<PrescriptionRequest>();
                    pendenzaBindingSource.DataSource = pendenze.Prescrizioni;
                    break;
                case "APPUNTAMENTO":
                    pendenzaBindingSource.DataSource = typeof(AppointmentRequest);
                    if (pendenze.Appuntamenti == null)
                        pendenze.Appuntamenti = new List<AppointmentRequest>();
                    pendenzaBindingSource.DataSource = pendenze.Appuntamenti;
                    break;
                case "MISURAZIONE":
                    MMGCrud crud = new MMGCrud();
                    _dettaglioMisure = crud.GetMeasures(_mmgAuth, _idPaziente, false, true);
                    pendenzaBindingSource.DataSource = typeof(Measure);
                    if (pendenze.Misure == null)
                        pendenze.Misure = new List<Measure>();
                    pendenzaBindingSource.DataSource = pendenze.Misure;
                    break;
            }

            // Subscribing CurrentChanged here makes each change of the current row rebuild the
            // detail pane through _mostra_dettaglio_pendenza.
            pendenzaBindingSource.CurrentChanged += new System.EventHandler(this.pendenzaBindingSource_CurrentChanged);
        }
        /// <summary>
        /// Gestisce il cliclk sul pulsante Accetta
        /// </summary>
        private void btn_accetta_Click(object sender, EventArgs e)
        {
            // The owner's ping timer is paused for the whole action and turned back on after the
            // finally block; exceptions are caught, so that line is reached. Prescriptions take
            // the batch path, and every other kind is handled row by row.
            GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).PingTimerActivity(false);

            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (dataGridView_pendenze.SelectedRows.Count > 0)
                {
                    if (_tipoPendenza == "RICHIESTA")
                    {
                        _esegui_azione_prescrizioni(true, true, txt_risposta.Text);
                    }
                    else
                    {
                        bool misurInviate = true;
                        bool inserisciInCartella = false;
                        // For measurements the chart-insert question is asked once and applies to
                        // every selected row.
                        if (_tipoPendenza == "MISURAZIONE")
                            inserisciInCartella = MessageBox.Show("Inserire le misurazioni in cartella clinica?", "Info",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes;
                        foreach (DataGridViewRow pendenza in dataGridView_pendenze.SelectedRows)
                        {
                            if (!_esegui_azione(true, true, txt_risposta.Text, pendenza, inserisciInCartella))
                                misurInviate = false;
                        }

                        // A single summary appears only if every measurement row returned true;
                        // other kinds have already shown a message for each row.
                        if (_tipoPendenza == "MISURAZIONE" & misurInviate)
                            MessageBox.Show("Risposte Inviate correttamente.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                    MessageBox.Show("Nessuna riga selezionata.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (IOException ioEx)
            {
                // An IOException, for example when an attachment file is held open by another
                // program, is reported as a request to close the attachment.
                MessageBox.Show("Chiudere l'allegato prima di procedere all'acquisizione.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ioEx);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString() + " metodo: btn_accetta_Click");
                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).PingTimerActivity(true);
        }

        private void btn_accetta_MouseHover(object sender, EventArgs e)
        {
            // A new ToolTip is created on each hover, and SetToolTip attaches the text to the
            // button; the other hover handlers work the same way.
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.SetToolTip(this.btn_accetta, "Accetta");
        }

        private void btn_rifiuta_MouseHover(object sender, EventArgs e)
        {
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.SetToolTip(this.btn_rifiuta, "Rifiuta");

        }

        /// <summary>
        /// Gestisce il cliclk sul pulsante Rifiuta
        /// </summary>
        private void btn_rifiuta_Click(object sender, EventArgs e)
        {
            // Same structure as accept, without the chart question or the summary. The per-row
            // results of _esegui_azione are not read, and nothing is shown when no row is
            // selected.
            GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).PingTimerActivity(false);

            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (dataGridView_pendenze.SelectedRows.Count > 0)
                {
                    if (_tipoPendenza == "RICHIESTA")
                    {
                        _esegui_azione_prescrizioni(true, false, txt_risposta.Text);
                    }
                    else
                    {
                        foreach (DataGridViewRow pendenza in dataGridView_pendenze.SelectedRows)
                        {
                            _esegui_azione(true, false, txt_risposta.Text, pendenza);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString() + " metodo: btn_rifiuta_Click");
                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).PingTimerActivity(true);

        }

        /// <summary>
        /// Wired to all three radio buttons; ImpostazioniDefault resets the buttons and the
        /// selection mode before the list is filtered again.
        /// </summary>
        private void optElenco_CheckedChanged(object sender, EventArgs e)
        {
            ImpostazioniDefault();
            FiltraListaPendenze();
        }

        /// <summary>
        /// Colours each cell by the state of its row. Rows whose Stato is not "LETTO" or "VISTO"
        /// are light yellow. Among handled rows, appointments are green when Accettata reads "true"
        /// and coral otherwise, prescriptions are coral only when Accettata is set and not "true",
        /// measurements are yellow unless accepted, and messages are white. A row without a Stato
        /// cell counts as handled.
        /// </summary>
        private void dataGridView_pendenze_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            //Colora le pendenze da leggere
            DataGridViewCell cella = null;
            // Looking up a "Stato" column that does not exist throws; the empty catch leaves cella
            // null.
            try
            {
                cella = dataGridView_pendenze.Rows[e.RowIndex].Cells["Stato"];
            }
            catch
            {

            }
            try
            {
                if (cella == null || cella.Value?.ToString() == "LETTO" || cella.Value?.ToString() == "VISTO")
                {
                    if (_tipoPendenza == "APPUNTAMENTO")
                    {
                        if (dataGridView_pendenze.Rows[e.RowIndex].Cells["Accettata"].Value != null && dataGridView_pendenze.Rows[e.RowIndex].Cells["Accettata"].Value.ToString().ToLower() == "true")
                        {
                            e.CellStyle.BackColor = Color.LightGreen;
                            dataGridView_pendenze.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Appuntamento Accettato";
                        }
                        else
                        {
                            e.CellStyle.BackColor = Color.LightCoral;
                            dataGridView_pendenze.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Appuntamento Rifiutato";
                        }
                    }
                    else if (_tipoPendenza == "RICHIESTA")
                    {
                        if (dataGridView_pendenze.Rows[e.RowIndex].Cells["Accettata"].Value != null && dataGridView_pendenze.Rows[e.RowIndex].Cells["Accettata"].Value.ToString().ToLower() != "true")
                        {
                            e.CellStyle.BackColor = Color.LightCoral;
                            dataGridView_pendenze.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Prescrizione Rifiutata";
                        }
                    }
                    else if (_tipoPendenza == "MISURAZIONE")
                    {
                        if (dataGridView_pendenze.Rows[e.RowIndex].Cells["Accettata"].Value == null || dataGridView_pendenze.Rows[e.RowIndex].Cells["Accettata"].Value.ToString().ToLower() != "true")
                        {
                            e.CellStyle.BackColor = Color.LightYellow;
                        }
                    }
                    else
                    {
                        e.CellStyle.BackColor = Color.White;
                    }
                }
                else
                {
                    e.CellStyle.BackColor = Color.LightYellow;
                }
                if (_tipoPendenza == "RICHIESTA")
                {
                    // For prescriptions with MINSAN "999" the package-count cell is blanked,
                    // matching the detail pane, which shows the note for such rows.
                    if (e.ColumnIndex == dataGridView_pendenze.Columns["Confezioni"]?.Index)
                    {
                        if (dataGridView_pendenze.Rows[e.RowIndex].Cells["MINSAN"].Value?.ToString() == "999")
                        {
                            e.Value = string.Empty;
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                // A column not bound (yet): Mono's grid re-binds when its handle is made and formats cells meanwhile.
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                MessageBox.Show("Errore CellFormatting: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void dataGridView_pendenze_SelectionChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Scarica in locale il documento allegato al messaggio ritornandone il percorso
        /// </summary>
        /// <param name="doc">Documento da scaricare</param>
        /// <returns>Ritorna il percorso del file scaricato nella cartella temporanea</returns>
        private string DownloadDocument(Document doc)
        {
            // Resolves doc.Url against the configured site URL: a relative path is taken from
            // _siteUrl's base, and an absolute URL is used as given.
            Uri uri = new Uri(new Uri(_siteUrl), doc.Url);

            string tempDir = Path.GetFullPath(Path.GetTempPath());
            // Keeps only the last path segment of the name and replaces ':' with '_', so "a:b.pdf"
            // becomes "a_b.pdf".
            string nomeFile = Path.GetFileName(doc.Filename.Replace(":", "_"));
            string tempFilename = Path.GetFullPath(Path.Combine(tempDir, nomeFile));

            // Rejects a name that is empty or that, once made absolute, does not sit directly in
            // the temp folder. A Filename of ".." survives GetFileName, resolves to the temp
            // folder's parent and throws ArgumentException.
            if (string.IsNullOrEmpty(nomeFile) ||
                !string.Equals(Path.GetDirectoryName(tempFilename),
                    tempDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                    StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Nome del documento non valido: " + doc.Filename);
            }

            // An older file with the same name is deleted first; if another program holds it open,
            // File.Delete throws an IOException, which the callers report as a file already open.
            if (File.Exists(tempFilename))
            {
                File.Delete(tempFilename);
            }

            using (WebClient client = new WebClient())
            {
                // Downloads through the proxy held by the authentication object and writes all the
                // bytes in one call.
                client.Proxy = (IWebProxy)_mmgAuth.Proxy;
                byte[] data = client.DownloadData(uri);
                File.WriteAllBytes(tempFilename, data);
            }

            return tempFilename;
        }

        /// <summary>
        /// Paints the detail button column by hand. For messages with a Document, and for
        /// prescriptions whose MINSAN is set and not "999", the cell is painted normally, an 18×18
        /// icon from the embedded resource is drawn one pixel inside its top-left corner, and
        /// Handled stops the default painting. Other rows get a 100-pixel left padding in the
        /// 20-pixel column, which leaves no room for the button's content.
        /// </summary>
        private void dataGridView_pendenze_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (_tipoPendenza == "MESSAGGIO")
                {
                    if (((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn &&
                        e.RowIndex >= 0)
                    {
                        if (dataGridView_pendenze.Rows[e.RowIndex].Cells["Document"].Value != null &&
                            !string.IsNullOrEmpty(dataGridView_pendenze.Rows[e.RowIndex].Cells["Document"].Value.ToString()))
                        {
                            e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                            using (Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("HealthBook.Images.view.png"))
                            {
                                e.Graphics.DrawImage(
                                    Image.FromStream(myStream),
                                    e.CellBounds.Left + 1, e.CellBounds.Top + 1, 18, 18);
                            }
                            e.Handled = true;
                        }
                        else
                        {
                            dataGridView_pendenze.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = new DataGridViewCellStyle
                            {
                                Padding = new Padding(100, 0, 0, 0)
                            };

                        }

                    }
                }
                else if (_tipoPendenza == "RICHIESTA")
                {
                    if (((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn &&
                        e.RowIndex >= 0)
                    {
                        if (dataGridView_pendenze.Rows[e.RowIndex].Cells["MINSAN"].Value != null &&
                            !string.IsNullOrEmpty(dataGridView_pendenze.Rows[e.RowIndex].Cells["MINSAN"].Value.ToString()))
                        {
                            if (dataGridView_pendenze.Rows[e.RowIndex].Cells["MINSAN"].Value?.ToString() != "999")
                            {
                                e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                                using (Stream myStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("HealthBook.Images.view.png"))
                                {
                                    e.Graphics.DrawImage(
                                        Image.FromStream(myStream),
                                        e.CellBounds.Left + 1, e.CellBounds.Top + 1, 18, 18);
                                }
                                e.Handled = true;
                            }
                            else
                            {
                                dataGridView_pendenze.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = new DataGridViewCellStyle
                                {
                                    Padding = new Padding(100, 0, 0, 0)
                                };
                            }
                        }
                        else
                        {
                            dataGridView_pendenze.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = new DataGridViewCellStyle
                            {
                                Padding = new Padding(100, 0, 0, 0)
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reacts only to the button column and to real rows. For messages, the current item's
        /// document is downloaded, opened with its associated program, and after a 5-second pause
        /// an Exited handler is attached to delete the temp copy. For prescriptions, the patient's
        /// local therapies with that MINSAN are read, and the most recent by DataPrecrizione is
        /// shown with its name, date and quantity.
        /// </summary>
        private void dataGridView_pendenze_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn &&
                        e.RowIndex >= 0)
                {
                    if (_tipoPendenza.Equals("MESSAGGIO"))
                    {
                        Message message = (Message)pendenzaBindingSource.Current;
                        try
                        {
                            localFileName = DownloadDocument(message.Document);
                            Process fileProcess = new Process();
                            fileProcess.StartInfo.FileName = localFileName;
                            fileProcess.Start();
                            // Exited is wired only after the pause; fileProcess_Exited deletes
                            // whatever localFileName holds when it runs.
                            Thread.Sleep(5000);
                            fileProcess.EnableRaisingEvents = true;
                            fileProcess.Exited += new EventHandler(fileProcess_Exited);
                        }
                        catch (IOException ioEx)
                        {
                            MessageBox.Show("File già aperto.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Logger.Error(ioEx);
                            return;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Logger.Error(ex);
                            return;
                        }
                    }
                    else if (_tipoPendenza.Equals("RICHIESTA"))
                    {
                        PrescriptionRequest requestPrecrittiva = (PrescriptionRequest)pendenzaBindingSource.Current;

                        if (requestPrecrittiva != null && requestPrecrittiva.MINSAN != "999")
                        {
                            if (_pazienteMw == null)
                            {
                                PazienteService ps = new PazienteService(_connParams);
                                _pazienteMw = ps.GetPazienteByCodiceFiscale(_titolarePaziente.IdMw, _idPaziente);
                            }
                            ITerapiaAdapter<Terapia> adapter = new TerapiaAdapter(_connParams);
                            var therapyPatientsIds = new List<IIdMw> { _pazienteMw.IdMw };

                            var terapie = adapter.GetTerapieByPatient(therapyPatientsIds, null, null, null,
                                false, false, null, null, new List<string> { requestPrecrittiva.MINSAN });

                            // OrderByDescending puts null dates last, so the first item is the
                            // latest dated prescription; a null or empty result shows the fallback
                            // text.
                            var terapia = terapie?.OrderByDescending(t => t.DataPrecrizione).FirstOrDefault();

                            string esito = terapia != null
                                ? $"Farmaco: {terapia.Nome}{Environment.NewLine}Data ultima prescrizione: " +
                                  $"{terapia.DataPrecrizione?.ToString("dd/MM/yyyy") ?? "Non individuata"}{Environment.NewLine}" +
                                  $"Numero confezioni: {terapia.Quantita}"
                                : "Dettaglio prescrizione non disponibile.";

                            TopMostMessageBox.Show(esito, "Dettaglio Prescrizione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Deletes the temp copy named by localFileName; any failure, such as the file still being
        /// open, is ignored.
        /// </summary>
        private void fileProcess_Exited(object sender, EventArgs e)
        {
            try
            {
                File.Delete(localFileName);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void chkDaRitirareInStudio_MouseHover(object sender, EventArgs e)
        {
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.SetToolTip(this.chkDaRitirareInStudio, "Attivare per prescrizioni DPCM");
        }

        /// <summary>
        /// Gives every row the same selected state and rebuilds the detail pane after each row,
        /// then flips the toggle and the label. The first click selects all rows and shows
        /// "Deseleziona"; the next one clears them and shows "Seleziona Tutte" again.
        /// </summary>
        private void btnSelezionaTutto_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow r in dataGridView_pendenze.Rows)
            {
                r.Selected = _selezionaTutto;
                _mostra_dettaglio_pendenza();
            }

            _selezionaTutto = !_selezionaTutto;
            btnSelezionaTutto.Text = _selezionaTutto ? "Seleziona Tutte" : "Deseleziona";
        }

        /// <summary>
        /// Opens the compose dialog for this patient. The local patient is looked up here with the
        /// logged-in user's id, not with the titolare used elsewhere, and a missing patient stops
        /// the action with an error. After an OK close the cached complete list is dropped, and the
        /// grid is filtered again only if the complete or the sent view is showing, because the
        /// unread view does not use that cache.
        /// </summary>
        private void btnInviaMessaggio_Click(object sender, EventArgs e)
        {
            try
            {
                PazienteGestito pc = GenericUtility.DirectCast<frmMonitorSalutePersonale>(_Owner).GetPazienteGestito(_idPaziente, _idMedico);

                var ps = new PazienteService(_connParams);
                if (_pazienteMw == null)
                {
                    _pazienteMw = ps.GetPazienteByCodiceFiscale(_dataManager.User.IdMw, _idPaziente);
                }
                if (_pazienteMw == null)
                {
                    MessageBox.Show("Paziente non presente nel db locale, operazione non consentita.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                frmInviaMessaggio myForm = new frmInviaMessaggio(_mmgAuth, _idPaziente, _pazienteMw.IdMw, pc != null ? pc.Nominativo : string.Empty, this, _dataManager, true);

                if (myForm.ShowDialog() == DialogResult.OK)
                {
                    elencoCompletoPendenze = null;
                    if (optElencoCompleto.Checked || optInviatiDalMedico.Checked)
                        FiltraListaPendenze();
                }
            }
            catch (Exception ex)
            {
                // An exception whose message contains "non trovato" is reported as the patient
                // missing locally; any other shows its own message.
                if (ex.Message.ToLower().Contains("non trovato"))
                    MessageBox.Show("Paziente non presente nel db locale, operazione non consentita.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                Logger.Error(ex);
            }
        }

        private void btnInviaMessaggio_MouseHover(object sender, EventArgs e)
        {
            ToolTip ToolTip1 = new ToolTip();
            ToolTip1.SetToolTip(this.btnInviaMessaggio, "Invia Messaggio");
        }

        private void panelPendenze_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Binds the measurements for the chosen filter, newest DataRilevazione first. With key
        /// "T", the complete view (from the cache FiltraListaPendenze filled) shows only
        /// self-measurements and the pending view shows those not yet accepted. Any other key keeps
        /// rows whose Nota's first word equals one of its '|'-separated names, so "PESO 80" matches
        /// "PESO|ALTEZZA". A Nota without a space makes Substring throw; the error is shown and
        /// logged, and the bound list stays as it was.
        /// </summary>
        private void cmbFiltraMisure_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped during construction; once loading ends, FiltraListaPendenze calls this
            // handler directly with a null sender and null arguments.
            if (bLoadingPanel == true) return;
            try
            {

                if (cmbFiltraMisure.SelectedValue.ToString() == "T")
                {
                    if (optElencoCompleto.Checked == true)
                        pendenzaBindingSource.DataSource = (elencoCompletoPendenze.Misure.FindAll(item => item.Automisurazione == true)).OrderByDescending(m => m.DataRilevazione).ToList();
                    else
                        pendenzaBindingSource.DataSource = (_pendenze.Misure.FindAll(m => m.Accettata != true)).OrderByDescending(m => m.DataRilevazione).ToList();
                }
                else
                {
                    string[] valori = cmbFiltraMisure.SelectedValue.ToString().Split('|');
                    if (optElencoCompleto.Checked == true)
                    {
                        pendenzaBindingSource.DataSource = (elencoCompletoPendenze.Misure.Where(m => valori.Contains(m.Nota.Substring(0, m.Nota.IndexOf(" "))))).OrderByDescending(m => m.DataRilevazione).ToList();
                    }
                    else
                    {
                        pendenzaBindingSource.DataSource = (_pendenze.Misure.Where(m => valori.Contains(m.Nota.Substring(0, m.Nota.IndexOf(" ")))).ToList()).OrderByDescending(m => m.DataRilevazione).ToList();
                    }
                }
                dataGridView_pendenze.Refresh();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore: " + ex.Message, SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// _previousIndex starts at 0 and _sortDirection at false, which means descending.
        /// </summary>
        private int _previousIndex;
        private bool _sortDirection;
        /// <summary>
        /// Sorts the bound list in memory by the property whose name matches the clicked column,
        /// read through reflection. Clicking the same column again flips the direction, and a
        /// different column keeps the current direction. From the start, a first click on column 0
        /// flips to ascending, while a first click on column 2 sorts descending. The cast to
        /// List&lt;T&gt; holds because every list this control binds is a List of the mode's item
        /// type.
        /// </summary>
        private void dataGridView_pendenze_ColumnHeaderMouseClick_1(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dataGridView_pendenze.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
                return;
            if (e.ColumnIndex == _previousIndex)
            {
                _sortDirection = !_sortDirection;
            }
            string column = dataGridView_pendenze.Columns[e.ColumnIndex].Name;
            switch (_tipoPendenza)
            {
                case "MESSAGGIO":
                    pendenzaBindingSource.DataSource = !_sortDirection
                        ? ((List<Message>)pendenzaBindingSource.DataSource)
                            .OrderByDescending(a => a.GetType().GetProperty(column).GetValue(a)).ToList()
                        : ((List<Message>)pendenzaBindingSource.DataSource).OrderBy(a => a.GetType().GetProperty(column).GetValue(a)).ToList();
                    break;
                case "RICHIESTA":
                    pendenzaBindingSource.DataSource = !_sortDirection
                        ? ((List<PrescriptionRequest>)pendenzaBindingSource.DataSource)
                            .OrderByDescending(a => a.GetType().GetProperty(column).GetValue(a)).ToList()
                        : ((List<PrescriptionRequest>)pendenzaBindingSource.DataSource).OrderBy(a => a.GetType().GetProperty(column).GetValue(a)).ToList();
                    break;
                case "APPUNTAMENTO":
                    pendenzaBindingSource.DataSource = !_sortDirection
                        ? ((List<AppointmentRequest>)pendenzaBindingSource.DataSource)
                            .OrderByDescending(a => a.GetType().GetProperty(column).GetValue(a)).ToList()
                        : ((List<AppointmentRequest>)pendenzaBindingSource.DataSource).OrderBy(a => a.GetType().GetProperty(column).GetValue(a)).ToList();
                    break;
                case "MISURAZIONE":
                    pendenzaBindingSource.DataSource = !_sortDirection
                        ? ((List<Measure>)pendenzaBindingSource.DataSource)
                            .OrderByDescending(a => a.GetType().GetProperty(column).GetValue(a)).ToList()
                        : ((List<Measure>)pendenzaBindingSource.DataSource).OrderBy(a => a.GetType().GetProperty(column).GetValue(a)).ToList();
                    break;
            }
            _previousIndex = e.ColumnIndex;
            dataGridView_pendenze.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Sets the reply limit for the mode on every key: 100 for measurements, 500 for messages,
        /// and otherwise the designer's 200. KeyPress runs before the character is inserted, so the
        /// warning appears when the box is already full and another key is pressed.
        /// </summary>
        private void txt_risposta_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_tipoPendenza == "MISURAZIONE")
            {
                txt_risposta.MaxLength = 100;
            }
            if (_tipoPendenza == "MESSAGGIO")
            {
                txt_risposta.MaxLength = 500;
            }
            if (txt_risposta.Text.Length == txt_risposta.MaxLength)
            {
                MessageBox.Show("Raggiunta lunghezza massima di " + txt_risposta.MaxLength.ToString());
            }
        }

        /// <summary>
        /// Dati dell'evento di aggiornamento delle pendenze del paziente.
        /// </summary>
        public class AggiornaPendenzePazienteEventArgs : EventArgs
        {
            /// <summary>
            /// Plain storage for the event's patient, doctor, item kind and item id; the properties
            /// below expose them under lower-case names.
            /// </summary>
            private string _idPaziente;
            private string _idMedico;
            private string _tipoPendenza;
            private int _id;

            public string idPaziente
            {
                get { return _idPaziente; }
                set { _idPaziente = value; }
            }

            public string idMedico
            {
                get { return _idMedico; }
                set { _idMedico = value; }
            }

            public string tipoPendenza
            {
                get { return _tipoPendenza; }
                set { _tipoPendenza = value; }
            }

            public int id
            {
                get { return _id; }
                set { _id = value; }
            }
        }
    }
}
