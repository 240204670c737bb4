/*
 * Takes pending queue entries for the current user, checks their parameters and sends a
 * patient-data extraction for the practitioner named in each entry to an SFTP server, then records
 * S, W or E on the entry. DoWork dispatches on the mode. One mode uploads the file named in the
 * parameters as it is; the other first builds a monthly JSON archive with DoEstraiDatiThalesNew.
 * doJob does the upload, computing credentials from fiscal code and user id when none are given,
 * and can retry once with the MD5EXT scheme. Per-user options keep the emission counter, last
 * extraction time and password scheme between runs.
 */
using Beans;
using Beans.Commons;
using CoreBusiness;
using CoreBusiness.rgregole;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using MilleBridge;
using MilleBridge.Queue;
using MilleBridge.DBModel;
using Elvetia.Queue.Consumer;
using mwJamSecurityV04;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Renci.SshNet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Utility;

namespace Plugin_Invio_DORDENEX
{
    /// <summary>
    /// Overrides the MainQueuePlugin hooks. A queue pass runs entirely inside DoWork, and the
    /// instance fields it changes there are tipoanonim and the status colour of the ctrlMain
    /// control created in Init.
    /// </summary>
    public class Plugin : MainQueuePlugin
    {
        // CONSTANTI
        const string MODO_TRANSITORIO = "TRANSITORIO_DORDENEX";
        /// <summary>
        /// Both mode values are compared with the "modo" parameter after ToUpper, so their casing
        /// in queue data does not matter. MODO_TRANSITORIO uploads the file named in Filenamepath
        /// unchanged, while MODO_SFTP builds a fresh archive before uploading it.
        /// </summary>
        const string MODO_SFTP = "SFTP";
        /// <summary>
        /// Name of the per-user option row holding the last emission counter. DoWork reads it, adds
        /// one, and writes the new value back only after upload and registry update succeeded, so a
        /// failed send reuses the same number on the next pass.
        /// </summary>
        const string PROGRESSIVO_EMISSIONE = "progressivo_emissione";
        /// <summary>
        /// Option row in which the SFTP mode stores the extraction start time, formatted yyyy-MM-dd
        /// HH:mm:ss, once the upload has gone through.
        /// </summary>
        const string THALES_DATA_ULTIMA_ESTRAZIONE ="thales_data_ultima_estrazione";

        /// <summary>
        /// Option row holding the password scheme for computed credentials. LeggiThalesModoPassword
        /// falls back to MD5 when the row is missing, and DoWork rewrites it when doJob had to
        /// switch schemes during a retry.
        /// </summary>
        const string THALES_MODO_PASSWORD = "thales_modo_password";
        /// <summary>
        /// Under MD5 the password is the lowercase hex MD5 of fiscal code followed by user id.
        /// MD5EXT, or any stored value other than MD5, makes calcolaCredenziali use
        /// calcolaCredenzialiMD5Ext instead.
        /// </summary>
        const string MODO_PASSWORD_MD5 = "MD5";
        const string MODO_PASSWORD_MD5EXT = "MD5EXT";

        private DateTime _NotificationTime;
        private bool _trace_response_history = false;

        private const int _short_interval = 30 * 1000;
        private bool _enabled = false;
        private DateTime _LoginTime;
        PassMaker pm = new PassMaker();
        private IPluginHost myHost;
        private Dictionary<string, Beans.User> professionisti = new Dictionary<string, Beans.User>();
        public override IPluginHost Host
        {
            get { return myHost; }
            set { myHost = value; }
        }
        
        /// <summary>
        /// Fills the display metadata from the assembly attributes and creates the ctrlMain control
        /// that DoWork later casts _mainInterface back to. An exception is logged and swallowed, so
        /// the plugin keeps whatever fields were assigned before the failure.
        /// </summary>
        protected override void Init()
        {
            _ = close_after_dispatching;
            try
            {
                // Title, description, company and version all come from attributes of the assembly
                // that contains Plugin, so changing them means changing the assembly attributes,
                // not this code.
                Utility.AssemblyInfoHelper helper = new Utility.AssemblyInfoHelper(typeof(Plugin));
                _name = helper.Title;
                _description = helper.Description;
                _author = helper.Company;
                _version = helper.AssemblyVersion;
                // DoWork casts _mainInterface to ctrlMain to set the status colour, so this must
                // stay a ctrlMain instance, or the cast in DoWork throws before any entry is
                // handled.
                _mainInterface = new Plugin_Invio_DORDENEX.ctrlMain();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        private static ILog Logger = LogManager.GetLogger(typeof(Plugin));
        // campi specifici per questo plugin nuovo
        public static string LICENSE_NAME = "thales";
        /// <summary>
        /// Replacement characters for calcolaCredenzialiMD5Ext, indexed by attempt number: attempt
        /// im uses index im, or im+1 when the character being replaced already equals it. im goes
        /// up to 30, so at least 32 characters are needed; the string has 36.
        /// </summary>
        private const string modificatori = "ABCDEFGHILMNOPQRSTUVZKJHWY0987654321";

        /// <summary>
        /// Set from the region settings at the start of every DoWork and passed by
        /// doEstraiDatiThales to CreaPazientiThalesOffuscati. It is an instance field so that
        /// method sees the value of the current pass without an extra parameter.
        /// </summary>
        string tipoanonim;
        /// <summary>
        /// Handles one pass over the queue: fetches the entries, validates their parameters one by
        /// one, dispatches on the mode and records the outcome on each entry. A missing required
        /// parameter marks the entry W, an exception during send or bookkeeping marks it E, and
        /// success marks it S. An exception raised outside the per-entry try ends the whole pass
        /// instead.
        /// </summary>
        protected override void DoWork()
        {
            // When close_after_dispatching is set, the finally block asks the host to close the
            // application after this pass. This matches the ADD_PLUGIN_TO_LIST_FOR_CLOSE
            // registration sent by InitializeEnviroment.
            bool workdone = false;
            if (close_after_dispatching)
                workdone = true;
            // These locals are declared outside the loop and overwritten for each entry. logdir
            // and nominativo are not checked, so they may hold null for an entry that lacks them.
            string codicefiscale = null;
            string server = null;
            // Fixed port text for every entry; doJob turns it back into an int with TryParse.
            string port = "22";
            string nomecompletofile = null;
            string logdir = null;
            string username = null;
            string password = null;
            string passtype = null;
            string nominativo = null;
            string dataestrazione = null;

            // Region setting that the older extraction passes on when it fills the patient-code
            // table; an empty or missing value becomes "1". In th_paz_fog, if its @tipo parameters
            // receive this value, "1" exports real patient codes for every patient not marked
            // refused.
            tipoanonim = (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "THALES_attiva_modalita_anonimizzata", "");
            if(String.IsNullOrEmpty(tipoanonim))
            {
                tipoanonim = "1";
            }
            Logger.Debug($" Dopo DoWork tipoanonim ={tipoanonim}" );
            // The cast happens before the try, so the finally block can reset the status colour
            // even when the loop throws.
            ctrlMain mm = ((ctrlMain)_mainInterface);
            try
            {
                // Yellow while the pass runs. The finally block sets Lime whether the pass
                // succeeded or threw.
                mm.SetStatus(Color.Yellow);
                {
                    // One dao serves the whole pass; every entry update below goes through it, and
                    // it is disposed when the loop ends.
                    using (QueueConsumerDao dao = new QueueConsumerDao(Connection))
                    {
                        List<string> codes = new List<string>();
                        codes.Add("THALES");

                        // The status list holds only "N". Every entry that this loop finishes
                        // handling is set to S, W or E.
                        List<string> stati = new List<string>();
                        stati.Add("N");

                        List<Beans.IdMwUser> ids_user = new List<Beans.IdMwUser>();
                        // Entries are requested for the user currently logged in, taken from the
                        // global user object. The practitioner whose data is sent is read
                        // separately from each entry's Userid parameter.
                        ids_user.Add(((Beans.User)Elvetia.Millewin.Contract.Globals.User).IdMw);

                        List<string> orderbys = new List<string>();
                        orderbys.Add("date_ins");

                        // The four lists built above are handed to dao.Get, and each returned
                        // entry is handled in turn. The inner try around the send keeps one
                        // failing entry from stopping the others; the parameter checks and the
                        // mode test sit outside that try.
                        foreach (var q_item in dao.Get(codes, stati, null, ids_user, null, orderbys, null, null))
                        {
                            // DataSend carries the encoded parameter list that every GetParameter
                            // call for this entry reads from.
                            var queue_parameters = QueueParameterExtensionMethods.DecodeParameters(q_item.DataSend);
                            // When GetIdMw gives null, the entry becomes W with the reason in
                            // Response, its history row is written, the user is warned and the
                            // loop moves on. The checks for CodiceFiscale, Server, Filenamepath
                            // and DataEstrazione below follow the same pattern and show the same
                            // warning text.
                            var idIntestatarioDaMw = Beans.IdMwUser.GetIdMw(QueueParameterExtensionMethods.GetParameter(queue_parameters, "Userid").Trim());
                            if (idIntestatarioDaMw == null)
                            {
                                Logger.Error("Userid Titolare dati invio non valorizzato nei parametri");
                                q_item.Status = "W";
                                q_item.Response = "Userid Titolare dati invio non valorizzato nei parametri";
                                dao.Update(q_item);
                                dao.UpdateHistory(q_item);
                                OnNotify(new NotifyArgs(NotifyType.WARNING, "Queue Consumer", "Errore nell invio Dati, Contattare Example Software e segnalare il seguente problema\n[Intestatario Invio non valorizzato nei parametri]"));
                                continue;
                            }
                            // The fiscal code drives credential computation, the registry entry
                            // and, in SFTP mode, the user lookup for the extraction.
                            codicefiscale = QueueParameterExtensionMethods.GetParameter(queue_parameters, "CodiceFiscale");

                            if (string.IsNullOrEmpty(codicefiscale))
                            {
                                Logger.Error("Codice Fiscale non valorizzato nei parametri");
                                q_item.Status = "W";
                                q_item.Response = "Codice Fiscale non valorizzato nei parametri";
                                dao.Update(q_item);
                                dao.UpdateHistory(q_item);
                                OnNotify(new NotifyArgs(NotifyType.WARNING, "Queue Consumer", "Errore nell invio Dati, Contattare Example Software e segnalare il seguente problema\n[Intestatario Invio non valorizzato nei parametri]"));
                                continue;
                            }
                            // Host name handed to SftpClient. No port is read from the parameters;
                            // the fixed "22" above is used.
                            server = QueueParameterExtensionMethods.GetParameter(queue_parameters, "Server");
                            if (string.IsNullOrEmpty(server))
                            {
                                Logger.Error("Server sftp non valorizzato nei parametri");
                                q_item.Status = "W";
                                q_item.Response = "Server sftp non valorizzato nei parametri";
                                dao.Update(q_item);
                                dao.UpdateHistory(q_item);
                                OnNotify(new NotifyArgs(NotifyType.WARNING, "Queue Consumer", "Errore nell invio Dati, Contattare Example Software e segnalare il seguente problema\n[Intestatario Invio non valorizzato nei parametri]"));
                                continue;
                            }
                            // In the transitory mode this is the path of the file to upload. In
                            // SFTP mode the same parameter holds a JSON object that is parsed
                            // further down.
                            nomecompletofile = QueueParameterExtensionMethods.GetParameter(queue_parameters, "Filenamepath");
                            if (string.IsNullOrEmpty(nomecompletofile))
                            {
                                Logger.Error("Nome completo file non valorizzato nei parametri");
                                q_item.Status = "W";
                                q_item.Response = "Nome completo file non valorizzato nei parametri";
                                dao.Update(q_item);
                                dao.UpdateHistory(q_item);
                                OnNotify(new NotifyArgs(NotifyType.WARNING, "Queue Consumer", "Errore nell invio Dati, Contattare Example Software e segnalare il seguente problema\n[Intestatario Invio non valorizzato nei parametri]"));
                                continue;
                            }
                            // Required in both modes, although only the SFTP path reads it, as the
                            // month the extraction starts from.
                            dataestrazione = QueueParameterExtensionMethods.GetParameter(queue_parameters, "DataEstrazione");
                            if (string.IsNullOrEmpty(dataestrazione))
                            {
                                Logger.Error("DataEstrazione non valorizzata nei parametri");
                                q_item.Status = "W";
                                q_item.Response = "DataEstrazione non valorizzata nei parametri";
                                dao.Update(q_item);
                                dao.UpdateHistory(q_item);
                                OnNotify(new NotifyArgs(NotifyType.WARNING, "Queue Consumer", "Errore nell invio Dati, Contattare Example Software e segnalare il seguente problema\n[Intestatario Invio non valorizzato nei parametri]"));
                                continue;
                            }
                            // controllo se si tratta di modalità transitoria o se ho password per la connessione su sftp
                            String modo = QueueParameterExtensionMethods.GetParameter(queue_parameters, "modo").ToUpper();
                            // ToUpper runs before this check, so matching ignores case. A value
                            // matching neither mode throws outside the per-entry try: the outer
                            // catch rethrows, the remaining entries wait for a later pass, and
                            // this entry keeps its status.
                            if (modo == null || !modo.Equals(MODO_TRANSITORIO) && !modo.Equals(MODO_SFTP))
                            {
                                throw new Exception("Modalità :" + modo + " non gestita ");
                            }
                            username = QueueParameterExtensionMethods.GetParameter(queue_parameters, "Username");
                            password = QueueParameterExtensionMethods.GetParameter(queue_parameters, "Password");
                            // Empty or "-1" usernames and empty passwords are replaced with fixed
                            // defaults here. doJob therefore receives a non-empty username from
                            // this caller.
                            if (String.IsNullOrEmpty(username) || username.Equals("-1"))
                            {
                                username = "default_sftp_user";
                            }
                            if (String.IsNullOrEmpty(password))
                            {
                                password = "<SFTP_DEFAULT_PASSWORD>";
                            }
                            // Logdir may be empty. doJob then skips its local list files, but the
                            // SFTP mode still builds its work folder from it, which gives
                            // "\DataWorkXDE" at the root of the current drive.
                            logdir = QueueParameterExtensionMethods.GetParameter(queue_parameters, "Logdir");

                            // Used only in the success and failure messages.
                            nominativo = QueueParameterExtensionMethods.GetParameter(queue_parameters, "Nominativo");

                            // MD5 is the starting value; each mode replaces passtype with the
                            // stored option before calling doJob.
                            passtype = MODO_PASSWORD_MD5;

                            // internal_passtype is passed by ref to doJob, which may switch it to
                            // MD5EXT after a failed login. Comparing it with passtype after the
                            // switch detects that change.
                            string internal_passtype = passtype;
                            try
                            {
                                switch (modo)
                                {
                                    case MODO_TRANSITORIO:
                                        // Each MilleDbStorage is opened only for the reads or
                                        // writes it needs and disposed right after, so no storage
                                        // object stays open across the upload.
                                        using (var eng = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                                        {
                                            passtype = LeggiThalesModoPassword(eng, idIntestatarioDaMw.IdStr);
                                        }
                                        internal_passtype = passtype;
                                        // The transitory path uploads the file named in
                                        // Filenamepath as it is. It touches no counter, registry
                                        // entry or last-extraction option.
                                        doJob(server, port, nomecompletofile, idIntestatarioDaMw, codicefiscale, username, password, logdir, ref internal_passtype);
                                        break;
                                    case MODO_SFTP:

                                        // In this mode Filenamepath is parsed as a JSON object.
                                        // nomefile and progressivo are read from it, but the
                                        // progressivo read here is replaced below by the stored
                                        // counter.
                                        JObject datiFile = JObject.Parse(QueueParameterExtensionMethods.GetParameter(queue_parameters, "Filenamepath"));
                                        String nomefilezip = (string)datiFile["nomefile"];
                                        String progressivo_estrazione = (string)datiFile["progressivo"];
                                        String datetimeestrazione = (string)datiFile["datetimeestrazione"];
                                        Int32 iprogressivo_estrazione = 0;
                                        using (var eng = new MilleBridge.MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                                        {
                                            // Reads the stored emission counter for the
                                            // practitioner. Exactly one row with a non-empty value
                                            // is needed; otherwise counting restarts from 0.
                                            List<user_opzioni> uuid = eng.GetGenericUserOpzioni(idIntestatarioDaMw.IdStr,
                                                                                                $" opzione = '{PROGRESSIVO_EMISSIONE}'");
                                            if (uuid.Count == 1 && !String.IsNullOrEmpty(uuid[0].valore))
                                            {
                                                // A non-numeric stored value makes Convert.ToInt32
                                                // throw, which the per-entry catch turns into state
                                                // E.
                                                iprogressivo_estrazione = Convert.ToInt32( uuid[0].valore);
                                            }
                                            else
                                            {
                                                iprogressivo_estrazione = 0;
                                            }
                                            // Example: a stored "41" becomes 42, which is embedded
                                            // in this extraction and saved back after a successful
                                            // upload. With no stored value, the first extraction
                                            // gets 1.
                                            iprogressivo_estrazione++;
                                            progressivo_estrazione =Convert.ToString( iprogressivo_estrazione);
                                            // The password scheme is read in the same storage
                                            // session as the counter.
                                            passtype = LeggiThalesModoPassword(eng, idIntestatarioDaMw.IdStr);
                                        }
                                        internal_passtype = passtype;

                                        // Work folder for the archives, a subfolder of the log
                                        // folder. It is created when missing.
                                        String FolderZipPath = logdir + "\\DataWorkXDE";
                                        DirectoryInfo fileZipFolder = new DirectoryInfo(FolderZipPath);
                                        /* <Cancellare tutti i file con più di 20 giorni di età. > */
                                        if (!fileZipFolder.Exists)
                                            Directory.CreateDirectory(FolderZipPath);
                                        // Deletes archives from earlier runs whose creation time
                                        // is more than 20 days before now: a zip made 21 days ago
                                        // goes, one made 19 days ago stays. Only *.zip files in
                                        // this folder are touched.
                                        foreach (FileInfo fsingleFile in fileZipFolder.GetFiles("*.zip"))
                                        {
                                            if (fsingleFile.CreationTime < DateTime.Now.AddDays(-20))
                                                fsingleFile.Delete();
                                        }
                                        /* </Cancellare tutti i file con più di 20 giorni di età. > */

                                        DateTime dataestrazionecorrente = DateTime.Now;
                                        // Captured before the extraction starts, so the saved
                                        // last-extraction time and the registry stamp mark the
                                        // start of this run, not the end of the upload.
                                        string dataestrazioneformattata = dataestrazionecorrente.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

                                        // Builds the monthly JSON archive under FolderZipPath and
                                        // returns its full path. The fiscal code and
                                        // DataEstrazione select the practitioner and the first
                                        // month; nomefilezip is passed as the folder-name
                                        // argument.
                                        String _filenamepath = DoEstraiDatiThalesNew(QueueParameterExtensionMethods.GetParameter(queue_parameters, "CodiceFiscale"),
                                                                         dataestrazione,
                                                                         FolderZipPath,
                                                                         nomefilezip,
                                                                         progressivo_estrazione);
                                        internal_passtype = passtype;
                                        // The upload comes before any bookkeeping. If it throws,
                                        // the catch marks the entry E, and neither the registry
                                        // stamp nor the counter and last-extraction options are
                                        // written.
                                        doJob(server, port, _filenamepath, idIntestatarioDaMw, codicefiscale, username, password, logdir, ref internal_passtype);
                                        // Records the send time for this fiscal code in the
                                        // registry list kept by UpdateRegistryKey.
                                        UpdateRegistryKey(QueueParameterExtensionMethods.GetParameter(queue_parameters, "CodiceFiscale"),
                                                          dataestrazionecorrente
                                                          );
                                        // A separate storage session writes the two options. It
                                        // runs only after upload and registry update both
                                        // succeeded, so the counter saved is the one embedded in
                                        // this run.
                                        using (var eng = new MilleBridge.MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                                        {
                                            eng.SetUserOpzioni(idIntestatarioDaMw.IdStr, dataestrazioneformattata, THALES_DATA_ULTIMA_ESTRAZIONE);
                                            eng.SetUserOpzioni(idIntestatarioDaMw.IdStr, progressivo_estrazione, PROGRESSIVO_EMISSIONE);
                                        }
                                        break;
                                }
                                // doJob sets internal_passtype to MD5EXT when it had to retry with
                                // the alternative password. Saving it here makes
                                // LeggiThalesModoPassword return MD5EXT on the next pass, so the
                                // first attempt then uses the scheme that worked. A failed retry
                                // throws instead and skips this save.
                                if (!internal_passtype.Equals(passtype))
                                {
                                    using (var eng = new MilleBridge.MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                                    {
                                        eng.SetUserOpzioni(idIntestatarioDaMw.IdStr, internal_passtype, THALES_MODO_PASSWORD);
                                    }
                                }
                                // A null nominativo makes the message end right after "medico ",
                                // because string concatenation treats null as empty.
                                q_item.Status = "S";
                                string message = "Invio dati Thales con successo per medico " + nominativo;
                                q_item.Response = message;
                                dao.Update(q_item);
                                OnNotify(new NotifyArgs(NotifyType.INFORMATION, "Invio dati Thales", message));

                            }
                            catch (Exception ex)
                            {
                                // Any exception from the mode branch, extraction, upload or option
                                // writes lands here. The entry becomes E with the exception
                                // message as Response, its history row is written, and the warning
                                // shown to the user carries 4000 as its extra argument.
                                Logger.Error(ex);
                                q_item.Status = "E";
                                q_item.Response = ex.Message;
                                dao.Update(q_item);
                                dao.UpdateHistory(q_item);
                                OnNotify(new NotifyArgs(NotifyType.WARNING, "Queue Consumer", "Errore in invio Dati DORDENEX per medico " + nominativo + "\nContattare Example Software e segnalare il seguente problema\n[" + ex.Message + "]", 4000));
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors escaping the per-entry handling, such as an unknown mode or a failure in
                // dao.Get, are rethrown to the caller after the finally block has run.
                throw ex;
            }
            finally {
                // Sends CLOSE_APP with the plugin name when close_after_dispatching was set at the
                // start, whether the pass succeeded or threw.
                if (workdone)
                    OnSendMessage(new SendMessageArgs("CLOSE_APP|" + _name));
                mm.SetStatus(Color.Lime);
            }

        }

        /// <summary>
        /// Uploads one file by SFTP and appends a line to a rotating send list under _logdir when
        /// one is given. Credentials come from the parameters when a username is present, otherwise
        /// from calcolaCredenziali using _passtype. With computed MD5 credentials a failed first
        /// attempt is retried once under MD5EXT, and the switch reaches the caller through the ref
        /// parameter.
        /// </summary>
        private void doJob(String server, String port, String _filenamepath, IdMwUser idIntestatarioDaMw, String codicefiscale, String _username, String _password, String _logdir, ref String _passtype)
        {

            // These streams are opened only when _logdir is set, and the finally block closes them
            // under the same condition.
            FileStream fs = null;
            FileStream fsLista = null;
            StreamWriter sWriter = null;
            // Set when the caller's username is used. It blocks the MD5EXT retry, since those
            // credentials are not computed.
            bool usernamedefinito_da_parametro = false;
            // Local function doing one connect-and-upload attempt. The local file is opened before
            // connecting, so a missing file throws FileNotFoundException before any network
            // activity.
            void CallSftpServer(String __filenamepath, int _iport, string host, string username, string password)
            {
                using (SftpClient sftp = new SftpClient(host, _iport, username, password))
                {
                    FileInfo fInfo = new FileInfo(__filenamepath);
                    FileStream fOriginal = new FileStream(fInfo.FullName, FileMode.Open, FileAccess.Read);
                    // Uploads go to the remote login directory under the local file name.
                    String remoteName = "./";
                    try
                    {
                        sftp.Connect();
                        if (fOriginal != null)
                        {
                            // A remote file with the same name is deleted first, and UploadFile is
                            // also told to overwrite, so resending the same archive replaces the
                            // earlier copy.
                            if (sftp.Exists(remoteName + fInfo.Name))
                                sftp.Delete(remoteName + fInfo.Name);
                            sftp.UploadFile(fOriginal, remoteName + fInfo.Name, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs host, port and username, then rethrows, so doJob's retry logic can
                        // test the exception message.
                        Logger.Error("Errore  CallSftpServer " + Environment.NewLine + ex.Message);
                        Logger.Error(String.Format("host {0} port {1} username {2} ", host, _iport, username) + Environment.NewLine);
                        throw ex;
                    }
                    finally
                    {
                        // Runs whether or not the upload worked. It releases the local file before
                        // disconnecting.
                        fOriginal.Close();
                        sftp.Disconnect();
                    }
                }

            }
            try
            {
                // Logs the practitioner id, fiscal code and file path before anything is opened,
                // so the log shows which send was attempted even when the file or server fails.
                Logger.Info("Invio dati per (" + idIntestatarioDaMw.IdStr + ", " + codicefiscale + " ), file " + _filenamepath);
                // apro eventuale file di log
                if (!String.IsNullOrEmpty(_logdir))
                {
                    // sFtpClient.log is opened with FileMode.Create, so each call truncates it; it
                    // stays open until the finally block.
                    fs = new FileStream(_logdir + "\\sFtpClient.log", FileMode.Create, FileAccess.Write);
                    string sFtpFolder = _logdir + "\\sFtpTHALESoutfolder";
                    // CreateDirectory does nothing when the folder already exists, so this runs on
                    // every call.
                    Directory.CreateDirectory(sFtpFolder);
                    String filelista = sFtpFolder + "\\sFtpClient.lst";
                    long iLenghtExit = 0;

                    // FileInfo reads the list's size at the time it is created; a missing file
                    // counts as length 0.
                    FileInfo fe = new FileInfo(filelista);
                    if (fe.Exists)
                        iLenghtExit = fe.Length;
                    else
                        iLenghtExit = 0;
                    /* se superiamo i 400KB ne creiamo uno nuovo */
                    if (iLenghtExit > 400 * 1024)
                    {
                        // Rotation: once sFtpClient.lst exceeds 400 KB (409600 bytes), it is
                        // renamed to sFtpClient.old, replacing any earlier .old. A 410000-byte
                        // list is rotated; a 409600-byte one is not.
                        FileInfo feToMove = new FileInfo(filelista.Replace(".lst", ".old"));
                        if (feToMove.Exists)
                            feToMove.Delete();
                        fe.MoveTo(feToMove.FullName);
                    }
                    // FileMode.Append creates the file when it was just rotated away or never
                    // existed, and otherwise adds to its end.
                    fsLista = new FileStream(filelista, FileMode.Append, FileAccess.Write);
                    sWriter = new StreamWriter(fsLista);
                }

                var version = Assembly.GetExecutingAssembly().GetName().Version;

                int iport;
                // TryParse leaves iport at 0 when the text is not a number; with the fixed "22"
                // from DoWork it is 22.
                Int32.TryParse(port, out iport);

                String user_tobeused = null;
                String password_tobeused = null;
                // An empty or "-1" username means credentials are computed from fiscal code and
                // user id rather than taken from the parameters.
                if (String.IsNullOrEmpty(_username) || _username.Equals("-1"))
                {
                    _username = "";
                }
                if (String.IsNullOrEmpty(_username))
                {
                    // user_tobeused is still null here, so calcolaCredenziali fills in the default
                    // username as well as the password.
                    calcolaCredenziali(_passtype, idIntestatarioDaMw.IdStr, codicefiscale,
                                       ref user_tobeused, ref password_tobeused);
                }
                else {
                    // Caller-supplied credentials are used exactly as given; _passtype is left
                    // unchanged on this path.
                    user_tobeused = _username;
                    password_tobeused = _password;
                    usernamedefinito_da_parametro = true;
                }
                var host = server;
                var username = user_tobeused;
                var password = password_tobeused;
                try
                {
                    // First attempt. Its exception, if any, is kept in ex and is the one rethrown
                    // on every failure path below.
                    CallSftpServer(_filenamepath, iport, host, username, password);
                }
                catch (Exception ex)
                {
                    // The retry happens only when three things hold: the exception message differs
                    // from the exact text "Permission denied(password).", the credentials were
                    // computed, and the scheme is MD5. Otherwise the original exception is logged
                    // and rethrown.
                    if (!"Permission denied(password).".Equals(ex.Message)
                        && !usernamedefinito_da_parametro
                        && _passtype.Equals(MODO_PASSWORD_MD5))
                    {
                        Logger.Debug("Errore accesso server SFTP  per username " + username + Environment.NewLine + ex + " tipo password =" + _passtype);
                        // tento sostituendo password 
                        _passtype = MODO_PASSWORD_MD5EXT;
                        // user_tobeused already holds the username from the first attempt, so only
                        // the password is recomputed.
                        calcolaCredenziali(_passtype, idIntestatarioDaMw.IdStr, codicefiscale,
                                           ref user_tobeused, ref password_tobeused);
                        username = user_tobeused;
                        password = password_tobeused;
                        try
                        {
                            CallSftpServer(_filenamepath, iport, host, username, password);
                        }
                        catch (Exception)
                        {
                            Logger.Error("Errore accesso server SFTP per username " + username + Environment.NewLine + ex);
                            // A failed retry logs and rethrows the first attempt's exception. The
                            // entry's Response therefore shows the MD5 failure, not the MD5EXT
                            // one.
                            throw ex;
                        }

                    }
                    else
                    {
                        Logger.Error("Errore accesso server SFTP per username " + username + Environment.NewLine + ex);
                        throw ex;
                    }
                }

                // The send-list line is written only after an upload succeeded, on either attempt.
                if (!String.IsNullOrEmpty(_logdir))
                {
                    // Each line records local time, server, file path and username, but no
                    // password.
                    sWriter.WriteLine(DateTime.Now.ToString() + " Inviato file a " + server + ", filenamepath = " + _filenamepath + " username = " + user_tobeused);
                }
            }
            catch (Exception ex)
            {
                // Every failure, from opening the log files to both upload attempts, is logged
                // again here before being passed to DoWork.
                Logger.Error(" Errore invio sftp " + ex);
                throw ex;
            }
            finally
            {
                // Closing sWriter also closes fsLista underneath it, so closing fsLista again
                // afterwards has no further effect.
                if (!String.IsNullOrEmpty(_logdir))
                {
                    if (sWriter != null)
                        sWriter.Close();
                    if (fs != null)
                    {
                        fs.Close();
                    }
                    if (fsLista != null)
                    {
                        fsLista.Close();
                    }

                }
            }

        }

        /// <summary>
        /// Fills the login pair for computed credentials. The username is built from the fiscal
        /// code and a fixed domain only when none is set yet. The password depends on passwordtype:
        /// MD5 uses the plain hash, and every other value, including null, goes to the MD5EXT
        /// variant.
        /// </summary>
        void calcolaCredenziali(String passwordtype, String idStr, String codicefiscale,
                                 ref String user_tobeused, ref String password_tobeused)
        {
            if (String.IsNullOrEmpty(user_tobeused)) { 
                user_tobeused = $"{codicefiscale}@datareceiver.example";
            }
            switch (passwordtype)
            {
                case MODO_PASSWORD_MD5:
                    calcolaCredenzialiMD5(idStr, codicefiscale,  ref password_tobeused);
                    break;
                case MODO_PASSWORD_MD5EXT: 
                default:
                    calcolaCredenzialiMD5Ext(idStr, codicefiscale,  ref password_tobeused);
                    break;
            }
        }

        /// <summary>
        /// Produces the MD5EXT password with up to 31 calls to pm.run, stopping at the first that
        /// returns true. Whatever the last call left in cpassw becomes the password. Each new
        /// candidate changes one character of the untouched codicemmg, which is the user id here,
        /// so changes do not accumulate.
        /// </summary>
        private void calcolaCredenzialiMD5Ext(String codicemmg, String codicefiscale, ref String password_tobeused)
        {
            string cpassw = "";
            int im = 0;
            var lmmg =  codicemmg.Length;
            StringBuilder scodicemmg = new StringBuilder(codicemmg);
            // Example with codicemmg "x1y": the first call uses "x1y", the second "A1y", the third
            // "xBy", the fourth "x1C", the fifth "D1y". An empty codicemmg makes im % lmmg throw
            // DivideByZeroException once the first call returns false.
            for(; im < 31; im++){
                if (pm.run(codicefiscale,  scodicemmg.ToString(), out cpassw))
                    break;
                // The position cycles through the id: with length 3, attempts 0, 3 and 6 all
                // change the first character, each time with a different replacement from
                // modificatori.
                int iposmodifica = im % lmmg;
                scodicemmg.Clear();
                for (int y = 0; y < lmmg; y++)
                {
                    if (y == iposmodifica)
                    {
                        // When the id already has modificatori[im] at that position, the next
                        // character is used instead, so the candidate always differs from the
                        // original.
                        if (codicemmg[y] != modificatori[im])
                            scodicemmg.Append(modificatori[im]);
                        else
                            scodicemmg.Append(modificatori[im+1]);
                    }else
                        scodicemmg.Append(codicemmg[y]);
                }
            }
            password_tobeused = cpassw;
        }

        /// <summary>
        /// Builds a password from the first 12 hex characters of the MD5 password plus two letters
        /// and two symbols. Example with user id "ab12" and a fiscal code starting "RS" with
        /// characters 7–8 "85": letters from "AZRSab12" give "SR", digits from "ab128591" give
        /// "#$". The result is the 12 hex characters followed by "SR#$".
        /// </summary>
        private void calcolaCredenzialiMD5Ext_old(String idStr, String codicefiscale, ref String password_tobeused)
        {
            string ubase = String.Empty;
            string specialChars = "!#$%@*+-=@";

            // calcolo password MD5 sul codice fiscale + codice utente
            calcolaCredenzialiMD5(idStr, codicefiscale, ref ubase);

            // Substring needs at least 12 characters; the MD5 hex text always has 32.
            ubase = ubase.Substring(0, 12);

            // Despite its name, the flag becomes true as soon as any of the 12 characters is a
            // letter, that is, a hex digit from a to f.
            bool all_capital_letter = false;
            char[] splitted_password_tobeused = ubase.ToCharArray();
            for ( int ix = 0 ; ix < 12; ix++)
            {
                if (Char.IsLetter(splitted_password_tobeused[ix]))
                {
                    all_capital_letter = true;
                    break;
                }
            }

            string to_elaborate_str = "AZ" + codicefiscale.Substring(0, 2) + idStr;
            int icounter = 0;
            char last_retrieved = ' ';
            // Walks backwards and keeps at most two uppercase letters, skipping one equal to the
            // letter just taken. In the example above, the letters of "ab" are lowercase and are
            // passed over.
            for (int ix = to_elaborate_str.Length - 1;  icounter < 2 && ix >= 0; ix--)
            {
                char temp_char = to_elaborate_str[ix];
                if (Char.IsUpper(temp_char) && temp_char != last_retrieved)
                {
                    // The first letter is lowercased only when the 12 hex characters held no
                    // letter, so an all-digit prefix would turn "SR" into "sR".
                    ubase += !all_capital_letter && icounter == 0 ? Char.ToLower(temp_char) : temp_char;
                    icounter++;
                    last_retrieved = temp_char;
                }
            }

            // Digits come from the user id, fiscal-code characters at index 6 and 7, and then
            // "91". The trailing "91" guarantees two picks even when the earlier part has fewer
            // distinct digits. The fiscal code must have at least 8 characters, or Substring
            // throws.
            String to_id =  idStr + codicefiscale.Substring(6, 2) + "91";
            icounter = 0;
            char prev_special = ' ';
            for ( int ix = 0; icounter < 2 && ix < to_id.Length; ix++) {
                char temp_char = to_id[ix];
                if (Char.IsDigit(temp_char) && temp_char != prev_special)
                {
                    // temp_char - 48 is the digit's value, so '0' maps to specialChars[0], which
                    // is '!', and '9' to specialChars[9], which is '@'.
                    ubase += specialChars[temp_char - 48];
                    icounter++;
                    prev_special = temp_char;
                }
            }
            password_tobeused = ubase;
        }
        /// <summary>
        /// Returns the stored password scheme for the user, or MD5 when there is no row, more than
        /// one row, or an empty value. Any other stored text is returned as it is and later routed
        /// to the MD5EXT branch of calcolaCredenziali.
        /// </summary>
        public String LeggiThalesModoPassword(MilleDbStorage eng,String userid)
        {
            String ret = MODO_PASSWORD_MD5;
            List<user_opzioni> thales_modo_password = eng.GetGenericUserOpzioni(userid,
                                                                                $" opzione = '{THALES_MODO_PASSWORD}'");
            if (thales_modo_password.Count == 1 && !String.IsNullOrEmpty(thales_modo_password[0].valore))
            {
                ret = thales_modo_password[0].valore;
            }
            return ret;
        }
        /// <summary>
        /// The password is the MD5 of fiscal code followed by user id, written as 32 lowercase hex
        /// characters. ret_password first holds that input text and is then overwritten with the
        /// hash.
        /// </summary>
        private void calcolaCredenzialiMD5(String userid, String codicefiscale, ref String ret_password)
        {

            ret_password = codicefiscale + userid;
            MD5 md5 = System.Security.Cryptography.MD5.Create();

            // The bytes hashed depend on Encoding.Default, so the same characters must be encoded
            // the same way for the same password to result.
            byte[] inputBytes = Encoding.Default.GetBytes(ret_password);
            byte[] hash = md5.ComputeHash(inputBytes);
            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            ret_password = sb.ToString().ToLower();
        }

        /// <summary>
        /// Older extraction. It writes one ciphered file per th_* query, plus an info text and an
        /// XML manifest, into folderpath\nomefolder, zips the folder to nomefolder.zip beside it,
        /// deletes the folder and returns the zip path. The th_* queries depend on the session
        /// temporary table that CreaPazientiThalesOffuscati fills on the same connection.
        /// </summary>
        internal string doEstraiDatiThales(string codicefiscale, string _dataestrazione, string folderpath, string nomefolder, String sprogressivo_estrazione)
        {

            String nomefilezip = "";
            try
            {
                // The braces are literal text in this custom format, so the value carries them
                // around the date and time.
                string dataestrazionestring = System.DateTime.Now.ToString("{dd/MM/yy HH:mm:ss}", CultureInfo.InvariantCulture);
                MilleDbStorage eng = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()));
                // Looks up the practitioner by fiscal code. Their userid, region code, names,
                // fiscal code and email fill the manifest.
                users user = eng.LoadUserInfoByCF(codicefiscale);

                // creo la struttura di cartelle 
                string nomecartellabase = System.IO.Path.Combine(new[] { folderpath + @"\" + nomefolder });
                Directory.CreateDirectory(nomecartellabase);
                Logger.Info("Estrazione dati per (" + codicefiscale + " ) nel file " + nomecartellabase);

                // Both templates are composite format strings from the resources: InvioFiles is
                // the manifest body, and Allegato is the fragment repeated for each attached file.
                string sinfofile = Plugin_Invio_DORDENEX.Properties.Resources.InvioFiles;
                string sInfoAllegati = Plugin_Invio_DORDENEX.Properties.Resources.Allegato;
                StringBuilder allegatistringbuilder = new StringBuilder();

                // The last argument is the literal text "{0}", so the slot receiving it becomes a
                // fresh {0} placeholder. The second string.Format further down replaces it with
                // the attachment list.
                string selectionFile = string.Format(sinfofile, user.userid // mittente
                                                               , user.userid // destinatario
                                                               , DateTime.Now.ToString("yyyy-MM-dd") // data creazione 
                                                               , DateTime.Now.ToString("yyyy-MM-dd") // data creazione 
                                                               , user.codice_regionale // regione
                                                               , user.cognomeuser + " " + user.nomeuser // medico invio
                                                               , user.ut_cf // codice fiscale
                                                               , user.email // email
                                                               , "{0}"
                                                               );

                // conversione dei . in : nella data estrazione
                string dataestrazione____ = _dataestrazione;
                // Accepts a time written with dots: "HH.mm" becomes "HH:mm" before the exact parse
                // below. That parse then requires the yyyy-MM-dd HH:mm layout and throws
                // FormatException for anything else.
                if (dataestrazione____.Contains('.'))
                {
                    dataestrazione____ = dataestrazione____.Replace('.', ':');
                }

                DateTime dataestrazione = DateTime.ParseExact(dataestrazione____, "yyyy-MM-dd HH:mm", null);
                // stimeuuid is handed to EsportaSingoloDatoThales along with every TH_ query.
                String stimeuuid = dataestrazione.ToString("yyyyMMdd HH:mm:ss.mmmm", CultureInfo.InvariantCulture);
                // OrderedDictionary keeps insertion order. The write loop and the manifest both
                // read entries by index, so files and attachment entries follow this list: 13
                // query files, then info.txt, then the manifest.
                OrderedDictionary oditems = new OrderedDictionary();
                oditems.Add("TH_MED.txt", th_med);
                oditems.Add("TH_VIS.txt", th_vis);
                oditems.Add("TH_PRO.txt", th_pro);
                oditems.Add("TH_ACC.txt", th_acc);
                oditems.Add("TH_PAZ.txt", th_paz);
                oditems.Add("TH_DIA.txt", th_dia);
                oditems.Add("TH_DES.txt", th_des);
                oditems.Add("TH_RIC.txt", th_ric);
                oditems.Add("TH_PRE.txt", th_pre);
                oditems.Add("TH_VAC.txt", th_vac);
                oditems.Add("TH_INT.txt", th_int);
                oditems.Add("TH_ESE.txt", th_ese);
                oditems.Add("TH_TER.txt", th_ter);

                // inserisco file di testo con informazioni
                string elab = "";
                // The drug-list line below reuses _dataestrazione through di.
                string di = _dataestrazione;
                string versioneMW = "Millewin";
                elab = "Creazione estrazione: " + dataestrazionestring + Environment.NewLine;
                elab += "Titolare estrazione: " + user.userid + Environment.NewLine;
                elab += "Invio dati effettuato da: " + user.userid + Environment.NewLine;
                elab += "Progressivo estrazione: " + sprogressivo_estrazione + Environment.NewLine;
                elab += "Data di riferimento estrazione: " + _dataestrazione + Environment.NewLine;
                elab += "Data di ultimo aggiornamento del prontuario farmaceutico: " + di + Environment.NewLine;
                elab += "Versione Millewin: 13.39.028" + Environment.NewLine;
                elab += "Tipo di postazione: " + versioneMW + Environment.NewLine;
                // info.txt is written as plain text through the same cipher step as the query
                // results.
                oditems.Add("info.txt", elab);

                /* per ogni file dati */
                for (int i = 0; i < oditems.Count; i++)
                {
                    /* aggiorno il template di invio */
                    string filenamereference = oditems.Cast<DictionaryEntry>().ElementAt(i).Key.ToString();
                    // One attachment entry for each item added so far, the 13 TH_ files and
                    // info.txt. The manifest is added afterwards and so does not list itself.
                    allegatistringbuilder.Append(string.Format(sInfoAllegati, filenamereference));
                }
                selectionFile = string.Format(selectionFile, allegatistringbuilder.ToString());
                // Added last with the final manifest text. It goes through the same write loop as
                // the other entries whose key does not start with TH_.
                oditems.Add(nomefolder + ".xml", selectionFile);

                string stable = string.Empty;
                string sSQL = string.Empty;

                // One connection serves the temporary-table setup and every export. The finally
                // below closes it even when a step throws.
                DbConnection cnn = eng.GetDbConnection();
                try
                {
                    Logger.Debug(" prima di chiamata a CreaPazientiThalesOffuscati tipoanonim =" + tipoanonim);
                    try {
                        // Creates and fills the temporary table that every th_* query joins as
                        // temp_pazientithales. It must run on cnn, the same connection the exports
                        // use, because a temporary table is visible only within its own session.
                        eng.CreaPazientiThalesOffuscati(cnn, th_temp_table, th_paz_fog, user.userid, tipoanonim);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error(String.Format("Errore {0} {1} {2} {3} {4}", ex.Message, Environment.NewLine, stable, Environment.NewLine, th_temp_table + Environment.NewLine + th_paz_fog));
                        throw ex;
                    }
                    // CompactOnce makes the next full blocking collection also compact the large
                    // object heap, then resets itself. Only the first GC.Collect in the loop
                    // therefore compacts; large export strings and byte arrays live on that heap.
                    GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
                    for (int i = 0; i < oditems.Count; i++)
                    {
                        GC.Collect();
                        try {
                            // ElementAt re-enumerates the OrderedDictionary each time, reading the
                            // i-th key and value in insertion order.
                            stable = (string)oditems.Cast<DictionaryEntry>().ElementAt(i).Key;
                            sSQL = (string)oditems.Cast<DictionaryEntry>().ElementAt(i).Value;
                            // recupero i dati
                            MemoryStream encrypt = null;
                            byte[] _buffer;
                            MemoryStream ms = null;
                            byte[] byte_array = null;
                            // Keys starting with TH_ are run as queries; info.txt and the manifest
                            // are written as their own text. Every key has at least three
                            // characters, so Substring does not throw.
                            if (stable.Substring(0, 3).ToUpper().Equals("TH_"))
                            {
                                String dati = eng.EsportaSingoloDatoThales(cnn, user.userid, stimeuuid, sSQL);
                                // Query output and plain text are both turned into UTF-8 bytes
                                // before the cipher step.
                                byte_array = Encoding.UTF8.GetBytes(dati);
                            }
                            else
                            {
                                byte_array = Encoding.UTF8.GetBytes(sSQL);
                            }

                            ms = new MemoryStream(byte_array);
                            GC.Collect();
                            // The plain bytes pass through JamSecurityV04.cipher, and only the
                            // stream it returns is written to disk.
                            encrypt = new JamSecurityV04().cipher(ms);
                            ms.Close();
                            GC.Collect();
                            // The output file name is the key plus ".001", such as TH_VIS.txt.001.
                            // FileMode.Create overwrites a leftover file of the same name.
                            FileStream fs_DataTable_CSV = new FileStream(string.Format("{0}\\{1}.001", nomecartellabase, stable), FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                            _buffer = encrypt.ToArray();
                            /* scrivo sul file */
                            fs_DataTable_CSV.Write(_buffer, 0, _buffer.Length);
                            /* chiudo stream */
                            fs_DataTable_CSV.Close();
                            encrypt.Close();
                        }
                        catch (System.Exception ex)
                        {
                            // Logs the entry name with its SQL or text and rethrows. The finally
                            // still closes the connection, but the partly written folder stays on
                            // disk.
                            Logger.Error(String.Format("Errore {0} {1} {2} {3} {4}", ex.Message, Environment.NewLine, stable, Environment.NewLine, sSQL));
                            throw ex;
                        }
                    }
                }
                finally
                {
                    cnn.Close();
                }
                // The archive sits next to the work folder and takes its name plus ".zip".
                nomefilezip = nomecartellabase + ".zip";
                Utility.Zip.ZipFolder(nomecartellabase, "", nomefilezip, "");
                DirectoryInfo directory = new DirectoryInfo(nomecartellabase);
                if (directory.Exists)
                {
                    foreach (FileInfo file in directory.GetFiles())
                    {
                        // Read-only files are made normal first, because deleting a read-only file
                        // fails with an access error.
                        if ((File.GetAttributes(file.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            File.SetAttributes(file.FullName, FileAttributes.Normal);
                        }
                        file.Delete();
                    }
                    // The folder is empty by now, as Directory.Delete without recursion requires.
                    directory.Delete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return nomefilezip;
        }


        /// <summary>
        /// Writes both the entry and its history row through its own dao, the same pair of calls
        /// DoWork makes on its W and E paths.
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
        /// Registers this plugin by name in the host's list of plugins to close; DoWork sends the
        /// matching CLOSE_APP message when close_after_dispatching is set. Returning true lets
        /// startup go on.
        /// </summary>
        protected override bool InitializeEnviroment()
        {
            OnSendMessage(new SendMessageArgs("ADD_PLUGIN_TO_LIST_FOR_CLOSE|" + _name));

            return true;
        }

        protected override void UnInitializeEnviroment()
        {
        }

        /// <summary>
        /// Asks the dao to delete queue jobs under the THALES code for the current user, with the
        /// argument values shown. A failure of the delete is only logged as a stack trace and does
        /// not propagate.
        /// </summary>
        protected override void CleanupData()
        {

            using (QueueConsumerDao dao = new QueueConsumerDao(Connection))
            {
                try
                {
                    Logger.Debug("CANCELLO job THALES");
                    dao.Delete(((Beans.User) Elvetia.Millewin.Contract.Globals.User).IdMw.IdEsa, "", "THALES", true, true, true, 21);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.StackTrace);

                }
            }

        }

        public override void CheckDataOnDemand()
        {
        }

        public override void EnableService(bool bEnable)
        {
        }

        /// <summary>
        /// No license check is made here: the method returns true.
        /// </summary>
        protected override bool CheckLicense()
        {
            return true;
        }
        /// <summary>
        /// Exports the practitioner's patient data month by month as JSON and zips it. For each
        /// month it runs eight queries over that month's data_upd window, merges the rows into one
        /// object per patient, and writes "&lt;id&gt; - yyyyMM.json" to a temporary folder. The
        /// folder is then zipped to &lt;id&gt;_&lt;timestamp&gt;.zip under folderpath and deleted.
        /// </summary>
        internal string DoEstraiDatiThalesNew(string codicefiscale, string _dataestrazione, string folderpath, string nomefolder, String sprogressivo_estrazione)
        {
            var eng = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()));
            // cnn comes from eng and serves every query below through one reused command object.
            DbConnection cnn = eng.GetDbConnection();
            String titolare_id = eng.LoadUserInfoByCF(codicefiscale).userid;
            // The identifier is the MD5 of fiscal code followed by the practitioner's userid. It
            // names the monthly files and the archive and fills each patient's practitioner field.
            String toRet = ComputeMD5UserId(titolare_id, codicefiscale);
            // Example: the hash 00112233445566778899aabbccddeeff gives the bytes 00 to ff, which
            // Guid prints as 33221100-5544-7766-8899-aabbccddeeff, because its first three groups
            // are stored little-endian.
            Guid guid = ConvertMD5ToGuid(toRet);
            var toRetUniqueUserID = guid.ToString();

            String folderpath_x = folderpath;
            String tmpFolderName = "monthlyExtraction_TEMP";
            String monthlytmppath = Path.Combine(folderpath_x, tmpFolderName);
            String _nometoRetUniqueUserID = toRetUniqueUserID;
            // The timestamp goes down to the second, so two runs in the same second produce the
            // same archive name. Any existing file with that name is deleted before zipping.
            var filenameformat = _nometoRetUniqueUserID + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss")+".zip";
            var filenamecompleto = Path.Combine(folderpath_x, filenameformat);

            String filenameresult = "";

            if (!Directory.Exists(monthlytmppath))
            {
                Directory.CreateDirectory(monthlytmppath);
            }
            // Dots become slashes before DateTime.Parse with the current culture, so dd.MM.yyyy is
            // read as dd/MM/yyyy. Only year and month survive the yyyyMM formatting.
            if (_dataestrazione.Contains('.'))
            {
                _dataestrazione = _dataestrazione.Replace('.', '/');
            }
            String annomese_estrazione = DateTime.Parse(_dataestrazione).ToString("yyyyMM");

                // ########### Problems ####################
                String sql_problms = " SELECT p.time_last, n.pa_medi, p.userid, h.codice, h.nome," +
                             " h.cognome, h.nascita, h.sesso, p.pb_code, p.data_open, " +
                             " p.cp_code, " +
                             " p.cp_code, p.nome_pbl, p.pb_status, p.modalita, " +
                             " ts2txt(p.data_upd, null) AS data_upd, " +
                             " ts2txt(p.time_last, null) " +
                             " FROM cart_pazpbl p " +
                             " join nos_002 n on p.codice = n.codice " +
                             " join pazienti h on h.codice = n.codice " +
                             " WHERE n.pa_medi = @titolare_id  " +
                             " AND (" +
                             "    p.data_upd >= to_timestamp(@da_data, 'yyyymm')" +
                             "    AND p.data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                             "  )" +
                             " order by h.cognome, h.nome ";

                // ########### Blood pressure ####################
                String sql_bloodpressure = "" +
                    " SELECT p.codice, p.p_min, p.p_max, p.pb_code, p.data_open, " +
                    "       n.pa_medi, h.cognome, h.nome, h.nascita, h.sesso, q.cp_code, " +
                    "       ts2txt(p.data_upd, null) AS data_upd, " +
                    "       ts2txt(p.time_last, null), " +
                    "       q.nome_pbl, " +
                    "       d.de_descr, k.tipo " +
                    " FROM cart_press p " +
                    " join nos_002 n on p.codice = n.codice " +
                    " join pazienti h on h.codice = n.codice " +
                    " left join cart_pazpbl q on p.codice = q.codice AND p.pb_code = q.pb_code " +
                    " left join cart_descriz d on d.codice = p.codice AND d.data_open = p.data_open " +
                    " left join cart_visite k on k.codice = p.codice AND k.data_open = p.data_open " +
                    " WHERE n.pa_medi = @titolare_id " +
                    "          AND ( " +
                    "             p.data_upd >= to_timestamp(@da_data, 'yyyymm') " +
                    "             AND p.data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                    "  )" +
                    " order by h.cognome, h.nome ";

                // ########### drug prescription ####################
                String sql_drugPrescription = "" +
                     " SELECT p.codice, p.pb_code, p.data_open, " +
                     "        n.pa_medi, h.cognome AS cognome, h.nome AS nome, h.nascita AS nascita, h.sesso AS sesso, " +
                     "        p.co_codifa, p.te_fascia, p.te_tipo, " +
                     "        p.co_des, p.durata, p.co_atc, p.te_npezzi, f.nome_pbl, f.cp_code, p.po_des, " +
                     " p.co_prezzo, v.forma, " +
                     " ts2txt(p.data_upd, null) AS data_upd, " +
                     " ts2txt(p.time_last, null), p.indotto," +
                     " p.te_tipo, " +
                     " v.descr_alter, g.descrizione, g.codice AS codice_ingredient, " +
                     " g2.descrizione AS forma_pa, g3.descrizione AS ditta_pa, g4.descrizione AS tipo_pa, " +
                     " g5.descrizione AS stupef_pa, v.stupef, np.descrizione AS nota_aifa," +
                     " d.de_descr, k.tipo, " +
                     " CASE WHEN p.indotto = 'S' " +
                     " THEN COALESCE((SELECT LEFT(o.valore, 1) FROM cart_virtual o " +
                     " WHERE o.codice = p.codice " +
                     " AND o.virtual_id = 'prescrizione_terapia' " +
                     " AND item_id = 'tipo_suggeritore' AND virtual_sub_id = p.rowid ) " +
                     " , 'S') " +
                     " ELSE '' END as branch_indotto" +
                     " FROM cart_terap p" +
                     " join nos_002 n on p.codice = n.codice" +
                     " join pazienti h on h.codice = n.codice" +
                     " left join cart_pazpbl f on p.codice = f.codice AND p.pb_code = f.pb_code" +
                     " left join mn_v_prodotti v on p.co_codifa = v.codice_prodotto" +
                     " join mn_prodotti_fast l on l.codice_prodotto = v.codice_prodotto" +
                     " join mn_v_tbl_note_prescrizione np on np.id_nota_prescrizione = ( l.note_ssn||substr( l.commercio, 2, 1) )" +
                     " left join mn_v_tbl_generica g on g.codice = v.co_attivo " +
                     " left join mn_v_tbl_generica g2 on g2.codice = v.forma AND g2.tipo = 'FORME_FARM' " +
                     " left join mn_v_tbl_generica g3 on g3.codice = v.ditta AND g3.tipo = 'DITTE' " +
                     " left join mn_v_tbl_generica g4 on g4.codice = v.tipo_prodotto AND g4.tipo = 'T_PRODOTTO' " +
                     " left join mn_v_tbl_generica g5 on g5.codice = v.stupef AND g5.tipo = 'T_STUPE' " +
                     " left join cart_descriz d on d.codice = p.codice AND d.data_open = p.data_open " +
                     " left join cart_visite k on k.codice = p.codice AND k.data_open = p.data_open" +
                     " WHERE n.pa_medi = @titolare_id" +
                     " AND p.durata IS NULL" +
                     " AND (" +
                     "    p.data_upd >= to_timestamp(@da_data, 'yyyymm')" +
                     "    AND p.data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                     "  )" +
                     " order by h.cognome, h.nome ";

                // ########### diagnostic prescriptions ####################
                String sql_diagnosticPrescription = "" +
                                             " WITH transcod_aggregated AS (" +
                                             "     SELECT j.codice_es, j.codice_mw" +
                                             "     FROM transcod j" +
                                             "     WHERE j.tipo_cod = 'REF_'" +
                                             "     LIMIT 1" +
                                             "  )," +
                                             "  elenco_tabelle_aggregated AS (" +
                                             "     SELECT e.chiave1" +
                                             "     FROM elenco_tabelle e" +
                                             "     WHERE e.tabella = 'opzioni\\regione'" +
                                             "     LIMIT 1" +
                                             " )," +
                                             "  cart_visited_aggregated AS (" +
                                             "     SELECT k.codice, k.userid, k.data_open, k.tipo, k.data_upd," +
                                             "     ROW_NUMBER() OVER (PARTITION BY k.codice, k.userid, k.data_open ORDER BY k.data_upd DESC) as rn" +
                                             "     FROM cart_visite k" +
                                             "  )," +
                                             "  cart_descriz_aggregated AS (" +
                                             "    SELECT d.codice, d.userid, d.data_open, d.de_descr, d.data_upd," +
                                             "     ROW_NUMBER() OVER (PARTITION BY d.codice, d.userid, d.data_open ORDER BY d.data_upd desc) as rn2" +
                                             "     FROM cart_descriz d" +
                                             " )" +

                                             " SELECT" +
                                             "     p.codice, p.pb_code, p.data_open, p.ac_des, p.indotto, p.ac_tipo, n.pa_medi," +
                                             "     h.cognome, h.nome, h.nascita, h.sesso," +
                                             "     ts2txt(p.data_upd, null) AS data_upd, ts2txt(p.time_last, null)," +
                                             "     f.nome_pbl, f.cp_code, t.acc_nt_code," +
                                             "     d.de_descr, k.tipo," +
                                             " CASE WHEN p.indotto = 'S'" +
                                             " THEN COALESCE (" +
                                             "     (SELECT"+
                                             "       LEFT(o.valore, 1) FROM cart_virtual o" +
                                             "        WHERE o.codice = p.codice AND o.virtual_id = 'prescrizione_terapia'" +
                                             "        AND item_id = 'tipo_suggeritore' AND virtual_sub_id = p.rowid ) , 'S')" +
                                             "  ELSE '' END as branch_indotto," +
                                             "  COALESCE (" +
                                             "     (SELECT j.codice_es || (SELECT e.chiave1 FROM elenco_tabelle_aggregated e LIMIT 1) || '000' FROM transcod_aggregated j" +
                                             "     WHERE j.codice_mw IN (SELECT p.ac_code FROM cart_accert WHERE p.ac_code IN ('S', 'A'))" +
                                             "     LIMIT 1)," +
                                             "     CASE" +
                                             "        WHEN p.ac_code ~ '[A-Z]{2}'" +
                                             "        THEN substr(p.ac_code,3)" +
                                             "    ELSE NULL" +
                                             "    END" +
                                             "  ) AS codice_catalogo," +

                                             "  (SELECT i.concessi_ssn FROM cart_righe_impegnative r" +
                                             "  JOIN cart_impegnative i ON i.tipo_operaz = 'ACC'" +
                                             "  AND r.codice = i.codice AND r.rowid_imp = i.rowid" +
                                             "  WHERE p.codice = r.codice AND p.rowid = r.rowid_tar" +
                                             "  LIMIT 1" +
                                             "  ) AS concessi_ssn" +

                                             "  FROM cart_accert p" +
                                             "  JOIN nos_002 n ON p.codice = n.codice" +
                                             "  JOIN pazienti h ON h.codice = n.codice" +
                                             "  LEFT JOIN cart_pazpbl f ON p.codice = f.codice AND p.pb_code = f.pb_code" +
                                             "  JOIN tab_acc t ON t.rowid = p.ac_code" +
                                             "  LEFT JOIN transcod_aggregated ta ON ta.codice_es = p.ac_code" +
                                             "  LEFT JOIN cart_descriz_aggregated d ON d.codice = p.codice AND d.userid = p.userid AND d.data_open = p.data_open AND d.rn2 = 1" +
                                             "  LEFT JOIN cart_visited_aggregated k ON k.codice = p.codice AND k.userid = p.userid AND k.data_open = p.data_open and k.rn = 1" +
                                             " WHERE n.pa_medi = @titolare_id" +
                                             " AND ac_code NOT IN ('1935','1946','2609',' 616',' 618')" +
                                             " AND p.ac_tipo != 'RIC'" +
                                             " AND (" +
                                             "    p.data_upd >= to_timestamp(@da_data, 'yyyymm')" +
                                             "    AND p.data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                                             "  )" +
                                             " ORDER BY h.cognome, h.nome";


                // ########### admission prescription ####################
                String sql_admissionPrescription = "" +
                                            " WITH cart_visited_aggregated AS (" +
                                            "     SELECT k.codice, k.userid, k.data_open, k.tipo, k.data_upd," +
                                            "     ROW_NUMBER() OVER (PARTITION BY k.codice, k.userid, k.data_open ORDER BY k.data_upd DESC) as rn" +
                                            "     FROM cart_visite k" +
                                            "  )," +
                                            "  cart_descriz_aggregated AS (" +
                                            "    SELECT d.codice, d.userid, d.data_open, d.de_descr, d.data_upd," +
                                            "     ROW_NUMBER() OVER (PARTITION BY d.codice, d.userid, d.data_open ORDER BY d.data_upd desc) as rn2" +
                                            "     FROM cart_descriz d" +
                                            " )" +
                                            " SELECT" +
                                            "     p.codice, p.pb_code, p.data_open, p.ac_des, p.indotto, p.ac_tipo, n.pa_medi," +
                                            "     h.cognome, h.nome, h.nascita, h.sesso," +
                                            "     ts2txt(p.data_upd, null) AS data_upd, ts2txt(p.time_last, null)," +
                                            "     f.nome_pbl, f.cp_code," +
                                            "     d.de_descr, k.tipo," +
                                            " CASE WHEN p.indotto = 'S'" +
                                            "  THEN COALESCE (" +
                                            "     (SELECT" +
                                            "     LEFT(o.valore, 1) FROM cart_virtual o" +
                                            "        WHERE o.codice = p.codice AND o.virtual_id = 'prescrizione_terapia'" +
                                            "        AND item_id = 'tipo_suggeritore' AND virtual_sub_id = p.rowid ) , 'S')" +
                                            "   ELSE '' END as branch_indotto," +
                                            "  (SELECT i.concessi_ssn FROM cart_righe_impegnative r" +
                                            "  JOIN cart_impegnative i ON i.tipo_operaz = 'ACC'" +
                                            "  AND r.codice = i.codice AND r.rowid_imp = i.rowid" +
                                            "  WHERE p.codice = r.codice AND p.rowid = r.rowid_tar" +
                                            "  LIMIT 1" +
                                            "  ) AS concessi_ssn" +

                                            "  FROM cart_accert p" +
                                            "  JOIN nos_002 n ON p.codice = n.codice" +
                                            "  JOIN pazienti h ON h.codice = n.codice" +
                                            "  LEFT JOIN cart_pazpbl f ON p.codice = f.codice AND p.pb_code = f.pb_code" +
                                            "  LEFT JOIN cart_descriz_aggregated d ON d.codice = p.codice AND d.userid = p.userid AND d.data_open = p.data_open AND d.rn2 = 1" +
                                            "  LEFT JOIN cart_visited_aggregated k ON k.codice = p.codice AND k.userid = p.userid AND k.data_open = p.data_open and k.rn = 1" +
                                            " WHERE n.pa_medi = @titolare_id" +
                                            " AND p.ac_code NOT IN ('1935','1946','2609',' 616',' 618')" +
                                            " AND p.ac_tipo = 'RIC'" +
                                            " AND (" +
                                            "    p.data_upd >= to_timestamp(@da_data, 'yyyymm')" +
                                            "    AND p.data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                                            "  )" +
                                            " ORDER BY h.cognome, h.nome";

                // ########### Anthropometric ####################
                String sql_anthropometric = "" +
                                     " WITH ac_values AS (" +
                                     "      SELECT codice, data_open, " +
                                     "             MAX(CASE WHEN ac_code = '1935' THEN ac_val END) AS height," +
                                     "             MAX(CASE WHEN ac_code = '1946' THEN ac_val END) AS weight," +
                                     "             MAX(CASE WHEN ac_code = '2609' THEN ac_val END) AS bmi," +
                                     "             MAX(data_upd ) as data_upd," +
                                     "             MAX(ac_code) as ac_code" +
                                     "      FROM cart_accert" +
                                     "      WHERE ac_code IN ('1935', '1946', '2609')" +
                                     "      AND (" +
                                     "            data_upd >= to_timestamp(@da_data, 'yyyymm')" +
                                     "            AND data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                                     "          )" +
                                     "      GROUP BY codice, data_open" +
                                     "  )" +
                                     " SELECT p.data_open, p.codice, n.pa_medi, p.time_last, h.cognome, h.nome, h.nascita, h.sesso," +
                                     "        ac.data_upd, ts2txt(p.time_last, null), " +
                                     "       ac.height, ac.weight, ac.bmi, " +
                                     "       d.de_descr, k.tipo, p.pb_code, f.nome_pbl, f.cp_code " +
                                     "  FROM cart_accert p" +
                                     "  JOIN nos_002 n ON p.codice = n.codice" +
                                     "  JOIN pazienti h ON h.codice = n.codice" +
                                     "  LEFT JOIN cart_pazpbl f ON p.codice = f.codice AND p.pb_code = f.pb_code" +
                                     "  LEFT JOIN ac_values ac ON ac.codice = p.codice AND ac.data_open = p.data_open" +
                                     "  LEFT JOIN cart_descriz d ON d.codice = p.codice AND d.data_open = p.data_open " +
                                     "  LEFT JOIN cart_visite k ON k.codice = p.codice AND k.data_open = p.data_open " +
                                     "  WHERE n.pa_medi = @titolare_id" +
                                     "  AND (p.ac_code = ac.ac_code)" +
                                     "  AND (" +
                                     "    p.data_upd >= to_timestamp(@da_data, 'yyyymm')" +
                                     "    AND p.data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                                     "  )" +
                                     "  ORDER BY h.cognome, h.nome";


                // ########### treatment ####################
                String sql_treatment =
                    " SELECT p.data_open, p.codice, n.pa_medi,  p.time_last, p.indotto, p.co_prezzo, " +
                    "        h.cognome, h.nome, h.nascita, h.sesso, " +
                    "        ts2txt(p.data_upd, null) AS data_upd, ts2txt(p.time_last, null), " +
                    "        d.de_descr, k.tipo, p.pb_code, f.nome_pbl, f.cp_code, " +
                    "        p.durata, p.po_des, p.co_codifa, " +
                    "        g.descrizione AS tipo " +
                    " FROM cart_terap p join nos_002 n on p.codice = n.codice join pazienti h on h.codice = n.codice" +
                    " left join cart_pazpbl f on p.codice = f.codice AND p.pb_code = f.pb_code " +
                    " left join cart_descriz d on d.codice = p.codice AND d.data_open = p.data_open " +
                    " left join cart_visite k on k.codice = p.codice AND k.data_open = p.data_open " +
                    " left join mn_v_prodotti v on p.co_codifa = v.codice_prodotto" +
                    " join mn_prodotti_fast l on l.codice_prodotto = v.codice_prodotto" +
                    " left join mn_v_tbl_generica g on g.codice = v.tipo_prodotto AND g.tipo = 'T_PRODOTTO' " +
                    " WHERE n.pa_medi = @titolare_id" +
                    " AND p.durata IS NOT NULL" +
                    " AND (" +
                    "    p.data_upd >= to_timestamp(@da_data, 'yyyymm')" +
                    "    AND p.data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                    "  )" +
                    " ORDER BY h.cognome, h.nome";

                // ########### Cardiovascular ####################
                String sql_cardiovascular = "" +
                                     " SELECT p.data_open, p.codice, " +
                                     " n.pa_medi, h.cognome, h.nome, h.nascita, h.sesso, " +
                                     " p.pb_code, f.nome_pbl, f.cp_code, " +
                                     " MAX(CASE WHEN p.ac_code = ' 616' then p.ac_val end) as hdl_cholesterol, " +
                                     " MAX(CASE WHEN p.ac_code = ' 618' then p.ac_val end) as total_cholesterol " +
                                     ", CASE " +
                                     "   WHEN " +
                                     "       EXISTS (" +
                                     "           SELECT 1" +
                                     "           FROM cart_pazpbl pb" +
                                     "           WHERE pb.codice = p.codice" +
                                     "           AND pb.cp_code ILIKE '250.%'" +
                                     "           AND (pb.data_close IS NULL or pb.data_open > pb.data_close)" +
                                     "           ) THEN true " +
                                     "  ELSE false " +
                                     " END AS risk_factor" +
                                     " FROM cart_accert p join nos_002 n on p.codice = n.codice" +
                                     " join pazienti h on h.codice = n.codice" +
                                     " LEFT JOIN cart_pazpbl f on p.codice = f.codice AND p.pb_code = f.pb_code" +
                                     " WHERE n.pa_medi = @titolare_id" +
                                     " AND (p.ac_code = ' 616' OR p.ac_code = ' 618')" +
                                     " AND (" +
                                     "    p.data_upd >= to_timestamp(@da_data, 'yyyymm')" +
                                     "    AND p.data_upd < to_timestamp( @da_data, 'yyyymm' ) + INTERVAL '1 month'" +
                                     "  )" +
                                     " GROUP BY p.codice, p.data_open, n.pa_medi, h.cognome, h.nome, h.nascita, h.sesso, p.pb_code, f.nome_pbl, f.cp_code" +
                                     " HAVING (MAX(CASE WHEN p.ac_code = ' 616' THEN p.ac_val END) IS NOT NULL) OR " +
                                     " (MAX(CASE WHEN p.ac_code = ' 618' THEN p.ac_val END)) IS NOT NULL" +
                                     " ORDER BY h.cognome, h.nome ";

                // One command is reused for every month and query, with its text and parameters
                // reset on each run. Every query keeps rows of patients whose pa_medi is the
                // practitioner and whose data_upd lies from the first day of @da_data up to, but
                // not including, one month later.
                using (DbCommand cmd = cnn.CreateCommand())
                {
                    int iprogrmonth = 0;
                    // D4 pads to four digits, so 0 becomes "0000".
                    String prog_tocompute = iprogrmonth.ToString("D4");
                    // Every patient's id in the output is replaced by this constant. The real
                    // patient code stays only as the in-memory dictionary key.
                    String key_prog = "1111";
                    String titolare_id_da_parametro = titolare_id;
                    // A .NET custom format string, not a date. 'T' is copied literally, and zzz
                    // adds the UTC offset as +hh:mm.
                    String data_elaborazione = "yyyy-MM-ddTHH:mm:sszzz";

                    // All eight queries take the same @titolare_id and @da_data. Drug
                    // prescriptions and treatments split cart_terap by durata being null or not.
                    // Diagnostic and admission prescriptions split cart_accert by ac_tipo being
                    // RIC or not, and both leave out the codes used by the anthropometric and
                    // cardiovascular queries.
                    Dictionary<string, string> thales_sql_data_collection = new Dictionary<string, string>
                    {
                        { "sql_problms", sql_problms },
                        { "sql_bloodpressure", sql_bloodpressure },
                        { "sql_drugPrescription", sql_drugPrescription },
                        { "sql_diagnosticPrescription", sql_diagnosticPrescription },
                        { "sql_admissionPrescription", sql_admissionPrescription },
                        { "sql_treatment", sql_treatment },
                        { "sql_anthropometric", sql_anthropometric },
                        { "sql_cardiovascular", sql_cardiovascular }
                    };

                    // Holds the patients gathered for the current month, keyed by patient code. It
                    // is emptied while that month's file is written, so each file contains only
                    // that month's rows.
                    Dictionary<string, JObject> patientDictionary = new Dictionary<string, JObject>();
                    JObject currentPatient = new JObject();

                    DateTime datefromLastTwoYears = DateTime.MinValue;
                    // ParseExact on yyyyMM gives the first day of the extraction month at
                    // midnight.
                    DateTime currentDateEstrazione = DateTime.ParseExact(annomese_estrazione, "yyyyMM", System.Globalization.CultureInfo.InvariantCulture);
                    
                    // Estrazione al massimo degli ultimi 36 mesi
                    DateTime dateOfToday = DateTime.Now;
                    // One month before now is the last month exported.
                    DateTime dateOfyesterdayDate = dateOfToday.AddMonths(-1);
                    // Whole months from the extraction month to last month. If the extraction
                    // month lies 40 months before last month, the result is 40, above 36, so the
                    // loop starts 36 months before last month and makes 37 passes. At 4 months
                    // before, it gives 4 and 5 passes, from the extraction month through last
                    // month.
                    int monthDiff = (dateOfyesterdayDate.Year - currentDateEstrazione.Year) * 12 + dateOfyesterdayDate.Month - currentDateEstrazione.Month;
                    if (monthDiff > 36)
                    {
                        datefromLastTwoYears = dateOfyesterdayDate.AddMonths(-36);
                    }
                    else 
                    {
                        datefromLastTwoYears = currentDateEstrazione;
                    }
                    
                    // Each pass covers one calendar month, formatted as yyyyMM for @da_data. The
                    // bound is now minus one month, so the current month is never exported, and an
                    // extraction month equal to the current month or later gives no passes at all.
                    for (DateTime currentDate = datefromLastTwoYears; currentDate <= dateOfToday.AddMonths(-1); currentDate = currentDate.AddMonths(1))
                    {
                        String currentYearMonth= currentDate.ToString("yyyyMM");

                        foreach (var item in thales_sql_data_collection)
                        { 
                            cmd.CommandText = item.Value;
                            // Each query may run for up to 600 seconds.
                            cmd.CommandTimeout = 600;
                            // Parameters are cleared first because the same command runs every
                            // query of every month.
                            cmd.Parameters.Clear();
                            BaseDao.AddParameter(cmd, "@titolare_id", DbType.String, titolare_id_da_parametro);
                            BaseDao.AddParameter(cmd, "@da_data", DbType.String, currentYearMonth);
                            using (DbDataReader reader = cmd.ExecuteReader())
                            {
                                // Remembers the last patient code logged, so consecutive rows for
                                // the same patient produce one debug line; the queries order rows
                                // by surname and name.
                                string lastestCode = String.Empty;
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        String cognome = reader["cognome"].ToString();
                                        String nome = reader["nome"].ToString();
                                        String data = reader["data_open"].ToString();
                                        String codeOfValue = reader["codice"].ToString();
                                        if (codeOfValue != lastestCode) {
                                            Logger.Debug(String.Format(" Letto  {0} {1} in {2}", cognome, nome, data));
                                            lastestCode = reader["codice"].ToString();
                                        }
                                        // Problems query: each row is a cart_pazpbl entry updated
                                        // in the month and becomes an observation with its opening
                                        // date, status, text, optional code and last update.
                                        if (item.Key == "sql_problms")
                                        {
                                            JObject observation = new JObject
                                            {
                                                { "observation_date", new JArray { DateTime.Parse(reader["data_open"].ToString()).ToString(data_elaborazione) } },
                                                { "status", new JArray { reader["pb_status"].ToString() } },
                                                { "value", new JArray { reader["nome_pbl"].ToString() } },
                                                { "code", new JArray { !(reader["cp_code"]).Equals(DBNull.Value) ? reader["cp_code"].ToString() : "" } },
                                                { "last_updated_date", new JArray { DateTime.Parse(reader["data_upd"].ToString()).ToString(data_elaborazione) } }
                                            };

                                            // The first row for a patient in this month creates
                                            // the JSON skeleton through SetPatient. Later rows
                                            // from any of the eight queries append to the same
                                            // object, and the same lookup repeats in every branch
                                            // below.
                                            if (!patientDictionary.ContainsKey(codeOfValue))
                                            {
                                                currentPatient = SetPatient(toRetUniqueUserID, codeOfValue, patientDictionary, reader);
                                            }
                                            else
                                            {
                                                currentPatient = patientDictionary[codeOfValue];
                                            }
                                            ((JArray)currentPatient["problemobservation"]).Add(observation);
                                        }
                                        // Blood pressure: p_min becomes diastolic and p_max
                                        // systolic, both read leniently and NaN when missing.
                                        // Problem, description and visit come from left joins, so
                                        // null columns give empty strings.
                                        if (item.Key == "sql_bloodpressure")
                                        {
                                            JObject observation = new JObject
                                            {
                                                {
                                                    "test", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            {
                                                                "diastolic", new JObject
                                                                {
                                                                    { "unit_of_measure", "mmHg" },
                                                                    { "value", ConvertStringToDoubleFromReader(reader,"p_min") }
                                                                }
                                                            },
                                                            {
                                                                "systolic", new JObject
                                                                {
                                                                    { "unit_of_measure", "mmHg" },
                                                                    { "value", ConvertStringToDoubleFromReader(reader,"p_max") }
                                                                }
                                                            }
                                                        }
                                                    }
                                                },
                                                {
                                                    "problem", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            { "code", !(reader["cp_code"]).Equals(DBNull.Value) ? reader["cp_code"].ToString() : "" },
                                                            { "value", !(reader["nome_pbl"]).Equals(DBNull.Value) ? reader["nome_pbl"].ToString() : "" }
                                                        }
                                                    }
                                                },
                                                {
                                                    "encounter", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            { "date", !(reader["data_upd"]).Equals(DBNull.Value) ? DateTime.Parse(reader["data_upd"].ToString()).ToString(data_elaborazione) : "" },
                                                            { "reason", !(reader["de_descr"]).Equals(DBNull.Value) ? reader["de_descr"].ToString() : "" },
                                                            { "type", GetEncounterType(reader) }
                                                        }
                                                    }
                                                }
                                            };

                                            if (!patientDictionary.ContainsKey(codeOfValue))
                                            {
                                                currentPatient = SetPatient(toRetUniqueUserID, codeOfValue, patientDictionary, reader);
                                            }
                                            else
                                            {
                                                currentPatient = patientDictionary[codeOfValue];
                                            }
                                            ((JArray)currentPatient["bloodpressure"]).Add(observation);
                                        }
                                        // Drug prescriptions come only from cart_terap rows with
                                        // no durata. The query's branch_indotto is, for suggested
                                        // rows (indotto 'S'), the first character of the suggester
                                        // value stored in cart_virtual, or 'S' when there is none;
                                        // for other rows it is empty.
                                        if (item.Key == "sql_drugPrescription")
                                        {

                                            JObject drugPrescriptionItem = CreateDrugPrescriptionObject(reader);
                                            JObject referral = new JObject
                                            {
                                                { "date", DateTime.Parse(reader["data_upd"].ToString()).ToString(data_elaborazione) },
                                                { "reason", reader["de_descr"].ToString() },
                                                {"type", GetEncounterType(reader)}
                                            };

                                            // Every prescription carries its item and one
                                            // encounter. The writer sorts prescriptions by that
                                            // encounter's date.
                                            JObject prescription = new JObject
                                            {
                                                { "drug_prescription_item", new JArray { drugPrescriptionItem } },
                                                { "encounter", new JArray { referral } }
                                            };

                                            if (!patientDictionary.ContainsKey(codeOfValue))
                                            {
                                                currentPatient = SetPatient(toRetUniqueUserID, codeOfValue, patientDictionary, reader);
                                            }
                                            else
                                            {
                                                currentPatient = patientDictionary[codeOfValue];
                                            }
                                            ((JArray)currentPatient["prescription"]).Add(prescription);
                                        }
                                        // Diagnostic prescriptions: cart_accert rows whose ac_tipo
                                        // is not RIC. The query's CTEs number visits and
                                        // descriptions per patient, user and opening date, newest
                                        // first, and join only number 1, so repeated rows there do
                                        // not multiply results. When the transcod lookup yields
                                        // nothing, codice_catalogo is "123" for an ac_code like
                                        // "AB123", and null otherwise.
                                        if (item.Key == "sql_diagnosticPrescription")
                                        {

                                            JObject diagnosticPrescriptionItem = CreateDiagnosticPrescriptionObject(reader);
                                            JObject referral = new JObject
                                            {
                                                { "date", DateTime.Parse(reader["data_upd"].ToString()).ToString(data_elaborazione) },
                                                { "reason", reader["de_descr"].ToString() },
                                                {"type", GetEncounterType(reader)}
                                            };

                                            JObject prescription = new JObject
                                            {
                                                { "diagnostic_prescription_item", new JArray { diagnosticPrescriptionItem } },
                                                { "encounter", new JArray { referral } }
                                            };

                                            if (!patientDictionary.ContainsKey(codeOfValue))
                                            {
                                                currentPatient = SetPatient(toRetUniqueUserID, codeOfValue, patientDictionary, reader);
                                            }
                                            else
                                            {
                                                currentPatient = patientDictionary[codeOfValue];
                                            }
                                            ((JArray)currentPatient["prescription"]).Add(prescription);
                                        }

                                        // Admission prescriptions are the RIC rows of cart_accert,
                                        // joined to the latest visit and description in the same
                                        // way as the diagnostic query.
                                        if (item.Key == "sql_admissionPrescription")
                                        {

                                            JObject admissionPrescriptionItem = CreateAdmissionPrescriptionObject(reader);
                                            JObject encounter = new JObject
                                            {
                                                { "date", DateTime.Parse(reader["data_upd"].ToString()).ToString(data_elaborazione) },
                                                { "reason", reader["de_descr"].ToString() },
                                                {"type", GetEncounterType(reader)}
                                            };

                                            JObject prescription = new JObject
                                            {
                                                { "admission_prescription_item", new JArray { admissionPrescriptionItem } },
                                                { "encounter", new JArray { encounter } }
                                            };

                                            if (!patientDictionary.ContainsKey(codeOfValue))
                                            {
                                                currentPatient = SetPatient(toRetUniqueUserID, codeOfValue, patientDictionary, reader);
                                            }
                                            else
                                            {
                                                currentPatient = patientDictionary[codeOfValue];
                                            }
                                            ((JArray)currentPatient["prescription"]).Add(prescription);
                                        }

                                        // Treatments are cart_terap rows that have a durata. The
                                        // direction starts at data_upd and ends durata days later;
                                        // discontinuation is written with an empty date.
                                        if (item.Key == "sql_treatment")
                                        {

                                            JObject discontinuation = new JObject
                                            {
                                                { "date", "" }
                                            };

                                            JObject direction = new JObject
                                            {
                                                { "duration", new JObject
                                                    {
                                                        { "begin_range_date", DateTime.Parse(reader["data_upd"].ToString()).ToString(data_elaborazione) },
                                                        { "end_range_date", !(reader["durata"]).Equals(DBNull.Value) ?  ComputeTreatmentEndDate(DateTime.Parse(reader["data_upd"].ToString()), Convert.ToSingle(reader["durata"])) : "" },
                                                        { "days", !(reader["durata"]).Equals(DBNull.Value) ? Convert.ToSingle(reader["durata"]) : float.NaN }
                                                    }
                                                },
                                                { "value", reader["po_des"].ToString() }
                                            };

                                            JObject problem = new JObject
                                            {
                                                { "code", !(reader["cp_code"]).Equals(DBNull.Value) ? reader["cp_code"].ToString() : "" },
                                                { "value", reader["nome_pbl"].ToString() }
                                            };

                                            JObject encounter = new JObject
                                            {
                                                { "date", DateTime.Parse(reader["data_upd"].ToString()).ToString(data_elaborazione) },
                                                { "reason", reader["de_descr"].ToString() },
                                                {"type", GetEncounterType(reader)}
                                            };

                                            JObject product = new JObject
                                            {
                                                { "aic_code", reader["co_codifa"].ToString() }
                                            };

                                            // character is Suggested for indotto S; otherwise
                                            // GetTreatmentCharacter gives Continuous or Normal
                                            // from the second character of co_prezzo.
                                            JObject treatment = new JObject
                                            {
                                                { "discontinuation", new JArray { discontinuation } },
                                                { "direction", new JArray { direction } },
                                                { "problem", new JArray { problem } },
                                                { "encounter", new JArray { encounter } },
                                                { "type", new JArray {GetProductKind(reader["tipo"].ToString())}},
                                                { "character", new JArray { (reader["indotto"].ToString().ToUpper() == "S" ? "Suggested" : GetTreatmentCharacter(reader)) } },
                                                { "product", new JArray { product } }
                                            };

                                            if (!patientDictionary.ContainsKey(codeOfValue))
                                            {
                                                currentPatient = SetPatient(toRetUniqueUserID, codeOfValue, patientDictionary, reader);
                                            }
                                            else
                                            {
                                                currentPatient = patientDictionary[codeOfValue];
                                            }
                                            ((JArray)currentPatient["treatment"]).Add(treatment);
                                        }
                                        // Anthropometric: the query pivots codes 1935, 1946 and
                                        // 2609 of the same patient and opening date into height,
                                        // weight and bmi. It joins back only the cart_accert row
                                        // whose code equals the group's MAX(ac_code). With all
                                        // three recorded, MAX is '2609', so that single row
                                        // carries all three values; with only height and weight it
                                        // is '1946'.
                                        if (item.Key == "sql_anthropometric")
                                        {
                                            JObject observation = new JObject
                                            {
                                                {
                                                    "test", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            {
                                                                "height", new JObject
                                                                {
                                                                    { "unit_of_measure", "cm" },
                                                                    { "value", ConvertStringToDoubleFromReader(reader,"height") }
                                                                }
                                                            },
                                                            {
                                                                "bmi", new JObject
                                                                {
                                                                    { "unit_of_measure", "kg/m^2" },
                                                                    { "value", ConvertStringToDoubleFromReader(reader,"bmi") }
                                                                }
                                                            },
                                                            {
                                                                "weight", new JObject
                                                                {
                                                                    { "unit_of_measure", "kg" },
                                                                    { "value", ConvertStringToDoubleFromReader(reader,"weight") }
                                                                }
                                                            }
                                                        }
                                                    }
                                                },
                                                {
                                                    "problem", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            { "code", !(reader["cp_code"]).Equals(DBNull.Value) ? reader["cp_code"].ToString() : "" },
                                                            { "value", reader["nome_pbl"].ToString() }
                                                        }
                                                    }
                                                },
                                                {
                                                    "encounter", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            { "date", DateTime.Parse(reader["data_upd"].ToString()).ToString(data_elaborazione) },
                                                            { "reason", reader["de_descr"].ToString() },
                                                            {"type", GetEncounterType(reader)}
                                                        }
                                                    }
                                                }
                                            };
                                            if (!patientDictionary.ContainsKey(codeOfValue))
                                            {
                                                currentPatient = SetPatient(toRetUniqueUserID, codeOfValue, patientDictionary, reader);
                                            }
                                            else
                                            {
                                                currentPatient = patientDictionary[codeOfValue];
                                            }
                                            ((JArray)currentPatient["anthropometric"]).Add(observation);
                                        }
                                        // Cardiovascular: codes ' 616' and ' 618', leading space
                                        // included, are grouped per patient, opening date and
                                        // problem into hdl_cholesterol and total_cholesterol. A
                                        // group is kept when it has at least one value.
                                        // risk_factor is true when the patient has an open problem
                                        // whose cp_code starts with the prefix in the query, and
                                        // it is written as "diabetes".
                                        if (item.Key == "sql_cardiovascular")
                                        {
                                            JObject observation = new JObject
                                            {
                                                {
                                                    "risk_factor", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            {"diabetes" , reader.GetBoolean(reader.GetOrdinal("risk_factor"))}
                                                        }
                                                    }
                                                },
                                                {
                                                    "problem", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            { "code", !(reader["cp_code"]).Equals(DBNull.Value) ? reader["cp_code"].ToString() : "" },
                                                            { "value", reader["nome_pbl"].ToString() }
                                                        }
                                                    }
                                                },
                                                {
                                                    "hdl_cholesterol", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            { "unit_of_measure", "mg/dl" },
                                                            { "value", ConvertStringToDoubleFromReader(reader,"hdl_cholesterol")}
                                                        }
                                                    }
                                                },
                                                {
                                                    "blood_sampling_date", new JArray
                                                    {
                                                        DateTime.Parse(reader["data_open"].ToString()).ToString(data_elaborazione)
                                                    }
                                                },
                                                {
                                                    "totalCholesterol", new JArray
                                                    {
                                                        new JObject
                                                        {
                                                            { "unit_of_measure", "mg/dl" },
                                                            { "value", ConvertStringToDoubleFromReader(reader,"total_cholesterol")}
                                                        }
                                                    }
                                                }
                                            };
                                            if (!patientDictionary.ContainsKey(codeOfValue))
                                            {
                                                currentPatient = SetPatient(toRetUniqueUserID, codeOfValue, patientDictionary, reader);
                                            }
                                            else
                                            {
                                                currentPatient = patientDictionary[codeOfValue];
                                            }
                                            ((JArray)currentPatient["cardiovascularrisk"]).Add(observation);
                                        }
                                    }
                                }
                            }
                        }

                        // A month in which no query returned a row writes no file.
                        if (patientDictionary.Count != 0)
                        {
                            // The file name is the identifier, " - ", the yyyyMM month, then
                            // .json.
                            filenameresult = _nometoRetUniqueUserID + " - "+ currentYearMonth + ".json";
                            // FileMode.Create overwrites a leftover file, and the nested writers
                            // are flushed and closed as the using blocks end.
                            using (FileStream fs = new FileStream(Path.Combine(folderpath_x, tmpFolderName, filenameresult), FileMode.Create))
                            {
                                using (BufferedStream bs = new BufferedStream(fs))
                                {
                                    using (StreamWriter sw = new StreamWriter(bs))
                                    {
                                        using (JsonTextWriter writer = new JsonTextWriter(sw))
                                        {
                                            writer.Formatting = Formatting.Indented;

                                            // Each file is one indented JSON array with one object
                                            // per patient.
                                            writer.WriteStartArray();

                                            // ToList copies the keys because the loop removes each
                                            // patient from the dictionary, which would break
                                            // enumeration of the live key collection.
                                            foreach (string key in patientDictionary.Keys.ToList())
                                            {
                                                JObject patient = patientDictionary[key];
                                                patient["id"].Replace(key_prog);
                                                // Prescriptions from the three prescription queries
                                                // are merged and ordered newest first by their first
                                                // encounter's date. That date was written in the
                                                // data_elaborazione format, which DateTime.Parse
                                                // reads back.
                                                JToken[] sortedPrescriptionsArray = ((JArray)patient["prescription"])
                                                    .OrderByDescending(prescription => DateTime.Parse((string)prescription["encounter"][0]["date"]))
                                                    .ToArray();

                                                patient["prescription"] = new JArray(sortedPrescriptionsArray);

                                                // Drops empty top-level sections, so a patient with
                                                // no treatments loses the treatment key.
                                                RemoveEmptyFields(patient);
                                                patient.WriteTo(writer);
                                                // Removing each patient here leaves the dictionary
                                                // empty for the next month.
                                                patientDictionary.Remove(key);
                                            }
                                            writer.WriteEndArray();
                                        }
                                    }
                                }
                            }
                        }

                    }
                    // ZipFile.CreateFromDirectory throws when the destination exists, so a
                    // same-named file from an earlier run in the same second is removed first.
                    if (File.Exists(filenamecompleto))
                    {
                        File.Delete(filenamecompleto);
                    }
                    // When no month had data no archive is created, yet the same path is returned
                    // to the caller.
                    if (Directory.GetFiles(monthlytmppath).Length != 0)
                    {
                        // The monthly JSON files become entries at the archive root; the temporary
                        // folder's own name is not included.
                        ZipFile.CreateFromDirectory(monthlytmppath, filenamecompleto);
                    }
                    // The recursive delete keeps the next run from zipping this run's JSON files
                    // again.
                    Directory.Delete(monthlytmppath,true);
                }
            return filenamecompleto;
        }

        /// <summary>
        /// Keeps, in one string value of the VERSIONI key under HKLM, a '|'-separated list of
        /// "&lt;fiscal code&gt;_&lt;yyyyMMddHHmmss&gt;" entries. With "AAA_S1|BBB_S2" stored,
        /// fiscal code BBB and stamp S3 give "AAA_S1|BBB_S3", while fiscal code CCC gives
        /// "AAA_S1|BBB_S2|CCC_S3". Nothing is written when the key cannot be opened.
        /// </summary>
        private void UpdateRegistryKey(string codiceFiscale, DateTime currentDate)
        {
            RegistryKey key = Registry.LocalMachine;
            string format = currentDate.ToString("yyyyMMddHHmmss");
            string keyName = "ANALISI_DORDENEX_INVIO";
            string newValue = string.Empty;
            // Opened writable because the same handle is used for SetValue. A missing key gives
            // null, which both the null-conditional read and the final check handle.
            RegistryKey regOpenKey = key.OpenSubKey(@"SOFTWARE\WOW6432Node\Elvetia-Dedalus\VERSIONI", true);
            string currentValue = regOpenKey?.GetValue(keyName)?.ToString();

            if (string.IsNullOrEmpty(currentValue))
            {
                newValue = $"{codiceFiscale}_{format}";
            }
            else
            {
                string[] splittedValue = currentValue.Split('|');
                bool codExist = false;
                for (int i = 0; i < splittedValue.Length; i++)
                {
                    // An entry counts when it starts with the fiscal code. The part after its
                    // first '_' is compared with the new stamp and replaced when different.
                    if (splittedValue[i].StartsWith(codiceFiscale))
                    {
                        codExist = true;
                        if (splittedValue[i].Split('_')[1] != format) {
                            splittedValue[i] = $"{codiceFiscale}_{format}";
                        }
                    }
                }

                if (!codExist)
                {
                    newValue = currentValue + $"|{codiceFiscale}_{format}";
                }
                else
                {
                    newValue = String.Join("|", splittedValue);
                }
            }
            if (regOpenKey != null)
            {
                regOpenKey.SetValue(keyName, newValue, RegistryValueKind.String);
                regOpenKey.Close();
            }
        }

        /// <summary>
        /// MD5 of fiscal code followed by user id, as 32 lowercase hex characters, with input bytes
        /// from Encoding.Default; ConvertMD5ToGuid turns it into the export identifier.
        /// </summary>
        private string ComputeMD5UserId(string userid, string codicefiscale)
        {
            // MD5 sul codice fiscale + codice utente
            string who = codicefiscale + userid;
            MD5 md5 = System.Security.Cryptography.MD5.Create();

            byte[] inputBytes = Encoding.Default.GetBytes(who);
            byte[] hash = md5.ComputeHash(inputBytes);
            // step 2, convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            who = sb.ToString().ToLower();
            return who;
        }
        /// <summary>
        /// Reads the hex text two characters per byte into 16 bytes. A string shorter than 32
        /// characters makes Substring throw, and non-hex characters make Convert.ToByte throw.
        /// </summary>
        private Guid ConvertMD5ToGuid(string md5Hash)
        {
            byte[] guidBytes = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                guidBytes[i] = Convert.ToByte(md5Hash.Substring(i * 2, 2), 16);
            }
            return new Guid(guidBytes);
        }
        /// <summary>
        /// Creates the patient object with every section as an empty array, so the branches can
        /// cast and Add without checks, stores it under patientCode and returns it. Gender maps "M"
        /// in any case to Male, and any other value, including empty, to Female.
        /// </summary>
        private JObject SetPatient(string userid, string patientCode, Dictionary<string, JObject> patientDictionary, DbDataReader reader)
        {
            // nascita is read with GetDateTime, so every query that can create a patient must
            // return it as a date.
            string ageRange = ComputeAgeRange(reader.GetDateTime(reader.GetOrdinal("nascita")));
            patientDictionary[patientCode]= new JObject
            {
                { "id", patientCode },
                { "anthropometric", new JArray() },
                {"problemobservation", new JArray() },
                {"practitioner", userid },
                { "prescription", new JArray() },
                { "treatment", new JArray() },
                { "cardiovascularrisk", new JArray() },
                {"gender" , reader["sesso"].ToString().ToUpper()=="M" ?  "Male" : "Female" },
                {"age_range", ageRange },
                { "bloodpressure", new JArray() }
            };
            return patientDictionary[patientCode];
        }
        /// <summary>
        /// Adds the duration in days, fractions included, so 7.5 adds seven days and twelve hours.
        /// The result uses the same format as data_elaborazione.
        /// </summary>
        private string ComputeTreatmentEndDate(DateTime startDate, float duration)
        {
            DateTime endDate = startDate.AddDays(duration);
            return endDate.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }
        /// <summary>
        /// Computes age in whole years as of today, one less when this year's birthday has not come
        /// yet. Ages 0–5 give "1", 6–10 "2", then ten-year bands up to 71–80 "9", and above 80
        /// "10". Someone who turned 34 this year falls in "5".
        /// </summary>
        private string ComputeAgeRange(DateTime dateOfBirth)
        {
            DateTime currentDate = DateTime.Today;

            int age = currentDate.Year - dateOfBirth.Year;

            if (currentDate < dateOfBirth.AddYears(age))
            {
                age--;
            }

            if (0 <= age && age <= 5)
            {
                return "1";
            }
            else if (6 <= age && age <= 10)
            {
                return "2";
            }
            else if (11 <= age && age <= 20)
            {
                return "3";
            }
            else if (21 <= age && age <= 30)
            {
                return "4";
            }
            else if (31 <= age && age <= 40)
            {
                return "5";
            }
            else if (41 <= age && age <= 50)
            {
                return "6";
            }
            else if (51 <= age && age <= 60)
            {
                return "7";
            }
            else if (61 <= age && age <= 70)
            {
                return "8";
            }
            else if (71 <= age && age <= 80)
            {
                return "9";
            }
            else
            {
                return "10";
            }

        }
        private double ConvertStringToDoubleFromReader(DbDataReader reader, string columnName)
        {
            string nominmaxmin = string.Empty;
            if (!(reader[columnName]).Equals(DBNull.Value))
            {
                nominmaxmin = reader[columnName].ToString().Trim();
                nominmaxmin = nominmaxmin.Replace(",", ".");
                nominmaxmin = Regex.Replace(nominmaxmin, @"[^0-9.\s]", "");
            }

            if (!string.IsNullOrEmpty(nominmaxmin) && !string.IsNullOrWhiteSpace(nominmaxmin) && !nominmaxmin.Equals("."))
            {
                return Convert.ToDouble(nominmaxmin, CultureInfo.InvariantCulture);
            }
            else
            {
                return double.NaN;
            }
        }
        /// <summary>
        /// Maps the two-letter visit type to its label. Null, empty or any other code gives the
        /// generic "other reason" label.
        /// </summary>
        private string GetEncounterType(DbDataReader reader)
        {
            string encounter = !(reader["tipo"]).Equals(DBNull.Value) ? reader["tipo"].ToString() : "";
            if (encounter == "ad")
            {
                encounter = "Visita ambulatoriale";
            }
            else if (encounter == "dd")
            {
                encounter = "Visita domiciliare";
            }
            else if (encounter == "td")
            {
                encounter = "Telefonata";
            }
            else if (encounter == "vd")
            {
                encounter = "VideoConsulto";
            }
            else if (encounter == "ai")
            {
                encounter = "Richiesta indiretta";
            }
            else if (encounter == "av")
            {
                encounter = "Consultazione schede";
            }
            else
            {
                encounter = "Contatto per altri motivi";
            }
            return encounter;
        }
        /// <summary>
        /// Builds the drug item from the product data joined by the query. duration_in_days is
        /// fixed at 0 because this query returns only rows whose durata is null.
        /// </summary>
        private JObject CreateDrugPrescriptionObject(DbDataReader reader)
        {
            _ = String.Empty;

            if (!(reader["durata"]).Equals(DBNull.Value))
            {
                Regex.Replace(reader["durata"].ToString(), @"[^0-9]", "");
            }

            JObject direction = new JObject
            {
                { "duration_in_days", Convert.ToSingle(0) },
                { "value", reader["po_des"].ToString() }
            };

            JObject advisor = new JObject
            {
                { "medical_branch", reader["branch_indotto"].ToString() }
            };

            JObject product = new JObject
            {
                {
                    "atc_class", new JObject
                    {
                        { "code", reader["co_atc"].ToString() },
                        { "value", reader["descr_alter"].ToString() }
                    }
                },
                {
                    "ingredient", new JObject
                    {
                        { "value", reader["descrizione"].ToString()},
                        { "code", reader["codice_ingredient"].ToString() }
                    }
                },
                { "aic_code", reader["co_codifa"].ToString() },
                { "brand", reader["ditta_pa"].ToString() },
                { "value", reader["co_des"].ToString() },
                {
                    "form", new JObject
                    {
                        { "value", reader["forma_pa"].ToString() },
                        { "code", reader["forma"].ToString() }
                    }
                },
                { "narcotic_category", (reader["stupef"].ToString() != "''") ? reader["stupef_pa"].ToString() : "" }
            };

            // GetPrintMode returns an anonymous type. dynamic reads its Key and Value at run time,
            // which works because that type lives in this same assembly.
            dynamic print_mode = GetPrintMode(reader);

            JObject print_mode_object = new JObject
            {
                   { "code", print_mode.Key },
                   { "value", print_mode.Value }
            };

            JObject problem = new JObject
            {
                { "code", !(reader["cp_code"]).Equals(DBNull.Value) ? reader["cp_code"].ToString() : "" },
                { "value", reader["nome_pbl"].ToString() }
            };

            // Only the digits of te_npezzi are kept, so "3 pz" gives 3; text with no digits gives
            // NaN.
            string quantity = string.Empty;

            if (!(reader["te_npezzi"]).Equals(DBNull.Value))
            {
                quantity = reader["te_npezzi"].ToString();
                quantity = Regex.Replace(quantity, @"[^0-9]", "");
            }

            // generic_substitution is NotReplaceable when co_prezzo starts with N in any case, and
            // type is NHSCovered when te_tipo starts with C. category is Suggested for indotto S,
            // otherwise from GetDrugCategory. co_prezzo "NC" gives NotReplaceable and, for a
            // non-suggested row, Repetitive.
            JObject drugPrescriptionItem = new JObject
            {
                { "direction", direction },
                { "criteria", reader["te_fascia"].ToString() },
                { "generic_substitution", reader["co_prezzo"].ToString().Length > 0 && reader["co_prezzo"].ToString().ToUpper().StartsWith("N") ? "NotReplaceable" : "Replaceable" },
                { "advisor", advisor },
                { "type", reader["te_tipo"].ToString().ToUpper().StartsWith("C") ? "NHSCovered" : "NHSUncovered" },
                { "kind", GetProductKind(reader["tipo_pa"].ToString()) },
                { "product", product },
                { "print_mode", print_mode_object },
                { "problem", problem },
                { "quantity",  (quantity != null && !string.IsNullOrEmpty(quantity) && !string.IsNullOrWhiteSpace(quantity)) ? Convert.ToSingle(quantity) : float.NaN },
                { "category",  (reader["indotto"].ToString().ToUpper() == "S" ? "Suggested" : GetDrugCategory(reader)) },
                { "aifa_note", reader["nota_aifa"].ToString() }
            };
            return drugPrescriptionItem;
        }
        /// <summary>
        /// Chooses the print mode from co_des: null gives "0" Unspecified, text containing the
        /// middle dot '·' gives "2" GenericName, and any other text gives "1" TradeName.
        /// </summary>
        private object GetPrintMode(DbDataReader reader)
        {
            Dictionary<string, string> values = new Dictionary<string, string>
            {
                {"0", "Unspecified" },
                {"1", "TradeName" },
                {"2","GenericName" },
                { "3", "GenericName&TradeName" },
                { "4","TradeName&GenericName" }
            };

            if (!(reader["co_des"]).Equals(DBNull.Value))
            {
                if (reader["co_des"].ToString().Contains("·"))
                {
                    return new
                    {
                        Key = "2",
                        Value = values["2"]
                    };
                }
                else
                {
                    return new
                    {
                        Key = "1",
                        Value = values["1"]
                    };
                }
            }
            else
            {
                return new
                {
                    Key = "0",
                    Value = values["0"]
                };
            }
        }
        /// <summary>
        /// Repetitive when the second character of co_prezzo is C in any case; Normal otherwise,
        /// including strings shorter than two characters.
        /// </summary>
        private string GetDrugCategory(DbDataReader reader)
        {
            String comparison = reader["co_prezzo"].ToString();
            if ( reader["co_prezzo"].ToString().Length > 1)
            {
                if (comparison[1].ToString().ToUpper() == "C") { 
                    return "Repetitive";
                }
            }
            return "Normal";
        }
        /// <summary>
        /// Same test as GetDrugCategory, with Continuous as the matching label.
        /// </summary>
        private string GetTreatmentCharacter(DbDataReader reader)
        {
            String comparison = reader["co_prezzo"].ToString();
            if (reader["co_prezzo"].ToString().Length > 1)
            {
                if (comparison[1].ToString().ToUpper() == "C")
                {
                    return "Continuous";
                }
            }
            return "Normal";
        }
        
       /// <summary>
       /// Prefix test on the uppercased text. PARAFARMACO does not start with FARMACO, so the first
       /// test does not catch it. Anything unmatched, including empty text, gives an empty string,
       /// which stays in the output because RemoveEmptyFields checks only top-level properties.
       /// </summary>
       private string GetProductKind(string productKind)
        {
            productKind = productKind.ToUpper();

            if (productKind.StartsWith("FARMACO"))
            {
                productKind = "Drug";
            }
            else if (productKind.StartsWith("PARAFARMACO"))
            {
                productKind = "Parapharmaceutical";
            }
            else if (productKind.StartsWith("OMEOPATICO"))
            {
                productKind = "Homeopatic";
            }
            else
            {
                productKind = "";
            }
            return productKind;
        }
        /// <summary>
        /// Looks up the medical-branch description for the row's ac_tipo in two tables read through
        /// RGREngine, then builds the diagnostic item. Any failure in the lookup is swallowed and
        /// leaves the description empty, which also leaves kind as Diagnostic.
        /// </summary>
        private JObject CreateDiagnosticPrescriptionObject(DbDataReader reader)
        {

            String branch_description="";
            try {
                RGREngine rgregole = new RGREngine();
                int n_righe_con_codici_regionali = rgregole.Millecab_row_count("cataloghi_regionali_2");
                String tipo_cod  = "";            
                String origine_codice_branca_ = "";
                String acc_code_regionale = "";
                int n_righe_branche = rgregole.Millecab_row_count("branche");
                String acc_flag = "";
                String origine_codice = "";
                String codice_regionale = "";
                String descrizione_regionale = "";
                
                using (MilleBridge.MilleDbStorage eng = new MilleBridge.MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()))) { 
                    String ret = eng.GetRecuperaCodiceRegione();
                    // Builds the catalogue type for the region: a region code R gives "REF_R000".
                    acc_code_regionale = "REF_" + ret + "000";
                }
                // Rows are numbered from 1. The loop stops at the first catalogue row whose
                // tipo_cod matches; if none matches, origine_codice_branca_ keeps the value of the
                // last row read.
                for (int i = 1; i <= n_righe_con_codici_regionali; i++ ) { 
                    tipo_cod =  rgregole.Millecab_get_item_string("cataloghi_regionali_2", i, "tipo_cod") ;
                    origine_codice_branca_ = rgregole.Millecab_get_item_string("cataloghi_regionali_2", i, "origine_codice_branca");
                    if (tipo_cod == acc_code_regionale) {
                        break;
                    }
                }
                // The first branch row flagged A whose codice equals ac_tipo, and whose origin is
                // either the region's catalogue origin or MW, supplies the description.
                for ( int i = 1; i <= n_righe_branche; i++){
                    acc_flag = rgregole.Millecab_get_item_string("branche", i, "acc_flag");
                    origine_codice = rgregole.Millecab_get_item_string("branche", i, "origine_codice");
                    codice_regionale = rgregole.Millecab_get_item_string("branche", i, "codice");
                    descrizione_regionale = rgregole.Millecab_get_item_string("branche", i, "descrizione");
                    if ( acc_flag == "A" && origine_codice == origine_codice_branca_ && codice_regionale == reader["ac_tipo"].ToString() )
                    {
                        branch_description = descrizione_regionale;
                        break;
                    }
                    if (acc_flag == "A" && origine_codice == "MW" && codice_regionale == reader["ac_tipo"].ToString())
                    {
                        branch_description = descrizione_regionale;
                        break;
                    }
                }
            }
            catch (Exception) {
            }
            // Whole-word, case-insensitive match for "lab", optionally followed by a dot or comma,
            // or for "laboratorio". A description such as "Laboratorio analisi" makes the kind
            // LaboratoryExamination.
            String reLab = @"\b[Ll]ab[\.,]?\b|\blaboratorio\b";
            String Kind = "Diagnostic";
            if (!String.IsNullOrEmpty(branch_description) && Regex.IsMatch(branch_description, reLab, RegexOptions.IgnoreCase))
                    Kind = "LaboratoryExamination";
            JObject diagnosticPrescriptionItem = new JObject
            {
                { "medical_branch", new JObject
                    {
                        {"regional_code" ,reader["codice_catalogo"].ToString()},
                        {"value" , branch_description  }
                    }
                },
                { "nhs_fees_range_code", reader["acc_nt_code"].ToString() },
                { "regional_code", reader["ac_tipo"].ToString() },
                { "value", reader["ac_des"].ToString() }
            };

            // quantity is 1 when any procedure field has non-empty text and NaN otherwise.
            // category and type follow indotto and concessi_ssn being S.
            JObject drugPrescriptionItem = new JObject
            {
                { "category", (reader["indotto"].ToString().ToUpper() == "S" ? "Suggested" : "Normal") },
                { "type", (reader["concessi_ssn"].ToString().ToUpper() == "S" ? "NHSCovered" : "NHSUncovered") },
                { "procedure", diagnosticPrescriptionItem },
                { "problem", new JObject
                    {
                        { "code", !(reader["cp_code"]).Equals(DBNull.Value) ? reader["cp_code"].ToString() : "" },
                        { "value", reader["nome_pbl"].ToString() }
                    }
                },
                { "kind", Kind },
                { "quantity",  ( diagnosticPrescriptionItem != null && diagnosticPrescriptionItem.Properties().Any(p => !string.IsNullOrEmpty(p.Value?.ToString()))) ? Convert.ToSingle(1) : float.NaN },
                { "advisor", new JObject
                    {
                        { "medical_branch", reader["branch_indotto"].ToString() }
                    }
                }
            };
            return drugPrescriptionItem;
        }
        /// <summary>
        /// Admission item: quantity fixed at 1, kind Admission, and category and NHS type taken
        /// from indotto and concessi_ssn as in the diagnostic item.
        /// </summary>
        private JObject CreateAdmissionPrescriptionObject(DbDataReader reader)
        {
            JObject problem = new JObject
            {
                { "value", reader["nome_pbl"].ToString() },
                { "code", !(reader["cp_code"]).Equals(DBNull.Value) ? reader["cp_code"].ToString() : "" }
            };

            JObject advisor = new JObject
            {
                { "medical_branch", reader["branch_indotto"].ToString() }
            };

            JObject prescriptionItem = new JObject
            {
                { "category", (reader["indotto"].ToString().ToUpper() == "S" ? "Suggested" : "Normal") },
                { "quantity", Convert.ToSingle(1) },
                { "problem", problem },
                { "type", (reader["concessi_ssn"].ToString().ToUpper() == "S" ? "NHSCovered" : "NHSUncovered") },
                { "kind", "Admission" },
                { "advisor", advisor }
            };
            return prescriptionItem;
        }
        /// <summary>
        /// Only top-level properties are checked, and "id" is always kept. A property is removed
        /// when its value is null, an object with no children, an empty array or an empty string.
        /// Looping over a ToList copy allows removal during the loop.
        /// </summary>
        private void RemoveEmptyFields(JObject patient)
        {
            foreach (JProperty property in patient.Properties().ToList())
            {
                if (property.Name == "id") continue;

                if (property.Value == null)
                {
                    patient.Remove(property.Name);
                }
                else if (property.Value.Type == JTokenType.Object)
                {
                    JObject obj = (JObject)property.Value;
                    if (!obj.HasValues)
                    {
                        patient.Remove(property.Name);
                    }

                }
                else if (property.Value.Type == JTokenType.Array)
                {
                    JArray arr = (JArray)property.Value;
                    if (arr.Count == 0)
                    {
                        patient.Remove(property.Name);
                    }
                }
                else if (property.Value.Type == JTokenType.String && string.IsNullOrEmpty(property.Value.ToString()))
                {
                    patient.Remove(property.Name);
                }
            }
        }
        String th_acc = "SELECT n.pa_medi, a.userid, h.codiceth, a.rowid, a.data_open, a.pb_code,"+
    "       p.cp_code, p.cp_cod2, CASE WHEN a.indotto = 'S' THEN COALESCE( "+
    "                    (SELECT LEFT( v.valore,1) FROM cart_virtual v "+
    "                      WHERE v.codice=a.codice "+
    "                        AND v.virtual_id = 'prescrizione_accertamento' "+
    "                        AND item_id='tipo_suggeritore' "+
    "                        AND virtual_sub_id=a.rowid  LIMIT 1 ) "+
    "                    , 'S') ELSE a.indotto END as indotto, cast( a.euro AS decimal(12,2) ) as euro_calcolato, "+
    " a.ac_ese, a.num_ese, a.cod_ese, a.ac_des, "+
    "       a.ac_val, a.ac_tipo, a.ac_out, a.ac_ripe, a.ac_code, "+
    "       a.ac_nt_code, a.ac_norma, a.ac_um, a.rowid_master, ts2txt(a.data_upd, null), ts2txt(a.time_last, null)"+
    "  FROM cart_accert a join nos_002 n on a.codice = n.codice " +
    "       LEFT OUTER JOIN cart_problemi p on p.codice = a.codice and p.rowid = a.ur_pb_id " +
    "  JOIN temp_pazientithales as h on h.codice = a.codice"+
    " WHERE n.pa_medi = @titolare_id  AND " +
    "       a.time_last > datetime( @da_data )";

        String th_ter = "SELECT n.pa_medi, c.userid, h.codiceth, c.rowid, c.data_open, c.pb_code, " +
    "       p.cp_code, p.cp_cod2, CASE WHEN c.indotto = 'S' THEN COALESCE((SELECT LEFT(v.valore,1) " +
    "                 FROM cart_virtual v " +
    "                 WHERE v.codice = c.codice AND v.virtual_id = 'prescrizione_terapia' " +
    "                   AND item_id = 'tipo_suggeritore' " +
    "                   AND virtual_sub_id = c.rowid " +
    "               ) , 'S') ELSE c.indotto END as indotto, "+
    " cast(CASE WHEN c.euro IS NULL " +
    "   AND coalesce(c.co_prezzo, '0') > 0 THEN " +
    "  cast(fixasreal(c.co_prezzo, null) as real) / 1936.27 ELSE c.euro " +
    "  END " +
    "  AS decimal(12, 2)) as euro_calcolato, " +
    "  c.te_ese, c.num_ese, c.cod_ese, c.co_des, " +
    "       (CASE trim(coalesce(c.co_codifa, ''))" +
    "         WHEN '' then 'I' " +
    "         ELSE 'M' " +
    "         END ) as Industriale, " +
    "         c.durata, c.tipo_durata, c.somm_die, c.unita_per_somm, " +
    "  c.co_codifa, c.po_des, c.te_c_flag, c.te_attivo, c.co_atc, c.te_fascia, c.te_fascia_o, c.te_npezzi, ts2txt(c.data_upd, null), ts2txt(c.time_last, null)" +
    "  FROM cart_terap c join nos_002 n on c.codice = n.codice " +
    "       LEFT OUTER JOIN cart_problemi p on p.codice = c.codice and p.rowid = c.ur_pb_id" +
    " JOIN temp_pazientithales as h on h.codice = c.codice"+
    " WHERE n.pa_medi =  @titolare_id  AND " +
    "       c.time_last >  datetime( @da_data ) ";

        String th_med = " SELECT u.userid, u.nomepass, u.nomeuser, u.nascita, " +
    "       u.tipo_utente, u.abilitazione, u.provincia, " +
    "       u.rrs_attivazione, u.cognomeuser, u.macchina_id, " +
    "       ts2txt(u.time_accesso, null ), " +
    " ts2txt(u.data_upd, null), ts2txt(u.time_last, null)" +
    " FROM users u " +
    " WHERE u.userid =  @titolare_id  AND " +
    " u.time_last >  datetime( @da_data )";

        String th_vis = "SELECT n.pa_medi, v.userid, h.codiceth, v.rowid, v.data_open, v.ora, v.tipo, ts2txt(v.data_upd, null), ts2txt(v.time_last, null) " +
    "  FROM cart_visite v join nos_002 n on v.codice = n.codice" +
    " JOIN temp_pazientithales as h on h.codice = v.codice"+
    " WHERE n.pa_medi =  @titolare_id " +
    " AND v.time_last >  datetime( @da_data )";

        String th_pro = "SELECT n.pa_medi, p.userid, h.codiceth, p.pb_code, p.data_open, p.cp_code, " +
    "       p.cp_cod2, p.nome_pbl, p.pb_status, p.modalita, ts2txt(p.data_upd, null), ts2txt(p.time_last, null)" +
    " FROM cart_pazpbl p join nos_002 n on p.codice = n.codice" +
    " JOIN temp_pazientithales as h on h.codice = p.codice"+
    " WHERE n.pa_medi =  @titolare_id " +
    " AND p.time_last >  datetime( @da_data ) ";

        /// <summary>
        /// Patient records with the birth date reduced to the first day of its month, plus choice,
        /// revocation and citizenship fields.
        /// </summary>
        String th_paz = "SELECT n.pa_medi, p.userid, h.codiceth, p.sesso, ymd(year(p.nascita), month(p.nascita), 1), p.decesso, " +
    "       n.pa_dscelta, n.pa_drevoca, n.pa_cit, n.pa_cit_codice, " +
    "       p.pa_convenzione, ts2txt(p.data_upd, null), ts2txt(p.time_last, null)" +
    "  FROM pazienti p join nos_002 n on p.codice = n.codice " +
    " JOIN temp_pazientithales as h on h.codice = p.codice"+
    " WHERE n.pa_medi =  @titolare_id " +
    " AND p.time_last >  datetime( @da_data)";

        /// <summary>
        /// Session-scoped temporary table mapping each patient code to the code written in the
        /// exports. Its primary key rejects a second row for the same patient.
        /// </summary>
        String th_temp_table = "create temporary table TEMP_PAZIENTITHALES ( CODICE character varying(22) NOT NULL, CODICETH character varying(22), "+
                          "constraint PAZIENTITHALES_PKEY primary key (CODICE))";
        String th_paz_fog = " insert into TEMP_PAZIENTITHALES ( codice, codiceth ) "+
                            " SELECT p.codice, case when attivata = '1' or @tipo1 = '1' then p.codice "+
                            " else 'AN-'||n.pa_medi||'-' ||right('000000000000'||row_number() over (order by random() ), 11)  "+
                            " end   "+
                            "  FROM pazienti p join nos_002 n on p.codice = n.codice"+
                            " left join autorizzazioni as a on a.codice = p.codice and a.tipo = 'THALES_invio_hs' "+
                            " WHERE n.pa_medi =  @titolare_id  "+
                            " and ( ( "+
                            " attivata = '1' and @tipo2 = '2' ) or @tipo3 != '2' ) "+
                            " and ( coalesce(attivata, 'X' ) != '0' ) ";

        String th_dia = "SELECT n.pa_medi, p.userid, h.codiceth, p.rowid, p.data_open, p.pb_code, " +
    "       p.cp_code, p.cp_cod2, p.pr_descr, p.addenda, p.modo_append, ts2txt(p.data_upd, null), ts2txt(p.time_last, null)" +
    " FROM cart_problemi p join nos_002 n on p.codice = n.codice" +
    " JOIN temp_pazientithales as h on h.codice = p.codice" +
    " WHERE n.pa_medi =  @titolare_id " +
    " AND p.time_last >  datetime( @da_data )";

        String th_des = "SELECT n.pa_medi, d.userid, h.codiceth, d.rowid, d.data_open, d.pb_code, " +
    "       d.de_descr, d.de_flag, ts2txt(d.data_upd, null), ts2txt(d.time_last, null)" +
    " FROM cart_descriz d join nos_002 n on d.codice = n.codice" +
    " JOIN temp_pazientithales as h on h.codice = d.codice "+
    " WHERE n.pa_medi =  @titolare_id " +
    " AND d.time_last >  datetime( @da_data )";

        String th_ric = "SELECT n.pa_medi, r.userid, h.codice, r.rowid, r.data_open, r.pb_code, " +
    "       p.cp_code, p.cp_cod2, CASE WHEN r.indotto = 'S' THEN COALESCE( "+
    "                (SELECT LEFT( v.valore,1) FROM cart_virtual v "+
    "                  WHERE v.codice=r.codice "+
    "                    AND v.virtual_id = 'prescrizione_richiesta' "+
    "                    AND item_id='tipo_suggeritore' "+
    "                    AND virtual_sub_id=r.rowid ) "+
    "                , 'S') ELSE r.indotto END as indotto, "+
    "cast(CASE WHEN r.euro IS NULL " +
    "   AND coalesce(r.ri_costo, '0') > 0 THEN " +
    "  cast(fixasreal(r.ri_costo, null) as real) / 1936.27 ELSE r.euro " +
    "  END " +
    "  AS decimal(12, 2)) as euro_calcolato, "+
    "r.ri_ese, r.num_ese, r.cod_ese, r.ri_des, " +
    "       r.ri_qta, r.ri_sede, r.ri_tipo, r.ri_code, " +
    "       r.ri_co_sede, r.ri_nt_code, ts2txt(r.data_upd, null), ts2txt(r.time_last, null)" +
    " FROM cart_riabil r join nos_002 n on r.codice = n.codice " +
    "      LEFT OUTER JOIN cart_problemi p on p.codice = r.codice and p.rowid = r.ur_pb_id "+
    " JOIN temp_pazientithales as h on h.codice = r.codice"+
    " WHERE n.pa_medi =  @titolare_id " +
    " AND r.time_last >  datetime( @da_data )";

        String th_pre = "SELECT n.pa_medi, p.userid, h.codiceth, p.rowid, p.data_open, p.p_min, " +
    "       p.p_max, p.p_terap, p.frequenza, ts2txt(p.data_upd, null), ts2txt(p.time_last, null)" +
    " FROM cart_press p join nos_002 n on p.codice = n.codice" +
    " JOIN temp_pazientithales as h on h.codice = p.codice" +
    " WHERE n.pa_medi =  @titolare_id " +
    " AND p.time_last >  datetime( @da_data )";

        String th_vac = "SELECT n.pa_medi, v.userid, h.codiceth, v.rowid, v.va_data, v.va_tipo, " +
    "       v.va_note, v.va_scad, v.va_rich, v.va_code, ts2txt(v.data_upd, null), ts2txt(v.time_last, null)" +
    " FROM cart_vaccini v join nos_002 n on v.codice = n.codice" +
    " JOIN temp_pazientithales as h on h.codice = v.codice"+
    " WHERE n.pa_medi =  @titolare_id " +
    " AND v.time_last >  datetime( @da_data )";

        String th_int = "SELECT n.pa_medi, i.userid, h.codiceth, i.rowid, i.data_open, " +
    "       i.in_codifa, i.in_codes, i.in_attivo, " +
    "       i.in_nota, i.co_atc, ts2txt(i.data_upd, null), ts2txt(i.time_last, null)" +
    " FROM cart_intoll i join nos_002 n on i.codice = n.codice" +
    " JOIN temp_pazientithales as h on h.codice = i.codice" +
    " WHERE n.pa_medi =  @titolare_id " +
    " AND i.time_last >  datetime( @da_data )";

        String th_ese = "SELECT n.pa_medi, e.userid, h.codice, e.rowid, e.data_open, " +
    "       e.cod_ese, e.motese, e.numese, e.sigla_si, " +
    "       e.dese, e.dscdese, ts2txt(e.data_upd, null), ts2txt(e.time_last, null)" +
    " FROM cart_paz_ese e join nos_002 n on e.codice = n.codice" +
    " JOIN temp_pazientithales as h on h.codice = e.codice"+
    " WHERE n.pa_medi =  @titolare_id " +
    " AND e.time_last >  datetime( @da_data )";
    }
}
