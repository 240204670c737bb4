/*
 * Console entry point that performs a user's first full synchronisation with the cloud. Main
 * configures logging, refuses to run beside another instance, parses /U=, /H=, /L= and /M= options
 * and selects local or remote database parameters. ForzaPrimoInvio then validates the user, email
 * and cloud credentials, optionally switches to JWT authentication and aborts if a first send is
 * already running or was done before. After that it uploads all local patients through
 * SendPatients and downloads server patients through DischargePatients. Agenda, user and
 * prescriptions are synchronised last, and the user lock is reset in a finally block.
 */
using Beans;
using DAO;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using log4net;
using log4net.Appender;
using log4net.Config;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using MilleBridge.Queue;
using SyncClient;
using SyncMLContract;
using SyncMLLibCommon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Windows.Forms;
using Utility;

namespace SyncMLProcessor
{
    class Program
    {
        private static ILog Logger;
        /// <summary>
        /// Reused while building the path: it ends up holding the full path of the log4net
        /// configuration file.
        /// </summary>
        private static string logFilePath = string.Empty;
        /// <summary>
        /// Holds the file of the first plain or rolling file appender found.
        /// </summary>
        private static string fileName = string.Empty;
        /// <summary>
        /// Set once by Main before ForzaPrimoInvio runs; GetProxy and every adapter and worker
        /// depend on it.
        /// </summary>
        private static DBConnectionParams dbLocal = null;

        /// <summary>
        /// Order matters: logging is configured before anything logs, and dbLocal is assigned
        /// before ForzaPrimoInvio, which needs it.
        /// </summary>
        static void Main(string[] args)
        {
            string _cmdLine = string.Empty;
            string sUserIdEsa = string.Empty;
            string sUnattendedRun = string.Empty;
            string sConnectToLocal = string.Empty;
            string sEmailToNotifyEndOfFirstSend = string.Empty;

            //Retrieve log file name
			logFilePath = Path.Combine(logFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "syncProcessorLog4net.xml");
            // The configuration is read from LogCfg/syncProcessorLog4net.xml under the
            // application's base directory.
            FileInfo fileLog = new FileInfo(logFilePath);
            XmlConfigurator.Configure(fileLog);
            Logger = LogManager.GetLogger(typeof(Program));
            var appenders = Logger.Logger.Repository.GetAppenders();
            foreach (var appender in appenders)
            {
                Type appenderType = appender.GetType();
                // Exact type comparison, so only FileAppender or RollingFileAppender themselves
                // match, and the first match wins.
                if (appenderType.Equals(typeof(FileAppender)) || appenderType.Equals(typeof(RollingFileAppender)))
                {
                    fileName = ((FileAppender)appender).File;
                    break;
                }
            }

            #region CheckAvoidMultiLogin

            var ps = Process.GetProcessesByName("SyncMLProcessor");

            // The list includes this process, so a count above one means another instance is
            // already running and this one exits.
            if (ps.Length > 1)
            {
                Logger.Error(" Più processi avviati. N° avviati " + ps.Length.ToString());
                return;
            }
            #endregion

            // Joins the arguments with a trailing pipe each, e.g. /U=abc and /H=1 become
            // "/U=abc|/H=1|". No arguments leave an empty string, and the program exits.
            for (int i = 0; i < args.Length; i++)
            {
                _cmdLine += args[i].ToString();
                _cmdLine += "|";
            }
            if (_cmdLine == string.Empty)
                return;
            // Options that are absent come back as empty strings.
            ParseCommandLine(_cmdLine, out sUserIdEsa, out sUnattendedRun, out sConnectToLocal, out sEmailToNotifyEndOfFirstSend);

            #region nasconde la console
            // Only the exact value "1" hides the console.
            if (sUnattendedRun == "1")
            {
                Utils.HideConsole();
            }
            #endregion

            // Any value other than "true", in any letter case, including an empty one, selects the
            // non-local parameters.
            if (sConnectToLocal.ToLower().Equals("true"))
            {
                dbLocal = GenericUtils.GetParamsForLocalMillePs_dsn(
                    GenericUtils.MilleDbCnnString());
            }
            else
            {
                dbLocal = GenericUtils.GetParamsFromMillePs_dsn(
                    GenericUtils.MilleDbCnnString());
            }

            ForzaPrimoInvio(sUserIdEsa.esa2string(), sUnattendedRun, sEmailToNotifyEndOfFirstSend);

        }

        /// <summary>
        /// Each output is taken independently from the pipe-joined command line, so option order
        /// does not matter.
        /// </summary>
        private static void ParseCommandLine(string sCommandLine, out string sUserIdEsa,out string sUnattendedRun,
            out string sConnectToLocal, out string sEmailToNotifyEndOfFirstSend)
        {
            sUserIdEsa = ExtractOptionValue(sCommandLine, "/U=");
            sUnattendedRun = ExtractOptionValue(sCommandLine, "/H=");
            sConnectToLocal = ExtractOptionValue(sCommandLine, "/L=");
            sEmailToNotifyEndOfFirstSend = ExtractOptionValue(sCommandLine, "/M=");
        }

        /// <summary>
        /// Returns the text after the option's '=' up to the next pipe, or to the end. For
        /// "/U=abc|/H=1|" and "/U=", '=' is at 2 and the pipe at 6, so Substring(3, 3) gives "abc".
        /// A missing option yields "".
        /// </summary>
        private static string ExtractOptionValue(string CmdLine, string Option)
        {
            string retvalue = string.Empty;
            int opt_start = CmdLine.IndexOf(Option);
            if (opt_start >= 0)
            {
                int opt_end = CmdLine.IndexOf("=", opt_start);
                if (opt_end >= 0)
                {

                    int val_len = CmdLine.IndexOf("|", opt_end + 1);
                    if (val_len >= 0)
                        retvalue = CmdLine.Substring(opt_end + 1, val_len - opt_end - 1);
                    else
                        retvalue = CmdLine.Substring(opt_end + 1);
                }
            }
            return retvalue;
        }

        /// <summary>
        /// Every abort path logs, prints a message and waits for Enter before returning. The
        /// parameter sUnattendedRun only decides whether a confirmation dialog may appear.
        /// </summary>
        private static void ForzaPrimoInvio(string userId,string sUnattendedRun, string email = "")
        {
            Logger.Info("--- ForzaPrimoInvio " + System.DateTime.Now.ToString() + " ---");
            Console.WriteLine("--- ForzaPrimoInvio " + System.DateTime.Now.ToString() + " ---");

            IUser user = null;
            using (UserAdapter a = new UserAdapter(dbLocal))
            {
                user = a.GetUserFromId(userId);
            }
            // An email passed with /M= takes precedence; the user's stored email is used only when
            // none was given.
            if (string.IsNullOrEmpty(email) && user != null)
                email = user.Email;
            // Stops when the user is unknown or no email is available from either source.
            if (user == null || string.IsNullOrEmpty(email))
            {
                Logger.Error("Impossibile continuare. Si prega di inserire un indirizzo email valido. Dottore: " + (user == null ? "con id " + userId : user.Nome + " " + user.Cognome));
                Console.WriteLine("Impossibile continuare. Si prega di inserire un indirizzo email valido.");
                Console.WriteLine("Premere un tasto qualsiasi per continuare");
                Console.ReadLine();
                return;
            }
            // Ensures the sync queue table exists before any worker inserts into it.
            using (QueueConsumerDao dao = new QueueConsumerDao(dbLocal))
            {
                dao.SyncQueue_CreateIfNotExist();
            }
            using (MilleDbStorage db = new MilleDbStorage(dbLocal))
            {
                string username = string.Empty;
                string password = string.Empty;
                string jwtToken = string.Empty;
                // Reads the stored cloud username and password for the user; either being empty
                // stops the run before any remote call.
                db.GetCredenzialiRRSNet(new IdMwUser(userId).IdStr, ref username, ref password);
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    Logger.Error("Impossibile continuare, credenziali di accesso al Cloud non valide.");
                    Console.WriteLine("Impossibile continuare, credenziali di accesso al Cloud non valide.");
                    Console.WriteLine("Si prega di verifcarle tramite Gestione Studio.");
                    Console.WriteLine("Premere un tasto qualsiasi per continuare");
                    Console.ReadLine();
                    return;
                }

                // Null when dbLocal is null; otherwise the proxy read from the database.
                WebProxy proxy = GetProxy();
                SyncClient.Sync SyncWorker = null;
                // Returns inside this try still run the finally, so the user lock is reset on
                // those aborts too.
                try
                {
                    SyncWorker = new SyncClient.Sync(dbLocal, username, password);
                    SyncWorker.webproxy = proxy;
                    int logOnResult;
                    // Checks the credentials remotely; a stored but rejected pair stops the run
                    // here.
                    if (!SyncWorker.VerificaCredenziali(username, password, username, out logOnResult, proxy))
                    {
                        Logger.Error("Impossibile continuare, credenziali di accesso al Cloud non valide.");
                        Console.WriteLine("Impossibile continuare, credenziali di accesso al Cloud non valide.");
                        Console.WriteLine("Si prega di verifcarle tramite Gestione Studio.");
                        Console.WriteLine("Premere un tasto qualsiasi per continuare");
                        Console.ReadLine();
                        return;
                    }

                    try
                    {
                        string retVal = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_Auth_By_Token");
                        // A missing or empty Sync_Auth_By_Token value is treated as "no", so no
                        // token is requested. Errors while reading it are only logged, and
                        // credential authentication continues.
                        if (Utility.GenericUtils.string2logic(string.IsNullOrEmpty(retVal) ? "no" : retVal))
                        {
                            jwtToken = SyncWorker.GetTokenJWT(username, username, password);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }

                    if (!string.IsNullOrEmpty(jwtToken))
                    {
                        // With a token, the worker is rebuilt with the token-based constructor,
                        // and the same decision is repeated inside SendPatients and
                        // DischargePatients.
                        SyncWorker = new SyncClient.Sync(dbLocal, jwtToken, username, password, username, proxy);
                    }

                    // Both checks abort: one when a first send is already marked as running
                    // remotely, the other when a patient sending token already exists for this
                    // user.
                    if (SyncWorker.IsRunningFirstSendingOnAzure(username))
                    {
                        Logger.Error("Impossibile continuare, è già in atto un primo invio da un'altra postazione per il dottore " + username);
                        Console.WriteLine("Impossibile continuare, è già in atto un primo invio da un'altra postazione.");
                        Console.WriteLine("Si prega di attendere la fine della precedente sincronizzazione.");
                        Console.WriteLine("Premere un tasto qualsiasi per continuare");
                        Console.ReadLine();
                        return;
                    }
                    if (SyncWorker.FindLastPatientSendingToken(userId) != null)
                    {
                        Logger.Error("Impossibile continuare risultano già effettuate operazioni di allineamento pazienti per il dottore " + username);
                        Console.WriteLine("Impossibile continuare risultano già effettuate operazioni di allineamento sui pazienti.");
                        Console.WriteLine("Premere un tasto qualsiasi per continuare");
                        Console.ReadLine();
                        return;
                    }
                    Logger.Debug("Verifico se è presente un token di tipo 1E (ovvero il medico stava sincronizzando con RRSNET e prendo l'ultima data in cui ha inviato i dati utente) per usarlo come punto di inzio per l'invio dei pazienti");
                    // The lookup is only logged and may prompt the user; it does not change what
                    // is sent.
                    gettoni token1E_userData = SyncWorker.FindLastSyncTokenForUser(SyncMLLibCommon.SyncSide.CLIENT, new IdMwUser(userId).IdStr, SyncMLContract.TipoGettone.Titolare, false);
                    if (token1E_userData != null)
                    {
                        Logger.Debug("Trovato Token di tipo 1E (E in locale), il plugin al primo avvio lo userà come gettone di invio (7E) impostandolo a: " + token1E_userData.time_rilascio.ToString());
                        // The Yes/No dialog appears for any value other than "0", including an
                        // empty /H= value. Answering No ends the run.
                        if (sUnattendedRun != "0")
                        {
                            if (MessageBox.Show("Primo invio non necessario, si vuole procedere comunque ad un nuovo primo invio dei pazienti sul Cloud?", "PRIMO INVIO", MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                Logger.Error("Primo invio non necessario perchè esiste un gettone RRS che sarà utilizzato dal plugin come data primo invio");
                                Console.WriteLine("Primo invio non necessario da questa postazione. ");
                                Console.WriteLine("Premere un tasto qualsiasi per continuare");
                                Console.ReadLine();
                                return;
                            }
                        }
                        
                    } else {
                        Logger.Debug("Token di tipo 1E non presente");
                    }
                    // Captured before any patient is sent, so the sending token written afterwards
                    // carries a time that precedes the whole upload.
                    DateTime beforeSend = DateTime.Now;

                    gettoni lastToken = SyncWorker.FindLastCloudSendingToken(user.IdMw.IdStr);
                    // Start date for each upload: the release time of the last cloud sending
                    // token, or now when there is none.
                    DateTime datetimeParam = lastToken == null? DateTime.Now:lastToken.time_rilascio;
                    // The 1900-01-01 lower bound asks for patients without a practical date limit.
                    List<string> patientsToSend = SyncWorker.GetPatientsToSync(SyncSide.CLIENT, user.IdMw.IdStr, new DateTime(1900, 1, 1, 0, 0, 0));
                    Logger.Info("pazienti trovati da inviare " + patientsToSend.Count);
                    Console.WriteLine("pazienti trovati da inviare " + patientsToSend.Count);
                    // With no patients, nothing is marked remotely and nothing is uploaded, but
                    // the sending token below is still written.
                    if (patientsToSend.Count > 0)
                    {
                        //creo un token fittizio in modo da far visualizzare all'utente nell'agenda la nuvola gialla
                        SyncWorker.PutFirstSendingOnAzure(username, email);

                        Logger.Info("Primo invio in esecuzione per il dottore " + username);
                        Console.WriteLine("Primo invio in esecuzione per il dottore " + username);
                        // Blocks until every upload has finished; per-patient failures are queued
                        // by SendPatients and do not reach this method.
                        SendPatients.ExecuteWithBW(userId, patientsToSend, dbLocal, username, password, jwtToken, proxy, datetimeParam);
                    }
                    //al termine del primo invio scrivo il token 6
                    SyncWorker.UpdatePatientSendingToken(userId, null, beforeSend);

                    //verifico se ci sono pazienti da scaricare dal server
                    DateTime beforeDischarge = DateTime.Now;
                    // A failure in listing or downloading skips the discharge token update, and
                    // the run continues with agenda and user.
                    try
                    {
                        List<string> patientsToDischarge = SyncWorker.GetPatientsToSync(SyncSide.SERVER, user.IdMw.IdStr, new DateTime(1900, 1, 1, 0, 0, 0));
                        Console.WriteLine("Pazienti trovati da scaricare " + patientsToDischarge.Count);
                        Logger.Info("Pazienti trovati da scaricare " + patientsToDischarge.Count);
                        if (patientsToDischarge.Count > 0)
                        {
                            Logger.Info("Primo scarico (automatico al primo invio) in esecuzione per il dottore " + username);
                            Console.WriteLine("Primo scarico (automatico al primo invio) in esecuzione per il dottore " + username);
                            // Per-patient download errors are absorbed inside DischargePatients,
                            // so the discharge token is still set to beforeDischarge after this
                            // call.
                            DischargePatients.ExecuteWithBW(userId, patientsToDischarge, dbLocal, username, password, jwtToken, proxy);
                            Logger.Info("Imposto gettone 7 sul server a: " + beforeDischarge.ToString());
                            SyncWorker.UpdatePatientDischargeToken(userId, null, beforeDischarge);
                            Logger.Info("Gettone 7 sul server impostato correttamente");
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message only informs the user; this method makes no further attempt.
                        Console.WriteLine("Errore durante lo scarico dei pazienti dal server: " + ex.Message);
                        Console.WriteLine("Lo scarico sarà effettuato automaticamente all'avvio di Millewin dall'apposito Plugin.");
                        Logger.Error("Errore durante lo scarico dei pazienti dal server: " + ex);
                        Logger.Error("Lo scarico sarà effettuato automaticamente all'avvio di Millewin dall'apposito Plugin.");
                    }

                    ////riporto sui server azure agenda e utente
                    _sync_agenda_user(false, db, SyncWorker, userId);
                    // Runs even if the agenda and user step was skipped or failed, because both
                    // helpers catch their own errors.
                    _sync_prescriptions(false, db, SyncWorker, userId);
                    Console.WriteLine("La prima fase di invio dei dati è terminata con successo. Il primo invio sarà concluso e i dati saranno visibili su Millelight alla ricezione dell'email di conferma con oggetto '...Esito Primo Invio sul Cloud'.");
                }
                catch (Exception ex)
                {
                    // Any unexpected error ends the run with a message; the finally still clears
                    // the user lock.
                    Console.WriteLine(ex.Message);
                    Logger.Error(ex);
                    }
                finally
                {
                    // Clears the user lock even if _sync_agenda_user left it set after an
                    // exception.
                    db.SyncMLInProgressReset(SyncLockType.User, userId);
                }
                Console.WriteLine("Premere un tasto qualsiasi per continuare");
                Console.ReadLine();
            }
          
           
        }
        /// <summary>
        /// Skips all work when the user is already locked. Otherwise it takes the lock, syncs
        /// agenda then user, and releases the lock only on success. Errors are only logged.
        /// </summary>
        private static void _sync_agenda_user(bool fromCloud, MilleDbStorage db, SyncClient.Sync syncWorker, string userId)
        {
            try
            {
                // This check returns before setting the lock, so a lock held by others is left
                // untouched.
                if (db.SyncMLInProgressCheck(SyncLockType.User, userId))
                {
                    Logger.Info("Non procedo alle sincronizzazioni agenda e user perchè l'utente è lockato, le operazioni saranno effettuate dal plugin al primo avvio ");
                    return;
                }
                // Set here and released at the end of this method; if a step throws, the caller's
                // finally releases it instead.
                db.SyncMLInProgressSet(SyncLockType.User, userId, 5d);
                Logger.Info("Eseguo sincronizzazione agenda... ");
                syncWorker.SyncAgendae(new IdMwUser(userId).IdEsa, fromCloud);
                Logger.Info("Sincronizzazione agenda eseguita correttamente");
                var lastUpdateUser = DateTime.Now;
                Logger.Info("Eseguo sincronizzazione utente from client");
                // The value returned through lastUpdateUser replaces the DateTime.Now it was
                // initialised with.
                syncWorker.SyncUser(new IdMwUser(userId).IdEsa, fromCloud, out lastUpdateUser);
                Logger.Info("Sincronizzazione utente eseguita correttamente");

                db.SyncMLInProgressReset(SyncLockType.User, userId);
            }
            catch (Exception ex)
            {

                // The message includes the direction, which is always "from local" from this
                // caller because fromCloud is passed as false.
                Logger.Error("SyncAgendae " + (fromCloud ? " from cloud" : "from local") + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Syncs prescriptions only when the feature is enabled; any error is logged and swallowed,
        /// so it never aborts the first send.
        /// </summary>
        private static void _sync_prescriptions(bool fromCloud, MilleDbStorage db, SyncClient.Sync syncWorker, string userId)
        {
            try
            {
                if (GenericUtils.IsSyncPrescriptionsEnabled())
                {
                    Logger.Debug("SyncPrescriptions abilitata per User " + new IdMwUser(userId).IdStr);
                    syncWorker.SyncPrescriptions(new IdMwUser(userId).IdEsa, fromCloud);
                    Logger.Debug("SyncPrescriptions terminata correttamente per User " + new IdMwUser(userId).IdStr);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("SyncPrescriptions " + (fromCloud ? " from cloud" : "from local") + ":" + ex.Message);
            }

            
        }

        /// <summary>
        /// Returns null, after logging, when no database parameters are set; otherwise returns the
        /// proxy configured in that database.
        /// </summary>
        private static WebProxy GetProxy()
        {
            WebProxy Proxy = null;
            if (dbLocal == null)
            {
                Logger.Error("Impossibile trovare la connessione al DB ");
                return Proxy;
            }
            else Proxy = MillepatPorting.GetProxy(dbLocal);
            return Proxy;
        }
    }
}
