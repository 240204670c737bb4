/*
 * Runs a queue-consumer plugin that keeps one user's patients, agendas and prescriptions in step
 * between a local database and a cloud service through SyncClient.Sync. Init builds a pool of 20
 * BackgroundWorkers and the ctrlMain control. Start then reads settings, checks the stored
 * credentials, prepares the patient sending and discharge tokens, and queues a first pull from the
 * cloud. Each DoWork cycle uses counters to decide when to pull again, when to retry Start and
 * when to refresh the screen, and it drains sync_queue rows onto the workers. The workers and the
 * main thread share userInfo, _syncWorker, proxy and dbcpLocal. Patient and user locks kept in the
 * local database stop two jobs from working on the same row at once.
 */
using log4net;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using MilleBridge.QueueAdapter;
using Elvetia.Queue.Consumer;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.SoapClient;
using Eu.Teltaza.MilleCommons.Beans;
using Beans;
using Beans.Commons;
using log4net.Appender;
using SyncClient;
using SyncMLContract;
using SyncMLLibCommon;
using System.Resources;
using DAO;
using DAO.Millewin;

namespace Plugin_SyncPortable
{
    /// <summary>
    /// Plugin loaded by the queue consumer host; it overrides the lifecycle hooks Init, Start,
    /// DoWork and Stop, plus the environment and license checks.
    /// </summary>
    public class Plugin : Elvetia.Queue.Consumer.MainQueuePlugin
    {
        /// <summary>
        /// Connection parameters given by the host. They are used for credential reset, stale-row
        /// reset, prescription sync and first-send message cleanup, while patient work uses
        /// dbcpLocal and dbcpServer, which Start derives.
        /// </summary>
        public override Utility.DBConnectionParams Connection { get; set; }


        /// <summary>
        /// Returns the ctrlMain built in Init, or null before Init; the _SetVisual helpers cast it
        /// and ignore any failure.
        /// </summary>
        public override System.Windows.Forms.UserControl MainInterface
        {
            get { return _mainInterface; }
        }

        #region Proprietà

        /// <summary>
        /// Time of the last "first send in progress" notification; it starts at DateTime.MinValue,
        /// so the first check always notifies.
        /// </summary>
        private DateTime _NotificationTime;
        /// <summary>
        /// Fallback start time for the local patient search when no 7E token exists; SyncUser in
        /// _sync_user overwrites it through its out parameter.
        /// </summary>
        private DateTime _time_rilascio = new DateTime(1900, 1, 1, 0, 0, 0); //time in UTC

        /// <summary>
        /// Main gate for DoWork. The credential check sets it, then the SyncUser result. While it
        /// is false, DoWork only retries Start every longInterval_forceSync cycles.
        /// </summary>
        bool _sync_enabled = false;
        /// <summary>
        /// Written only by CheckLicense, which always sets it to true.
        /// </summary>
        bool _enabled = false;
        SyncClient.Sync _syncWorker;
        /// <summary>
        /// Counts DoWork cycles up to forceSync, when a cloud pull is queued and the counter goes
        /// back to zero.
        /// </summary>
        int countCycle = 0;
        /// <summary>
        /// Proxy read from the server parameters in Start and given to every Sync client this class
        /// creates, worker ones included.
        /// </summary>
        System.Net.WebProxy proxy;

        /// <summary>
        /// Set by the enable and disable buttons; it only skips _process_patients in DoWork, so
        /// pulls and agenda sync still run while it is true.
        /// </summary>
        bool _stopPlugin = false;
        /// <summary>
        /// dbcpLocal comes from the local DSN, and when it is null Start disables the plugin;
        /// dbcpServer is used for the stored credentials and the proxy.
        /// </summary>
        Utility.DBConnectionParams dbcpLocal, dbcpServer;


        /// <summary>
        /// Built in Start only for Medico users and passed to every worker task;
        /// _get_patient_from_cloud and _process_patient change its LastTimeDischargePatient and
        /// JWTToken from worker threads.
        /// </summary>
        UserInfoForSyncro userInfo;
        /// <summary>
        /// Set in Init; when true, Start only shows the disabled message and never enables sync.
        /// </summary>
        bool _isPostazioneH12 = false;
        /// <summary>
        /// flag per verificare se sono abilitate le prescrizioni aa.
        /// </summary>
        bool _isSyncPrescriptionsEnabled = false;
        /// <summary>
        /// True while a first send is running or its check failed; DoWork then does nothing but
        /// re-run the check every longInterval_forceSync cycles.
        /// </summary>
        bool verificaPrimoInvio = false;
        /// <summary>
        /// Incremented on every DoWork call and compared with longInterval_forceSync for the retry,
        /// first-send recheck and message refresh steps.
        /// </summary>
        int countCycleForLongIntervalOperation = 0;

        #endregion

        #region inizializzazione _Plugin_Pack

        /// <summary>
        /// JWT obtained in _verifica_credenziali when token auth is on; when it is empty, every
        /// Sync client is built with username and password instead.
        /// </summary>
        string jwtToken_loggedUser = String.Empty;

        /// <summary>
        /// Handler for ctrlMain.ActionFired. "force" runs a whole DoWork cycle at once on the
        /// calling thread; enable and disable only change the colour and _stopPlugin.
        /// </summary>
        private void c_ActionFired(object sender, ctrlMainArgs e)
        {
            if (e.OperationType == Plugin_SyncPortable.ControlAction.force)
            {
                DoWork();
                return;
            }
            if (e.OperationType == Plugin_SyncPortable.ControlAction.enable)
            {
                _SetVisualStatus(System.Drawing.Color.Lime);
                _stopPlugin = false;
            }
            else if (e.OperationType == Plugin_SyncPortable.ControlAction.disable)
            {
                _SetVisualStatus(System.Drawing.Color.Gray);
                _stopPlugin = true;
            }
        }

        /// <summary>
        /// Logged-in user; its IdMw is the key for credentials, tokens, queue rows and user locks,
        /// and Tipo decides whether the Medico-only steps run.
        /// </summary>
        public override ACNUser User { get; set; }

        private IPluginHost myHost;
        public override IPluginHost Host
        {
            get { return myHost; }
            set { myHost = value; }
        }

        /// <summary>
        /// Ignores every exception, so a missing or wrongly typed interface, for example after a
        /// failed Init, never stops a sync step.
        /// </summary>
        private void _SetVisualStatus(System.Drawing.Color c)
        {
            try
            {
                ((ctrlMain)_mainInterface).SetStatus(c);
            }
            catch
            {
            }
        }

        /// <summary>
        /// backColor is passed to ctrlMain unchanged; SetLastOperationTimeMessage passes a system
        /// colour name here.
        /// </summary>
        private void _SetVisualMessage(string message, string backColor = null)
        {
            try
            {
                ((ctrlMain)_mainInterface).write_message(message, backColor);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the workers before the try block, so the pool exists even when reading assembly
        /// metadata or building the UI fails. _name from the assembly title is later used in the
        /// close messages sent to the host.
        /// </summary>
        protected override void Init()
        {
            _isPostazioneH12 = GenericUtils.IsPostazioneH12();
            _isSyncPrescriptionsEnabled = GenericUtils.IsSyncPrescriptionsEnabled();
            InitializeBackgoundWorkers();
            try
            {
                AssemblyInfoHelper info = new AssemblyInfoHelper(typeof(Plugin));

                _name = info.Title;
                _description = info.Description;
                _author = info.Company;
                _version = info.AssemblyVersion;
                _mainInterface = new ctrlMain();

                ((ctrlMain)_mainInterface).ActionFired += new Plugin_SyncPortable.ctrlMain.controActionEventHandler(c_ActionFired);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.StackTrace);
                LoggerAssistenza.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the result of VerificaCredenziali. On an exception it shows a dialog, clears the
        /// stored password when the message tells of an expired, invalid or blocked credential, and
        /// rethrows so that Start turns sync off. After a success it may fetch a JWT; an error
        /// there is only logged and the method still returns true.
        /// </summary>
        private bool _verifica_credenziali(SyncClient.Sync client, string rrs_user, string rrs_pwd, System.Net.WebProxy proxy, IdMwUser idMwUser)
        {
            bool return_value = false;

            try
            {
                int status;
                return_value = client.VerificaCredenziali(rrs_user, rrs_pwd, rrs_user, out status, proxy);
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                LoggerAssistenza.Error("Ricevuto errore su _verifica_credenziali: " + ex);
                MessageBox.Show("Verificare le credenziali del db locale: " + Environment.NewLine + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The match is on lower-cased message text, so only these three phrases clear the
                // password; any other failure keeps the stored credentials.
                if (ex.Message.ToLower().Contains("password scaduta") || ex.Message.ToLower().Contains("password invalida") || ex.Message.ToLower().Contains("credenziali bloccate"))
                {
                    using (var mdb = new MilleDbStorage(Connection))
                    {
                        mdb.SetCredenzialiRRSNet(idMwUser.IdStr, rrs_user, string.Empty);
                    }
                }
                // The rethrow reaches the inner catch in Start, which nulls _syncWorker and sets
                // _sync_enabled to false.
                throw ex;
            }
            try
            {
                if (return_value)
                {
                    // A missing or empty Sync_Auth_By_Token setting is read as "no", so token auth
                    // is off unless it is configured.
                    string syncAuthByToken = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_Auth_By_Token");
                    if (GenericUtils.string2logic(string.IsNullOrEmpty(syncAuthByToken) ? "no" : syncAuthByToken))
                    {
                        jwtToken_loggedUser = client.GetTokenJWT(rrs_user, rrs_user, rrs_pwd);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            return return_value;
        }

        /// <summary>
        /// Runs on worker threads once per patient. It returns an empty string when token auth is
        /// off, which makes _process_patient store it and fall back to password clients. Otherwise
        /// it returns the same token while IsValidJwt accepts it, and else fetches a new one
        /// through a short-lived Sync client.
        /// </summary>
        private string VerifyAndRenewTokenJWT(string RRS_Username, string RRS_Passsword, string jwtToken)
        {
            string syncAuthByToken = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_Auth_By_Token");
            if (!GenericUtils.string2logic(string.IsNullOrEmpty(syncAuthByToken) ? "no" : syncAuthByToken))
            {
                return string.Empty;
            }
            var syncClient = new Sync(dbcpLocal, RRS_Username, RRS_Passsword);
            syncClient.webproxy = proxy;

            if (!GenericUtils.IsValidJwt(jwtToken))
            {
                jwtToken = syncClient.GetTokenJWT(RRS_Username, RRS_Username, RRS_Passsword);
                //Aggiorno i parametri per il nuovo client con il TOKEN aggiornato
            }
            return jwtToken;
        }

        /// <summary>
        /// Puts back rows left in status "P" for longer than the configured number of minutes, so
        /// they can be picked up again after a restart. A missing, unparsable or zero setting means
        /// 10 minutes; "15" means 15. Errors are only logged, so Start goes on.
        /// </summary>
        private void ResetPatientsStatusToN()
        {
            try
            {
                using (var db = new SyncQueueDao(Connection))
                {
                    int minuteCheckPatientsStatusP;
                    // TryParse leaves 0 when the setting cannot be parsed, and the check below
                    // maps that 0 to the default.
                    int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncML_MinuteCheckPatientsStatusP"), out minuteCheckPatientsStatusP);
                    if (minuteCheckPatientsStatusP == 0)
                    {
                        minuteCheckPatientsStatusP = 10;
                    }
                    db.Reset(string.Empty, "P", minuteCheckPatientsStatusP);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Cycles between cloud pulls. It starts at 10, and Start sets it to twice localrrs_period,
        /// or to 10 when that is 0. For example "5" gives 10 and "7.6" rounds to 8, giving 16.
        /// </summary>
        int forceSync = 10;
        /// <summary>
        /// Cycles between the long-interval steps: the Start retry, the first-send recheck and the
        /// message refresh. It is twice the localrrs_longinterval_period setting when that is
        /// positive, and otherwise stays at 20; the log halves it to report minutes.
        /// </summary>
        int longInterval_forceSync = 20;
        /// <summary>
        /// Start plugin execution
        /// </summary>   
        public override void Start()
        {
            // DoWork calls Start again while _sync_enabled is false, so every step below is
            // repeated on each retry: the queue reset, the settings reload, the credential check
            // and the token setup.
            if (_isPostazioneH12)
            {
                _SetVisualMessage("Plugin disattivato su postazione H12.");
                _SetVisualStatus(System.Drawing.Color.Gray);
            }
            else
            {
                try
                {
                    // Runs first, so that rows stuck in "P" from an earlier session become
                    // poppable before any task is queued.
                    ResetPatientsStatusToN();
                    LoggerAssistenza.Debug("Pre_start:" + DateTime.Now);
                    _SetVisualStatus(System.Drawing.Color.Gray);


                    // With no local database, Start returns before base.Start, leaving the button
                    // disabled and _sync_enabled unchanged.
                    dbcpLocal = GenericUtils.GetParamsForLocalMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());

                    if (dbcpLocal == null)
                    {
                        ((ctrlMain)_mainInterface).enableButton(false);
                        LoggerAssistenza.Error("Plugin Portable disattivato per assenza di un db locale.");
                        _SetVisualMessage("Plugin disattivato per assenza di un db locale.");
                        return;
                    }

                    dbcpServer = GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());

                    string localrrs_period = null;


                    localrrs_period = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "localrrs_period");

                    int period = 5;
                    if (!string.IsNullOrEmpty(localrrs_period))
                    {
                        period = Convert.ToInt16(Math.Round(Convert.ToDouble(localrrs_period)));
                        if (period == 0)
                        {
                            forceSync = 10;
                        }
                        else
                        {
                            forceSync = period * 2;
                        }
                    }
                    LoggerAssistenza.Info("minuti tra una sincronizzazione e l'altra: " + period);

                    //Verifica Se sono state impostate le ore in più tra una sincronizzazione di tipo PatientDeleted from client e l'altra
                    string localrrs_longinterval_period = null;

                    localrrs_longinterval_period = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "localrrs_longinterval_period");

                    if (!string.IsNullOrEmpty(localrrs_longinterval_period))
                    {
                        // A zero or negative value is ignored, so longInterval_forceSync keeps its
                        // earlier value, which starts at 20.
                        int longinterval = Convert.ToInt16(Math.Round(Convert.ToDouble(localrrs_longinterval_period)));
                        if (longinterval > 0)
                        {
                            longInterval_forceSync = longinterval * 2;
                        }
                    }
                    LoggerAssistenza.Info("minuti tra una sincronizzazione PatientDeleted from client e l'altra: " + (longInterval_forceSync / 2));

                    proxy = MillepatPorting.GetProxy(dbcpServer);
                    LoggerAssistenza.Debug("connection string " + dbcpLocal.ConnectionString());
                    try
                    {
                        string credenziali_rrs = string.Empty;
                        string credenziali_rrs_pwd = string.Empty;
                        // The username and password come from the server database for the
                        // logged-in user's id and are filled through the ref parameters.
                        using (var dBStorage = new MilleDbStorage(dbcpServer))
                        {
                            dBStorage.GetCredenzialiRRSNet(User.IdMw.IdStr, ref credenziali_rrs, ref credenziali_rrs_pwd);
                        }

                        // Both values must be present; otherwise only a debug line is written,
                        // _sync_enabled stays false, and the later Medico check runs with a null
                        // or stale _syncWorker.
                        if (!string.IsNullOrEmpty(credenziali_rrs) && !string.IsNullOrEmpty(credenziali_rrs_pwd))
                        {
                            LoggerAssistenza.Debug("credenziali_rrs recuperate correttamente");
                            // The first client uses username and password for the check; it is
                            // replaced just below by a token client once a JWT has been obtained.
                            _syncWorker = new SyncClient.Sync(dbcpLocal, credenziali_rrs, credenziali_rrs_pwd);
                            _syncWorker.webproxy = proxy;
                            try
                            {
                                _sync_enabled = _verifica_credenziali(_syncWorker, credenziali_rrs, credenziali_rrs_pwd, proxy, User.IdMw);
                                if (_sync_enabled)
                                {
                                    LoggerAssistenza.Debug("credenziali_rrs verificate correttamente ");
                                    if (!string.IsNullOrEmpty(jwtToken_loggedUser))
                                    {
                                        _syncWorker = new SyncClient.Sync(dbcpLocal, jwtToken_loggedUser, credenziali_rrs, credenziali_rrs_pwd, credenziali_rrs, proxy);
                                    }
                                    // Only Medico users go through token preparation, the user
                                    // sync and the building of userInfo; for other users userInfo
                                    // stays null.
                                    if (User.Tipo == TipoUtente.Medico)
                                    {
                                        // stopCheck becomes true only when the user has neither a
                                        // 7E sending token nor a 1E client token to start from.
                                        bool stopCheck = false;
                                        //Verifico se sui Millework client esistono già dei token di tipo 7E (ovvero hanno già inviato dei pazienti a RRSNET)

                                        //La chiave primaria della tabella token è il campo descrizione, 
                                        //quindi non c'è modo di avere due token per lo stesso tipo e lo stesso utente. 
                                        //Per questo il nodo server forza il token 7E a quando è stato inserito il record in RRSNET la 1a volta.

                                        //*Per risolvere questo problema sul client*, se presente un token di tipo 7E ne eliminiamo una copia 
                                        //e ne creiamo un'altra identica cambiando la chiave primaria (descrizione = server[identificativo utente]) 
                                        //per impedire l' "upsert" da local to server (siamo consapevoli che facendo qesto il nodo server manterrà il riferimento
                                        //alla vecchia chiave primaria cheal systemrestore non eliminerà, ma la logica applicativa non ne è impattata visto che il token 7E è un token interno 
                                        //che viene usato solo per confrontare i pazienti da inviare a RRSNET e come timestamp di fine scarico dei pazienti)
                                        if (_syncWorker.FindLastPatientSendingToken(User.IdMw.IdStr) == null)
                                        {
                                            LoggerAssistenza.Debug("Non è presente un token di tipo 7E (invio pazienti) per lo user: " + User.RrsnetUsername + " - " + User.IdMw.IdStr);
                                            LoggerAssistenza.Debug("Verifico se è presente un token di tipo 1E (ovvero il medico stava sincronizzando con RRSNET e prendo l'ultima data in cui ha inviato i dati utente) per usarlo come punto di inzio per l'invio dei pazienti");
                                            //Se presente un token di tipo 1E recupero l'ultimo riferimento temporale
                                            //Caso tipico: primo invio medico è andato a buon fine e nel suo millework ha tutte quelle righe, non sono modiifche locali,
                                            //Dobbiamo quindi creare un token 7E (di invio pazienti a cloud) con la stessa data
                                            gettoni tokUlt1E = _syncWorker.FindLastSyncTokenForUser(SyncSide.CLIENT, User.IdMw.IdStr, TipoGettone.Titolare, false);
                                            // When a client-side 1E token exists, the 7E token is
                                            // seeded with its time, any stale sync_queue rows for
                                            // this doctor are deleted, and the local patients
                                            // changed since then are queued for sending.
                                            if (tokUlt1E != null)
                                            {
                                                LoggerAssistenza.Debug("Trovato Token di tipo 1E (E in locale), imposto patientSendingToken (7E) a: " + tokUlt1E.time_rilascio);
                                                // This must come before
                                                // CheckAndSyncLocalPatientsToCloud, which reads the
                                                // 7E token back; without it the search would start
                                                // from _time_rilascio.
                                                _syncWorker.UpdatePatientSendingToken(User.IdMw.IdStr, null, tokUlt1E.time_rilascio);
                                                using (var db = new SyncQueueDao(dbcpLocal))
                                                {
                                                    //Cancello da sync_queue (esistente solo secondo B2B) 
                                                    //tutte le righe incongruenti prima di fare un rescan locale per il caso primo invio (per fugare eventuali blocchi dovuti a precedenti bug?)
                                                    db.DeletePatientsByPa_Medi(User.IdMw);
                                                }
                                                CheckAndSyncLocalPatientsToCloud();
                                            }
                                            else
                                            {
                                                LoggerAssistenza.Debug("Token di tipo 1E non presente");
                                                stopCheck = true;
                                                //Caso tipico: primo invio medico non ancora fatto, non abbimamo token di tipo 1E da cui partire
                                                //ma in questo caso stoppiamo tutto, diciamo all'utente di fare prima il primo invio e credo anche di bloccare tutto
                                            }
                                        }

                                        // Turns sync off and returns before base.Start. DoWork's
                                        // retry path then calls Start again until a 1E token shows
                                        // up.
                                        if (stopCheck)
                                        {
                                            string messaggioPerUtente = "Plugin Portable disabilitato in attesa del primo invio." + Environment.NewLine + "Procedere al primo invio tramite la 'Centrale di Controllo'";
                                            ((ctrlMain)_mainInterface).enableButton(false);
                                            OnNotify(new NotifyArgs(NotifyType.Info, "Queue Consumer", messaggioPerUtente));
                                            LoggerAssistenza.Debug("Plugin Portable disabilitato in attesa del primo invio da questa postazione");
                                            _SetVisualMessage("Plugin Portable disabilitato in attesa del primo invio da questa postazione");
                                            _sync_enabled = false;
                                            return;
                                        }
                                        //Verifica se abbiamo un token di scarico: siccome il token 7R non viene rilasciato nella fase di primo invio, 
                                        //dovremmo avere dei token locali di tipo 1R (anche in caso di postazione dopo primo invio dobbiamo mantanere il riferimento temporale)
                                        //da cui poter partire (esempio scenario: riinvio riparati)
                                        //NOTA!!! Quando ri-facciamo un primo invio dobbiamo ignorare i token 7R perchè 
                                        //certamente sênon abbiamo fatto la systemrestore precedente al primo invio o li abbiamo cancellati in fasi di analisi dei problem
                                        //meglio prendere un riferimento locale di tipo 1R. 
                                        ///////////////////
                                        //Se non è presente un token di tipo 7R (scarico pazienti) 
                                        //nel caso di primo invio non c'è, 
                                        //senza di esso non facciamo partire il sync del medico per permettere di eseguire prima il primo invio
                                        //deve arrivare sempre da locale, non ne creiamo uno
                                        //al massimo se non c'è un token di tipo 1R creiamo un timestamp con data 1990 per scaricare tutto
                                        gettoni tokenPatientDischarge = _syncWorker.FindLastPatientDischargeToken(User.IdMw.IdStr);
                                        // When there is no 7R token, a new token object is made.
                                        // Its time comes from the latest server-side 1R token, or
                                        // is 1900-01-01, so the next pull asks the cloud for every
                                        // patient changed since that date.
                                        if (tokenPatientDischarge == null)
                                        {
                                            LoggerAssistenza.Debug("Non è presente un token di tipo 7R (scarico pazienti) per lo user: " + User.RrsnetUsername + " - " + User.IdMw.IdStr);
                                            // Start does not write this token itself; it is stored
                                            // through userInfo.Token, which
                                            // _get_patient_from_cloud passes to
                                            // UpdatePatientDischargeToken after a pull that finds
                                            // patients.
                                            tokenPatientDischarge = MilleDbStorage.GetNewToken(User.IdMw.IdStr, "E", TipoGettone.SendDischargePatients);

                                            LoggerAssistenza.Debug("Verifico se è presente un token di tipo 1R (R in locale) per usarlo come punto di inzio per lo scarico dei pazienti");
                                            //Se Non è presente un token di tipo 7R recupero l'ultimo riferimento temporale
                                            //Caso tipico: primo invio medico e medici non hanno mai fatto scarichi successivi
                                            //Dobbiamo quindi creare un token 7R (di scarico pazienti da cloud) con la stessa data
                                            gettoni tokUlt1R = _syncWorker.FindLastSyncTokenForUser(SyncSide.SERVER, User.IdMw.IdStr, TipoGettone.Titolare, false);
                                            //Caso in cui non c'è un token locale di tipo 1R, (ad esempio primo invio da postazione: clone only) dobbiamo partire da 1990
                                            if (tokUlt1R != null)
                                            {
                                                LoggerAssistenza.Debug("Trovato Token di tipo 1R, imposto patientDischargeToken (7R) a: " + tokUlt1R.time_rilascio);
                                                tokenPatientDischarge.time_rilascio = tokUlt1R.time_rilascio;
                                            }
                                            else
                                            {
                                                LoggerAssistenza.Debug("Token di tipo 1R non presente, tutti i pazienti saranno scaricati dl server per importare eventuali modifiche");
                                                tokenPatientDischarge.time_rilascio = new DateTime(1900, 1, 1);
                                            }
                                        }
                                        // Pulls the user's own data from the cloud before userInfo
                                        // is built; a failed SyncUser sets _sync_enabled to false,
                                        // which the check further down then acts on.
                                        _sync_user(true);

                                        // Holds the credentials, the JWT and the discharge start
                                        // time that the background tasks use, since they build
                                        // their own Sync clients.
                                        userInfo = new UserInfoForSyncro();
                                        userInfo.CodiceFiscale = User.CodiceFiscale;
                                        userInfo.IdUser = User.IdMw;
                                        userInfo.Token = tokenPatientDischarge;
                                        userInfo.LastTimeDischargePatient = tokenPatientDischarge.time_rilascio;
                                        userInfo.RRS_Username = credenziali_rrs;
                                        userInfo.RRS_Passsword = credenziali_rrs_pwd;
                                        userInfo.JWTToken = jwtToken_loggedUser;
                                    }
                                }
                                else
                                {
                                    // Verification returned false without an exception, so no
                                    // client is kept and DoWork will retry Start.
                                    _syncWorker = null;
                                    LoggerAssistenza.Error("Inizializzazione plugin fallita. ");
                                    _SetVisualMessage("Inizializzazione plugin fallita. ");
                                }
                            }
                            catch (Exception ex)
                            {
                                _syncWorker = null;
                                _sync_enabled = false;
                                Logger.Error("Inizializzazione plugin fallita. " + ex.Message);
                                LoggerAssistenza.Error("Inizializzazione plugin fallita. " + ex.Message);
                                _SetVisualMessage("Inizializzazione plugin fallita. " + ex.Message);
                            }
                        }
                        else
                        {
                            LoggerAssistenza.Debug("credenziali_rrs non recuperate o nulle");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Wraps the failure and throws it on, so the outermost catch logs it;
                        // _sync_enabled is already false there, so the message is shown.
                        _syncWorker = null;
                        _sync_enabled = false;
                        LoggerAssistenza.Debug("Eccezione sulle credenziali_rrs " + ex.Message);
                        throw new Exception("Inizializzazione plugin fallita: " + ex.Message);
                    }

                    // Runs only after a verified login and a successful user sync. It clears the
                    // rows left in processing, queues a first cloud pull, registers the plugin for
                    // close handling and shows the last discharge time.
                    if (_sync_enabled)
                    {
                        //Prima di avviare il thread di sincronizzazione si effettua il reset dei pazienti in PROCESSING..
                        //che singificherebbe spegnimento sistema con un paziente in servizio nell'istante dello spegnimento
                        using (var dBStorageLocal = new SyncQueueDao(dbcpLocal))
                        {
                            // Unlike the reset at the start of Start, this one is keyed only on
                            // the user's IdEsa and has no age limit.
                            dBStorageLocal.Reset(User.IdMw.IdEsa);
                        }

                        SyncTask task;
                        task = new SyncTask(SyncTaskType.PushQueueElement);
                        task.Data = userInfo;
                        // Blocks, pumping UI messages, until one of the 20 workers is idle; the
                        // pull itself then runs on that worker.
                        _process_task_with_bw(task);

                        // Host message in the form "command|plugin name", built with the title
                        // read in Init.
                        OnSendMessage(new SendMessageArgs("ADD_PLUGIN_TO_LIST_FOR_CLOSE|" + _name));

                        if (User.Tipo == TipoUtente.Medico)
                        {
                            SetLastOperationTimeMessage(userInfo.LastTimeDischargePatient);
                        }
                        _SetVisualStatus(System.Drawing.Color.Lime);
                    }

                    // Reached whether or not sync was enabled, as long as none of the early
                    // returns above fired.
                    base.Start();

                    //Se sono un medico richiamo la verifica del primo invio in corso dopo aver eseguito _sync_user quindi aver letto 
                    //data dell'ultimo scarico       
                    if (User.Tipo == TipoUtente.Medico)
                    {
                        // Uses _syncWorker and userInfo. If either is null, the exception is
                        // caught inside PrimoInvioInCorso and the result is true, so DoWork waits.
                        verificaPrimoInvio = PrimoInvioInCorso();
                    }
                    else
                    {
                        verificaPrimoInvio = false;
                    }

                    // The control turns green only when sync is on and no first send is running;
                    // otherwise it keeps the grey set earlier.
                    if (_sync_enabled && !verificaPrimoInvio)
                    {
                        _SetVisualStatus(System.Drawing.Color.Lime);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    LoggerAssistenza.Error(ex);
                    // The failure message appears only when sync did not come up, so an error
                    // after a successful login is only logged.
                    if (!_sync_enabled)
                    {
                        _SetVisualMessage("Inizializzazione plugin fallita. " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the message area and then writes the time, for example "Ultimo scarico:" followed
        /// by "01/01/1900 00:00:00" on a new line for the default discharge time. Errors are only
        /// logged.
        /// </summary>
        private void SetLastOperationTimeMessage(DateTime? tokenPatientDischargeTime)
        {
            string messaggioSync = string.Empty;
            try
            {
                if (tokenPatientDischargeTime != null)
                {
                    messaggioSync = messaggioSync + "Ultimo scarico: " + Environment.NewLine + tokenPatientDischargeTime?.ToString("dd/MM/yyyy HH:mm:ss");
                }

                if (!string.IsNullOrEmpty(messaggioSync))
                {
                    _SetVisualMessage(string.Empty);
                    _SetVisualMessage(messaggioSync, SystemColors.Control.Name);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //nel caso di primo invio e di riinvio di riparati del medico è stato scelto di implentarlo
        //con un meccanismo di reinserimento dei pazienti nella sync_queue, 
        //perchè c'è il pregio di trattare i casi con un flusso gia presente per cui non andiamo a sporcare la logica
        //con in-line code
        private void CheckAndSyncLocalPatientsToCloud()
        {
            //Recupero la lista di pazienti presenti nel Millework client e controlliamo se siamo riusciti a sincronizzarli sui cloud (esisteno su RRSNET)
            using (var db = new MilleDbStorage(dbcpLocal))
            {
                // Only Medico users send local patients; for others this returns before any token
                // is read.
                if (User.Tipo != TipoUtente.Medico)
                {
                    return;
                }
                try
                {
                    LoggerAssistenza.Info("+++ Inizio ricerca pazienti locali da inviare al cloud " + DateTime.Now + " +++");
                    // The start time is taken before the search, so changes made while the search
                    // runs fall after the new 7E time and are found on the next search.
                    DateTime dtTimeStart = DateTime.Now;
                    //recupera l'ultimo token di tipo PatientInternalToken (7) processato
                    gettoni tokenPatientSending = _syncWorker.FindLastPatientSendingToken(User.IdMw.IdStr);
                    // Without a 7E token the search starts at _time_rilascio, which is 1900-01-01
                    // unless SyncUser has already set it.
                    DateTime lastPatientSendingToken = tokenPatientSending == null ? _time_rilascio : tokenPatientSending.time_rilascio;

                    LoggerAssistenza.Info("+++ Ricerco pazienti a partire dal " + lastPatientSendingToken + " +++");

                    List<string> patientsToSync = _syncWorker.GetPatientsToSync(
                        SyncMLLibCommon.SyncSide.CLIENT,
                        User.IdMw.IdStr,
                        lastPatientSendingToken);

                    LoggerAssistenza.Info("+++ Pazienti da sincronizzare verso il cloud: " + patientsToSync.Count + " +++");

                    // The rows are queued with direction "C", which _process_patient sends with
                    // SyncPatientFromClient.
                    InsertPatientsToSyncQueue(patientsToSync, User.IdMw, false);
                    // Reached only when the search and the queuing both succeed; after an
                    // exception the old 7E time stays, and the same window is searched again next
                    // time.
                    _syncWorker.UpdatePatientSendingToken(User.IdMw.IdStr, tokenPatientSending, dtTimeStart);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    LoggerAssistenza.Error(ex);
                }
                finally
                {
                    LoggerAssistenza.Info("+++ Fine ricerca pazienti locali da inviare al cloud " + DateTime.Now + " +++");
                }
            }
        }

        #endregion

        #region Chiusura plugin

        /// <summary>
        /// Waits for the busy workers, then cancels and disposes the pool, before the base class
        /// stops; after this every slot in threadArray is null.
        /// </summary>
        public override void Stop()
        {
            WaitBw();
            FinalizeBackgoundWorkers();
            base.Stop();
        }

        #endregion

        #region Do the work

        public override void CheckDataOnDemand() { }

        /// <summary>
        /// Syncs the logged-in doctor's user data, and then prescriptions if they are enabled,
        /// under a user lock in the local database. When another job holds the lock it returns at
        /// once and leaves _sync_enabled unchanged. The lock is always released in finally.
        /// </summary>
        private void _sync_user(bool fromCloud)
        {
            if (User.Tipo != TipoUtente.Medico)
                return;

            if (_syncWorker == null)
            {
                LoggerAssistenza.Error("_syncWorker is null " + _syncWorker);
                _SetVisualMessage("Sincronizzazione non abilitata (CLOUD disattivato)");
                return;
            }
            using (var db = new MilleDbStorage(dbcpLocal))
            {
                if (db.SyncMLInProgressCheck(SyncLockType.User, User.IdMw.IdStr))
                {
                    LoggerAssistenza.Debug("_sync_user - User " + User.IdMw.IdStr + "  : utente lockato");
                    return;
                }
                else
                {
                    LoggerAssistenza.Debug("_sync_user - User " + User.IdMw.IdStr + "  : inserisco lock sull'utente");
                    db.SyncMLInProgressSet(SyncLockType.User, User.IdMw.IdStr, 5d);
                }
                try
                {
                // The SyncUser result becomes the plugin's enabled state, and its out value
                // becomes the fallback start time for the local patient search.
                _sync_enabled = _syncWorker.SyncUser(
                    User.IdMw.IdEsa,
                    fromCloud,
                    out _time_rilascio);
                // Prescription errors are only logged, so they never change _sync_enabled or skip
                // the lock release.
                try
                {
                    if (_isSyncPrescriptionsEnabled)
                    {
                        LoggerAssistenza.Debug("SyncPrescriptions abilitata per User " + User.IdMw.IdStr);
                        _syncWorker.SyncPrescriptions(User.IdMw.IdEsa, fromCloud);
                        LoggerAssistenza.Debug("SyncPrescriptions terminata correttamente per User " + User.IdMw.IdStr);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("SyncPrescriptions " + (fromCloud ? " from cloud" : "from local") + ":" + ex.Message);
                    LoggerAssistenza.Error("SyncPrescriptions " + (fromCloud ? " from cloud" : "from local") + ":" + ex.Message);
                }
                }
                finally
                {
                LoggerAssistenza.Debug("_sync_user - User " + User.IdMw.IdStr + "  : rimuovo lock sull'utente");
                db.SyncMLInProgressReset(SyncLockType.User, User.IdMw.IdStr);
                }
            }

            // A failed user sync only shows this message; the next DoWork sees _sync_enabled false
            // and starts retrying Start.
            if (_sync_enabled == false)
            {
                string errMessage = "Sync user from cloud to local failed.";
                LoggerAssistenza.Debug("_sync_user - User " + User.IdMw.IdStr + "  : " + errMessage);
                _SetVisualMessage(errMessage);
            }
        }

        /// <summary>
        /// Ignores bEnable and only asks the control to redraw its buttons.
        /// </summary>
        public override void EnableService(bool bEnable)
        {
            ((ctrlMain)_mainInterface).RefreshControls();
        }

        /// <summary>
        /// Runs on a worker thread for one queue row. It builds its own client and takes a patient
        /// lock, or puts the row back to "N" if another job holds it. It syncs in the row's
        /// direction, deletes the row on success and sets it back to "N" on failure or exception.
        /// </summary>
        private void _process_patient(SyncQueue queue_element, UserInfoForSyncro userInfo)
        {
            var patient_id = new IdMwPatient(queue_element.PatientId);
            bool lockedByOther = false;
            Sync client;
            // The discharge time is copied once, because a concurrent pull may move
            // userInfo.LastTimeDischargePatient while this patient is being processed.
            DateTime lastTimeDischargePatient = userInfo.LastTimeDischargePatient;
            if (!string.IsNullOrEmpty(userInfo.JWTToken))
            {
                // The renewed or emptied token is written back into the shared userInfo, so later
                // rows reuse it without fetching a token again.
                userInfo.JWTToken = VerifyAndRenewTokenJWT(userInfo.RRS_Username, userInfo.RRS_Passsword, userInfo.JWTToken);
                client = new Sync(dbcpLocal, userInfo.JWTToken, userInfo.RRS_Username, userInfo.RRS_Passsword, userInfo.RRS_Username, proxy);
            }
            else
            {
                client = new Sync(dbcpLocal, userInfo.RRS_Username, userInfo.RRS_Passsword);
                client.webproxy = proxy;
            }
            try
            {
                // Only "S" means download from the cloud; any other direction is treated as an
                // upload.
                bool fromServer = queue_element.Direction == "S";

                LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - Inizio " + (fromServer ? "scarico dal cloud" : "invio al cloud") + " +++");

                using (var dbstorage = new MilleDbStorage(dbcpLocal))
                {
                    //verifico se presente un lock dal 7R per il paziente
                    if (dbstorage.SyncMLInProgressCheck(SyncLockType.Patient, patient_id.IdStr))
                    {
                        LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - il paziente risulta già lockato rimetto la riga in stato N +++");
                        // Marks the lock as someone else's, so the finally block below does not
                        // release it.
                        lockedByOther = true;
                        ResetElementStatus(queue_element, "N");
                        return;
                    }
                    else
                    {
                        LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - inserisco lock sul paziente +++");
                        dbstorage.SyncMLInProgressSet(SyncLockType.Patient, patient_id.IdStr, 5d);
                    }
                }

                using (var dbstorage = new MilleDbStorage(dbcpLocal))
                {
                    // When the patient is not yet in the local database, the client gets the
                    // owning user's data from the row's UserId, so the patient has a user to
                    // attach to.
                    if (dbstorage.LoadPatientsInfoFromIdentifiers(new List<string> { patient_id.IdStr }).Count == 0)
                    {
                        UserAdapter cAdaper = new UserAdapter(dbcpLocal);
                        client.User_Info = cAdaper.GetUserFromId(new IdMwUser(queue_element.UserId).IdStr);
                    }
                }
                LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - eseguo SyncPatient +++");
                // Uploads pass the discharge time minus one second, so the window overlaps by a
                // second: a discharge at 10:00:00 sends 09:59:59.
                if (fromServer
                    ? client.SyncPatient(patient_id.IdEsa, fromServer, true)
                    : client.SyncPatientFromClient(patient_id.IdEsa, true, lastTimeDischargePatient.AddSeconds(-1)))
                {
                    LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - SyncPatient eseguita correttamente +++");
                    using (var dbstorageLocal = new SyncQueueDao(dbcpLocal))
                    {
                        // A failed delete is only logged; the row stays in the queue in whatever
                        // status the Pop left it.
                        if (!dbstorageLocal.Delete(queue_element.Id))
                        {
                            LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - la riga nella sync_queue NON è stata cancellata - id: " + queue_element.Id + " +++");
                        }
                        else
                        {
                            LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - riga nella sync_queue cancellata correttamente - id: " + queue_element.Id + " +++");
                        }
                    }
                }
                else
                {
                    LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - SyncPatient non è andata a buon fine +++");
                    ResetElementStatus(queue_element, "N");
                }

                LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - Fine " + (fromServer ? "scarico dal cloud" : "invio al cloud") + " +++");
            }
            catch (Exception ex)
            {
                ResetElementStatus(queue_element, "N");
                LoggerAssistenza.Error("+++ " + patient_id.IdStr + " - Sync Patient Cloud Error: " + ex.Message + " +++");
            }
            finally
            {
                // Runs on every path, including exceptions, so the patient lock set above is
                // released; a lock held by another worker is left to it.
                using (var dbstorage = new MilleDbStorage(dbcpLocal))
                {
                    LoggerAssistenza.Debug("+++ " + patient_id.IdStr + " - rimuovo lock sul paziente +++");
                    if (!lockedByOther)
                        dbstorage.SyncMLInProgressReset(SyncLockType.Patient, patient_id.IdStr);
                }
            }
        }

        /// <summary>
        /// Overwrites the row's status and saves the whole row; it is used to hand rows back as "N"
        /// so they are popped again later.
        /// </summary>
        private void ResetElementStatus(SyncQueue queue_element, string status)
        {
            queue_element.Status = status;
            using (var dbstorageLocal = new SyncQueueDao(dbcpLocal))
            {
                dbstorageLocal.Update(queue_element);
            }
        }

        /// <summary>
        /// Pops rows for the user one at a time and hands each one to a worker. The loop ends only
        /// when Pop returns null, and each dispatch waits for a free worker, so a long queue keeps
        /// this call running.
        /// </summary>
        private void _process_patients(UserInfoForSyncro userInfo)
        {
            using (var dbstorageLocal = new SyncQueueDao(dbcpLocal))
            {
                while (true)
                {
                    LoggerAssistenza.Debug("+++++ cerco nella coda per userid +++++");
                    var element = dbstorageLocal.Pop(userInfo.IdUser);

                    if (element == null)
                        break;

                    LoggerAssistenza.Debug("+++++ trovato paziente + " + element.PatientId + " +++++");
                    SyncTask task;
                    task = new SyncTask(SyncTaskType.ProcessQueueElement, element, userInfo);
                    _process_task_with_bw(task);
                }
                LoggerAssistenza.Debug("+++++ nessun paziente trovato +++++");
            }
        }

        /// <summary>
        /// The gates run in order. A disabled plugin only retries Start on the long interval. A
        /// running first send only rechecks on the long interval. Empty credential data turns the
        /// plugin off. Otherwise it runs the pulls, the agenda sync and the queue drain.
        /// </summary>
        protected override void DoWork()
        {
            LoggerAssistenza.Debug("++ DoWork - sync portable ++");

            countCycleForLongIntervalOperation++;
            if (!_sync_enabled)
            {
                LoggerAssistenza.Debug("++ sync portable disattivata, verifico se attivarla.... ++");
                // An equality test: with longInterval_forceSync at 20, Start is retried on cycles
                // 20, 40 and so on, because the counter is reset each time.
                if (countCycleForLongIntervalOperation == longInterval_forceSync)
                {
                    countCycleForLongIntervalOperation = 0;
                    LoggerAssistenza.Debug("++ sync disattivata, verifico se attivarla.... ++");
                    Start();
                }
                return;
            }

            if (verificaPrimoInvio)
            {
                if (countCycleForLongIntervalOperation == longInterval_forceSync)
                {
                    countCycleForLongIntervalOperation = 0;
                    verificaPrimoInvio = PrimoInvioInCorso();
                }
                return;
            }

            // An empty credential payload on the worker client turns sync off; the next cycles
            // then take the Start retry path.
            if (string.IsNullOrEmpty(_syncWorker.Header.Credential.Data))
            {
                _sync_enabled = false;
                _SetVisualStatus(System.Drawing.Color.Gray);
                _SetVisualMessage("Plugin disattivato per credenziali invalide.");
                return;
            }

            _SetVisualStatus(System.Drawing.Color.Yellow);
            try
            {
                OnSendMessage(new SendMessageArgs("CHANGE_ICON|portable"));
                countCycle++;
                // Every forceSync cycles (10 by default) a cloud pull is queued and prescriptions
                // are pulled through Connection; the counter then goes back to zero.
                if (countCycle == forceSync)
                {
                    SyncTask task;
                    task = new SyncTask(SyncTaskType.PushQueueElement);
                    task.Data = userInfo;
                    _process_task_with_bw(task);
                    using (var dbstorage = new MilleDbStorage(Connection))
                    {
                        _syncPrescription(dbstorage, User.IdMw.IdEsa, true);
                    }
                    countCycle = 0;
                }

                // Uses >= so the counter is still reset if it has gone past the limit; for a
                // Medico the last discharge time is written again.
                if (countCycleForLongIntervalOperation >= longInterval_forceSync)
                {
                    if (User.Tipo == TipoUtente.Medico)
                    {
                        SetLastOperationTimeMessage(userInfo.LastTimeDischargePatient);
                    }
                    countCycleForLongIntervalOperation = 0;
                }

                using (var dbstorage = new MilleDbStorage(dbcpLocal))
                {

                    // Sincronizzazione agende
                    if (User.Tipo == TipoUtente.Medico)
                    {
                        using (var db = new SyncQueueDao(dbcpLocal))
                        {
                            // Agenda rows have Type "A". Each one is synced under its user's lock,
                            // deleted when SyncAgendae returns true, and skipped while another job
                            // holds the lock.
                            List<SyncQueue> listAgende = db.GetList(User.IdMw).Where(x => x.Type.Equals("A")).ToList();
                            if (listAgende != null && listAgende.Count > 0)
                            {
                                foreach (SyncQueue cvQuay in listAgende)
                                {
                                    if (!dbstorage.SyncMLInProgressCheck(SyncLockType.User, cvQuay.UserId))
                                    {
                                        dbstorage.SyncMLInProgressSet(SyncLockType.User, cvQuay.UserId, 5d);
                                        try
                                        {
                                            if (_syncWorker.SyncAgendae(new IdMwUser(cvQuay.UserId).IdEsa, false))
                                                db.Delete(cvQuay.Id);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Error("SyncAgendae" + ex.Message);
                                            LoggerAssistenza.Error("SyncAgendae" + ex.Message);
                                        }
                                        // Runs after the try and catch, so the user lock is
                                        // released whether the agenda sync worked, failed or
                                        // threw.
                                        dbstorage.SyncMLInProgressReset(SyncLockType.User, cvQuay.UserId);
                                    }
                                }
                            }
                        }
                    }

                    // The disable button stops only this queue drain; the pulls and agenda syncs
                    // above still run.
                    if (!_stopPlugin)
                    {
                        _process_patients(userInfo);
                    }
                }
            }
            finally
            {
                // The host icon is set back to the idle one even when an exception leaves DoWork.
                OnSendMessage(new SendMessageArgs("CHANGE_ICON|queueConsumerIcon"));
            }

            _SetVisualStatus(System.Drawing.Color.Lime);

            // When close_after_dispatching is set, the host is asked to close with a
            // "CLOSE_APP|name" message after a full cycle.
            if (close_after_dispatching)
                OnSendMessage(new SendMessageArgs("CLOSE_APP|" + _name));
        }

        /// <summary>
        /// Asks the cloud whether a first send is running for the RRS username. While it runs, the
        /// user is notified at most once every 10 minutes and the status is grey. When it is not
        /// running, the stored waiting message is deleted. Any exception counts as running, so
        /// DoWork keeps waiting.
        /// </summary>
        private bool PrimoInvioInCorso()
        {
            bool primoInvioInCorso = false;
            //richiamo il metodo a ogni giro per verificare se è ancora in corso o meno
            try
            {
                LoggerAssistenza.Debug("++ verifico se primo invio in corso.... ++");
                if (_syncWorker.IsRunningFirstSendingOnAzure(userInfo.RRS_Username))
                {
                    //notifico ogni tanto l'utente con un messaggio rispetto a quello bloccante
                    if ((DateTime.Now - _NotificationTime).TotalMinutes > 10)
                    {
                        _NotificationTime = DateTime.Now;
                        OnNotify(new NotifyArgs(NotifyType.Info, "Queue Consumer", "Plugin SyncMl bloccato in attesa della fine del primo invio."));
                    }

                    LoggerAssistenza.Debug("++ Plugin SyncMl bloccato in attesa della fine del primo invio ++");
                    _SetVisualStatus(System.Drawing.Color.Gray);
                    primoInvioInCorso = true;
                }
                else
                {
                    //Elimino il messaggio di attesa primo invio
                    using (var db = new MilleDbStorage(Connection))
                    {
                        db.DeleteMessageForPatient("primo Invio per sincronizzazione ancora in corso", null, User.IdMw);
                    }
                    primoInvioInCorso = false;
                    LoggerAssistenza.Debug("++ nessun primo invio in corso procedo con il DoWork ++");
                }
            }
            catch (Exception ex)
            {
                primoInvioInCorso = true;
                Logger.Error("Ricevuto errore su verifica primo invio: " + ex);
                LoggerAssistenza.Error("++ Ricevuto errore su verifica primo invio: " + ex);
            }
            return primoInvioInCorso;
        }

        /// <summary>
        /// Returns true without doing anything when prescription sync is off. When the user lock is
        /// held it returns false without syncing; it never takes the lock itself. Otherwise it
        /// returns the SyncPrescriptions result, with exceptions logged and returned as false.
        /// </summary>
        private bool _syncPrescription(MilleDbStorage db, string userId, bool fromCloud)
        {
            if (!_isSyncPrescriptionsEnabled)
            {
                return true;
            }
            bool result = false;
            if (!db.SyncMLInProgressCheck(SyncLockType.User, userId))
            {
                try
                {
                    LoggerAssistenza.Debug("SyncPrescriptions abilitata per User " + User.IdMw.IdStr);
                    if (_syncWorker.SyncPrescriptions(new IdMwUser(userId).IdEsa, fromCloud))
                        result = true;
                    LoggerAssistenza.Debug("SyncPrescriptions terminata correttamente per User " + User.IdMw.IdStr);
                }
                catch (Exception ex)
                {
                    Logger.Error("SyncPrescriptions" + ex.Message);
                    LoggerAssistenza.Error("SyncPrescriptions" + ex.Message);
                }
            }
            return result;
        }

        #endregion

        #region Metodi di uso generico sul plugin

        /// <summary>
        /// No license check is made; the plugin always reports that it is licensed.
        /// </summary>
        protected override bool CheckLicense()
        {
            _enabled = true;
            return _enabled;
        }

        protected override bool InitializeEnviroment()
        {
            return true;
        }

        protected override void UnInitializeEnviroment() { }

        /// <summary>
        /// Cleanup calls _check_for_delete, whose body is empty, so nothing is removed.
        /// </summary>
        protected override void CleanupData()
        {
            _check_for_delete();
        }
        private void _check_for_delete()
        {}

        /// <summary>
        /// Runs on a worker thread. It takes the server time first, then asks the cloud for the
        /// patients changed since LastTimeDischargePatient and queues them with direction "S". Only
        /// when some are found does it move the 7R token and the shared start time to the server
        /// time taken at the beginning.
        /// </summary>
        private void _get_patient_from_cloud(UserInfoForSyncro userInfo)
        {
            try
            {
                // Server time rather than local time, so the new discharge mark matches the
                // cloud's clock even when the workstation clock is off.
                DateTime dtTimeStart = RealTime();
                var client = new Sync(dbcpLocal, userInfo.RRS_Username, userInfo.RRS_Passsword);
                client.webproxy = proxy;
                LoggerAssistenza.Debug("+++ Recupero pazienti dal cloud per medico : " + userInfo.RRS_Username + " +++");
                List<String> patientsToSync = client.GetPatientsToSync(
                    SyncSide.SERVER,
                    userInfo.IdUser.IdStr,
                    userInfo.LastTimeDischargePatient);

                LoggerAssistenza.Debug("++++++ trovati : " + patientsToSync.Count.ToString() + " pazienti +++");
                if (patientsToSync.Count > 0)
                {
                    InsertPatientsToSyncQueue(patientsToSync, userInfo.IdUser, true);
                    LoggerAssistenza.Debug("+++++++ Aggiorno gettone del medico alle: " + dtTimeStart + " +++++++");
                    client.UpdatePatientDischargeToken(userInfo.IdUser.IdStr, userInfo.Token, dtTimeStart);
                    //Aggiorniamo anche la data di riferimento usata per lo scarico
                    userInfo.LastTimeDischargePatient = dtTimeStart;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                LoggerAssistenza.Error(this, ex);
            }
        }

        /// <summary>
        /// Reads the current time from the SOAP time service, passing an empty string.
        /// </summary>
        private DateTime RealTime()
        {
            return SoapBaseClient.time_sync2_RealTime(String.Empty);
        }

        /// <summary>
        /// Queues each patient once per direction, "S" for server and "C" for client. A patient
        /// already queued in that direction is skipped. The buffer is a JSON array of the plugin
        /// name and the patient's code, tax code, surname and name, or an empty string when the
        /// lookup fails.
        /// </summary>
        private void InsertPatientsToSyncQueue(List<string> server_patients, Beans.IdMwUser userid, bool fromServer)
        {
            string direction = fromServer ? "S" : "C";

            using (var db = new SyncQueueDao(dbcpLocal))
            {
                LoggerAssistenza.Debug("+++++++ elenco pazienti inseriti nel SyncQueue con direzione " + direction + ": +++++++");
                foreach (var patient_id in server_patients)
                {
                    LoggerAssistenza.Debug("+++++++ " + patient_id + " +++++++");
                    var item = new Beans.IdMwPatient(patient_id);

                    //controllo se il paziente non è presente nella coda per scarico/invio
                    if (db.GetList(item.IdEsa).Where(x => x.Direction.Equals(direction)).ToList().Count == 0)
                    {
                        //Recupero il paziente da scaricare/salvare per inserire dati paziente nel buffer
                        List<string> clearBuffer = new List<string>();
                        clearBuffer.Add("Plugin_SyncPortable");

                        string bufferBeanPatient = string.Empty;
                        try
                        {
                            using (var dbstorage = new MilleBridge.MilleDbStorage(dbcpLocal))
                            {
                                var bufferPaziente = dbstorage.LoadPatientsInfoFromIdentifiers(new List<string> { patient_id });
                                if (bufferPaziente.Count > 0)
                                {
                                    // Only the identifying fields are serialised, so each queued
                                    // row carries a readable snapshot of the patient for the row's
                                    // Buffer.
                                    bufferBeanPatient = Newtonsoft.Json.JsonConvert.SerializeObject(new MilleBridge.DBModel.pazienti()
                                    {
                                        codice = patient_id,
                                        codice_fiscale = bufferPaziente[0].codice_fiscale,
                                        cognome = bufferPaziente[0].cognome,
                                        nome = bufferPaziente[0].nome
                                    });
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Errore durante il recupero delle informazioni del paziente (" + item.IdStr + "): " + ex);
                            LoggerAssistenza.Error("Errore durante il recupero delle informazioni del paziente (" + item.IdStr + "): " + ex);
                        }
                        clearBuffer.Add(bufferBeanPatient);

                        DateTime now = DateTime.Now;
                        SyncQueue a_record = new SyncQueue();
                        // Each row gets a new GUID id and status "N", so Pop can pick it up; Type
                        // "P" marks it as a patient row, unlike the agenda rows of type "A".
                        a_record.Id = Guid.NewGuid().ToString();
                        a_record.Status = "N";
                        a_record.Direction = direction;
                        a_record.Type = "P";
                        a_record.SubType = String.Empty;
                        a_record.PatientId = item.IdEsa;
                        a_record.UserId = userid.IdEsa;
                        a_record.TimeLast = now;
                        a_record.DateUpd = now;
                        a_record.Buffer = Newtonsoft.Json.JsonConvert.SerializeObject(clearBuffer);

                        try
                        {
                            a_record = db.Put(a_record);
                        }
                        catch (Exception ex)
                        {
                            // An insert that breaks the patient and direction constraint means
                            // another job queued the same patient first, so it is ignored. Any
                            // other error is rethrown and stops the rest of the list.
                            if (!ex.Message.ToLower().Contains("sync_queue_patientid_direction"))
                            {
                                Logger.Error("Errore nell'inserimento del paziente (" + item.IdStr + "): " + ex);
                                LoggerAssistenza.Error("Errore nell'inserimento del paziente (" + item.IdStr + "): " + ex);
                                throw ex;
                            }
                        }
                    }
                    else
                    {
                        LoggerAssistenza.Debug("+++++++ già presente nella coda +++++++");
                    }
                    LoggerAssistenza.Debug("+++++++ ------------------------ +++++++");
                }
            }
        }

        #endregion

        #region background worker

        /// <summary>
        /// Size of the worker pool; _process_task_with_bw, WaitBw and FinalizeBackgoundWorkers all
        /// walk this many slots.
        /// </summary>
        static int maxThreads = 20;
        BackgroundWorker[] threadArray = new BackgroundWorker[maxThreads];

        /// <summary>
        /// Every worker runs the same DoWork handler, which chooses what to do from the task type;
        /// cancellation and progress are switched on for each one.
        /// </summary>
        private void InitializeBackgoundWorkers()
        {
            for (int ix = 0; ix < maxThreads; ++ix)
            {
                threadArray[ix] = new BackgroundWorker();

                threadArray[ix].DoWork += new DoWorkEventHandler(backgroundWorkerFiles_DoWork);
                threadArray[ix].RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerFiles_RunWorkerCompleted);
                threadArray[ix].ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerFiles_ProgressChanged);
                threadArray[ix].WorkerReportsProgress = true;
                threadArray[ix].WorkerSupportsCancellation = true;
            }
        }

        /// <summary>
        /// Repeats until every slot is null. An idle worker is disposed and cleared. On a busy
        /// worker it asks for cancellation, pumps UI messages and starts the next pass, with a 50
        /// ms sleep between passes.
        /// </summary>
        private void FinalizeBackgoundWorkers()
        {
            bool anyWorkerLeft = true;

            while (anyWorkerLeft)
            {
                // Each pass starts by assuming no workers are left; finding any non-null slot sets
                // it back to true.
                anyWorkerLeft = !anyWorkerLeft;
                for (int ix = 0; ix < maxThreads; ++ix)
                {
                    if (threadArray[ix] != null)
                    {
                        anyWorkerLeft = true;
                        if (threadArray[ix].IsBusy)
                        {
                            if (!threadArray[ix].CancellationPending)
                                threadArray[ix].CancelAsync();
                            Application.DoEvents();
                            break;
                        }
                        else
                        {
                            threadArray[ix].Dispose();
                            threadArray[ix] = null;
                        }
                    }
                }
                if (anyWorkerLeft)
                    Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Polls the pool every 50 ms and stops once a pass finds no busy worker, or once the
        /// elapsed-time test below ends the wait.
        /// </summary>
        private void WaitBw()
        {
            bool send = true;
            DateTime ts = DateTime.Now;

            while (send)
            {
                send = !send;
                for (int ix = 0; ix < maxThreads; ++ix)
                {
                    if (threadArray[ix].IsBusy)
                    {
                        send = true;
                        break;
                    }
                }
                if (send)
                {
                    // The test reads TimeSpan.Milliseconds, the 0 to 999 millisecond part of the
                    // elapsed time, and keeps waiting only while that part is 60 or less.
                    send &= ((DateTime.Now - ts).Milliseconds > 60) == false;
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Logger is the class logger; LoggerAssistenza writes to the separately named support log
        /// that most of the step-by-step messages use.
        /// </summary>
        private static log4net.ILog Logger = LogManager.GetLogger(typeof(Plugin));
        private static log4net.ILog LoggerAssistenza = LogManager.GetLogger("SyncAssistenzaPortable");

        /// <summary>
        /// Starts the task on the first idle worker in index order. When all 20 are busy it keeps
        /// pumping UI messages and scans again, so UI events, a forced DoWork among them, can run
        /// while it waits.
        /// </summary>
        private void _process_task_with_bw(SyncTask task)
        {
            bool send = false;

            while (!send)
            {
                for (int ix = 0; ix < maxThreads; ++ix)
                {
                    if (threadArray[ix].IsBusy == false)
                    {
                        threadArray[ix].RunWorkerAsync(task);
                        send = true;
                        break;
                    }
                }
                if (!send)
                    Application.DoEvents();
            }
        }

        /// <summary>
        /// Exceptions are logged here so that a failing task never leaves the worker faulted. Only
        /// PushQueueElement (pull from the cloud) and ProcessQueueElement tasks are handled in this method.
        /// </summary>
        private void backgroundWorkerFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SyncTask task = (SyncTask)e.Argument;
                if (task.TaskType == SyncTaskType.PushQueueElement)
                {
                    var userInfo = (UserInfoForSyncro)task.Data;
                    _get_patient_from_cloud(userInfo);
                }
                else if (task.TaskType == SyncTaskType.ProcessQueueElement)
                {
                    var element = (SyncQueue)task.Data;
                    // For ProcessQueueElement tasks the queue row is in Data and the user info in
                    // UsersInfo, as set by the three-argument SyncTask constructor in
                    // _process_patients.
                    UserInfoForSyncro userInfo = task.UsersInfo;
                    _process_patient(element, userInfo);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                LoggerAssistenza.Error(this, ex);
            }
        }

        /// <summary>
        /// Registered in Init but empty; no task in this class reports progress.
        /// </summary>
        private void backgroundWorkerFiles_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Registered in Init but empty; results and errors are handled inside
        /// backgroundWorkerFiles_DoWork.
        /// </summary>
        private void backgroundWorkerFiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        #endregion
    }
}
