/*
 * Synchronises one user's records, deleted-patient history, agenda and single patients between a
 * local database and a server database, each reached through its own SyncEngine. Every step reads
 * a watermark token per side. It then pulls changed rows from the source engine as a string stream
 * and pushes that stream into the other engine. Only then does it write a new token stamped with
 * the time the step began. SyncSide picks the direction: CLIENT copies local to server, SERVER
 * copies server to local, and SyncWay.ONE_WAY runs both. The public user entry runs user, deletion
 * history and agenda in that order, stopping at the first failure.
 */
using System;
using System.Collections.Generic;

using log4net;


using Beans;
using Utility;
using SyncMLContract;
using SyncMLLibCommon;
using MilleBridge;
using MilleBridge.DBModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;








namespace SyncClient
{
	/// <summary>
	/// Holds two engines that are set only in the constructors: syncLocal on the inherited
	/// ConnectionParams and syncServer on dbcpServer. Each transfer reads from one and writes to
	/// the other, and tokens are written to both.
	/// </summary>
	public class SyncPortable : AbstractSync, IDisposable
	{
        /// <summary>
        /// Token origin labels, used as a mirrored pair. TokenSet writes one label to the local
        /// database and the other to the server for the same run, and TokenGet queries with the
        /// matching opposite labels.
        /// </summary>
        private const string TokenOriginPrimary = "ORIGIN_PRIMARY";
        private const string TokenOriginSecondary = "ORIGIN_SECONDARY";

        /// <summary>
        /// Static, so shared by every instance; each constructor replaces it, and the two
        /// constructors use different logger names.
        /// </summary>
        private static log4net.ILog logger;
        private DBConnectionParams dbcpServer;
        private SyncEngine syncLocal;
        private SyncEngine syncServer;
        /// <summary>
        /// Resolves both connection parameter sets from DNS names through GenericUtils, stores the
        /// local one in the inherited ConnectionParams, and opens one engine per database.
        /// </summary>
        public SyncPortable(string database_dns_local, string database_dns_server) : base ()
		{
			this.dbcpServer = null;
            this.syncLocal = null;
            this.syncServer = null;

            this.ConnectionParams = GenericUtils.GetParamsFromDnsName(database_dns_local);
            this.dbcpServer = GenericUtils.GetParamsFromDnsName(database_dns_server);
            this.syncLocal = new SyncEngine(this.ConnectionParams);
            this.syncServer = new SyncEngine(this.dbcpServer);
            logger = log4net.LogManager.GetLogger("SyncClient.SyncPortable");
        }

        /// <summary>
        /// Takes already-built parameters: database_src becomes the local side and database_dst the
        /// server side.
        /// </summary>
        public SyncPortable(DBConnectionParams database_src, DBConnectionParams database_dst) : base()
        {
            this.dbcpServer = null;
            this.syncLocal = null;
            this.syncServer = null;

            this.ConnectionParams = database_src;
            this.dbcpServer = database_dst;
            this.syncLocal = new SyncEngine(this.ConnectionParams);
            this.syncServer = new SyncEngine(this.dbcpServer);
            logger = log4net.LogManager.GetLogger("SyncPortable");
        }

        /// <summary>
        /// The finalizer runs the same Dispose, so the engines are released even if a caller never
        /// disposes this object.
        /// </summary>
        ~SyncPortable()
		{
			Dispose();		
		}

		/// <summary>
		/// Null checks cover engines that were never created.
		/// </summary>
		public void Dispose()
		{
            if(this.syncServer != null)
			    this.syncServer.Dispose();
            if (this.syncLocal != null)
                this.syncLocal.Dispose();
        }

        /// <summary>
        /// Public entry for a user; userIdEsa is converted with esa2string. fromServer true pulls
        /// server changes into local (SERVER), and false pushes local to server (CLIENT). Returns
        /// true only if user, deletion history and agenda all succeed. user_time_rilascio receives
        /// the user token time read before this run, or DateTime.Now when the user cannot be
        /// created.
        /// </summary>
        public bool SyncUserPortable(string userIdEsa, bool fromServer, out DateTime user_time_rilascio)
        {
            bool ret = false;
            // Baseline 1900-01-01, reported if the user step never assigns it, for example when an
            // exception is thrown before it runs.
            DateTime gettonePaz = new DateTime(1900, 1, 1, 0, 0, 0);
            try
            {
                string userid = userIdEsa.esa2string();

                // esegui l'allineamento dell'utente 
                SyncSide syncSide = fromServer ? SyncSide.SERVER : SyncSide.CLIENT;

                // Both lookups happen before any write; a null result means the user is missing on
                // that database.
                users userServer = this.syncServer.UserInfoGetFromId(userid);
                users userLocal = this.syncLocal.UserInfoGetFromId(userid);

                // se l'operazione è verso il loocal e non ho l'utente in locale allora creo l'utente in locale
                if (syncSide == SyncSide.CLIENT && userServer == null || (syncSide == SyncSide.SERVER && userLocal == null))
                {
                    // The target side lacks the user: for CLIENT the server copy is missing, for
                    // SERVER the local copy. Because && binds tighter than ||, each side checks
                    // only its own target. The users row is copied and a figure added before any
                    // token-based sync.
                    if (!CreateUserFromScratch(userid, syncSide))
                    {
                        // l'utente può fare sync in locale ma non posso creare l'utente. 
                        // in questo caso non devo forzare il sync perchè determina problemi bloccanti per il sync

                        logger.Warn($"Non è stato possibile creare l'utente. Return");
                        // Failure stops the whole run with DateTime.Now as the reported time, and
                        // no token is touched.
                        user_time_rilascio = DateTime.Now;
                        return ret;
                    }
                }
                //user is checked and created here 
                ret = SyncUserPortable(SyncWay.TWO_WAY, syncSide, userid, true, false, out gettonePaz);
                if (ret==false)
                    logger.Warn($"SyncUserPortable user");
                if (ret)
                {
                    // Runs only after a successful user step; the deletion history always uses
                    // tokens here, never a forced complete sync.
                    ret = SyncDelStoryPortable(SyncWay.TWO_WAY, syncSide, userid, false);
                    if (ret==false)
                        logger.Warn($"SyncFigure user");
                }
                if (ret)
                {
                    // Agenda runs last and only if both previous steps succeeded.
                    ret = SyncAgenda(SyncWay.TWO_WAY, syncSide, userid, true, false);
                    if (ret==false)
                        logger.Warn($"SyncAgenda user");
                }

            }
            catch (Exception ex)
            {
                // Any exception from the steps, including the esa2string conversion, ends as
                // false; the out value still gets gettonePaz.
                logger.Error("SyncUserPortable Ex =" + ex.Message);
                ret = false;
            }

            user_time_rilascio = gettonePaz;
            return ret;
        }

        /// <summary>
        /// Returns patient ids from a single database chosen by syncSide: SERVER reads the server,
        /// CLIENT the local one. Any other side value, or an exception thrown by the query, leaves
        /// the initial empty list.
        /// </summary>
        public List<string> GetPatientsToSyncPortable(SyncSide syncSide, string userid, string codiceFiscaleMMG, DateTime time_rilascio)
        {
            List<string> all_patients = new List<string>();
            try
            {
                // prendo da uno solo perchè sincronizzo a due vie
                if (syncSide == SyncSide.SERVER)
                {
                    // MilleDbStorage is opened per call and disposed by using, separately from the
                    // two engines.
                    using (MilleDbStorage mdb = new MilleDbStorage(this.dbcpServer))
                    {
                        all_patients = mdb.FindPatientToSyncByMaxTimeLast(userid, time_rilascio, true);
                    }
                }
                if (syncSide == SyncSide.CLIENT)
                {
                    using (MilleDbStorage mdb = new MilleDbStorage(this.ConnectionParams))
                    {
                        all_patients = mdb.FindPatientToSyncByMaxTimeLast(userid, time_rilascio, true);
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error("GetPatientsToSyncPortable", ex);
            }

            return all_patients;
        }

		/// <summary>
		/// Public patient entry: fromServer true runs the SERVER direction. It is always TWO_WAY,
		/// without updating time_last or forcing a complete sync, and forceInsert is passed
		/// through. Exceptions give false.
		/// </summary>
		public bool SyncPatientPortable(string patientIdEsa, bool fromServer, bool forceInsert = false)
		{


            bool ret = false;

            try
            {
                string patientId = patientIdEsa.esa2string();

                // esegui l'allineamento dell'utente 

                if (fromServer)
                    ret = SyncPatientPortable(SyncWay.TWO_WAY, SyncSide.SERVER, patientId, false, false, forceInsert);
                else
                    ret = SyncPatientPortable(SyncWay.TWO_WAY, SyncSide.CLIENT, patientId, false, false, forceInsert);
            }
            catch (Exception ex)
            {
                logger.Error("SyncPatientPortable", ex);
            }

            return ret;

		}

        /// <summary>
        /// Runs only the deletion-history step for a user. user_time_rilascio always receives
        /// 1900-01-01 here, since gettonePaz is never reassigned.
        /// </summary>
        public bool SyncDelStoryPortable(string userIdEsa, bool fromCloud, out DateTime user_time_rilascio)
        {
            bool ret = false;
            DateTime gettonePaz = new DateTime(1900, 1, 1, 0, 0, 0);
            try
            {
                string userid = userIdEsa.esa2string();

                // esegui l'allineamento dell'utente 
                SyncSide syncSide = fromCloud ? SyncSide.SERVER : SyncSide.CLIENT;

                ret = SyncDelStoryPortable(SyncWay.TWO_WAY, syncSide, userid, false);
            
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                ret = false;
            }

            user_time_rilascio = gettonePaz;
            return ret;
        }

        #region like SyncUser but without bidirectionalty

        /// <summary>
        /// Titolare tokens for both sides are read before any transfer. A missing token, or
        /// forceCompleteSync, gives 1900-01-01 so the range starts from the beginning.
        /// time_rilascio returns the source token time of the last block run: the local token for
        /// CLIENT, the server token for SERVER.
        /// </summary>
        private bool SyncUserPortable(SyncWay syncWay, SyncSide syncSide, string userid, bool update_last, bool forceCompleteSync, out DateTime time_rilascio)
        {
            bool ret = true;
            DateTime start_sync_time = DateTime.Now;
            DateTime timeRilascioReturn = new DateTime(1900, 1, 1, 0, 0, 0);

            // userDestToken is always the server-side token and userSrcToken the local one,
            // whatever the direction.
            gettoni userDestToken = TokenGet(SyncSide.SERVER, userid, TipoGettone.Titolare, forceCompleteSync);
            DateTime time_rilascio_dest = userDestToken == null ? new DateTime(1900, 1, 1, 0, 0, 0) : userDestToken.time_rilascio;
            gettoni userSrcToken = TokenGet(SyncSide.CLIENT, userid, TipoGettone.Titolare, forceCompleteSync);
            DateTime time_rilascio_src = userSrcToken == null ? new DateTime(1900, 1, 1, 0, 0, 0) : userSrcToken.time_rilascio;

            if (((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.CLIENT)) || syncWay == SyncWay.ONE_WAY)
            {
                // The start time is taken before the transfer and becomes the new token time on
                // success.
                start_sync_time = DateTime.Now;
                int res = SyncUserDo(SyncSide.CLIENT, userid, update_last, start_sync_time, time_rilascio_src, time_rilascio_dest);
                // Only 500 counts as failure; 204 (nothing to send) still advances the token.
                if (res == 500)
                    ret = false;
                else
                ret = TokenSet(SyncSide.CLIENT, userid, userSrcToken, TipoGettone.Titolare, start_sync_time);

                timeRilascioReturn = time_rilascio_src; 
            }


            // For SyncWay.ONE_WAY both blocks run, local first; the server side runs only if the
            // local side did not fail.
            if (((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.SERVER)) || syncWay == SyncWay.ONE_WAY)
            {
                if (ret == true)
                {
                    start_sync_time = DateTime.Now;
                    // Source and destination times swap places relative to the CLIENT call,
                    // because here the server is the source.
                    int res = SyncUserDo(SyncSide.SERVER, userid, update_last, start_sync_time, time_rilascio_dest, time_rilascio_src);
                    if (res == 500)
                        ret = false;
                    else
                    ret = TokenSet(SyncSide.SERVER, userid, userDestToken, TipoGettone.Titolare, start_sync_time);

                    timeRilascioReturn = time_rilascio_dest;

                }
            }

            time_rilascio = timeRilascioReturn;
            return ret;
        }

        /// <summary>
        /// Follows the same token pattern as the user step, with Agenda tokens. Without a local
        /// token the local baseline is three months before now, while a missing server token still
        /// means 1900-01-01. In ONE_WAY the server block runs even if the local block failed, and
        /// ret reflects the last block.
        /// </summary>
        private bool SyncAgenda(SyncWay syncWay, SyncSide syncSide, string userid, bool update_time_last, bool forceCompleteSync)
        {
            bool ret = true;
            DateTime start_sync_time = DateTime.Now;

            gettoni agendaServerToken = TokenGet(SyncSide.SERVER, userid, TipoGettone.Agenda, forceCompleteSync);
            DateTime time_rilascio_server = agendaServerToken == null ? new DateTime(1900, 1, 1, 0, 0, 0) : agendaServerToken.time_rilascio;
            gettoni agendaLocalToken = TokenGet(SyncSide.CLIENT, userid, TipoGettone.Agenda, forceCompleteSync);
            // Example: a first CLIENT agenda push with no local token passes now minus three
            // months to AgendaeDo as the source time, not 1900-01-01.
            DateTime time_rilascio_local = agendaLocalToken == null ? DateTime.Now.AddMonths(-3) : agendaLocalToken.time_rilascio;

            if (((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.CLIENT)) || syncWay == SyncWay.ONE_WAY)
            {
                start_sync_time = DateTime.Now;
                int res = SyncAgendaDo(SyncSide.CLIENT, userid, update_time_last, start_sync_time, time_rilascio_local, time_rilascio_server);
                if (res == 500)
                    ret = false;
                else
                    ret = TokenSet(SyncSide.CLIENT, userid, agendaLocalToken, TipoGettone.Agenda, start_sync_time);
            }

            if (((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.SERVER)) || syncWay == SyncWay.ONE_WAY)
            {
                start_sync_time = DateTime.Now;
                int res = SyncAgendaDo(SyncSide.SERVER, userid, update_time_last, start_sync_time, time_rilascio_server, time_rilascio_local);
                if (res == 500)
                    ret = false;
                else
                    ret = TokenSet(SyncSide.SERVER, userid, agendaServerToken, TipoGettone.Agenda, start_sync_time);
            }

            return ret;
        }

        // * restituisce http code *
        // 500 = errore durante la sincronizzazione
        // 200 = ok
        // 204 = ok (nulla da fare)
        private int SyncUserDo(SyncSide syncSide, 
                               string userid,
                               bool update_last,
                               DateTime start_sync_time, 
                               DateTime time_rilascio_src, 
                               DateTime time_rilascio_dest)
        {
            // GET on the source engine returns a stream; null or empty means nothing to move and
            // gives 204 without a PUT. The PUT result string maps as follows: "200" to 204,
            // "False" to 500, anything else to 200. The PUT receives start_sync_time where the GET
            // had the source token time.
            if (syncSide == SyncSide.SERVER)
            {
                // For SERVER the server engine is the source and the local engine the target.
                string stream = this.syncServer.UserDo(SyncMethod.GET, userid, time_rilascio_src, time_rilascio_dest, String.Empty, update_last);
                if (string.IsNullOrEmpty(stream))
                {
                    return 204;
                } else
                {
                    string res = this.syncLocal.UserDo(SyncMethod.PUT, userid, start_sync_time, time_rilascio_dest, stream, update_last);
                    if (res == "200") return 204; else if (res == "False") return 500; else return 200;
                }
            } else if (syncSide == SyncSide.CLIENT)
            {
                // For CLIENT the roles reverse: local is read, the server written.
                string stream = this.syncLocal.UserDo(SyncMethod.GET, userid, time_rilascio_src, time_rilascio_dest, String.Empty, update_last);
                if (string.IsNullOrEmpty(stream))
                {
                    return 204;
                } else
                {
                    string res = this.syncServer.UserDo(SyncMethod.PUT, userid, start_sync_time, time_rilascio_dest, stream, update_last);
                    if (res == "200") return 204; else if (res == "False") return 500; else return 200;
                }

            } else
                return 500;

        }
        
        /// <summary>
        /// Agenda counterpart of SyncUserDo, using AgendaeDo with the same empty-stream shortcut
        /// and the same PUT result mapping.
        /// </summary>
        private int SyncAgendaDo(SyncSide syncSide,
                                       string userid,
                                       bool update_time_last,
                                       DateTime start_sync_time,
                                       DateTime time_rilascio_src,
                                       DateTime time_rilascio_dest)
        {

            if (syncSide == SyncSide.SERVER)
            {
                string stream = this.syncServer.AgendaeDo(SyncMethod.GET, userid, time_rilascio_src, time_rilascio_dest, String.Empty, update_time_last);
                if (string.IsNullOrEmpty(stream))
                {
                    return 204;
                }
                else
                {
                    string res = this.syncLocal.AgendaeDo(SyncMethod.PUT, userid, start_sync_time, time_rilascio_dest, stream, update_time_last);
                    // Example: a PUT returning "False" yields 500, which SyncAgenda turns into
                    // false without writing the token.
                    if (res == "200") return 204; else if (res == "False") return 500; else return 200;
                }

            }
            else if (syncSide == SyncSide.CLIENT)
            {
                string stream = this.syncLocal.AgendaeDo(SyncMethod.GET, userid, time_rilascio_src, time_rilascio_dest, String.Empty, update_time_last);
                if (string.IsNullOrEmpty(stream))
                {
                    return 204;
                }
                else
                {
                    string res = this.syncServer.AgendaeDo(SyncMethod.PUT, userid, start_sync_time, time_rilascio_dest, stream, update_time_last);
                    if (res == "200") return 204; else if (res == "False") return 500; else return 200;
                }

            }
            else
                return 500;

        }
        /// <summary>
        /// Copies the user's system rows to the target side in TWO_WAY mode. Exceptions are logged
        /// and reported as false, which makes SyncUserPortable stop before any token work.
        /// </summary>
        private bool CreateUserFromScratch(string userid, SyncSide syncSide)
        {
            bool res = false;
            try
            {
                res = SystemTableSync(SyncWay.TWO_WAY, syncSide, userid);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return res;
        }

        /// <summary>
        /// Dispatches like the other steps; in ONE_WAY both sides run and the server-side result
        /// overwrites the local one.
        /// </summary>
        private bool SystemTableSync(SyncWay syncWay, SyncSide syncSide, string userid)
        {
            bool res = true;

            if (((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.CLIENT)) || syncWay == SyncWay.ONE_WAY)
            {
                res = this.SystemTableSyncDo(SyncSide.CLIENT, userid);
            }

            if (((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.SERVER)) || syncWay == SyncWay.ONE_WAY)
            {

                res = this.SystemTableSyncDo(SyncSide.SERVER, userid);
            }

            return res;
        }


        /// <summary>
        /// Builds one OptionSync for the users table, filtered on ut_code with the id quoted
        /// through MilleBridgeUtility.Quote. The same list goes to GET on the source engine and
        /// then to PUT on the target engine. Only a PUT result other than "False" counts as
        /// success. Only then is a figure row added on the target, with TipoUtente.Medico as role
        /// and both ut_code and fi_medi set to the id.
        /// </summary>
        private bool SystemTableSyncDo(SyncSide syncSide, string userid)
        {
            bool ret = false;
            List<OptionSync> tabelle = new List<OptionSync>();
            OptionSync par1 = new OptionSync();
            par1.TableName = "users";
            par1.WhereCondition = "ut_code=" + MilleBridgeUtility.Quote(userid);
            tabelle.Add(par1);

            figure fig = new figure
            {
                ut_code = userid,
                fi_medi = userid,
                fi_funz = Utils.TipoUtenteToString(TipoUtente.Medico),
                time_last = DateTime.Now,
                data_upd = DateTime.Now

            };

            if (syncSide == SyncSide.SERVER)
            {
                this.syncServer.SystemTableDo(SyncMethod.GET, tabelle);
                ret = this.syncLocal.SystemTableDo(SyncMethod.PUT, tabelle) != "False";
                if (ret)
                    this.syncLocal.AddFigure(fig);
            }

            if (syncSide == SyncSide.CLIENT)
            {
                this.syncLocal.SystemTableDo(SyncMethod.GET, tabelle);
                ret = this.syncServer.SystemTableDo(SyncMethod.PUT, tabelle) != "False";
                if (ret)
                    this.syncServer.AddFigure(fig);
            }

            return ret;
        }

        /// <summary>
        /// Returns null when forceCompleteSync is set, which callers treat as 1900-01-01. Otherwise
        /// the server engine lists tokens for the id with one origin label. The local engine's
        /// DetectLastSync then picks the last one using the opposite label: CLIENT queries the
        /// server with SECONDARY and local with PRIMARY, SERVER the reverse. A null result also
        /// falls back to the baseline.
        /// </summary>
        private gettoni TokenGet(SyncSide syncSide, string id, TipoGettone tipoGettone, bool forceCompleteSync)
        {
            if (forceCompleteSync)
                return null;

            gettoni token = null;
            List<gettoni> tokens = this.syncServer.tokens_get(id, syncSide == SyncSide.CLIENT ? TokenOriginSecondary : TokenOriginPrimary, tipoGettone);
            token = this.syncLocal.DetectLastSync(tokens, id, syncSide == SyncSide.CLIENT ? TokenOriginPrimary : TokenOriginSecondary, tipoGettone);
            return token;
        }

        /// <summary>
        /// Writes one token to both databases, local first. A missing token is created with the
        /// primary label, and its time becomes time_rilascio. For CLIENT the local copy is PRIMARY
        /// and the server copy SECONDARY; for SERVER the labels swap. The server write happens only
        /// if the local one succeeds, and the passed object keeps the last label set.
        /// </summary>
        private bool TokenSet(SyncSide syncSide, string id, gettoni token, TipoGettone tipoGettone, DateTime time_rilascio)
        {
            bool ret = false;
            if (token == null)
                token = MilleDbStorage.GetNewToken(id, TokenOriginPrimary, tipoGettone);
            token.time_rilascio = time_rilascio;
            token.origine = syncSide == SyncSide.CLIENT ? TokenOriginPrimary : TokenOriginSecondary;
            if (this.syncLocal.tokens_set(token))
            {
                // Same object, relabelled for the server write.
                token.origine = syncSide == SyncSide.CLIENT ? TokenOriginSecondary : TokenOriginPrimary;
                ret = this.syncServer.tokens_set(token);
            }
            return ret;
        }

        /// <summary>
        /// Deletion-history step with PazienteCancellato tokens, keyed by user id. Each block reads
        /// its token, transfers, then stores its own start time. The ret guards make the SERVER
        /// block skip when a ONE_WAY local block failed.
        /// </summary>
        private bool SyncDelStoryPortable(SyncWay syncWay, SyncSide syncSide, string userid, bool forceCompleteSync)
        {
            bool ret = true;
            gettoni delToken = null;
            DateTime start_time_rilascio = DateTime.Now;
            DateTime delTimeSync = new DateTime(1900, 1, 1, 0, 0, 0);

            if (((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.CLIENT)) || syncWay == SyncWay.ONE_WAY)
            {
                start_time_rilascio = DateTime.Now;
                delToken = TokenGet(SyncSide.CLIENT, userid, TipoGettone.PazienteCancellato, forceCompleteSync);
                delTimeSync = delToken == null ? new DateTime(1900, 1, 1, 0, 0, 0) : delToken.time_rilascio;
                if (ret) ret = SyncDelStoryDo(SyncSide.CLIENT, userid, delTimeSync);
                if (ret) ret = TokenSet(SyncSide.CLIENT, userid, delToken, TipoGettone.PazienteCancellato, start_time_rilascio);
            }

            if (((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.SERVER)) || syncWay == SyncWay.ONE_WAY)
            {
                // Token and start time are read fresh for this block, so in ONE_WAY each side
                // advances its own token.
                start_time_rilascio = DateTime.Now;
                delToken = TokenGet(SyncSide.SERVER, userid, TipoGettone.PazienteCancellato, forceCompleteSync);
                delTimeSync = delToken == null ? new DateTime(1900, 1, 1, 0, 0, 0) : delToken.time_rilascio;
                if (ret) ret = SyncDelStoryDo(SyncSide.SERVER, userid, delTimeSync);
                if (ret) ret = TokenSet(SyncSide.SERVER, userid, delToken, TipoGettone.PazienteCancellato, start_time_rilascio);
            }

            return ret;
        }

        /// <summary>
        /// Moves the user's deletion history with GET_DELETED_PATIENT. The stream reaches PUT
        /// without an empty check, and success is any result other than "False". Only the SERVER
        /// direction follows up with ScaricaPazienteMergiato on the local engine. It passes an
        /// empty master id, so no merge target is excluded.
        /// </summary>
        private bool SyncDelStoryDo(SyncSide syncSide, string userid, DateTime time_rilascio)
        {
            bool res = false;
            if (syncSide == SyncSide.SERVER)
            {
                string stream = this.syncServer.DelStoryDo(SyncMethod.GET_DELETED_PATIENT, userid, time_rilascio, null);
                res = this.syncLocal.DelStoryDo(SyncMethod.PUT, userid, time_rilascio, stream) != "False";
                if (res)
                {
                    res = ScaricaPazienteMergiato(this.syncLocal, time_rilascio, stream, String.Empty);
                }
            }

            if (syncSide == SyncSide.CLIENT)
            {
                // CLIENT pushes local deletions to the server with no merge follow-up.
                string stream = this.syncLocal.DelStoryDo(SyncMethod.GET_DELETED_PATIENT, userid, time_rilascio, String.Empty);
                res = this.syncServer.DelStoryDo(SyncMethod.PUT, userid, time_rilascio, stream) != "False";
            }

            return res;
        }


        #endregion


        #region like SyncPatient

        /// <summary>
        /// Patient-level deletion history, using GET by patient id rather than GET_DELETED_PATIENT.
        /// An empty stream counts as success. For SERVER, merges in the stream are resolved on the
        /// local engine with this patient as master, so rows merged into this same patient are
        /// skipped.
        /// </summary>
        private bool SyncPatientDelStoryDo(SyncSide syncSide, string patientId, DateTime time_rilascio)
        {
            bool res = false;
            if (syncSide == SyncSide.SERVER)
            {
                string stream = this.syncServer.DelStoryDo(SyncMethod.GET, patientId, time_rilascio, null);
                if (!string.IsNullOrEmpty(stream))
                {
                    res = this.syncLocal.DelStoryDo(SyncMethod.PUT, patientId, time_rilascio, stream) != "False";
                    if (res)
                    {
                        res = ScaricaPazienteMergiato(this.syncLocal, time_rilascio, stream, patientId);
                    }
                }
                else
                    res = true;
            }

            if (syncSide == SyncSide.CLIENT)
            {
                string stream = this.syncLocal.DelStoryDo(SyncMethod.GET, patientId, time_rilascio, String.Empty);
                if (!string.IsNullOrEmpty(stream))
                    res = this.syncServer.DelStoryDo(SyncMethod.PUT, patientId, time_rilascio, stream) != "False";
                else
                    res = true;
            }

            return res;
        }

        /// <summary>
        /// Per-patient step with Paziente tokens: deletion history, then patient data, then the new
        /// token, each only if the previous one succeeded. In the SERVER block, forceInsert also
        /// nulls the token lookup (1900-01-01 baseline) and skips the deletion step. In ONE_WAY the
        /// SERVER block runs regardless of the local block's result.
        /// </summary>
        private bool SyncPatientPortable(SyncWay syncWay, SyncSide syncSide, string patientId, bool update_time_last, bool forceCompleteSync, bool forceInsert)
		{
            bool ret = false;

            gettoni patToken = null;
			DateTime start_time_rilascio = DateTime.Now;
			DateTime patientTimeSync = new DateTime(1900, 1, 1, 0, 0, 0);

			if(((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.CLIENT)) || syncWay == SyncWay.ONE_WAY)
			{
				start_time_rilascio = DateTime.Now;
				patToken = TokenGet(SyncSide.CLIENT, patientId, TipoGettone.Paziente, forceCompleteSync);
				patientTimeSync = patToken == null ? new DateTime(1900, 1, 1, 0, 0, 0) : patToken.time_rilascio;
				ret = SyncPatientDelStoryDo(SyncSide.CLIENT, patientId, patientTimeSync);
				if (ret) ret = SyncPatientPortable(SyncSide.CLIENT, patientId, update_time_last, start_time_rilascio, patientTimeSync, forceInsert);
				if (ret) ret = TokenSet(SyncSide.CLIENT, patientId, patToken, TipoGettone.Paziente, start_time_rilascio);
			}

			if(((syncWay == SyncWay.TWO_WAY && syncSide == SyncSide.SERVER)) || syncWay == SyncWay.ONE_WAY)
			{
				start_time_rilascio = DateTime.Now;
                patToken = TokenGet(SyncSide.SERVER, patientId, TipoGettone.Paziente, forceCompleteSync || forceInsert);
                patientTimeSync = patToken == null ? new DateTime(1900, 1, 1, 0, 0, 0) : patToken.time_rilascio;
                // Example: forceInsert true from the public entry gives ret true here. Then comes
                // a GET from 1900-01-01, a PUT with forceInsert, and a token write.
                ret = forceInsert ? true : SyncPatientDelStoryDo(SyncSide.SERVER, patientId, patientTimeSync);
                if (ret) ret = SyncPatientPortable(SyncSide.SERVER, patientId, update_time_last, start_time_rilascio, patientTimeSync, forceInsert);
				if (ret) ret = TokenSet(SyncSide.SERVER, patientId, patToken, TipoGettone.Paziente, start_time_rilascio);
			}

			return ret;
		}
        /// <summary>
        /// Moves one patient's data. The GET passes time_rilascio as both time arguments, and the
        /// PUT gets time_rilascio and start_sync_time. An empty stream logs at debug level and
        /// counts as success; a "False" PUT logs a warning and fails.
        /// </summary>
        private bool SyncPatientPortable(SyncSide syncSide, string patientId, bool update_time_last, DateTime start_sync_time, DateTime time_rilascio, bool forceInsert)
        {
            bool res = false;
            if (syncSide == SyncSide.SERVER)
            {
                // The server-side GET always passes update false, forceInsert false and a null
                // stream, while the local GET below passes the caller's flags.
                string stream = this.syncServer.PatientDo(SyncMethod.GET, patientId, time_rilascio, time_rilascio, null, false, false);
                if (! string.IsNullOrEmpty(stream))
                {
                    res = this.syncLocal.PatientDo(SyncMethod.PUT, patientId, time_rilascio, start_sync_time, stream, update_time_last, forceInsert) != "False";
                    if (!res)
                    {
                        logger.Warn("SyncClient.SyncPatientDo: risultato false sync paziente " + patientId + " rilascio");
                    }
                } else {
                    logger.Debug("SyncClient.SyncPatientDo: nessuna riga da aggiornare paziente " + patientId + " rilascio");
                    res = true; 
                }
            }
            else if (syncSide == SyncSide.CLIENT)
            {
                string stream = this.syncLocal.PatientDo(SyncMethod.GET, patientId, time_rilascio, time_rilascio, String.Empty, update_time_last, forceInsert);
                if (!string.IsNullOrEmpty(stream))
                {
                    res = this.syncServer.PatientDo(SyncMethod.PUT, patientId, time_rilascio, start_sync_time, stream, update_time_last, forceInsert) != "False";
                    if (!res)
                    {
                        logger.Warn("SyncClient.SyncPatientDo: risultato false sync paziente " + patientId + " rilascio");
                    }
                }
                else {
                    logger.Debug("SyncClient.SyncPatientDo: nessuna riga da aggiornare paziente " + patientId + " rilascio");
                    res = true;
                }

            }

            return res;

        }

        /// <summary>
        /// Decompresses the stream, parses it as JSON, and reads the delstory property as a string
        /// that is deserialized again into delstory rows. The patient named in accorpato_su is
        /// fetched from the server engine and written into sync. This happens for each pazienti row
        /// whose accorpato_su has more than one character and differs from patientMaster. Any
        /// exception, such as a failed parse, returns false; otherwise the result is true.
        /// </summary>
        protected override bool ScaricaPazienteMergiato(SyncEngine sync, DateTime time_rilascio, string stream, string patientMaster)
        {
            bool res = true;
            try
            {
                var ss = Utility.CompressionExtensions.UncompressedString(stream);
                JObject jsonResult = JObject.Parse(ss);
                List<delstory> ds = JsonConvert.DeserializeObject<List<delstory>>((string)jsonResult["delstory"]);

                foreach (var item in ds)
                {
                    // typeof(pazienti).Name gives the type name, so rows match only when tabella
                    // equals it exactly, case-sensitive.
                    if(typeof(pazienti).Name.Equals(item.tabella) && !string.IsNullOrEmpty(item.accorpato_su) && item.accorpato_su.Length > 1 && !patientMaster.Equals (item.accorpato_su))
                    {
                        // Example: with patientMaster P1, a pazienti row merged into P2 fetches P2
                        // from the server and writes it into sync, while a row merged into P1 is
                        // skipped.
                        string patientId = item.accorpato_su;
                        // è accorpato a un paziente, quindi recuperiamolo dallo stream o dalla vpn
                        string stream2 = this.syncServer.PatientDo(SyncMethod.GET, patientId, time_rilascio, time_rilascio, null, false, false);
                        string msg = sync.PatientDo(SyncMethod.PUT, patientId, time_rilascio, time_rilascio, stream2, false, false);

                        res = true;
                    }
                }    
            }
            catch (Exception ex)
            {
                res = false;
                logger.Error(ex);
            }

            return res;
        }

        #endregion




    }
}
