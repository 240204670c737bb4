/*
 * Runs the chat room form's session start-up and serves its cloud prescription requests.
 * InitializeSession stores the associated holders in session parameters and may let a RemotePrinto
 * user inherit an associate's printer choice. It then builds the web proxy, checks cloud
 * credentials, fetches cloud tokens and starts cloud sync, and finally opens the prescription
 * form. The credential check leaves the verified username in accessToken and the password in
 * refreshToken. The token and count helpers later read those fields, webProxy and per-user session
 * keys. Send and retrieve requests are queued on the UI thread, while count requests run
 * synchronously and return text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Reflection;
using Utility;
using Elvetia.NORVATEC.Framework;
using DAO.Config;
using log4net;
using System.IO;
using System.Dynamic;
using Elvetia.NORVATEC.Framework.TracciatoVersamento;
using System.Net.Sockets;
using Elvetia.NORVATEC.BusinessLogic;
using SyncClient;
using Elvetia.NORVATEC.ThinChatClient;
using Elvetia.NORVATEC.Contract;
using Newtonsoft.Json;
using System.Runtime.Remoting.Contexts;
using DAO.PersonalDB;
using Eu.Teltaza.MilleCommons.Beans;
using Beans;
using DAO.KiloDB;
using DAO.Millewin;

namespace ChatClient.Forms
{
    internal partial class ChatRoomForm : Form, IChatRoomView
    {
        /// <summary>
        /// The order of steps matters. webProxy must exist before VerifyCloudCredentials,
        /// FetchCloudTokensForAssociates and the sync calls, because they all pass it on. For
        /// non-SSO logins, accessToken and refreshToken are filled by the credential check, and the
        /// token fetch and IsCloudUsable then read them.
        /// </summary>
        private void InitializeSession()
        {
            /*INVIO TITOLARI ASSOCIATI PER CONTROLLI CLOUD PIU' ROBUSTI*/
            try
            {
                // The associated holders' codes are stored as JSON under the UTENTE_ASSOCIATI
                // session key. Any exception is ignored, so start-up continues without the entry.
                Utility.MW_SessionParams.Put(NorvatecUtil.Classes.Prop.UTENTE_ASSOCIATI, Newtonsoft.Json.JsonConvert.SerializeObject(norvatecFramework.DataManager.Base.User.TitolariAssociati));
            }
            catch (Exception) { }

            norvatecFramework.RetrievePrinterInfo();

            try
            {
                // substitutePrintersChecked is set before any work, so this printer step runs at
                // most once per form instance, even if it later fails inside the outer try.
                if (accessLevel == ProductModel.RemotePrinto && !substitutePrintersChecked)
                {
                    substitutePrintersChecked = true;

                    MilleBridge.Adapter.Interface.IUserAdapter<Beans.IUser> userAdapter = new MilleBridge.Adapter.UserAdapter(Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.CloneToDbConnectionParams());

                    // ToList makes a separate list, so the removals below leave the user's own
                    // TitolariAssociati untouched.
                    List<string> titolariAssociati = norvatecFramework.DataManager.Base.User.TitolariAssociati.ToList();

                    if (titolariAssociati.Count > 0)
                    {
                        // If the current user already saved a choice of inherited printers, reuse
                        // it and skip the selection dialog. FindAll and FirstOrDefault both
                        // use IsCurrentUserSetting, so both select the same entry.
                        if (Elvetia.NORVATEC.Contract.GlobalsNorvatec.PrinterSettings.UserSelectedPrinters.FindAll(IsCurrentUserSetting).Count > 0 && !string.IsNullOrEmpty(Elvetia.NORVATEC.Contract.GlobalsNorvatec.PrinterSettings.UserSelectedPrinters.FirstOrDefault(IsCurrentUserSetting).InheritedUserSettings))
                        {
                            Elvetia.NORVATEC.Contract.GlobalsNorvatec.UserIdPrinterSettings = Elvetia.NORVATEC.Contract.GlobalsNorvatec.PrinterSettings.UserSelectedPrinters.FirstOrDefault(IsCurrentUserSetting).InheritedUserSettings;
                        }
                        else
                        {
                            // The loop walks backwards so that RemoveAt(t) never shifts an index
                            // still to be visited. It keeps only holders whose IdMw id has at
                            // least one saved printer entry. For example, with [A,B,C] where only
                            // B has entries, t=2 removes C, t=1 keeps B and t=0 removes A, leaving
                            // [B].
                            for (int t = titolariAssociati.Count - 1; t >= 0; t--)
                            {
                                // The holder is looked up by the fiscal code in the list. An
                                // exception here reaches the outer catch and abandons the whole
                                // printer step.
                                IUser associateUser = userAdapter.GetUserFromCF(titolariAssociati[t]);
                                if (Elvetia.NORVATEC.Contract.GlobalsNorvatec.PrinterSettings.UserSelectedPrinters.FindAll(x => x.UserId == associateUser.IdMw.IdStr).Count == 0)
                                {
                                    try { titolariAssociati.RemoveAt(t); } catch (Exception) { }
                                }
                            }

                            // The current user's own fiscal code is dropped so that the dialog
                            // never offers the user their own printers as a substitute.
                            if (titolariAssociati.Contains(norvatecFramework.DataManager.Base.User.CodiceFiscale))
                            {
                                titolariAssociati.Remove(norvatecFramework.DataManager.Base.User.CodiceFiscale);
                            }

                            if (titolariAssociati.Count > 0) //se titolari hanno stampe su remoto configurate
                            {
                                // The dialog receives the remaining holders, a fresh
                                // connection-parameter clone and the user's fiscal code. The using
                                // block disposes it after ShowDialog returns.
                                using (Elvetia.NORVATEC.Framework.forms.frmStampantiSostituti frmSostituto = new Elvetia.NORVATEC.Framework.forms.frmStampantiSostituti(titolariAssociati, Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.CloneToDbConnectionParams(), norvatecFramework.DataManager.Base.User.CodiceFiscale))
                                {
                                    frmSostituto.ShowDialog();

                                    // A null or empty selection leaves the printer settings and
                                    // the file unchanged.
                                    if (!string.IsNullOrEmpty(frmSostituto.selectedUserIdPrinters))
                                    {
                                        NorvatecUserPrinterSettings currentUserSetting = Elvetia.NORVATEC.Contract.GlobalsNorvatec.PrinterSettings.UserSelectedPrinters.FirstOrDefault(IsCurrentUserSetting);
                                        // If the user has no entry yet, one keyed by their IdMw id
                                        // is added. The assignment inside Add makes
                                        // currentUserSetting point at the added object, so the
                                        // next line fills that object.
                                        if (currentUserSetting == null)
                                            Elvetia.NORVATEC.Contract.GlobalsNorvatec.PrinterSettings.UserSelectedPrinters.Add(currentUserSetting = new NorvatecUserPrinterSettings { UserId = norvatecFramework.DataManager.Base.User.IdMw.IdStr });
                                        currentUserSetting.InheritedUserSettings = frmSostituto.selectedUserIdPrinters;
                                        // The choice is written back to the settings file. On the
                                        // next start, the reuse branch above finds it and no
                                        // dialog is shown.
                                        Elvetia.NORVATEC.Contract.GlobalsNorvatec.PrinterSettings.SaveXml(Elvetia.NORVATEC.Contract.GlobalsNorvatec.PrinterSettings.FileName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            // CreateWebProxy returns null when the proxy option is off. The same reference is
            // handed to the room model and every later cloud call.
            webProxy = CreateWebProxy();
            roomModel.ClxwJqErVB(webProxy);

            isLoading = true;

            // SSO logins skip the check, so accessToken and refreshToken are not set here for
            // them. The SSO branches elsewhere use the fiscal code instead.
            if (!isSsoLogin)
            {
                VerifyCloudCredentials();
            }

            LoadLicenseSettings();

            // The version check runs unless the option equals "false" in any letter case. For
            // example, an empty value or "true" runs the check, while "False" skips it.
            string medicoInGestione = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", NorvatecUtil.Classes.Prop.MIGRAZIONE_MEDICO);

            if (string.IsNullOrEmpty(medicoInGestione) || medicoInGestione.ToLower() != "false")
            {
                CheckClientVersion();
            }

            if (cloudSyncEnabled)
            {
                // Tokens are fetched before sync starts, because the sync paths read them from the
                // session keys this fills.
                FetchCloudTokensForAssociates();
            }

            // Non-RemotePrinto users always start sync. The scheduled sync runs only when
            // IsCloudUsable accepts the current login and tokens.
            if (accessLevel != ProductModel.RemotePrinto)
            {
                StartCloudSync();

                if (SyncTokenJWT.IsCloudUsable(isSsoLogin, norvatecFramework.DataManager.Base.User.CodiceFiscale, accessToken, refreshToken))
                {
                    RunScheduledSync();
                }
            }
            else
            {
                bool curCloudEnabled = false;

                // For RemotePrinto, sync needs three things: cloud sync on, IsSyncEnabled true,
                // and FileCCD.dll in the startup folder. Otherwise the fallback checks whether the
                // active projects include the DOTTORE module number as text.
                if (cloudSyncEnabled && IsSyncEnabled() && File.Exists(Path.Combine(Application.StartupPath, "FileCCD.dll")))
                {
                    curCloudEnabled = true;
                }
                else
                    curCloudEnabled = this.GetActiveProjects().Contains(((int)ModuliGestionali.DOTTORE).ToString());

                if (curCloudEnabled)
                    StartCloudSync(); // if it is Dottore then sync cloud!
            }


            // Loading is cleared before the prescription form opens and start-up completes.
            isLoading = false;

            OpenPrescriptionForm();

            CompleteStartup();
        }

        /// <summary>
        /// The associates' codes are joined with a trailing ';', for example A and B give "A;B;",
        /// and no associates give "". The joined string is passed to GetListaProgettiAttivi.
        /// </summary>
        private List<string> GetActiveProjects()
        {
            string listaDottori = "";
            foreach (string titolareAssociato in norvatecFramework.DataManager.Base.User.TitolariAssociati)
            {
                listaDottori += titolareAssociato + ";";
            }
            return norvatecFramework.DataManager.Base.GetListaProgettiAttivi(listaDottori);
        }

        /// <summary>
        /// The global SINCRONIZZAZIONE_ENABLED property is parsed as a default. That default and
        /// the user's id go to dao.IsSyncEnabled, whose answer is returned.
        /// </summary>
        private bool IsSyncEnabled()
        {
            using (MilleBridge.MilleDbStorage dao = new MilleBridge.MilleDbStorage(dbConnectionParams))
            {
                bool isEnabled;
                // Boolean.TryParse accepts only "true" or "false", ignoring case and surrounding
                // spaces. A missing or other value, such as "1", falls back to false.
                if (!Boolean.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", Prop.SINCRONIZZAZIONE_ENABLED), out isEnabled))
                {
                    isEnabled = false;
                }
                return dao.IsSyncEnabled(norvatecFramework.DataManager.Base.User.IdMw.IdStr, isEnabled);
            }
        }

        /// <summary>
        /// This method returns false in every case.
        /// </summary>
        private bool IsSyncDisabledByPolicy()
        {
            return false;
        }

        private void OnLoadCompleted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The arguments are copied into a context object. BeginInvoke queues RunSendPrescriptions
        /// on the form's UI thread and returns at once. Queuing requires the form's window handle
        /// to exist.
        /// </summary>
        public void OnSendPrescriptionToCloud(Beans.IdMwUser user, string rrsnetUsername, string fiscalCode, PrescriptionStatus status)
        {
            PrescriptionSendContext context = new PrescriptionSendContext();
            context.owner = this;
            context.user = user;
            context.rrsnetUsername = rrsnetUsername;
            context.fiscalCode = fiscalCode;
            context.status = status;
            this.BeginInvoke(new MethodInvoker(context.RunSendPrescriptions));
        }

        /// <summary>
        /// This runs synchronously on the caller's thread. Any exception is logged by message only
        /// and an empty string is returned, the same value as an empty result.
        /// </summary>
        public string OnGetPrescriptionFromCloud(Beans.IdMwUser user, string rrsnetUsername, string fiscalCode, PrescriptionStatus status)
        {
            string ret = string.Empty;
            try
            {
                ret = FetchPrescriptionFromCloud(user, rrsnetUsername, fiscalCode, status);
            }
            catch (Exception ex)
            {
                ChatRoomForm.logger.Error(ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Like the send path, this queues RunPullPrescriptions on the UI thread and returns before
        /// the pull runs.
        /// </summary>
        public void OnRetreivePrescriptionFromCloud(Beans.IdMwUser user, string rrsnetUsername, string fiscalCode, PrescriptionStatus status)
        {
            PrescriptionRetrieveContext context = new PrescriptionRetrieveContext();
            context.owner = this;
            context.user = user;
            context.rrsnetUsername = rrsnetUsername;
            context.fiscalCode = fiscalCode;
            context.status = status;
            this.BeginInvoke(new MethodInvoker(context.RunPullPrescriptions));
        }

        /// <summary>
        /// Exceptions are logged by message and turn into an empty string, so callers cannot tell a
        /// failure from an empty answer.
        /// </summary>
        public string OnCountPrescriptionExFromCloud(Beans.IdMwUser user, string rrsnetUsername, string fiscalCode, List<PrescriptionStatus> statuses)
        {
            string ret = string.Empty;
            try
            {
                ret = MultiCountPrescriptionsFromCloud(user, rrsnetUsername, fiscalCode, statuses);
            }
            catch (Exception ex)
            {
                ChatRoomForm.logger.Error(ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// The prefix is chosen by useSsl, then serviceHost is appended. The separator and
        /// servicePath are added only when servicePath is non-empty, so an empty path yields the
        /// prefix plus the host.
        /// </summary>
        private string BuildServiceUrl()
        {
            string url = useSsl ? StringDecoder.DecodedStrings.FmbayXZBhO(1982) : StringDecoder.DecodedStrings.FmbayXZBhO(1964);
            url += serviceHost;
            if (!string.IsNullOrEmpty(servicePath))
            {
                url += StringDecoder.DecodedStrings.FmbayXZBhO(2002);
                url += servicePath;
            }
            return url;
        }

        /// <summary>
        /// This returns 0 without calling the cloud when IsCloudUsable rejects the login. A
        /// SyncCloud is built here only when the caller passes none. Either way, BASE_URL and
        /// DBCP_POSTGRESQL are overwritten before counting.
        /// </summary>
        private int CountPrescriptionsInCloud(Beans.IdMwUser user, string rrsnetUsername, string fiscalCode, PrescriptionStatus status, SyncCloud syncCloud)
        {
            int ret = 0;

            if (!SyncTokenJWT.IsCloudUsable(isSsoLogin, fiscalCode, accessToken, refreshToken)) return ret;

            if (syncCloud == null)
            {
                string tokenCloud;
                string syncMLToken;

                // With SSO, the fiscal code serves as the sync token and the cloud token comes
                // from the SSO session helper. Otherwise the JWT is verified or renewed first,
                // then both tokens are read from the per-user session keys that
                // FetchCloudTokensForAssociates writes.
                if (isSsoLogin)
                {
                    syncMLToken = fiscalCode;
                    tokenCloud = Utility.MW_SessionParams.GetSyncMLTokenSSO(false, syncMLToken);
                }
                else
                {
                    SyncUtils.VerifyAndRenewTokenJWT(user.IdStr, MW_SessionParams.Get(NorvatecUtil.Classes.Prop.CLOUD_USER_ATTIVO + user.IdStr), accessToken, refreshToken, this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, dbConnectionParams, webProxy);
                    tokenCloud = MW_SessionParams.Get(NorvatecUtil.Classes.Prop.TOKEN_CLOUD_DOTTORE + user.IdStr);
                    syncMLToken = MW_SessionParams.Get(NorvatecUtil.Classes.Prop.CLOUD_USER_ATTIVO + user.IdStr);
                }

                syncCloud = new SyncCloud(dbConnectionParams, tokenCloud, accessToken, refreshToken, syncMLToken, webProxy);
            }

            syncCloud.BASE_URL = BuildServiceUrl();
            syncCloud.DBCP_POSTGRESQL = dbConnectionParams;

            ret = syncCloud.CountPrescriptionFromCloud(user.IdStr, rrsnetUsername, fiscalCode, (int)status);

            return ret;
        }

        /// <summary>
        /// Unlike CountPrescriptionsInCloud, this performs no IsCloudUsable check and always builds
        /// its own SyncCloud.
        /// </summary>
        private string MultiCountPrescriptionsFromCloud(Beans.IdMwUser user, string rrsnetUsername, string fiscalCode, List<PrescriptionStatus> statuses)
        {
            string ret = string.Empty;

            string tokenCloud;
            string syncMLToken;

            if (isSsoLogin)
            {
                syncMLToken = fiscalCode;
                tokenCloud = Utility.MW_SessionParams.GetSyncMLTokenSSO(false, syncMLToken);
            }
            else
            {
                SyncUtils.VerifyAndRenewTokenJWT(user.IdStr, MW_SessionParams.Get(NorvatecUtil.Classes.Prop.CLOUD_USER_ATTIVO + user.IdStr), accessToken, refreshToken, this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, this.dbConnectionParams, webProxy);
                tokenCloud = MW_SessionParams.Get(NorvatecUtil.Classes.Prop.TOKEN_CLOUD_DOTTORE + user.IdStr);
                syncMLToken = MW_SessionParams.Get(NorvatecUtil.Classes.Prop.CLOUD_USER_ATTIVO + user.IdStr);
            }

            // The using block disposes the SyncCloud once the count returns or throws.
            using (SyncCloud syncCloud = new SyncCloud(dbConnectionParams, tokenCloud, accessToken, refreshToken, syncMLToken, webProxy))
            {
                syncCloud.BASE_URL = BuildServiceUrl();
                syncCloud.DBCP_POSTGRESQL = dbConnectionParams;
                syncCloud.webproxy = webProxy;
                string tipiPrescrizione = string.Empty;
                // The statuses are joined as their numeric values separated by ';'. For example,
                // values 1 and 3 give "1;3", and an empty list gives "".
                foreach (var item in statuses)
                {
                    int itemVal = (int)item;
                    tipiPrescrizione += itemVal.ToString();
                    tipiPrescrizione += ";";
                }
                if (tipiPrescrizione.Length > 0)
                {
                    // This removes the trailing ';' left by the loop. The length guard keeps an
                    // empty list from calling Substring with a negative length.
                    tipiPrescrizione = tipiPrescrizione.Substring(0, tipiPrescrizione.Length - 1);
                }
                ret = syncCloud.MultiCountPrescriptionFromCloud(user.IdStr, rrsnetUsername, fiscalCode, tipiPrescrizione);
            }

            return ret;
        }

        /// <summary>
        /// The list holds pairs of user id and login value: the fiscal code under SSO, otherwise
        /// the stored username in accessToken.
        /// </summary>
        private void FetchCloudTokensForAssociates()
        {
            List<KeyValuePair<string, string>> associated = new List<KeyValuePair<string, string>>();

            // A MEDICO user gets a single pair for themself. Any other user type gets the pairs
            // SyncUtils returns for the associated holders.
            if (this.norvatecFramework.DataManager.Base.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.MEDICO)
            {
                associated.Add(new KeyValuePair<string, string>(this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, (isSsoLogin) ? ((Beans.INorvatecUser)this.norvatecFramework.DataManager.Base.User).CodiceFiscale : (accessToken)));
            }
            else
                associated = SyncUtils.AssociatedWithCloudEnabled(this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, this.norvatecFramework.DataManager.Base.User.TitolariAssociati, Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.CloneToDbConnectionParams(), isSsoLogin);

            Sync sync = new Sync();
            sync.webproxy = webProxy;

            foreach (KeyValuePair<string, string> userToGetToken in associated)
            {
                try
                {
                    // Under SSO the token is requested for every pair on each call. Otherwise a
                    // token is fetched only when the session has none stored for that user id. In
                    // that case both the token and the login value are stored under per-user keys.
                    if (isSsoLogin) // recupero sempre il cloudtoken in SSO
                    {
                        Utility.MW_SessionParams.GetSyncMLTokenSSO(false, userToGetToken.Value);
                    }
                    else if (string.IsNullOrWhiteSpace(MW_SessionParams.Get(NorvatecUtil.Classes.Prop.TOKEN_CLOUD_DOTTORE + userToGetToken.Key)))
                    {
                        string tokenCloud = sync.GetTokenJWT(userToGetToken.Value, accessToken, refreshToken);
                        MW_SessionParams.Put(NorvatecUtil.Classes.Prop.TOKEN_CLOUD_DOTTORE + userToGetToken.Key, tokenCloud);
                        MW_SessionParams.Put(NorvatecUtil.Classes.Prop.CLOUD_USER_ATTIVO + userToGetToken.Key, userToGetToken.Value);
                    }
                }
                catch (Exception ex) { ChatRoomForm.logger.Error("Errore acquisizione token cloud dottore" + userToGetToken.Value + ((isSsoLogin) ? string.Empty : " , user: " + accessToken)); ChatRoomForm.logger.Error(ex); }
            }
        }

        /// <summary>
        /// This returns true only if the remote check accepts the stored or newly entered
        /// credentials, or if, after a web error, the user enters a non-empty password. It returns
        /// false when the cloud is off for this user.
        /// </summary>
        private bool VerifyCloudCredentials()
        {
            bool ret = false;
            bool cloudEnabled = DAO.Millewin.CloudUtility.ReadCloudEnabled();
            using (MilleBridge.MilleDbStorage dao = new MilleBridge.MilleDbStorage(dbConnectionParams))
            {
                // The config flag serves as the default, and dao.IsCloudEnabled gives the final
                // per-user answer.
                cloudEnabled = dao.IsCloudEnabled(this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, cloudEnabled);
            }
            if (cloudEnabled)
            {
                string user = string.Empty;
                string pass = string.Empty;

                using (MilleBridge.MilleDbStorage dao = new MilleBridge.MilleDbStorage(Elvetia.NORVATEC.Contract.GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                {
                    dao.GetCredenzialiRRSNet(this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, ref user, ref pass);
                }
                // The user is prompted only when a username exists but the password is empty. If
                // both are empty, nothing further happens and false is returned.
                if (!string.IsNullOrEmpty(user) && string.IsNullOrEmpty(pass))
                {
                    if (Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("E' abilitata la sincronizzazione con MilleWinCloud ma le credenziali sembrano mancanti!\r\nIl sistema dispone dei seguenti dati:\r\nUsername: " + user + "\r\nPassword: <non configurata>\r\n\r\nSi desidera configurare username e password?", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        Elvetia.NORVATEC.ThinChatClient.frmCloudConfig frmCloudConfig = new Elvetia.NORVATEC.ThinChatClient.frmCloudConfig(((Elvetia.NORVATEC.Framework.Core)this.norvatecFramework).DataManager.Base, webProxy, dbConnectionParams, false, true);
                        frmCloudConfig.ShowDialog();
                        // Whatever the dialog returns replaces both values, including empty ones.
                        // Empty values make the next check skip verification.
                        user = frmCloudConfig.UsernameRRS;
                        pass = frmCloudConfig.PasswordRRS;
                    }
                }
                if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(pass))
                {
                    Sync syncUser = new SyncClient.Sync();
                    try
                    {
                        string syncUserName = user;

                        // For a DISTRETTUALE user with associates, the first associate's option is
                        // split on '|'. Exactly two parts replace the sync user name with the
                        // first part. For example, "x|y" gives "x", while "x" or "|y" leave one
                        // part and keep the original username.
                        if (this.norvatecFramework.DataManager.Base.User.Tipo == TipoUtente.DISTRETTUALE
                            && this.norvatecFramework.DataManager.Base.User.TitolariAssociati.Count > 0)
                        {
                            string[] strsplit = this.norvatecFramework.DataManager.Base.GetOpzionePerAssociante(this.norvatecFramework.DataManager.Base.User.TitolariAssociati[0], Prop.OPZ_DIP_SYNC_USER)
                                                                  .Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            if (strsplit.Length == 2)
                            {
                                syncUserName = strsplit[0];
                            }
                        }

                        ret = syncUser.VerificaCredenziali(user, pass, syncUserName, out int priorita, webProxy);
                        if (ret)
                        {
                            // Any priorita of 0 or more triggers the privilege prompt. A value
                            // below 15 adds the limited-features warning, and 0 replaces the whole
                            // message. For example, 7 gives the base text plus the warning, and 20
                            // gives the base text only.
                            if (priorita >= 0)
                            {
                                string messaggio = "E' abilitata la sincronizzazione con MilleWinCloud ma le credenziali applicative non risultano col massimo livello di privilegio.\r\nIl sistema dispone dell'username '" + priorita + "'" + ((priorita < 15) ? ". Le funzionalit&#224; di MilleWinCloud potrebbero essere limitate!" : "") + "\r\nSi desidera utilizzare username e password con privilegi MilleWinCloud?";
                                if (priorita == 0)
                                {
                                    messaggio = "Le credenziali applicative non risultano col massimo livello di privilegio (" + priorita + ")" + "\r\nA seguito della modifica alle credenziali del cloud, queste sono diventate di nuovo non valide." + "\r\nDigitare le corrette credenziali (viene inserito il prefisso" + "\r\ndelle credenziali applicative). Operazione non necessaria nel caso in cui sia attivato il Single Sign-On su Clinic.";
                                }
                                if (Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(messaggio, "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    Elvetia.NORVATEC.ThinChatClient.frmCloudConfig frmCloudConfig = new Elvetia.NORVATEC.ThinChatClient.frmCloudConfig(((Elvetia.NORVATEC.Framework.Core)this.norvatecFramework).DataManager.Base, webProxy, dbConnectionParams, true);
                                    frmCloudConfig.ShowDialog();
                                    user = frmCloudConfig.UsernameRRS;
                                    pass = frmCloudConfig.PasswordRRS;
                                }
                            }
                            // Values entered in the privilege dialog are stored without a second
                            // verification. The username goes into accessToken and the password
                            // into refreshToken, and later token calls read them from there.
                            this.refreshToken = pass;
                            this.accessToken = user;
                        }
                        else
                        {
                            // A failed check shows the stored username and leaves ret false.
                            Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Il sistema dispone dei seguenti dati:\r\nUsername: " + user + "\r\nPassword: <non configurata>", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are classified by a case-insensitive substring of the exception
                        // message, not by exception type.
                        bool catchedWebException = ex.Message.ToLower().Contains("webexception");
                        bool catchedSoapException = ex.Message.ToLower().Contains("soapexception");

                        string sshowmessage = "Si è verificato un errore di accesso ai dati relativi a MilleWinCloud.\r\n" + Environment.NewLine + Environment.NewLine;

                        sshowmessage = sshowmessage + ex.Message.Replace("System.Web.Services.Protocols.", string.Empty) + Environment.NewLine + Environment.NewLine;

                        if (catchedWebException)
                        {
                            sshowmessage += "L'errore non dipende da una configurazione non corretta." + Environment.NewLine + "Si desidera configurare username e password corretti?";
                        }
                        else if (catchedSoapException)
                        {
                            sshowmessage = sshowmessage + "Verificare che le credenziali siano corrette:" + Environment.NewLine + user + Environment.NewLine;
                        }
                        else
                        {
                            sshowmessage = sshowmessage + "Verificare che le credenziali siano corrette e che i MilleBridge siano aggiornati.";
                        }

                        // Only web errors offer a Yes/No choice. Other errors show an OK box, and
                        // the icon value 0 means no icon.
                        DialogResult diagRes = Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(sshowmessage, "Cloud non disponibile", catchedWebException ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, catchedWebException ? MessageBoxIcon.Warning : 0,
                            catchedWebException ? "Si" : string.Empty, catchedWebException ? "No" : string.Empty);
                        if (catchedWebException && diagRes == DialogResult.Yes)
                        {
                            Elvetia.NORVATEC.ThinChatClient.frmCloudConfig frmCloudConfig = new Elvetia.NORVATEC.ThinChatClient.frmCloudConfig(((Elvetia.NORVATEC.Framework.Core)this.norvatecFramework).DataManager.Base, webProxy, dbConnectionParams, false, true);
                            frmCloudConfig.ShowDialog();
                            this.accessToken = frmCloudConfig.UsernameRRS;
                            this.refreshToken = frmCloudConfig.PasswordRRS;

                            // Entering a non-empty password after a web error counts as success
                            // even though it was not verified.
                            if (!string.IsNullOrEmpty(refreshToken))
                            {
                                ret = true;
                            }
                        }

                        // The stored password is cleared and the username kept after a SOAP error,
                        // or after a web error not resolved by a new password. The next start then
                        // takes the missing-password prompt path.
                        if ((catchedWebException && !ret) || catchedSoapException)
                        {
                            using (MilleBridge.MilleDbStorage dao = new MilleBridge.MilleDbStorage(dbConnectionParams))
                            {
                                dao.SetCredenzialiRRSNet(this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, user, "");
                            }
                        }

                        ChatRoomForm.logger.Error("GestioneAccesso. frmMenu_Load", ex);
                    }
                }
            }
            return ret; // esiste l'utenza sul cloud
        }

        /// <summary>
        /// This returns null unless the NET_PROXY_ENABLED option is exactly "True", since the
        /// string comparison is case-sensitive.
        /// </summary>
        private WebProxy CreateWebProxy()
        {
            WebProxy ret = null;

            if (this.norvatecFramework.DataManager.Base.GetOpzione(Beans.TipoOpzione.NET_PROXY_ENABLED, Prop.NET_PROXY_ENABLED) == "True")
            {
                #region proxy

                string proxy = this.norvatecFramework.DataManager.Base.GetOpzione(Beans.TipoOpzione.NET_PROXY_ENABLED, Prop.NET_PROXY);
                string psw = this.norvatecFramework.DataManager.Base.GetOpzione(Beans.TipoOpzione.NET_PROXY_ENABLED, Prop.NET_PROXY_PASSWORD);
                string user = this.norvatecFramework.DataManager.Base.GetOpzione(Beans.TipoOpzione.NET_PROXY_ENABLED, Prop.NET_PROXY_USERNAME);

                // The true argument makes local addresses bypass the proxy.
                ret = new WebProxy(proxy, true);

                // Explicit credentials are set only when both username and password are non-empty.
                // Otherwise the process's default credentials are used.
                if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(psw))
                {
                    ret.Credentials = new NetworkCredential(user, psw);
                }
                else
                {
                    ret.UseDefaultCredentials = true;
                }
                #endregion
            }
            return ret;
        }
    }
}
