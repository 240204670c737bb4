/*
 * Sends the current user's queued prescriptions to a remote prescription service and writes each
 * outcome back into the queue. DoWork first compares the stored LockService setting with the
 * credential lock state and stops early while the service is locked. Otherwise it reads pending
 * entries, picks the credentials to use, builds any missing payload and passes each entry to
 * bDispachPrescription. That method sends the entry, stores status S, E or W and, on credential or
 * certificate errors, locks both the setting and the credentials so later cycles stop early.
 * CleanupData purges old entries, and Stop may offer a results viewer.
 */
using Beans;
using Beans.Commons;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using LACN;
using MilleBridge.Queue;
using Elvetia.Millewin.Contract;
using Elvetia.Queue.Consumer;
using Elvetia.Security.SmartcardLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Utility;
using CredenzialiManager = DAO.CredenzialiManager;
using Utils = Elvetia.Millewin.Contract.Utils;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;

namespace Plugin_ePrescription
{
    public class Plugin : MainQueuePlugin
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Plugin));

        /// <summary>
        /// Time of the last "service blocked" notice, used to limit that notice to once every 10
        /// minutes. It starts as DateTime.MinValue, so the first locked cycle notifies at once
        /// unless InitializeEnviroment has already set it.
        /// </summary>
        DateTime _NotificationTime;
        Dictionary<string, User> professionisti = new Dictionary<string, User>();
        private const string PROVIDER_NAME = "System.Data.SQLite";
        private bool _trace_response_history;
        private const int _short_interval = 30000;
        /// <summary>
        /// Set by CheckLicense from the profile; when false, EnableService does nothing and Stop
        /// skips its prompt.
        /// </summary>
        private bool _enabled;
        private IPluginHost myHost;
        /// <summary>
        /// Smartcard manager and authentication certificate, created on first use in ManageCNS and
        /// then kept for the life of the plugin, so the certificate is looked up only once.
        /// </summary>
        private SmartcardManager scm;
        private X509Certificate2 authCert;
        private string _pinSmartCard;

        /// <summary>
        /// Shown through the host by InitializeEnviroment when the service starts already locked.
        /// </summary>
        private string MSG_SERV_CRED_NOT_VALID = "Problemi con il certificato SOGEI o con le credenziali." + Environment.NewLine + "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";

        public static string LICENSE_NAME = "integrazione_sogei";
        public static string LICENSE_NAME_ONLY_MELSARIX = "integrazione_sogei_melsarix";

        public override System.Windows.Forms.UserControl MainInterface
        {
            get { return _mainInterface; }
        }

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
        /// Fills the plugin metadata from the assembly attributes and creates the ctrlMain panel,
        /// which later code casts _mainInterface to. If anything throws, only the stack trace is
        /// logged and _mainInterface may stay null.
        /// </summary>
        protected override void Init()
        {
            try
            {
                AssemblyInfoHelper ai = new AssemblyInfoHelper(typeof(Plugin));
                _name = ai.Title;
                _description = ai.Description;
                _author = ai.Company;
                _version = ai.AssemblyVersion;
                _mainInterface = new ctrlMain();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Check license: if not, the plugin is disabled and this main interface shows no service available
        /// </summary>
        protected override bool CheckLicense()
        {
            // The plugin counts as licensed when sending is available for the current profile.
            // Unlicensed, the panel turns gray; licensed, the host gets an
            // "ADD_PLUGIN_TO_LIST_FOR_CLOSE|name" message carrying this plugin's name.
            using (var profileManager = new ProfileManager(Globals.Millewin))
            {
                //stato del servizio soggei per la connessione al MELSARIX.
                _enabled = profileManager.IsSendToMelsarixAvailable;
            }
            if (!_enabled)
            {				
                ((ctrlMain)_mainInterface).SetStatus(Color.Gray);
            }
            else
            {
                OnSendMessage(new SendMessageArgs("ADD_PLUGIN_TO_LIST_FOR_CLOSE" + "|"+_name));
            };
            return _enabled;
        }

        public override void CheckDataOnDemand()
        {
            //Nothing to do
        }

        protected override void CleanupData()
        {
            _check_for_delete();
        }

        /// <summary>
        /// Deletes old entries in status R and then X, then every entry of the DEMAT project. Any
        /// failure is logged and not rethrown, so a failed cleanup does not stop the host's cycle.
        /// </summary>
        private void _check_for_delete()
        {
            using (QueueConsumerDao dao = new QueueConsumerDao(Connection))
            {
                try
                {
                    Logger.Debug("CANCELLO R");
                    dao.Delete("R", true, true, false, 7);

                    Logger.Debug("CANCELLO X");
                    dao.Delete("X", true, true, false, 7);

                    //Gestione demat
                    Logger.Debug("CANCELLO DEMAT");
                    dao.DeleteAllPrescriptionByProjectName("DEMAT");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.StackTrace);
                }
            };
        }


        /// <summary>
        /// Sends a message only when the stored LockService setting and the credential lock
        /// disagree: unlocked setting with locked credentials sends DISABLE_SERVICE, locked setting
        /// with unlocked credentials sends ENABLE_SERVICE. It never writes the setting itself;
        /// DoWork reads it again right after this call.
        /// </summary>
        private void VerificaCredenzialiLocked()
        {
            DAO.CredenzialiManager credManager = new CredenzialiManager(Globals.Millewin);
            if (!Plugin_ePrescription.Properties.Settings.Default.LockService)
            {
                if (credManager.CredenzialiTSLocked() == true)
                    this.OnSendMessage(new SendMessageArgs("DISABLE_SERVICE"));
            }
            else
            {
                if (credManager.CredenzialiTSLocked() == false)
                    this.OnSendMessage(new SendMessageArgs("ENABLE_SERVICE"));
            };
        }

        protected override void DoWork()
        {
            // Tracks whether the current entry was dispatched, for the progress notices sent in
            // close-after-dispatch mode.
            bool result = false;
            //Recupero variabile di ambiente per la chiusura dell'applicazione
            bool bcloseApplication = false;
            if (this.close_after_dispatching)
                bcloseApplication = true;

            //verifica le spedizioni da eseguire, stati R e X, servizio MELSARIX, non in attesa dello stampato [ Plugin in attesa, N Normale/E in Errore].
            try
            {
                VerificaCredenzialiLocked();

                // While locked, the notice repeats at most every 10 minutes. For example, with the
                // last notice at 10:00, a cycle at 10:07 stays silent and one at 10:11 notifies
                // again. The return skips the second try block, so the status color is left as it
                // was.
                if (Plugin_ePrescription.Properties.Settings.Default.LockService)
                {
                    if ((DateTime.Now - this._NotificationTime).TotalMinutes > 10)
                    {
                        _NotificationTime = DateTime.Now;
                        this.OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Info, "Queue Consumer", "Servizi di invio bloccati perchè le credenziali dell'utente non sono valide o scadute." + Environment.NewLine + "Controllare o rinnovare le stesse se scadute collegandosi al portale www.sistemats.it"));
                    }

                    // In close-after-dispatch mode the host is still asked to close, even though
                    // nothing was sent.
                    if (bcloseApplication)
                    {
                        this.OnSendMessage(new SendMessageArgs("CLOSE_APP" + "|" + _name));
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            ctrlMain cm = (ctrlMain)this._mainInterface;

            try
            {
                // The panel stays yellow while entries are processed; the finally block sets it
                // back to lime however the loop ends.
                cm.SetStatus(Color.Yellow);

                using (QueueConsumerDao dao = new QueueConsumerDao(Connection))
                {
                    // The empty app type is included as well as MELSARIX. Entries are taken in date_ins
                    // order, so the oldest prescription is sent first.
                    List<string> appTypes = new List<string> { "MELSARIX", "" };
                    // Only pending entries are read (status R or X, subtype N, E or D) and only
                    // those of the current user.
                    List<string> statuses = new List<string> { "R", "X" };
                    List<string> subtypes = new List<string> { "N", "E", "D" };
                    List<IdMwUser> userIds = new List<IdMwUser> { ((User)Globals.User).IdMw };
                    List<string> orderBys = new List<string> { "date_ins" };

                    List<QueueEntry> itemList = dao.Get(appTypes, subtypes, statuses, userIds, null, orderBys, null, null);

                    // iproc counts every entry visited, skipped ones included, and decides whether
                    // to pause; iproc_ok counts finished dispatch attempts for the progress
                    // notice.
                    int iproc = 0;
                    int iproc_ok = 0;
                    foreach (QueueEntry item in itemList)
                    {
                        result = false;
                        iproc++;

                        //verifica della presenza delle credenziali per l'invio
                        DAO.CredenzialiManager credManager = new CredenzialiManager(Globals.Millewin);
                        // The lock is checked again for each entry, so credentials locked by an
                        // earlier entry in the same run skip the remaining ones, each with its own
                        // notice.
                        if (credManager.CredenzialiTSLocked(Globals.Millewin))
                        {
                            OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Info, "Queue Consumer", "L'invio non sarà eseguito perchè le credenziali non sono valide o scadute." + Environment.NewLine + "Controllare o rinnovare le stesse se scadute collegandosi al portale www.sistemats.it"));
                            continue;
                        }
                        Dictionary<string, QueueParameter> parsed = item.DataSend.DecodeParameters();
                        User intestatario = (User)Globals.Millewin.User;
                        Credenziali Cred = new Credenziali();
                        Cred = credManager.GetCredenzialiLight(Globals.Millewin);
                        // When the user's own username, password or PIN is missing and the user is
                        // a secretary, the credentials of the professional whose fiscal code
                        // matches the patient's CFTitolare are used instead. That professional
                        // becomes intestatario, the user whose credentials are locked if dispatch
                        // reports a credential error.
                        if (string.IsNullOrEmpty(Cred.Username) || string.IsNullOrEmpty(Cred.Password) || string.IsNullOrEmpty(Cred.Pincode))
                        {
                            if (((User)Globals.User).Tipo == TipoUtente.Segretaria)
                            {
                                string id = parsed.GetParameter("IdAssistitoMw");
                                if (!string.IsNullOrEmpty(id))
                                {
                                    Paziente p = (Paziente)Globals.Millewin.GetPaziente(id);
                                    User u = Globals.Millewin.GetProfessionistaByCf(p.CFTitolare);
                                    if (credManager.CredenzialiTSLocked(u))
                                    {
                                        OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Info, "Queue Consumer", "L'invio non sarà eseguito perchè le credenziali dell'utente " + intestatario.Cognome + " " + intestatario.Nome + " non sono valide o scadute." + Environment.NewLine + "Controllare o rinnovare le stesse se scadute collegandosi al portale www.sistemats.it"));
                                        continue;
                                    }
                                    Cred = credManager.GetCredenzialiLight(Globals.Millewin, u);
                                    intestatario = u;
                                }
                            }
                        }

                        // A password of "cns_mode" in any letter case means smartcard
                        // authentication, so the completeness check is skipped; a null password is
                        // treated as empty here.
                        if ((Cred.Password ?? string.Empty).ToLower() != "cns_mode")
                        {
                            if (string.IsNullOrEmpty(Cred.Username) || string.IsNullOrEmpty(Cred.Password) || string.IsNullOrEmpty(Cred.Pincode))
                            {
                                string msg;
                                if (((User)Globals.User).Tipo == TipoUtente.Segretaria)
                                    msg = "Credenziali non valorizzate! in assenza di credenziali proprie sarà possibile utilizzare quelle del titolare!";
                                else
                                    msg = "Credenziali non valorizzate!";
                                OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Info, "Queue Consumer", msg));
                                continue;
                            }
                        }

                        // Entries without a payload are built here, once: the Update after this
                        // block stores the built Data, so later cycles reuse it.
                        if (string.IsNullOrEmpty(item.Data))
                        {
                            try
                            {
                                using (SendToMelsarixManager sendToMelsarix = new SendToMelsarixManager(Globals.Millewin))
                                {
                                    // Subtype D entries build a delete request from the Barcode
                                    // and ProtocolloSAC parameters. Users with the region code
                                    // checked here skip them, and an entry missing either value is
                                    // also skipped and left pending.
                                    if (item.Subtype == "D")
                                    {
                                        //sul demat non lavoro.
                                        if (((User)Globals.User).CodiceRegione.Equals("020"))
                                        {
                                            continue;
                                        }
                                        string barcode = string.Empty;
                                        string protocolloSAC = string.Empty;
                                        Dictionary<string, QueueParameter> parametriRichiesta = item.DataSend.DecodeParameters();
                                        QueueParameter paramBarcode = null;
                                        QueueParameter paramProtocolloSAC = null;
                                        parametriRichiesta.TryGetValue("Barcode", out paramBarcode);
                                        barcode = paramBarcode.Value;
                                        parametriRichiesta.TryGetValue("ProtocolloSAC", out paramProtocolloSAC);
                                        protocolloSAC = paramProtocolloSAC.Value;
                                        if (string.IsNullOrEmpty(barcode) || string.IsNullOrEmpty(protocolloSAC))
                                        {
                                            continue;
                                        }
                                        item.Data = sendToMelsarix.PrepareForSendDeleteToMelsarix(barcode, protocolloSAC, Cred.Pincode);
                                    }
                                    else
                                    {
                                        string certificateName = item.CertificateName;
                                        string prescriptionId = item.PrescriptionId;
                                        item.Data = sendToMelsarix.PrepareForSendToMelsarix(certificateName, prescriptionId, Cred.Pincode);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // When the payload cannot be built, the entry goes to status W
                                // with the error text as its response and is recorded in the
                                // history. Because only R and X entries are read, it is not picked
                                // up again.
                                Logger.Error(ex.Message);
                                item.Status = "W";
                                item.Response = ex.Message;
                                dao.Update(item);
                                dao.UpdateHistory(item);
                                OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Warning, "Queue Consumer", "Errore nella creazione della prescrizione MELSARIX\nContattare Contoso e segnalare il seguente problema\n[" + ex.Message + "]"));
                                continue;
                            }

                            //salvo il xml generato nel queue

                            dao.Update(item);
                        }

                        try
                        {
                            // A failed dispatch ends the whole run, unless the plugin is in
                            // close-after-dispatch mode; there the loop moves on to the next
                            // entry. Either way, the outer finally still restores the color.
                            bool dispatched = this.bDispachPrescription(item, Cred, intestatario);
                            if (!dispatched && !this.close_after_dispatching)
                                return;

                            result = dispatched;
                            // Pumps pending window messages so the UI stays responsive between
                            // sends.
                            Application.DoEvents();
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }
                        finally
                        {
                            // In close-after-dispatch mode each attempt reports progress, for
                            // example "Prescrizione 2 di 5". Skipped entries are not counted in
                            // iproc_ok, so the first number can stay below the total.
                            if (this.close_after_dispatching)
                            {
                                iproc_ok++;
                                if (result)
                                    this.OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Info, "Queue Consumer", "Prescrizione " + iproc_ok.ToString() + " di " + itemList.Count.ToString() + " - " + (item.Subtype == "D" ? "Cancellata" : "Inviata") + " inviata ma in attesa di verifica del MELSARIX."));
                                else
                                    this.OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Info, "Queue Consumer", "Tentativo di invio prescrizione " + iproc_ok.ToString() + " di " + itemList.Count.ToString() + " - " + (item.Subtype == "D" ? "Cancellazione fallita." : "Invio fallito.")));
                            }
                        }
                        // Waits two seconds between entries, pumping messages each second; there
                        // is no wait after the last entry.
                        if (iproc < itemList.Count)
                        {
                            for (int x = 0; x < 2; x++)
                            {
                                Thread.Sleep(1000);
                                Application.DoEvents();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Runs even after the early return on a failed dispatch, but bcloseApplication is
                // false on that path, so no close is requested there.
                cm.SetStatus(Color.Lime);
                if (bcloseApplication)
                {
                    this.OnSendMessage(new SendMessageArgs("CLOSE_APP" + "|" + _name));
                }
            }
        }

        /// <summary>
        /// Sends one entry and returns true only when its stored status ends up as S. Every outcome
        /// is reduced to a "CODE|text" string: OK sets S, KO_EMPTY sets W, anything else sets E.
        /// Exceptions other than ePrescriptionException return false and leave the entry's stored
        /// status untouched.
        /// </summary>
        private bool bDispachPrescription(QueueEntry Item, Credenziali cred, User intestatario)
        {
            string uniqueId = Item.CertificateName.esa2string();
            IdMwUser userIdMw = Item.UserIdMw;
            string pres_id = Item.PrescriptionId.esa2string();

            try
            {
                using (SendToMelsarixManager sendToMelsarix = new SendToMelsarixManager(Globals.Millewin))
                {
                    //Invio la prescrizione
                    string risposta = string.Empty;
                    try
                    {
                        Logger.Debug("CREDENZIALI PLUGIN:");
                        Logger.Debug(cred.Username);
                        // An empty payload produces a KO_EMPTY response locally and is never sent;
                        // it ends in status W.
                        if (string.IsNullOrEmpty(Item.Data))
                        {
                            risposta = "KO_EMPTY|Prescrizione non inviata. (Prescrizione vuota)";
                        }
                        else
                        {
                            // In smartcard mode, ManageCNS throws a plain Exception when the
                            // reader or card is missing. The ePrescriptionException handler does
                            // not catch it, so it reaches the outer catch and the method returns
                            // false.
                            if (cred.Password.ToLower() == "cns_mode")
                            {
                                /* ora controllo se la smartcard è inserita correttamente */
                                ManageCNS(Globals.Millewin.User.CodiceFiscale);
                            }

                            // A successful reply looks like "OK|12345": status S, with "12345"
                            // stored as the protocol.
                            risposta = sendToMelsarix.SendToMelsarixDirect(new ePrescription(uniqueId, Item.Data, pres_id, userIdMw), cred, authCert);
                        }
                    }
                    catch (ePrescriptionException ex)
                    {
                        // The exception message is expected in the same "CODE|text" form, and
                        // parti[1] is the text shown to the user. After this handler, risposta
                        // falls through to the status mapping below, which normally yields E.
                        risposta = ex.Message;
                        string[] parti = risposta.Split('|');
                        if (ex.ErrorType == ePrescriptionErrorType.InvalidCredentials
                            || ex.ErrorType == ePrescriptionErrorType.InvalidCert
                            || ex.ErrorType == ePrescriptionErrorType.InvalidCertPin)
                        {
                            //in caso di errore di credenziali errate o scadute o certificato si blocca il servizio
                            if (ex.ErrorType == ePrescriptionErrorType.InvalidCertPin)
                            {
                                // A rejected PIN also deletes the stored PIN, so it is not reused
                                // on the next attempt.
                                DAO.Millewin.EncryptedCredentialsWrapper.DeletePin("sogei", string.Empty, Globals.Millewin.User);
                            }
                            // Locks the service by setting, by host message and by credential lock
                            // for intestatario, so the next DoWork returns early.
                            EnableService(false);
                            myHost.Feedback(parti[1], this);
                            OnSendMessage(new SendMessageArgs("DISABLE_SERVICE"));

                            DAO.CredenzialiManager credManager = new CredenzialiManager(Globals.Millewin);
                            credManager.LockCredenzialiTS(intestatario);
                        }
                        else
                        {
                            OnNotify(new Elvetia.Queue.Consumer.NotifyArgs(NotifyType.Warning, "Invio Prescrizioni MELSARIX", parti[1]));
                        }
                    }

                    string[] posizioni = risposta.Split('|');

                    //Salvo lo stato della prescrizione
                    if (posizioni[0] == "OK")
                    {
                        Item.Status = "S";
                        Item.Response = "OK";
                        Item.Protocol = posizioni[1];
                        if (!this.close_after_dispatching)
                            this.OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Info, "Invio Prescrizioni MELSARIX", "Prescrizione " + (Item.Subtype == "D" ? "cancellata con successo." : "inviata ma in attesa di verifica del MELSARIX")));
                    }
                    else
                    {
                        if (posizioni[0] == "KO_EMPTY")
                        {
                            Item.Status = "W";
                            Item.Response = posizioni[1];
                        }
                        else
                        {
                            Item.Status = "E";
                            Item.Response = posizioni[1];
                            this.OnNotify(new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Warning, "Invio Prescrizioni MELSARIX", Item.Response));
                        }
                    }
                    // The send date is stamped for every outcome, then the entry and its history
                    // are written through a separate connection.
                    Item.DateSend = DateTime.Now;

                    //Update/UpdateHistory dello stato sulla queue
                    this.update_app_queue_info_prescription(Item);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
            return (Item.Status == "S");
        }

        /// <summary>
        /// The reader and card presence are checked on every call and throw with a user-facing
        /// message when either is missing. The certificate is chosen by the doctor's fiscal code
        /// only the first time and then reused.
        /// </summary>
        private void ManageCNS(string cfMedico)
        {
            if (scm == null)
            {
                scm = SmartcardManager.GetManager();
            }

            if (DAO.Millewin.CNS.LettoreSmartCardAssente(scm))
                throw new Exception("Lettore di Smart Card assente. Riconnetterlo e riavviare l'applicazione.");

            if (DAO.Millewin.CNS.SmartCardAssente(scm))
                throw new Exception("CNS assente o non inserita correttamente.");

            if (authCert == null)
            {
                string subjectName = string.Empty;
                authCert = DAO.Millewin.CNS.ImpostaCertificatoSogei(cfMedico, ref subjectName);
            }
        }

        /// <summary>
        /// Opens its own DAO connection, separate from the one DoWork holds during its loop.
        /// </summary>
        private void update_app_queue_info_prescription(QueueEntry Item)
        {
            using (QueueConsumerDao dao = new QueueConsumerDao(Connection))
            {
                dao.Update(Item);
                dao.UpdateHistory(Item);
            }
        }

        /// <summary>
        /// Does nothing when the plugin is unlicensed. Otherwise it stores LockService as the
        /// opposite of bEnable, saves it and refreshes the panel, which saves the setting again.
        /// </summary>
        public override void EnableService(bool bEnable)
        {
            if (!_enabled) return;
            Plugin_ePrescription.Properties.Settings.Default.LockService = !bEnable;
            Plugin_ePrescription.Properties.Settings.Default.Save();
            (_mainInterface as ctrlMain).RefreshControls();
        }

        protected override void UnInitializeEnviroment()
        {
        }

        /// <summary>
        /// When the service starts locked, the user is warned once. Setting _NotificationTime here
        /// delays the first DoWork notice by 10 minutes. The method always reports success.
        /// </summary>
        protected override bool InitializeEnviroment()
        {
            if (Plugin_ePrescription.Properties.Settings.Default.LockService)
            {
                _NotificationTime = DateTime.Now;
                myHost.Feedback(MSG_SERV_CRED_NOT_VALID, this);
            }

            return true;
        }

        /// <summary>
        /// Stop the plugin.
        /// </summary>
        public override void Stop()
        {
            // The prompt appears only when the plugin is licensed, the system option read here is
            // off and pending entries exist for today. Ticking the checkbox turns the option on,
            // suppressing later prompts. Yes launches the viewer executable from the startup
            // folder with the user's name and password as arguments. Launch errors are logged and
            // shown, and base.Stop runs in every case.
            if (_enabled)
            {
                var apriRiepilogo = Utils.StrToYesNo(Globals.Millewin.GetOpzione(TipoOpzione.SISTEMA, "opzioni\\sogei_AccediAlRiepilogo"), false);
                //verifica se ci siano delle prescrizioni inviate nella giornata odierna
                if (!apriRiepilogo && ExistTodayPrescription())
                {
                    bool chkValue;
                    DialogResult result = TopMostMessageBox.Show("Accedere alla funzione per la verifica dell'esito delle prescrizioni inviate?", "Attenzione",
                                                         MessageBoxButtons.YesNo, "Non visualizzare più questa richiesta." + Environment.NewLine +
                                                         "La funzione sarà riattivabile tramite il menù ACN -> Settings", false, out chkValue);
                    if (chkValue)
                        Globals.Millewin.SetOpzione(TipoOpzione.SISTEMA, "opzioni\\sogei_AccediAlRiepilogo", Utils.YesNoToStr(true));

                    if (result == DialogResult.Yes)
                    {
                        try
                        {
                            Process p = new Process()
                            {
                                StartInfo = new ProcessStartInfo
                                {
                                    UseShellExecute = true,
                                    WorkingDirectory = Application.StartupPath,
                                    //this codice regione: 020 Regione Lazio. senza codice regione non viene caricata la form del medico certificato.
                                    Arguments = ((User)Globals.User).Username + " " + ((User)Globals.User).Password + " 0200",
                                    WindowStyle = ProcessWindowStyle.Normal,
                                    FileName = Path.Combine(Application.StartupPath, "MilleACN_2.0.exe")
                                }
                            };
                            p.Start();
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            MessageBox.Show(ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }

            base.Stop();
        }

        /// <summary>
        /// Uses the same app types, statuses and user as DoWork, without a subtype filter, and
        /// limits the query to entries inserted today.
        /// </summary>
        private bool ExistTodayPrescription()
        {
            using (QueueConsumerDao dao = new QueueConsumerDao(Connection))
            {
                List<string> appTypes = new List<string> { "MELSARIX", "" };
                List<string> statuses = new List<string> { "R", "X" };
                List<IdMwUser> userIds = new List<IdMwUser> { ((User)Globals.User).IdMw };
                List<DateTime> dateIns = new List<DateTime> { DateTime.Now };

                List<QueueEntry> itemList = dao.Get(appTypes, null, statuses, userIds, null, null, dateIns, null);

                return itemList.Count > 0;
            }
        }
    }
}
