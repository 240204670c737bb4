/*
 * Windows Forms dialog that collects, for one chosen doctor and a date range, the examinations
 * recorded in the MW database, groups them per patient and hands that grouping to an exporter
 * loaded by reflection. Two BackgroundWorkers do the slow steps. The search worker fills the
 * shared dictionary _PazientiMWconAccertamenti, and its completion handler binds a sorted copy of
 * it to the patient grid. The export worker passes that same dictionary to the exporter and
 * returns a result object, which its completion handler shows before deciding whether to close.
 * The export button is hidden on load and shown only after a search finds at least one patient, so
 * a search has to come first. Both workers report progress 1 at start and 0 at the end, which
 * switches the wait cursor and the two action buttons off and back on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Elvetia.Log;
using Utility;
using DAO_BASE;
using Elvetia.Millewin.Contract;
using System.IO;
using Beans;
using MilleBridge.Adapter.Interface;
using DAO;
using MilleBridge.Adapter;
using System.Reflection;
using Eu.Teltaza.MilleCommons.Utility;
using LACN;
using MilleBridge.ViaggioNelTempo.PRVT;
using log4net;
using Newtonsoft.Json;
using Beans.Interface;

namespace Flussi59BisCom
{
    /// <summary>
    /// Modal-style dialog: its DialogResult becomes OK after a successful export and Cancel when
    /// the cancel button is used; closing it in any way disconnects the Millewin object it was
    /// given.
    /// </summary>
    public class FormEstrStiliVita : System.Windows.Forms.Form
    {
        #region PROPERTIES
        /// <summary>
        /// Write-only; SalvaButton_Click copies the stored value into the CodiceRegionale field of
        /// the export argument.
        /// </summary>
        public string Username
        {
            set
            {
                this._Username = value;
            }
        }

        /// <summary>
        /// Write-only; SalvaButton_Click copies the stored value into the CodicePrescrizione field
        /// of the export argument.
        /// </summary>
        public string Password
        {
            set
            {
                this._Password = value;
            }
        }

        public bool Log
        {
            set
            {
                this._Log = value;
            }
        }

        public string LogDir
        {
            set
            {
                this._LogDir = value;
            }
        }

        #endregion PROPERTIES

        #region FIELDS
        /// <summary>
        /// Static, so it is shared by every instance and reassigned each time a form is
        /// constructed.
        /// </summary>
        private static ILog log;
        private List<Assistito59Bis> _ListaAssistitiEsitoStiliVita;
        private List<string> _codicePrescrizioni;
        private string _Username;
        private string _Password;
        private bool _Log = false;
        private string _LogDir;
        private IdMwPatient _currentIdMwPaziente;
        //Elenco degli idEsa che non devono essere filtrati
        private List<string> idEsaDaNonfiltrare = new List<string>();
        /// <summary>
        /// Snapshot of dateTimePickerDa taken by AggiornaButton_Click; it stays null until the
        /// first search click, and the search reads .Value on it, so the query relies on it being
        /// set first.
        /// </summary>
        private DateTime? dataDa = null;
        /// <summary>
        /// Snapshot of dateTimePickerA, set together with dataDa; SalvaButton_Click compares both
        /// snapshots with the pickers to detect edits made after the search.
        /// </summary>
        private DateTime? dataA = null;
        /// <summary>
        /// Runs GetListaPazientiConAccertamenti off the UI thread; its handlers are attached in
        /// InitializeClasses.
        /// </summary>
        private BackgroundWorker _backgroundWorkerCheckAccertamenti = new BackgroundWorker();
        /// <summary>
        /// Runs the export through CheckFlusso59BisStiliVita; its result object reaches
        /// _backgroundWorkerFlusso59Bis_RunWorkerCompleted through e.Result.
        /// </summary>
        private BackgroundWorker _backgroundWorkerFlusso59Bis = new BackgroundWorker();
        /// <summary>
        /// Set to null by DisconnettiMillewin, so Disconnetti runs at most once for each form
        /// instance.
        /// </summary>
        private IMillewin _Millewin;
        private string _AslVenetoPreAccorpamento;

        private IAccertamentoPrescrAdapter<Accertamento> _AccertamentoPrescrAdapter;
        private IPatientAdapter<IPaziente> _PazienteAdapter;

        /// <summary>
        /// Keyed by the patient IdStr; each value holds at most one examination per
        /// CodiceAccertamento. It is cleared at every search and handed to the export worker by
        /// reference.
        /// </summary>
        private Dictionary<string, PazienteMW> _PazientiMWconAccertamenti = new Dictionary<string, PazienteMW>();

        /// <summary>
        /// Parametri per la connessione a MW
        /// (si inizializza nel costruttore a partire dalla stringa di connessione) 
        /// </summary>
        private bool isM2000Ambiente = false;
        /// <summary>
        /// Parsed from the MW connection string in the constructor and shared by both adapters and
        /// by the outcome viewer opened from the menu.
        /// </summary>
        private DBConnectionParams _MilleDbPsConnectionParams;

        /// <summary>
        /// Gestione degli utenti associati
        /// </summary>
        private IUser _UtenteSelezionatoMedicoAssocianteStiliVita;

        /// <summary>
        /// Oggetto che permette di monitorare i volumi montati (USB)
        /// </summary>
        private DeviceVolumeMonitor _AMCMonitor;

        #endregion FIELDS

        #region CONSTRUCTOR

        /// <summary>
        /// Order matters here: the logger is set up first, the controls are built next, and the
        /// adapters are created only after the connection parameters they are given have been
        /// parsed.
        /// </summary>
        public FormEstrStiliVita(IMillewin _millewin, string _AslVenetoPreAccorpamento)
        {
            // inizializza i log
            string logDir = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Properties.Resources.QvotTark), Properties.Resources.ATXMaxWin);
            // Registers a file logger whose path is the application base directory joined with two
            // resource-defined path segments.
            LoggerManager.AddToLogger(Properties.Resources.ArcoBaye, new FileInfo(logDir));
            log = LogManager.GetLogger(Properties.Resources.ArcoBaye, Properties.Resources.ArcoBaye);

            // Builds the controls before InitializeClasses, which creates the window handle for
            // the USB monitor.
            this.InitializeComponent();

            // inizializza la connessione al db di MW dalla stringa di connessione
            _MilleDbPsConnectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

            // Wires the workers and the volume monitor and stores the Millewin object.
            InitializeClasses(_millewin, _AslVenetoPreAccorpamento);

            // Both adapters take _MilleDbPsConnectionParams, so they have to be created after the
            // line that assigns it.
            _AccertamentoPrescrAdapter = new AccertamentoPrescrAdapter(this._MilleDbPsConnectionParams);
            _PazienteAdapter = new PazienteAdapter(this._MilleDbPsConnectionParams);

            // Replaces the empty list from the field initializer with eight resource-defined ids;
            // the whole list is passed to GetAccertamenti on every search.
            idEsaDaNonfiltrare = new List<string> {
                Properties.Resources.PeckhamRye,
                Properties.Resources.PaperBuena,
                Properties.Resources.JafffIlery,
                Properties.Resources.WendyCape,
                Properties.Resources.VolgaElena,
                Properties.Resources.KatyaMinta,
                Properties.Resources.HongKong,
                Properties.Resources.LeftMake
            };
        }

        /// <summary>
        /// Classe che inizializza tutte le altre classi utilizzate
        /// </summary>
        /// <param name="_millewin">Oggetto MW</param>
        /// <param name="_AslVenetoPreAccorpamento">tipologia di asl</param>
        private void InitializeClasses(IMillewin _millewin, string _AslVenetoPreAccorpamento)
        {
            // Stored before InitializeUSB runs, because a volume-removal event calls
            // DisconnettiMillewin, which reads this field.
            this._Millewin = _millewin;

            // Needs a window handle, which InitializeUSB creates itself if the form does not have
            // one yet.
            this.InitializeUSB();

            //Definisce la classe da chiamare per il lavoro al background
            this._backgroundWorkerCheckAccertamenti.DoWork += new DoWorkEventHandler(_backgroundWorkerCheckAccertamenti_DoWork);

            //Crea la classe per completamento background
            this._backgroundWorkerCheckAccertamenti.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorkerCheckAccertamenti_RunWorkerCompleted);

            //Crea la classe per l'incremento della progress bar
            this._backgroundWorkerCheckAccertamenti.ProgressChanged += new ProgressChangedEventHandler(_backgroundWorkerCheckAccertamenti_ProgressChanged);

            // ReportProgress throws InvalidOperationException unless this is true, and both DoWork
            // methods call it.
            this._backgroundWorkerCheckAccertamenti.WorkerReportsProgress = true;


            //Inizializza BackGroundWorker di controllo della corretta genrazioni del flsso BIS
            this._backgroundWorkerFlusso59Bis.DoWork += new DoWorkEventHandler(_backgroundWorkerFlusso59Bis_DoWork);
            this._backgroundWorkerFlusso59Bis.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorkerFlusso59Bis_RunWorkerCompleted);
            this._backgroundWorkerFlusso59Bis.ProgressChanged += new ProgressChangedEventHandler(_backgroundWorkerFlusso59Bis_ProgressChanged);
            // Same requirement for the export worker, whose DoWork also reports 1 and then 0.
            this._backgroundWorkerFlusso59Bis.WorkerReportsProgress = true;

            this._AslVenetoPreAccorpamento = _AslVenetoPreAccorpamento;
        }

        #endregion CONSTRUCTOR

        #region METHODS
        /// <summary>
        /// Metodo per eseguire la ricerca degli accertamenti (STile di vita) nell'intervallo di date publicato
        /// </summary>
        /// <param name="sender">oggetto indifferenziato</param>
        /// <param name="a">evento indifferenziato</param>
        private void _backgroundWorkerCheckAccertamenti_DoWork(object sender, DoWorkEventArgs a)
        {

            // Progress 1 makes ChangeProgressBar(false) show the wait cursor and disable the
            // refresh and export buttons; the 0 at the end enables them again.
            _backgroundWorkerCheckAccertamenti.ReportProgress(1);

            // The argument is built by AggiornaButton_Click, which sets only UserSelezionato.
            SearchStiliVitaArgument argument = (SearchStiliVitaArgument)a.Argument;
            this.GetListaPazientiConAccertamenti(argument.UserSelezionato, argument.GetAssistitiCheNonHannoB010);

            _backgroundWorkerCheckAccertamenti.ReportProgress(0);

        }

        /// <summary>
        /// Runs after DoWork returns, including when the search caught its own exception, so the
        /// grid update and the empty-result message still happen.
        /// </summary>
        private void _backgroundWorkerCheckAccertamenti_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs a)
        {
            this.MostraPazientiConAccertamenti();
        }

        private void _backgroundWorkerCheckAccertamenti_ProgressChanged(object sender, ProgressChangedEventArgs a)
        {
            // Marshals to the UI thread when the event arrives on another thread, since
            // ChangeProgressBar changes controls.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.ChangeProgressBar(a.ProgressPercentage == 0); });
                return;
            }

            ChangeProgressBar(a.ProgressPercentage == 0);
        }

        /// <summary>
        /// Restituisce una elenco di assistiti completo delle informazioni peer creare il filusso dell estili vita 59 bis
        /// </summary>
        /// <param name="_userSelezionato">User medico di base selezionato nella form</param>
        /// <param name="_GetAssistitiCheNonHannoB010">Flag passato dall'argomento di ricerca</param>
        private void GetListaPazientiConAccertamenti(User _userSelezionato, bool _GetAssistitiCheNonHannoB010)
        {
            // Results accumulate in _PazientiMWconAccertamenti, which AggiornaButton_Click cleared
            // just before starting the worker.
            try
            {
                // The window is widened by one day on each side: a range from the 1st to the 31st
                // of a month queries from the last day of the previous month to the 1st of the
                // next. The four trailing booleans are passed through unchanged to the adapter.
                var lstAccertamenti = _AccertamentoPrescrAdapter.GetAccertamenti(null,
                                                                                  _userSelezionato.IdMw.IdStr,
                                                                                  dataDa.Value.AddDays(-1),
                                                                                  dataA.Value.AddDays(1),
                                                                                  null,
                                                                                  idEsaDaNonfiltrare,
                                                                                  true,
                                                                                  false,
                                                                                  false,
                                                                                  true);

                // Groups the flat list of examinations by patient, in the order the adapter
                // returns them.
                foreach (Accertamento Accertamento in lstAccertamenti)
                {
                    // The first examination seen for a patient triggers a single patient lookup;
                    // later examinations of the same patient reuse the stored entry.
                    if (!this._PazientiMWconAccertamenti.ContainsKey(Accertamento.IdPazienteMw.IdStr))
                    {
                        // Only the seven copied fields of the returned patient are kept in the new
                        // PazienteMW.
                        var pazienteMw = _PazienteAdapter.GetPatientFromId(Accertamento.IdPazienteMw.IdStr);
                        var paziente = new PazienteMW()
                        {
                            IdMw = pazienteMw.IdMw,
                            Nome = pazienteMw.Nome,
                            Cognome = pazienteMw.Cognome,
                            CodiceFiscale = pazienteMw.CodiceFiscale,
                            DataNascita = pazienteMw.DataNascita,
                            ComuneNascita = pazienteMw.ComuneNascita,
                            CodiceCatastaleComuneNascita = pazienteMw.CodiceCatastaleComuneNascita
                        };

                        paziente.Accertamenti.Add(Accertamento);
                        this._PazientiMWconAccertamenti.Add(Accertamento.IdPazienteMw.IdStr, paziente);
                    }
                    else
                    {
                        //
                        // Gestisce esami uguali a distanza di qualche secondo per cui devo selezionare l'ultimo
                        //
                        bool inserisci = true;
                        // Tracks the position of the matching entry so a newer examination
                        // replaces it in place and the list order is kept.
                        int index = 0;

                        foreach (Accertamento oldAccertamento in this._PazientiMWconAccertamenti[Accertamento.IdPazienteMw.IdStr].Accertamenti)
                        {
                            // Matching is by CodiceAccertamento only. The entry with the same
                            // code is replaced when its DataRegistrazione is older, else the new
                            // examination is dropped; the loop stops there. Only an examination
                            // of a code not yet stored is appended.
                            if (oldAccertamento.CodiceAccertamento == Accertamento.CodiceAccertamento)
                            {
                                // Example: code X registered at 10:00:05 is stored; a second X at
                                // 10:00:10 replaces it; a third X at 09:59:00 is dropped. A tie in
                                // DataRegistrazione keeps the entry already stored.
                                if (Accertamento.DataRegistrazione > oldAccertamento.DataRegistrazione)
                                {
                                    this._PazientiMWconAccertamenti[Accertamento.IdPazienteMw.IdStr].Accertamenti[index] = Accertamento;
                                }
                                // Set whether or not a replacement happened, so a duplicate code
                                // is never appended.
                                inserisci = false;
                                break;
                            }
                            ++index;
                        }

                        if (inserisci)
                        {
                            this._PazientiMWconAccertamenti[Accertamento.IdPazienteMw.IdStr].Accertamenti.Add(Accertamento);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a lookup for a single patient, ends the loop; patients
                // grouped before it stay in the dictionary and are still shown.
                MessageBox.Show(ex.Message, Properties.Resources.OrangeMaca, MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Error(ex);
            }
        }

        /// <summary>
        /// Runs the export off the UI thread and passes its outcome to the completion handler
        /// through a.Result.
        /// </summary>
        private void _backgroundWorkerFlusso59Bis_DoWork(object sender, DoWorkEventArgs a)
        {
            this._backgroundWorkerFlusso59Bis.ReportProgress(1);
            Flusso59BisArgument argument = (Flusso59BisArgument)a.Argument;
            // CheckFlusso59BisStiliVita catches its own exceptions, so a result object is returned
            // even when the export fails.
            object ret = this.CheckFlusso59BisStiliVita(argument.ListaPazienti, argument.CodiceRegionale, argument.CodicePrescrizione, argument.CodicePrescrizioneBarcode, argument.UserSelezionato);
            a.Result = ret;
            this._backgroundWorkerFlusso59Bis.ReportProgress(0);


        }

        /// <summary>
        /// Richiama la .dll per poter controllare la generazione dell'estili di vita
        /// </summary>
        /// <param name="_ListaPazienti">Elenco degli assistiti</param>
        /// <param name="_CodiceRegionale">Codice Regionale Medico</param>
        /// <param name="_CodicePrescrizioneBarcode">Codice utilizzato per la creazione del barcode</param>
        /// <param name="_CodicePrescrizione">Codice Prescrizione SAC</param>
        private CheckFlusso59BisEventArgs CheckFlusso59BisStiliVita(Dictionary<string, PazienteMW> _ListaPazienti,
            string _CodiceRegionale,
            string _CodicePrescrizione,
            string _CodicePrescrizioneBarcode,
            User _userSelezionato)
        {
            // Filled on both paths; an Icon of Hand marks failure, and the completion handler uses
            // it to keep the form open.
            CheckFlusso59BisEventArgs et = new CheckFlusso59BisEventArgs();
            try
            {
                // Loads the exporter assembly and type by resource-defined names and creates it
                // with its parameterless constructor; a missing assembly or type, or a type that
                // does not implement the interface, lands in the catch below.
                LACN.I59BisNORLEBEXSender objExp59bis = (LACN.I59BisNORLEBEXSender)Activator.CreateInstance(System.Reflection.Assembly
                   .Load(Properties.Resources.DonnCast)
                   .GetType(Properties.Resources.BrandSall));

                // Sends the current picker values, not the dataDa/dataA snapshot used by the
                // search; this is why SalvaButton_Click asks for confirmation when the two differ.
                objExp59bis.InvioStiliVita(_ListaPazienti,
                    _userSelezionato,
                    _Millewin,
                    this.dateTimePickerDa.Value,
                    this.dateTimePickerA.Value);
                // Success message, title and Information icon; the form closes after the message
                // is shown.
                et.Messaggio = Properties.Resources.CampusBike;
                et.Titolo = Properties.Resources.RobinJus;
                et.Icon = MessageBoxIcon.Information;
            }
            catch (Exception ex)
            {
                // The error text is a resource prefix followed by the exception message, shown
                // with the Hand icon.
                et.Messaggio = Properties.Resources.FrenchAppl + ex.Message;
                et.Titolo = Properties.Resources.ChinaChile;
                et.Icon = MessageBoxIcon.Hand;
                log.Error(ex);
            }

            return et;
        }

        private void _backgroundWorkerFlusso59Bis_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.ChangeProgressBar(e.ProgressPercentage == 0); });
                return;
            }

            ChangeProgressBar(e.ProgressPercentage == 0);
        }

        /// <summary>
        /// Brings the form forward before the outcome message so the message box is not hidden
        /// behind other windows.
        /// </summary>
        private void _backgroundWorkerFlusso59Bis_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetFormFocusAndVisible();

            //Se ritorna null problema con WS
            if (e.Result != null)
            {
                CheckFlusso59BisEventArgs ret = (CheckFlusso59BisEventArgs)e.Result;

                TopMostMessageBox.Show(ret.Messaggio, ret.Titolo, MessageBoxButtons.OK, ret.Icon);
                // Lets pending window messages run before the form may be closed.
                System.Windows.Forms.Application.DoEvents();

                // Only a successful export closes the form with OK; after a failure the form stays
                // open so the export can be retried.
                if (ret.Icon != MessageBoxIcon.Hand)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }




        }

        /// <summary>
        /// true means idle: default cursor and both buttons enabled. Enabling SalvaEUscitaButton
        /// does not make it visible.
        /// </summary>
        private void ChangeProgressBar(bool completato)
        {
            if (completato)
            {
                this.Cursor = Cursors.Default;

            }
            else
            {
                this.Cursor = Cursors.WaitCursor;

            }
            AggiornaButton.Enabled = completato;
            SalvaEUscitaButton.Enabled = completato;
        }

        #region Metodi per il riempimento delle liste
        /// <summary>
        /// Sets the default range to the whole previous month, hides the confirmation checkbox and
        /// fills the doctor list.
        /// </summary>
        private void VestrStiliVita_Load(object sender, EventArgs e)
        {
            //Setto le date (primo e ultimo giorno del mese precedente)
            System.DateTime oggi = System.DateTime.Today.AddDays(-System.DateTime.Today.Day).AddDays(1).AddMonths(-1);
            // One month after the 1st of M-1, minus one day, is the last day of M-1; this value
            // goes into the end picker.
            System.DateTime primoGiornoMesePrecedente = oggi.AddMonths(1).AddDays(-1);
            this.dateTimePickerDa.Value = oggi;
            this.dateTimePickerA.Value = primoGiornoMesePrecedente;
            this.checkBoxConferma.Checked = false;
            this.checkBoxConferma.Visible = false;

            this.RiempiComboBoxMediciAssociati();
            // Enabled but hidden; MostraPazientiConAccertamenti makes it visible once a search
            // returns patients.
            this.SalvaEUscitaButton.Enabled = true;
            this.SalvaEUscitaButton.Visible = false;
            this.SalvaButton.Text = Properties.Resources.FarewAust;
            labelContatoreRecords.Visible = false;
        }

        /// <summary>
        /// Metodo che permette di ricercare i medici associati
        /// </summary>
        private void RiempiComboBoxMediciAssociati()
        {
            // Cleared first so that calling it again does not duplicate the entries.
            this.comboBoxMediciAssociati.Items.Clear();

            //Inserisco la lista dei medici associati
            List<User> userAssociati = _Millewin.GetListaAssocianti(_Millewin.User.IdMw);
            User alternative = null;

            foreach (User user in userAssociati)
            {
                // Preselects the entry whose IdEsa equals that of the logged-in user; if several
                // match, the last one wins, and if none matches the selection is null and the
                // search refuses to start.
                if (user.IdMw.IdEsa.Equals(_Millewin.User.IdMw.IdEsa))
                {
                    alternative = user;
                }
                this.comboBoxMediciAssociati.Items.Add(user);
            }
            //Seleziona in automatico il MMG nel caso sia associato con altri
            this.comboBoxMediciAssociati.SelectedItem = alternative;
        }
        #endregion Metodi per il riempimento delle liste

        /// <summary>
        /// Checks the selection, snapshots the dates, validates the doctor and the range, clears
        /// the previous results and starts the search worker.
        /// </summary>
        private void AggiornaButton_Click(object sender, EventArgs e)
        {

            if (this.comboBoxMediciAssociati.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.TonyBis, Properties.Resources.Salce, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            // Taken before the checks below, so a search rejected by them still updates the
            // snapshot that SalvaButton_Click compares with.
            this.dataDa = dateTimePickerDa.Value;
            this.dataA = dateTimePickerA.Value;

            try { this._UtenteSelezionatoMedicoAssocianteStiliVita = (User)this.comboBoxMediciAssociati.SelectedItem; } catch { }

            //
            // legge il medico da MW
            //
            if (this._UtenteSelezionatoMedicoAssocianteStiliVita == null && this._Millewin != null)
                this._UtenteSelezionatoMedicoAssocianteStiliVita = this._Millewin.User;

            //
            // controlla le date
            //
            if (this.isM2000Ambiente)
            {
                // Reversed ranges are rejected only when isM2000Ambiente is true; both nullable
                // values are set just above, so the lifted comparison is meaningful.
                if (this.dataDa > this.dataA)
                {
                    MessageBox.Show(Properties.Resources.Thip);
                    return;
                }
            }

            //
            // Catch delle eccezioni su codice regionale in fase di check generazione
            //
            if (string.IsNullOrEmpty(_UtenteSelezionatoMedicoAssocianteStiliVita.CodiceRegionale))
            {
                // A doctor without a regional code stops the search before any query is made.
                System.Windows.Forms.MessageBox.Show(Properties.Resources.OrganiColang);
                return;
            }

            // The checkbox enables the export button when ticked, so it is reset at every new
            // search.
            this.checkBoxConferma.Checked = false;

            //pulisce la lista ed aggiorna la gridview
            this._PazientiMWconAccertamenti.Clear();
            // Refresh re-reads the bound lists; the patient grid is bound to the list built by
            // MostraPazientiConAccertamenti, not to the dictionary.
            this.pazienteMWBindingSource.CurrencyManager.Refresh();
            this.accertamentoBindingSource.CurrencyManager.Refresh();

            //Assicura multitasking
            if (!this._backgroundWorkerCheckAccertamenti.IsBusy)
            {
                // A click while the worker is busy does nothing; the cursor is reset by the
                // progress reports.
                this.Cursor = Cursors.WaitCursor;
                // lancia il worker
                SearchStiliVitaArgument argument = new SearchStiliVitaArgument();
                // GetAssistitiCheNonHannoB010 keeps its default value of false.
                argument.UserSelezionato = ((User)this.comboBoxMediciAssociati.SelectedItem);
                this._backgroundWorkerCheckAccertamenti.RunWorkerAsync(argument);
            }

        }
        /// <summary>
        /// Mostra nella griglia i pazienti con accertamenti trovati dalla ricerca
        /// </summary>
        private void MostraPazientiConAccertamenti()
        {
            // Marshals itself to the UI thread when called from elsewhere, because it rebinds
            // grids and changes buttons.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.MostraPazientiConAccertamenti(); });
                return;
            }
            try
            {

                // With no results the binding is left as it is; the finally block then shows the
                // zero-result message.
                if (this._PazientiMWconAccertamenti.Count > 0)
                {
                    List<PazienteMW> lPaziente = new List<PazienteMW>();
                    foreach (PazienteMW paziente in this._PazientiMWconAccertamenti.Values)
                    {
                        lPaziente.Add(paziente);
                    }
                    // Copies the dictionary values into a list and sorts it with
                    // PatientMwComparerByFullName before binding.
                    lPaziente.Sort(new PatientMwComparerByFullName());
                    this.pazienteMWBindingSource.DataSource = lPaziente;
                    this.pazienteMWBindingSource.CurrencyManager.Refresh();

                    // The export button appears only when at least one patient was found.
                    SalvaEUscitaButton.Enabled = true;
                    SalvaEUscitaButton.Visible = true;

                }



            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.OrangeMaca, MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Error(ex);
            }
            finally
            {
                // Runs on both paths: brings the form forward, resets the cursor and updates the
                // patient counter.
                SetFormFocusAndVisible();
                Cursor.Current = Cursors.Default;
                DisplayCounterRecords();
                if (_PazientiMWconAccertamenti != null)
                {
                    if (_PazientiMWconAccertamenti.Count == 0)
                    {
                        // Shown only when the search found no patient.
                        MessageBox.Show(Properties.Resources.GoodDisconn, Properties.Resources.RobinJus, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
        /// <summary>
        /// Metodo per il focus sulla maschera
        /// </summary>
        private void SetFormFocusAndVisible()
        {
            // Marshals to the UI thread when needed.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.SetFormFocusAndVisible(); });
                return;
            }
            this.WindowState = FormWindowState.Normal;
            this.Activate();
            // Setting TopMost on and back off around DoEvents pushes the window to the front
            // without leaving it always on top.
            TopMost = true;
            this.BringToFront();
            System.Windows.Forms.Application.DoEvents();
            TopMost = false;
        }

        /// <summary>
        /// Metodo per la visualizzazione dei records
        /// </summary>
        private void DisplayCounterRecords()
        {
            // The counter text is two resource strings followed by the number of rows in the
            // patient binding source.
            labelContatoreRecords.Text = Properties.Resources.Nine;
            labelContatoreRecords.Text += Properties.Resources.ContatoreParte2 + pazienteMWBindingSource.Count.ToString();
            labelContatoreRecords.Visible = true;
        }

        /// <summary>
        /// Metodo che viene richiamato per codificare le informazioni CF utenti
        /// </summary>
        /// <param name="_Data">Valore da codificare</param>
        /// <returns></returns>
        private string GetCf(string _Data)
        {
            // Compares the lowercased input with two resource values and returns a replacement for
            // each, otherwise the input unchanged; only the input is lowercased, and a null input
            // throws.
            string _Result;
            if (_Data.ToLower().Equals(Properties.Resources.DSECorpo))
            {
                _Result = Properties.Resources.PGLCaldera;
            }
            else if (_Data.ToLower().Equals(Properties.Resources.VolumiImpianti))
            {
                _Result = Properties.Resources.ACE;
            }
            else
            {
                _Result = _Data;
            }

            return _Result;
        }

        /// <summary>
        /// Metodo di gestione delle azioni da intraprendere per l'esportazione dei dati del flusso 59 bis relativo
        /// all'esenzione degli stili di vita
        /// </summary>
        /// <param name="sender">oggetto indifferenziato</param>
        /// <param name="e">evento indifferenziato</param>
        private void SalvaButton_Click(object sender, EventArgs e)
        {
            
            //
            // controlla se le date sono state modificate
            //
            string tempCodicePrescrizione = null;
            // The stored Username and Password values are copied here and passed as the regional
            // code and the prescription code of the argument.
            string tempUsername = this._Username;
            string tempPassword = this._Password;

            // Also true when no search has been run yet, because a null snapshot never equals a
            // picker value.
            if (dataDa != dateTimePickerDa.Value || dataA != dateTimePickerA.Value)
            {
                var result = System.Windows.Forms.MessageBox.Show(
                    Properties.Resources.InFronCabr + System.Environment.NewLine +
                    Properties.Resources.CostaVerde + System.Environment.NewLine +
                    Properties.Resources.WataBoy,
                    Properties.Resources.ChileChile, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                // Yes goes on with the patients already found, while the exporter receives the
                // current picker dates.
                if (result == DialogResult.No)
                {
                    return;
                }
            }

            // A click while an export is running is ignored.
            if (!this._backgroundWorkerFlusso59Bis.IsBusy)
            {

                Flusso59BisArgument argument = new Flusso59BisArgument();
                // Passes the dictionary itself, so the exporter works on the same object the grid
                // was built from.
                argument.ListaPazienti = this._PazientiMWconAccertamenti;
                // The barcode code is passed as null.
                argument.CodicePrescrizioneBarcode = tempCodicePrescrizione;
                argument.CodiceRegionale = tempUsername;
                argument.CodicePrescrizione = tempPassword;
                argument.UserSelezionato = ((User)this.comboBoxMediciAssociati.SelectedItem);

                this._backgroundWorkerFlusso59Bis.RunWorkerAsync(argument);
            }

        }

        /// <summary>
        /// Sets Cancel and closes; the FormClosing handler then disconnects Millewin.
        /// </summary>
        private void AnnullaButton_Click(object sender, EventArgs e)
        {
            // chiusura
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void F230Menu_Paint(object sender, PaintEventArgs e)
        {
        }

        #region EVENTI DI CLICK NEI PULSANTI DI PULIZIA COMBO / INTERVALLO DATE
        private void VestrStiliVita_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// The checkbox is hidden by the Load handler, so this applies only if it is made visible.
        /// </summary>
        private void awcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SalvaEUscitaButton.Enabled = checkBoxConferma.Checked;
        }

        private void DecifraCfPaziente_Click(object sender, EventArgs e)
        {
            // Opens the decoding dialog modally with the same Millewin object.
            frmDecifraCfPaziente frm = new frmDecifraCfPaziente(this._Millewin);
            frm.ShowDialog();
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void VestrStiliVita_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void VestrStiliVita_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether through OK after an export, Cancel or the window frame.
            this.DisconnettiMillewin();
        }
        #endregion EVENTI DI CLICK NEI PULSANTI DI PULIZIA COMBO / INTERVALLO DATE
        /// <summary>
        ///  Metodo di gestione della pendrive di Expertise
        /// </summary>
        private void InitializeUSB()
        {
            // Any failure is swallowed, so the form still works but volume removals are then not
            // detected.
            try
            {
                // DeviceVolumeMonitor is given the window handle, which is created here early
                // because the form has not been shown yet.
                if (!this.IsHandleCreated)
                {
                    this.CreateHandle();
                }

                this._AMCMonitor = new DeviceVolumeMonitor(this.Handle);
                this._AMCMonitor.Enabled = true;
                // With asynchronous events VolRemoved may run on another thread;
                // DisconnettiMillewin touches no controls.
                this._AMCMonitor.AsynchronousEvents = true;
                this._AMCMonitor.OnVolumeRemoved += new DeviceVolumeAction(this.VolRemoved);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only the value 9 leads to a disconnect; every other value is ignored.
        /// </summary>
        private void VolRemoved(int i)
        {
            // la pennetta viene rimossa
            if (i == 9)
            {
                this.DisconnettiMillewin();
            }
        }

        /// <summary>
        /// Chiude la connessione a MW
        /// </summary>
        private void DisconnettiMillewin()
        {
            // The null check makes repeated calls harmless, for example a volume removal followed
            // by closing the form.
            if (this._Millewin != null)
            {
                this._Millewin.Disconnetti();
                this._Millewin = null;
            }
        }

        private void dataGridViewPazienti_SelectionChanged(object sender, EventArgs e)
        {
            // Leaves the detail grid unchanged when there is no selection or no row.
            if (dataGridViewPazienti.SelectedRows.Count <= 0)
            {
                return;
            }
            if (dataGridViewPazienti.Rows.Count == 0)
            {
                return;
            }
            // Rebinds the detail grid to the examination list of the patient that is current in
            // the binding source.
            accertamentoBindingSource.DataSource = ((PazienteMW)pazienteMWBindingSource.Current).Accertamenti;
            dataGridViewAccertamenti.DataSource = accertamentoBindingSource;
            accertamentoBindingSource.CurrencyManager.Refresh();
        }

        /// <summary>
        /// Mostra l'esito degli stili di vita
        /// </summary>
        private void ButtonMostraContatore_Click(object sender, EventArgs e)
        {
            // Creates a fresh exporter instance on each menu click in the same way as the export
            // does, and runs the outcome viewer on the UI thread.
            LACN.I59BisNORLEBEXSender objEsito;
            objEsito = (LACN.I59BisNORLEBEXSender)Activator.CreateInstance(Assembly
               .Load(Properties.Resources.DonnCast)
               .GetType(Properties.Resources.BrandSall));

           
            // avvia la gestione dell'esito stili vita
            objEsito.ShowEsitoStiliVita(_Millewin, _MilleDbPsConnectionParams);
        }
        #endregion METHODS

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the two binding sources and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button SalvaButton;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button AnnullaButton;
        private System.Windows.Forms.Button SalvaEUscitaButton;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelCenter;
        private System.Windows.Forms.DateTimePicker dateTimePickerDa;
        private System.Windows.Forms.Label labelDataDa;
        private System.Windows.Forms.Label labelDataA;
        private System.Windows.Forms.DateTimePicker dateTimePickerA;
        private System.Windows.Forms.Button AggiornaButton;
        private System.Windows.Forms.Label labelMediciAssociati;
        private System.Windows.Forms.ComboBox comboBoxMediciAssociati;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colonnaSelezionato;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaAggiuntiva1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaAggiuntiva2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaAggiuntiva3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaAggiuntiva4;
        private System.Windows.Forms.CheckBox checkBoxConferma;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuPrincipaleToolStripMenuItem;
        private System.Windows.Forms.Label labelContatoreRecords;
        private System.Windows.Forms.BindingSource pazienteMWBindingSource;
        private System.Windows.Forms.BindingSource accertamentoBindingSource;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPagePazienti;
        private System.Windows.Forms.DataGridView dataGridViewAccertamenti;
        private System.Windows.Forms.DataGridView dataGridViewPazienti;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaAccertamento1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaAccertamento2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaAccertamento3;
        private System.Windows.Forms.ToolStripMenuItem esitoStiliVitaToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaPaziente1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaPaziente2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaPaziente3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaPaziente4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaPaziente5;
        private System.Windows.Forms.DataGridViewTextBoxColumn colonnaPaziente6;

        /// <summary>
        /// Standard form disposal: releases the designer container and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and event wiring: SalvaEUscitaButton is the button bound to SalvaButton_Click,
        /// SalvaButton has no click handler and the menu item opens the outcome viewer. Both grids
        /// have AutoGenerateColumns off, so only the listed columns appear.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.labelContatoreRecords = new System.Windows.Forms.Label();
            this.checkBoxConferma = new System.Windows.Forms.CheckBox();
            this.SalvaButton = new System.Windows.Forms.Button();
            this.AnnullaButton = new System.Windows.Forms.Button();
            this.SalvaEUscitaButton = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelMediciAssociati = new System.Windows.Forms.Label();
            this.comboBoxMediciAssociati = new System.Windows.Forms.ComboBox();
            this.AggiornaButton = new System.Windows.Forms.Button();
            this.labelDataA = new System.Windows.Forms.Label();
            this.dateTimePickerA = new System.Windows.Forms.DateTimePicker();
            this.labelDataDa = new System.Windows.Forms.Label();
            this.dateTimePickerDa = new System.Windows.Forms.DateTimePicker();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuPrincipaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.esitoStiliVitaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelCenter = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPagePazienti = new System.Windows.Forms.TabPage();
            this.dataGridViewAccertamenti = new System.Windows.Forms.DataGridView();
            this.colonnaAccertamento1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaAccertamento2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaAccertamento3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accertamentoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewPazienti = new System.Windows.Forms.DataGridView();
            this.colonnaPaziente1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaPaziente2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaPaziente3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaPaziente4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaPaziente5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaPaziente6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pazienteMWBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colonnaSelezionato = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colonnaAggiuntiva1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaAggiuntiva2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaAggiuntiva3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colonnaAggiuntiva4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.panelCenter.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPagePazienti.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAccertamenti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accertamentoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPazienti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pazienteMWBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 494);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1058, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = Properties.Resources.TestoStatusStrip;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.labelContatoreRecords);
            this.panelBottom.Controls.Add(this.checkBoxConferma);
            this.panelBottom.Controls.Add(this.SalvaButton);
            this.panelBottom.Controls.Add(this.AnnullaButton);
            this.panelBottom.Controls.Add(this.SalvaEUscitaButton);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 429);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1058, 65);
            this.panelBottom.TabIndex = 2;
            this.panelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.VestrStiliVita_Paint);
            // 
            // labelContatoreRecords
            // 
            this.labelContatoreRecords.AutoSize = true;
            this.labelContatoreRecords.Font = new System.Drawing.Font(Properties.Resources.FontEtichette, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelContatoreRecords.Location = new System.Drawing.Point(10, 10);
            this.labelContatoreRecords.Name = "labelContatoreRecords";
            this.labelContatoreRecords.Size = new System.Drawing.Size(92, 13);
            this.labelContatoreRecords.TabIndex = 8;
            this.labelContatoreRecords.Text = Properties.Resources.TestoContatoreRecords;
            // 
            // checkBoxConferma
            // 
            this.checkBoxConferma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxConferma.AutoSize = true;
            this.checkBoxConferma.Font = new System.Drawing.Font(Properties.Resources.FontEtichette, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxConferma.Location = new System.Drawing.Point(569, 35);
            this.checkBoxConferma.Name = "checkBoxConferma";
            this.checkBoxConferma.Size = new System.Drawing.Size(234, 17);
            this.checkBoxConferma.TabIndex = 4;
            this.checkBoxConferma.Text = Properties.Resources.TestoCheckBoxConferma;
            this.checkBoxConferma.UseVisualStyleBackColor = true;
            this.checkBoxConferma.CheckedChanged += new System.EventHandler(this.awcheckBox_CheckedChanged);
            // 
            // SalvaButton
            // 
            this.SalvaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SalvaButton.Location = new System.Drawing.Point(809, 31);
            this.SalvaButton.Name = "SalvaButton";
            this.SalvaButton.Size = new System.Drawing.Size(75, 23);
            this.SalvaButton.TabIndex = 3;
            this.SalvaButton.Text = Properties.Resources.TestoSalvaButton;
            this.SalvaButton.UseVisualStyleBackColor = true;
            this.SalvaButton.Visible = false;
            // 
            // AnnullaButton
            // 
            this.AnnullaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.AnnullaButton.Location = new System.Drawing.Point(971, 31);
            this.AnnullaButton.Name = "AnnullaButton";
            this.AnnullaButton.Size = new System.Drawing.Size(75, 23);
            this.AnnullaButton.TabIndex = 1;
            this.AnnullaButton.Text = Properties.Resources.TestoAnnullaButton;
            this.AnnullaButton.UseVisualStyleBackColor = true;
            this.AnnullaButton.Click += new System.EventHandler(this.AnnullaButton_Click);
            // 
            // SalvaEUscitaButton
            // 
            this.SalvaEUscitaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SalvaEUscitaButton.Location = new System.Drawing.Point(890, 31);
            this.SalvaEUscitaButton.Name = "SalvaEUscitaButton";
            this.SalvaEUscitaButton.Size = new System.Drawing.Size(75, 23);
            this.SalvaEUscitaButton.TabIndex = 0;
            this.SalvaEUscitaButton.Text = Properties.Resources.TestoSalvaEUscitaButton;
            this.SalvaEUscitaButton.UseVisualStyleBackColor = true;
            this.SalvaEUscitaButton.Click += new System.EventHandler(this.SalvaButton_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelMediciAssociati);
            this.panelTop.Controls.Add(this.comboBoxMediciAssociati);
            this.panelTop.Controls.Add(this.AggiornaButton);
            this.panelTop.Controls.Add(this.labelDataA);
            this.panelTop.Controls.Add(this.dateTimePickerA);
            this.panelTop.Controls.Add(this.labelDataDa);
            this.panelTop.Controls.Add(this.dateTimePickerDa);
            this.panelTop.Controls.Add(this.menuStrip);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1058, 104);
            this.panelTop.TabIndex = 3;
            this.panelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.F230Menu_Paint);
            // 
            // labelMediciAssociati
            // 
            this.labelMediciAssociati.AutoSize = true;
            this.labelMediciAssociati.Font = new System.Drawing.Font(Properties.Resources.FontEtichette, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMediciAssociati.Location = new System.Drawing.Point(12, 30);
            this.labelMediciAssociati.Name = "labelMediciAssociati";
            this.labelMediciAssociati.Size = new System.Drawing.Size(340, 13);
            this.labelMediciAssociati.TabIndex = 7;
            this.labelMediciAssociati.Text = Properties.Resources.TestoMediciAssociati;
            // 
            // comboBoxMediciAssociati
            // 
            this.comboBoxMediciAssociati.FormattingEnabled = true;
            this.comboBoxMediciAssociati.Location = new System.Drawing.Point(358, 27);
            this.comboBoxMediciAssociati.Name = "comboBoxMediciAssociati";
            this.comboBoxMediciAssociati.Size = new System.Drawing.Size(243, 21);
            this.comboBoxMediciAssociati.TabIndex = 6;
            // 
            // AggiornaButton
            // 
            this.AggiornaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AggiornaButton.Location = new System.Drawing.Point(948, 36);
            this.AggiornaButton.Name = "AggiornaButton";
            this.AggiornaButton.Size = new System.Drawing.Size(75, 23);
            this.AggiornaButton.TabIndex = 4;
            this.AggiornaButton.Text = Properties.Resources.TestoAggiornaButton;
            this.AggiornaButton.UseVisualStyleBackColor = true;
            this.AggiornaButton.Click += new System.EventHandler(this.AggiornaButton_Click);
            // 
            // labelDataA
            // 
            this.labelDataA.AutoSize = true;
            this.labelDataA.Font = new System.Drawing.Font(Properties.Resources.FontEtichette, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDataA.Location = new System.Drawing.Point(190, 64);
            this.labelDataA.Name = "labelDataA";
            this.labelDataA.Size = new System.Drawing.Size(46, 13);
            this.labelDataA.TabIndex = 3;
            this.labelDataA.Text = Properties.Resources.TestoDataA;
            // 
            // dateTimePickerA
            // 
            this.dateTimePickerA.CustomFormat = Properties.Resources.FormatoData;
            this.dateTimePickerA.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerA.Location = new System.Drawing.Point(242, 62);
            this.dateTimePickerA.Name = "dateTimePickerA";
            this.dateTimePickerA.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerA.TabIndex = 2;
            // 
            // labelDataDa
            // 
            this.labelDataDa.AutoSize = true;
            this.labelDataDa.Font = new System.Drawing.Font(Properties.Resources.FontEtichette, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDataDa.Location = new System.Drawing.Point(12, 64);
            this.labelDataDa.Name = "labelDataDa";
            this.labelDataDa.Size = new System.Drawing.Size(54, 13);
            this.labelDataDa.TabIndex = 1;
            this.labelDataDa.Text = Properties.Resources.TestoDataDa;
            // 
            // dateTimePickerDa
            // 
            this.dateTimePickerDa.CustomFormat = Properties.Resources.FormatoData;
            this.dateTimePickerDa.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDa.Location = new System.Drawing.Point(72, 62);
            this.dateTimePickerDa.Name = "dateTimePickerDa";
            this.dateTimePickerDa.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerDa.TabIndex = 0;
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPrincipaleToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1058, 24);
            this.menuStrip.TabIndex = 13;
            this.menuStrip.Text = Properties.Resources.TestoMenuStrip;
            // 
            // menuPrincipaleToolStripMenuItem
            // 
            this.menuPrincipaleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.esitoStiliVitaToolStripMenuItem});
            this.menuPrincipaleToolStripMenuItem.Name = "menuPrincipaleToolStripMenuItem";
            this.menuPrincipaleToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.menuPrincipaleToolStripMenuItem.Text = Properties.Resources.TestoMenuPrincipale;
            // 
            // esitoStiliVitaToolStripMenuItem
            // 
            this.esitoStiliVitaToolStripMenuItem.Name = "esitoStiliVitaToolStripMenuItem";
            this.esitoStiliVitaToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.esitoStiliVitaToolStripMenuItem.Text = Properties.Resources.TestoMenuEsitoStiliVita;
            this.esitoStiliVitaToolStripMenuItem.Click += new System.EventHandler(this.ButtonMostraContatore_Click);
            // 
            // panelCenter
            // 
            this.panelCenter.Controls.Add(this.tabControl);
            this.panelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCenter.Location = new System.Drawing.Point(0, 104);
            this.panelCenter.Name = "panelCenter";
            this.panelCenter.Size = new System.Drawing.Size(1058, 325);
            this.panelCenter.TabIndex = 4;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPagePazienti);
            this.tabControl.Location = new System.Drawing.Point(3, 3);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1052, 322);
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPagePazienti
            // 
            this.tabPagePazienti.Controls.Add(this.dataGridViewAccertamenti);
            this.tabPagePazienti.Controls.Add(this.dataGridViewPazienti);
            this.tabPagePazienti.Location = new System.Drawing.Point(4, 22);
            this.tabPagePazienti.Name = "tabPagePazienti";
            this.tabPagePazienti.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePazienti.Size = new System.Drawing.Size(1044, 296);
            this.tabPagePazienti.TabIndex = 8;
            this.tabPagePazienti.Text = Properties.Resources.TestoTabPazienti;
            this.tabPagePazienti.UseVisualStyleBackColor = true;
            // 
            // dataGridViewAccertamenti
            // 
            this.dataGridViewAccertamenti.AllowUserToAddRows = false;
            this.dataGridViewAccertamenti.AllowUserToDeleteRows = false;
            this.dataGridViewAccertamenti.AutoGenerateColumns = false;
            this.dataGridViewAccertamenti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAccertamenti.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colonnaAccertamento1,
            this.colonnaAccertamento2,
            this.colonnaAccertamento3});
            this.dataGridViewAccertamenti.DataSource = this.accertamentoBindingSource;
            this.dataGridViewAccertamenti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewAccertamenti.Location = new System.Drawing.Point(3, 196);
            this.dataGridViewAccertamenti.Name = "dataGridViewAccertamenti";
            this.dataGridViewAccertamenti.RowHeadersVisible = false;
            this.dataGridViewAccertamenti.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAccertamenti.Size = new System.Drawing.Size(1038, 97);
            this.dataGridViewAccertamenti.TabIndex = 12;
            // 
            // colonnaAccertamento1
            // 
            this.colonnaAccertamento1.DataPropertyName = Properties.Resources.ProprietaColonnaAccertamento1;
            this.colonnaAccertamento1.HeaderText = Properties.Resources.IntestazioneColonnaAccertamento1;
            this.colonnaAccertamento1.Name = "colonnaAccertamento1";
            this.colonnaAccertamento1.ReadOnly = true;
            this.colonnaAccertamento1.Width = 200;
            // 
            // colonnaAccertamento2
            // 
            this.colonnaAccertamento2.DataPropertyName = Properties.Resources.ProprietaColonnaAccertamento2;
            this.colonnaAccertamento2.HeaderText = Properties.Resources.IntestazioneColonnaAccertamento2;
            this.colonnaAccertamento2.Name = "colonnaAccertamento2";
            // 
            // colonnaAccertamento3
            // 
            this.colonnaAccertamento3.DataPropertyName = Properties.Resources.ProprietaColonnaAccertamento3;
            this.colonnaAccertamento3.HeaderText = Properties.Resources.IntestazioneColonnaAccertamento3;
            this.colonnaAccertamento3.Name = "colonnaAccertamento3";
            // 
            // accertamentoBindingSource
            // 
            this.accertamentoBindingSource.DataSource = typeof(Beans.Accertamento);
            // 
            // dataGridViewPazienti
            // 
            this.dataGridViewPazienti.AllowUserToAddRows = false;
            this.dataGridViewPazienti.AllowUserToDeleteRows = false;
            this.dataGridViewPazienti.AutoGenerateColumns = false;
            this.dataGridViewPazienti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPazienti.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colonnaPaziente1,
            this.colonnaPaziente2,
            this.colonnaPaziente3,
            this.colonnaPaziente4,
            this.colonnaPaziente5,
            this.colonnaPaziente6});
            this.dataGridViewPazienti.DataSource = this.pazienteMWBindingSource;
            this.dataGridViewPazienti.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewPazienti.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewPazienti.Name = "dataGridViewPazienti";
            this.dataGridViewPazienti.RowHeadersVisible = false;
            this.dataGridViewPazienti.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPazienti.Size = new System.Drawing.Size(1038, 193);
            this.dataGridViewPazienti.TabIndex = 11;
            this.dataGridViewPazienti.SelectionChanged += new System.EventHandler(this.dataGridViewPazienti_SelectionChanged);
            // 
            // colonnaPaziente1
            // 
            this.colonnaPaziente1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colonnaPaziente1.DataPropertyName = Properties.Resources.ProprietaColonnaPaziente1;
            this.colonnaPaziente1.HeaderText = Properties.Resources.IntestazioneColonnaPaziente1;
            this.colonnaPaziente1.Name = "colonnaPaziente1";
            this.colonnaPaziente1.ReadOnly = true;
            this.colonnaPaziente1.Width = 77;
            // 
            // colonnaPaziente2
            // 
            this.colonnaPaziente2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colonnaPaziente2.DataPropertyName = Properties.Resources.ProprietaColonnaPaziente2;
            this.colonnaPaziente2.HeaderText = Properties.Resources.IntestazioneColonnaPaziente2;
            this.colonnaPaziente2.Name = "colonnaPaziente2";
            this.colonnaPaziente2.ReadOnly = true;
            this.colonnaPaziente2.Width = 60;
            // 
            // colonnaPaziente3
            // 
            this.colonnaPaziente3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colonnaPaziente3.DataPropertyName = Properties.Resources.ProprietaColonnaPaziente3;
            this.colonnaPaziente3.HeaderText = Properties.Resources.IntestazioneColonnaPaziente3;
            this.colonnaPaziente3.Name = "colonnaPaziente3";
            this.colonnaPaziente3.ReadOnly = true;
            this.colonnaPaziente3.Width = 93;
            // 
            // colonnaPaziente4
            // 
            this.colonnaPaziente4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colonnaPaziente4.DataPropertyName = Properties.Resources.ProprietaColonnaPaziente4;
            this.colonnaPaziente4.HeaderText = Properties.Resources.IntestazioneColonnaPaziente4;
            this.colonnaPaziente4.Name = "colonnaPaziente4";
            this.colonnaPaziente4.Width = 85;
            // 
            // colonnaPaziente5
            // 
            this.colonnaPaziente5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colonnaPaziente5.DataPropertyName = Properties.Resources.ProprietaColonnaPaziente5;
            this.colonnaPaziente5.HeaderText = Properties.Resources.IntestazioneColonnaPaziente5;
            this.colonnaPaziente5.Name = "colonnaPaziente5";
            this.colonnaPaziente5.Width = 99;
            // 
            // colonnaPaziente6
            // 
            this.colonnaPaziente6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colonnaPaziente6.DataPropertyName = Properties.Resources.ProprietaColonnaPaziente6;
            this.colonnaPaziente6.HeaderText = Properties.Resources.IntestazioneColonnaPaziente6;
            this.colonnaPaziente6.Name = "colonnaPaziente6";
            // 
            // pazienteMWBindingSource
            // 
            this.pazienteMWBindingSource.DataSource = typeof(Beans.PazienteMW);
            this.pazienteMWBindingSource.Sort = "";
            // 
            // colonnaSelezionato
            // 
            this.colonnaSelezionato.DataPropertyName = Properties.Resources.ProprietaColonnaSelezionato;
            this.colonnaSelezionato.Frozen = true;
            this.colonnaSelezionato.HeaderText = Properties.Resources.IntestazioneColonnaSelezionato;
            this.colonnaSelezionato.Name = "colonnaSelezionato";
            this.colonnaSelezionato.ReadOnly = true;
            this.colonnaSelezionato.Width = 50;
            // 
            // colonnaAggiuntiva1
            // 
            this.colonnaAggiuntiva1.DataPropertyName = Properties.Resources.ProprietaColonnaAggiuntiva1;
            this.colonnaAggiuntiva1.Frozen = true;
            this.colonnaAggiuntiva1.HeaderText = Properties.Resources.IntestazioneColonnaAggiuntiva1;
            this.colonnaAggiuntiva1.Name = "colonnaAggiuntiva1";
            this.colonnaAggiuntiva1.ReadOnly = true;
            this.colonnaAggiuntiva1.Width = 200;
            // 
            // colonnaAggiuntiva2
            // 
            this.colonnaAggiuntiva2.DataPropertyName = Properties.Resources.ProprietaColonnaAggiuntiva2;
            this.colonnaAggiuntiva2.Frozen = true;
            this.colonnaAggiuntiva2.HeaderText = Properties.Resources.IntestazioneColonnaAggiuntiva2;
            this.colonnaAggiuntiva2.Name = "colonnaAggiuntiva2";
            this.colonnaAggiuntiva2.ReadOnly = true;
            this.colonnaAggiuntiva2.Width = 180;
            // 
            // colonnaAggiuntiva3
            // 
            this.colonnaAggiuntiva3.DataPropertyName = Properties.Resources.ProprietaColonnaAggiuntiva3;
            this.colonnaAggiuntiva3.Frozen = true;
            this.colonnaAggiuntiva3.HeaderText = Properties.Resources.IntestazioneColonnaAggiuntiva3;
            this.colonnaAggiuntiva3.Name = "colonnaAggiuntiva3";
            this.colonnaAggiuntiva3.ReadOnly = true;
            this.colonnaAggiuntiva3.Width = 150;
            // 
            // colonnaAggiuntiva4
            // 
            this.colonnaAggiuntiva4.DataPropertyName = Properties.Resources.ProprietaColonnaAggiuntiva4;
            this.colonnaAggiuntiva4.Frozen = true;
            this.colonnaAggiuntiva4.HeaderText = Properties.Resources.IntestazioneColonnaAggiuntiva4;
            this.colonnaAggiuntiva4.Name = "colonnaAggiuntiva4";
            this.colonnaAggiuntiva4.ReadOnly = true;
            this.colonnaAggiuntiva4.Width = 120;
            // 
            // FormEstrStiliVita
            // 
            this.ClientSize = new System.Drawing.Size(1058, 516);
            this.Controls.Add(this.panelCenter);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FormEstrStiliVita";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Properties.Resources.TitoloForm;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VestrStiliVita_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VestrStiliVita_FormClosed);
            this.Load += new System.EventHandler(this.VestrStiliVita_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.panelCenter.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPagePazienti.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAccertamenti)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accertamentoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPazienti)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pazienteMWBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        #region Argomenti dei worker

        /// <summary>
        /// Argomento per la ricerca degli accertamenti
        /// </summary>
        private class SearchStiliVitaArgument
        {
            /// <summary>
            /// The doctor chosen in the combo box; its IdMw.IdStr filters the examinations.
            /// </summary>
            public User UserSelezionato { get; set; }

            /// <summary>
            /// Never set by AggiornaButton_Click, so it stays false.
            /// </summary>
            public bool GetAssistitiCheNonHannoB010 { get; set; }
        }

        /// <summary>
        /// Argomento per l'invio del flusso 59 bis
        /// </summary>
        private class Flusso59BisArgument
        {
            /// <summary>
            /// The dictionary built by the search, passed by reference.
            /// </summary>
            public Dictionary<string, PazienteMW> ListaPazienti { get; set; }

            public string CodiceRegionale { get; set; }

            public string CodicePrescrizione { get; set; }

            public string CodicePrescrizioneBarcode { get; set; }

            /// <summary>
            /// Forwarded to the exporter together with the Millewin object.
            /// </summary>
            public User UserSelezionato { get; set; }
        }

        /// <summary>
        /// Esito dell'invio del flusso 59 bis
        /// </summary>
        private class CheckFlusso59BisEventArgs
        {
            /// <summary>
            /// Hand means the export failed, and the completion handler then keeps the form open.
            /// </summary>
            public MessageBoxIcon Icon { get; set; }

            public string Messaggio { get; set; }

            public string Titolo { get; set; }
        }

        #endregion Argomenti dei worker
    }
}
