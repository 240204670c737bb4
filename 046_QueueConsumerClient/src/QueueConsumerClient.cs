/*
 * A COM-visible client for a separate QueueConsumer process and for the queue tables in the
 * database. Login stores the credentials, can kill and relaunch the process, and hands a CONNECT
 * message to a background call that creates a .NET Remoting proxy over IPC and retries the send.
 * Later messages reuse that proxy, either fire-and-forget (Send) or synchronously
 * (SendMessageAndWaitForResponse, which turns failures into an empty string). The insert methods
 * write rows with connection parameters held in a static field that is filled on first use.
 * InsertQueue then asks the process to schedule at once.
 */
using Beans;
using Beans.Commons;
using log4net;
using log4net.Appender;
using log4net.Layout;
using Elvetia.Log;
using MilleBridge;
using MilleBridge.DBModel;
using Elvetia.NORVATEC.RemotableObjects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Utility;

namespace QueueConsumerClient
{
    [ComVisible(true)]
    [ProgId("QueueConsumerClientCom")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IQueueConsumerClient))]
    public class QueueConsumerClient : IQueueConsumerClient , IDisposable
    {
        /// <summary>
        /// Exists so Send can run the remote call on a thread-pool thread through the delegate's
        /// BeginInvoke.
        /// </summary>
        public delegate void AsyncCall(string message); 
        /// <summary>
        /// Matches Connect's signature, so _connect_to_QC can start it in the background.
        /// </summary>
        public delegate void AsyncConnectCall(string message, bool start);
        /// <summary>
        /// Static, so it is shared by all instances and reassigned by every constructor.
        /// </summary>
        private static log4net.ILog clientLogger;
        /// <summary>
        /// Username and password are kept only to build the CONNECT message in _connect_to_QC.
        /// </summary>
        private string _username = string.Empty;
        private string _password = string.Empty;
        private string _role = string.Empty;

        private Beans.IdMwUser _userIdMw;
        /// <summary>
        /// Static and shared by every instance. Login reloads it each time, and the insert methods
        /// load it only when it is still null.
        /// </summary>
        private static DBConnectionParams _dbcp;
        /// <summary>
        /// Remoting proxy to the consumer process. It is null until _create_client or
        /// SendMessageAndWaitForResponse sets it, and Send drops messages while it is null.
        /// </summary>
        private MyRemotableObject remoteObject;

        public QueueConsumerClient()
        {
            // For a base directory C:\app\ this resolves to
            // C:\app\logCfg\QueueConsumerClient.log.xml.
            string configPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), @"QueueConsumerClient.log.xml");

            LoggerManager.AddToLogger("QueueConsumerClient", new FileInfo(configPath));
            clientLogger = LogManager.GetLogger("QueueConsumerClient", "ClientLogger");
            clientLogger.Info("QueueConsumerClient Inizializzato (millewin)");
        }

        ~QueueConsumerClient()
        {
            clientLogger.Info("QueueConsumerClient Terminato");
            Dispose(false);
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);   
        }

        protected virtual void Dispose( bool disposing )
        {
            try
            {
            }
            catch (Exception ex)
            {
                clientLogger.Error(ex);
            }
        }


        /// <summary>
        /// Waits up to 15 seconds for a process named QueueConsumer and then builds the proxy. It
        /// runs only from Connect, on a background thread.
        /// </summary>
        private void _create_client()
        {
	        clientLogger.Debug("pre attesa queueconsumer running");

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // The loop ends as soon as the process is seen, or after 15 seconds if it never
            // appears.
            while ( sw.Elapsed < TimeSpan.FromSeconds(15) )
            {
                bool checkQueueConsumerRunning = GenericUtils.IsProcessRunning("QueueConsumer");

                if ( checkQueueConsumerRunning )
		        {
			        clientLogger.Debug("queueconsumer running in:    " + sw.ElapsedMilliseconds.ToString() + "   millisecondi");
		            break;
		        }
	        }

            clientLogger.Debug("uscito da attesa queueconsumer running");
            sw.Stop();

            // The proxy is created whether or not the process was found. Activator.GetObject does
            // not contact the server, so a missing endpoint shows up only on the first remote
            // call.
            remoteObject = (MyRemotableObject)Activator.GetObject(typeof(MyRemotableObject), @"ipc://QUEUE_CONSUMER_SERVER_IpcChannel/QueueConsumerServer");
        }

        /// <summary>
        /// Fire-and-forget delivery used by LogoutAsync and PropertySet. Nothing is sent while the
        /// proxy is null.
        /// </summary>
        private void Send(string sMessage)
        {
            if( this.remoteObject != null )
            {
                AsyncCall call = new AsyncCall(m => this.remoteObject.SendMessage(m));
                // The caller returns at once. No EndInvoke follows, so the remote result and any
                // exception from SendMessage never reach this method.
                call.BeginInvoke(sMessage, null, null);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. The timeline is 1 s, an optional restart, 10 s, up to 15 s
        /// waiting for the process, and then up to 60 s of CONNECT attempts. With start false and a
        /// server that is ready, CONNECT goes out about 11 s after Login.
        /// </summary>
        private void Connect(string sMessage, bool start)
        {
            Thread.Sleep(1000);

            if( start )
            {
                if (IsProcessRunning("QueueConsumer"))
                {
                    GenericUtils.FindAndKillProcess("QueueConsumer");
                }
                RunQueueConsumer();
            }
            // Gives the consumer process time to open its IPC channel before the proxy is used.
            Thread.Sleep(10000);
            clientLogger.Debug(string.Format("pre _create_client()"));
            _create_client();
            clientLogger.Debug(string.Format("post _create_client()"));
            if( remoteObject != null )
            {

                Stopwatch sw = new Stopwatch();
                sw.Start();

                int tentativo = 0;

                // Each pass tries the CONNECT once and stops at the first success. Attempts are
                // counted only for the debug log.
                while (sw.Elapsed < TimeSpan.FromSeconds(60))
                {
                    tentativo++;
                    clientLogger.Debug("tentativo: " + tentativo.ToString());
                    try
                    {
                        this.remoteObject.SendMessage(sMessage);
                        break;
                    }
                    catch (System.Runtime.Remoting.RemotingException ex2)
                    {
                        // A RemotingException waits 500 ms before the next attempt. Any other
                        // exception retries at once.
                        Thread.Sleep(500);
                        continue;
                    }
                    catch (Exception ex3)
                    {
                        continue;
                    }
                }
                sw.Stop();
            } 
        }

        /// <summary>
        /// Synchronous round trip that creates the proxy on demand if Connect has not yet done so.
        /// It returns the server's reply.
        /// </summary>
        private string SendMessageAndWaitForResponse(string sMessage)
        {
            string ret = "";

            try
            {
                if (remoteObject == null)
                {
                    remoteObject = (MyRemotableObject)Activator.GetObject(typeof(MyRemotableObject), @"ipc://QUEUE_CONSUMER_SERVER_IpcChannel/QueueConsumerServer");
                }

                ret = remoteObject == null ? null : remoteObject.SendMessageAndWaitForResponse(sMessage);
            }
            catch (Exception ex)
            {
                // Any failure becomes an empty string, so callers cannot tell an unreachable
                // server from an empty reply.
                ret = string.Empty;
            }

            return ret;
        }

        #region IQueueConsumerClient Members
        /// <summary>
        /// Validates and stores the credentials, optionally restarts the consumer process, and then
        /// schedules the CONNECT in the background. It returns true before the connection exists.
        /// </summary>
        public bool Login(string username, string password, string userId, string role, bool startQueueConsumer = true, bool LoginQueueConsumer = true)
        {
            var userIdMw = Beans.IdMwUser.GetIdMw(userId);
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException("username");
            }
            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }

            try
            {
                this._userIdMw = userIdMw;
                this._username = username;
                this._password = password;
                this._role = role;
                // The connection parameters are reread on every login, which replaces the shared
                // static value.
                _dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                if (startQueueConsumer)
                {
                    if (IsProcessRunning("QueueConsumer"))
                    {
                        GenericUtils.FindAndKillProcess("QueueConsumer");
                    }
                    RunQueueConsumer();
                    //avendo fatto partire con piu' giorni di anticipo non bisogna riavviarlo ogno volta
                    startQueueConsumer = false;
                }

                // After a restart here, false is passed so that Connect does not restart the
                // process a second time.
                this._connect_to_QC(startQueueConsumer);

                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so COM callers see the exception rather than a
                // false result.
                clientLogger.Error(this, ex);
                throw;
            }
        }

        /// <summary>
        /// Matches the program name case-insensitively, without the ".exe" extension (under Mono, the program
        /// its command line starts).
        /// </summary>
        private bool IsProcessRunning(string name)
        {
            Process[] processlist = Process.GetProcesses();
            foreach (Process theprocess in processlist)
            {
                if (GenericUtils.ProgramName(theprocess)?.ToLower() == name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Launches QueueConsumer.exe from the application's startup folder. A launch failure is
        /// only logged, so Login and Connect carry on and later find no process.
        /// </summary>
        private void RunQueueConsumer()
        {
            clientLogger.Debug(string.Format("pre start queue"));

            Process qs = new Process();
            try
            {
                qs.StartInfo.UseShellExecute = true;
                qs.StartInfo.FileName = Path.Combine(Application.StartupPath, "QueueConsumer.exe");
                qs.Start();
            }
            catch (Exception ex)
            {
                clientLogger.Error(ex);
            }

            clientLogger.Debug(string.Format("post start queue"));
        }


        /// <summary>
        /// Builds the CONNECT message and starts Connect asynchronously. Exceptions raised while
        /// scheduling are swallowed.
        /// </summary>
        private void _connect_to_QC(bool start)
        {
            try
            {
                // With username u1 and password p1, the message is "CONNECT|u1|p1". The log line
                // below replaces the password with ***.
                string sMessage = "CONNECT" + "|" + this._username + "|" + this._password;
                clientLogger.Info(string.Format("CONNECT|{0}|{1}", this._username, "***"));
                AsyncConnectCall call = new AsyncConnectCall(Connect);
                clientLogger.Debug(string.Format("AsyncConnectCall ok"));
                call.BeginInvoke(sMessage, start, null, null);
                clientLogger.Debug(string.Format("BeginInvoke ok"));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends DIES without waiting for the process to answer. The user id is used only for the
        /// log line.
        /// </summary>
        public bool LogoutAsync(string userIdMwStr)
        {
            var userIdMw = Beans.IdMwUser.GetIdMw(userIdMwStr);
            try
            {
                clientLogger.Info("LogoutAsybc(userId: '" + userIdMw.IdStr + "')");
                this.Send("DIES");

                return true;
            }
            catch (Exception ex)
            {
                clientLogger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Sends DIES and waits for the reply. Remote failures come back as an empty string, so
        /// true is returned whether or not the server answered.
        /// </summary>
        public bool Logout(string userIdMwStr)
        {
            var userIdMw = Beans.IdMwUser.GetIdMw(userIdMwStr);

            try
            {
                clientLogger.Info("Logout(userId: '" + userIdMw.IdStr + "')");
                this.SendMessageAndWaitForResponse("DIES");

                return true;
            }
            catch (Exception ex)
            {
                clientLogger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Sends SET|key|value without waiting. For key "card_data" it first polls for up to 60
        /// seconds until the process reports that it is logged in.
        /// </summary>
        public bool PropertySet(string key, string value)
        {
            try
            {
                if (key == "card_data")
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    while (sw.Elapsed < TimeSpan.FromSeconds(60))
                    {
                        // A reply counts as logged in when it contains "yes" in any letter case.
                        bool queueIsLogged = this.SendMessageAndWaitForResponse("IS_QUEUE_LOGGED").ToString().ToLower().Contains("yes");
                        if (queueIsLogged)
                        {
                            break;
                        }
                    }
                    sw.Stop();
                }
               

                // The SET is sent after the loop whether or not a "yes" arrived in time. For
                // example, key "card_data" with value x gives "SET|card_data|x".
                string sMessage = "SET" + "|" + key + "|" + value;
                // The value is logged in full, except card data, which is masked like the password in CONNECT.
                clientLogger.Info(string.Format("SET|{0}|{1}", key, key == "card_data" ? "***" : value));

                this.Send(sMessage);
            }
            catch (Exception ex)
            {
                clientLogger.Error(ex);
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// UserId is also passed as the patient id, so a non-empty id takes InsertSyncQueue's
        /// patient branch with type "A".
        /// </summary>
        public bool InsertQueueAgenda(string UserId)
        {
            return this.InsertSyncQueue(UserId, UserId, "A");
        }

        /// <summary>
        /// For project SyncMB, matched in any letter case, a queue entry is made through
        /// InsertQueue. Any other project gets a type "P" sync-queue row.
        /// </summary>
        public bool InsertQueuePatient(string UserId, string projectName, string PatientId)
        {
            if( _dbcp == null )
            {
                _dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            }
            if( projectName.ToLower() == "syncmb" )
            {
                using( var s= new MilleBridge.MilleDbStorage(_dbcp) )
                {
                    var patList = s.LoadPatientsInfoFromIdentifiers(new List<string>() { new Beans.IdMwPatient(PatientId).IdStr });
                    // An entry is queued only if the patient is found. Its user is the patient's
                    // pa_medi value and both type and subtype are "S".
                    if( patList.Count > 0 )
                    {
                        ((IQueueConsumerClient)this).InsertQueue(null
                                                                ,PatientId
                                                                ,string.Empty
                                                                ,"S"
                                                                ,"S"
                                                                ,new Beans.IdMwUser(patList[0].pa_medi).IdEsa
                                                                ,string.Empty
                                                                ,projectName
                                                                ,string.Empty
                                                                );
                    }
                }
                // True is returned even when no patient was found, and SyncMB never reaches
                // InsertSyncQueue.
                return true;
            }
            return this.InsertSyncQueue(UserId, PatientId, "P");
        }

        /// <summary>
        /// Adds a sync-queue row with direction "C" unless an equivalent row already exists, and
        /// then clears the patient's sync-in-progress lock. It returns false after logging any
        /// exception.
        /// </summary>
        private bool InsertSyncQueue(string UserId, string PatientId, string Type)
        {
            if (_dbcp == null)
            {
                _dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            }
            try
            {
                var now = DateTime.Now;
                Beans.IdMwPatient patient = !string.IsNullOrEmpty(PatientId) ? new Beans.IdMwPatient(PatientId) : null;
                Beans.IdMwUser user = new Beans.IdMwUser(UserId);

                using (var dao = new MilleBridge.QueueAdapter.SyncQueueDao(_dbcp))
                {
                    bool insert = false;

                    if (patient != null)
                    {
                        // With a patient, any existing row with direction "C" for that patient
                        // blocks the insert, whatever its type.
                        insert = dao.GetList(patient.IdEsa).Where(x => x.Direction == "C").ToList().Count == 0;
                    }
                    else
                    {
                        // Without a patient, only a row for this user with no patient id and the
                        // same type blocks the insert.
                        insert = dao.GetList(user).Where(x => string.IsNullOrEmpty(x.PatientId) && x.Type.Equals(Type)).ToList().Count == 0;
                    }
                    if( insert )
                    {
                        // The buffer is a two-item list: the source name, then the patient's
                        // details as a JSON string. If no patient exists, the patient is not found
                        // or the lookup fails, the second item is empty, so the buffer serializes
                        // to ["QueueConsumerClient",""].
                        List<string> buffer = new List<string>();
                        //source
                        buffer.Add("QueueConsumerClient");
                        string json_cod_fisc_cogn_nome = String.Empty;
                        //source as json of cf/cognome/nome of patient
                        if( patient != null )
                        using( var ss = new MilleBridge.MilleDbStorage(_dbcp) )
                        { 
                            try
                            {
                                var patList = ss.LoadPatientsInfoFromIdentifiers(new List<string>() { patient.IdStr });
                                if( patList.Count > 0 )
                                {
                                    json_cod_fisc_cogn_nome = JsonConvert.SerializeObject(new pazienti()
                                                                                         {
                                                                                             codice =           patient.IdStr,
                                                                                             codice_fiscale =   patList[0].codice_fiscale,
                                                                                             cognome =          patList[0].cognome,
                                                                                             nome =             patList[0].nome
                                                                                         });
                                }
                            }
                            catch( Exception exc2)
                            {
                                clientLogger.Error(exc2);
                            }
                        }
                        buffer.Add( json_cod_fisc_cogn_nome );


                        // Both timestamps use the same moment captured before the database work.
                        // Each row gets a fresh GUID and starts with status "N".
                        Beans.Commons.SyncQueue sq = new Beans.Commons.SyncQueue()
                        {
                            Id = Guid.NewGuid().ToString(),
                            Status = "N",
                            Direction = "C",
                            Type = Type,
                            SubType = string.Empty,
                            PatientId = patient != null ? patient.IdEsa : string.Empty,
                            UserId = user.IdEsa,
                            Buffer = JsonConvert.SerializeObject(buffer),
                            TimeLast = now,
                            DateUpd = now
                        };
                        sq = dao.Put(sq);
                    }
                } 

                //resetta sync in progress
                using (var dao=  new MilleBridge.MilleDbStorage(_dbcp) )
                {
                    // The reset also runs when no row was inserted. Without a patient there is
                    // nothing to reset.
                    if (patient != null)
                    {
                        dao.SyncMLInProgressReset(SyncLockType.Queue, patient.IdStr);
                    }
                }

            }
            catch (Exception ex)
            {
                clientLogger.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks its inputs, skips a duplicate pending SyncMB entry, creates the queue entry and
        /// then sends schedule_now to the process. Input or database errors are logged and
        /// rethrown.
        /// </summary>
        public string InsertQueue(string guid, 
                                  string patientId, 
                                  string prescriptionId, 
                                  string type, 
                                  string subType, 
                                  string userId, 
                                  string data, 
                                  string projectName,
                                  string parameters)
        {
            try
            {
                // This Exception is thrown inside the try, so it is logged before it propagates to
                // the caller.
                if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(projectName))
                {
                    throw new Exception("Missing UserId/ProjectName");
                }

                if ( _dbcp == null )
                {
                    _dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                }
                var now = DateTime.Now;

                using (var dao = new MilleBridge.Queue.QueueConsumerDao(_dbcp))
                {
                    //caso di ricetta gia pubblicata........
                    if (projectName == "SyncMB" && !string.IsNullOrEmpty(patientId))
                    {
                        // The lookup is filtered by this project, status "N", the user and the
                        // patient id. A single match is enough to skip the insert.
                        if (dao.Get(new List<string> { projectName }, new List<string> { "N" }, null, new List<IdMwUser> { new IdMwUser(userId) }, new List<string> { patientId }, null, null, null).Count > 0)
                        {
                            // Returning here skips both the insert and the schedule_now message.
                            return string.Empty;
                        }
                    }
                    var t = new Beans.Commons.QueueEntry();
                    // Without a guid, the id comes from the entry object or the DAO, and the id
                    // returned by Create is the one handed back.
                    if( !string.IsNullOrEmpty(guid) )
                    {
                        t.Id = guid;
                    }
                    //di default il messaggio va creato con stato N
                    t.Status = "N";
                    t.Subtype = subType;
                    t.RecordType = type;
                    t.UserIdMw = new Beans.IdMwUser(userId);
                    t.ProjectName = projectName;
                    // The patient id is stored in CertificateName, and below, parameters go to
                    // DataSend and data to Data.
                    t.CertificateName = patientId;
                    t.DateIns = now;
                    t.DateUpd = now;
                    t.DataSend = parameters;
                    t.Data = data;

                    t = dao.Create(t);
                    guid = t.Id;
                }
            }
            catch (Exception ex)
            {
                clientLogger.Error(ex);
                throw ex;
            }

            // Runs only after a successful insert. Its reply is ignored, and a failed send does
            // not change the returned id.
            this.SendMessageAndWaitForResponse("PROPERTY_SET|schedule_now|");

            return guid;
        }

        #endregion
    }
}
