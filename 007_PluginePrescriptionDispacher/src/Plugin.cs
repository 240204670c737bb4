/*
 * Drains a local SQLite queue of patient records on each work cycle. Records go to a cloud sync
 * worker, and also to a remote patient registry client when the current user has that option
 * enabled. Init reads the server type, the database parameters and the per-user options, and
 * builds the UI control. Start then chooses a worker: the online Sync worker, which needs stored
 * RRS credentials that validate, or the SyncPortable worker when portable mode is active. It pulls
 * the user's data once through that worker. DoWork writes status S, E or W back to each entry it
 * handles. CleanupData prunes old entries, and the control's force action starts a one-time bulk
 * upload on a background thread.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using MyHealthBook.Client;
using MyHealthBook.Web.Api.Dto;
using log4net;


using Elvetia.Queue.Consumer;
using Elvetia.Queue.Consumer.Dao;
using Elvetia.Millewin.Contract;
using SyncClient;
using MilleBridge;
using MilleBridge.DBModel;
using MilleBridge.Adapter;
using Beans;
using HealthBook;
using Utility;
using NotifyType = Eu.Teltaza.MilleCommons.Beans.NotifyType;

namespace Plugin_ePrescriptionDispacher
{
    /// <summary>
    /// Host-driven queue plugin. The base class calls the overridden hooks (Init, Start, DoWork,
    /// CleanupData, Stop), and state carries between those calls only through the instance fields
    /// below.
    /// </summary>
    public class Plugin : MainQueuePlugin
    {
        /// <summary>
        /// Provider name passed to every SQLiteQueueDao this class opens on queue.db3.
        /// </summary>
        private const string PROVIDER_NAME = "System.Data.SQLite";
        private const int _minutes_after_perform_sync = 1;
        private static ILog Logger = log4net.LogManager.GetLogger(typeof(Plugin));

        /// <summary>
        /// Named logger "SyncAssistenza". It gets the progress and failure messages of the first
        /// bulk upload, so they are kept apart from the class logger.
        /// </summary>
        private static ILog LoggerAssistenza = log4net.LogManager.GetLogger("SyncAssistenza");
        private bool _enabled = false;
        /// <summary>
        /// Sentinel start date that SyncUser or SyncUserPortable overwrites through its out
        /// parameter. GetPatientsToSync calls then use it as the lower time bound.
        /// </summary>
        private DateTime _time_rilascio = new DateTime(1900, 1, 1, 0, 0, 0);
        /// <summary>
        /// Holds the result of the last user sync. CheckAndSyncPatients does nothing unless it is
        /// true.
        /// </summary>
        private bool _sync_enabled = false;
        /// <summary>
        /// Stays Local until Init derives the real type from the connection string. Only Local lets
        /// Start and ForzaPrimoInvio create a worker.
        /// </summary>
        private GenericUtils.DbServerType _server_type = GenericUtils.DbServerType.Local;
        private string _server_gateway_address = string.Empty;
        /// <summary>
        /// Start creates at most one of these two workers for the mode it detects. Every later
        /// method checks portable mode again before picking one.
        /// </summary>
        private Sync _syncWorker = null;
        private SyncPortable _syncPortableWorker = null;

        /// <summary>
        /// Read from the sync properties at each Start. It gates the Start branches,
        /// ForzaPrimoInvio, and the SyncMB purge in CleanupData.
        /// </summary>
        private bool SYNC_ENABLED = false;
        // Controllo per sincronizzazione Millecloud
        private int countCycle = 0;

        /// <summary>
        /// Fallback registry address, used when the properties lookup for pridadex_urltest returns
        /// null or empty.
        /// </summary>
        private static string PRIDADEX_URL = "https://api.healthbook.example/api";
        /// <summary>
        /// Number of DoWork calls between full patient reconciliations. With 60,
        /// CheckAndSyncPatients runs on calls 60, 120, 180 and so on, because countCycle is reset
        /// after each run.
        /// </summary>
        private int forceSync = 60;
        /// <summary>
        /// Stays null unless isPridadexAttivo was true when Init or Start ran. DoWork skips the
        /// registry queue while it is null.
        /// </summary>
        private IHealthBookClient client = null;
        /// <summary>
        /// Assigned only in Start. The registry update path in DoWork calls it.
        /// </summary>
        private HealthBook.Manager.Services.PazienteService ps = null;
        private Beans.ACNUser _currentUser;

        /// <summary>
        /// Mille database parameters derived in Init. Every MilleDbStorage here and both workers
        /// are built from this value.
        /// </summary>
        private DBConnectionParams dbcp = null;
        /// <summary>
        /// Registry login read from the user options row user_healthbook. password_healthbook fills
        /// the next field the same way.
        /// </summary>
        private string user_healthbook = string.Empty;
        private string password_healthbook = string.Empty;
        /// <summary>
        /// Set only when an is_pridadex_attivo option row exists. If the row is missing, the
        /// previous value stays.
        /// </summary>
        private bool isPridadexAttivo = false;
        private bool isEnableAutoSync = false;

        /// <summary>
        /// Backing store for the Connection property. The database calls in this class use dbcp
        /// instead.
        /// </summary>
        private Utility.DBConnectionParams _connection;

        /// <summary>
        /// Raw PSSP_RRS_9 option value. Start expects a user name and an encrypted password
        /// separated by '|'.
        /// </summary>
        private string credenziali_rrs = string.Empty;
        /// <summary>
        /// Built by GetProxy inside Start's online branch. It is still null when Init passes it to
        /// the client.
        /// </summary>
        private WebProxy proxy = null;

        /// <summary>
        /// Timeout in milliseconds (15 s) that Init passes to HealthBookClient.
        /// </summary>
        private int timeout = 15 * 1000;


        /// <summary>
        /// Returns the ctrlMain that Init builds. It is null until Init has run.
        /// </summary>
        public override System.Windows.Forms.UserControl MainInterface
        {
            get
            {
                return _mainInterface;
            }
        }

        /// <summary>
        /// Handler for the control's ActionFired event, subscribed in Init. Update reruns the whole
        /// Start sequence, force launches the first bulk upload, and any other action type is
        /// ignored.
        /// </summary>
        private void c_ActionFired(Object sender, ctrlMainArgs e)
        {
            if (e.OperationType == ControlAction.update)
            {
                Start();
            }
            else if (e.OperationType == ControlAction.force)
            {
                // forza il primo invio a cloud dei dati salvati localmente
                ForzaPrimoInvio();
            }
        }

        public override Utility.DBConnectionParams Connection
        {
            get
            {
                return _connection;
            }
            set
            {
                _connection = value;
            }
        }

        /// <summary>
        /// Stores the user the host hands over. The sync and option logic in this class reads
        /// Globals.User instead.
        /// </summary>
        public override Beans.ACNUser User
        {
            get { return _currentUser; }
            set { _currentUser = value; }
        }

        Elvetia.Queue.Consumer.IPluginHost myHost = null;
        public override IPluginHost Host
        {
            get
            {
                return myHost;
            }
            set 
            {
                myHost = value;
            }
        }

        /// <summary>
        /// Status colours used here: Gray while Start runs, Yellow during patient reconciliation,
        /// Lime when idle or ready. Every exception is swallowed, including a failed cast or a null
        /// control before Init, so a UI problem never interrupts a sync step.
        /// </summary>
        private void _SetVisualStatus(Color c)
        {
            try
            {
                ctrlMain _mc = (ctrlMain)_mainInterface;
                _mc.SetStatus(c);
            }
            catch (Exception) 
            {
            }
        }

        /// <summary>
        /// Writes a message to the control and swallows any exception, like _SetVisualStatus.
        /// </summary>
        private void _SetVisualMessage(String message)
        {
            try
            {
                ctrlMain _mc = (ctrlMain)_mainInterface;
                _mc.write_message(message);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Prepares the sync workers and the registry client. The host calls it, and so does the
        /// control's update action.
        /// </summary>
        public override void Start()
        {
            // While an RRS login sync is in progress, Start returns here before base.Start, so
            // nothing is started and no field changes.
            using (MilleDbStorage db = new MilleDbStorage(dbcp))
            {
                //non avviarlo se sto facendo il login su rrs
                if (db.IsRrsSyncInProgress())
                    return;
            }

            try
            {
				// Runs the base start before any worker is created. Each cloud call that follows
				// sits inside the outer try, so a failure is only logged.
				base.Start();

				Logger.Debug("Pre_start:"+DateTime.Now.ToString());

				_SetVisualStatus(Color.Gray);

				//mille si apre solo quando ci sono credenziali valide
				string base_url = string.Empty;
				// port is read only so it can be logged; no connection below uses it.
				string port = string.Empty;
				Boolean cloud_enabled = false;
				Boolean cloud_use_secure = true;
				// Fills base_url, port and cloud_use_secure from the cloud properties;
				// cloud_enabled is read separately on the same line.
				DAO.Millewin.CloudUtility.ReadCloudProperties(out base_url, out port, out cloud_use_secure); cloud_enabled = DAO.Millewin.CloudUtility.ReadCloudEnabled();

				// SYNC_ENABLED is refreshed on every Start, so a settings change takes effect at
				// the next update action.
				DAO.Sylenor.SyncUtility.ReadSyncProperties(out SYNC_ENABLED);

				Logger.Debug("Pre if.Base url " + base_url + "PORT " + port + " CLOUD ENABLED " +
					cloud_enabled + " CLOUD USE HTTPS " + cloud_use_secure + " server type" + _server_type);
				// The online worker needs all four conditions at once: cloud enabled, sync
				// enabled, a Local server type and portable mode off. A remote server type falls
				// to the last else and creates no worker.
				if (cloud_enabled && SYNC_ENABLED && (_server_type == GenericUtils.DbServerType.Local) && !Utility.GenericUtils.ModalitaPortatileAttiva())
				{
					_SetVisualStatus(Color.Lime);
					// Uses the credentials loaded by the previous Init or Start; the reload
					// further down affects only the next Start. Empty pieces are dropped, so "u|x"
					// gives two entries while "|x" gives one.
					string[] credenziali = credenziali_rrs.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					String user = string.Empty;
					String pwd = string.Empty;                
                
					Logger.Debug("credenziali_rrs splitate " + credenziali.Length);
					// With fewer than two pieces no worker is created here, and _syncWorker keeps
					// whatever value it already had.
					if (credenziali.Length >= 2)
					{
						user = credenziali[0];
						pwd = Deda32W0.rrs_pwd_decrypt(credenziali[1]);
                       
                        // The proxy is stored in the field, so Init builds the registry client
                        // with it only when Init runs after this point.
                        proxy = GetProxy();
                        // The worker is assigned before validation. A failed check still leaves
                        // _syncWorker non-null, which makes the final status Lime and lets DoWork
                        // send queue entries through it.
                        _syncWorker = new Sync(dbcp, user, pwd);
						_syncWorker.webproxy = proxy;
						try
						{                            
                            // The user name is passed as both the login and the third argument;
                            // the out value is discarded.
                            if (_syncWorker.VerificaCredenziali(user, pwd, user, out _, proxy))
							{
								// Passes true to the user sync. That sets _sync_enabled and
								// _time_rilascio, which CheckAndSyncPatients depends on.
								_sync_user(true);
							}
							else
							{
								Logger.Error("Validazione Credenziali fallita. ");
								_SetVisualMessage("Validazione Credenziali fallita. ");
							}
						}
						catch (Exception ex)
						{
							Logger.Error("Credential validation failed. " + ex.Message);
							_SetVisualMessage("Eccezione.Validazione Credenziali fallita. " + ex.Message);
						}
					}
				}
				else if ((SYNC_ENABLED) && (_server_type == GenericUtils.DbServerType.Local) && GenericUtils.ModalitaPortatileAttiva())
				{
                    
                    // Portable mode needs only SYNC_ENABLED and a Local server; the cloud flag and
                    // the RRS credentials play no part here.
                    _SetVisualStatus(Color.Lime);
					Logger.Debug(" Modalità Portatile Attiva ");
					// Builds the portable worker from the Mille connection string and a DSN name
					// derived from the Millewin server IP.
					_syncPortableWorker = new SyncClient.SyncPortable(Utility.GenericUtils.MilleDbCnnString(), Utility.GenericUtils._getDsnNameFromIpAddress(Utility.GenericUtils.GetMillewinServerIp()));
					_sync_user_portatile(true);
				}
				else
				{
					// Neither mode applies; the flags are logged and no worker is created.
					Logger.Debug(" CLOUD_ENABLED " + cloud_enabled + " SYNC_ENABLED " + SYNC_ENABLED + " server type " + _server_type);
				}

                // Reloads the same user options as Init, so changes made since Init reach this
                // instance.
                using (MilleDbStorage db = new MilleDbStorage(dbcp))
                {
                    // PRIDADEX: Verifico se il medico è abilitato ad accedere a Pridadex
                    List<user_opzioni> lista_opzioniNewPridadex = db.GetGenericUserOpzioni(Globals.User.IdMw.IdStr, " opzione in ('user_healthbook','password_healthbook', 'is_pridadex_attivo') ");
                    // Any row other than the two credential names is taken as the flag.
                    // Convert.ToBoolean accepts only "True" or "False" in any case and throws
                    // otherwise, which drops to the outer catch and skips building the client.
                    foreach (user_opzioni user_option in lista_opzioniNewPridadex)
                    {
                        if ("password_healthbook".Equals(user_option.opzione))
                            password_healthbook = user_option.valore;
                        else if ("user_healthbook".Equals(user_option.opzione))
                            user_healthbook = user_option.valore;
                        else
                            isPridadexAttivo = Convert.ToBoolean(user_option.valore);
                    }
                    // ID.S.03 - Verifico se il medico ha inserito le credenziali per RRS 
                    List<user_opzioni> lista_opzioni_rrs = db.GetGenericUserOpzioni(Globals.User.IdMw.IdStr, " opzione = 'PSSP_RRS_9'");
                    // Credentials are kept only when exactly one non-empty row exists; zero or
                    // several rows clear them.
                    if (lista_opzioni_rrs.Count == 1 && !string.IsNullOrEmpty(lista_opzioni_rrs[0].valore))
                        credenziali_rrs = lista_opzioni_rrs[0].valore;
                    else
                        credenziali_rrs = string.Empty;
                }
                // The client and PazienteService are rebuilt on every Start while the flag is
                // true. A false flag leaves any client built earlier in place.
                if (isPridadexAttivo)
                {
                    // A configured address in the mw_gate region takes precedence over the
                    // constant.
                    string url_pridadex = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_urltest", null);
                    if (string.IsNullOrEmpty(url_pridadex))
                        url_pridadex = PRIDADEX_URL;
                    client = new HealthBookClient(url_pridadex, user_healthbook, password_healthbook, 0, null);
                    // ps is created only here. DoWork's update path therefore needs a Start that
                    // ran with the flag set.
                    ps = new HealthBook.Manager.Services.PazienteService(dbcp);
                }
                else
                {
                    Logger.Debug("Medico non abilitato a Pridadex. ");
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }

            // Lime marks the plugin as ready when either target exists, even after an exception in
            // the try above.
            if (isPridadexAttivo || _syncWorker != null)
                _SetVisualStatus(Color.Lime);
        }

        /// <summary>
        /// Passes false to the same user sync that Start calls with true. Portable mode picks the
        /// portable worker, and the host's base stop runs only after that sync returns.
        /// </summary>
        public override void Stop()
        {
            if (!GenericUtils.ModalitaPortatileAttiva())
			{
				_sync_user(false);
			} 
			else if (GenericUtils.ModalitaPortatileAttiva()) 
			{
				_sync_user_portatile(false);
			}
            base.Stop();
        }

        /// <summary>
        /// On-demand checks are a no-op for this plugin.
        /// </summary>
        public override void CheckDataOnDemand()
        {
        }

        /// <summary>
        /// Only doctors are synced. Without a worker, the user gets a message and _sync_enabled
        /// keeps its old value. Otherwise the worker's result replaces _sync_enabled and
        /// _time_rilascio. The message always names the cloud-to-local direction, whatever
        /// fromCloud is.
        /// </summary>
        private void _sync_user(bool fromCloud)
        {
            if (Globals.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Dottore)
            {
                if (_syncWorker == null)
                {
					Logger.Error("_syncWorker is null "+_syncWorker);
					_SetVisualMessage("Sincronizzazione non abilitata");
					return;
                }

                _sync_enabled = _syncWorker.SyncUser(Globals.User.IdMw.IdEsa, fromCloud, out _time_rilascio);
                string log_message =  _sync_enabled ? "Sync user from cloud to local with success." : "Sync user from cloud to local failed.";
				_SetVisualMessage(log_message);
            }
        }

		/// <summary>
		/// Portable counterpart of _sync_user with the same doctor-only rule. The portable worker's
		/// result sets _sync_enabled and _time_rilascio.
		/// </summary>
		private void _sync_user_portatile(bool fromServer)
		{
			if (Globals.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Dottore)
			{
				if (_syncPortableWorker == null)
				{
					_SetVisualMessage("Sincronizzazione non abilitata");
					Logger.Debug("_syncWorker is null " + _syncPortableWorker);
					return;
				}
				_sync_enabled = _syncPortableWorker.SyncUserPortable(Globals.User.IdMw.IdEsa, fromServer, out _time_rilascio);
				string log_message = _sync_enabled ? "Sync user from server to local with success." : "Sync user from server to local failed.";
				_SetVisualMessage(log_message);
			}
		}

        /// <summary>
        /// Properties set by the host are ignored.
        /// </summary>
        public override void property_set(string name, string value)
        {
        }

        /// <summary>
        /// Full two-way reconciliation, run from DoWork every forceSync cycles when auto-sync is
        /// on. Both patient lists are fetched before any patient is synced.
        /// </summary>
        private void CheckAndSyncPatients()
        {
            // The RRS guard returns before the status turns Yellow, so the colour is left
            // untouched in that case.
            using (MilleDbStorage db = new MilleDbStorage(dbcp))
            {
                //non avviarlo se sto facendo il login su rrs
                if (db.IsRrsSyncInProgress())
                    return;
            }
            try
            {
                // Yellow for the duration of the run. The finally below sets Lime again even after
                // the non-doctor return, because that return is inside the try.
                _SetVisualStatus(Color.Yellow);

				List<string> list_ordered_certificate_from_cloud;
				List<string> list_ordered_certificate_from_desktop;
				
				if (Globals.User.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Dottore)
					return;
				
				// The online branch needs a successful user sync, a worker and portable mode off.
				// Anything else falls through to the portable branch or to the debug log.
				if (_sync_enabled && _syncWorker != null && !Utility.GenericUtils.ModalitaPortatileAttiva())
				{
					// The server-side list comes first and is synced with true; the client-side
					// list follows with false. Both lists are bounded by _time_rilascio from the
					// last user sync.
					list_ordered_certificate_from_cloud = _syncWorker.GetPatientsToSync(SyncMLLibCommon.SyncSide.SERVER, Globals.User.IdMw.IdStr, Globals.User.CodiceFiscale, _time_rilascio);
					list_ordered_certificate_from_desktop = _syncWorker.GetPatientsToSync(SyncMLLibCommon.SyncSide.CLIENT, Globals.User.IdMw.IdStr, Globals.User.CodiceFiscale, _time_rilascio);
					
					foreach (string rec_esa in list_ordered_certificate_from_cloud)
					{
                        try
						{
							// Each list entry is converted to hex before the call. A per-patient
							// try lets one failure be logged while the rest of the list goes on.
							_syncWorker.SyncPatient(GenericUtils.ConvertToHex(rec_esa), true, false);
						}
						catch (Exception ex)
						{
							Logger.Error("Sync Patient Cloud: " + rec_esa + " ." + ex.Message);
						}
					}
					foreach (string rec_esa in list_ordered_certificate_from_desktop)
					{
                        try
						{
							_syncWorker.SyncPatient(GenericUtils.ConvertToHex(rec_esa), false, false);
						}
						catch (Exception ex)
						{
							Logger.Error("Sync Patient Local: " + rec_esa + " ." + ex.Message);
						}
					}
					
				}
				else if (_sync_enabled && _syncPortableWorker != null && GenericUtils.ModalitaPortatileAttiva())
				{
					// Same two passes through the portable worker, with the same per-patient error
					// handling.
					list_ordered_certificate_from_cloud = _syncPortableWorker.GetPatientsToSyncPortable(SyncMLLibCommon.SyncSide.SERVER, Globals.User.IdMw.IdStr, Globals.User.CodiceFiscale, _time_rilascio);
					list_ordered_certificate_from_desktop = _syncPortableWorker.GetPatientsToSyncPortable(SyncMLLibCommon.SyncSide.CLIENT, Globals.User.IdMw.IdStr, Globals.User.CodiceFiscale, _time_rilascio);
					
					foreach (string rec_esa in list_ordered_certificate_from_cloud)
					{
                        try
						{
							_syncPortableWorker.SyncPatientPortable(GenericUtils.ConvertToHex(rec_esa), true, false);
						}
						catch (Exception ex)
						{
							Logger.Error(ex);
						}
					}
					foreach (string rec_esa in list_ordered_certificate_from_desktop)
					{
                        try
						{
							_syncPortableWorker.SyncPatientPortable(GenericUtils.ConvertToHex(rec_esa), false, false);
						}
						catch (Exception ex)
						{
							Logger.Error(ex);
						}
					}
					
				}
				else
					Logger.Debug("CheckAndSyncPatients _synkWorker is null, _sync_enabled is " +_sync_enabled);
			}
            catch (Exception e)
            {
                // Covers failures while building either list; a failure there skips the whole
                // reconciliation.
                Logger.Error(e);
            }
            finally
            {
                _SetVisualStatus(Color.Lime);
            }
        }

        /// <summary>
        /// bEnable is ignored; the method only refreshes the control. There is no try here, so a
        /// null or foreign control throws to the caller.
        /// </summary>
        public override void EnableService(bool bEnable)
        {
            ctrlMain _mc = (ctrlMain)_mainInterface;
            _mc.RefreshControls();
        }

        /// <summary>
        /// Sets up the database parameters, the user options, the registry client and the UI. Start
        /// and DoWork depend on all of these.
        /// </summary>
        protected override void Init()
        {
            // Both the server type and dbcp come from the same Mille connection string.
            _server_type = GenericUtils.getServerType(GenericUtils.MilleDbCnnString());
            dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

            using (MilleDbStorage db = new MilleDbStorage(dbcp))
            {
                // PRIDADEX: Verifico se il medico è abilitato ad accedere a Pridadex
                isEnableAutoSync = isAutoSync();


                // Same option parsing as in Start, including the rule that any row other than the
                // two credential names is the flag. The two copies must be kept in step.
                List<user_opzioni> lista_opzioniNewPridadex = db.GetGenericUserOpzioni(Globals.User.IdMw.IdStr, " opzione in ('user_healthbook','password_healthbook', 'is_pridadex_attivo') ");
                foreach (user_opzioni user_option in lista_opzioniNewPridadex)
                {
                    if ("password_healthbook".Equals(user_option.opzione))
                        password_healthbook = user_option.valore;
                    else if ("user_healthbook".Equals(user_option.opzione))
                        user_healthbook = user_option.valore;
                    else
                        isPridadexAttivo = Convert.ToBoolean(user_option.valore);
                }

                // ID.S.03 - Verifico se il medico ha inserito le credenziali per RRS 
                List<user_opzioni> lista_opzioni_rrs = db.GetGenericUserOpzioni(Globals.User.IdMw.IdStr, " opzione = 'PSSP_RRS_9'");
                // Credentials are kept only when exactly one non-empty row exists; zero or several
                // rows clear them.
                if (lista_opzioni_rrs.Count == 1 && !string.IsNullOrEmpty(lista_opzioni_rrs[0].valore))
                    credenziali_rrs = lista_opzioni_rrs[0].valore;
                else
                    credenziali_rrs = string.Empty;
            }

            if (isPridadexAttivo)
            {
                string url_pridadex = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "pridadex_urltest", null);
                if (string.IsNullOrEmpty(url_pridadex))
                    url_pridadex = PRIDADEX_URL;
                // Unlike in Start, the client here gets the 15 s timeout and the proxy field.
                client = new HealthBookClient(url_pridadex, user_healthbook, password_healthbook, timeout, proxy);
            }

            // Only the metadata and UI setup are guarded. An exception while reading options above
            // leaves Init before the control exists, and MainInterface then returns null.
            try
            {
                AssemblyInfoHelper _ai_help = new AssemblyInfoHelper(typeof(Plugin));
                _name = _ai_help.Title;
                _description = _ai_help.Description;
                _author = _ai_help.Company;
                _version = _ai_help.AssemblyVersion;
                // The control is created here and its ActionFired event is wired to c_ActionFired,
                // so update and force actions work only after Init.
                _mainInterface = new ctrlMain();
                ctrlMain _mc = (ctrlMain)_mainInterface;
                _mc.ActionFired += new ctrlMain.controActionEventHandler(c_ActionFired);
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, not the exception message.
                Logger.Error(e.StackTrace);
            }
        }

        /// <summary>
        /// True only when HKLM\SOFTWARE\Elvetia-Teltaza\SYNC_auto_Enabled reads "true", in any
        /// letter case. A missing key or value makes ToString or OpenSubKey's result throw; the
        /// empty catch turns that into false.
        /// </summary>
        private static Boolean isAutoSync()
        {
            // Il valore di questo registro nasce come stringa vuota a false (così rimarranno uguali le installzioni pregresse) 
            // e viene modificato a true se il medico decide di volersi registrare
            RegistryKey regKey = Registry.LocalMachine;

            try
            {
                RegistryKey rk = regKey.OpenSubKey("SOFTWARE\\Elvetia-Teltaza");
                if ("true".Equals(rk.GetValue("SYNC_auto_Enabled").ToString().ToLower()))
                    return true;
            }
            catch { }
            return false;
        }

        protected override void DoWork()
        {
            string previusPaziente = string.Empty;
            // Counts every call. Reconciliation runs only when the count equals forceSync with
            // auto-sync on. With auto-sync off, the count passes 60 without a reset and keeps
            // growing.
            countCycle++;

            //Spedizione dati sanitari miniddl su Millecloud
            if (countCycle == forceSync && isEnableAutoSync)
            {
                CheckAndSyncPatients();

                // The count restarts only after a reconciliation, giving the period of forceSync
                // calls.
                countCycle = 0;
            }


            // The queue DB is queue.db3 next to the executable, as in the cleanup code.
            using (IQueueDao _dao = new SQLiteQueueDao(PROVIDER_NAME, "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue.db3") + ";Version=3;"))
            {
                // Restricts the fetch to entries of the current user only.
                List<IdMwUser> users_group = new List<IdMwUser>();
                users_group.Add(Globals.User.IdMw);

                // 1. Spedizione Ricette su Millecloud
                List<QueueEntry> lstData = _dao.Get(new List<string> { "SyncML" },
                                                    new List<string> { "N", "E" },
                                                    new List<string> { "S" },
                                                    users_group,
                                                    null,
                                                    null,
                                                    null,
													new List<string>() { "S" });
                // A null or empty result skips the cloud pass; the registry pass below still runs.
                if (lstData != null && lstData.Count > 0)
                {
                    // certificates list to sync
                    List<string> list_ordered_certificate = new List<string>();


                    // Handles SyncML entries one by one. Success writes S, a false result writes
                    // E, and the break branches stop the rest of the list for this cycle.
                    foreach (QueueEntry qData in lstData)
                    {
                        // An empty certificate name marks a delete-story entry, which is synced
                        // per user through UserIdMw.IdEsa.
                        if (string.IsNullOrEmpty(qData.CertificateName))
                        {
                            // delete Story
                            if (_syncWorker != null && !Utility.GenericUtils.ModalitaPortatileAttiva())
                            {
                                try
                                {
                                    // Receives the out date, which is not used afterwards.
                                    DateTime rilascio=new DateTime(1900,1,1,0,0,0);
                                    bool result = _syncWorker.SyncDelStory(qData.UserIdMw.IdEsa, false, out rilascio);
                                    if (result)
                                    {
                                        qData.Status = "S";
                                        _dao.Update(qData);
                                    }
                                    else
                                    {
                                        qData.Status = "E";
                                        _dao.Update(qData);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Only the online branch catches here and writes W. In the
                                    // portable branch below, an exception leaves DoWork and the
                                    // remaining entries are not processed this cycle.
                                    Logger.Error("SyncDelStory"+ex.Message);
                                    qData.Status = "W";
                                    _dao.Update(qData);
                                }
                            } 
							else if ((_syncPortableWorker != null) && Utility.GenericUtils.ModalitaPortatileAttiva())
							{
								DateTime rilascio = new DateTime(1900, 1, 1, 0, 0, 0);
								bool result = _syncPortableWorker.SyncDelStoryPortable(qData.UserIdMw.IdEsa, false, out rilascio);
								if (result)
								{
									qData.Status = "S";
									_dao.Update(qData);
								}
								else
								{
									qData.Status = "E";
									_dao.Update(qData);
								}
							}
							else
							{
								// With no usable worker the loop stops, and this entry and all
								// later ones keep their status.
								Logger.Debug("Error Sync. SyncWorker is null.");
								break;
							}
                        }
                        else
                        {
                            // Holds the certificates already handled in this pass. Three entries
                            // for one certificate give one sync call, and the other two are marked
                            // S without another call, even if the first ended in E.
                            if (!list_ordered_certificate.Contains(qData.CertificateName))
                            {
                                // Every outcome, success, false or exception, adds the certificate
                                // to the list, so a patient is tried at most once per cycle.
                                try
                                {
                                    if (_syncWorker != null && !Utility.GenericUtils.ModalitaPortatileAttiva())
                                    {
                                        // Online patient push for the queued certificate name,
                                        // which is used as given, without ConvertToHex.
                                        bool result = _syncWorker.SyncPatient(qData.CertificateName, false, false);
                                        if (result)
                                        {
                                            list_ordered_certificate.Add(qData.CertificateName);
                                            qData.Status = "S";
                                            _dao.Update(qData);
                                        }
                                        else
                                        {
                                            list_ordered_certificate.Add(qData.CertificateName);
                                            qData.Status = "E";
                                            _dao.Update(qData);
                                        }
                                    } 
									else if ((_syncPortableWorker != null) && Utility.GenericUtils.ModalitaPortatileAttiva())
									{
										bool result = _syncPortableWorker.SyncPatientPortable(qData.CertificateName,true, false);
										if (result)
										{
											list_ordered_certificate.Add(qData.CertificateName);
											qData.Status = "S";
											_dao.Update(qData);
										}
										else
										{
											list_ordered_certificate.Add(qData.CertificateName);
											qData.Status = "E";
											_dao.Update(qData);
										}

									}
									else
									{
										// With no usable worker, the loop stops here too and
										// leaves the remaining entries unchanged.
										Logger.Debug("Error Sync. SyncWorker is null.");
										break;
									}
                                }
                                catch (Exception exc)
                                {
                                    // An exception still marks the certificate as handled, so
                                    // later duplicates in this pass are set to S.
                                    qData.Status = "E";
                                    _dao.Update(qData);
                                    list_ordered_certificate.Add(qData.CertificateName);
                                    Logger.Error("Error Sync. " + exc.Message);
                                    _SetVisualMessage("Error Sync. " + exc.Message);
                                }
                            }
                            else
                            {
                                // Duplicate of a certificate already handled in this pass; it is
                                // marked S with no further call.
                                qData.Status = "S";
                                _dao.Update(qData);
                            }
                        }
                       
                    }
                }
            }

            //Spedizione dati anagrafici su Pridadex
            if (isPridadexAttivo && client != null)
            {
                // Second pass over the same queue file for SyncMB entries, run only when the
                // registry flag is set and a client exists.
                using (IQueueDao _dao = new SQLiteQueueDao(PROVIDER_NAME, "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue.db3") + ";Version=3;"))
                {
                    List<IdMwUser> users_group = new List<IdMwUser>();
                    users_group.Add(Globals.User.IdMw);

                    // 1. Spedizione Ricette su Pridadex
                    List<QueueEntry> lstData = _dao.Get(new List<string> { "SyncMB" },
                                                        new List<string> { "N", "E" },
                                                        new List<string> { "S" },
                                                        users_group,
                                                        null,
                                                        null,
                                                        null,
                                                        new List<string>() { "S" });
                    // A null or empty result ends the registry pass for this cycle.
                    if (lstData != null && lstData.Count > 0)
                    {
                        PazienteMwAdapter paz_adapter = new PazienteMwAdapter(dbcp);
                        // certificates list to sync
                        List<string> list_ordered_certificate = new List<string>();

                        foreach (QueueEntry qData in lstData)
                        {
                            // Only a successful update adds a certificate to this list, so
                            // duplicates of entries that ended W or E are processed again in the
                            // same pass.
                            if (!list_ordered_certificate.Contains(qData.CertificateName))
                            {
                                // Two lookups: the patient row by the decoded certificate code,
                                // then the detail record by its fiscal code. If either is missing,
                                // paz stays null.
                                pazienti_nos02 paz = null;
                                using (MilleDbStorage mds = new MilleDbStorage(dbcp))
                                {
                                    pazienti pat = mds.LoadPatientInfoFromCodice(GenericUtils.esa2string(qData.CertificateName));
                                    if (pat != null)
                                    {
                                        paz = mds.LoadPatientInfo(pat.codice_fiscale);
                                    }
                                }
                                try
                                {
                                    if (paz != null)
                                    {
                                        // A patient without an email is not sent; the entry is set
                                        // to W.
                                        if (!string.IsNullOrEmpty(paz.email))
                                        {
                                            // Inserimento sincrono su PridaDex
                                            PatientDto4 p = client.GetPatient(paz.codice_fiscale);
                                            // The remote lookup by fiscal code must return a
                                            // record with a fiscal code; any other result sets W.
                                            if (p != null && !string.IsNullOrEmpty(p.CodiceFiscale))
                                            {
                                                // Paziente trovato su Pridadex
                                                // se Esiste un paziente con CF e deceduto oppure revocato
                                                if ((paz.decesso.HasValue && DateTime.Compare(paz.decesso.Value, DateTime.Now) < 0) || (paz.pa_drevoca.HasValue && DateTime.Compare(paz.pa_drevoca.Value, DateTime.Now) < 0))
                                                {
                                                    // rimuovo il paziente eliminando la lista dei permessi, il backend qualora non ci sono più permessi cancella il paziente

                                                    p.Permessi = null;

                                                    // A death or revocation date in the past sends the
                                                    // remote record with its permissions cleared and
                                                    // true as the second argument. This path writes no
                                                    // status and does not mark the certificate, so the
                                                    // entry keeps its status.
                                                    client.SetPatient(p, true);
                                                }
                                                else
                                                {
                                                    PazientePerRegistrazione paz_mw = new PazientePerRegistrazione();

                                                    // The local patient is rebuilt through ps, which
                                                    // only Start creates, and converted to the remote
                                                    // DTO before sending.
                                                    paz_mw.Paziente = ps.GetPazienteByCodiceFiscale(Globals.User.IdMw, p.CodiceFiscale);


                                                    PatientDto4 pDto = HealthBook.Utility.GenericUtility.convertPatientToPridaDex(paz_mw);

                                                    client.SetPatient(pDto, false);

                                                    // Only this success path adds the certificate and
                                                    // writes S.
                                                    list_ordered_certificate.Add(qData.CertificateName);

                                                    qData.Status = "S";
                                                    _dao.Update(qData);
                                                }
                                            }
                                            else
                                            {
                                                // The patient has no remote record yet; the entry is
                                                // set to W and nothing is created remotely.
                                                qData.Status = "W";
                                                _dao.Update(qData);
                                                Logger.Debug("Paziente non censito su PridaDex. Codice Fiscale " + paz.codice_fiscale);
                                            }

                                        }
                                        else
                                        {
                                            Logger.Error("Email non presente per il paziente con codice: " + GenericUtils.esa2string(qData.CertificateName));
                                            qData.Status = "W";
                                            _dao.Update(qData);
                                        }
                                    }
                                    else
                                    {
                                        Logger.Error("Non sono state trovate dati sulla nos_02 per il paziente con  codice: " + GenericUtils.esa2string(qData.CertificateName));
                                        qData.Status = "W";
                                        _dao.Update(qData);
                                    }

                                }
                                catch (ServerErrorException serverError)
                                {
                                    // A server error from the client writes E. Any other exception
                                    // falls to the next catch and writes W.
                                    Logger.Error("Error Sync Pridadex. " + serverError.Message);
                                    qData.Status = "E";
                                    _dao.Update(qData);

                                }
                                catch (Exception exc)
                                {
                                    Logger.Error("Errore sincronizzazione di un paziente su Pridadex. " + exc.Message);
                                    qData.Status = "W";
                                    _dao.Update(qData);
                                }

                            }
                            
                        } // end foreach
                    } // Fine if quantità restituita dalla ricerca
                } // close delete IQueueDao
            }

        }

        /// <summary>
        /// The license check always passes and sets _enabled to true.
        /// </summary>
        protected override bool CheckLicense()
        {
            _enabled = true;
            return _enabled;
        }

        /// <summary>
        /// No environment setup is needed; the method always reports success.
        /// </summary>
        protected override bool InitializeEnviroment()
        {
            return true;
        }

        protected override void UnInitializeEnviroment()
        {
        }

        /// <summary>
        /// Age-based pruning runs first. SyncMB entries are then deleted when there is no online
        /// worker or sync is off.
        /// </summary>
        protected override void CleanupData()
        {
			_check_for_delete();

			//delete record del client odel plugin di sync se non è presente il servizio di sync
			if (_syncWorker == null || !SYNC_ENABLED)
            {
                // The SyncMB entries deleted here are the same ones the registry pass in DoWork
                // reads.
                using (IQueueDao _dao = new SQLiteQueueDao(PROVIDER_NAME, "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue.db3") + ";Version=3;"))
                {
                    try
                    {
                        Logger.Debug("CANCELLO SyncMB");
                        // Failures are logged with their stack trace only, and cleanup continues.
                        _dao.Delete("S", 1, "SyncMB");
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Scheduling requests from the host are ignored.
        /// </summary>
        protected override void ScheduleNow(string value)
        {
        }

        /// <summary>
        /// Two age-based deletes on queue.db3. The log text pairs the first with sent entries after
        /// 2 days and the second with warning and error entries after 7 days.
        /// </summary>
        private void _check_for_delete()
        {
            using (IQueueDao _dao = new SQLiteQueueDao(PROVIDER_NAME, "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue.db3") + ";Version=3;"))
            {
                try
                {
                    Logger.Debug("CANCELLO S INVIATE da 2 gg");
                    _dao.Delete("S", true, false, false, 2);
                    Logger.Debug("CANCELLO S IN WARNING  ED ERRORE da 7 gg");
                    _dao.Delete("S", false, true, true, 7);

                }
                catch (Exception e)
                {
                    Logger.Error(e.StackTrace);
                }
            }
        }

        /// <summary>
        /// One-time bulk upload of every local patient, started from the control's force action.
        /// Several checks must pass first: sync enabled, no RRS login in progress, valid
        /// credentials, no upload running elsewhere and a user email.
        /// </summary>
        private void ForzaPrimoInvio()
        {
            // With sync off, only an info line is logged, and the user gets no notice.
            if (SYNC_ENABLED)
            {
                // se la medico è configurato per lavorare sul cloud
                using(MilleDbStorage db = new MilleDbStorage(dbcp)){
                    //non avviarlo se sto facendo il login su rrs
                    if(db.IsRrsSyncInProgress())
                        return;
                }

                // 1. recuero le credenziali RRS
                string credenziali_rrs = Globals.Millewin.GetOpzione(TipoOpzione.UTENTE, "PSSP_RRS_9");

                // The credentials are read fresh from the host into a local variable that hides
                // the field Start uses.
                string[] credenziali = credenziali_rrs.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    // A worker is created only if none exists. An existing worker is reused even
                    // when the credentials just read differ.
                    if ((_syncWorker == null && _server_type == GenericUtils.DbServerType.Local) && !Utility.GenericUtils.ModalitaPortatileAttiva())
                    {
                        Logger.Debug("credenziali_rrs splitate " + credenziali.Length);
                        LoggerAssistenza.Info("credenziali_rrs splitate " + credenziali.Length);
                        // Fewer than two pieces stops the upload with a user notice; nothing is
                        // queued or flagged.
                        if (credenziali.Length >= 2)
                        {
                            _syncWorker = new SyncClient.Sync(dbcp, credenziali[0].ToString(), Deda32W0.rrs_pwd_decrypt(credenziali[1].ToString()));
                        }
                        else
                        {
                            LoggerAssistenza.Error("Impossibilire continuare, credenziali di accesso al Cloud non valide.");
                            this.OnNotify(new NotifyArgs(NotifyType.Info, "Queue Consumer", "Impossibilire continuare, credenziali di accesso al Cloud non valide." + Environment.NewLine + " Si prega di verifcarle tramite Gestione Studio."));
                            return;
                        }
                    } else if ((_syncPortableWorker == null && _server_type == GenericUtils.DbServerType.Local) && Utility.GenericUtils.ModalitaPortatileAttiva())
					{
						// Creates the portable worker from the same connection string and DSN as
						// Start, but only if none exists yet.
						_syncPortableWorker = new SyncClient.SyncPortable(Utility.GenericUtils.MilleDbCnnString(), Utility.GenericUtils._getDsnNameFromIpAddress(Utility.GenericUtils.GetMillewinServerIp()));
					}

                    if (!Utility.GenericUtils.ModalitaPortatileAttiva()) {
						// se c'è già un primo invio in corso
						if (_syncWorker.IsRunningFirstSendingOnAzure(credenziali[0].ToString()))
						{
							// A first upload already marked as running for these credentials stops
							// here, so two workstations cannot overlap.
							LoggerAssistenza.Error("Impossibilire continuare, è già in atto un primo invio da un'altra postazione.");
							this.OnNotify(new NotifyArgs(NotifyType.Info, "Queue Consumer", "Impossibilire continuare, è già in atto un primo invio da un'altra postazione." + Environment.NewLine + "Si prega di attendere la fine della precedente sincronizzazione."));
							Logger.Error("Impossibilire continuare, è già in atto un primo invio da un'altra postazione per il dottore " + credenziali[0].ToString());
							return;
						}
						// Uses the 1900 sentinel instead of _time_rilascio, so the client-side
						// list covers every patient, not only recent changes.
						List<string> lista_mittag = _syncWorker.GetPatientsToSync(SyncMLLibCommon.SyncSide.CLIENT, Globals.User.IdMw.IdStr, Globals.User.CodiceFiscale, new DateTime(1900, 1, 1, 0, 0, 0));
						LoggerAssistenza.Info("pazienti trovati " + lista_mittag.Count);
						// An empty list ends the method silently.
						if (lista_mittag.Count > 0)
						{
							using (MilleDbStorage db = new MilleDbStorage(dbcp))
							{
								// The user record must carry an email before the upload is
								// registered as running.
								users user = db.LoadUserInfo(Globals.User.IdMw.IdStr);
								if (user != null && !string.IsNullOrEmpty(user.email))
								{
									//ok si può inviare
									_syncWorker.PutFirstSendingOnAzure(credenziali[0].ToString(), user.email);
									// Logged after the upload has been marked as running for this
									// user.
									LoggerAssistenza.Info("Primo invio in esecuzione per il dottore " + credenziali[0].ToString());
									// RunWorkerAsync returns at once, so the lines after it run
									// while the upload is still in progress.
									BackgroundWorker _bw = new BackgroundWorker();
									_bw.WorkerSupportsCancellation = true;
									_bw.DoWork += new DoWorkEventHandler(SendPatientOnCloud);
									_bw.RunWorkerAsync(lista_mittag);

									RegistryKey key = Registry.LocalMachine;
									// Opens the key writable. If the key is missing, the result is
									// null, and the exception from SetValue is caught below.
									RegistryKey skey = key.OpenSubKey("SOFTWARE\\Elvetia-Teltaza", true);
									// The value is written right after the upload starts, not
									// after it finishes.
									skey.SetValue("primo_invio_enabled", "false");

								}
								else
								{
									// Without an email the upload is not started and the running
									// mark is not set.
									this.OnNotify(new NotifyArgs(NotifyType.Info, "Queue Consumer", "Impossibilire continuare. Si prega di inserire un indirizzo email valido."));
									Logger.Error("Indirizzo email non valido per per il dottore " + credenziali[0].ToString());
									LoggerAssistenza.Error("Impossibilire continuare. Si prega di inserire un indirizzo email valido. Dottore: " + credenziali[0].ToString());
								}
							}
						}
					} else if (Utility.GenericUtils.ModalitaPortatileAttiva()) {
						// The portable path syncs the client-side list inline on this thread,
						// bounded by _time_rilascio, and logs failures one patient at a time.
						List<string> list_ordered_certificate_from_desktop=_syncPortableWorker.GetPatientsToSyncPortable(SyncMLLibCommon.SyncSide.CLIENT, Globals.User.IdMw.IdStr, Globals.User.CodiceFiscale, _time_rilascio);
						foreach (string rec_esa in list_ordered_certificate_from_desktop)
						{
							try
							{
								_syncPortableWorker.SyncPatientPortable(Utility.GenericUtils.ConvertToHex(rec_esa), false, false);
							}
							catch (Exception ex)
							{
								Logger.Error(ex);
							}
						}
					}
                }
                catch (Exception ex)
                {
					// Every failure above ends here and goes to both logs; the user gets no
					// notice.
					LoggerAssistenza.Error(ex);
                    Logger.Error(ex);
                }
            }
            else
            {
                LoggerAssistenza.Info("Sincronizzazione non abilitata");
            }
                

        }

        /// <summary>
        /// Runs on the BackgroundWorker thread. It creates the application through its COM ProgID,
        /// hides it, pushes each patient through the online worker and shows the application again.
        /// </summary>
        private void SendPatientOnCloud(object sender, DoWorkEventArgs e)
        {
            // The ProgID is resolved by the COM registration of Millewin.Application.
            Type app_class = Type.GetTypeFromProgID("Millewin.Application");
            object millewin = null;
            var mittag_list = e.Argument as List<string>;
            // i counts successful sends. j counts successes since the last progress log.
            int i = 0;
            int j = 0;
            try
            {
                millewin = Activator.CreateInstance(app_class);
                app_class.InvokeMember("hide",
                   System.Reflection.BindingFlags.InvokeMethod, null, millewin, null);

                // The list comes from RunWorkerAsync's argument. Any exception inside the loop
                // stops the remaining patients.
                foreach (string rec_esa in mittag_list)
                {
                    bool result = _syncWorker.SyncPatient(GenericUtils.ConvertToHex(rec_esa), false,false);
                    if (result)
                    {
                        j++;
                        // Trace: at the 100th success j reaches 100 and the log shows i before its
                        // increment, so 99. The next logs come at the 200th and 300th success.
                        if (j == 100)
                        {
                            LoggerAssistenza.Info(i + " Pazienti inviati al cloud");
                            j = 0;
                        }
                        i++;
                    }
                    else
                        LoggerAssistenza.Error("Invio fallito dal client al server per il paziente: " + rec_esa);
                }
                // Written only when the loop finishes without an exception.
                LoggerAssistenza.Info(i + " Pazienti sincronizzati dal cloud");
            }
            catch (Exception exc)
            {
                Logger.Error("Invio Pazienti in SendPatientOnCloud: " + exc.Message);
                LoggerAssistenza.Error("Invio Pazienti in SendPatientOnCloud: " + exc.Message);

            }
            finally
            {
                // The finally always shows the application again, logs "i of Count" and displays
                // the completion message, even when the loop stopped on an exception.
                app_class.InvokeMember("show", System.Reflection.BindingFlags.InvokeMethod,
                   null, millewin, null);
                LoggerAssistenza.Info(i + " di " + mittag_list.Count + " pazienti inviati sul cloud");
                MessageBox.Show("La prima fase di invio dei dati è terminata con successo, attendere l'email di conferma per poter visualizzare i pazienti su MilleLight", "Queue Consumer", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// A proxy is built only when the proxydisabled option reads exactly "no"; otherwise the
        /// method returns null. The second constructor argument bypasses the proxy for local
        /// addresses.
        /// </summary>
        private WebProxy GetProxy()
        {
            WebProxy proxy = null;
            Boolean b_use_proxy_setting = Globals.Millewin.GetOpzione(TipoOpzione.HOST, "OPZIONI\\proxydisabled") == "no";
            if (b_use_proxy_setting)
            {
                string proxyServerAddress = Globals.Millewin.GetOpzione(TipoOpzione.HOST, "OPZIONI\\proxyserver");
                string proxyUserPwd = Globals.Millewin.GetOpzione(TipoOpzione.HOST, "OPZIONI\\proxypassword");
                string proxyUserName = Globals.Millewin.GetOpzione(TipoOpzione.HOST, "OPZIONI\\proxyusername");

                proxy = new WebProxy(proxyServerAddress, true);
                // Explicit credentials need both a user name and a password. If either is empty,
                // the default credentials are used.
                if (!string.IsNullOrEmpty(proxyUserName) && !string.IsNullOrEmpty(proxyUserPwd))
                {
                    proxy.Credentials = new NetworkCredential(proxyUserName, proxyUserPwd);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
            }
            return proxy;
        }
    }
}
