/*
 * Imports XML files dropped into a per-doctor download folder (vaccinations, lab reports and
 * patient registry entries) into staging tables and then into the clinical database, and exposes a
 * pending-work status to the host application. A file watcher starts TransposeAll, which claims
 * files through the static lockedFiles map and parses them into per-patient queues. IdentifyAll
 * matches each patient against the database and stages rows with a status. AcquireAll then
 * imports, rejects or expires those rows and records outcomes in imp_4_reports. Start must run
 * first, because it sets the folder, doctors and regional options every later step reads; static
 * status fields are shared by all instances, one per doctor.
 */
using Beans;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleMessage;
using MilleMessageCom;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using static GestioneAllegatiCom.Importer;
using Utility;


namespace MilleImporter
{
    /// <summary>
    /// Exposed to COM under the ProgId TITLE with no generated class interface, so COM clients
    /// reach the object only through IMilleImporter.
    /// </summary>
    [ComVisible(true)]
    [ProgId(TITLE)]
    [ClassInterface(ClassInterfaceType.None)]


    public class MilleImporter : IMilleImporter
    {
        #region Inizio costanti
        /// <summary>
        /// TITLE serves as the COM ProgId, as the logger name passed to DaoTools and as the caption
        /// of the fallback message box.
        /// </summary>
        internal const string TITLE = "MilleImporter";
        /// <summary>
        /// Returned unchanged by GetVersion.
        /// </summary>
        private const string VERSION = "1.0.0.0";

        /// <summary>
        /// The NOTA_STATUS_* texts are the user-facing notes stored with each outcome in
        /// imp_4_reports; the "non ancora" variants go with SOSPESO rows that may still be imported
        /// later, the plain variants with SCARTATO rows or final outcomes.
        /// </summary>
        private const string NOTA_STATUS_PAZIENTE_NON_PRESENTE_IN_ANAGRAFICA = "Paziente non presente in anagrafica";
        private const string NOTA_STATUS_PAZIENTE_NON_ANCORA_PRESENTE_IN_ANAGRAFICA = "Paziente non ancora presente in anagrafica";
        private const string NOTA_STATUS_FARMACO_NON_PRESENTE_NEL_PRONTUARIO = "Vaccino non presente nel prontuario";
        private const string NOTA_STATUS_FARMACO_NON_ANCORA_PRESENTE_NEL_PRONTUARIO = "Vaccino non ancora presente nel prontuario";
        private const string NOTA_STATUS_REFERTO_NON_PRESENTE_NEL_CATALOGO = "Referto non presente nel catalogo";
        private const string NOTA_STATUS_REFERTO_NON_ANCORA_PRESENTE_NEL_CATALOGO = "Referto non ancora presente nel catalogo";
        /// <summary>
        /// Paired with RIFIUTATO when AcquireRow finds a report rejected by the user.
        /// </summary>
        private const string NOTA_STATUS_REFERTO_RIFIUTATO = "Referto scartato dall'utente";
        /// <summary>
        /// Stored on the report of every row staged as DA_APPROVARE, both when it is inserted and
        /// when an existing row moves to DA_APPROVARE.
        /// </summary>
        private const string NOTA_STATUS_REFERTO_DA_APPROVARE = "Referto in attesa di approvazione dall'utente";
        /// <summary>
        /// Applied by AddTo_IMP_4_REPORTS when an AGGIORNATO outcome carries the same resource
        /// digest as a report already ACQUISITO, AGGIORNATO or INVARIATO, turning it into
        /// INVARIATO.
        /// </summary>
        private const string NOTA_STATUS_PRESENTI_DATI_IDENTICI = "Stessi dati già presenti in cartella";
        /// <summary>
        /// Used only when PreservaRisorseInseriteManualmente is on and the stored vaccination has
        /// no import timestamp.
        /// </summary>
        private const string NOTA_STATUS_PRESENTI_DATI_INSERITI_MANUALMENTE = "Trovati in cartella dati inseriti manualmente";
        /// <summary>
        /// Used when the stored record's import timestamp is later than the incoming resource's, so
        /// newer data is already in the record.
        /// </summary>
        private const string NOTA_STATUS_PRESENTI_DATI_PIU_AGGIORNATI = "Dati più aggiornati presenti in cartella";
        /// <summary>
        /// Paired with DA_NOTIFICARE_NO_PAZIENTE when the adapter insert in AcquireRow reports
        /// failure.
        /// </summary>
        private const string NOTA_STATUS_FALLITO_INSERIMENTO = "Dati non riconosciuti";
        private const string NOTA_STATUS_INSERITO_NUOVO_REFERTO = "Inserito nuovo referto";
        private const string NOTA_STATUS_INSERITA_NUOVA_VACCINAZIONE = "Inserita nuova vaccinazione";
        private const string NOTA_STATUS_AGGIORNATO_REFERTO = "Aggiornato referto già presente in cartella";
        private const string NOTA_STATUS_AGGIORNATA_VACCINAZIONE = "Aggiornata vaccinazione già presente in cartella";

        /// <summary>
        /// Has two roles: the suspension days used when the regional option is missing or not
        /// numeric, and the 30-character surname limit applied in
        /// IdentifyPatientByCfOrCognomeAndNome.
        /// </summary>
        private const int DEFAULT_RESOURCES_EXPIRING_DAYS = 30;
        /// <summary>
        /// Default in milliseconds for the periodic AcquireAll timer, and also the timeout given to
        /// every RestCaller call.
        /// </summary>
        private const int TIMER_INTERVAL_BETWEEN_AQUISITION_CHECKS = 5000;

        /// <summary>
        /// Seven fractional-second digits, i.e. 100-nanosecond ticks; timestamps written to and
        /// read from the staging tables must use exactly this pattern because AcquireRow reads them
        /// back with ParseExact.
        /// </summary>
        private const string DATE_TIMESTAMP_MICROSECONDS = "yyyy-MM-dd HH:mm:ss.fffffff";
        #endregion Fine costanti


        #region Inizio proprietà
        // variabile che tiene traccia di eventuale processo in coda alla funzione Transpose()
        private readonly CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// Set by Start from the connected user's id; its region code selects every regional option
        /// and its id is stamped as Userid on each transposed bean.
        /// </summary>
        public IUser UtenteConnesso { get; set; }
        /// <summary>
        /// The doctor whose patients are matched; its tax code names the download subfolder and
        /// filters every staging query and report lookup.
        /// </summary>
        public IUser MedicoPerIdentificazioneAssistito { get; set; }
        /// <summary>
        /// The doctor plus associates, used by the second identification query and passed to
        /// GetVaccino when the vaccination record is built.
        /// </summary>
        public List<IUser> MedicoEAssociantiPerIdentificazioneAssistito { get; private set; }
        public string CodiceRegione { get; set; }
        /// <summary>
        /// Machine identifier from the OPZIONI options; stamped on each vaccination and diagnostic
        /// and used by AcquireAll to count pending rows of this machine or of no machine.
        /// </summary>
        public string Mcchn_idntfctr { get; private set; }

        /// <summary>
        /// Set by SetUser and used only to open the info dialog in GetStatusOnHttp; when either
        /// credential is blank the dialog is not shown.
        /// </summary>
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Start builds it from the regional download root plus the doctor's tax code;
        /// TryDequeueFileSystem scans it and IsInsideDownloadPath checks every attachment copy or
        /// delete against it.
        /// </summary>
        public string DownloadPath { get; set; } // percorso di millewin/Temp/Download /<cf_medico>

        /// <summary>
        /// Read once in Start; a missing regional option counts as true.
        /// </summary>
        public bool PreservaRisorseInseriteManualmente { get; set; } // se true preserva i dati inseriti manualmente in millewin
        /// <summary>
        /// Consulted by GetReportRows: when true, an existing report with the same digest or the
        /// same identity fields is reused instead of inserting a new one.
        /// </summary>
        public bool AccorpaReportsDuplicati { get; set; } // se true viene mostrato 1 report solo per i referti duplicati
        /// <summary>
        /// When true, GetResourceRows looks up staged vaccinations with the same digest, so a
        /// repeat updates the staged row instead of adding another.
        /// </summary>
        public bool AccorpaVaccinazioniDuplicate { get; set; } // se true viene inseriti senza duplicati i vaccini nello stesso giorno uguali
        /// <summary>
        /// Same as the vaccination flag for reports, except for the four prescription codes
        /// excluded in GetResourceRows.
        /// </summary>
        public bool AccorpaRefertiDuplicati { get; set; } // se true viene inseriti senza duplicati i referti nello stesso giorno uguali

        /// <summary>
        /// Each lock guards one once-per-instance flag below, so only one concurrent AcquireAll
        /// pass performs the suspended-row check for that resource type.
        /// </summary>
        private readonly object _suspendedCheckLockVaccinazioni = new object();
        private readonly object _suspendedCheckLockReferti = new object();
        /// <summary>
        /// Guards _isThisIstanceProcessingFile so the shared counter is raised once when this
        /// instance starts on a file and lowered once when AcquireAll finds all work drained.
        /// </summary>
        private readonly object _processingFileLock = new object();
        internal bool _isThisIstanceProcessingFile = false;
        /// <summary>
        /// Static, so shared by every instance; RefreshStatusOnMillewin recomputes it from the
        /// three pending flags below and GetStatus returns it.
        /// </summary>
        internal static ImportStatus _status = ImportStatus.NO_ACTION;
        /// <summary>
        /// Pending flags raised while staging (TO_VIEW for vaccinations, TO_APPROVE for diagnostics
        /// and notifications) and lowered back to NO_ACTION by ShowVisioneEAcquisizione and
        /// ShowNotifications.
        /// </summary>
        internal static ImportStatus _nextStatusToShowForVaccinations = ImportStatus.NO_ACTION;
        internal static ImportStatus _nextStatusToShowForDiagnostics = ImportStatus.NO_ACTION;
        internal static ImportStatus _nextStatusToShowForNotifications = ImportStatus.NO_ACTION;
        /// <summary>
        /// Record whether the info dialog has already been shown for the current TO_VIEW or
        /// TO_APPROVE episode, so GetStatusOnHttp raises it only once per episode.
        /// </summary>
        internal static bool _isMsgIconShownForVaccinations = false;
        internal static bool _isMsgIconShownForDiagnostics = false;
        /// <summary>
        /// Changed only inside the _processingFileLock section of the instance that owns the file.
        /// </summary>
        internal static int _isAnyIstanceProcessingFile = 0; // ugual a 0 se nessuna istanza sta trattando un file, diverso da 0 se ce ne è almeno una
        /// <summary>
        /// Per-file claim table shared by all instances: 0 right after a claim, then the count of
        /// PAZIENTE nodes still to identify, and -666 for files that were skipped; while a key is
        /// present the file cannot be claimed again.
        /// </summary>
        internal static readonly ConcurrentDictionary<string, int> lockedFiles = new ConcurrentDictionary<string, int>();
        internal bool _isSuspendedCheckDoneVaccinazioni = false; // viene ripristinato false ad ogni chiamata di startOnHttp()
        internal bool _isSuspendedCheckDoneReferti = false;       // viene ripristinato false ad ogni chiamata di startOnHttp()

        /// <summary>
        /// Keyed by fileId + "_" + io_id_paziente; Transpose fills one queue per patient of a file
        /// and Identify removes it when that patient is processed.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentQueue<IResource>> transposedVaccinationsQueues = new ConcurrentDictionary<string, ConcurrentQueue<IResource>>();
        /// <summary>
        /// Same layout as the vaccination queues, holding the diagnostics of each patient of each
        /// file.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentQueue<IResource>> transposedDiagnosticsQueues = new ConcurrentDictionary<string, ConcurrentQueue<IResource>>();
        /// <summary>
        /// Patients parsed from every file, consumed by IdentifyAll in arrival order.
        /// </summary>
        private readonly ConcurrentQueue<Patient> transposedPatients = new ConcurrentQueue<Patient>();
        /// <summary>
        /// Registry patients buffered per file_id until the last patient of the file has been
        /// identified, then written by one INSERT.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentQueue<Patient>> patientsForFileQueues = new ConcurrentDictionary<string, ConcurrentQueue<Patient>>();
        /// <summary>
        /// Staging rows claimed by this instance, keyed table name + "_" + rowid; AcquireAll
        /// processes only rows it manages to add here, and AddTo_IMP_resources pre-claims rows it
        /// has just staged as SOSPESO.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> lockedDbRows = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// Maps fileId + "_" + attachment file name to the path of its copy, so an attachment
        /// referenced by several reports of the same file is copied only once.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> sessionAttachments = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Per-instance cache for GetSuspensionDays; the first value read stays for the life of the
        /// instance.
        /// </summary>
        private int? _doNotUse_GiorniSospensioneVaccinazioni = null;
        private int? _doNotUse_GiorniSospensioneReferti = null;
        /// <summary>
        /// Static data manager used to push status refreshes and completed reports to the host;
        /// Start assigns it only while it is still null.
        /// </summary>
        internal static IMillewin _dataManager;
        #endregion Fine proprietà


        #region Inizio metodi
        // 1° punto di inizio se parte da client
        public static void InitOnHttp(IUser utenteConnesso)
        {
            // Ogni chiamata usa la propria istanza di MilleImporter
            foreach (IUser medico in utenteConnesso.GetMedicoEAssocianti())
            {
                // Each doctor of the group gets a separate instance, so per-instance queues and
                // flags stay apart while the static status fields and lockedFiles are shared.
                MilleImporter millleImporter = new MilleImporter();
                millleImporter.StartOnHttp(utenteConnesso.IdMw.IdStr, medico.CodiceFiscale);
            }
        }

        // 2° punto di inizio sia se parte da server che da client
        public void StartOnHttp(string idUtenteConnesso, string cfMedicoPerIdentificazioneAssistito)
        {
            try
            {
                RGRegoleFuncProt rgrcEvent;
                string beanEvent;
                // Packs both ids into a JSON parameter of a MILLE_IMPORTER_START rule event and
                // posts it to the local service through RestCaller; any error is logged and
                // rethrown to the caller.
                rgrcEvent = new RGRegoleFuncProt("MILLE_IMPORTER_START", true);

                JObject jParam = new JObject
                {
                    ["idUtenteConnesso"] = idUtenteConnesso,
                    ["cfMedicoPerIdentificazioneAssistito"] = cfMedicoPerIdentificazioneAssistito
                };

                rgrcEvent.AddParamByRef(jParam.ToString());
                beanEvent = JsonConvert.SerializeObject(rgrcEvent);
                // The 5000 ms default acquisition interval doubles as the HTTP timeout of this
                // call.
                RestCaller(beanEvent, TIMER_INTERVAL_BETWEEN_AQUISITION_CHECKS);

            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the instance up and begins processing: resolves the connected user and the doctor
        /// with associates, reads the regional options, creates the doctor's download folder,
        /// attaches the watcher and launches one pass of each stage. Options are read once here, so
        /// a later change takes effect only in a new instance. An optional timer then reruns
        /// AcquireAll periodically; any failure is logged and rethrown.
        /// </summary>
        public void Start(string idUtenteConnesso, string cfMedicoPerIdentificazioneAssistito, IMillewin dataManager = null)
        {
            try
            {
                // Inizializzazione del parametro
                UtenteConnesso = idUtenteConnesso.GetUserFromId();
                // The doctor is resolved from the tax code; the download folder and every staging
                // query depend on its tax code, so a failed lookup stops Start.
                MedicoPerIdentificazioneAssistito = cfMedicoPerIdentificazioneAssistito.GetUserFromCF();
                MedicoEAssociantiPerIdentificazioneAssistito = MedicoPerIdentificazioneAssistito.GetMedicoEAssocianti();
                CodiceRegione = UtenteConnesso?.CodiceRegione;
                Mcchn_idntfctr = GetMcchnIdntfctr();
                // Assigned only while null and static, so the first non-null data manager passed
                // sticks and later instances reuse it.
                if (_dataManager == null)
                {
                    _dataManager = dataManager;
                }
                // One folder per doctor: the regional download root (or the host's Temp\Download)
                // plus the doctor's tax code.
                DownloadPath = Path.Combine(GetDownloadPath(CodiceRegione), MedicoPerIdentificazioneAssistito.CodiceFiscale);
                // These options are per region and are read once; their effects are described on
                // the properties.
                PreservaRisorseInseriteManualmente = IsToPreserveManuallyEnteredResource(CodiceRegione);
                AccorpaReportsDuplicati = IsToMergeDuplicateReport(CodiceRegione);
                AccorpaVaccinazioniDuplicate = ResourceType.VACCINAZIONE.IsToMergeDuplicateResource(CodiceRegione);
                AccorpaRefertiDuplicati = ResourceType.REFERTO.IsToMergeDuplicateResource(CodiceRegione);

                // Creazione (se non ancora esiste) della cartella su cui "agganciare" il watcher
                Directory.CreateDirectory(DownloadPath);

                // Avvio monitoraggio della cartella
                StartWatcher(DownloadPath);
                // Attività da svolgere (si innesca automaticamente nel caso in cui ne abbiano bisogno)
                Task.Factory.StartNew(TransposeAll);
                // The three stages run on pool threads; each drains its source and returns, and
                // each stage re-triggers the next, so launching all three here also picks up files
                // and staged rows left from earlier runs.
                Task.Factory.StartNew(IdentifyAll);
                Task.Factory.StartNew(AcquireAll);

                // Controllo periodico per loaded_once. Da continuare a fare fino a quando ci sono ancora file da trattare perché entrambi i check di acquisizione lanciati sono a vuoto (file di referti in arrivo)
                var timerInterval = GetTimerInterval("MILLE_IMPORTER_timer_acquisizione_referti_approvati", TIMER_INTERVAL_BETWEEN_AQUISITION_CHECKS, CodiceRegione);
                // An interval of zero or less disables the periodic pass; with AutoReset each tick
                // starts another AcquireAll, which picks up rows whose status changed meanwhile,
                // such as DA_ACQUISIRE or RIFIUTATO, every 5000 ms by default.
                if (timerInterval > 0)
                {
                    System.Timers.Timer timer = new System.Timers.Timer {
                        Interval = timerInterval
                    };
                    timer.Elapsed += (_, e) =>
                    {
                        Task.Factory.StartNew(AcquireAll);
                    };
                    timer.AutoReset = true;
                    timer.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Counts pending rows, asks the user what to open and forwards the choice as a
        /// MILLE_IMPORTER_SHOW_REPORT event; a type whose import is off contributes zero to its
        /// count.
        /// </summary>
        public void ShowReportOnHttp(string cfUtenteConnesso)
        {
            // Pending work means DA_APPROVARE or IN_ELABORAZIONE for reports and registry rows,
            // and DA_NOTIFICARE_NO_PAZIENTE for notifications.
            int totaleReferti = ResourceType.REFERTO.IsImportActive(CodiceRegione) ? GetRowsCountWhere($"where status in ('{ResourceStatus.DA_APPROVARE}', '{ResourceStatus.IN_ELABORAZIONE}')", "imp_diagnostics") : 0;
            int totaleAnagrafiche = ResourceType.ANAGRAFICA.IsImportActive(CodiceRegione) ? GetRowsCountWhere($"where status in ('{ResourceStatus.DA_APPROVARE}', '{ResourceStatus.IN_ELABORAZIONE}')", "imp_patients") : 0;
            int totaleNotifiche = ResourceType.REFERTO.IsImportActive(CodiceRegione) ? GetRowsCountWhere($"where status in ('{ResourceStatus.DA_NOTIFICARE_NO_PAZIENTE}')", "imp_diagnostics") : 0;
            // Example: 2 reports, 0 registry rows and 1 notification give a total of 3, so the
            // dialog offers the data window, the report of acquired data and the notifications.
            bool datiDaAcquisire = (totaleReferti + totaleAnagrafiche + totaleNotifiche) > 0;
            string messaggio = !datiDaAcquisire ? "Non hai nessun nuovo dato da acquisire." : "Hai nuovi dati da acquisire.";
            try
            {
                Dictionary<string, string> labelAndActions = new Dictionary<string, string>();
                if (datiDaAcquisire)
                {
                    // The report option is offered only when reports or registry rows are pending;
                    // with only notifications pending the data window is still offered.
                    if (totaleReferti + totaleAnagrafiche > 0)
                    {
                        labelAndActions["openDataWindow"] = "Per vedere la finestra 'Visione e acquisizione dati ricevuti'";
                        labelAndActions["openReport"] = "Per vedere il report dei dati già acquisiti";
                    }
                    else
                    {
                        labelAndActions["openDataWindow"] = "Per vedere la finestra 'Visione e acquisizione dati ricevuti'";
                    }
                    // The notifications option is added after the others, so its index follows
                    // them in the choice list.
                    if (totaleNotifiche > 0)
                    {
                        labelAndActions["openNotifications"] = "Per vedere le notifiche ricevute";
                    }
                }

                // Crea la lista di descrizioni
                List<string> descriptions = labelAndActions.Values.ToList();

                // Mostra MessageBox con opzioni
                DialogResult showDataResult = DialogResult.Cancel;
                // -1 means no choice; it stays -1 after the plain information box, leaving
                // selectedAction empty so both flags sent are false.
                int radioIndex = -1;
                if (!datiDaAcquisire)
                {
                    showDataResult = Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(messaggio,
                        "Millewin - Gestione dati scaricati",
                        MessageBoxButtons.OK, MessageBoxIcon.Information
                    );
                    // Forced to No so that, after the plain box, the event is still sent, with
                    // both flags false.
                    showDataResult = DialogResult.No;
                }
                else
                {
                    // An all-false array leaves every option optional.
                    bool[] notMandatoryRadio = new bool[descriptions.Count];
                    bool checkboxResult = false;
                    showDataResult = Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(messaggio + " Scegli:",
                        "Millewin - Gestione dati scaricati",
                        descriptions.ToArray(),  // Array di descrizioni delle opzioni radio
                        notMandatoryRadio,       // Nessun radio button obbligatorio
                        "",
                        false,                   // Nessuna checkbox per messaggi futuri
                        ref radioIndex,          // Recupera l'indice del radio button selezionato
                        ref checkboxResult       // Il risultato della checkbox non è utilizzato
                    );
                }

                // Se l'utente non ha annullato
                if (showDataResult != DialogResult.Cancel)
                {
                    string selectedAction = string.Empty;

                    // Recupera l'azione corrispondente all'opzione selezionata
                    if (radioIndex >= 0 && radioIndex < descriptions.Count)
                    {
                        string selectedDescription = string.Empty;

                        // Recupera la descrizione in base all'indice (che passi dinamicamente da TopMostMessageBox)
                        selectedDescription = descriptions[radioIndex];

                        // Recupera la chiave (azione) corrispondente dalla descrizione selezionata
                        selectedAction = labelAndActions.First(kvp => kvp.Value == selectedDescription).Key;
                    }

                    // The radio index maps to its description and the description back to its key;
                    // e.g. index 2 in the three-option case gives openNotifications, while
                    // openReport leaves both flags false, the same as no choice.
                    bool showVisioneEAcquisizione = selectedAction == "openDataWindow";

                    // Crea l'evento
                    RGRegoleFuncProt rgrcEvent = new RGRegoleFuncProt("MILLE_IMPORTER_SHOW_REPORT", true);
                        JObject jParam = new JObject
                        {
                            ["cfUtenteConnesso"] = cfUtenteConnesso,
                            ["showVisioneEAcquisizione"] = showVisioneEAcquisizione,
                            ["showNotifications"] = selectedAction == "openNotifications"
                        };

                    rgrcEvent.AddParamByRef(jParam.ToString());


                    //Bean evento
                    string beanEvent = JsonConvert.SerializeObject(rgrcEvent);

                    //Gestore dell'evento
                    RestCaller(beanEvent, TIMER_INTERVAL_BETWEEN_AQUISITION_CHECKS);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Opens the reporter window for the user through MilleReporter.GetInstance; any error is
        /// logged and rethrown.
        /// </summary>
        public static void ShowReport(string cfUtenteConnesso, IMillewin dataManager = null)
        {
            try
            {
                MilleReporter.GetInstance(cfUtenteConnesso, dataManager).Show();
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }

        }

        /// <summary>
        /// Asks the running host, through the data manager, to open the received-data window as a
        /// modal action, then clears the diagnostics flag and recomputes the status; with no host
        /// process or no data manager nothing happens.
        /// </summary>
        public static void ShowVisioneEAcquisizione(string cfUtenteConnesso, IMillewin dataManager = null)
        {
            try {
                if (IsProcessRunning("millewin") && dataManager != null)
                {
                    _ = dataManager.AddMessaggioAzioneVisualModal("messaggio_o_azione=azione",
                                                                  "id_per_mittente=apri_finestra",
                                                                  "sub_id_per_mittente=visione_acquisizione_dati_ricevuti");
                    // Clearing the flag before the refresh lets _status drop from TO_APPROVE
                    // unless notifications are still pending.
                    _nextStatusToShowForDiagnostics = ImportStatus.NO_ACTION;
                    RefreshStatusOnMillewin(dataManager);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }
        }



        /// <summary>
        /// Sends each DA_NOTIFICARE_NO_PAZIENTE report addressed to the user as a notification
        /// event carrying its HTML result, marks the row NOTIFICATO, then clears the notifications
        /// flag and refreshes the status.
        /// </summary>
        public static void ShowNotifications(string cfUtenteConnesso, IMillewin dataManager = null)
        {
            try
            {
                // Recupera i record dal DB da visualizzare e mandare in notifica (potrebbero essere più di 1)
                string cfUtenteConnessoSql = cfUtenteConnesso?.Replace("'", "''");
                // Single quotes in the tax code are doubled before it goes into the SQL literal.
                // GetRowsWhere is a lazy iterator, so Count() below runs the query once and the
                // foreach runs it again.
                var records = GetRowsWhere($"WHERE codice_fiscale_medico_destinatario = '{cfUtenteConnessoSql}' AND status in ('{ResourceStatus.DA_NOTIFICARE_NO_PAZIENTE}')", "imp_diagnostics");

                // With no rows the method only logs and returns, leaving the notifications flag as
                // it was.
                if (records.Count() == 0)
                {
                    LogInfo("Nessuna notifica da visualizzare per l'utente: " + cfUtenteConnesso);
                    return;
                }

                // One storage object serves all status updates, while each enumeration of records
                // opens its own connection inside GetRowsWhere.
                using (MilleDbStorage milledb = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    // Itera sui record e invia le notifiche
                    foreach (var record in records)
                    {
                        // Each record has its own try, so a failed send or update is logged and
                        // the loop goes on with the next record.
                        try
                        {
                            // Prepara il contenuto della notifica
                            string notifica = $@"<notifica>
                                            <html_content><![CDATA[{record["risultato_referto"]}]]></html_content>
                                            <title>Notifiche</title>
                                            <cf_utente>{cfUtenteConnesso}</cf_utente>
                                            <tipo>{ResourceStatus.DA_NOTIFICARE_NO_PAZIENTE}</tipo>
                                        </notifica>";

                            // Invia la notifica
                            string result = NorvatecNotificationHelper.NotificaEvento("MILLE_IMPORTER_SHOW_NOTIFICATION", notifica, "", 10000);
                            LogInfo("Notifica inviata per utente " + cfUtenteConnesso + ". Risultato: " + result);

                            // Aggiorna lo stato nel database a "NOTIFICATO"
                            string updateQuery = $"UPDATE imp_diagnostics " +
                                                 $"SET status = '{ResourceStatus.NOTIFICATO}' " +
                                                 $"WHERE rowid = {record["rowid"]}";
                            // Rows marked NOTIFICATO are deleted later by AcquireRow during the
                            // next AcquireAll pass.
                            milledb.SqlExecute(updateQuery);
                        }
                        catch (Exception ex)
                        {
                            LogError("Errore nell'invio della notifica per l'utente " + cfUtenteConnesso + ": " + ex.Message, ex);
                        }
                    }
                }

                // Clearing the notifications flag lets RefreshStatusOnMillewin lower the status
                // when no diagnostics are pending.
                if (IsProcessRunning("millewin") && dataManager != null)
                {
                    // Forza il refresh dello stato per evitare ulteriori notifiche
                    _nextStatusToShowForNotifications = ImportStatus.NO_ACTION;
                    RefreshStatusOnMillewin(dataManager);
                }
            }
            catch (Exception ex)
            {
                LogError("Errore generale in ShowNotifications per l'utente " + cfUtenteConnesso + ": " + ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Writes the HTML to a temp file and opens it with the shell's default handler through cmd
        /// start; a write failure propagates, while a launch failure is only written to the
        /// console.
        /// </summary>
        public static void ShowHtml(string htmlContent)
        {
            // A new GUID per call keeps previews from overwriting each other.
            string tempPath = Path.Combine(Path.GetTempPath(), $"preview_{Guid.NewGuid()}.html");
            File.WriteAllText(tempPath, htmlContent);

            // Converti in URI per un caricamento corretto su IE
            string fileUri = "file:///" + tempPath.Replace("\\", "/");

            try
            {
                Process.Start(new ProcessStartInfo("cmd", $"/c start " + fileUri)
                {
                    CreateNoWindow = true
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine("Errore nell'apertura dell'HTML: " + ex.Message);
            }
        }

        /// <summary>
        /// Asks the local service for the status code, shows the info dialog once per TO_VIEW or
        /// TO_APPROVE episode and returns the code; every failure returns NO_ACTION instead of
        /// throwing.
        /// </summary>
        public int GetStatusOnHttp()
        {
            try
            {
                RGRegoleFuncProt rgrcEvent;
                string beanEvent;
                rgrcEvent = new RGRegoleFuncProt("MILLE_IMPORTER_GET_STATUS");

                beanEvent = JsonConvert.SerializeObject(rgrcEvent);
                // RetValue is expected as a numeric string; anything else, including null, falls
                // back to NO_ACTION on the next line.
                var strStatus = JsonConvert.DeserializeObject<RGRegoleFuncProt>(RestCaller(beanEvent, TIMER_INTERVAL_BETWEEN_AQUISITION_CHECKS)).RetValue as string;
                int status = int.TryParse(strStatus, out int statusCode) ? statusCode : (int)ImportStatus.NO_ACTION;

                // Quando si è già notificata la finestra di MilleMessage si può resettare l'icona
                bool notifyStatus = false;
                // Example: NO_ACTION with no vaccinations pending resets the vaccinations flag, so
                // the next TO_VIEW shows the dialog again; a repeated TO_VIEW while the flag is
                // still set shows nothing.
                if (status == (int)ImportStatus.NO_ACTION)
                {
                    if (_nextStatusToShowForVaccinations == ImportStatus.NO_ACTION) _isMsgIconShownForVaccinations = false;
                    if (_nextStatusToShowForDiagnostics == ImportStatus.NO_ACTION) _isMsgIconShownForDiagnostics = false;
                }
                else
                {
                    if (status == (int)ImportStatus.TO_VIEW && !_isMsgIconShownForVaccinations)
                    {
                        _isMsgIconShownForVaccinations = true;
                        notifyStatus = true;
                    }
                    if (status == (int)ImportStatus.TO_APPROVE && !_isMsgIconShownForDiagnostics)
                    {
                        _isMsgIconShownForDiagnostics = true;
                        notifyStatus = true;
                    }
                }

                // The dialog needs credentials set through SetUser; a failure to show it is logged
                // and does not change the returned status.
                if (notifyStatus && !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(Password))
                {
                    try
                    {
                        MilleMessageCom.MilleMessageCom milleMessageCom = new MilleMessageCom.MilleMessageCom();
                        milleMessageCom.Init(MilleMessageType.INFO.ToString(), Username, Password, new string[] { ((ImportStatus)status).ToString() });
                        milleMessageCom.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        LogError($"Impossibile visualizzare la finestra di INFO MilleMessage: {ex.Message}", ex);
                    }
                }

                return status;
            }
            catch (Exception ex)
            {
                // Timeouts are logged at info level and other errors at error level; both return
                // NO_ACTION, so an unreachable local service reads as no pending work.
                if (ex.Message.Contains("The operation has timed out"))
                {
                    LogInfo(ex.Message, ex);
                }
                else
                {
                    LogError(ex.Message, ex);
                }
                return (int)ImportStatus.NO_ACTION;
            }
        }

        /// <summary>
        /// Returns the last value computed by RefreshStatusOnMillewin as its integer enum code.
        /// </summary>
        public static int GetStatus()
        {
            return (int)_status;
        }

        /// <summary>
        /// Richiede l'aggiornamento dello status al millewin corrente
        /// </summary>
        /// <returns></returns>
        internal static void RefreshStatusOnMillewin(IMillewin dataManager)
        {
            // Priority: TO_APPROVE if diagnostics or notifications are pending, else TO_VIEW if
            // vaccinations are, else NO_ACTION; e.g. vaccinations TO_VIEW together with
            // diagnostics TO_APPROVE yields TO_APPROVE.
            _status = (_nextStatusToShowForDiagnostics == ImportStatus.TO_APPROVE || _nextStatusToShowForNotifications == ImportStatus.TO_APPROVE)
                      ? ImportStatus.TO_APPROVE
                      : (_nextStatusToShowForVaccinations == ImportStatus.TO_VIEW)
                        ? ImportStatus.TO_VIEW
                        : ImportStatus.NO_ACTION;

            // The host is asked to re-read the status only when IsProcessRunning finds its process
            // and a data manager is available; _status is updated either way.
            if (IsProcessRunning("millewin") && dataManager != null)
            { 
                dataManager.RefreshMilleImporterStatus();
            }
        }

        /// <summary>
        /// Stores the credentials that GetStatusOnHttp needs to open the info dialog.
        /// </summary>
        public void SetUser(string username, string password, string userid, string codiceFiscale, string ruolo)
        {
            Username = username;
            Password = password;
        }

        public string GetVersion()
        {
            return VERSION;
        }

        /// <summary>
        /// Invia l'evento al servizio locale e restituisce la risposta
        /// </summary>
        private string RestCaller(string param, int iTimeout)
        {
            string response;
            // Posts the JSON body to the local service's Func.do path with a fixed session cookie
            // and the given timeout in milliseconds; the response body is returned as text.
            string funcPath = "/bs/osm/Func.do?";
            try
            {
                string url = "http://127.0.0.1:10101";
                url += funcPath;
                string cookieName = "__tiny_sessid";
                Cookie sessionCookie = new Cookie(cookieName, Guid.Empty.ToString());
                response = new BReq().HttpPost(url, param, "application/json", string.Empty, sessionCookie, iTimeout, null);
            }
            catch (TimeoutException)
            {
                // Both handlers rethrow unchanged, so timeouts reach the caller; GetStatusOnHttp
                // tells them apart by their message text.
                throw;
            }
            catch (Exception)
            {
                throw;
            }

            return response;
        }
        #endregion Fine metodi


        #region Inizio funzioni di iterazioni
        /// <summary>
        /// Funzione richiamata dal watcher alla modifica di file
        /// <para>Effettua controlli e minima pulizia del file e poi lo inserisce fra le transposedQueue da trattare</para>
        /// </summary>
        /// <param name="file">percorso del file</param>
        private void Transpose(string file)
        {
            // Handles one claimed file; its normal paths either remove the file's lockedFiles key,
            // set it to the file's patient count or set it to -666, which decides whether the file
            // can be claimed again and when it is deleted.
            try
            {
                // Controllo preliminare
                // Caricamento se esiste e apertura se il file non è ancora completamente "pronto" (quando i dati arrivano a blocchi)
                XDocument xmlDocument = TryLoad(file);

                // Eliminazione se è il file "fittizio" campione
                if (string.Equals(Path.GetFileName(file), "trigger.xml", StringComparison.OrdinalIgnoreCase))
                {
                    // The trigger file is only a wake-up sample: it is loaded, deleted and its
                    // claim dropped, so a later trigger.xml is handled again.
                    File.Delete(file);
                    lockedFiles.TryRemove(file, out int _);
                    return;
                }

                if (xmlDocument != null)
                {
                    // tipo_xml selects the resource type; a missing element passes null to
                    // GetTipoRisorsaFromTipoXml.
                    ResourceType tipoRisorsa = (xmlDocument.Descendants("tipo_xml").FirstOrDefault()?.Value).GetTipoRisorsaFromTipoXml();

                    // Files of a type whose import is off, like files that could not be loaded,
                    // get -666 below: the claim stays so they are not picked again, yet AcquireAll
                    // does not wait for them.
                    if (tipoRisorsa.IsImportActive(CodiceRegione))
                    {
                        // The first file this instance takes on sets its flag and raises the
                        // shared counter once; further files change neither until AcquireAll
                        // clears them.
                        lock (_processingFileLock)
                        {
                            if (!_isThisIstanceProcessingFile)
                            {
                                _isThisIstanceProcessingFile = true;
                                _isAnyIstanceProcessingFile++;
                            }
                        }

                        // Segnala a MilleReport di disattivarsi e attendere la finalizzazione del file
                        MilleReporter._isFinalIterationOnTimerDone = false;

                        // Estrazione dati
                        string fileId, fileMd5;
                        using (var md5 = MD5.Create())
                        {
                            using (var stream = File.OpenRead(file))
                            {
                                // Upper-case hex MD5 of the file bytes with the dashes removed,
                                // e.g. bytes 0A 1B give "0A1B".
                                fileMd5 = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty);
                            }
                        }
                        // A fresh GUID per pass, so the same file read twice gets a new file id
                        // but the same digest.
                        fileId = Guid.NewGuid().ToString();
                        string data_trasmissione = xmlDocument.Descendants("data_trasmissione").FirstOrDefault()?.Value;
                        string ora_trasmissione = xmlDocument.Descendants("ora_trasmissione").FirstOrDefault()?.Value;
                        string data_compilazione = xmlDocument.Descendants("data_compilazione").FirstOrDefault()?.Value;
                        string ora_compilazione = xmlDocument.Descendants("ora_compilazione").FirstOrDefault()?.Value;
                        string tipo_trasmissione = xmlDocument.Descendants("tipo_trasmissione").FirstOrDefault()?.Value;
                        var fileTimestamp = File.GetCreationTime(file);
                        // Import timestamp: compilation date and time when they parse, else
                        // transmission date and time, else the file creation time; each pair is
                        // joined with a space and parsed with the current culture.
                        var dataTrasmissione = DateTime.TryParse(data_compilazione + " " + ora_compilazione, out DateTime parsedCompilazione)
                                           ? parsedCompilazione
                                           : DateTime.TryParse(data_trasmissione + " " + ora_trasmissione, out DateTime parsedTrasmissione)
                                           ? parsedTrasmissione
                                           : fileTimestamp;
                        // cf holds the elenco_completo_assistiti attribute of modo_acquisizione
                        // and is passed to every patient of the file.
                        var cf = xmlDocument.Descendants("modo_acquisizione")?.Attributes("elenco_completo_assistiti")?.FirstOrDefault()?.Value;
                        var sposta_assenti_in_registro = xmlDocument.Descendants("modo_acquisizione")?.Attributes("spostare_assenti_in_registro")?.FirstOrDefault()?.Value;
                        var disabilita_esenzioni_di_competenza_asl = xmlDocument.Descendants("modo_acquisizione")?.Attributes("disabilita_esenzioni_di_competenza_asl")?.FirstOrDefault()?.Value;

                        // Vaccinations are grouped by file and patient key; a VACCINO without
                        // io_id_paziente is logged and dropped because Identify could never reach
                        // it.
                        if (tipoRisorsa.Equals(ResourceType.VACCINAZIONE))
                        {
                            var xmlNodeVaccinations = xmlDocument.Descendants("VACCINO");
                            foreach (var xmlNodeVaccination in xmlNodeVaccinations)
                            {
                                Vaccination v = TransposeVaccination(xmlNodeVaccination, Mcchn_idntfctr, fileId, fileMd5, file, fileTimestamp, dataTrasmissione, UtenteConnesso, MedicoPerIdentificazioneAssistito);
                                if (!string.IsNullOrWhiteSpace(v.Attribute_io_id_paziente))
                                {
                                    transposedVaccinationsQueues.GetOrAdd(fileId + "_" + v.Attribute_io_id_paziente, new ConcurrentQueue<IResource>()).Enqueue(v);
                                }
                                else
                                {
                                    LogError($"io_id_paziente assente per VACCINO con cf='{v.Codice_fiscale}' e minsan='{v.Codice_minsan}' e data esecuzione='{v.Data_esecuzione}'");
                                }
                            }
                        }
                        else if (tipoRisorsa.Equals(ResourceType.REFERTO))
                        {
                            // SingleOrDefault allows at most one Intestazione element; its values
                            // are applied to every PRESCRIZIONE_ACCERTAMENTO of the file before
                            // the prescription's own values.
                            XElement xmlIntestazione = xmlDocument.Descendants("Intestazione").SingleOrDefault();
                            var xmlNodeDiagnostics = xmlDocument.Descendants("PRESCRIZIONE_ACCERTAMENTO");
                            foreach (var xmlNodeDiagnostic in xmlNodeDiagnostics)
                            {
                                Diagnostic d = TransposeDiagnostic(xmlIntestazione, xmlNodeDiagnostic, Mcchn_idntfctr, fileId, fileMd5, file, fileTimestamp, dataTrasmissione, UtenteConnesso, MedicoPerIdentificazioneAssistito);
                                // Same grouping as for vaccinations; a report without
                                // io_id_paziente is logged and dropped.
                                if (!string.IsNullOrWhiteSpace(d.Attribute_io_id_paziente))
                                {
                                    transposedDiagnosticsQueues.GetOrAdd(fileId + "_" + d.Attribute_io_id_paziente, new ConcurrentQueue<IResource>()).Enqueue(d);
                                }
                                else
                                {
                                    LogError($"io_id_paziente assente per REFERTO con cf='{d.Codice_fiscale}' e minsan='{d.CODICE_PRESCRIZIONE.Attribute_codice}' e data esecuzione='{d.Data_esecuzione}'");
                                }
                            }
                        }

                        // Every PAZIENTE is queued whatever the resource type, because Identify
                        // drives staging for registry, vaccination and report files alike.
                        var xmlNodePatients = xmlDocument.Descendants("PAZIENTE");
                        foreach (var xmlNodePatient in xmlNodePatients)
                        {
                            // Trasposizione dati in oggetto
                            Patient p = TransposePatient(xmlNodePatient, fileId, fileMd5, file, fileTimestamp, dataTrasmissione, UtenteConnesso, MedicoPerIdentificazioneAssistito, tipoRisorsa, data_trasmissione, ora_trasmissione, data_compilazione, ora_compilazione, cf);
                            transposedPatients.Enqueue(p);
                        }
                        // The claim value goes from 0 to the number of PAZIENTE nodes, e.g. 3;
                        // each Identify call lowers it by one and the call that reaches 0 finishes
                        // the file. If the key has been removed meanwhile, -666 is stored instead.
                        lockedFiles.AddOrUpdate(file, -666, (k, v) => Interlocked.Add(ref v, xmlNodePatients.Count()));

                        // Attività da svolgere (si innesca automaticamente nel caso in cui ne abbiano bisogno)
                        Task.Factory.StartNew(IdentifyAll);
                    }
                    else
                    {
                        // File non da importare: marcato come concluso
                        lockedFiles.AddOrUpdate(file, -666, (k, v) => -666);
                    }
                }
                else
                {
                    // File non caricabile: marcato come concluso
                    lockedFiles.AddOrUpdate(file, -666, (k, v) => -666);
                }
            }
            catch (Exception)
            {
                // Exceptions go to TransposeAll, which logs them and ends that pass.
                throw;
            }
        }

        /// <summary>
        /// Funzione fornisce la lettura della file
        /// </summary>
        private void TransposeAll()
        {
            // Claims and processes files one at a time until no unclaimed XML is left; several
            // passes may run at once, and the atomic claim in TryDequeueFileSystem keeps them from
            // sharing a file.
            try
            {
                while (TryDequeueFileSystem(out string file))
                {
                    // Checked before each file, so a cancelled token stops the loop between files.
                    cts.Token.ThrowIfCancellationRequested();
                    Transpose(file);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }
        }


        /// <summary>
        /// Funzione richiamata all'inserimento di nuovi elementi nella coda <paramref name="transposedPatients"/>
        /// <para>Effettua l'identificazione di appartenenza di un paziente ad una delle strutture delle associazioni al medico</para>
        /// </summary>
        /// <param name="p">elemento letto nella coda <paramref name="transposedPatients"/></param>
        private void Identify(Patient patient)
        {
            try
            {
                bool isPatientIdentified;
                // IdentifyPatient fills Attribute_id_paziente_mw only on a single match;
                // isPatientIdentified decides the status used in the branches below.
                patient = IdentifyPatient(patient, out isPatientIdentified);
                // Lowers the file's remaining-patient counter; count is the value after this
                // patient, so 0 means it was the last, e.g. 1 becomes 0.
                int count = lockedFiles.AddOrUpdate(patient.File_fullname, -666, (k, v) => Interlocked.Decrement(ref v));

                if (patient.Tipo_risorsa.Equals(ResourceType.ANAGRAFICA))
                {
                    var file_id = patient.File_id;
                    // Registry patients are buffered per file and written together with
                    // DA_APPROVARE once the last one is identified; TryRemove lets only one caller
                    // write the batch.
                    var queue = patientsForFileQueues.GetOrAdd(file_id, new ConcurrentQueue<Patient>());
                    queue.Enqueue(patient);
                    // [C-10798] Se si sta trattando l'ultima pagina del file allora inserisci nel DB tutti i pazienti trovati dentro
                    if (count == 0)
                    {
                        if (patientsForFileQueues.TryRemove(file_id, out _))
                        {
                            AddTo_IMP_PATIENTS(queue, ResourceStatus.DA_APPROVARE);
                        }
                        // Cancellazione del file man mano che si completa il trattamento del contenuto
                        File.Delete(patient.File_fullname);
                        // The claim is dropped after the delete, so the path can only be claimed
                        // again by a new file with that name.
                        lockedFiles.TryRemove(patient.File_fullname, out int _);
                    }
                }
                else if (patient.Tipo_risorsa.Equals(ResourceType.VACCINAZIONE))
                {
                    // Suspension is on when the regional day count for the type is above 0.
                    bool isSuspensionActive = IsSuspensionActive(patient.Tipo_risorsa, CodiceRegione, out int numDaysToKeep);
                    var k = patient.File_id + "_" + patient.Attribute_io_id_paziente;
                    // TryRemove hands the patient's resources to a single caller; a second
                    // PAZIENTE with the same io_id in the same file finds no queue and stages
                    // nothing.
                    if (transposedVaccinationsQueues.TryRemove(k, out ConcurrentQueue<IResource> queue) && !string.IsNullOrWhiteSpace(patient.Attribute_io_id_paziente))
                    {
                        // Example: a matched patient gives DA_ACQUISIRE, ready for AcquireAll;
                        // unmatched with 30 suspension days gives SOSPESO, retried later;
                        // unmatched with 0 days gives SCARTATO, which is only reported.
                        ResourceStatus resourceStatus = isPatientIdentified ? ResourceStatus.DA_ACQUISIRE : isSuspensionActive ? ResourceStatus.SOSPESO : ResourceStatus.SCARTATO;
                        AddTo_IMP_resources("imp_vaccinations", queue, patient, resourceStatus);
                    }
                    // [C-10798] Se si sta trattando l'ultima pagina del file allora cancella il file
                    if (count == 0)
                    {
                        // Vaccination files are deleted once their last patient is processed,
                        // since their content now lives in imp_vaccinations.
                        File.Delete(patient.File_fullname);
                        lockedFiles.TryRemove(patient.File_fullname, out int _);
                    }
                }
                else if (patient.Tipo_risorsa.Equals(ResourceType.REFERTO))
                {
                    // Same suspension rule as for vaccinations, read for the report type.
                    bool isSuspensionActive = IsSuspensionActive(patient.Tipo_risorsa, CodiceRegione, out int numDaysToKeep);
                    var k = patient.File_id + "_" + patient.Attribute_io_id_paziente;
                    if (transposedDiagnosticsQueues.TryRemove(k, out ConcurrentQueue<IResource> queue) && !string.IsNullOrWhiteSpace(patient.Attribute_io_id_paziente))
                    {
                        // The io_id value NOTIFICA_NO_PAZIENTE marks a report meant as a
                        // notification and staged as DA_NOTIFICARE_NO_PAZIENTE whether or not a
                        // patient matched; other matched reports wait for approval as
                        // DA_APPROVARE.
                        ResourceStatus resourceStatus = (patient.Attribute_io_id_paziente == "NOTIFICA_NO_PAZIENTE") ? ResourceStatus.DA_NOTIFICARE_NO_PAZIENTE : (isPatientIdentified ? ResourceStatus.DA_APPROVARE : isSuspensionActive ? ResourceStatus.SOSPESO : ResourceStatus.SCARTATO);
                        AddTo_IMP_resources("imp_diagnostics", queue, patient, resourceStatus);
                    }
                    // [C-10798] Se si sta trattando l'ultima pagina del file allora cancella il file
                    if (count == 0)
                    {
                        // As with vaccinations, the file goes once its last patient is processed;
                        // its attachments stay until Acquire removes them.
                        File.Delete(patient.File_fullname);
                        lockedFiles.TryRemove(patient.File_fullname, out int _);
                    }
                }
                else
                {
                    TopMostMessageBox.Show($"TODO: gestire {patient.Tipo_risorsa}", TITLE);
                }

                // Attività da svolgere (si innesca automaticamente nel caso in cui abbia bisogno di fare qualcosa)
                Task.Factory.StartNew(AcquireAll);
            }
            catch (Exception)
            {
                // Failures propagate to IdentifyAll, which logs them and stops draining the queue
                // for that pass.
                throw;
            }
        }

        private void IdentifyAll()
        {
            try
            {
                // Drains the shared patient queue; Transpose and Start both start this task, so
                // several may drain at once, and TryDequeue gives each patient to exactly one of
                // them.
                while (transposedPatients.TryDequeue(out Patient patient))
                {
                    cts.Token.ThrowIfCancellationRequested();
                    Identify(patient);
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Acquisisce una riga della tabella di appoggio e, se trattata, la rimuove insieme agli eventuali allegati
        /// </summary>
        private void Acquire(Dictionary<string, string> resourceRow, ResourceType resourceType)
        {
            try
            {
                string tableName = resourceType.GetTableName();
                // AcquireRow returns true when the row is finished with (imported, rejected,
                // expired, cancelled or notified); only then is the staging row deleted.
                if (AcquireRow(resourceRow, resourceType))
                {
                    DeleteRow(resourceRow["rowid"], tableName);
                    // Attachments belong to the whole source file, so they are deleted only when
                    // no imp_diagnostics row of the same file_id remains.
                    if (resourceType.Equals(ResourceType.REFERTO) && GetRowsCountWhere("WHERE file_id = " + resourceRow["file_id"].ToQuote(), "imp_diagnostics") == 0)
                    {
                        DeleteAttachment(resourceRow["file_fullname"], resourceRow["allegato_1_attribute_nome_file"]);
                        DeleteAttachment(resourceRow["file_fullname"], resourceRow["allegato_2_attribute_nome_file"]);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            // Resolves the attachment name against the XML file's folder and deletes it only
            // inside DownloadPath, clearing attributes first so read-only files can go; every
            // failure, including a null name in Path.Combine, is swallowed.
            void DeleteAttachment(string fileFullName, string attachRelPath)
            {
                try
                {
                    string attachFullPath = Path.Combine(Path.GetDirectoryName(fileFullName), attachRelPath);
                    if (!IsInsideDownloadPath(attachFullPath))
                    {
                        return;
                    }
                    File.SetAttributes(attachFullPath, FileAttributes.Normal);
                    File.Delete(attachFullPath);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs the acquisition pass for vaccinations, registry rows and reports in that order;
        /// then, if every in-memory queue is empty and no claimed file is still counting patients,
        /// clears this instance's processing flag and refreshes the status once.
        /// </summary>
        private void AcquireAll()
        {
            AcquireResourcesIfActive(ResourceType.VACCINAZIONE);
            AcquireResourcesIfActive(ResourceType.ANAGRAFICA);
            AcquireResourcesIfActive(ResourceType.REFERTO);

            // Aggiorna lo status solo se sono finite tutte le operazioni e non ci sono più dati da visualizzare
            if (lockedFiles.Where(f => f.Value != -666).ToList().Count == 0 && transposedVaccinationsQueues.Count == 0 && transposedDiagnosticsQueues.Count == 0 && transposedPatients.Count == 0 && patientsForFileQueues.Count == 0)
            {
                // The check above ignores -666 entries, so skipped or unloadable files do not keep
                // the instance busy; lockedFiles is static, so files still being handled by other
                // instances also hold this step back.
                bool resetStatus = false;
                lock (_processingFileLock)
                {
                    // Only the instance that set the flag in Transpose clears it, keeping the
                    // shared counter balanced.
                    if (_isThisIstanceProcessingFile == true)
                    {
                        _isThisIstanceProcessingFile = false;
                        _isAnyIstanceProcessingFile--;
                        resetStatus = true;
                    }
                }

                if (resetStatus)
                {
                    RefreshStatusOnMillewin(_dataManager);
                }
            }

            // Loads this doctor's rows of one type in an actionable status, claims them in
            // lockedDbRows and acquires them one by one; on its first run per instance and type it
            // also retries SOSPESO rows, raises pending flags and archives expired entries.
            void AcquireResourcesIfActive(ResourceType resourceType)
            {
                try
                {
                    if (resourceType.IsImportActive(CodiceRegione))
                    {
                        // Estrazione dell'elenco delle risorse da acquisire
                        string where_clause = $"status in ('{ResourceStatus.DA_ACQUISIRE}', '{ResourceStatus.RIFIUTATO}', '{ResourceStatus.DA_CANCELLARE}', '{ResourceStatus.NOTIFICATO}') ";
                        // Every pass handles DA_ACQUISIRE, RIFIUTATO, DA_CANCELLARE and
                        // NOTIFICATO; SOSPESO is added only for the pass that wins the
                        // once-per-instance flag below.
                        bool isSuspensionCheckDone = false;

                        if (resourceType.Equals(ResourceType.VACCINAZIONE))
                        {
                            lock (_suspendedCheckLockVaccinazioni)
                            {
                                // Test-and-set under the lock lets exactly one concurrent pass per
                                // type do the suspended-row work for this instance.
                                if (!_isSuspendedCheckDoneVaccinazioni)
                                {
                                    _isSuspendedCheckDoneVaccinazioni = true;
                                    isSuspensionCheckDone = true;
                                }
                            }
                        }
                        else if (resourceType.Equals(ResourceType.REFERTO))
                        {
                            lock (_suspendedCheckLockReferti)
                            {
                                if (!_isSuspendedCheckDoneReferti)
                                {
                                    _isSuspendedCheckDoneReferti = true;
                                    isSuspensionCheckDone = true;
                                }
                            }
                        }
                        if (isSuspensionCheckDone)
                        {
                            where_clause += $"OR status = '{ResourceStatus.SOSPESO}' ";
                        }

                        // The statuses are parenthesised so the doctor filter applies to all of
                        // them, giving WHERE codice_fiscale_medico_destinatario = '<cf>' AND
                        // (status in (...) OR status = 'SOSPESO').
                        string where = $"WHERE codice_fiscale_medico_destinatario = {MedicoPerIdentificazioneAssistito.CodiceFiscale.ToQuote()} AND ({where_clause})";
                        // TryAdd succeeds for a row only once per instance, so overlapping passes
                        // from the timer, Identify and Start never acquire the same row twice; the
                        // key stays, so this instance does not fetch that row again even when
                        // AcquireRow leaves it in place.
                        List<string> rowids = GetRowids(where, resourceType.GetTableName()).Where(rowid => lockedDbRows.TryAdd(resourceType.GetTableName() + "_" + rowid, 0)).ToList();

                        // Caricamento e acquisizione delle risorse ad una ad una
                        var records = GetRows(rowids, resourceType.GetTableName());
                        // GetRows loads the claimed rows with one IN query; an empty list runs no
                        // query at all.
                        foreach (Dictionary<string, string> row in records)
                        {
                            cts.Token.ThrowIfCancellationRequested();
                            Acquire(row, resourceType);
                        }
                        if (isSuspensionCheckDone)
                        {
                            // Pending counts include rows stamped with this machine's identifier
                            // or with none (NULL or empty).
                            string where_clause_wms = $"((mcchn_idntfctr = {Mcchn_idntfctr.ToQuote()}) OR (coalesce(mcchn_idntfctr, '') = '')) ";
                            if (resourceType.Equals(ResourceType.REFERTO))
                            {
                                string where_approve = $"WHERE codice_fiscale_medico_destinatario = {MedicoPerIdentificazioneAssistito.CodiceFiscale.ToQuote()} AND {where_clause_wms}" + $"AND status in ('{ResourceStatus.DA_APPROVARE}', '{ResourceStatus.IN_ELABORAZIONE}') ";
                                // When approval or notification rows remain, the matching flag is
                                // raised and the status pushed, so the host status reflects rows
                                // left from earlier runs.
                                if (GetRowsCountWhere(where_approve, resourceType.GetTableName()) > 0)
                                {
                                    _nextStatusToShowForDiagnostics = ImportStatus.TO_APPROVE;
                                    RefreshStatusOnMillewin(_dataManager);
                                }

                                string where_notif = $"WHERE codice_fiscale_medico_destinatario = {MedicoPerIdentificazioneAssistito.CodiceFiscale.ToQuote()} AND {where_clause_wms}" + $"AND status in ('{ResourceStatus.DA_NOTIFICARE_NO_PAZIENTE}') ";
                                if (GetRowsCountWhere(where_notif, resourceType.GetTableName()) > 0)
                                {
                                    _nextStatusToShowForNotifications = ImportStatus.TO_APPROVE;
                                    RefreshStatusOnMillewin(_dataManager);
                                }
                            }
                            // Expired entries are archived once per instance and type, after
                            // suspended rows have had their retry.
                            MilleReporter.ArchiveAndDeleteExpired(MedicoPerIdentificazioneAssistito, resourceType);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, ex);
                    throw;
                }
            }
        }
        #endregion Fine funzioni di iterazioni


        #region Inizio funzioni di utility di iterazioni
        /// <summary>
        /// Inizia la elaborazione del percorso <paramref name="path"/>
        /// alla creazione del file XML <paramref name="path"/> richiama la funzione <seealso cref="Transpose(string)"/>
        /// </summary>
        /// <param name="path"></param>
        private void StartWatcher(string path)
        {
            try
            {
                // Watches only *.xml names in the folder and its subfolders; Changed and Renamed
                // events start TransposeAll, while Created and Deleted events are not subscribed.
                FileSystemWatcher watcher = new FileSystemWatcher
                {
                    Path = path,
                    NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite,
                    Filter = "*.xml",
                    IncludeSubdirectories = true,
                };
                watcher.Changed += OnChangedOrRenamed;
                watcher.Renamed += (sender, e) => OnChangedOrRenamed(sender, e);

                // Events flow only from here on; files already present are covered by the
                // TransposeAll that Start launches.
                watcher.EnableRaisingEvents = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Filters event types and starts a TransposeAll pass; the event path is only logged,
        /// because the pass rescans the whole folder and claims whatever is unclaimed.
        /// </summary>
        private void OnChangedOrRenamed(object sender, FileSystemEventArgs e)
        {
            string log = $"{e.ChangeType}\t{e.FullPath}\t{e.Name}";
            try
            {
                // Any other change type is logged at debug level and ignored.
                if (e.ChangeType != WatcherChangeTypes.Changed && e.ChangeType != WatcherChangeTypes.Renamed)
                {
                    LogDebug($"skipped: {log}");
                    return;
                }

                LogDebug($"Transpose: {log}");
                Task.Factory.StartNew(TransposeAll);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Estrae un file da elaborare dalla cartella in modo thread-safe quindi senza che nessun'altro ne fornisca l'accesso prima di averlo elaborato.
        /// </summary>
        /// <param name="file">nome del file da elaborare o null se non ce ne sono</param>
        /// <returns></returns>
        private bool TryDequeueFileSystem(out string file)
        {
            // file stays null when nothing can be claimed, which makes the method return false.
            file = null;
            try
            {
                // Candidates are all *.xml files below DownloadPath except those whose immediate
                // folder name starts with suspended_ in any case, oldest last-write first, so
                // earlier files are transposed first.
                var sortedFiles = new DirectoryInfo(DownloadPath).GetFiles("*.xml", SearchOption.AllDirectories)
                                  .Where(fileinfo => !fileinfo.Directory.Name.ToLower().StartsWith("suspended_"))
                                  .OrderBy(f => f.LastWriteTime)
                                  .Select(f => f.FullName);
                foreach (string sortedFile in sortedFiles)
                {
                    cts.Token.ThrowIfCancellationRequested();
                    // TryAdd is the atomic claim: only one pass, in any instance, gets a given
                    // path; a path already present, being processed or marked -666, is passed
                    // over.
                    if (lockedFiles.TryAdd(sortedFile, 0))
                    {
                        if (File.Exists(sortedFile))
                        {
                            file = sortedFile;
                            break;
                        }
                        else
                        {
                            // A file deleted between listing and claiming is released, so the key
                            // does not block a later file with the same name.
                            lockedFiles.TryRemove(sortedFile, out int _);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return !string.IsNullOrWhiteSpace(file);
        }

        /// <summary>
        /// Fornisce il caricamento sicuro del file xml garantendo il tentativo al fornire il caricamento del file fino a che questo non sarà disponibile
        /// entro il limite massimo e non genera eccezioni 
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>Il documento xml letto dal file,
        /// altrimenti  null se il file non può essere caricato nel limite massimo</returns>
        private XDocument TryLoad(string file)
        {
            XDocument xmlDocument = null;
            // Retries while the file is still being written or locked: every failure sleeps 100
            // ms, and after the 301st failed attempt (i reaching 300) null is returned, about 30
            // seconds in all.
            int i = 0;
            while (true)
            {
                try
                {
                    xmlDocument = XDocument.Load(file);
                }
                catch
                {
                    Thread.Sleep(100);
                    if (i++ < 300) continue;
                    xmlDocument = null;
                }
                // Reached after a successful load or after giving up; the loop never repeats from
                // here.
                break;
            }

            return xmlDocument;
        }
        #endregion Inizio funzioni di utility di iterazioni


        #region Inizio funzioni di trasposizione
        /// <summary>
        /// Funzione richiamata dalla <seealso cref="Transpose(string)"/> per decodificare nodi 
        /// </summary>
        /// <param name="xmlNode">Sorgente xml da cui leggere il valore</param>
        /// <param name="objNode">Oggetto di destinazione</param>
        /// <param name="recursive">se true decodifica anche i sotto-oggetti</param>
        private static void DeserializeNode(XElement xmlNode, object objNode, bool recursive = false)
        {
            // Fills objNode by reflection: each public property is matched by lower-cased name
            // against XML attributes or descendant elements, and with recursive set, nested
            // objects are filled in place from a matching sub-element.
            try
            {
                // Mappatura dei nodi
                if (xmlNode != null)
                {
                    string valore;
                    foreach (var property in objNode.GetType().GetProperties())
                    {
                        // Estrazione del nome del campo
                        string fieldName = property.Name.ToLower();
                        // Example: property Attribute_io_id_paziente lowers to
                        // attribute_io_id_paziente and reads attribute io_id_paziente of this
                        // element; an absent attribute leaves the property unchanged.
                        if (fieldName.StartsWith("attribute_"))
                        {
                            // Sort xml designed for attribute node (<xxx attribute=value>)
                            valore = xmlNode.Attributes(fieldName.Substring("attribute_".Length)).FirstOrDefault()?.Value;
                            if (valore != null)
                            {
                                // Attribute values are assigned as strings, so attribute_
                                // properties must be string typed.
                                property.SetValue(objNode, valore, null);
                            }
                        }
                        else
                        {
                            // Sort xml designed for children node (<xxx>value</xxx>)
                            valore = xmlNode.Descendants(fieldName).FirstOrDefault()?.Value ?? xmlNode.Descendants().FirstOrDefault(t => t.Name.LocalName.Replace("-", string.Empty).Equals(fieldName))?.Value;

                            // The value comes from the first descendant named like the lower-cased
                            // property anywhere below this node, else from the first descendant
                            // whose name without hyphens matches, e.g. element data-nascita for a
                            // property named Datanascita; element names are case-sensitive.
                            if (valore != null)
                            {
                                // Nullable DateTime properties get the text through StringToDate;
                                // any other found value is assigned as a string.
                                if (property.PropertyType.Equals(typeof(DateTime?)))
                                {
                                    property.SetValue(objNode, valore.StringToDate(), null);
                                }
                                else
                                {
                                    property.SetValue(objNode, valore, null);
                                }
                            }
                            else
                            {
                                // Nested objects are entered only when no same-named element
                                // carried a value and recursion is on; strings and primitives are
                                // never entered.
                                if (recursive && property.PropertyType != typeof(string) && !(property.PropertyType.IsPrimitive))
                                {
                                    XElement xmlSubNode;
                                    // Numbered suffixes pick among repeated elements: a property
                                    // X_1 reads the first X descendant and X_2 the second, so two
                                    // attachments of one prescription fill two properties.
                                    if (property.Name.EndsWith("_1"))
                                    {
                                        xmlSubNode = xmlNode.Descendants(property.Name.Replace("_1", string.Empty)).FirstOrDefault();
                                    }
                                    else
                                    {
                                        if (property.Name.EndsWith("_2"))
                                        {
                                            xmlSubNode = xmlNode.Descendants(property.Name.Replace("_2", string.Empty)).ElementAtOrDefault(1);
                                        }
                                        else
                                        {
                                            // Otherwise a direct child with the exact property
                                            // name is used, else the parent of the first
                                            // descendant with that name.
                                            xmlSubNode = xmlNode.Element(property.Name) ?? xmlNode.Descendants(property.Name).FirstOrDefault()?.Parent;
                                        }
                                    }
                                    // The nested object from the getter is filled in place, so it
                                    // must already exist; a missing sub-node arrives as null and
                                    // leaves it untouched.
                                    DeserializeNode(xmlSubNode, property.GetValue(objNode), true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

         /// <summary>
         /// Builds a Patient carrying the file metadata, the raw date and time strings and the
         /// parsed import timestamp, then overlays the PAZIENTE node; XML values whose names match
         /// the preset fields overwrite them.
         /// </summary>
         private static Patient TransposePatient(XElement xmlNodePatient, string fileId, string fileMd5, string file, DateTime fileTimestamp, DateTime importTimestamp, IUser utenteConnesso, IUser medicoPerIdentificazioneAssistito, ResourceType resourceType, string data_trasmissione, string ora_trasmissione, string data_compilazione, string ora_compilazione, string elenco_completo_assistiti)
        {
            Patient patient = new Patient
            {
                File_id = fileId,
                File_md5 = fileMd5,
                File_fullname = file,
                File_timestamp = fileTimestamp,
                Import_timestamp = importTimestamp,
                Userid = utenteConnesso.IdMw.IdStr,
                Codice_fiscale_medico_destinatario = medicoPerIdentificazioneAssistito.CodiceFiscale,
                Tipo_risorsa = resourceType,
                Data_trasmissione = data_trasmissione,
                Ora_trasmissione = ora_trasmissione,
                Data_compilazione = data_compilazione,
                Ora_compilazione = ora_compilazione,
                Tipo_xml = resourceType.GetTipoXml(),
                Elenco_completo_assistiti = elenco_completo_assistiti,
            };

            // I campi da decodificare sono per convenzione tutti in formato stringa quindi si fa un giro in property di tipo stringa
            DeserializeNode(xmlNodePatient, patient, true);

            return patient;
        }

        /// <summary>
        /// Same pattern for a VACCINO node, stamped with the machine identifier and type
        /// VACCINAZIONE.
        /// </summary>
        private static Vaccination TransposeVaccination(XElement xmlNodeVaccination, string mcchn_idntfctr, string fileId, string fileMd5, string file, DateTime fileTimestamp, DateTime importTimestamp, IUser utenteConnesso, IUser medicoPerIdentificazioneAssistito)
        {
            Vaccination vaccination = new Vaccination
            {
                Mcchn_idntfctr = mcchn_idntfctr,
                File_id = fileId,
                File_md5 = fileMd5,
                File_fullname = file,
                File_timestamp = fileTimestamp,
                Import_timestamp = importTimestamp,
                Userid = utenteConnesso.IdMw.IdStr,
                Codice_fiscale_medico_destinatario = medicoPerIdentificazioneAssistito.CodiceFiscale,
                Tipo_risorsa = ResourceType.VACCINAZIONE,
            };

            DeserializeNode(xmlNodeVaccination, vaccination, true);

            return vaccination;
        }

        /// <summary>
        /// Fills a Diagnostic from the file header and then from the prescription node; only found
        /// values are set, so a prescription value replaces the header one and an absent one keeps
        /// it.
        /// </summary>
        private static Diagnostic TransposeDiagnostic(XElement xmlNodeIntestazione, XElement xmlNodeDiagnostic, string mcchn_idntfctr, string fileId, string fileMd5, string file, DateTime fileTimestamp, DateTime importTimestamp, IUser utenteConnesso, IUser medicoPerIdentificazioneAssistito)
        {
            Diagnostic diagnostic = new Diagnostic
            {
                Mcchn_idntfctr = mcchn_idntfctr,
                File_id = fileId,
                File_md5 = fileMd5,
                File_fullname = file,
                File_timestamp = fileTimestamp,
                Import_timestamp = importTimestamp,
                Userid = utenteConnesso.IdMw.IdStr,
                Codice_fiscale_medico_destinatario = medicoPerIdentificazioneAssistito.CodiceFiscale,
                Tipo_risorsa = ResourceType.REFERTO,
            };

            DeserializeNode(xmlNodeIntestazione, diagnostic, true);
            DeserializeNode(xmlNodeDiagnostic, diagnostic, true);

            return diagnostic;
        }
        #endregion Fine funzioni di trasposizione


        #region Inizio funzioni di identificazione
        /// <summary>
        /// Opens one connection and tries matchers in order: id from the XML, private identifier,
        /// tax code and names, tax code alone; the patient counts as identified only with exactly
        /// one candidate.
        /// </summary>
        private Patient IdentifyPatient(Patient patient, out bool isPatientIdentified)
        {
            isPatientIdentified = false;
            try
            {
                DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
                {
                    using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                    {
                        connection.ConnectionString = mWDbParam.ConnectionString();
                        connection.Open();

                        var correspondingPatientIDs = IdentifyPatientByIdMw(connection, patient);
                        // Each later matcher runs when the previous one did not give exactly one
                        // id; the tax-code-only matcher runs only when the name-based one found
                        // nobody, e.g. 2 candidates by name stay ambiguous and the patient is not
                        // identified.
                        if (correspondingPatientIDs.Count != 1) correspondingPatientIDs = IdentifyPatientByIdentificativoPrivato(connection, patient);
                        if (correspondingPatientIDs.Count != 1) correspondingPatientIDs = IdentifyPatientByCfOrCognomeAndNome(connection, patient);
                        if (correspondingPatientIDs.Count == 0) correspondingPatientIDs = IdentifyPatientByCf(connection, patient);

                        if (correspondingPatientIDs.Count == 1)
                        {
                            isPatientIdentified = true;
                            patient.Attribute_id_paziente_mw = correspondingPatientIDs[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }

            return patient;
        }

        /// <summary>
        /// Takes the patient id straight from the XML attribute, normalised through IdMwPatient,
        /// with no database query; a blank result yields an empty list.
        /// </summary>
        private List<string> IdentifyPatientByIdMw(DbConnection connection, Patient patient)
        {
            List<string> correspondingPatientIDs = new List<string>();
            try
            {
                var attribute_id_paziente_mw = patient.Attribute_id_paziente_mw != null ? new IdMwPatient(patient.Attribute_id_paziente_mw).IdStr : null;
                if (!string.IsNullOrWhiteSpace(attribute_id_paziente_mw))
                {
                    correspondingPatientIDs.Add(attribute_id_paziente_mw);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingPatientIDs;
        }

        /// <summary>
        /// Matches the doctor's patients holding a cart_virtual identificativo_privato entry whose
        /// sub-id equals the source code and whose value equals the identifier; both parts must be
        /// present.
        /// </summary>
        private List<string> IdentifyPatientByIdentificativoPrivato(DbConnection connection, Patient patient)
        {
            List<string> correspondingPatientIDs = new List<string>();
            try
            {
                var identificativo = patient.IDENTIFICATIVO_PRIVATO.Identificativo;
                var identificativo_codice_fonte = patient.IDENTIFICATIVO_PRIVATO.Identificativo_codice_fonte;
                if (!string.IsNullOrWhiteSpace(identificativo) && !string.IsNullOrWhiteSpace(identificativo_codice_fonte))
                {
                    // IDENTIFICATIVO_PRIVATO
                    string ID_PRIVATO_join = "JOIN cart_virtual v ON p.codice = v.codice ";
                    // ILIKE without wildcards is a case-insensitive equality on the source code.
                    string ID_PRIVATO_where = $"AND v.virtual_id ILIKE 'identificativo_privato' AND v.virtual_sub_id ILIKE {identificativo_codice_fonte.ToQuote()} AND v.valore = {identificativo.ToQuote()} ";
                    correspondingPatientIDs = IdentifyPatientGetIdMwFormDb(connection, ID_PRIVATO_join, ID_PRIVATO_where);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingPatientIDs;
        }

        /// <summary>
        /// ANDs conditions for whichever of tax code, surname and first name are present; the tax
        /// code or both names are required.
        /// </summary>
        private List<string> IdentifyPatientByCfOrCognomeAndNome(DbConnection connection, Patient patient)
        {
            List<string> correspondingPatientIDs = new List<string>();
            try
            {
                var codice_fiscale = patient.Codice_fiscale;
                var cognome = patient.Cognome;
                var nome = patient.Nome_persona;
                // When the file carries a private identifier, patients holding a different value
                // for the same source are excluded, while patients with no value stay candidates.
                var identificativo = patient.IDENTIFICATIVO_PRIVATO.Identificativo;
                // The surname is compared on its first 30 characters, the limit taken from
                // DEFAULT_RESOURCES_EXPIRING_DAYS, and the first name on 20, on both sides; e.g. a
                // 35-character surname matches on its first 30.
                var identificativo_codice_fonte = patient.IDENTIFICATIVO_PRIVATO.Identificativo_codice_fonte;
                // Cerca corrispondenza con Codice Fiscale
                if (!string.IsNullOrWhiteSpace(codice_fiscale) || (!string.IsNullOrWhiteSpace(cognome) && !string.IsNullOrWhiteSpace(nome)))
                {
                    // < Const INNER_JOIN_VIRTUAL_PREFIX >
                    string join = "";
                    // < Variable cond/exc >
                    string where =    (!string.IsNullOrWhiteSpace(codice_fiscale) ? $"AND p.codice_fiscale = {codice_fiscale.ToQuote()} " : string.Empty)
                                    + (!string.IsNullOrWhiteSpace(cognome) ? $"AND SUBSTRING(p.cognome, 1, 30) = {cognome.Substring(0, Math.Min(cognome.Length, DEFAULT_RESOURCES_EXPIRING_DAYS)).ToQuote()} " : string.Empty) // Sottostringa di max 30 char
                                    + (!string.IsNullOrWhiteSpace(nome) ? $"AND SUBSTRING(p.nome, 1, 20) = {nome.Substring(0, Math.Min(nome.Length, 20)).ToQuote()} " : string.Empty)                                   // Sottostringa di max 20 char
                    ;
                    // < Const EXCEPT_VIRTUAL_PREFIX >
                    where += string.IsNullOrWhiteSpace(identificativo) || string.IsNullOrWhiteSpace(identificativo_codice_fonte)
                             ? string.Empty
                             : "AND not EXISTS( SELECT 1 FROM cart_virtual v WHERE p.codice = v.codice AND v.virtual_id ILIKE 'identificativo_privato' AND v.virtual_sub_id ILIKE " + identificativo_codice_fonte.ToQuote() + " AND v.valore <> " + identificativo.ToQuote() + " ) ";
                    // < Generic query >
                    correspondingPatientIDs = IdentifyPatientGetIdMwFormDb(connection, join, where);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingPatientIDs;
        }

        /// <summary>
        /// Fallback on the tax code alone, with the same exclusion of patients holding a different
        /// private identifier; reached only when the name-based search found nobody.
        /// </summary>
        private List<string> IdentifyPatientByCf(DbConnection connection, Patient patient)
        {
            List<string> correspondingPatientIDs = new List<string>();
            try
            {
                var codice_fiscale = patient.Codice_fiscale;
                var identificativo = patient.IDENTIFICATIVO_PRIVATO.Identificativo;
                var identificativo_codice_fonte = patient.IDENTIFICATIVO_PRIVATO.Identificativo_codice_fonte;
                // Cerca corrispondenza con Codice Fiscale 
                if (!string.IsNullOrWhiteSpace(codice_fiscale))
                {
                    // < Const INNER_JOIN_VIRTUAL_PREFIX >
                    string join = "";
                    // < Variable cond/exc >
                    string where = (!string.IsNullOrWhiteSpace(codice_fiscale) ? $"AND p.codice_fiscale = {codice_fiscale.ToQuote()} " : string.Empty);
                    // < Const EXCEPT_VIRTUAL_PREFIX >
                    where += string.IsNullOrWhiteSpace(identificativo) || string.IsNullOrWhiteSpace(identificativo_codice_fonte)
                             ? string.Empty
                             : "AND not EXISTS( SELECT 1 FROM cart_virtual v WHERE p.codice = v.codice AND v.virtual_id ILIKE 'identificativo_privato' AND v.virtual_sub_id ILIKE " + identificativo_codice_fonte.ToQuote() + " AND v.valore <> " + identificativo.ToQuote() + " ) ";
                    // < Generic query >
                    correspondingPatientIDs = IdentifyPatientGetIdMwFormDb(connection, join, where);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingPatientIDs;
        }

        /// <summary>
        /// Runs up to three queries, all limited to living patients with an unrevoked assignment (a
        /// null revocation date counts as tomorrow): the doctor's patients with convention S or E
        /// (null counts as S), then the doctor's and associates', then the doctor's with no
        /// convention filter.
        /// </summary>
        private List<string> IdentifyPatientGetIdMwFormDb(DbConnection connection, string join, string where)
        {
            List<string> correspondingPatientIDs = new List<string>();
            // MedicoPerIdentificazioneAssistito o uno dei suoi associati (primari di branca, ecc.)
            List<string> medicoEAssociantiCfs = MedicoEAssociantiPerIdentificazioneAssistito.Select(m => m.CodiceFiscale).ToList();
            List<string> queryList = new List<string>
            {
                "SELECT p.codice FROM pazienti p JOIN nos_002 n ON p.codice = n.codice JOIN users u ON n.pa_medi = u.userid " + join + $"WHERE u.ut_cf = {MedicoPerIdentificazioneAssistito.CodiceFiscale.ToQuote()} AND p.decesso IS NULL AND coalesce(n.pa_drevoca, today() + 1) > today() AND coalesce(p.pa_convenzione, 'S') IN ('S', 'E') " + where,
                "SELECT p.codice FROM pazienti p JOIN nos_002 n ON p.codice = n.codice JOIN users u ON n.pa_medi = u.userid " + join + $"WHERE u.ut_cf IN ({string.Join(", ", medicoEAssociantiCfs.Select(cf => cf.ToQuote() ?? ""))}) AND p.decesso IS NULL AND coalesce(n.pa_drevoca, today() + 1) > today() AND coalesce(p.pa_convenzione, 'S') IN ('S', 'E') " + where,
                "SELECT p.codice FROM pazienti p JOIN nos_002 n ON p.codice = n.codice JOIN users u ON n.pa_medi = u.userid " + join + $"WHERE u.ut_cf = {MedicoPerIdentificazioneAssistito.CodiceFiscale.ToQuote()} AND p.decesso IS NULL AND coalesce(n.pa_drevoca, today() + 1) > today() " + where
            };
            try
            {
                foreach (string query in queryList)
                {
                    // Apertura DB e query
                    using (DbCommand select = connection.CreateCommand())
                    {
                        select.CommandText = query;

                        using (DbDataReader rdr = select.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                correspondingPatientIDs.Add(rdr[0].ToString());
                            }
                        }
                    }

                    // Results accumulate across the queries and the loop stops once the running
                    // total is exactly one; e.g. 0 then 1 stops after the second query, while 2
                    // from the first keeps the total above one.
                    if (correspondingPatientIDs.Count == 1)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingPatientIDs;
        }

        /// <summary>
        /// Looks for an existing vaccination of the matched patient by external id, then AIC code
        /// and date, then ATC code and date, then vaccine name and date; the first non-empty result
        /// wins and its first id goes into Attribute_id_vaccino_mw.
        /// </summary>
        private Vaccination IdentifyVaccination(Vaccination vaccination, out bool isResourceIdentified)
        {
            isResourceIdentified = false;
            try
            {
                DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
                {
                    using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                    {
                        connection.ConnectionString = mWDbParam.ConnectionString();
                        connection.Open();

                        var correspondingResourceIDs = IdentifyVaccinationByExternalId(connection, vaccination);
                        if (correspondingResourceIDs.Count == 0) correspondingResourceIDs = IdentifyVaccinationByAicAndDate(connection, vaccination);
                        if (correspondingResourceIDs.Count == 0) correspondingResourceIDs = IdentifyVaccinationByAtcAndDate(connection, vaccination);
                        if (correspondingResourceIDs.Count == 0) correspondingResourceIDs = IdentifyVaccinationByVaccineNameAndDate(connection, vaccination);

                        if (correspondingResourceIDs.Count > 0)
                        {
                            isResourceIdentified = true;
                            // The last three searches sort by data_upd descending, so among
                            // several matches the most recently updated one is taken.
                            vaccination.Attribute_id_vaccino_mw = correspondingResourceIDs[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }

            return vaccination;
        }

        /// <summary>
        /// Joins the cart_virtual entry id_vaccino_esterno attached to each vaccination row and
        /// compares its value; more than one hit is logged.
        /// </summary>
        private List<string> IdentifyVaccinationByExternalId(DbConnection connection, Vaccination vaccination)
        {
            List<string> correspondingResourceIDs = new List<string>();
            try
            {
                var id_esterno_vaccino = vaccination.Id_esterno_vaccino;
                if (!string.IsNullOrWhiteSpace(id_esterno_vaccino))
                {
                    // < Const INNER_JOIN_VIRTUAL_PREFIX >
                    string join  = "JOIN cart_virtual cv ON cv.codice = v.codice AND cv.virtual_id = 'vaccino' AND cv.virtual_sub_id = v.rowid AND cv.item_id = 'id_vaccino_esterno' ";
                    // < Variable cond/exc >
                    string where = $"WHERE v.codice = {vaccination.Attribute_id_paziente_mw.ToQuote()} AND cv.valore = {id_esterno_vaccino.ToQuote()} ";
                    // < Generic query >
                    correspondingResourceIDs = IdentifyVaccinationGetIdMwFormDb(connection, join, where);
                    if (correspondingResourceIDs.Count > 1)
                    {
                        LogError($"Trovate {correspondingResourceIDs.Count} vaccinazioni per {vaccination.Nome_persona} {vaccination.Cognome} con lo stesso ID esterno ({id_esterno_vaccino.ToQuote()})");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingResourceIDs;
        }

        /// <summary>
        /// Needs both the minsan code and the execution date; the date is compared as text with
        /// va_data.
        /// </summary>
        private List<string> IdentifyVaccinationByAicAndDate(DbConnection connection, Vaccination vaccination)
        {
            List<string> correspondingResourceIDs = new List<string>();
            try
            {
                var codice_minsan = vaccination.Codice_minsan;
                var data_esecuzione = vaccination.Data_esecuzione;
                // Cerca corrispondenza con AIC
                if (!string.IsNullOrWhiteSpace(codice_minsan) && !string.IsNullOrWhiteSpace(data_esecuzione))
                {
                    // < Const INNER_JOIN_VIRTUAL_PREFIX >
                    string join  = "";
                    // < Variable cond/exc >
                    string where = $"WHERE v.codice = {vaccination.Attribute_id_paziente_mw.ToQuote()} AND v.co_codifa = {codice_minsan.ToQuote()} AND v.va_data = {data_esecuzione.ToQuote()} ORDER BY v.data_upd DESC ";
                    // < Generic query >
                    correspondingResourceIDs = IdentifyVaccinationGetIdMwFormDb(connection, join, where);
                    if (correspondingResourceIDs.Count > 1)
                    {
                        LogError($"Trovate {correspondingResourceIDs.Count} vaccinazioni per {vaccination.Nome_persona} {vaccination.Cognome} con lo stesso AIC e data esecuzione ({codice_minsan.ToQuote()} e {data_esecuzione.ToQuote()})");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingResourceIDs;
        }

        /// <summary>
        /// Reaches the ATC code through the product table joined on the vaccination's product code.
        /// </summary>
        private List<string> IdentifyVaccinationByAtcAndDate(DbConnection connection, Vaccination vaccination)
        {
            List<string> correspondingResourceIDs = new List<string>();
            try
            {
                var codice_atc = vaccination.Codice_atc;
                var data_esecuzione = vaccination.Data_esecuzione;
                // Cerca corrispondenza con ATC
                if (!string.IsNullOrWhiteSpace(codice_atc) && !string.IsNullOrWhiteSpace(data_esecuzione))
                {
                    // < Const INNER_JOIN_VIRTUAL_PREFIX >
                    string join  = "JOIN mn_v_prodotti f ON v.co_codifa = f.codice_prodotto ";
                    // < Variable cond/exc >
                    string where = $"WHERE v.codice = {vaccination.Attribute_id_paziente_mw.ToQuote()} AND f.codice_atc = {codice_atc.ToQuote()} AND v.va_data = {data_esecuzione.ToQuote()} ORDER BY v.data_upd DESC ";
                    // < Generic query >
                    correspondingResourceIDs = IdentifyVaccinationGetIdMwFormDb(connection, join, where);
                    if (correspondingResourceIDs.Count > 1)
                    {
                        LogError($"Trovate {correspondingResourceIDs.Count} vaccinazioni per {vaccination.Nome_persona} {vaccination.Cognome} con lo stesso ATC e data esecuzione ({codice_atc.ToQuote()} e {data_esecuzione.ToQuote()})");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingResourceIDs;
        }

        /// <summary>
        /// Compares va_tipo with Nome_farmaco, which IntegrateVaccination may already have replaced
        /// with the catalogue product description.
        /// </summary>
        private List<string> IdentifyVaccinationByVaccineNameAndDate(DbConnection connection, Vaccination vaccination)
        {
            List<string> correspondingResourceIDs = new List<string>();
            try
            {
                var nome_farmaco = vaccination.Nome_farmaco;
                var data_esecuzione = vaccination.Data_esecuzione;
                // Cerca corrispondenza con Codice vaccino
                if (!string.IsNullOrWhiteSpace(nome_farmaco) && !string.IsNullOrWhiteSpace(data_esecuzione))
                {
                    // < Const INNER_JOIN_VIRTUAL_PREFIX >
                    string join  = "";
                    // < Variable cond/exc >
                    string where = $"WHERE v.codice = {vaccination.Attribute_id_paziente_mw.ToQuote()} AND v.va_tipo = {nome_farmaco.ToQuote()} AND v.va_data = {data_esecuzione.ToQuote()} ORDER BY v.data_upd DESC ";
                    // < Generic query >
                    correspondingResourceIDs = IdentifyVaccinationGetIdMwFormDb(connection, join, where);
                    if (correspondingResourceIDs.Count > 1)
                    {
                        LogError($"Trovate {correspondingResourceIDs.Count} vaccinazioni per {vaccination.Nome_persona} {vaccination.Cognome} con lo stesso nome vaccino e data esecuzione ({nome_farmaco.ToQuote()} e {data_esecuzione.ToQuote()})");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingResourceIDs;
        }

        /// <summary>
        /// Returns every cart_vaccini rowid matching the given join and where; the where fragment
        /// carries its own WHERE keyword and any ORDER BY.
        /// </summary>
        private List<string> IdentifyVaccinationGetIdMwFormDb(DbConnection connection, string join, string where)
        {
            List<string> correspondingResourceIDs = new List<string>();
            string query = $"SELECT v.rowid FROM cart_vaccini v {join}{where}";
            try
            {
                // Apertura DB e query
                using (DbCommand select = connection.CreateCommand())
                {
                    select.CommandText = query;

                    using (DbDataReader rdr = select.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            correspondingResourceIDs.Add(rdr[0].ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingResourceIDs;
        }

        private Diagnostic IdentifyDiagnostic(Diagnostic diagnostic, out bool isResourceIdentified)
        {
            isResourceIdentified = false;
            try
            {
                DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

                using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
                {
                    using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                    {
                        connection.ConnectionString = mWDbParam.ConnectionString();
                        connection.Open();

                        List<string> correspondingResourceIDs = new List<string>();

                        if (correspondingResourceIDs.Count > 0)
                        {
                            isResourceIdentified = true;
                            diagnostic.Attribute_id_referto_mw = correspondingResourceIDs[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }

            return diagnostic;
        }

        private List<string> IdentifyDiagnosticByExternalId(DbConnection connection, Diagnostic diagnostic)
        {
            List<string> correspondingResourceIDs = new List<string>();
            try
            {
                var codice_univoco_documento_corrente = diagnostic.ID_ESTERNO.Codice_univoco_documento_corrente;
                if (!string.IsNullOrWhiteSpace(codice_univoco_documento_corrente))
                {
                    // < Const INNER_JOIN_VIRTUAL_PREFIX >
                    string join  = "JOIN cart_virtual cv ON cv.codice = v.codice AND cv.virtual_id = 'vaccino' AND cv.virtual_sub_id = v.rowid AND cv.item_id = 'id_vaccino_esterno' ";
                    // < Variable cond/exc >
                    string where = $"WHERE v.codice = {diagnostic.Attribute_id_paziente_mw.ToQuote()} AND cv.valore = {codice_univoco_documento_corrente.ToQuote()} ";
                    // < Generic query >
                    correspondingResourceIDs = IdentifyDiagnosticGetIdMwFormDb(connection, join, where);
                    if (correspondingResourceIDs.Count > 1)
                    {
                        LogError($"Trovati {correspondingResourceIDs.Count} referti per {diagnostic.Nome_persona} {diagnostic.Cognome} con lo stesso ID esterno ({codice_univoco_documento_corrente.ToQuote()})");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingResourceIDs;
        }

        private List<string> IdentifyDiagnosticGetIdMwFormDb(DbConnection connection, string join, string where)
        {
            List<string> correspondingResourceIDs = new List<string>();
            string query = $"SELECT v.rowid FROM cart_vaccini v {join}{where}";
            try
            {
                // Apertura DB e query
                using (DbCommand select = connection.CreateCommand())
                {
                    select.CommandText = query;

                    using (DbDataReader rdr = select.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            correspondingResourceIDs.Add(rdr[0].ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return correspondingResourceIDs;
        }

        /// <summary>
        /// Decides the fate of one staged row from its status and performs the matching action,
        /// returning true when the caller should delete the row. The status checks are separate
        /// ifs, so a SOSPESO row promoted to DA_ACQUISIRE is imported in the same call.
        /// </summary>
        private bool AcquireRow(Dictionary<string, string> resourceRow, ResourceType resourceType)
        {
            bool isToBeRemove = false;
            // GetResource rebuilds the bean from the row's column values.
            IResource resource = resourceRow.GetResource();
            if (resource.Status.Equals(ResourceStatus.SOSPESO))
            {
                try
                {
                    bool datiCompletiPerAcquirire = false;
                    // With suspension off (0 days) a SOSPESO row is left as it is.
                    if (IsSuspensionActive(resourceType, CodiceRegione, out int numDaysToKeep))
                    {
                        string tableName = string.Empty;
                        // A Patient is rebuilt from the same row and identified again, since the
                        // patient may have entered the registry after staging.
                        var p = new Patient(resourceRow);
                        p = IdentifyPatient(p, out bool isPatientIdentified);

                        if (isPatientIdentified)
                        {
                            resource.Attribute_id_paziente_mw = p.Attribute_id_paziente_mw;
                            resource.Codice_fiscale = p.Codice_fiscale;
                            resource.Cognome = p.Cognome;
                            resource.Nome_persona = p.Nome_persona;
                            if (resource.Tipo_risorsa.Equals(ResourceType.VACCINAZIONE))
                            {
                                tableName = "imp_vaccinations";
                                // For vaccinations the data count as complete only when
                                // IntegrateVaccination finds the regional vaccine code.
                                IntegrateVaccination(resource as Vaccination, out datiCompletiPerAcquirire);
                                IdentifyVaccination(resource as Vaccination, out bool _);
                            }
                            else if (resource.Tipo_risorsa.Equals(ResourceType.REFERTO))
                            {
                                tableName = "imp_diagnostics";
                                datiCompletiPerAcquirire = true;
                                IdentifyDiagnostic(resource as Diagnostic, out bool _);
                            }
                            else
                            {
                                throw new NotSupportedException($"Tipo risorsa non gestito: {resource.Tipo_risorsa}");
                            }
                        }
                        if (isPatientIdentified && datiCompletiPerAcquirire)
                        {
                            // GetPostIdentificationStatus gives the next status for the type; a
                            // DA_APPROVARE status is staged again through AddTo_IMP_resources with
                            // the rebuilt patient, while other statuses fall through to the checks
                            // below.
                            resource.Status = resourceType.GetPostIdentificationStatus();
                            if (resource.Status.Equals(ResourceStatus.DA_APPROVARE))
                            {
                                AddTo_IMP_resources(tableName, new ConcurrentQueue<IResource>(new IResource[] { resource }), p, resource.Status);
                            }
                        }
                        else
                        {
                            // Example: with 30 days, a row whose file is 31 days old is reported
                            // SCARTATO with the patient-not-found note and deleted; at 29 days it
                            // stays SOSPESO for a later pass.
                            var hideRow = (DateTime.Now - resource.File_timestamp).TotalDays > numDaysToKeep;
                            if (hideRow) AddTo_IMP_4_REPORTS(resource, ResourceStatus.SCARTATO, NOTA_STATUS_PAZIENTE_NON_PRESENTE_IN_ANAGRAFICA);
                            isToBeRemove = hideRow;
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            if (resource.Status.Equals(ResourceStatus.DA_CANCELLARE))
            {
                isToBeRemove = true;
            }
            // Only rejected reports are reported and deleted; a rejected vaccination row is kept.
            if (resource.Status.Equals(ResourceStatus.RIFIUTATO))
            {
                try
                {
                    if (resource.Tipo_risorsa.Equals(ResourceType.REFERTO))
                    {
                        AddTo_IMP_4_REPORTS(resource, ResourceStatus.RIFIUTATO, NOTA_STATUS_REFERTO_RIFIUTATO);
                        isToBeRemove = true;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            if (resource.Status.Equals(ResourceStatus.DA_ACQUISIRE))
            {
                // Every DA_ACQUISIRE path below writes an outcome report and returns true.
                DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                try
                {
                    if (resource.Tipo_risorsa.Equals(ResourceType.VACCINAZIONE))
                    {
                        IVaccinoAdapter<Vaccino> vaccinoAdapter = new VaccinoAdapter(mWDbParam);
                        var discardVaccino = false;
                        // A target id means an update: the stored vaccination is loaded to compare
                        // import timestamps.
                        if (!string.IsNullOrWhiteSpace(resource.Attribute_id_risorsa_mw))
                        {
                            var daArchiviareVaccino = vaccinoAdapter.GetVaccinoByID(resource.Attribute_id_risorsa_mw, resource.Attribute_id_paziente_mw);
                            var databaseImportTimestamp = daArchiviareVaccino.ImportTimestamp;
                            // An empty import timestamp marks a vaccination entered by hand; it is
                            // kept when PreservaRisorseInseriteManualmente is on, otherwise
                            // overwritten.
                            if (string.IsNullOrWhiteSpace(databaseImportTimestamp))
                            {
                                if (PreservaRisorseInseriteManualmente)
                                {
                                    AddTo_IMP_4_REPORTS(resource, ResourceStatus.RIFIUTATO, NOTA_STATUS_PRESENTI_DATI_INSERITI_MANUALMENTE);
                                    discardVaccino = true;
                                    isToBeRemove = true;
                                }
                            }
                            else
                            {
                                var latestTimestamp = DateTime.ParseExact(databaseImportTimestamp, DATE_TIMESTAMP_MICROSECONDS, CultureInfo.InvariantCulture);
                                // A stored import timestamp later than this resource's means newer
                                // data is already in the record, so the row is rejected with that
                                // note and deleted.
                                if (latestTimestamp > resource.Import_timestamp)
                                {
                                    AddTo_IMP_4_REPORTS(resource, ResourceStatus.RIFIUTATO, NOTA_STATUS_PRESENTI_DATI_PIU_AGGIORNATI);
                                    discardVaccino = true;
                                    isToBeRemove = true;
                                }
                            }
                        }
                        if (!discardVaccino)
                        {
                            Vaccino vaccino = (resource as Vaccination).GetVaccino(MedicoEAssociantiPerIdentificazioneAssistito);
                            var esito = vaccinoAdapter.Insert(new List<Vaccino> { vaccino });
                            // Outcome: insert ok and no target id gives ACQUISITO with the
                            // new-vaccination note; ok with a target id gives AGGIORNATO; a failed
                            // insert gives DA_NOTIFICARE_NO_PAZIENTE with the unrecognised-data
                            // note.
                            AddTo_IMP_4_REPORTS(resource, esito ? string.IsNullOrWhiteSpace(resource.Attribute_id_risorsa_mw) ? ResourceStatus.ACQUISITO : ResourceStatus.AGGIORNATO : ResourceStatus.DA_NOTIFICARE_NO_PAZIENTE, esito ? string.IsNullOrWhiteSpace(resource.Attribute_id_risorsa_mw) ? NOTA_STATUS_INSERITA_NUOVA_VACCINAZIONE : NOTA_STATUS_AGGIORNATA_VACCINAZIONE : NOTA_STATUS_FALLITO_INSERIMENTO);
                            isToBeRemove = true;
                        }
                    }
                    else if (resource.Tipo_risorsa.Equals(ResourceType.REFERTO))
                    {
                        IAccertamentoPrescrAdapter<Accertamento> accertamentoAdapter = new AccertamentoPrescrAdapter(mWDbParam);
                        var discardAccertamento = false;
                        Accertamento daArchiviareAccertament = null;
                        if (!string.IsNullOrWhiteSpace(resource.Attribute_id_risorsa_mw))
                        {
                            daArchiviareAccertament = accertamentoAdapter.GetAccertamentoByID(resource.Attribute_id_risorsa_mw, resource.Attribute_id_paziente_mw);
                            var databaseImportTimestamp = daArchiviareAccertament?.ImportTimestamp;
                            // For reports a missing stored record or timestamp simply skips the
                            // freshness check; there is no manual-entry rule here.
                            if (!string.IsNullOrWhiteSpace(databaseImportTimestamp))
                            {
                                var latestTimestamp = DateTime.ParseExact(databaseImportTimestamp, DATE_TIMESTAMP_MICROSECONDS, CultureInfo.InvariantCulture);
                                if (latestTimestamp > resource.Import_timestamp)
                                {
                                    AddTo_IMP_4_REPORTS(resource, ResourceStatus.RIFIUTATO, NOTA_STATUS_PRESENTI_DATI_PIU_AGGIORNATI);
                                    discardAccertamento = true;
                                    isToBeRemove = true;
                                }
                            }
                        }
                        if (!discardAccertamento)
                        {
                            Dictionary<Type, IList> dizDbModel = new Dictionary<Type, IList>();
                            // GetAccertamento receives the stored record, null for a new one. The
                            // same dictionary is reused: the report model is inserted first, then
                            // attachment models are added and the attachment adapter inserts from
                            // it.
                            Accertamento accertamento = (resource as Diagnostic).GetAccertamento(daArchiviareAccertament);
                            bool esito_accertamento = false;
                            accertamentoAdapter.GetDbModel(accertamento, dizDbModel);
                            esito_accertamento = accertamentoAdapter.Insert(dizDbModel);

                            // Inserimento allegati
                            var allegatiAdapter = new AllegatiAdapter(mWDbParam);
                            var allegati = (resource as Diagnostic).GetAllegati();
                            allegati.ForEach(a =>
                            {
                                try
                                {
                                    // Destination is the ImgDir option when it is an absolute
                                    // path, otherwise the host's Immagini folder.
                                    var destFolder = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "ImgDir");
                                    destFolder = Path.IsPathRooted(destFolder) ? destFolder : Path.Combine(Tools.GetMillewinDir(), "Immagini");

                                    var sourceFullPath = a.FullPathName;
                                    var sourceFileName = Path.GetFileName(sourceFullPath);
                                    // Each copy gets a GUID name in N format plus the source
                                    // extension, made unique against files already in the
                                    // destination.
                                    var randomName = Guid.NewGuid().ToString("N") + Path.GetExtension(a.FullPathName);

                                    var copyToFullPath = Tools.GetUniqueFilename(Path.Combine(destFolder, randomName));
                                    // Keyed by file id and source name: the first report of the
                                    // file naming an attachment stores its target and copies it;
                                    // later reports get the stored path, their candidate differs
                                    // and no second copy is made.
                                    var uniqueFileName = sessionAttachments.GetOrAdd(resource.File_id + "_" + sourceFileName, copyToFullPath);

                                    // Copy the file...
                                    if (copyToFullPath.Equals(uniqueFileName) && File.Exists(sourceFullPath) && IsInsideDownloadPath(sourceFullPath))
                                    {
                                        // Copied only if the source still exists and lies inside
                                        // DownloadPath.
                                        File.Copy(sourceFullPath, uniqueFileName);
                                    }

                                    // The attachment record points at the copy, even when an
                                    // earlier report made it.
                                    a.FullPathName = uniqueFileName;
                                    a.NomeDirectory = Path.GetDirectoryName(uniqueFileName);
                                    a.NomeFile = Path.GetFileName(uniqueFileName);

                                    allegatiAdapter.GetDbModel(a, dizDbModel);
                                }
                                catch (Exception ex)
                                {
                                    // A failing attachment is logged and left out of the model;
                                    // the others and the report still proceed.
                                    LogError(ex.Message, ex);
                                }
                            });

                            bool esito_allegati = allegatiAdapter.Insert(dizDbModel);
                            if (esito_allegati)
                            {
                                // The external attachment importer is called only when its class
                                // option is configured; each attachment is sent, followed by one
                                // call for the report with null ids and page 0.
                                if (!string.IsNullOrEmpty((string)ManagerProxy.getInstance()?.PropertiesManager?.getResourceForNation("", "class_GestioneAllegatiCOM")))
                                {
                                    bool isDebugActive = "yes".Equals((string)ManagerProxy.getInstance()?.PropertiesManager?.getResourceForNation("", "debug"), StringComparison.OrdinalIgnoreCase);
                                    var importer = new GestioneAllegatiCom.Importer();
                                    // The attachment id is passed through StringToHex and the type
                                    // as the lower-cased first letter of its enum name.
                                    allegati.ForEach(a => importer.InviaAllegato(isDebugActive, a.IdMedico.IdEsa, a.IdPazienteMw.IdEsa, a.Id.StringToHex(), a.Tipo.ToString().Substring(0,1).ToLowerInvariant(), a.Pagina));
                                    importer.InviaAllegato(isDebugActive, accertamento.IdMedico.IdEsa, accertamento.IdPazienteMw.IdEsa, null, null, 0);
                                }
                            }

                            // On success both the new and the existing-report case give ACQUISITO
                            // with the new-report note; a failed report insert gives
                            // DA_NOTIFICARE_NO_PAZIENTE with the unrecognised-data note.
                            ResourceStatus statusAggiornamento = ResourceStatus.ACQUISITO;
                            string notaAggiornamento = NOTA_STATUS_INSERITO_NUOVO_REFERTO;
                            AddTo_IMP_4_REPORTS(resource, esito_accertamento ? string.IsNullOrWhiteSpace(resource.Attribute_id_risorsa_mw) ? ResourceStatus.ACQUISITO : statusAggiornamento : ResourceStatus.DA_NOTIFICARE_NO_PAZIENTE, esito_accertamento ? string.IsNullOrWhiteSpace(resource.Attribute_id_risorsa_mw) ? NOTA_STATUS_INSERITO_NUOVO_REFERTO : notaAggiornamento : NOTA_STATUS_FALLITO_INSERIMENTO);
                            isToBeRemove = true;
                            // The host is told the report is complete for the patient when a data
                            // manager is set.
                            _dataManager?.CompletaAccertamentoCalcolato(new IdMwPatient(resource.Attribute_id_paziente_mw), resource.Attribute_id_risorsa_mw);
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else if (resource.Status.Equals(ResourceStatus.NOTIFICATO))
            {
                // Notified rows were already sent by ShowNotifications and are only deleted.
                isToBeRemove = true;
            }


            return isToBeRemove;
        }

        /// <summary>
        /// Aggiorna la tabella temporanea di attesa approvazione della procedura
        /// </summary>
        /// <param name="patientsForFileQueue"></param>
        /// <param name="status"></param>
        private void AddTo_IMP_PATIENTS(ConcurrentQueue<Patient> patientsForFileQueue, ResourceStatus status)
        {
            // Writes every buffered patient of one file in a single multi-row INSERT with the
            // given status, draining the queue; Identify calls it only after enqueuing at least
            // one patient, so a row always precedes the trimmed separator.
            string tableName = "imp_patients";
            try
            {
                using (MilleDbStorage milledb = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    StringBuilder sb = new StringBuilder($"INSERT INTO {tableName} ({GetSqlColumnsForInsert(new Patient())}) VALUES ");
                    while (patientsForFileQueue.TryDequeue(out Patient patient))
                    {
                        patient.Status = status;
                        sb.Append("(").Append(GetSqlRowForInsert(patient)).Append("), ");
                    }
                    // Removes the last ", " separator, e.g. "(a), (b), " becomes "(a), (b)".
                    sb.Length -= 2;
                    milledb.SqlExecute(sb.ToString());
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Aggiorna la tabella temporanea di attesa approvazione della procedura
        /// </summary>
        /// <param name="transposedResourcesQueue"></param>
        /// <param name="patient"></param>
        /// <param name="status"></param>
        private void AddTo_IMP_resources(string tableName, ConcurrentQueue<IResource> transposedResourcesQueue, Patient patient, ResourceStatus status)
        {
            // Stages one patient's resources from one file: copies identity from the patient,
            // resolves catalogue data, computes a content digest, then inserts new rows in one
            // batch or updates a staged row with the same digest, writing or refreshing each
            // report entry.
            try
            {
                DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
                {
                    // Column order comes from a fresh bean of the table's type and must match
                    // GetRowValuesFromResource for every resource, index by index.
                    List<string> allColumnNames = tableName.Equals("imp_vaccinations")
                        ? GetColumnNamesFromResource(new Vaccination()).ToList()
                        : GetColumnNamesFromResource(new Diagnostic()).ToList()
                    ;
                    // The report_id position is found once so each row's report id can be placed
                    // into its values.
                    int reportIdColumIndex = allColumnNames.IndexOf("report_id");
                    StringBuilder sb = new StringBuilder($"INSERT INTO {tableName} ({string.Join(", ", allColumnNames)}) VALUES ");
                    var newInsert = 0;
                    ResourceStatus initialStatus = status;
                    while (transposedResourcesQueue.TryDequeue(out IResource resource))
                    {
                        // Each resource starts from the caller's status; an unknown vaccine lowers
                        // it to SOSPESO or SCARTATO for that resource only.
                        status = initialStatus;
                        #region Inizio raccolta dati
                        // Identity fields come from the matched patient, so all resources of a
                        // patient share them, including an empty id when unmatched.
                        resource.Attribute_id_paziente_mw = patient.Attribute_id_paziente_mw;
                        resource.IDENTIFICATIVO_PRIVATO.Identificativo = patient.IDENTIFICATIVO_PRIVATO.Identificativo;
                        resource.IDENTIFICATIVO_PRIVATO.Identificativo_codice_fonte = patient.IDENTIFICATIVO_PRIVATO.Identificativo_codice_fonte;
                        resource.Codice_fiscale = patient.Codice_fiscale;
                        resource.Cognome = patient.Cognome;
                        resource.Nome_persona = patient.Nome_persona;
                        #endregion

                        // Blocco dedicato all'identificazione ed alla ricerca del codice MW di corrispondenza
                        if (tableName.Equals("imp_vaccinations"))
                        {
                            // Fills vaccine names, the regional vaccine code and the risk-category
                            // code; an unknown vaccine cannot be imported yet.
                            IntegrateVaccination(resource as Vaccination, out bool isVaccineKnown);
                            if (!isVaccineKnown)
                            {
                                bool isSuspensionActive = IsSuspensionActive(patient.Tipo_risorsa, CodiceRegione, out int daysToKeep); ;
                                status = isSuspensionActive ? ResourceStatus.SOSPESO : ResourceStatus.SCARTATO;
                            }
                            if (status == ResourceStatus.DA_ACQUISIRE)
                            {
                                // A vaccination ready for import raises the TO_VIEW flag and is
                                // linked to an existing record of the patient when one is found.
                                _nextStatusToShowForVaccinations = ImportStatus.TO_VIEW;
                                IdentifyVaccination(resource as Vaccination, out bool _);
                            }
                        }
                        else if (tableName.Equals("imp_diagnostics"))
                        {
                            if (status == ResourceStatus.DA_ACQUISIRE || status == ResourceStatus.DA_APPROVARE)
                            {
                                // Reports to approve or acquire raise TO_APPROVE for diagnostics;
                                // notification reports raise the notifications flag instead.
                                _nextStatusToShowForDiagnostics = ImportStatus.TO_APPROVE;
                                IdentifyDiagnostic(resource as Diagnostic, out bool _);
                            }
                            if (status == ResourceStatus.DA_NOTIFICARE_NO_PAZIENTE)
                            {
                                _nextStatusToShowForNotifications = ImportStatus.TO_APPROVE;
                                IdentifyDiagnostic(resource as Diagnostic, out bool _);
                            }
                        }


                        resource.Status = status;

                        // Il passo successivo è normalizzare TUTTI i campi nel formato di inserimento in DB di campo valato
                        List<string> values = GetRowValuesFromResource(resource).ToList();

                        // Calcolo del digest md5 della risorsa sui soli campi di contenuto
                        var valuePairs = allColumnNames.Select((colName, index) => (col: colName, val: values[index]));
                        // The digest skips file metadata, attachments, ids, statuses, grouping and
                        // compilation or transmission dates, so the same clinical content from
                        // another file or another transmission hashes the same and can be matched.
                        var filteredPairs = valuePairs.Where(t => !t.col.StartsWith("file_")
                                                                  && !t.col.StartsWith("ALLEGATO_")
                                                                  && !t.col.Equals("userid")
                                                                  && !t.col.Equals("rowid")
                                                                  && !t.col.Equals("report_id")
                                                                  && !t.col.Equals("import_timestamp")
                                                                  && !t.col.Equals("tipo_risorsa")
                                                                  && !t.col.Equals("resource_md5")
                                                                  && !t.col.Equals("status")
                                                                  && !t.col.Equals("attribute_id_paziente_mw")
                                                                  && !t.col.Equals("attribute_id_risorsa_mw")
                                                                  && !t.col.Equals("attribute_id_vaccino_mw")
                                                                  && !t.col.Equals("attribute_id_referto_mw")
                                                                  && !t.col.Equals("attribute_io_id_paziente")
                                                                  && !t.col.Equals("attribute_io_id_prescrizione")
                                                                  && !t.col.Equals("ioid_record")
                                                                  && !t.col.Equals("ioid_padre")
                                                                  && !t.col.Equals("PRESCRIZIONE_PADRE_attribute_id_referto_mw")
                                                                  && !t.col.Equals("PRESCRIZIONE_PADRE_attribute_io_id_prescrizione")
                                                                  && !t.col.Equals("attribute_acquisire_automaticamente")
                                                                  && !t.col.Equals("attribute_lista_possibili_codici_richiesta")
                                                                  && !t.col.Equals("codice_branca")
                                                                  && !t.col.Equals("descrizione_branca")
                                                                  && !t.col.Equals("GRUPPO_attribute_codice_gruppo")
                                                                  && !t.col.Equals("GRUPPO_attribute_descrizione_gruppo")
                                                                  && !t.col.Equals("data_compilazione")
                                                                  && !t.col.Equals("data_trasmissione")
                            );
                        using (MD5 md5 = MD5.Create())
                        {
                            // The filtered column and value pairs are serialised by Json.NET as
                            // objects with Item1 and Item2, then hashed with MD5 over their ASCII
                            // bytes into upper-case hex without dashes.
                            resource.Resource_md5 = BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(filteredPairs)))).Replace("-", string.Empty);
                        }
                        // Written back into the values list, which was built before the digest was
                        // known.
                        values[allColumnNames.IndexOf("resource_md5")] = resource.Resource_md5.ToQuote();
                        // cerca righe con lo stesso contenuto
                        Dictionary<string, string> record;
                        // GetResourceRows returns candidates only when merging is on for the type;
                        // otherwise every resource is inserted as new.
                        if ((record = GetResourceRows(tableName, resource).FirstOrDefault()) == null)
                        {
                            string str_Status = "NULL";
                            // Blocco dedicato alla sospensione
                            if (status == ResourceStatus.DA_APPROVARE || status == ResourceStatus.SOSPESO || status == ResourceStatus.SCARTATO)
                            {
                                // Example: a SOSPESO vaccination with a matched patient gets
                                // "Vaccino non ancora presente nel prontuario"; a SCARTATO report
                                // without a matched patient gets "Paziente non presente in
                                // anagrafica".
                                string statusNote = status == ResourceStatus.DA_APPROVARE
                                    ? NOTA_STATUS_REFERTO_DA_APPROVARE
                                    : status == ResourceStatus.SOSPESO
                                        ? string.IsNullOrWhiteSpace(patient.Attribute_id_paziente_mw)
                                            ? NOTA_STATUS_PAZIENTE_NON_ANCORA_PRESENTE_IN_ANAGRAFICA : resource is Vaccination
                                            ? NOTA_STATUS_FARMACO_NON_ANCORA_PRESENTE_NEL_PRONTUARIO
                                            : NOTA_STATUS_REFERTO_NON_ANCORA_PRESENTE_NEL_CATALOGO
                                        : string.IsNullOrWhiteSpace(patient.Attribute_id_paziente_mw) ? NOTA_STATUS_PAZIENTE_NON_PRESENTE_IN_ANAGRAFICA : resource is Vaccination
                                            ? NOTA_STATUS_FARMACO_NON_PRESENTE_NEL_PRONTUARIO
                                            : NOTA_STATUS_REFERTO_NON_PRESENTE_NEL_CATALOGO;
                                // Returns the report rowid as text, or NULL for reports with a
                                // parent prescription, which goes into the report_id column.
                                str_Status = AddTo_IMP_4_REPORTS(resource, status, statusNote);
                            }
                            values[reportIdColumIndex] = str_Status;
                            // SCARTATO resources get only the report entry and no staging row.
                            if (!status.Equals(ResourceStatus.SCARTATO))
                            {
                                sb.Append("(").Append(string.Join(", ", values)).Append("), ");
                                newInsert++;
                            }
                        }
                        else
                        {
                            // A status text that does not parse leaves oldStatus at the enum's
                            // default value.
                            _ = Enum.TryParse<ResourceStatus>(record["status"], out ResourceStatus oldStatus);
                            // An existing row is left alone unless this file is newer or the row
                            // moves from SOSPESO to DA_APPROVARE; e.g. the same file processed
                            // again has an equal timestamp and is skipped.
                            if (resource.File_timestamp <= DateTime.Parse(record["file_timestamp"]) && (!oldStatus.Equals(ResourceStatus.SOSPESO) || !status.Equals(ResourceStatus.DA_APPROVARE)))
                            {
                                continue;
                            }
                            // Reports already DA_ACQUISIRE or RIFIUTATO are never overwritten.
                            if (resource is Diagnostic && new ResourceStatus[] { ResourceStatus.DA_ACQUISIRE, ResourceStatus.RIFIUTATO }.Contains(oldStatus)) {
                                continue;
                            }

                            // Update Into
                            string sql = $"UPDATE {tableName} {GetSqlForUpdate(resource, new List<string> { "report_id" })} WHERE rowid = {record["rowid"]}";
                            // Every column but report_id is overwritten, keeping the link to the
                            // existing report.
                            milledb.SqlExecute(sql);

                            // Aggiornamento status sul report
                            var newUpdateStatus = status.Equals(ResourceStatus.DA_APPROVARE) ? ", status = 'DA_APPROVARE', nota_status = " + NOTA_STATUS_REFERTO_DA_APPROVARE.ToQuote() + " " : "";
                            var report_id = record["report_id"];
                            if (!string.IsNullOrWhiteSpace(report_id))
                            {
                                // The report gets the new timestamps and is unarchived; for
                                // DA_APPROVARE its status and note are reset as well.
                                sql = $"UPDATE imp_4_reports SET file_timestamp = {resource.File_timestamp.ToString(DATE_TIMESTAMP_MICROSECONDS).ToQuote()}, import_timestamp = {resource.Import_timestamp.ToString(DATE_TIMESTAMP_MICROSECONDS).ToQuote()} , archiviato = 'false' {newUpdateStatus}WHERE rowid = {report_id}";
                                milledb.SqlExecute(sql);
                            }
                        }
                    }
                    // Trims the final ", "; when nothing was queued for insert the statement is
                    // never executed.
                    sb.Length -= 2;
                    // Aggiunta della clausola di return per le righe processate
                    if (newInsert > 0 && !initialStatus.Equals(ResourceStatus.SCARTATO))
                    {
                        // RETURNING yields the new rowids; they are read only for SOSPESO batches,
                        // to pre-claim them in lockedDbRows so this instance does not retry them
                        // at once.
                        sb.Append(" RETURNING rowid");
                        using (DbConnection conn = milledb.ProviderFactory.CreateConnection())
                        {
                            conn.ConnectionString = mWDbParam.ConnectionString();
                            conn.Open();
                            using (DbCommand select = conn.CreateCommand())
                            {
                                select.CommandText = sb.ToString();
                                using (DbDataReader rdr = select.ExecuteReader())
                                {
                                    if (initialStatus.Equals(ResourceStatus.SOSPESO))
                                    {
                                        List<string> rowids = new List<string>();
                                        while (rdr.Read())
                                        {
                                            rowids.Add(rdr[0].ToString());
                                        }
                                        rowids.ForEach(rowid => lockedDbRows.TryAdd(tableName + "_" + rowid, 0));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }

        }

        /// <summary>
        /// Creates or updates the report entry for a resource and returns its rowid as text; a
        /// diagnostic with a parent prescription id gets no entry and returns NULL.
        /// </summary>
        private string AddTo_IMP_4_REPORTS(IResource resource, ResourceStatus status, string statusNote)
        {
            string tableName = "imp_4_reports";
            string report_id = "NULL";

            if (!(resource is Diagnostic) || string.IsNullOrEmpty((resource as Diagnostic).PRESCRIZIONE_PADRE.Attribute_io_id_prescrizione))
            {
                Report report = resource.GetReport(status, statusNote);
                report.Cognome_medico_destinatario = MedicoPerIdentificazioneAssistito.Cognome;
                // The recipient first name is stored in title case under the current culture, so
                // an upper-case name becomes capitalised word by word.
                report.Nome_medico_destinatario = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(MedicoPerIdentificazioneAssistito.Nome.ToLower());

                report_id = report.Report_id.ToString();
                try
                {
                    using (MilleDbStorage milledb = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                    {
                        Dictionary<string, string> record;
                        // GetReportRows searches by report id, then by digest and by identity
                        // fields when merging is on.
                        if ((record = GetReportRows(report, resource).FirstOrDefault()) == null)
                        {
                            // Insert Into
                            string sql = $"INSERT INTO {tableName} ({GetSqlColumnsForInsert(new Report())}) VALUES ({GetSqlRowForInsert(report)}) RETURNING rowid";
                            // A new report's rowid is written back to the resource's staging row
                            // through resource.Rowid.
                            report_id = ((int)milledb.ScalarExecute(sql)).ToString();

                            // Aggiorno la tabella di Mille con il riferimento al report appena inserito
                            sql = $"UPDATE {resource.Tipo_risorsa.GetTableName()} SET report_id = {report_id} " +
                                  $"WHERE rowid = {resource.Rowid}";
                            milledb.SqlExecute(sql);
                        }
                        else
                        {
                            report_id = record["rowid"];
                            // An existing report is updated only when this file is as new or
                            // newer; an older file leaves it unchanged.
                            if (report.File_timestamp >= DateTime.Parse(record["file_timestamp"]))
                            {
                                if (new ResourceStatus[] { ResourceStatus.AGGIORNATO }.Contains(status))
                                {
                                    // Example: AGGIORNATO against a stored ACQUISITO report with
                                    // the same digest is recorded as INVARIATO with the same-data
                                    // note.
                                    if (new string[] { ResourceStatus.ACQUISITO.ToString(), ResourceStatus.AGGIORNATO.ToString(), ResourceStatus.INVARIATO.ToString() }.Contains(record["status"]) && report.Resource_md5.Equals(record["resource_md5"]))
                                    {
                                        report.Status = ResourceStatus.INVARIATO;
                                        report.Nota_status = NOTA_STATUS_PRESENTI_DATI_IDENTICI;
                                    }
                                }

                                // Update Into
                                string sql = $"UPDATE {tableName} {GetSqlForUpdate(report)} WHERE rowid = {report_id}";
                                milledb.SqlExecute(sql);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, ex);
                    throw;
                }
            }

            return report_id;
        }
        /// <summary>
        /// In fase di revisione si è deciso di non accorpare i reports che potrebbero contenere dei dati differenti in OF e IM
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        private static bool isDaNonAccorpare(IResource resource)
        {
            // Reports whose prescription code is one of these two are never merged by
            // GetReportRows.
            return resource is Diagnostic && (((Diagnostic)resource).Codice_mw_prescrizione.Equals("7167") || ((Diagnostic)resource).Codice_mw_prescrizione.Equals("7276"));
        }

        /// <summary>
        /// Returns this doctor's staged rows with the same digest, only when merging is on for the
        /// type; otherwise an empty sequence, which makes the caller insert.
        /// </summary>
        private IEnumerable<Dictionary<string, string>> GetResourceRows(string tableName, IResource resource)
        {
            IEnumerable<Dictionary<string, string>> records = Enumerable.Empty<Dictionary<string, string>>();
            var notCrossCheck = false;
            if (tableName.Equals("imp_vaccinations") && AccorpaVaccinazioniDuplicate)
            {
                notCrossCheck = true;
            }
            // I prelievi ricevono troppi aggiornamenti per un accorpamento sicuro
            if (tableName.Equals("imp_diagnostics") && AccorpaRefertiDuplicati)
            {
                // Reports with one of these four prescription codes are never merged, even with
                // the option on.
                notCrossCheck = !new string[] { "4295", "5631", "5632", "4022" }.Contains((resource as Diagnostic).Codice_mw_prescrizione);
            }
            if (notCrossCheck)
            {
                records = GetRowsWhere("WHERE codice_fiscale_medico_destinatario = " + MedicoPerIdentificazioneAssistito.CodiceFiscale.ToQuote() + " AND resource_md5 = " + resource.Resource_md5.ToQuote(), tableName);
            }

            return records;
        }

        /// <summary>
        /// Finds an existing report by stored report id; failing that and with merging allowed, by
        /// digest for this doctor, and then by type, recipient, patient identity and descriptive
        /// fields.
        /// </summary>
        private IEnumerable<Dictionary<string, string>> GetReportRows(Report report, IResource resource)
        {
            string tableName = "imp_4_reports";
            IEnumerable<Dictionary<string, string>> records = Enumerable.Empty<Dictionary<string, string>>();
            string rowId = report.Report_id.ToString();
            // A blank Report_id skips the direct lookup; an id with no matching row falls through
            // to the merge searches.
            if (string.IsNullOrWhiteSpace(rowId) || (records = GetRows(rowId, tableName)).FirstOrDefault() == null)
            {
                if (AccorpaReportsDuplicati && !isDaNonAccorpare(resource))
                {
                    if ((records = GetRowsWhere("WHERE codice_fiscale_medico_destinatario = " + MedicoPerIdentificazioneAssistito.CodiceFiscale.ToQuote() + " AND resource_md5 = " + report.Resource_md5.ToQuote(), tableName)).FirstOrDefault() == null)
                    {
                        // coalesce turns a NULL patient id into an empty string so it can equal a
                        // blank value.
                        records =
                          GetRowsWhere("WHERE tipo_risorsa = " + report.Tipo_risorsa.ToString().ToQuote()
                            + " AND codice_fiscale_medico_destinatario = " + report.Codice_fiscale_medico_destinatario.ToQuote()
                            + " AND cognome_medico_destinatario = " + report.Cognome_medico_destinatario.ToQuote()
                            + " AND nome_medico_destinatario = " + report.Nome_medico_destinatario.ToQuote()
                            + " AND codice_fiscale = " + report.Codice_fiscale.ToQuote()
                            + " AND cognome = " + report.Cognome.ToQuote()
                            + " AND nome_persona = " + report.Nome_persona.ToQuote()
                            + " AND coalesce(attribute_id_paziente_mw,'') = " + report.Attribute_id_paziente_mw.ToQuote()
                            + " AND descrizione_risorsa = " + report.Descrizione_risorsa.ToQuote()
                            + " AND dettaglio = " + report.Dettaglio.ToQuote()
                            + " AND info_aggiuntive = " + report.Info_aggiuntive.ToQuote()
                            + " "
                            , tableName);
                    }
                }
            }

            return records;
        }

        private IEnumerable<Dictionary<string, string>> GetRows(string rowid, string tableName)
        {
            // Alias v matches the SELECT v.* built by GetRowsWhere; a blank rowid returns nothing
            // without a query.
            return string.IsNullOrWhiteSpace(rowid) ?  Enumerable.Empty<Dictionary<string, string>>() : GetRowsWhere("WHERE v.rowid = " + rowid + " ", tableName);
        }

        private IEnumerable<Dictionary<string, string>> GetRows(List<string> rowids, string tableName)
        {
            // The ids are joined into one IN list; an empty list returns nothing without a query.
            return rowids.Count <= 0 ? Enumerable.Empty<Dictionary<string, string>>() : GetRowsWhere("WHERE v.rowid IN (" + string.Join(", ", rowids) + ") ", tableName);
        }

        /// <summary>
        /// Lazy: the connection opens when enumeration starts and closes when it ends or the
        /// enumerator is disposed, and each enumeration runs the query again; every row becomes a
        /// map from column name to text.
        /// </summary>
        private static IEnumerable<Dictionary<string, string>> GetRowsWhere(string where, string tableName)
        {
            DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
            {
                using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                {
                    connection.ConnectionString = mWDbParam.ConnectionString();
                    connection.Open();
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT v.* FROM " + tableName + " v " + where + " ";
                        using (DbDataReader rdr = command.ExecuteReader())
                        {
                            var columnNames = Enumerable.Range(0, rdr.FieldCount).Select(rdr.GetName).ToList();
                            while (rdr.Read())
                            {
                                yield return Enumerable.Range(0, rdr.FieldCount).ToDictionary(i => columnNames[i], i => {
                                    object v = rdr[i];
                                    // Dates are rendered in the seven-digit pattern so
                                    // DateTime.Parse and ParseExact elsewhere read them back;
                                    // DBNull becomes an empty string.
                                    return v.GetType() == typeof(DateTime) ? (v as DateTime?)?.ToString(DATE_TIMESTAMP_MICROSECONDS) : v.ToString();
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts rows using alias r, so where fragments use unqualified columns or r.
        /// </summary>
        private int GetRowsCountWhere(string where, string tableName)
        {
            DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
            {
                using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                {
                    connection.ConnectionString = mWDbParam.ConnectionString();
                    connection.Open();
                    using (DbCommand select = connection.CreateCommand())
                    {
                        select.CommandText = "SELECT count(r.*) FROM " + tableName + " r " + where + " ";
                        return Convert.ToInt32(select.ExecuteScalar());
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern returning only rowids as strings; failures are logged and rethrown.
        /// </summary>
        private List<string> GetRowids(string where, string tableName)
        {
            List<string> rowids = new List<string>();
            try
            {
                DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
                {
                    using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                    {
                        connection.ConnectionString = mWDbParam.ConnectionString();
                        connection.Open();
                        using (DbCommand select = connection.CreateCommand())
                        {
                            select.CommandText = "SELECT r.rowid FROM " + tableName + " r " + where;
                            using (DbDataReader rdr = select.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    rowids.Add(rdr[0].ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }

            return rowids;
        }


        /// <summary>
        /// Cancella una risorsa da IMP_XXX
        /// </summary>
        /// <param name="rowid">l'id fisico su db</param>
        /// <param name="tableName">nome tabella</param>
        /// <returns>true se cancellata, false altrimenti</returns>
        private bool DeleteRow(string rowid, string tableName)
        {
            // Returns true only when a row was deleted; a blank rowid skips the query, and a
            // database error is logged and swallowed, both giving false.
            int nAffectedRows = -1;
            try
            {
                if (!string.IsNullOrWhiteSpace(rowid))
                {
                    DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                    using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
                    {
                        using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                        {
                            connection.ConnectionString = mWDbParam.ConnectionString();
                            connection.Open();
                            using (DbCommand delete = connection.CreateCommand())
                            {
                                delete.CommandText = $"DELETE FROM {tableName} WHERE rowid = {rowid}";
                                LogDebug($"DELETE_ROW: {delete.CommandText}");
                                nAffectedRows = delete.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
            }

            return nAffectedRows > 0;
        }

        /// <summary>
        /// set and where are raw SQL fragments with their keywords, e.g. "SET status = 'X'" and
        /// "WHERE rowid = 5" give "UPDATE t SET status = 'X' WHERE rowid = 5".
        /// </summary>
        internal static void UpdateRows(string set, string where, string tableName)
        {
            DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
            {
                using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                {
                    connection.ConnectionString = mWDbParam.ConnectionString();
                    connection.Open();
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = $"UPDATE {tableName} {set} {where}";
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Cerca nelle tabelle del desktop e restituisce il codice mw del vaccino corrente
        /// </summary>
        /// <param name="vaccination">oggetto passato come riferimento dove valorizzare le property dei campi mw</param>
        /// <param name="isVaccineKnown">`true` se è un vaccino da gestire altrimenti `false` se va scartato</param>
        /// <returns>le property dell'oggetto passato come riferimento valorizzate</returns>
        private Vaccination IntegrateVaccination(Vaccination vaccination, out bool isVaccineKnown)
        {
            // A non-numeric booster number becomes NULL, and vac_rich = NULL matches no row in
            // SQL, so only the second query, which ignores the booster, can succeed.
            string numeroRichiamo = int.TryParse(vaccination.Numero_richiamo, out int richiamo) ? richiamo.ToString() : "NULL";
            // Both queries go from the product's minsan code to its ATC code and then to the
            // vaccine list of the doctor's region; the first also requires the booster number, and
            // each returns at most one row.
            List<string> queryListAic = new List<string>
            {
                "SELECT T1.codice, T1.descrizione, T2.codice, T2.valore, T4.descrizione, T5.vac_descr, T5.vac_rich " +
                "FROM tbl_attributi T1 " +
                "JOIN mn_v_prodotti T4 ON T4.codice_atc = T1.valore " +
                "JOIN tbl_attributi T2 ON T2.descrizione = T1.codice " +
                "JOIN tab_vac T5 ON T2.codice = T5.co_vaccino " +
                "WHERE T1.tabella = 'vaccini_desc' " +
                "AND T1.attributo = 'atc' " +
                "AND T2.tabella = 'vaccini' " +
                "AND T2.attributo = 'vaccini_desc' " +
                "AND T2.regione = " + MedicoPerIdentificazioneAssistito.CodiceRegione.ToQuote() + " " +
                "AND T4.codice_prodotto = " + vaccination.Codice_minsan.ToQuote() + " " +
                "AND T5.vac_rich = " + numeroRichiamo + " LIMIT 1",
                "SELECT T1.codice, T1.descrizione, T2.codice, T2.valore, T4.descrizione, T5.vac_descr, T5.vac_rich " +
                "FROM tbl_attributi T1 " +
                "JOIN mn_v_prodotti T4 ON T4.codice_atc = T1.valore " +
                "JOIN tbl_attributi T2 ON T2.descrizione = T1.codice " +
                "JOIN tab_vac T5 ON T2.codice = T5.co_vaccino " +
                "WHERE T1.tabella = 'vaccini_desc' " +
                "AND T1.attributo = 'atc' " +
                "AND T2.tabella = 'vaccini' " +
                "AND T2.attributo = 'vaccini_desc' " +
                "AND T2.regione = " + MedicoPerIdentificazioneAssistito.CodiceRegione.ToQuote() + " " +
                "AND T4.codice_prodotto = " + vaccination.Codice_minsan.ToQuote() + " LIMIT 1"
            };

            // Second try for the risk category with the comparison signs spelled out in words,
            // e.g. "> 65" becomes "maggiore di 65".
            var strRisc = vaccination.Nome_categoria_rischio_vaccino?.Replace(">", "maggiore di")?.Replace("=", "uguale a")?.Replace("<", "minore di");
            List<string> queryListCat = new List<string>
            {
                "SELECT codice FROM tbl_attributi WHERE tabella = 'categoria_rischio' AND attributo = 'cod_reg' AND regione = " + MedicoPerIdentificazioneAssistito.CodiceRegione.ToQuote() + " AND TRIM(descrizione) ILIKE " + vaccination.Nome_categoria_rischio_vaccino?.Trim().ToQuote() + "LIMIT 1",
                "SELECT codice FROM tbl_attributi WHERE tabella = 'categoria_rischio' AND attributo = 'cod_reg' AND regione = " + MedicoPerIdentificazioneAssistito.CodiceRegione.ToQuote() + " AND TRIM(descrizione) ILIKE " + strRisc?.Trim().ToQuote() + "LIMIT 1"
            };
            try
            {
                DBConnectionParams mWDbParam = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

                using (MilleDbStorage milledb = new MilleDbStorage(mWDbParam))
                {
                    using (DbConnection connection = milledb.ProviderFactory.CreateConnection())
                    {
                        connection.ConnectionString = mWDbParam.ConnectionString();
                        connection.Open();

                        var isFound = false;
                        foreach (string query in queryListAic)
                        {
                            // Apertura DB e query
                            using (DbCommand select = connection.CreateCommand())
                            {
                                select.CommandText = query;

                                using (DbDataReader rdr = select.ExecuteReader())
                                {
                                    while (rdr.Read())
                                    {
                                        isFound = true;
                                        // Columns 5, 4 and 2 are vac_descr, the product
                                        // description and the regional vaccine code; the product
                                        // description replaces Nome_farmaco, which
                                        // IdentifyVaccinationByVaccineNameAndDate compares later.
                                        vaccination.Nome_vaccino = rdr[5].ToString();
                                        vaccination.Nome_farmaco = rdr[4].ToString();
                                        vaccination.Codice_mw_vaccino = rdr[2].ToString();
                                    }
                                }
                            }
                            if (isFound)
                            {
                                break;
                            }
                        }
                        // Known whenever a regional vaccine code is set, so a code already present
                        // before the lookup also counts.
                        isVaccineKnown = !string.IsNullOrWhiteSpace(vaccination.Codice_mw_vaccino);

                        // The risk category is looked up only when it has a name but no code;
                        // ILIKE without wildcards is a case-insensitive equality, and a miss is
                        // only logged.
                        if (string.IsNullOrWhiteSpace(vaccination.Codice_mw_categoria_rischio_vaccino) && !string.IsNullOrWhiteSpace(vaccination.Nome_categoria_rischio_vaccino))
                        {
                            var found = false;
                            foreach (string query in queryListCat)
                            {
                                // Apertura DB e query
                                using (DbCommand select = connection.CreateCommand())
                                {
                                    select.CommandText = query;

                                    using (DbDataReader rdr = select.ExecuteReader())
                                    {
                                        while (rdr.Read())
                                        {
                                            found = true;
                                            vaccination.Codice_mw_categoria_rischio_vaccino = rdr[0].ToString();
                                        }
                                    }
                                }
                                if (found)
                                {
                                    break;
                                }
                            }
                            if (!found)
                            {
                                LogInfo($"Codice_mw categoria di rischio non trovato ('{vaccination.Nome_categoria_rischio_vaccino}')");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, ex);
                throw;
            }

            return vaccination;
        }

        #endregion Fine funzioni di identificazione


        #region Inizio funzioni di utilità per estrarre dati da elementi
        //SQL I/U
        /// <summary>
        /// Fornisce la lista delle colonne formattate per inserimento in database
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        private string GetSqlColumnsForInsert(object obj)
        {
            // Comma-separated column names in property order, without Rowid; nested beans appear
            // as PARENT_child names.
            return string.Join(", ", GetColumnNamesFromResource(obj));
        }

        private string GetSqlRowForInsert(object obj)
        {
            // Comma-separated SQL literals in the same order as GetSqlColumnsForInsert.
            return string.Join(", ", GetRowValuesFromResource(obj));
        }

        private string GetSqlForUpdate(object obj, List<string> exclusionColumn = null)
        {
            List<string> names = GetColumnNamesFromResource(obj).ToList();
            List<string> values = GetRowValuesFromResource(obj).ToList();
            // Pairs names and values by index and drops excluded names, e.g. a, b and report_id
            // with report_id excluded give "SET a = 'x', b = 'y'".
            return "SET " + string.Join(", ", Enumerable.Range(0, names.Count()).Where(i => exclusionColumn?.Contains(names[i]) != true).Select(i => names[i] + " = " + values[i]));
        }

        private static IEnumerable<string> GetColumnNamesFromResource(object obj)
        {
            // Rowid is left out of both the name and the value lists so the database assigns it;
            // nested beans are flattened with the parent name upper-cased, e.g.
            // IDENTIFICATIVO_PRIVATO_identificativo.
            foreach (PropertyInfo property in obj.GetType().GetProperties().Where(p => !p.Name.Equals("Rowid")))
            {
                if (property.IsRecursive())
                {
                    foreach (string subName in GetColumnNamesFromResource(property.GetValue(obj)))
                    {
                        yield return property.Name.ToUpper() + "_" + subName.ToLower();
                    }
                }
                else
                {
                    yield return property.Name.ToLower();
                }
            }
        }

        private static IEnumerable<string> GetRowValuesFromResource(object obj)
        {
            string v;
            // Yields SQL literals in the same order as the names: strings truncated and quoted
            // (null as an empty quoted string), dates formatted and quoted, enums by name, other
            // scalars as text or NULL, nested beans flattened.
            foreach (PropertyInfo property in obj.GetType().GetProperties().Where(p => !p.Name.Equals("Rowid")))
            {
                if (property.PropertyType.Equals(typeof(string)))
                {
                    v = (AbbreviateStringTof(property, obj) ?? string.Empty).ToQuote() ?? string.Empty;
                    yield return v;
                }
                else
                {
                    if (property.PropertyType.Equals(typeof(DateTime)) || property.PropertyType.Equals(typeof(DateTime?)))
                    {
                        string formattedDate = (property.GetValue(obj) as DateTime?)?.ToString(DATE_TIMESTAMP_MICROSECONDS);
                        yield return (formattedDate ?? string.Empty).ToQuote() ?? string.Empty;
                    }
                    else
                    {
                        if (property.PropertyType.IsEnum)
                        {
                            yield return (Enum.GetName(property.PropertyType, property.GetValue(obj))).ToQuote() ?? string.Empty;
                        }
                        else
                        {
                            if (!property.IsRecursive())
                            {   // Per i valori primitivi
                                // Non-string scalars are written unquoted as their ToString text,
                                // and null as the keyword NULL.
                                yield return $"{property.GetValue(obj) ?? "NULL"}";
                            }
                            else
                            {   // Per i valori ricorsivi
                                foreach (string subValue in GetRowValuesFromResource(property.GetValue(obj)))
                                {
                                    v = subValue;
                                    yield return v;
                                }
                            }
                        }
                    }
                }
            }
        }

        private static string AbbreviateStringTof(PropertyInfo property, object obj)
        {
            var propValue = property.GetValue(obj) as string;
            var abbreviatedValue = propValue;
            // Limits are keyed by property name alone, so any bean's property with one of these
            // names is cut, e.g. a 45-character Nome_farmaco keeps its first 30.
            var mapAbbreviation = new Dictionary<string, int> {
                { nameof(Vaccination.Nome_farmaco), 30 },
                { nameof(Diagnostic.Io_nome_mittente_accertamento), 200 },
                { nameof(Diagnostic.Risultato_valore_breve), 100 }
            };
            int maxlen;

            if (mapAbbreviation.TryGetValue(property.Name, out maxlen) && propValue?.Length > maxlen)
            {
                abbreviatedValue = propValue.Substring(0, maxlen);
            }

            return abbreviatedValue;
        }

        private bool IsInsideDownloadPath(string path)
        {
            // The trailing separator stops a sibling folder sharing the prefix from matching, e.g.
            // base ...\ABC\ does not contain ...\ABCD\x.pdf; GetFullPath resolves .. segments
            // first and case is ignored.
            string basePath = Path.GetFullPath(DownloadPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsProcessRunning(string name)
        {
            // Matches a case-insensitive substring of any running process name, so any process
            // whose name contains the text counts.
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                if (process.ProcessName.ToLower().Contains(name.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }

        private static string CalculateMD5(string filePath)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filePath))
                {
                    // Produces lower-case hex, unlike the upper-case form Transpose stores for the
                    // file digest.
                    byte[] hashBytes = md5.ComputeHash(stream);
                    StringBuilder sb = new StringBuilder();
                    foreach (byte b in hashBytes)
                    {
                        sb.Append(b.ToString("x2")); // Converte ogni byte in esadecimale
                    }
                    return sb.ToString();
                }
            }
        }

        internal static string GetMcchnIdntfctr()
        {
            // Read from the OPZIONI options through ManagerProxy, once per Start.
            return (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(
                              "OPZIONI"
                              , "mcchn_idntfctr"
            );
        }
        #endregion Fine funzioni di utilità per estrarre dati da elementi


		#region Inizio funzioni di utilità per gestire la sospensione delle risorse
		internal bool IsSuspensionActive(ResourceType resourceType, string regionCode, out int numDaysToKeep)
        {
            // Suspension means a positive day count; the count is also handed back for the expiry
            // check in AcquireRow.
            numDaysToKeep = GetSuspensionDays(resourceType, regionCode);
            return numDaysToKeep > 0;
        }

        internal int GetSuspensionDays(ResourceType resourceType, string regionCode)
        {
            // Reads the regional option MILLE_IMPORTER_giorni_prima_di_scartare_<type>; a missing
            // or non-numeric value gives 30, so "0" turns suspension off while "abc" gives 30.
            Func<ResourceType, string, int> f = (ResourceType resType, string regCode) =>
                    int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", $"MILLE_IMPORTER_giorni_prima_di_scartare_{resType}", regCode), out int mille_gate_giorni_dello_scarto) ? mille_gate_giorni_dello_scarto : DEFAULT_RESOURCES_EXPIRING_DAYS;

            int numGiorni = 0;
            // Only VACCINAZIONE and REFERTO have a value and any other type returns 0; the first
            // value read is cached for the instance, whatever region is passed later.
            if (resourceType == ResourceType.VACCINAZIONE)
            {
                numGiorni = _doNotUse_GiorniSospensioneVaccinazioni ?? f(resourceType, regionCode);
                _doNotUse_GiorniSospensioneVaccinazioni = numGiorni;
            }
            else if (resourceType == ResourceType.REFERTO)
            {
                numGiorni = _doNotUse_GiorniSospensioneReferti ?? f(resourceType, regionCode);
                _doNotUse_GiorniSospensioneReferti = numGiorni;
            }

            return numGiorni;
        }

        internal static int GetTimerInterval(string key, int defaultValue, string regionCode)
        {
            try
            {
                // A missing or non-numeric option falls back to defaultValue.
                return int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", key, regionCode), out int timerIntervalA) ? timerIntervalA : defaultValue;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Fine funzioni di utilità per gestire la sospensione delle risorse

        public static bool IsImportActive(string regionCode)
        {
            // True when import is on for at least one of the three types in the region.
            return ResourceType.ANAGRAFICA.IsImportActive(regionCode) || ResourceType.REFERTO.IsImportActive(regionCode) || ResourceType.VACCINAZIONE.IsImportActive(regionCode);
        }

        internal static string GetDownloadPath(string regionCode)
        {
            try
            {
                string PercorsoCartellaDownload = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_IMPORTER_path_cartella_download", regionCode);
                // A blank option falls back to the host folder's Temp\Download; Start then appends
                // the doctor's tax code.
                return !string.IsNullOrWhiteSpace(PercorsoCartellaDownload) ? PercorsoCartellaDownload : Path.Combine(Tools.GetMillewinDir(), "Temp\\Download");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Forza l'importer ad accorpare i dati duplicati di più reports uguali
        /// </summary>
        /// <param name="regionCode">codice regione</param>
        /// <returns></returns>
        internal static bool IsToMergeDuplicateReport(string regionCode)
        {
            // Exactly "yes" gives true, any other text false, and a missing option (null) true.
            return ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_IMPORTER_accorpa_reports_duplicati", regionCode))?.Equals("yes") ?? true;
        }

        /// <summary>
        /// Forza l'importer a non sovrascrivere dati aggiunti manualmente  in millewin
        /// </summary>
        /// <param name="regionCode">codice regione</param>
        /// <returns></returns>
        internal static bool IsToPreserveManuallyEnteredResource(string regionCode)
        {
            // Same rule: a missing option means manual entries are preserved.
            return ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "MILLE_IMPORTER_preserva_risorse_inserite_manualmente", regionCode))?.Equals("yes") ?? true;
        }

        #region Inizio funzioni di utility per loggare
        /// <summary>
        /// Fetched again on every access, so a logger set up later is picked up; when it is null
        /// every Log* call does nothing.
        /// </summary>
        public static LogExFunction GetLogFunction => DaoTools.GetLogFunction(TITLE);
        public static LogFileFunction GetLogFileFunction(string projectId) => DaoTools.GetLogFileFunction(projectId);
        internal static void LogFile(string projectId, string logString, string relFileName, bool bOverwriteMode) => GetLogFileFunction(projectId)?.Invoke(logString, relFileName, bOverwriteMode);
        /// <summary>
        /// Without a loggerName the caller's method name, taken from the stack frame above, labels
        /// the entry.
        /// </summary>
        internal static void LogDebug(string logString, Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, LogLevel.DEBUG, string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName, ex);
        internal static void LogInfo(string logString, Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, LogLevel.INFO, string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName, ex);
        internal static void LogWarn(string logString, Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, LogLevel.WARN, string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName, ex);
        internal static void LogError(string logString, Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, LogLevel.ERROR, string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName, ex);
        internal static void LogFatal(string logString, Exception ex = null, string loggerName = "") => GetLogFunction?.Invoke(logString, LogLevel.FATAL, string.IsNullOrEmpty(loggerName) ? new StackFrame(1).GetMethod().Name : loggerName, ex);
        #endregion Fine funzioni di utility per loggare
    }
}
