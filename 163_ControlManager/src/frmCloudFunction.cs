/*
 * Hosts a fixed dialog where the current user turns cloud features on or off, validates
 * credentials, edits the service endpoint and enables synchronization. The constructor fixes the
 * database connection parameters. The Shown handler then reads options and credentials from that
 * database and validates them against the service to obtain a JWT. It also lays out the sync area
 * through SetSyncControls, and that method runs again whenever the sync check box changes.
 * Check-box and button handlers write per-user options back through MilleDbStorage and keep
 * _rrsUser, _rrsPwd and _jwtToken in step with what was last validated. The loaded flag makes
 * those handlers ignore the control changes made during Shown. The first-send path checks database
 * constraints, an e-mail address and the user code on the server, then launches
 * SyncMLProcessor.exe as a separate process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;
using System.IO;
using System.Linq;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Net;
using System.Diagnostics;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using log4net.Config;
using Microsoft.Win32;
using Newtonsoft.Json;
using Beans;
using SyncClient;
using MilleBridge;
using MilleBridge.DBModel;
using MilleBridge.Adapter;
using SyncMLContract;
using SyncMLLibCommon;
using DAO;
using DAO.Millewin;
using MilleBridge.QueueAdapter;
using Utility;

namespace ControlManager
{
    public class frmCloudFunction : Form
    {
        /// <summary>
        /// Every option, credential and token lookup in this form is keyed on this user's
        /// IdMw.IdStr, except the sync queue reset and the first-send command line, which use
        /// IdMw.IdEsa.
        /// </summary>
        private IUser _utenteCorrente;
        /// <summary>
        /// Filled from the database in Shown, or replaced after a successful validation in
        /// btn_validate_Click; later Sync workers and CheckSyncModeEnabled calls reuse these
        /// values.
        /// </summary>
        private String _rrsUser = string.Empty;
        private String _rrsPwd = string.Empty;
        /// <summary>
        /// Selects which DSN helper builds dbLocal in the constructor and is handed on unchanged to
        /// frmSyncForzaScarico.
        /// </summary>
        private Boolean _connectToLocal;
        /// <summary>
        /// Holds the token from the latest validation; CheckSyncModeEnabled receives it and returns
        /// a token, so every call site stores the result back here.
        /// </summary>
        private String _jwtToken = string.Empty;
        /// <summary>
        /// Connection parameters behind every MilleDbStorage this form opens, except where a first
        /// send from local builds its own; set once in the constructor.
        /// </summary>
        private DBConnectionParams dbLocal;
        private ILog Logger;
        /// <summary>
        /// Stays null until Shown fetches it, so any verification that passes this.proxy has to run
        /// after that point.
        /// </summary>
        private WebProxy proxy = null;
        /// <summary>
        /// Derived in Shown from a non-empty SSO token; it is false before that, and it governs
        /// credential visibility, first-send availability and which sync modes are accepted.
        /// </summary>
        private bool isSSOActive = false;
        private string _ssoToken = String.Empty;
        /// <summary>
        /// Set as the last step of Shown; both check-box handlers return at once while it is false,
        /// so the initial Checked assignments do not write options.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// True only when the last VerificaCredenzialiCloud call failed with an exception rather
        /// than with rejected credentials; Shown uses it to avoid disabling the cloud on a
        /// transient error.
        /// </summary>
        private bool _erroreVerificaCredenziali = false;

        /// <summary>
        /// Messaggio visualizzato in tool tip quando il controllo Primo Invio è disabilitato
        /// </summary>
        private string motivoDisabilitazionePrimoInvio = String.Empty;

        /// <summary>
        /// ToolTip utilizzato per fornire informazioni all'utente
        /// </summary>
        private ToolTip _toolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Controllo sul quale è stato mostrato il ToolTip
        /// </summary>
        private Control _currentToolTipControl = null;

        /// <summary>
        /// Logging is configured first so Logger exists for later steps. The grbSync MouseMove
        /// subscription must follow InitializeComponent, because that call creates grbSync.
        /// </summary>
        public frmCloudFunction(IUser MedicoCorrente, bool ConnectToLocal, String ssoToken)
        {
            _utenteCorrente = MedicoCorrente;
            _connectToLocal = ConnectToLocal;
            this.ImpostaLog();
            //
            if (_connectToLocal)
            {
                // A local connection builds its parameters with the "ForLocal" parser over the
                // same connection string; the other branch uses the "From" parser, and the choice
                // holds for the form's lifetime.
                dbLocal = GenericUtils.GetParamsForLocalMillePs_dsn(GenericUtils.MilleDbCnnString());
            }
            else
            {
                dbLocal = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            }
            // Creates every designer control; nothing may touch a control field before this line.
            InitializeComponent();
            grbSync.MouseMove += new MouseEventHandler(grbSync_MouseMove);
            // Only stored here; isSSOActive is derived from it later, in Shown.
            _ssoToken = ssoToken;
        }

        /// <summary>
        /// Returns true only when every check passes, and otherwise puts a user-facing reason in
        /// motivo for the first-send tooltip. The checks run in order: SSO active, H12 workstation,
        /// readable non-empty credentials on the chosen connection, no earlier patient-sending
        /// token, and no earlier client sync token of type Titolare. The first failing check
        /// decides the reason. Under SSO, SetSyncControls passes a null _syncWorker, and the SSO
        /// check returns before that worker is used.
        /// </summary>
        private bool EnablePrimoInvio(out string motivo, bool connectToLocal, Sync _syncWorker)
        {
            motivo = string.Empty;
            // Defaults to the form's connection; the connectToLocal branch below replaces it with
            // the local-parser variant.
            DBConnectionParams connection = dbLocal;
            // postazioni sprovviste di fat , abilito solo scarico.
            if (isSSOActive)
            {
                motivo = "Servizi SyncML non richiamabili con autenticazione di tipo SSO attiva per Millewin";
                return false;
            }
            if (GenericUtils.IsPostazioneH12())
            {
                motivo = "Primo Invio non necessario su postazioni H12";
                return false;
            }

            // verifica se ripetizione del primo invio deve avvenire da server quando in modalità connessione client
            if (connectToLocal)
            {
                connection = GenericUtils.GetParamsForLocalMillePs_dsn(GenericUtils.MilleDbCnnString());
            }

            String rrs_usr = String.Empty, rrs_pwd = String.Empty;
            try
            {
                // The credential read opens its own storage on the chosen connection. Any failure,
                // including the exception thrown here for an empty user or password, ends up with
                // the same invalid-credentials reason.
                using (MilleDbStorage gigiDb = new MilleDbStorage(connection))
                {
                    //estrae gli attributi associti alle credenziali
                    gigiDb.GetCredenzialiRRSNet(_utenteCorrente.IdMw.IdStr, ref rrs_usr, ref rrs_pwd);

                    if (String.IsNullOrEmpty(rrs_usr) || String.IsNullOrEmpty(rrs_pwd))
                    {
                        throw new Exception("Credenziali RRS non valide");
                    }
                }
            }
            catch (Exception)
            {
                motivo = "Primo Invio non disponibile: credenziali RRS non valide";
                return false;
            }

            // verifica che non si sia mai effettuato un primo invio
            var token_send_patient = _syncWorker.FindLastPatientSendingToken(_utenteCorrente.IdMw.IdStr);
            // Any earlier patient-sending token means a first send already happened, so the button
            // stays disabled.
            if (token_send_patient != null)
            {
                motivo = "Primo Invio già effettuato";
                return false;
            }

            //verifico se c'è stata una sincro RRS
            var _rrs_token = _syncWorker.FindLastSyncTokenForUser(SyncSide.CLIENT, _utenteCorrente.IdMw.IdStr, TipoGettone.Titolare, false);
            // A client-side Titolare token means the data was already aligned through an RRS sync,
            // so no first send is needed.
            if (_rrs_token != null)
            {
                motivo = "Primo Invio non necessario (allineamento recuperato da sincro RRS)";
                return false;
            }
            // Reached only when every check passed; motivo stays empty, so the tooltip handler
            // shows nothing.
            return true;
        }

        /// <summary>
        /// Loads the log4net XML configuration from LogCfg\SyncClient_log.xml under the application
        /// base directory and creates a logger named after this form type.
        /// </summary>
        private void ImpostaLog()
        {
            FileInfo config = new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "SyncClient_log.xml"));
            XmlConfigurator.Configure(config);
            Logger = LogManager.GetLogger(typeof(frmCloudFunction));
        }

        /// <summary>
        /// The NewRRS portable label is shown only when the NewRRS_portable_enabled property equals
        /// "yes" and the portable-mode property is not "no". The later steps depend on their order:
        /// proxy, endpoint fields, SSO flag, stored enablement, credentials, validation, sync
        /// controls, and finally the loaded flag.
        /// </summary>
        private void frmCloudFunction_Shown(object sender, EventArgs e)
        {
            // visualizza label portable NewRRS se attivo e abilitata sincronizzazione
            this.lblNewRRSPortable.Visible = ((String)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "NewRRS_portable_enabled") == "yes") && ((String)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "PRC_modalità_portatile") != "no");
            this.btnPrimoInvio_daLocale.Visible = false;
            // Fetched before VerificaCredenzialiCloud and CheckSyncModeEnabled below, both of
            // which use this.proxy.
            proxy = DAO.MillepatPorting.GetProxy(dbLocal);

            this.lblUser.Text += " " + _utenteCorrente.Nome + _utenteCorrente.Cognome;
            // Fills the endpoint controls and writes defaults for any missing endpoint property
            // before anything contacts the service.
            this.setCloudEndpoint();
            // Must be set before the credential group visibility below and before SetSyncControls,
            // which both branch on it.
            this.isSSOActive = !string.IsNullOrEmpty(_ssoToken);
            // This assignment raises chk_enable_cloud_CheckedChanged, but that handler returns
            // because loaded is still false.
            this.chk_enable_cloud.Checked = VerificaAbilitazioneCloud();
            this.grpb_credential.Visible = !isSSOActive;

            // Under SSO the credential fields stay empty and the group is hidden; SetSyncControls
            // later moves the other controls up to close the gap.
            if (!isSSOActive)
            {
                this.grpb_credential.Enabled = chk_enable_cloud.Checked;
                this.groupConfig.Enabled = chk_enable_cloud.Checked;
                //recupera le credenziali
                try
                {
                    // A read failure is only logged; the credential fields stay empty, and
                    // VerificaCredenzialiCloud then reports them as not set.
                    using (MilleDbStorage gigiDb = new MilleDbStorage(dbLocal))
                    {
                        //estrae gli attributi associti alle credenziali
                        gigiDb.GetCredenzialiRRSNet(_utenteCorrente.IdMw.IdStr, ref _rrsUser, ref _rrsPwd);
                    }
                }
                catch (Exception ex)
                {
                    this.Logger.Error(ex);
                }
                // The text boxes are filled only with non-empty values, so they keep their
                // designer defaults otherwise.
                if (!string.IsNullOrEmpty(_rrsUser))
                    this.txt_user_name.Text = _rrsUser;
                if (!string.IsNullOrEmpty(_rrsPwd))
                    this.txt_password.Text = _rrsPwd;
            }

            // All defaults are false or zero; if the cloud is off they stay that way, and
            // SetSyncControls then hides the sync group.
            bool syncEnabled = false;
            bool syncMLEnabled = false;
            bool NewRRSEnabled = false;
            int expiring_days = 0;
            if (chk_enable_cloud.Checked)
            {
                // Three outcomes follow. If the credentials are rejected without an exception, the
                // cloud is disabled and all four flags are stored as false. If verification threw,
                // only its message is shown and settings are left alone. Otherwise, which also
                // covers SSO because the verification is skipped, the service is asked which sync
                // modes apply.
                String message = null;
                // abilitazione/disabilitazione sincronizzazione
                if (!isSSOActive && !VerificaCredenzialiCloud(_rrsUser, _rrsPwd, out expiring_days, out message) && !_erroreVerificaCredenziali)
                {
                    message = message ?? "Attenzione! Le credenziali attualmente impostate non sono valide.";
                    MessageBox.Show(message + Environment.NewLine + @"Il cloud per il momento sarà disattivato.", "Impostazioni Cloud", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // This raises the cloud check box handler, which does nothing before loaded is
                    // set; the database writes below therefore disable the options explicitly.
                    chk_enable_cloud.Checked = false;
                    this.grpb_credential.Enabled = false;
                    using (MilleDbStorage gigiDb = new MilleDbStorage(dbLocal))
                    {
                        //disabilita l'uso della funzionalità
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "cloudenabled");
                        // syncEnabled, syncMLEnabled and NewRRSEnabled are still at their false
                        // defaults here, so each option is stored as "False".
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(syncEnabled), "sincronizzazione");
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(syncMLEnabled), "syncenabled");
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(NewRRSEnabled), "NewRRS_cloud_enabled");
                        //resetta anche credenziali
                        _rrsPwd = "";
                        // Only the password is cleared; the user name stays stored and remains
                        // visible in the text box.
                        gigiDb.SetCredenzialiRRSNet(_utenteCorrente.IdMw.IdStr, _rrsUser, _rrsPwd);
                        txt_password.Text = _rrsPwd;
                    }
                }
                else if (!isSSOActive && _erroreVerificaCredenziali)
                {
                    // Shows the exception message built by VerificaCredenzialiCloud, and leaves
                    // the cloud check box and the stored options as they were.
                    MessageBox.Show(message, "Impostazioni Cloud", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // expiring_days is filled only by a successful validation, so under SSO it
                    // stays 0 and no warning appears.
                    if (expiring_days > 0)
                        MessageBox.Show("ATTENZIONE: Credenziali RRS Net in scadenza fra: " + expiring_days + " giorni.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Returns the token to keep and sets the three mode flags from the server's
                    // answer for this user.
                    _jwtToken = SyncUtils.CheckSyncModeEnabled(_utenteCorrente, dbLocal, _rrsUser, _rrsPwd, _ssoToken, _jwtToken, out syncEnabled, out syncMLEnabled, out NewRRSEnabled, proxy);

                    // SyncML cannot run with SSO for a Medico user. Both SyncML-related flags are
                    // reset in memory and in the database, while NewRRSEnabled is kept as the
                    // server returned it.
                    if (isSSOActive && syncMLEnabled && _utenteCorrente.Tipo == TipoUtente.Medico)
                    {
                        MessageBox.Show("ATTENZIONE: E' attivo il metodo di sincronizzazione SyncML." + Environment.NewLine +
                                        "Questa modalità non è utilizzabile con autenticazione Millewin di tipo SSO, " +
                                        "pertanto la sincronizzazione sarà disattivata." + Environment.NewLine +
                                        "Contattare l'Assistenza tecnica per ripristinare le funzionalità Cloud.", "Sincronizzazione",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        syncMLEnabled = false;
                        syncEnabled = false;
                        using (var db = new MilleDbStorage(dbLocal))
                        {
                            // metodi di sincronizzazione
                            db.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(syncEnabled), "sincronizzazione");
                            db.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(syncMLEnabled), "syncenabled");
                        }
                    }
                }
            }

            //ripristina valori precedenti
            lblSyncLastSendTime.Text += " Non disponibile";
            // The placeholder is appended before SetSyncControls because that method replaces the
            // "Non disponibile" substring with a timestamp when a token exists.
            lblSyncLastReceiveTime.Text += " Non disponibile";

            // Runs whether or not the cloud is enabled; with all flags false it hides the sync
            // group and shows "Metodo: Nessuno".
            this.SetSyncControls(syncEnabled, syncMLEnabled, NewRRSEnabled);

            // When the cloud is off, the sync box is disabled but keeps whatever state
            // SetSyncControls gave it.
            if (chk_enable_cloud.Checked)
                this.chk_Enable_Sync.Checked = syncEnabled;
            else
                this.chk_Enable_Sync.Enabled = false;

            // Locks the endpoint fields and sets the button caption to its edit mode;
            // btnSaveEndpoint_Click reads txt_url.Enabled to know which mode it is in.
            this.EnableConnessionFields(false);

            // From here on, check-box changes reach the database.
            loaded = true;
        }

        /// <summary>
        /// Called from Shown and from the sync check box handler. The form height grows or shrinks
        /// by grbSync.Height only when the group's visibility actually changes, so repeated calls
        /// do not accumulate. The SSO layout shift applies only on the first call, because loaded
        /// is still false then.
        /// </summary>
        private void SetSyncControls(bool sincronizzazione, bool syncMLEnabled, bool NewRRSEnabled)
        {
            // When this is called from chk_Enable_Sync_CheckedChanged, the value already matches
            // the box, so no second CheckedChanged is raised.
            this.chk_Enable_Sync.Checked = sincronizzazione;
            if (syncMLEnabled == true)
            {
                // Only a Medico user gets an enabled sync group; other users see it disabled, and
                // the type check further down also hides it for them.
                grbSync.Enabled = (_utenteCorrente.Tipo == TipoUtente.Medico);
                if (grbSync.Enabled)
                {
                    Sync syncWorker = null;
                    if (!isSSOActive)
                    {
                        // For a Medico the sync user is the user's own RRS login; other user types
                        // use the first associated titolare that has sync enabled.
                        syncWorker = new Sync(dbLocal, _jwtToken, _rrsUser, _rrsPwd, _utenteCorrente.Tipo == TipoUtente.Medico ? _rrsUser : SyncUtils.FirstAssociatedUseridWithSyncEnabled(_utenteCorrente.IdMw.IdStr, _utenteCorrente.TitolariAssociati, dbLocal), proxy);
                        var token_send_patient = syncWorker.FindLastPatientSendingToken(_utenteCorrente.IdMw.IdStr);
                        using (var gigiDb = new MilleDbStorage(dbLocal))
                        {
                            DateTime? last_pat_sending_time = gigiDb.GetMaxGettonePazientiPerMedico(_utenteCorrente.IdMw.IdStr, set_type: "E");

                            // A comparison with a null operand is false, so the token time wins
                            // whenever either side is missing. Example: database time 10:00 and
                            // token time 09:00 gives 10:00; database time null and token time
                            // 09:00 gives 09:00.
                            last_pat_sending_time = (last_pat_sending_time > token_send_patient?.time_rilascio) ? last_pat_sending_time : token_send_patient?.time_rilascio;
                            if (token_send_patient != null)
                            {
                                // The label is updated only when a sending token exists, so a
                                // database timestamp on its own is never shown. Replace finds
                                // nothing on later calls, once the placeholder is gone, and the
                                // earlier time remains.
                                lblSyncLastSendTime.Text = lblSyncLastSendTime.Text.Replace("Non disponibile", last_pat_sending_time.Value.ToString("dd/MM/yyyy HH:mm:ss"));
                            }
                        }
                        var token_discharge_patient = syncWorker.FindLastPatientDischargeToken(_utenteCorrente.IdMw.IdStr);
                        if (token_discharge_patient != null)
                        {
                            lblSyncLastReceiveTime.Text = lblSyncLastReceiveTime.Text.Replace("Non disponibile", token_discharge_patient.time_rilascio.ToString("dd/MM/yyyy HH:mm:ss"));
                        }
                    }
                    // In portable mode with a remote database host, the main button is relabelled
                    // as the server send and made as tall as the local-send button, and the
                    // local-send button is revealed.
                    btnPrimoInvio_daLocale.Visible = false;
                    if (GenericUtils.ModalitaPortatileAttiva() && !GenericUtils.IsLocalIpAddress(dbLocal.HostName)) //se in remoto
                    {
                        btnPrimoInvio.Text += " da server"; //visualizza sul pulsante
                        btnPrimoInvio.Height = btnPrimoInvio_daLocale.Height;
                        btnPrimoInvio.Top -= 1;
                        btnPrimoInvio_daLocale.Visible = true;
                    }
                    // Both calls write the same reason field, so when the local button is visible
                    // the tooltip shows the reason from the local check.
                    btnPrimoInvio.Enabled = EnablePrimoInvio(out motivoDisabilitazionePrimoInvio, false, syncWorker);
                    if (btnPrimoInvio_daLocale.Visible)
                    {
                        btnPrimoInvio_daLocale.Enabled = EnablePrimoInvio(out motivoDisabilitazionePrimoInvio, true, syncWorker);
                    }
                    // Under SSO the scheduler and forced download stay disabled even though the
                    // group itself is enabled.
                    btnScheduler.Enabled = !isSSOActive;
                    btnScarico.Enabled = !isSSOActive;
                }
                // Runs whenever SyncML is enabled, whatever the user type; the task is created
                // only once, the first time it is missing.
                ScheduleDefaultTask();

                // medico non visualizza gruppo operazioni per modifica presenza in studio
                if (_utenteCorrente.Tipo == TipoUtente.Medico)
                {
                    // Showing the group grows the form by its height and places groupConfig just
                    // below it; the second Top assignment overrides the first.
                    if (!this.grbSync.Visible)
                    {
                        this.grbSync.Visible = true;
                        this.groupConfig.Top = this.grbSync.Top;
                        this.Height += this.grbSync.Height;
                        this.groupConfig.Top = this.grbSync.Top + this.grbSync.Height;
                    }
                }
                else
                {
                    // Non-Medico users never see the group; groupConfig moves up into its place
                    // and the form shrinks to match.
                    if (this.grbSync.Visible)
                    {
                        this.grbSync.Visible = false;
                        this.groupConfig.Top = this.grbSync.Top;
                        this.Height -= this.grbSync.Height;
                    }
                }
            }
            else
            {
                // Without SyncML the group is hidden in the same way, regardless of user type.
                if (grbSync.Visible)
                {
                    grbSync.Visible = false;
                    groupConfig.Top = grbSync.Top;
                    this.Height -= this.grbSync.Height;
                }
            }
            // With SSO the credential group is hidden, so every control below it and the form
            // itself move up by that group's height. This runs only during Shown, because loaded
            // becomes true after it.
            if (isSSOActive && !loaded)
            {
                chk_Enable_Sync.Top -= grpb_credential.Height;
                grbSync.Top -= grpb_credential.Height;
                groupConfig.Top -= grpb_credential.Height;
                lblSyncMode.Top -= grpb_credential.Height;
                lblNewRRSPortable.Top -= grpb_credential.Height;
                this.Height -= grpb_credential.Height;
                this.StartPosition = FormStartPosition.CenterParent;
            }
            // Examples: SyncML only gives "Metodo: SyncML", NewRRS only gives "Metodo: NewRRS",
            // both give "Metodo: SyncML/NewRRS", and neither gives "Metodo: Nessuno".
            this.lblSyncMode.Text = "Metodo: " + (!NewRRSEnabled && !syncMLEnabled ? "Nessuno" : (syncMLEnabled ? "SyncML" : "") + (NewRRSEnabled ? (syncMLEnabled ? "/" : "") + "NewRRS" : ""));
            this.lblSyncMode.AutoSize = true;
        }

        /// <summary>
        /// Toggles the scheme, host and port inputs together and switches the button caption
        /// between save and edit.
        /// </summary>
        private void EnableConnessionFields(bool enable)
        {
            this.rbHttp.Enabled = enable;
            this.rbHttps.Enabled = enable;
            this.txt_url.Enabled = enable;
            this.txt_port.Enabled = enable;
            this.btnSaveEndpoint.Text = (enable == true ? "Salva" : "Modifica Connessione");
        }

        #region Verifica Cloud Abilitato

        /// <summary>
        /// Verifica se il cloud è abilitato
        /// </summary>
        /// <returns></returns>
        private Boolean VerificaAbilitazioneCloud()
        {
            // The result combines the global flag read by CloudUtility with the user's stored
            // option inside IsCloudEnabled. Shown uses it to set the check box, and FormClosing
            // uses it to detect an activation that was not saved.
            Boolean cloudEnabled = false;
            using(var gigiDb = new MilleDbStorage(dbLocal))
            {
                bool isEnableCloud = DAO.Millewin.CloudUtility.ReadCloudEnabled();

                cloudEnabled = gigiDb.IsCloudEnabled(_utenteCorrente.IdMw.IdStr, isEnableCloud);
            }
            return cloudEnabled;
        }
        #endregion Verifica Cloud Abilitato

        #region Verifica Credenziali Valide

        /// <summary>
        /// Returns true only when a token is obtained and its certserialnumber claim equals the
        /// current user's CodiceFiscale. Rejected credentials return false with a message and leave
        /// _erroreVerificaCredenziali false; an exception returns false and sets it. _jwtToken is
        /// overwritten by every attempt that reaches the service, including failed ones.
        /// </summary>
        private Boolean VerificaCredenzialiCloud(String user, String pwd, out int validityDays, out String message)
        {
            validityDays = 0;
            message = String.Empty;
            _erroreVerificaCredenziali = false;
            // Empty values fail at once, without contacting the service.
            if (String.IsNullOrEmpty(user) || String.IsNullOrEmpty(pwd))
            {
                message = "Credenziali non impostate.";
                return (false);
            }

            try
            {
                // An empty token means the service or the associate lookup refused; the message
                // set by that method is passed back unchanged.
                this._jwtToken = this.VerifyCredentialsByGetTokenMethod(user, pwd, this.proxy, out validityDays, out message);
                if (string.IsNullOrEmpty(this._jwtToken))
                {
                    return false;
                }
                // The token string is parsed only to read its claims.
                var claims = (new JwtSecurityToken(this._jwtToken)).Claims;
                // The comparison is ordinal and case-sensitive, so a tax code that differs only in
                // letter case counts as another user.
                var codFis = claims?.FirstOrDefault(c => c.Type.Equals(@"certserialnumber")).Value;
                
                if (!_utenteCorrente.CodiceFiscale.Equals(codFis))
                {
                    message = "ATTENZIONE: le credenziali inserite non risultano appartenere all'utente collegato.";
                    return (false);
                }
            }
            catch (Exception ex)
            {
                // Lower-casing makes the clock-skew text match case-insensitively; every other
                // exception gets the generic message with its own text appended.
                if (ex.Message.ToLower().Contains("difference database time"))
                {
                    message = @"L'orario del computer ha un disallineamento superiore ai 3 minuti, le credenziali cloud non possono essere validate." + Environment.NewLine + @"Provvedere all'allineamento dell'orario del pc.";
                }
                else
                {
                    message = @"Errore imprevisto durante la verifica delle credenziali cloud:" + Environment.NewLine + ex.Message;
                }
                Logger.Error(ex);
                _erroreVerificaCredenziali = true;
                return (false);
            }

            return true;
        }

        /// <summary>
        /// Chooses the userid whose token is requested: a Medico validates as the RRS login itself,
        /// and other user types validate as the first associate with the cloud enabled. Exceptions
        /// from the Sync calls reach VerificaCredenzialiCloud, which turns them into messages.
        /// </summary>
        private String VerifyCredentialsByGetTokenMethod(String rrs_user, String rrs_pwd, WebProxy proxy, out int validityDays, out String message)
        {
            validityDays = 0;
            message = string.Empty;
            try
            {
                string useridToValidate = string.Empty;
                //associati
                if (_utenteCorrente.Tipo == TipoUtente.Medico)
                    useridToValidate = rrs_user;
                else
                {
                    // With no associates the method returns an empty token and a message; the
                    // caller treats this as rejected credentials, not as an error.
                    List<KeyValuePair<string, string>> fullAssociates = SyncUtils.AssociatedWithCloudEnabled(this._utenteCorrente.IdMw.IdStr, this._utenteCorrente.TitolariAssociati, this.dbLocal, false);
                    if (fullAssociates.Count == 0)
                    {
                        message = "La funzionalità non è attivabile per questo utente." + Environment.NewLine + "Non sono presenti associati con Cloud attivo";
                        return string.Empty;
                    }
                    useridToValidate = fullAssociates[0].Value;
                }
                // The Sync instance uses the form's connection and the supplied credentials;
                // validityDays receives the remaining validity reported with the token.
                Sync sync_verificaCredenziali = new Sync(this.dbLocal, rrs_user, rrs_pwd) { webproxy = proxy };
                return sync_verificaCredenziali.GetTokenJWT(useridToValidate, rrs_user, rrs_pwd, out validityDays);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion Verifica Credenziali Valide

        #region Eventi Controlli

        /// <summary>
        /// If the stored enablement differs from the check box, for example the box was ticked but
        /// the credentials were never validated, the user must confirm leaving, and answering No
        /// cancels the close. When they match, the saved message appears even if nothing changed.
        /// </summary>
        private void frmCloudFunction_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (VerificaAbilitazioneCloud() != this.chk_enable_cloud.Checked)
            {
                if (MessageBox.Show(@"Attenzione! L'attivazione del cloud non è stata completata. Uscire comunque?", "Attenzione", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                MessageBox.Show(@"Le modifiche sono state salvate.", "Info", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Unchecking asks for confirmation, stores the cloud as disabled, clears the sync options
        /// if sync was on, and may wipe the stored credentials. Checking stores the enablement
        /// directly under SSO; otherwise it only asks for validation, and nothing is stored until
        /// btn_validate_Click succeeds.
        /// </summary>
        private void chk_enable_cloud_CheckedChanged(Object sender, EventArgs e)
        {
            if (!loaded) return;
            //
            if (!chk_enable_cloud.Checked)
            {
                if (MessageBox.Show(@"Confermi la disattivazione delle funzionalità Cloud?" + (chk_Enable_Sync.Checked ? Environment.NewLine + @"Con il cloud disattivo sarà disattivata anche la sincronizzazione." : string.Empty), "Attenzione", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    // Re-checking raises this handler again, which then runs the checked branch
                    // below.
                    chk_enable_cloud.Checked = true;
                    return;
                }
                //
                Boolean syncWasEnabled = chk_Enable_Sync.Checked;
                chk_Enable_Sync.Checked = false;
                chk_Enable_Sync.Enabled = false;
                using (var gigiDb = new MilleDbStorage(dbLocal))
                {
                    // A negative result means the write failed. The box is restored with the
                    // handler detached, so restoring it does not re-run this logic.
                    if (gigiDb.SetUserOpzioni_WithRes(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "cloudenabled") < 0)
                    {
                        chk_enable_cloud.CheckedChanged -= chk_enable_cloud_CheckedChanged;
                        chk_enable_cloud.Checked = true;
                        chk_enable_cloud.CheckedChanged += chk_enable_cloud_CheckedChanged;
                        MessageBox.Show(@"Errore rimuovendo l'attivazione del Cloud, ripetere l'operazione.", "Impostazioni Cloud", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Sync options are cleared only when the sync box was checked before this
                    // change.
                    if (syncWasEnabled)
                    {
                        //elimina anche flag della Nuova Sincronizzazione
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "syncenabled");
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "NewRRS_cloud_enabled");
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "sincronizzazione");
                    }
                    // svuota le credenziali se ce n'erano già in locale, o se stanno modificando quelle a cui hanno risposto sì alla richiesta
                    if ((!string.IsNullOrEmpty(_rrsPwd) && string.IsNullOrEmpty(txt_password.Text)) || (!string.IsNullOrEmpty(_rrsUser) && string.IsNullOrEmpty(txt_user_name.Text)))
                    {
                        // Stored credentials are wiped only when a stored value exists and its
                        // text box is now empty. Example: a stored password with a cleared
                        // password field triggers the wipe; both fields still filled do not.
                        gigiDb.SetCredenzialiRRSNet(_utenteCorrente.IdMw.IdStr, string.Empty, string.Empty);
                    }
                }
            }
            else
            {
                // caso SSO
                if (isSSOActive)
                {
                    // With SSO there are no credentials to validate, so the option is written at
                    // once; the write result is not checked here.
                    using (MilleDbStorage gigiDb = new MilleDbStorage(dbLocal))
                    {
                        // imposta cloud abilitato direttamente
                        gigiDb.SetUserOpzioni_WithRes(_utenteCorrente.IdMw.IdStr, Convert.ToString(true), "cloudenabled");
                        MessageBox.Show(@"Cloud attivato correttamente.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // abilita abilitazione sincronizzazione
                        chk_Enable_Sync.Enabled = true;
                    }
                }
                else
                {
                    // The box stays checked with nothing stored, so FormClosing will detect the
                    // mismatch if the user leaves without validating.
                    MessageBox.Show(@"Per completare l'attivazione del Cloud è necessario inserire e validare le credenziali dell'utente.", "Impostazioni Cloud", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txt_user_name.Focus();
                }
            }
            // The groups follow the box on every path except the early returns above.
            this.grpb_credential.Enabled = chk_enable_cloud.Checked;
            this.groupConfig.Enabled = chk_enable_cloud.Checked;
        }

        /// <summary>
        /// Reads the scheme, host and port from the properties manager. Any value that is missing,
        /// or a scheme flag that does not parse as a boolean, is written back with its default
        /// before the controls are filled. HTTPS is the default scheme and an empty string the
        /// default port.
        /// </summary>
        private void setCloudEndpoint()
        {
            bool UseHttps;
            String s_endpoint = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "CLOUD_Endpoint");
            String s_port = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "CLOUD_Port");

            //Default https
            if (!Boolean.TryParse((String)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "CLOUD_UseHttps"), out UseHttps))
            {
                // Reached for a null, empty or non-boolean value, so such a setting is replaced by
                // true in storage as well as here.
                UseHttps = true;
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_UseHttps", true);
            }

            //Default Endpoint
            if (String.IsNullOrEmpty(s_endpoint))
            {
                s_endpoint = "api.cloud.example";
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Endpoint", "api.cloud.example");
            }

            //Default Port
            if (String.IsNullOrEmpty(s_port))
            {
                // An empty port stays empty; the endpoint then carries no explicit port.
                s_port = "";
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Port", "");
            }

            // The two radio buttons are set explicitly as opposites, so the stored flag alone
            // decides the scheme shown.
            rbHttps.Checked = UseHttps;
            rbHttp.Checked = !UseHttps;
            txt_url.Text = s_endpoint;
            txt_port.Text = s_port;
        }

        /// <summary>
        /// Order matters: validate, warn about expiry, store the cloud enablement, store the
        /// credentials, and only then update the in-memory credentials and unlock the sync box. If
        /// the credential write fails, the enablement is already stored and _rrsUser and _rrsPwd
        /// keep their earlier values.
        /// </summary>
        private void btn_validate_Click(object sender, EventArgs e)
        {
            //Verifica che Username/Password non siano vuoti
            if (String.IsNullOrEmpty(txt_password.Text) || String.IsNullOrEmpty(txt_user_name.Text))
            {
                MessageBox.Show(@"Inserire le credenziali da validare.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Verifica che Username/Password siano validi
            int validityDays;
            String message;
            if (VerificaCredenzialiCloud(txt_user_name.Text, txt_password.Text, out validityDays, out message) == true)
            {
                if (validityDays > 0)
                    MessageBox.Show("ATTENZIONE: Credenziali RRS Net in scadenza fra: " + validityDays + " giorni.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                //Abilita Cloud
                using (var gigiDb = new MilleDbStorage(dbLocal))
                {
                    // On failure the box is unchecked with its handler detached, so no disable
                    // prompt or database write follows.
                    if (gigiDb.SetUserOpzioni_WithRes(_utenteCorrente.IdMw.IdStr, Convert.ToString(true), "cloudenabled") < 0)
                    {
                        chk_enable_cloud.CheckedChanged -= chk_enable_cloud_CheckedChanged;
                        chk_enable_cloud.Checked = false;
                        chk_enable_cloud.CheckedChanged += chk_enable_cloud_CheckedChanged;
                        MessageBox.Show(@"Errore durante l'attivazione del Cloud, ripetere l'operazione.", "Impostazioni Cloud", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    //imposta le credenziali
                    if (!gigiDb.SetCredenzialiRRSNet(_utenteCorrente.IdMw.IdStr, txt_user_name.Text, txt_password.Text))
                    {
                        // Returning here leaves the sync box locked and the in-memory credentials
                        // unchanged.
                        MessageBox.Show(@"Errore durante l'impostazione delle credenziali cloud, ripetere l'operazione.", "Impostazioni Cloud", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                MessageBox.Show(@"Cloud attivato correttamente.", "Gestione Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Later CheckSyncModeEnabled and Sync calls read these fields, so they change only
                // after both writes succeed.
                this._rrsUser = txt_user_name.Text;
                this._rrsPwd = txt_password.Text;
                //cloud attivato correttamente
                this.chk_Enable_Sync.Enabled = true;
            }
            else
            {
                // Shows the message from the verification; the check box and the stored options
                // are not touched on this path.
                message = message ?? "Validazione credenziali fallita.";
                MessageBox.Show(message + Environment.NewLine + @"Cloud non attivato.", "Impostazioni Cloud", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Stores the general sync flag, asks the server which modes apply, rejects an enable with
        /// no usable mode, re-lays out the sync controls, and then handles the older procedures or
        /// the queue. Every return path restores the default cursor.
        /// </summary>
        private void chk_Enable_Sync_CheckedChanged(Object sender, EventArgs e)
        {
            if (!loaded) return;
            //
            this.Cursor = Cursors.WaitCursor;
            //
            Boolean syncEnabled, syncMLEnabled, NewRRSEnabled;
            using (var gigiDb = new MilleDbStorage(dbLocal))
            {
                // Written before the mode check, so a rejected enable has to write the flag back
                // to false below.
                gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(chk_Enable_Sync.Checked), "sincronizzazione");
            }

            // The returned token replaces the stored one, as in Shown.
            this._jwtToken = SyncUtils.CheckSyncModeEnabled(this._utenteCorrente, this.dbLocal, this._rrsUser, this._rrsPwd, this._ssoToken, this._jwtToken, out syncEnabled, out syncMLEnabled, out NewRRSEnabled, this.proxy);
            if (chk_Enable_Sync.Checked)
            {
                // && binds tighter than ||, so this reads as "no mode at all" or "SyncML with
                // SSO". Example: SyncML on, NewRRS off and no SSO passes; SyncML on with SSO is
                // rejected.
                if (!syncMLEnabled && !NewRRSEnabled || (syncMLEnabled && isSSOActive))
                {
                    // Detaching the handler keeps this reset from re-entering and writing options
                    // a second time.
                    chk_Enable_Sync.CheckedChanged -= chk_Enable_Sync_CheckedChanged;
                    chk_Enable_Sync.Checked = false;
                    chk_Enable_Sync.CheckedChanged += chk_Enable_Sync_CheckedChanged;
                    using (var gigiDb = new MilleDbStorage(dbLocal))
                    {
                        // metodi di sincronizzazione
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "sincronizzazione");
                        gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "syncenabled");
                    }
                    // The message names the SSO conflict when SyncML was offered, and otherwise
                    // says that no method came back from the server.
                    MessageBox.Show(syncMLEnabled ? "Metodo di sincronizzazione SyncML non attivabile con autenticazione Millewin di tipo SSO" : @"Nessun metodo di sincronizzazione è stato recuperato dal server per l'utente corrente.", "Attivazione sincronizzazione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            this.SetSyncControls(chk_Enable_Sync.Checked, syncMLEnabled, NewRRSEnabled);
            if (chk_Enable_Sync.Checked)
            {
                //se flag sincronizzazione abilitata, controlla se uno dei flag di sincronizzazione RRS o Millenet è attivo nel registry
                bool RRSenabled = false, MillenetEnabled = false;
                // Both keys are read from HKLM and opened writable so they can be updated below; a
                // missing key yields null through ?. and leaves its flag false.
                RegistryKey Opened_Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza", true);
                Object Recupero_Key = Opened_Key?.GetValue("localrrs");
                if (Recupero_Key != null)
                {
                    // Only a value whose text is exactly "1" counts as enabled.
                    RRSenabled = Recupero_Key.ToString().Equals("1");
                }
                RegistryKey Registry_2 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\Gestore_Invio_Ricezione", true);
                Object Recuro_Registry_2 = Registry_2?.GetValue("Millewin_Extended_Enable");
                if (Recuro_Registry_2 != null)
                {
                    MillenetEnabled = Recuro_Registry_2.ToString().Equals("1");
                }
                //caso in cui il cloud è già abilitato o attivato in questo momento
                if (RRSenabled | MillenetEnabled)
                {
                    // Declining restores the box with its handler detached and clears all three
                    // sync options; accepting disables whichever older setting had a value.
                    if (MessageBox.Show(@"Attenzione! Attivando la sincronizzazione CLOUD, le seguenti procedure verranno disattivate:" + Environment.NewLine + Environment.NewLine + @" - RRS.local " + Environment.NewLine + @" - Millewin Extended (Millenet) " + Environment.NewLine + Environment.NewLine + "Vuoi procedere?", "Attenzione", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        MessageBox.Show(@"Nuova Sincronizzazione non attivata.", "Impostazioni Sincronizzazione", MessageBoxButtons.OK);
                        chk_Enable_Sync.CheckedChanged -= chk_Enable_Sync_CheckedChanged;
                        chk_Enable_Sync.Checked = false;
                        chk_Enable_Sync.CheckedChanged += chk_Enable_Sync_CheckedChanged;
                        using (var gigiDb = new MilleDbStorage(dbLocal))
                        {
                            // metodo di sincronizzazione di tipo SyncML
                            gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "syncenabled");
                            // nuovo metodo di sincronizzazione per RRS portable
                            gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "NewRRS_cloud_enabled");
                            // primaria flag di sincronizazione abilitata in generale
                            gigiDb.SetUserOpzioni(_utenteCorrente.IdMw.IdStr, Convert.ToString(false), "sincronizzazione");
                        }
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    else
                    {
                        //protocollo vecchio
                        if (Recupero_Key != null)
                            Opened_Key.SetValue("localrrs", "");
                        // localrrs is set to an empty string and Millewin_Extended_Enable to "-1",
                        // and each is written only if it was present when read.
                        if (Recuro_Registry_2 != null)
                            Registry_2.SetValue("Millewin_Extended_Enable", "-1");
                    }
                }
            }
            else
            {   //Eliminazione
                // Unchecking resets the queued sync work for this user, keyed by IdEsa rather than
                // IdStr.
                using (var dao = new SyncQueueDao(dbLocal))
                {
                    dao.Reset(_utenteCorrente.IdMw.IdEsa);
                }
            }
            // Restores the cursor after the normal path; the early returns above restore it
            // themselves.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the DSN parameters as JSON to NewSync_dbConnParams.json in the base directory,
        /// overwriting it on every call. The parameters always come from the "From" parser,
        /// whatever the local flag. It then creates the daily task syncDailyNewSync only if it does
        /// not exist yet, so an existing task keeps its hour.
        /// </summary>
        private static void ScheduleDefaultTask()
        {
            //salva dopo che l'utente ha cambiato cloud endpoint
            string json = JsonConvert.SerializeObject(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()));
            // Written before the task check, so the JSON is refreshed even when the task already
            // exists.
            System.IO.File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NewSync_dbConnParams.json"), json);
            //
            string command_name = "syncDailyNewSync";
            if (!Utility.ExistScheduledTask(command_name))
            {
                // Next(6) returns an index from 0 to 5, so the hour is one of 10, 11, 12, 14, 15
                // or 16. Example: index 3 gives 14 and the start string "14:00".
                Random rnd = new Random();
                int[] hours = { 10, 11, 12, 14, 15, 16 };
                int random_index = rnd.Next(hours.Count());
                int random_hour = hours[random_index];

                bool[] active_days_of_week = { true, true, true, true, true, true, true };
                // All seven entries are true, so the task runs every day of the week.
                Utility.AddScheduledTask(command_name, Utility.BuildSyncCommandLine(), active_days_of_week, "NewSync.exe", random_hour + ":00");
            }
        }

        #endregion Eventi Controlli

        /// <summary>
        /// Opens the scheduler without blocking this form and hands it the proxy fetched in Shown.
        /// </summary>
        private void btnScheduler_Click(Object sender, EventArgs e)
        {
            var frmSync = new frmSyncScheduler(proxy);
            frmSync.Show();
        }

        /// <summary>
        /// The confirmation defaults to No, so pressing Enter does not start a send.
        /// </summary>
        private void btnPrimoInvio_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Se si procede verrà effettuato il primo invio dei propri pazienti sul Cloud, durante questa fase è consigliato non utilizzare Millewin. Procedere?", "Centrale di Controllo", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                ForzaPrimoInvio(false);
            }
        }

        /// <summary>
        /// Runs the pre-checks in order: three required constraints, an alphanumeric user code, a
        /// confirmed e-mail, and the user code on the server. Each failed check shows a message and
        /// returns before anything is launched. With fromLocal set, every step uses the
        /// local-parser connection instead of dbLocal.
        /// </summary>
        private void ForzaPrimoInvio(bool fromLocal)
        {
            DBConnectionParams connection = this.dbLocal;
            if (fromLocal)
            {
                connection = GenericUtils.GetParamsForLocalMillePs_dsn(GenericUtils.MilleDbCnnString());
            }

            // Controllo vincoli del db per evitare di mandare pazienti non ammissibili
            using (var db = new MilleDbStorage(connection))
            {
                Int32 count = 0;
                // Each query counts PostgreSQL catalog rows with the given constraint name; a
                // parse failure leaves count at 0, which is treated as missing.
                Int32.TryParse(db.ScalarExecute("select count(*) " +
                                        "from pg_catalog.pg_constraint " +
                                        "WHERE conname = 'cart_impegnative_sub_1'").ToString(), out count);
                
                if (count == 0)
                {
                    MessageBox.Show("Impossibile procedere al primo invio in assenza dei vincoli necessari sulla tabella 'cart_righe_impegnative'.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                Int32.TryParse(db.ScalarExecute("select count(*) " +
                                        "from pg_catalog.pg_constraint " +
                                        "WHERE conname = 'pazienti_26'").ToString(), out count);
                
                if (count == 0)
                {
                    MessageBox.Show("Impossibile procedere al primo invio in assenza dei vincoli necessari sulla tabella 'cart_impegnative'.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                Int32.TryParse(db.ScalarExecute("select count(*) " +
                                        "from pg_catalog.pg_constraint " +
                                        "WHERE conname = 'nos_cod_fam_3'").ToString(), out count);
                
                if (count == 0)
                {
                    MessageBox.Show("Impossibile procedere al primo invio in assenza dei vincoli necessari sulla tabella 'nos_002'.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Assigned only inside the dialog block below; every path that skips the assignment
            // returns first.
            String email_address;
            // controllo per chiedere indirizzo e-mail
            using (var userdao = new UserAdapter(connection))
            {
                // The user record is loaded before the code check so its stored e-mail can prefill
                // the dialog; the IdStr code must be alphanumeric to proceed.
                var medico = userdao.GetUserFromId(_utenteCorrente.IdMw.IdStr);
                // verifica presenza codice utente, altrimenti blocco l'avvio del processo
                if (!GenericUtils.isAlphaNumeric(_utenteCorrente.IdMw.IdStr))
                {
                    MessageBox.Show(@"Impossibile procedere al primo invio." + Environment.NewLine + @"Inserire un codice di medicina di gruppo valido per il medico.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // An empty address is checked before Cancel, so cancelling with an empty field
                // shows the missing-address message.
                using (var frmEmail = new frmMail(medico.Email, proxy))
                {
                    // visualizzazione finestra
                    frmEmail.ShowDialog();
                    //
                    //attesa risposta utente
                    //
                    if (string.IsNullOrEmpty(frmEmail.email_address))
                    {
                        MessageBox.Show(@"Impossibile procedere senza indicare un indirizzo mail per il medico.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (frmEmail.DialogResult == DialogResult.Cancel)
                    {
                        MessageBox.Show(@"Impossibile procedere senza confermare l'indirizzo mail per il medico.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Saving is offered only when no address is stored or the stored one differs
                    // by ordinal comparison; a failed save aborts the send.
                    email_address = frmEmail.email_address;
                    //aggiorna if è diversa da quella salvata
                    if (medico.Email == null || !medico.Email.Equals(email_address))
                    {
                        // Declining keeps the stored address unchanged, but the address entered in
                        // the dialog is still used for this send.
                        if (MessageBox.Show(@"Si desidera memorizzare questo indirizzo di email nei dati personali del medico?", "Centrale di Controllo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            try
                            {
                                medico.Email = email_address;
                                userdao.UpdateUserByUserid(userdao.ConvertToUsers(medico), true, "email");
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(@"Errore durante il salvataggio della mail. Il primo invio non sarà effettuato." + Environment.NewLine + @"Ripetere l'operazione." + Environment.NewLine + Environment.NewLine + @"(" + ex.Message + @")", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Logger.Error(ex);
                                return;
                            }
                        }
                    }
                }
            }

            //
            //verifica codice utente sul server: mia
            //
            try
            {
                // The check uses the same connection as the send, a proxy fetched for it, and the
                // current user; an empty answer and an exception lead to different messages.
                var synpObj = new Sync(connection, _rrsUser, _rrsPwd)
                {
                    webproxy = DAO.MillepatPorting.GetProxy(connection),
                    User_Info = _utenteCorrente
                };
                var miaCd = synpObj.GetUserFromServer(_utenteCorrente.IdMw.IdStr);
                if (string.IsNullOrEmpty(miaCd))
                {
                    MessageBox.Show(@"Impossibile procedere al primo invio:" + Environment.NewLine + @"E' stata riscontrata un'incongruenza sul codice di medicina di gruppo '" + _utenteCorrente.IdMw.IdStr + @"'." + Environment.NewLine + @"Contattare il servizio di assistenza tecnica Contoso.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception)
            {
                MessageBox.Show(@"Impossibile procedere al primo invio:" + Environment.NewLine + @"E' fallita la verifica del codice utente sul server!" + Environment.NewLine + @"Riprovare più tardi.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //
            //primo invio: raccolgo elementi x lanciare il processore del primo invio
            //
            var syncMLProcessor = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyncMLProcessor.exe");
            // Example: IdEsa "A1", fromLocal false and an e-mail address m give
            // "/U=A1|/L=False|/M=m".
            var build_param = _build_syncProcessor_command_line(_utenteCorrente.IdMw.IdEsa, fromLocal, email_address);
            var syncMLProcessorProcess = createProcess(syncMLProcessor, build_param);
            // Started without waiting, so the form stays responsive while the processor runs in
            // its own window.
            syncMLProcessorProcess.Start();
        }

        /// <summary>
        /// Crea la stringa dei parametri da passare al SyncProcessor
        /// </summary>
        /// <param name="userId">id utente</param>
        /// <param name="connectToLocal">flag connessione a db locale</param>
        /// <returns></returns>
        private string _build_syncProcessor_command_line(String userId, Boolean connectToLocal, string email_address)
        {
            // An empty user id returns an empty string; otherwise the three switches are joined
            // with '|', and the flag is written as "True" or "False".
            String retVal = string.Empty;
            if (String.IsNullOrEmpty(userId))
            {
                return retVal;
            }
            retVal = "/U=" + userId;
            //destinazione db
            retVal += "|/L=" + connectToLocal.ToString();
            retVal += "|/M=" + email_address;
            return retVal;
        }

        /// <summary>
        /// Builda processo
        /// </summary>
        /// <param name="process">strina contenente nome processo</param>
        /// <param name="arguments">stringa comando effettivo completo di parametri</param>
        /// <returns></returns>
        private System.Diagnostics.Process createProcess(String process, String arguments)
        {
            // Shell execution is off, and the working directory is the application base directory
            // so relative paths resolve beside the executable.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            // This enables the Exited event, but no handler is attached here; the caller only
            // starts the process.
            p.EnableRaisingEvents = true;
            p.StartInfo = new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = false,
                FileName = process,
                Arguments = arguments,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal
            };
            return p;
        }

        /// <summary>
        /// Requires an alphanumeric user code, then initializes the contract Utils and opens the
        /// forced-download dialog modally with the current user and local flag.
        /// </summary>
        private void btnScarico_Click(object sender, EventArgs e)
        {
            //
            // verifica codice utente: mia
            //
            if (!GenericUtils.isAlphaNumeric(_utenteCorrente.IdMw.IdStr))
            {
                MessageBox.Show(@"Impossibile accedere alla funzione." + Environment.NewLine + @"Inserire un codice di medicina di gruppo valido per il medico.", "Primo Invio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // inizializza processo
            IMillewin proxy = new DAO.Millewin.Millewin();
            // The local variable named proxy hides the WebProxy field inside this method; only the
            // local instance is passed here.
            Elvetia.Millewin.Contract.Utils.Init(proxy);

            var frmForza = new frmSyncForzaScarico(this._utenteCorrente, this._connectToLocal);
            frmForza.ShowDialog();
        }

        /// <summary>
        /// Writes the three defaults to storage as soon as the user confirms, whatever the edit
        /// mode; the fields keep their current enabled state.
        /// </summary>
        private void btn_set_default_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Le impostazioni iniziali saranno ripristinate. Proseguire?", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // These values must match the defaults that setCloudEndpoint writes for missing
                // properties.
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_UseHttps", true);
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Endpoint", "api.cloud.example");
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Port", "");
                rbHttps.Checked = true;
                rbHttp.Checked = false;
                txt_url.Text = "api.cloud.example";
                txt_port.Text = "";
            }
        }

        /// <summary>
        /// The button works in two modes depending on txt_url.Enabled. In edit mode it saves, first
        /// probing the new endpoint when both credential fields are filled; in locked mode it
        /// unlocks the fields. With empty credential fields the endpoint is saved without any
        /// probe.
        /// </summary>
        private void btnSaveEndpoint_Click(object sender, EventArgs e)
        {
            if (txt_url.Enabled)
            {
                //verifica credenziali prima di salvare le informazioni dell'endpoint
                if (!string.IsNullOrEmpty(txt_password.Text) && !string.IsNullOrEmpty(txt_user_name.Text))
                {
                    int expiring_days;
                    WebProxy proxy = DAO.MillepatPorting.GetProxy(dbLocal);
                    try
                    {
                        Sync sync_verificaCredenziali = new Sync()
                        {
                            BASE_URL = (this.rbHttps.Checked ? "https://" : "http://") + this.txt_url.Text + (string.IsNullOrEmpty(this.txt_port.Text) ? string.Empty : ":") + this.txt_port.Text,
                            webproxy = proxy
                        };
                        sync_verificaCredenziali.VerificaCredenziali(this.txt_user_name.Text, this.txt_password.Text, this.txt_user_name.Text, out expiring_days, proxy);
                    }
                    catch (Exception ex)
                    {
                        // A "utente non autorizzato" error shows that the endpoint answered, so
                        // saving continues; any other error aborts without saving.
                        if (!ex.Message.ToLower().Contains("utente non autorizzato"))
                        {
                            MessageBox.Show(@"L'url impostato non risponde correttamente." + Environment.NewLine + @"I nuovi dati non sono stati salvati.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                }
                // These are the same three properties that setCloudEndpoint reads, so the next
                // Shown picks up the saved endpoint.
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_UseHttps", rbHttps.Checked);
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Endpoint", txt_url.Text);
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "CLOUD_Port", txt_port.Text);
                MessageBox.Show(@"Salvataggio effettuato.", "Scarico Pazienti", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.EnableConnessionFields(false);
            }
            else
            {
                this.EnableConnessionFields(true);
            }
        }

        /// <summary>
        /// Switches the password text box between clear text and masked input.
        /// </summary>
        private void chk_view_password_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_view_password.Checked)
            {
                // A null character disables masking and shows the password in clear.
                txt_password.PasswordChar = (Char)(0);
            }
            else
            {
                txt_password.PasswordChar = '*';
                txt_password.PasswordChar = '*';
            }
        }

        #region evento tool tip Primo Invio

        /// <summary>
        /// Shows the stored reason as a tooltip once each time the pointer enters btnPrimoInvio
        /// within grbSync, and hides it when the pointer is elsewhere over the group.
        /// </summary>
        private void grbSync_MouseMove(object sender, MouseEventArgs e)
        {
            // e.Location is relative to grbSync, which matches the coordinate space that
            // GetChildAtPoint expects.
            var childAtPoint = this.grbSync.GetChildAtPoint(e.Location);
            if (childAtPoint != null && childAtPoint.Equals(this.btnPrimoInvio))
            {
                // il tool tip non è attivo, il cursore sta muovendosi sul controllo
                if (_currentToolTipControl == null && !String.IsNullOrEmpty(motivoDisabilitazionePrimoInvio))
                {
                    // mostra e registra tooltip attivo
                    _toolTip.Show(motivoDisabilitazionePrimoInvio, childAtPoint, childAtPoint.Width / 2, childAtPoint.Height / 2);
                    // Remembering the control stops the tooltip from being shown again on every
                    // mouse move over the button.
                    _currentToolTipControl = childAtPoint;
                }
            }
            else
            {
                // The tooltip is hidden only if one is showing; the tracked control is cleared
                // either way.
                if (_currentToolTipControl != null)
                {
                    // nasconde tool tip attivo
                    _toolTip.Hide(_currentToolTipControl);
                }
                _currentToolTipControl = null;
            }
        }
        #endregion
        /// <summary>
        /// Same confirmation as the main button, but the send uses the local-parser connection and
        /// passes True in the /L switch.
        /// </summary>
        private void BtnPrimoInvio_daLocale_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Se si procede verrà effettuato il primo invio dei propri pazienti sul Cloud, durante questa fase è consigliato non utilizzare Millewin. Procedere?", "Centrale di Controllo", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                ForzaPrimoInvio(true);
            }
        }

        #region Codice generato da Progettazione Windows Form

        // UserControl esegue l'override del metodo dispose per eseguire la pulizia dell'elenco componenti.
        protected override void Dispose(Boolean disposing)
        {
            // Only the designer container is disposed here, then the base Form cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTA: la procedura che segue è richiesta da Progettazione Windows Form.
        // E' possibile modificarla usando Progettazione Windows Form.  
        // Non modificarla nell'editor del codice.
        private void InitializeComponent()
        {
            this.grpb_credential = new System.Windows.Forms.GroupBox();
            this.btn_validate = new System.Windows.Forms.Button();
            this.chk_view_password = new System.Windows.Forms.CheckBox();
            this.txt_password = new System.Windows.Forms.TextBox();
            this.lbl_password = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_user_name = new System.Windows.Forms.TextBox();
            this.groupConfig = new System.Windows.Forms.GroupBox();
            this.btnSaveEndpoint = new System.Windows.Forms.Button();
            this.txt_port = new System.Windows.Forms.TextBox();
            this.btn_set_default = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_url = new System.Windows.Forms.TextBox();
            this.rbHttp = new System.Windows.Forms.RadioButton();
            this.rbHttps = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.chk_enable_cloud = new System.Windows.Forms.CheckBox();
            this.chk_Enable_Sync = new System.Windows.Forms.CheckBox();
            this.grbSync = new System.Windows.Forms.GroupBox();
            this.lblSyncLastReceiveTime = new System.Windows.Forms.Label();
            this.lblSyncLastSendTime = new System.Windows.Forms.Label();
            this.btnPrimoInvio_daLocale = new System.Windows.Forms.Button();
            this.btnScheduler = new System.Windows.Forms.Button();
            this.btnScarico = new System.Windows.Forms.Button();
            this.btnPrimoInvio = new System.Windows.Forms.Button();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblNewRRSPortable = new System.Windows.Forms.Label();
            this.lblSyncMode = new System.Windows.Forms.Label();
            this.grpb_credential.SuspendLayout();
            this.groupConfig.SuspendLayout();
            this.grbSync.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpb_credential
            // 
            this.grpb_credential.Controls.Add(this.btn_validate);
            this.grpb_credential.Controls.Add(this.chk_view_password);
            this.grpb_credential.Controls.Add(this.txt_password);
            this.grpb_credential.Controls.Add(this.lbl_password);
            this.grpb_credential.Controls.Add(this.label5);
            this.grpb_credential.Controls.Add(this.txt_user_name);
            this.grpb_credential.Enabled = false;
            this.grpb_credential.Location = new System.Drawing.Point(29, 57);
            this.grpb_credential.Margin = new System.Windows.Forms.Padding(2);
            this.grpb_credential.Name = "grpb_credential";
            this.grpb_credential.Padding = new System.Windows.Forms.Padding(2);
            this.grpb_credential.Size = new System.Drawing.Size(388, 122);
            this.grpb_credential.TabIndex = 8;
            this.grpb_credential.TabStop = false;
            this.grpb_credential.Text = "Credenziali";
            // 
            // btn_validate
            // 
            this.btn_validate.Location = new System.Drawing.Point(264, 13);
            this.btn_validate.Margin = new System.Windows.Forms.Padding(2);
            this.btn_validate.Name = "btn_validate";
            this.btn_validate.Size = new System.Drawing.Size(94, 35);
            this.btn_validate.TabIndex = 14;
            this.btn_validate.Text = "Valida Credenziali";
            this.btn_validate.UseVisualStyleBackColor = true;
            this.btn_validate.Click += new System.EventHandler(this.btn_validate_Click);
            // 
            // chk_view_password
            // 
            this.chk_view_password.AutoSize = true;
            this.chk_view_password.Location = new System.Drawing.Point(135, 31);
            this.chk_view_password.Name = "chk_view_password";
            this.chk_view_password.Size = new System.Drawing.Size(120, 17);
            this.chk_view_password.TabIndex = 13;
            this.chk_view_password.Text = "Visualizza password";
            this.chk_view_password.UseVisualStyleBackColor = true;
            this.chk_view_password.CheckedChanged += new System.EventHandler(this.chk_view_password_CheckedChanged);
            // 
            // txt_password
            // 
            this.txt_password.Location = new System.Drawing.Point(135, 83);
            this.txt_password.Margin = new System.Windows.Forms.Padding(2);
            this.txt_password.Name = "txt_password";
            this.txt_password.PasswordChar = '*';
            this.txt_password.Size = new System.Drawing.Size(230, 20);
            this.txt_password.TabIndex = 7;
            // 
            // lbl_password
            // 
            this.lbl_password.AutoSize = true;
            this.lbl_password.Location = new System.Drawing.Point(16, 83);
            this.lbl_password.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbl_password.Name = "lbl_password";
            this.lbl_password.Size = new System.Drawing.Size(53, 13);
            this.lbl_password.TabIndex = 6;
            this.lbl_password.Text = "Password";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 54);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Utente";
            // 
            // txt_user_name
            // 
            this.txt_user_name.Location = new System.Drawing.Point(135, 54);
            this.txt_user_name.Margin = new System.Windows.Forms.Padding(2);
            this.txt_user_name.Name = "txt_user_name";
            this.txt_user_name.Size = new System.Drawing.Size(230, 20);
            this.txt_user_name.TabIndex = 4;
            // 
            // groupConfig
            // 
            this.groupConfig.Controls.Add(this.btnSaveEndpoint);
            this.groupConfig.Controls.Add(this.txt_port);
            this.groupConfig.Controls.Add(this.btn_set_default);
            this.groupConfig.Controls.Add(this.label3);
            this.groupConfig.Controls.Add(this.label2);
            this.groupConfig.Controls.Add(this.txt_url);
            this.groupConfig.Controls.Add(this.rbHttp);
            this.groupConfig.Controls.Add(this.rbHttps);
            this.groupConfig.Controls.Add(this.label1);
            this.groupConfig.Location = new System.Drawing.Point(29, 352);
            this.groupConfig.Margin = new System.Windows.Forms.Padding(2);
            this.groupConfig.Name = "groupConfig";
            this.groupConfig.Padding = new System.Windows.Forms.Padding(2);
            this.groupConfig.Size = new System.Drawing.Size(388, 127);
            this.groupConfig.TabIndex = 7;
            this.groupConfig.TabStop = false;
            // 
            // btnSaveEndpoint
            // 
            this.btnSaveEndpoint.Location = new System.Drawing.Point(178, 82);
            this.btnSaveEndpoint.Name = "btnSaveEndpoint";
            this.btnSaveEndpoint.Size = new System.Drawing.Size(91, 40);
            this.btnSaveEndpoint.TabIndex = 8;
            this.btnSaveEndpoint.Text = "Modifica Impostazioni";
            this.btnSaveEndpoint.UseVisualStyleBackColor = true;
            this.btnSaveEndpoint.Click += new System.EventHandler(this.btnSaveEndpoint_Click);
            // 
            // txt_port
            // 
            this.txt_port.Enabled = false;
            this.txt_port.Location = new System.Drawing.Point(65, 87);
            this.txt_port.Margin = new System.Windows.Forms.Padding(2);
            this.txt_port.Name = "txt_port";
            this.txt_port.Size = new System.Drawing.Size(82, 20);
            this.txt_port.TabIndex = 7;
            // 
            // btn_set_default
            // 
            this.btn_set_default.Location = new System.Drawing.Point(276, 82);
            this.btn_set_default.Margin = new System.Windows.Forms.Padding(2);
            this.btn_set_default.Name = "btn_set_default";
            this.btn_set_default.Size = new System.Drawing.Size(97, 40);
            this.btn_set_default.TabIndex = 4;
            this.btn_set_default.Text = "Ripristina Default";
            this.btn_set_default.UseVisualStyleBackColor = true;
            this.btn_set_default.Click += new System.EventHandler(this.btn_set_default_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 87);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Porta";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 50);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Servizio";
            // 
            // txt_url
            // 
            this.txt_url.Enabled = false;
            this.txt_url.Location = new System.Drawing.Point(65, 50);
            this.txt_url.Margin = new System.Windows.Forms.Padding(2);
            this.txt_url.Name = "txt_url";
            this.txt_url.Size = new System.Drawing.Size(308, 20);
            this.txt_url.TabIndex = 4;
            // 
            // rbHttp
            // 
            this.rbHttp.AutoSize = true;
            this.rbHttp.Enabled = false;
            this.rbHttp.Location = new System.Drawing.Point(178, 18);
            this.rbHttp.Margin = new System.Windows.Forms.Padding(2);
            this.rbHttp.Name = "rbHttp";
            this.rbHttp.Size = new System.Drawing.Size(54, 17);
            this.rbHttp.TabIndex = 3;
            this.rbHttp.TabStop = true;
            this.rbHttp.Text = "HTTP";
            this.rbHttp.UseVisualStyleBackColor = true;
            // 
            // rbHttps
            // 
            this.rbHttps.AutoSize = true;
            this.rbHttps.Enabled = false;
            this.rbHttps.Location = new System.Drawing.Point(92, 18);
            this.rbHttps.Margin = new System.Windows.Forms.Padding(2);
            this.rbHttps.Name = "rbHttps";
            this.rbHttps.Size = new System.Drawing.Size(61, 17);
            this.rbHttps.TabIndex = 2;
            this.rbHttps.TabStop = true;
            this.rbHttps.Text = "HTTPS";
            this.rbHttps.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 18);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Connessione";
            // 
            // chk_enable_cloud
            // 
            this.chk_enable_cloud.AutoSize = true;
            this.chk_enable_cloud.Location = new System.Drawing.Point(27, 36);
            this.chk_enable_cloud.Margin = new System.Windows.Forms.Padding(2);
            this.chk_enable_cloud.Name = "chk_enable_cloud";
            this.chk_enable_cloud.Size = new System.Drawing.Size(104, 17);
            this.chk_enable_cloud.TabIndex = 6;
            this.chk_enable_cloud.Text = "Abilita Millecloud";
            this.chk_enable_cloud.UseVisualStyleBackColor = true;
            this.chk_enable_cloud.CheckedChanged += new System.EventHandler(this.chk_enable_cloud_CheckedChanged);
            // 
            // chk_Enable_Sync
            // 
            this.chk_Enable_Sync.AutoSize = true;
            this.chk_Enable_Sync.Location = new System.Drawing.Point(29, 190);
            this.chk_Enable_Sync.Margin = new System.Windows.Forms.Padding(2);
            this.chk_Enable_Sync.Name = "chk_Enable_Sync";
            this.chk_Enable_Sync.Size = new System.Drawing.Size(136, 17);
            this.chk_Enable_Sync.TabIndex = 9;
            this.chk_Enable_Sync.Text = "Abilita Sincronizzazione";
            this.chk_Enable_Sync.UseVisualStyleBackColor = true;
            this.chk_Enable_Sync.CheckedChanged += new System.EventHandler(this.chk_Enable_Sync_CheckedChanged);
            // 
            // grbSync
            // 
            this.grbSync.Controls.Add(this.lblSyncLastReceiveTime);
            this.grbSync.Controls.Add(this.lblSyncLastSendTime);
            this.grbSync.Controls.Add(this.btnPrimoInvio_daLocale);
            this.grbSync.Controls.Add(this.btnScheduler);
            this.grbSync.Controls.Add(this.btnScarico);
            this.grbSync.Controls.Add(this.btnPrimoInvio);
            this.grbSync.Location = new System.Drawing.Point(29, 212);
            this.grbSync.Name = "grbSync";
            this.grbSync.Size = new System.Drawing.Size(388, 123);
            this.grbSync.TabIndex = 18;
            this.grbSync.TabStop = false;
            // 
            // lblSyncLastReceiveTime
            // 
            this.lblSyncLastReceiveTime.AutoSize = true;
            this.lblSyncLastReceiveTime.Location = new System.Drawing.Point(14, 97);
            this.lblSyncLastReceiveTime.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSyncLastReceiveTime.Name = "lblSyncLastReceiveTime";
            this.lblSyncLastReceiveTime.Size = new System.Drawing.Size(170, 13);
            this.lblSyncLastReceiveTime.TabIndex = 23;
            this.lblSyncLastReceiveTime.Text = "Ultima ricezione pazienti dal Cloud:";
            // 
            // lblSyncLastSendTime
            // 
            this.lblSyncLastSendTime.AutoSize = true;
            this.lblSyncLastSendTime.Location = new System.Drawing.Point(14, 74);
            this.lblSyncLastSendTime.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSyncLastSendTime.Name = "lblSyncLastSendTime";
            this.lblSyncLastSendTime.Size = new System.Drawing.Size(144, 13);
            this.lblSyncLastSendTime.TabIndex = 22;
            this.lblSyncLastSendTime.Text = "Ultimo invio pazienti al Cloud:";
            // 
            // btnPrimoInvio_daLocale
            // 
            this.btnPrimoInvio_daLocale.Location = new System.Drawing.Point(11, 39);
            this.btnPrimoInvio_daLocale.Margin = new System.Windows.Forms.Padding(2);
            this.btnPrimoInvio_daLocale.Name = "btnPrimoInvio_daLocale";
            this.btnPrimoInvio_daLocale.Size = new System.Drawing.Size(114, 20);
            this.btnPrimoInvio_daLocale.TabIndex = 21;
            this.btnPrimoInvio_daLocale.Text = "Primo Invio da locale";
            this.btnPrimoInvio_daLocale.UseVisualStyleBackColor = true;
            this.btnPrimoInvio_daLocale.Click += new System.EventHandler(this.BtnPrimoInvio_daLocale_Click);
            // 
            // btnScheduler
            // 
            this.btnScheduler.Location = new System.Drawing.Point(255, 18);
            this.btnScheduler.Margin = new System.Windows.Forms.Padding(2);
            this.btnScheduler.Name = "btnScheduler";
            this.btnScheduler.Size = new System.Drawing.Size(114, 35);
            this.btnScheduler.TabIndex = 20;
            this.btnScheduler.Text = "Scheduler";
            this.btnScheduler.UseVisualStyleBackColor = true;
            this.btnScheduler.Click += new System.EventHandler(this.btnScheduler_Click);
            // 
            // btnScarico
            // 
            this.btnScarico.Location = new System.Drawing.Point(133, 18);
            this.btnScarico.Margin = new System.Windows.Forms.Padding(2);
            this.btnScarico.Name = "btnScarico";
            this.btnScarico.Size = new System.Drawing.Size(114, 35);
            this.btnScarico.TabIndex = 19;
            this.btnScarico.Text = "Forza Scarico pazienti dal Cloud";
            this.btnScarico.UseVisualStyleBackColor = true;
            this.btnScarico.Click += new System.EventHandler(this.btnScarico_Click);
            // 
            // btnPrimoInvio
            // 
            this.btnPrimoInvio.Location = new System.Drawing.Point(11, 18);
            this.btnPrimoInvio.Margin = new System.Windows.Forms.Padding(2);
            this.btnPrimoInvio.Name = "btnPrimoInvio";
            this.btnPrimoInvio.Size = new System.Drawing.Size(114, 35);
            this.btnPrimoInvio.TabIndex = 18;
            this.btnPrimoInvio.Text = "Primo Invio";
            this.btnPrimoInvio.UseVisualStyleBackColor = true;
            this.btnPrimoInvio.Click += new System.EventHandler(this.btnPrimoInvio_Click);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(24, 9);
            this.lblUser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(231, 13);
            this.lblUser.TabIndex = 19;
            this.lblUser.Text = "Abilitazione funzionalità Millecloud per il medico ";
            // 
            // lblNewRRSPortable
            // 
            this.lblNewRRSPortable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewRRSPortable.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNewRRSPortable.Location = new System.Drawing.Point(290, 181);
            this.lblNewRRSPortable.Name = "lblNewRRSPortable";
            this.lblNewRRSPortable.Size = new System.Drawing.Size(160, 33);
            this.lblNewRRSPortable.TabIndex = 20;
            this.lblNewRRSPortable.Text = "Modalità portatile NewRRS ATTIVA";
            // 
            // lblSyncMode
            // 
            this.lblSyncMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSyncMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSyncMode.Location = new System.Drawing.Point(165, 191);
            this.lblSyncMode.Name = "lblSyncMode";
            this.lblSyncMode.Size = new System.Drawing.Size(115, 17);
            this.lblSyncMode.TabIndex = 21;
            // 
            // frmCloudFunction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 484);
            this.Controls.Add(this.lblSyncMode);
            this.Controls.Add(this.lblNewRRSPortable);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.grbSync);
            this.Controls.Add(this.chk_Enable_Sync);
            this.Controls.Add(this.grpb_credential);
            this.Controls.Add(this.groupConfig);
            this.Controls.Add(this.chk_enable_cloud);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmCloudFunction";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Funzionalità Millecloud";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCloudFunction_FormClosing);
            this.Shown += new System.EventHandler(this.frmCloudFunction_Shown);
            this.grpb_credential.ResumeLayout(false);
            this.grpb_credential.PerformLayout();
            this.groupConfig.ResumeLayout(false);
            this.groupConfig.PerformLayout();
            this.grbSync.ResumeLayout(false);
            this.grbSync.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it;
        /// _toolTip is created outside it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox grpb_credential;
        private System.Windows.Forms.Button btn_validate;
        private System.Windows.Forms.CheckBox chk_view_password;
        private System.Windows.Forms.TextBox txt_password;
        private System.Windows.Forms.Label lbl_password;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txt_user_name;
        private System.Windows.Forms.GroupBox groupConfig;
        private System.Windows.Forms.TextBox txt_port;
        private System.Windows.Forms.Button btn_set_default;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_url;
        private System.Windows.Forms.RadioButton rbHttp;
        private System.Windows.Forms.RadioButton rbHttps;
        private System.Windows.Forms.Label label1;
        private CheckBox chk_enable_cloud;
        private CheckBox chk_Enable_Sync;
        private GroupBox grbSync;
        private Button btnScheduler;
        private Button btnScarico;
        private Button btnPrimoInvio;
        private Label lblUser;
        private Button btnSaveEndpoint;
        private Button btnPrimoInvio_daLocale;
        private Label lblSyncLastReceiveTime;
        private Label lblSyncLastSendTime;
        private Label lblNewRRSPortable;
        private Label lblSyncMode;
        #endregion
    }
}
