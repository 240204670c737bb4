/*
 * Moves patient, user, agenda, prescription, delstory and system-table records between two
 * databases as compressed text, using one MilleDbStorage instance for every read and write. Most
 * public entry points take a SyncMethod and pass control to a private GET or PUT helper. GET
 * helpers ask storage for JSON text and turn it into a compressed Base64 string with
 * CompressedBase64String. PUT helpers reverse this with UncompressedString, parse a JObject whose
 * keys are bean type names, deserialize each entry into a typed list, and hand the ordered list of
 * lists to storage. ChenkOnMaster and ChenkOnSlave rename or merge patients and queue them for
 * resending; the token methods compare sync tokens. Dispose clears the shared storage reference,
 * so every call must come before it.
 */
using System;
using Beans;
using System.Text;
using System.Linq;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyncMLContract;
using Utility;
using System.Collections.Generic;
using MilleBridge.DBModel;
using MilleBridge.Adapter;
using System.IO;
using MilleBridge;
using System.IO.Compression;

namespace SyncMLLibCommon
{
    /// <summary>
    /// Holds one storage instance and the connection parameters it was built from; most operations
    /// return their outcome as a string, where "0" usually means nothing was stored and "-1" a
    /// caught failure.
    /// </summary>
    public class SyncEngine : IDisposable
    {
        /// <summary>
        /// Marks a system-table payload as a SQL script instead of deflated JSON lines;
        /// _systemTableDoPut strips it before Base64 decoding and chooses the import path from it.
        /// </summary>
        private const string STREAM_TYPE_PREFIX = "sql: ";

        private static ILog logger = LogManager.GetLogger(typeof(SyncEngine));

        /// <summary>
        /// Shared by every operation; set in the constructors and set to null by Dispose, after
        /// which any call that reaches it fails.
        /// </summary>
        private MilleDbStorage _dbStorage;
        /// <summary>
        /// Kept so ChenkOnMaster and ChenkOnSlave can open their own PazienteAdapter and
        /// SyncQueueDao against the same database as _dbStorage.
        /// </summary>
        private DBConnectionParams _connectionParams;

        /// <summary>
        /// Exposes the same storage instance used internally, so work done through it shares state
        /// with this engine; it returns null after Dispose.
        /// </summary>
        public MilleDbStorage DbStorege
        {
            get
            {
                return _dbStorage;
            }
        }

        #region class constructor and destructor

        /// <summary>
        /// Builds the storage from the given parameters without a record-affected handler.
        /// </summary>
        public SyncEngine(DBConnectionParams vdb_cnn_params)
        {
            try
            {
                _dbStorage = new MilleDbStorage(vdb_cnn_params);
                _dbStorage.NotifyRecordAffected += null; //aggiunto per poter utilizzare senza dover obbligare il passaggio
                                                          //dell'event handler 
                _connectionParams = vdb_cnn_params;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// costruttore con event handler come parametro
        /// </summary>
        /// <param name="vdb_cnn_params"></param>
        public SyncEngine(DBConnectionParams vdb_cnn_params, NotifyRecordAffectedEventHandler notifyHandler)
        {
            try
            {
                // Storage is created first so the handler can be attached before anything else
                // uses it.
                _dbStorage = new MilleDbStorage(vdb_cnn_params);
                // The handler receives storage's NotifyRecordAffected events; _systemTableDoPut
                // raises progress through _dbStorage.HandleEvent during imports.
                _dbStorage.NotifyRecordAffected += notifyHandler;
                _connectionParams = vdb_cnn_params;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~SyncEngine()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }
        /// <summary>
        /// Both the finalizer path and the explicit path do the same thing here: they only drop the
        /// reference to storage, without calling anything on it.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            _dbStorage = null;
        }

        public void Dispose()
        {
            Dispose(true);
            // Keeps the finalizer from running a second time for an object already disposed.
            GC.SuppressFinalize(this);
        }
        #endregion


        #region public methods

        /// <summary>
        /// recupera info paziente
        /// </summary>
        /// <param name="patientId">id paziente</param>
        /// <returns></returns>
        public pazienti_nos02 PatientInfoGetFromId(string patientId)
        {
            List<pazienti_nos02> list;

            // The single id is wrapped in a list because storage loads patients by a list of
            // identifiers.
            list = this._dbStorage.LoadPatientsInfoFromIdentifiers(new List<string>() { patientId });
            // The record is returned only when exactly one match comes back; zero matches or two
            // or more both give null.
            if (list.Count == 1)
                return list[0];
            else
                return null;
        }

        /// <summary>
        /// recupero info paziente da codice
        /// </summary>
        /// <param name="codice"></param>
        /// <returns></returns>
        public pazienti PatientInfoGetFromCodice(string codice)
        {
            return this._dbStorage.LoadPatientInfoFromCodice(codice);
        }

        /// <summary>
        /// recupero info medico
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public users UserInfoGetFromId(string userId)
        {
            return this._dbStorage.LoadUserInfo(userId);
        }
        
        /// <summary>
        /// recupero info medico
        /// </summary>
        /// <param name="codiceFiscale"></param>
        /// <returns></returns>
        public users UserInfoGetFromCF(string codiceFiscale)
        {
            return this._dbStorage.LoadUserInfoByCF(codiceFiscale);
        }

        /// <summary>
        /// recupero figura medico
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<Figura> GetFigureFromMedico(string userId)
        {
            // Storage looks up figures by an IdMwUser, so the raw string id is wrapped first.
            IdMwUser id = new IdMwUser(userId);
            return this._dbStorage.GetFigureFromMedico(id);
        }

        /// <summary>
        /// aggiunta figura medico
        /// </summary>
        /// <param name="figura"></param>
        /// <returns></returns>
        public int AddFigure(figure figura)
        {
            // Returns whatever count or code SetFigura produces, unchanged.
            return this._dbStorage.SetFigura(figura);
        }


        /// <summary>
        /// recupero versione struttura dati
        /// </summary>
        /// <returns></returns>
        public string GetSchemaVersion()
        {
            return this._dbStorage.GetSchemaVersion();
        }

        /// <summary>
        /// recupero nome regione
        /// </summary>
        /// <returns></returns>
        public string GetRecuperaNomeRegione()
        {
            return this._dbStorage.GetRecuperaNomeRegione();
        }

        /// <summary>
        /// operazioni di allineamento utente
        /// </summary>
        /// <param name="method"></param>
        /// <param name="codiceFiscale"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public string FullUserDo(SyncMethod method, string codiceFiscale, string stream)
        {
            // Keeps the older three-argument form working by treating the user as not a guest.
            return this.FullUserDo(method, codiceFiscale, stream, false);
        }

        /// <summary>
        /// operazioni di allineamento utente
        /// </summary>
        /// <param name="method"></param>
        /// <param name="codiceFiscale"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public string FullUserDo(SyncMethod method, string codiceFiscale, string stream, bool ospite)
        {
            string res = string.Empty;
            // Only GET and PUT are handled; any other method returns an empty string with no
            // database access.
            switch (method)
            {
                case SyncMethod.GET:
                    res = _fullUserDoGet(codiceFiscale);
                    break;
                case SyncMethod.PUT:
                    // The ospite flag only matters on PUT, where it changes the stored login name
                    // of the first user record.
                    res = _fullUserDoPut(codiceFiscale, stream, ospite);
                    break;
            }
            return res;
        }

        /// <summary>
        /// operazioni anagrafiche utente
        /// </summary>
        /// <param name="method"></param>
        /// <param name="userId"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public string UserDo(SyncMethod method, string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime, string stream, bool update_time_last)
        {
            string res = string.Empty;
            // Methods other than GET and PUT fall through and return an empty string.
            switch (method)
            {
                case SyncMethod.GET:
                    res = _userDoGet(userId, myReleaseTime, oppositeReleaseTime);
                    break;
                case SyncMethod.PUT:
                    // The PUT path ignores oppositeReleaseTime and uses myReleaseTime as the
                    // release time for the save.
                    res = _userDoPut(userId, myReleaseTime, stream, update_time_last); 
                    break;
            }
            return res;
        }

        /// <summary>
        /// operazioni anagrafiche agende e gruppi
        /// </summary>
        /// <param name="method"></param>
        /// <param name="userId"></param>
        /// <param name="myReleaseTime"></param>
        /// <param name="oppositeReleaseTime"></param>
        /// <param name="stream"></param>
        /// <param name="update_time_last"></param>
        /// <returns></returns>
        public string AgendaeDo(SyncMethod method, string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime, string stream, bool update_time_last)
        {
            string res = string.Empty;
            // As with UserDo, only GET and PUT do any work; anything else returns an empty string.
            switch (method)
            {
                case SyncMethod.GET:
                    res = _agendaeDoGet(userId, myReleaseTime, oppositeReleaseTime);
                    break;
                case SyncMethod.PUT:
                    // oppositeReleaseTime is not used on PUT; myReleaseTime is passed as the
                    // release time.
                    res = _agendaeDoPut(userId, myReleaseTime, stream, update_time_last);
                    break;
            }
            return res;
        }

        /// <summary>
        /// operazioni anagrafiche paziente
        /// </summary>
        /// <param name="method"></param>
        /// <param name="patientId"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public string PatientDo(SyncMethod method, string patientId, DateTime time_rilascio, DateTime time_start_syncro, string stream, bool update_time_last, bool forceInsert = false)
        {
            string res = string.Empty;
            switch (method)
            {
                case SyncMethod.GET:
                    // GET only needs the release time; time_start_syncro and stream are ignored.
                    res = _patientDoGet(patientId, time_rilascio);
                    break;
                case SyncMethod.PUT:
                    // Arguments are reordered for the helper, whose signature takes the start time
                    // before the release time.
                    res = _patientDoPut(patientId, time_start_syncro, time_rilascio, stream, update_time_last, forceInsert); 
                    break;
            }
            return res;
        }

        /// <summary>
        /// operazioni anagrafiche paziente
        /// </summary>
        /// <param name="newpatientId"></param>
        /// <param name="adminuserid"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public string PatientDoNewPatient(string newpatientId, string adminuserid, DateTime time_rilascio, DateTime time_start_syncro, string stream,  bool update_time_last, ref string newstream, bool forceInsert = false)
        {
             // Has no SyncMethod switch: it always rewrites the incoming payload for a new patient
             // code, and the rewritten compressed JSON comes back through newstream while the
             // return value only signals success ("0") or failure ("-1").
             return  _patientDoPutNewPatient(newpatientId, adminuserid, time_start_syncro, time_rilascio, stream, update_time_last, forceInsert, ref newstream);
        }

        /// <summary>
        /// operazioni di allineamento tabelle di sistem
        /// </summary>
        /// <param name="method"></param>
        /// <param name="Tables"></param>
        /// <returns></returns>
        public string SystemTableDo(SyncMethod method, List<OptionSync> Tables)
        {
            string res = string.Empty;
            // GET fills each OptionSync in place and returns an empty string; PUT returns the
            // total affected rows and can throw; DELETE returns "True" or "False".
            switch (method)
            {
                case SyncMethod.GET:
                    // The loaded data is written into each OptionSync's Base64Data, which is why
                    // nothing is assigned to res here.
                    _systemTableDoGet(Tables);
                    break;
                case SyncMethod.PUT:
                    res = _systemTableDoPut(Tables);
                    break;
                case SyncMethod.DELETE:
                    // Only tables flagged MustTruncate are truncated; for example, with three
                    // tables of which one is flagged, a single name is passed to storage.
                    List<string> tabToDelete = new List<string>();
                    foreach (OptionSync opt in Tables)
                    {
                        if (opt.MustTruncate)
                        {
                            tabToDelete.Add(opt.TableName);
                        }
                    }
                    // The boolean from storage is turned into "True" or "False" as the result
                    // string.
                    res = _systemTableDoDelete(tabToDelete).ToString();
                    break;
            }
            return res;
        }

        /// <summary>
        /// operazioni di lettura/operazioni storico
        /// </summary>
        /// <param name="method"></param>
        /// <param name="patientOrUserId"></param>
        /// <param name="time_rilascio"></param>
        /// <returns></returns>
        public string DelStoryDo(SyncMethod method, string patientOrUserId, DateTime time_rilascio, string stream )
        {
            string res = string.Empty;
            // GET reads delstory rows for a patient or user, GET_DELETED_PATIENT reads those for
            // deleted patients, and PUT applies incoming delstory rows; other methods return an
            // empty string.
            switch (method)
            {
                case SyncMethod.GET:
                    res = _delStoryDoGet(patientOrUserId, time_rilascio);
                    break;
                case SyncMethod.GET_DELETED_PATIENT:
                    res = _delStoryPatientDeletedDoGet(patientOrUserId, time_rilascio);
                    break;
                case SyncMethod.PUT:
                    res = _delStoryDoPut(patientOrUserId, stream);
                    break;
            }
            return res;
        }

        /// <summary>
        /// operazione di allineamento tabelle con più chiavi
        /// </summary>
        /// <param name="method"></param>
        /// <param name="userId"></param>
        /// <param name="tables"></param>
        /// <returns></returns>
        public string DelStoryTable(SyncMethod method, string userId, List<string> tables, DateTime time_rilascio)
        {
            string res = string.Empty;
            // Only GET is supported; any other method returns an empty string.
            switch (method)
            {
                case SyncMethod.GET:
                    res = _delStoryTableDoGet(userId, tables, time_rilascio);
                    break;
            }
            return res;
        }

        /// <summary>
        /// recupero tokens
        /// </summary>
        /// <param name="codice"></param>
        /// <param name="origine"></param>
        /// <returns></returns>
        public List<gettoni> tokens_get(string codice, string origine, TipoGettone tipo)
        {
            // Returns storage's token list for the given code, origin and token type as is.
            return this._dbStorage.GettoniGet(codice, origine, tipo);
           }

        /// <summary>
        /// Any exception from the save is logged and turned into false, so callers see a boolean
        /// instead of an error.
        /// </summary>
        public bool tokens_set(gettoni gettone)
        {
            try
            {
                this._dbStorage.Save(gettone);
                return true;
            }
            catch ( Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// algoritmo di confronto tra tokens
        /// </summary>
        /// <param name="partnerTokens"></param>
        /// <param name="codice"></param>
        /// <param name="origine"></param>
        /// <returns></returns>
        public gettoni DetectLastSync(List<gettoni> partnerTokens, string codice, string origine, TipoGettone tipoGettone)
        {
            // With no partner tokens there is nothing to match, so null is returned before storage
            // is read.
            if (partnerTokens == null || partnerTokens.Count == 0)
                return null;

            // Local tokens are loaded with the same code, origin and type as the partner's.
            List<gettoni> myTokens = this._dbStorage.GettoniGet(codice, origine, tipoGettone);
            // Returns the first local token, in local list order, whose gettone_id equals any
            // partner token's id; for local [A, B] and partner [B, A] the result is A. No common
            // id gives null.
            foreach (gettoni mio in myTokens)
            {
                foreach (gettoni partner in partnerTokens)
                {
                        if (mio.gettone_id.Equals(partner.gettone_id))
                            return mio;
                }
            }
            return null;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Same rename as _delStoryDoGet, but the result is compressed even when storage returns an
        /// empty string.
        /// </summary>
        private string _delStoryPatientDeletedDoGet(string userid, DateTime time_rilascio)
        {
            // Every occurrence of the text accorpa_pazienti becomes pazienti, so rows recorded
            // against the merged-patient table arrive on the other side as pazienti rows.
            return (_dbStorage.PatientDeletedDelStoryLoad(userid, time_rilascio).Replace("accorpa_pazienti", "pazienti"))
                .CompressedBase64String();
        }
        private string _delStoryDoGet(string patientOrUserId, DateTime time_rilascio)
        {
            string res = _dbStorage.PatientDelStoryLoad(patientOrUserId, time_rilascio);
            // The rename happens before the emptiness check, so an empty result stays empty.
            res = res.Replace("accorpa_pazienti", "pazienti");

            // An empty result is returned uncompressed, letting the caller tell that there is
            // nothing to send.
            if (!string.IsNullOrEmpty(res))
                res = res.CompressedBase64String();
            return res;
        }

        private string _patientDoGet(string patientId, DateTime time_rilascio)
        {
            // Same pattern as the other GET helpers: an empty load comes back as an empty string,
            // anything else compressed.
            string res = _dbStorage.PatientLoad(patientId, time_rilascio);
            if (!string.IsNullOrEmpty(res))
                res = res.CompressedBase64String();
            return res;
        }

        /// <summary>
        /// Produces one Base64 string per table: each row becomes one line of JSON ending in CRLF,
        /// all lines go through a single raw Deflate stream, and the resulting bytes are Base64
        /// encoded into opt.Base64Data. That is the line format _systemTableDoPut reads back
        /// without the sql prefix.
        /// </summary>
        private void _systemTableDoGet(List<OptionSync> Tables)
        {
            JObject obj = _dbStorage.SystemTableLoad(Tables);
            // If storage returns nothing, no OptionSync is touched.
            if (obj != null)
                foreach (OptionSync opt in Tables)
                {
                    // A table whose key is missing or holds no array, or whose array is empty,
                    // keeps whatever Base64Data it already had.
                    JArray loadingArray = obj[opt.TableName] as JArray;
                    if (loadingArray != null && loadingArray.Count>0)
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // The Deflate stream is opened with leaveOpen set to true so the
                            // MemoryStream survives its disposal; closing the Deflate stream
                            // writes its final block, which must happen before ms.ToArray below.
                            using (DeflateStream stream = new DeflateStream(ms, CompressionMode.Compress, true))
                            {
                                for (int i = 0; i < loadingArray.Count; i++)
                                {
                                    // Each array element is cast to JObject, so every row has to
                                    // be a JSON object.
                                    string itemJson = JsonConvert.SerializeObject((JObject)loadingArray[i]);

                                    // The CRLF terminator is what lets the PUT side split rows
                                    // with StreamReader.ReadLine.
                                    byte[] encoded = Encoding.UTF8.GetBytes(itemJson + "\r\n");
                                    stream.Write(encoded, 0, encoded.Length);
                                }
                            }
                            // Reached only after the inner using has closed the Deflate stream, so
                            // the byte array holds the complete compressed data.
                            opt.Base64Data = Convert.ToBase64String(ms.ToArray());
                        }
                    }
                }
            return;
        }
        private bool _systemTableDoDelete(List<string> system_tables)
        {
            // Passes the list straight through; the boolean result becomes DELETE's "True" or
            // "False".
            return _dbStorage.SystemTablesTruncate(system_tables);
        }
        private string _userDoGet(string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime)
        {
            // Storage receives both release times to choose which user rows to send; an empty
            // result stays empty instead of being compressed.
            string res = _dbStorage.UserLoad(userId, myReleaseTime, oppositeReleaseTime);
            if (!string.IsNullOrEmpty(res))
                res = res.CompressedBase64String();
            return res;
        }

        private string _fullUserDoGet(string codiceFiscale)
        {
            // Compressed without checking for an empty load, unlike _userDoGet.
            return (_dbStorage.FullUserLoad(codiceFiscale)).CompressedBase64String();
        }

        private string _delStoryDoPut(string patientId, string stream)
        {
            string res = "";
            try
            {
                // The incoming stream is compressed text and must be restored before it can be
                // parsed.
                string json = stream.UncompressedString();
                JObject obj = JObject.Parse(json);
                // The delstory entry holds a JSON array stored as a string, so it is read as a
                // string and parsed a second time; if the entry is missing or malformed, the
                // exception is caught below and "-1" is returned.
                List<delstory> list = JsonConvert.DeserializeObject<List<delstory>>((string)obj["delstory"]);
                // An empty list returns an empty string, not "0".
                if (list.Count <= 0)
                    return res;
                // Without a patient id the rows are parsed but not applied, and the result stays
                // an empty string.
                if (!string.IsNullOrEmpty(patientId))
                    res = _dbStorage.ProcessDelStoryBeans(list).ToString();
            }
            catch (Exception ex)
            {
                logger.Error("Failed to process delstory", ex);
                res = "-1";
            }
            return res;
        }

        /// <summary>
        /// Imports each table that carries data, either by running a SQL script or by decoding
        /// deflated JSON lines into beans and storing them. A failure in one table does not stop
        /// the others; after the loop the last error is rethrown, wrapped in SystemTableException
        /// with the failed names when any table used the SQL form. On success the result is the
        /// total affected rows across all tables.
        /// </summary>
        private string _systemTableDoPut(List<OptionSync> Tables)
        {
            string res = "0";
            // Becomes true once any table, not necessarily the failing one, uses the SQL form, and
            // it decides the type of exception thrown at the end.
            bool isSqlBlob = false;
            // Only the most recent per-table exception is kept; earlier ones are only logged.
            Exception storingException = null;
            List<String> tableInError = new List<string>();

            try
            {
                int rowAffected = 0;
                // A progress event is raised every stepPercent = 50000 / 10 = 5000 rows, and the
                // reported position wraps every 50000 rows.
                int step = 50000;
                int stepPercent = step / 10;
                foreach (OptionSync opt in Tables)
                {
                    // Tables with no data are skipped entirely and are not counted or reported.
                    if (opt.Base64Data != null)
                    {
                        // When IsLocal is set Base64Data holds a file path, so the file name is
                        // captured before the path is replaced by the file's text; that name is
                        // what goes into tableInError.
                        string fileProcessed = Path.GetFileNameWithoutExtension(opt.Base64Data);
                        if (opt.IsLocal)
                            opt.Base64Data = File.ReadAllText(opt.Base64Data);

                        // Tested before any changes, because the prefix is removed from the text
                        // just below.
                        bool isSqlBlobOpt = opt.Base64Data.StartsWith(STREAM_TYPE_PREFIX);
                        isSqlBlob |= isSqlBlobOpt;
                        try
                        {
                            // Removes the prefix, surrounding whitespace and embedded newlines,
                            // all of which would make Convert.FromBase64String reject the text.
                            string sanitizedData = opt.Base64Data.Replace(STREAM_TYPE_PREFIX, "").Trim().Replace(Environment.NewLine, string.Empty);
                            // Restores padding lost in transfer: a 10-character string gives 10 %
                            // 4 = 2, so it is padded to 10 + 4 - 2 = 12 characters with "==".
                            if (sanitizedData.Length % 4 > 0)
                            {
                                sanitizedData = sanitizedData.PadRight(sanitizedData.Length + 4 - sanitizedData.Length % 4, '=');
                            }
                            byte[] binaryData = Convert.FromBase64String(sanitizedData);

                            //svuota la stringa per evitare problemi di allocazioni di memoria eccessive
                            opt.Base64Data = string.Empty;
                            if (isSqlBlobOpt)
                            {
                                logger.Info("Processing Table " + opt.TableName + " by sql command");
                                // SQL payloads are UTF-8 script text run as one command; they add
                                // nothing to rowAffected.
                                _dbStorage.SqlExecute(Encoding.UTF8.GetString(binaryData));
                            }
                            else
                            {
                                logger.Info("Processing Table " + opt.TableName + " Where: " + opt.WhereCondition);
                                List<dynamic> beans = new List<dynamic>();
                                // Reverses _systemTableDoGet: raw Deflate data, one JSON row per
                                // line.
                                using (MemoryStream ms = new MemoryStream(binaryData))
                                {
                                    using (DeflateStream stream = new DeflateStream(ms, CompressionMode.Decompress))
                                    {
                                        using (StreamReader reader = new StreamReader(stream))
                                        {
                                            string line = null;
                                            int counter = 0;
                                            while ((line = reader.ReadLine()) != null)
                                            {
                                                // Each line is deserialized into the runtime type of
                                                // the OptionSync instance itself, so the concrete
                                                // class placed in Tables decides the bean type.
                                                beans.Add(JsonConvert.DeserializeObject(line, opt.GetType()));
                                                //preparazione degli eventi
                                                if ((counter++) % stepPercent == 0)
                                                    _dbStorage.HandleEvent(null, new RecordArgs("Preprocessing data for " + opt.TableName, string.Empty, counter % step, step));
                                            }
                                        }
                                    }
                                }
                                // Releases the decoded bytes before the store, since all rows are
                                // now held as beans.
                                binaryData = null;
                                _dbStorage.HandleEvent(null, new RecordArgs("Start import for table " + opt.TableName, string.Empty, 0, 1));
                                // rowAffected adds up across tables, so the log line below shows a
                                // running total, not this table's count.
                                rowAffected += _dbStorage.StoreSystemTable(beans, opt.MustTruncate, opt.WhereCondition);
                                logger.Info("Processed Table " + opt.TableName + " TotRow: " + rowAffected);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex);
                            // The loop goes on with the next table after recording which one
                            // failed.
                            tableInError.Add(fileProcessed);
                            storingException = ex;
                        }

                    }
                }
                // Set before any rethrow, so a caller sees the count only when no table failed.
                res = rowAffected.ToString();
                if (storingException != null)
                    throw isSqlBlob ? new SystemTableException(storingException.Message, storingException.InnerException, tableInError) : storingException;
            }
            catch (Exception ex)
            {
                // A per-table error rethrown above passes through here too, so it is logged twice.
                logger.Error(ex);
                throw ex;
            }
            return res;
        }

        /// <summary>
        /// Restores a patient's record sets from the compressed stream and saves them in one call.
        /// If the save reports a foreign key violation naming nos_cod_fam_3, the whole payload is
        /// parsed again with the nos_002 entry read into nos_0022 beans, and the save is tried once
        /// more.
        /// </summary>
        private string _patientDoPut(string patientId, DateTime time_start_syncro, DateTime time_rilascio, string stream, bool update_time_last, bool forceInsert)
        {
            string res = "0";
            try
            {
                bool singleInsert = true;
                // An empty stream is not an error: nothing is parsed and "0" is returned.
                if (string.IsNullOrEmpty(stream)) return res;

                string json = stream.UncompressedString();

                JObject obj = JObject.Parse(json);
                // Runs at most twice: the first pass reads nos_002 normally, and the second pass
                // exists only for the foreign-key retry below.
                do
                {
                    // The bean list is rebuilt on each pass because its contents depend on
                    // singleInsert. A type is appended only when its name is a key in the payload,
                    // so positions in the list vary with the input.
                    List<dynamic> beans = new List<dynamic>();

                    DeserializeDataToSync<pazienti>(beans, obj);
                    DeserializeDataToSync<famiglie>(beans, obj);
                    if (singleInsert)
                        DeserializeDataToSync<nos_002>(beans, obj);
                    else
                        DeserializeDataToSync2<nos_002, nos_0022>(beans, obj);
                    DeserializeDataToSync<autorizzazioni>(beans, obj);
                    DeserializeDataToSync<cart_accert>(beans, obj);
                    DeserializeDataToSync<cart_certif>(beans, obj);
                    DeserializeDataToSync<cart_concessioni_pip>(beans, obj);
                    DeserializeDataToSync<cart_consig>(beans, obj);
                    DeserializeDataToSync<cart_descriz>(beans, obj);
                    DeserializeDataToSync<cart_gero_camp>(beans, obj);
                    DeserializeDataToSync<cart_immagini>(beans, obj);
                    DeserializeDataToSync<cart_impegnative>(beans, obj);
                    DeserializeDataToSync<cart_incent>(beans, obj);
                    DeserializeDataToSync<cart_intoll>(beans, obj);
                    DeserializeDataToSync<cart_mlocal>(beans, obj);
                    DeserializeDataToSync<cart_origine_accert>(beans, obj);
                    DeserializeDataToSync<cart_paz_ese>(beans, obj);
                    DeserializeDataToSync<cart_pazpbl>(beans, obj);
                    DeserializeDataToSync<cart_press>(beans, obj);
                    DeserializeDataToSync<cart_profilo>(beans, obj);
                    DeserializeDataToSync<cart_registri>(beans, obj);
                    DeserializeDataToSync<cart_riabil>(beans, obj);
                    DeserializeDataToSync<cart_righe_impegnative>(beans, obj);
                    DeserializeDataToSync<cart_scadenze>(beans, obj);
                    DeserializeDataToSync<cart_terap>(beans, obj);
                    DeserializeDataToSync<cart_vaccini>(beans, obj);
                    DeserializeDataToSync<cart_visite>(beans, obj);
                    DeserializeDataToSync<cart_virtual>(beans, obj);
                    DeserializeDataToSync<cart_problemi>(beans, obj);
                    // ut_story is included here, while _patientDoPutNewPatient does not handle it.
                    DeserializeDataToSync<ut_story>(beans, obj);

                    // Without a patient id the payload is parsed but nothing is saved, so the
                    // result stays "0".
                    if (!string.IsNullOrEmpty(patientId))
                    {
                        res = _dbStorage.SaveMillewinBeans(beans, time_start_syncro, time_rilascio, update_time_last, forceInsert, false).ToString();
                        // Retries only when the save returned -1 with error code 23503, which is
                        // PostgreSQL's code for a foreign key violation, the message names
                        // nos_cod_fam_3, and this was the first pass.
                        if (res.Equals("-1") && _dbStorage.LastErrorCode == 23503 && _dbStorage.LastError.Contains("violates foreign key constraint") && _dbStorage.LastError.Contains("nos_cod_fam_3") && singleInsert)
                        {
                            singleInsert = false;
                            // In a do-while, continue jumps to the loop test; singleInsert is now
                            // false, so !singleInsert is true and the loop runs its second pass.
                            continue;
                        }
                    }
                    // Any other outcome, including a second-pass failure, leaves the loop with the
                    // save result as is.
                    break;
                } while (!singleInsert);

            }
            catch (Exception ex)
            {
                logger.Error("Failed to process patient", ex);
                res = "-1";
            }
            return res;
        }
        /// <summary>
        /// Same parse-and-save as the first pass of _patientDoPut, but the first nos_002 record's
        /// pa_medi is replaced with newpa_medi before saving; there is no foreign-key retry.
        /// </summary>
        public string patientDoPutPaMedi(string patientId, 
            DateTime time_start_syncro, 
            DateTime time_rilascio, 
            string stream, 
            bool update_time_last, 
            bool forceInsert, 
            string newpa_medi)
        {
            string res = "0";
            try
            {
                // An empty stream returns "0" without parsing.
                if (string.IsNullOrEmpty(stream)) return res;

                string json = stream.UncompressedString();

                List<dynamic> beans = new List<dynamic>();

                JObject obj = JObject.Parse(json);
                DeserializeDataToSync<pazienti>(beans, obj);
                DeserializeDataToSync<famiglie>(beans, obj);

                DeserializeDataToSync<nos_002>(beans, obj);
                // Relies on nos_002 being the last list appended so far; if the payload has no
                // nos_002 entry, the index or cast fails and the catch returns "-1".
                int number_of_table = beans.Count;
                List<nos_002> l_nos_002 = (List<nos_002>)beans[number_of_table - 1];
                // Only the first nos_002 record is changed; any others keep their own pa_medi.
                l_nos_002[0].pa_medi = newpa_medi;

                DeserializeDataToSync<autorizzazioni>(beans, obj);
                DeserializeDataToSync<cart_accert>(beans, obj);
                DeserializeDataToSync<cart_certif>(beans, obj);
                DeserializeDataToSync<cart_concessioni_pip>(beans, obj);
                DeserializeDataToSync<cart_consig>(beans, obj);
                DeserializeDataToSync<cart_descriz>(beans, obj);
                DeserializeDataToSync<cart_gero_camp>(beans, obj);
                DeserializeDataToSync<cart_immagini>(beans, obj);
                DeserializeDataToSync<cart_impegnative>(beans, obj);
                DeserializeDataToSync<cart_incent>(beans, obj);
                DeserializeDataToSync<cart_intoll>(beans, obj);
                DeserializeDataToSync<cart_mlocal>(beans, obj);
                DeserializeDataToSync<cart_origine_accert>(beans, obj);
                DeserializeDataToSync<cart_paz_ese>(beans, obj);
                DeserializeDataToSync<cart_pazpbl>(beans, obj);
                DeserializeDataToSync<cart_press>(beans, obj);
                DeserializeDataToSync<cart_profilo>(beans, obj);
                DeserializeDataToSync<cart_registri>(beans, obj);
                DeserializeDataToSync<cart_riabil>(beans, obj);
                DeserializeDataToSync<cart_righe_impegnative>(beans, obj);
                DeserializeDataToSync<cart_scadenze>(beans, obj);
                DeserializeDataToSync<cart_terap>(beans, obj);
                DeserializeDataToSync<cart_vaccini>(beans, obj);
                DeserializeDataToSync<cart_visite>(beans, obj);
                DeserializeDataToSync<cart_virtual>(beans, obj);
                DeserializeDataToSync<cart_problemi>(beans, obj);
                DeserializeDataToSync<ut_story>(beans, obj);

                // Without a patient id nothing is saved and "0" is returned.
                if (!string.IsNullOrEmpty(patientId))
                    res = _dbStorage.SaveMillewinBeans(beans, time_start_syncro, time_rilascio, update_time_last, forceInsert, false).ToString();

            }
            catch (Exception ex)
            {
                logger.Error("Failed to process patient", ex);
                res = "-1";
            }
            return res;
        }

        /// <summary>
        /// metodo per allineare info anagrafiche un nuovo paziente aggiungendo il codice nuovo a tutte le tabelle
        /// </summary>
        /// <param name="newpatientId">id nuovo paziente</param>
        /// <param name="adminuserid">userid dell'amministrativo</param>
        /// <param name="time_start_syncro"></param>
        /// <param name="time_rilascio"></param>
        /// <param name="stream"></param>
        /// <param name="update_time_last"></param>
        /// <param name="newstream">al ritorno contiene lo schema abbreviato che va inviato da slave a master</param>
        /// <param name="forceInsert"></param>
        /// <returns></returns>
        private string _patientDoPutNewPatient(string newpatientId, 
            string adminuserid,
            DateTime time_start_syncro, 
            DateTime time_rilascio, 
            string stream, 
            bool update_time_last, 
            bool forceInsert, 
            ref string newstream)
        {
            // Writes nothing to the database: the only output is newstream, built from the
            // incoming payload with the patient code replaced, and the result stays "0" unless an
            // exception gives "-1".
            string res = "0";
            try
            {
                // An empty stream returns "0" and leaves newstream as the caller passed it.
                if (string.IsNullOrEmpty(stream)) return res;

                string json = stream.UncompressedString();
                 JObject obj = JObject.Parse(json);
                // Collects the rewritten lists under the same type-name keys the PUT helpers read,
                // each value being a serialized JSON array string.
                JObject objNewJson = new JObject();

                // Each record gets the new code and current timestamps for data_upd and time_last.
                DeserializeDataToSyncNewPatient<pazienti>(obj, newpatientId, objNewJson);
                // Family records keep their own code but have code_capo set to null, because null
                // is what is passed as capo_famiglia.
                DeserializeDataToSyncNewCapoFamiglia<famiglie>(obj, newpatientId, null, objNewJson);
                // nos_002 records also get the administrative user as pa_medi.
                DeserializeDataToSyncNewNos_002Admin<nos_002>(obj, newpatientId, adminuserid, objNewJson);
                DeserializeDataToSyncNewPatient<autorizzazioni>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_accert>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_certif>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_concessioni_pip>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_consig>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_descriz>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_gero_camp>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_immagini>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_impegnative>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_incent>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_intoll>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_mlocal>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_origine_accert>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_paz_ese>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_pazpbl>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_press>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_profilo>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_registri>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_riabil>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_righe_impegnative>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_scadenze>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_terap>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_vaccini>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_visite>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_virtual>(obj, newpatientId, objNewJson);
                DeserializeDataToSyncNewPatient<cart_problemi>(obj, newpatientId, objNewJson);
                // nuovo contenuto per l'aggiornamento della dedatabase slave_storage
                newstream = objNewJson.ToString();
                newstream = newstream.CompressedBase64String();

            }
            catch (Exception ex)
            {
                logger.Error("Failed to process patient", ex);
                res = "-1";
            }
            return res;
        }

        private string _userDoPut(string userId, DateTime time_rilascio, string stream, bool update_time_last)
        {
            string res = "0";
            try
            {
                // Builds three lists, users_for_sync, user_opzioni and phone, each appended only
                // if its key is present.
                List<dynamic> beans = new List<dynamic>();

                string json = stream.UncompressedString();
                JObject obj = JObject.Parse(json);
                DeserializeDataToSync<users_for_sync>(beans, obj);
                DeserializeDataToSync<user_opzioni>(beans, obj);
                DeserializeDataToSync<phone>(beans, obj);

                if (!string.IsNullOrEmpty(userId))
                    res = _dbStorage.SaveMillewinBeans(beans, time_rilascio, time_rilascio, update_time_last, false, false).ToString();

            }
            catch (Exception ex)
            {
                logger.Error("Failed to process user " + userId, ex);
                res = "-1";
            }
            return res;
        }

        private string _fullUserDoPut(string codiceFiscale, string stream, bool ospite)
        {
            string res = "0";
            try
            {
                List<dynamic> beans = new List<dynamic>();

                string json = stream.UncompressedString();
                JObject obj = JObject.Parse(json);
                // users is the first type read, so when anything was appended, the last entry of
                // beans is the users list.
                DeserializeDataToSync<users>(beans, obj);
                // For a guest, the first user's nomepass becomes its ut_cf followed by "_ospite";
                // a failure there is logged and the save still goes ahead.
                if (ospite && beans.Count > 0)
                {
                    try
                    {
                        ((List<users>)beans[beans.Count - 1])[0].nomepass = ((List<users>)beans[beans.Count - 1])[0].ut_cf + "_ospite";
                    }
                    catch (Exception ex)
                    {
                        logger.Error(this, ex);
                    }
                }
                DeserializeDataToSync<user_opzioni>(beans, obj);

                // Saved with the current time for both time arguments and with no id check.
                res = this._dbStorage.SaveMillewinBeans(beans, DateTime.Now, DateTime.Now, false, false, false).ToString();

            }
            catch (Exception ex)
            {
                // No "-1" is set here: if the save never returned, res keeps its starting value of
                // "0".
                logger.Error(this, ex);
            }
            return res;
        }

        /// <summary>
        /// funzione di deserializzazione
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="beansToStore"></param>
        /// <param name="obj"></param>
        public void DeserializeDataToSync<T>(List<object> beansToStore, JObject obj)
        {
            // The value under the type's name must be a JSON string holding an array;
            // JValue.ToString gives that inner text, which is then deserialized. A missing key
            // appends nothing, and a nested array instead of a string makes the cast throw.
            JValue jval = null; ;
            if ((jval = (JValue)obj[typeof(T).Name]) != null)
            {
                beansToStore.Add(JsonConvert.DeserializeObject<List<T>>(jval.ToString()));
            }
        }

        public void DeserializeDataToSync2<T, T1>(List<object> beansToStore, JObject obj)
        {
            // Looks the entry up under T's name but deserializes it as T1, which is how
            // _patientDoPut reads the nos_002 payload into nos_0022 beans.
            JValue jval = null; ;
            if ((jval = (JValue)obj[typeof(T).Name]) != null)
            {
                beansToStore.Add(JsonConvert.DeserializeObject<List<T1>>(jval.ToString()));
            }
        }

        /// <summary>
        /// funzione di deserializzazione
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="beansToStore"></param>
        /// <param name="obj"></param>
        private void DeserializeDataToSyncNow<T>(List<dynamic> beansToStore, JObject obj)
        {
            // Same lookup as DeserializeDataToSync, but each record is stamped with the current
            // time in data_upd and time_last before typing, so every element must be a JSON
            // object.
            JValue jval = null;
            if ((jval = (JValue)obj[typeof(T).Name]) != null)
            {
                JArray arrobj = JArray.Parse(jval.ToString());
                foreach (JToken item in arrobj)
                {
                    JObject rec = (JObject)item;
                    rec["data_upd"] = DateTime.Now;
                    rec["time_last"] = DateTime.Now;
                }

                string sBeans = arrobj.ToString();
                beansToStore.Add(JsonConvert.DeserializeObject<List<T>>(sBeans));
            }
        }

        /// <summary>
        /// funzione di deserializzazione
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="newpatientid"></param>
        /// <param name="objNewJson"></param>
        private void DeserializeDataToSyncNewPatient<T>(JObject obj, string newpatientid, JObject objNewJson)
        {
            // A missing key adds nothing to objNewJson.
            JValue jval = null;
            if ((jval = (JValue)obj[typeof(T).Name]) != null)
            {
                List<T> lstobj = new List<T>();
                JArray arrobj = JArray.Parse(jval.ToString());
                
                foreach (JToken item in arrobj)
                {
                    JObject rec = (JObject)item;
                    // codice is overwritten on every record, whatever code it had before.
                    rec["codice"] = newpatientid;
                    rec["data_upd"] = DateTime.Now;
                    rec["time_last"] = DateTime.Now;
                }
                lstobj = JsonConvert.DeserializeObject<List<T>>(arrobj.ToString());
                // The output key is taken from the runtime type of the first record, and the value
                // is the re-serialized list as a JSON string, matching the input format.
                objNewJson.Add(lstobj[0].GetType().Name, JsonConvert.SerializeObject(lstobj));
            }
        }

        /// <summary>
        /// funzione di deserializzazione
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="newpatientid"></param>
        /// <param name="adminuserid"></param>
        /// <param name="objNewJson"></param>
        private void DeserializeDataToSyncNewNos_002Admin<T>(JObject obj, string newpatientid, string adminuserid, JObject objNewJson)
        {
            JValue jval = null;
            if ((jval = (JValue)obj[typeof(T).Name]) != null)
            {
                List<T> lstobj = new List<T>();
                JArray arrobj = JArray.Parse(jval.ToString());

                foreach (JToken item in arrobj)
                {
                    JObject rec = (JObject)item;
                    rec["codice"] = newpatientid;
                    // Unlike the generic rewrite, pa_medi is also set, here to the administrative
                    // user passed in.
                    rec["pa_medi"] = adminuserid;
                    rec["data_upd"] = DateTime.Now;
                    rec["time_last"] = DateTime.Now;

                }
                lstobj = JsonConvert.DeserializeObject<List<T>>(arrobj.ToString());
                objNewJson.Add(lstobj[0].GetType().Name, JsonConvert.SerializeObject(lstobj));
            }
        }

        private void DeserializeDataToSyncNewCapoFamiglia<T>(JObject obj, string newpatientid, string capo_famiglia, JObject objNewJson)
        {
            JValue jval = null;
            if ((jval = (JValue)obj[typeof(T).Name]) != null)
            {
                List<T> lstobj = new List<T>();
                JArray arrobj = JArray.Parse(jval.ToString());

                foreach (JToken item in arrobj)
                {
                    JObject rec = (JObject)item;
                    // Only code_capo changes; codice and the timestamps are left as received.
                    rec["code_capo"] = capo_famiglia;
                
                }
                lstobj = JsonConvert.DeserializeObject<List<T>>(arrobj.ToString());
                objNewJson.Add(lstobj[0].GetType().Name, JsonConvert.SerializeObject(lstobj));
            }
        }

        private string _agendaeDoGet(string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime)
        {
            // Storage receives both release times; an empty result is returned uncompressed.
            string res = _dbStorage.AgendaeLoad(userId, myReleaseTime, oppositeReleaseTime);

            if (!string.IsNullOrEmpty(res))
                res = res.CompressedBase64String();
            return res;
        }

        private string _agendaeDoPut(string userId, DateTime time_rilascio, string stream, bool update_time_last)
        {
            string res = "0";
            try
            {
                // Reads agendae, crossage and agenda lists; a type whose key is absent is skipped.
                List<dynamic> beans = new List<dynamic>();

                string json = stream.UncompressedString();
                JObject obj = JObject.Parse(json);
                DeserializeDataToSync<agendae>(beans, obj);
                DeserializeDataToSync<crossage>(beans, obj);
                DeserializeDataToSync<agenda>(beans, obj);

                if (!string.IsNullOrEmpty(userId))
                    res = _dbStorage.SaveMillewinBeans(beans, time_rilascio, time_rilascio, update_time_last, false, false).ToString();

            }
            catch (Exception ex)
            {
                logger.Warn("Faile dto syn agendae for user " + userId + " " + ex.Message, ex);
                res = "-1";
            }
            return res;
        }

        /// <summary>
        /// operazioni di allineamento prescrizioni
        /// </summary>
        /// <param name="method"></param>
        /// <param name="userId"></param>
        /// <param name="myReleaseTime"></param>
        /// <param name="oppositeReleaseTime"></param>
        /// <param name="stream"></param>
        /// <param name="update_time_last"></param>
        /// <param name="newReleaseTime"></param>
        /// <returns></returns>
        public string PrescriptionDo(SyncMethod method, string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime, List<string> not_in_status, int limit, string stream, bool update_time_last, out DateTime newReleaseTime)
        {
            // Gives the out parameter a value even for methods that are not handled; GET and PUT
            // overwrite it.
            newReleaseTime = new DateTime(1900, 1, 1);
            string res = string.Empty;
            switch (method)
            {
                case SyncMethod.GET:
                    // Storage picks the rows using both release times, the excluded statuses and
                    // the row limit, and reports the time to resume from next.
                    res = _prescriptionDoGet(userId, myReleaseTime, oppositeReleaseTime, not_in_status, limit, out newReleaseTime);
                    break;
                case SyncMethod.PUT:
                    // oppositeReleaseTime, not_in_status and limit are not used on PUT.
                    res = _prescriptionDoPut(userId, myReleaseTime, stream, update_time_last, out newReleaseTime);
                    break;
            }
            return res;
        }

        /// <summary>
        /// get prescrizioni da allineare
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="myReleaseTime"></param>
        /// <param name="oppositeReleaseTime"></param>
        /// <param name="not_in_status"></param>
        /// <param name="limit"></param>
        /// <param name="newReleaseTime"></param>
        /// <returns></returns>
        private string _prescriptionDoGet(string userId, DateTime myReleaseTime, DateTime oppositeReleaseTime, List<string> not_in_status, int limit, out DateTime newReleaseTime)
        {
            // newReleaseTime comes from storage whether or not rows were found.
            string res = _dbStorage.GetPrescriptions(userId, myReleaseTime, oppositeReleaseTime, not_in_status, limit, out newReleaseTime);

            if (!string.IsNullOrEmpty(res))
                res = res.CompressedBase64String();
            return res;
        }

        /// <summary>
        /// elaborazione prescrizioni inviate
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="time_rilascio"></param>
        /// <param name="stream"></param>
        /// <param name="update_time_last"></param>
        /// <param name="newReleaseTime">time_last dell'ultima riga elaborata</param>
        /// <returns></returns>
        private string _prescriptionDoPut(string userId, DateTime time_rilascio, string stream, bool update_time_last, out DateTime newReleaseTime)
        {
            string res = "0";
            newReleaseTime = new DateTime(1900, 1, 1);
            try
            {
                List<dynamic> beans = new List<dynamic>();
                string json = stream.UncompressedString();

                List<app_queue> prescrizioni = new List<app_queue>();


                // Unlike the other PUT helpers, the payload is a plain JSON array of app_queue
                // rows, not an object keyed by type name.
                prescrizioni = JsonConvert.DeserializeObject<List<app_queue>>(json);
                // The resume point is the time_last of the last row as received, so the sender's
                // order decides it; an empty array throws in Last and ends in "-1".
                newReleaseTime = (DateTime)prescrizioni.Last().time_last;

                beans.Add(prescrizioni);

                // "1" means storage reported success; a false result leaves "0", while
                // newReleaseTime has already been set.
                if (_dbStorage.SaveBeans(beans, time_rilascio, update_time_last))
                    res = "1";

            }
            catch (Exception ex)
            {
                logger.Error("Failed to sync prescriptions for user " + userId + " " + ex.Message, ex);
                res = "-1";
            }
            return res;
        }

        private string _delStoryTableDoGet(string userId, List<string> tables, DateTime time_rilascio)
        {
            // Compressed without checking for an empty load.
            return (_dbStorage.TableDelStoryLoad(userId, tables, time_rilascio))
                .CompressedBase64String();
        }


        /// <summary>
        /// verifica se il master non è più presente dalla lettura direttamente sul db 
        /// del master e aggiorna la tabella gettoni 
        /// </summary>
        /// <param name="delstory_accorpato_su"></param>
        /// <returns></returns>
        public bool ChenkOnMaster(List<delstory> delstory_accorpato_su, string patientId, bool sendBySyncQueue)
        {
            // Stays true unless a renamed patient was queued for resending.
            bool res = true;
            // Uses its own adapter on the same connection parameters as _dbStorage.
            PazienteAdapter pa = new PazienteAdapter(this._connectionParams);
            //Verifico che il paziente, sul master, non sia stata già accorpato
            IPaziente masterPatientBean = pa.GetPatientFromId(new IdMwPatient(patientId).IdStr);
            // If the patient still exists, nothing is changed and true is returned.
            if (masterPatientBean == null)
            {
                //Il paziente è stato eliminato. Modifico il codice dei pazienti da accorpare.
                logger.Debug("ChenkOnMaster: il paziente master non è più presente nel db " + new IdMwPatient(patientId).IdStr);
                foreach (delstory d in delstory_accorpato_su)
                {
                    string patientIdModificato = string.Empty;
                    // The new code comes back through the ref argument; an empty string means no
                    // rename took place, and then nothing is queued.
                    pa.ChangePatientCode(d.codice, ref patientIdModificato);
                    logger.Debug("ATTENZIONE (CheckOnMaster): cambiato codice del paziente " + d.codice + " in " + patientIdModificato);
                    // Queuing happens only when the caller asked for it and a new code was
                    // returned.
                    if (sendBySyncQueue && !string.IsNullOrEmpty(patientIdModificato))
                    {
                        //Inserisco l'ID in coda per inviare al mater solo se l'eliminazione è un processo SYNC (dipende da c3)
                        using (MilleBridge.QueueAdapter.SyncQueueDao qd = new MilleBridge.QueueAdapter.SyncQueueDao(_connectionParams))
                        {
                            // The renamed patient is reloaded to find its holder id; if it cannot
                            // be found, nothing is queued and res is not changed.
                            masterPatientBean = pa.GetPatientFromId(new IdMwPatient(patientIdModificato).IdStr);
                            if (masterPatientBean != null)
                            {
                                // Queued under the new code with the patient's holder as user and
                                // the label ResendSlavePatient.
                                qd.Insert(new List<string>() { patientIdModificato }, masterPatientBean.IDTitolare.IdStr, false, "ResendSlavePatient", DateTime.Now);
                                res = false;
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// cancella dalla lista di agende gli appuntamenti presenti in delstory
        /// </summary>
        /// <param name="lstAgenda"></param>
        /// <returns>true se sono stati trovati appuntamenti eliminati</returns>
        public bool RemoveDeletedAppointmentsFromList(List<agenda> lstAgenda)
        {
            //Rimuovere appuntamenti con rowid presenti in delstory
            List<MilleBridge.DBModel.delstory> delStoryList = _dbStorage.TableDelStoryAgendaLoad(lstAgenda.Select(a => a.rowid).ToList());

            // Removes in place every appointment whose rowid equals the codice of a loaded
            // delstory row; for three appointments with one row matching the second, two remain.
            lstAgenda.RemoveAll(a => delStoryList.Exists(d => d.codice == a.rowid));

            // The result reflects how many delstory rows storage returned, not how many
            // appointments were removed.
            return delStoryList.Count > 0;
        }

        /// <summary>
        /// verifica se ci sono stati spostamenti o accorpamenti di pazienti
        /// </summary>
        /// <param name="delstory_accorpato_su"></param>
        /// <returns></returns>
        public bool ChenkOnSlave(List<delstory> delstory_accorpato_su)
        {
            // Starts true and becomes false when a patient's tokens are deleted because a sync is
            // running, or when a merge is queued for resending.
            bool res = true;
            foreach (delstory d in delstory_accorpato_su)
            {
                try
                {
                    // While a sync lock is held for this patient, its tokens are deleted instead
                    // of attempting a merge.
                    if (_dbStorage.SyncMLInProgressCheck(SyncLockType.PATIENT, d.codice))
                    {
                        _dbStorage.DeleteGettoni(d.codice);
                        res = false;
                    }
                    else
                    {
                        // Only origin "E" tokens of type LAST_SYNCING are considered, and the
                        // latest release time among them is used.
                        List<gettoni> masterTokens = _dbStorage.GettoniGet(d.codice, "E", TipoGettone.LAST_SYNCING);
                        gettoni localToken = masterTokens.OrderByDescending(T => T.time_rilascio).FirstOrDefault();
                        try
                        {
                            // With no token, or when storage reports that the patient does not
                            // need syncing based on that release time, the record is left alone.
                            if (localToken != null && _dbStorage.IsPatientToSyncByMaxTimeLast(d.codice, localToken.time_rilascio))
                            {
                                DateTime now = DateTime.Now;
                                // Merges using the IdEsa form of both ids, with accorpato_su first
                                // and the record's own codice second; the queue step runs only if
                                // storage reports success.
                                if (_dbStorage.AccorpaPazienti(new IdMwPatient(d.accorpato_su).IdEsa, new IdMwPatient(d.codice).IdEsa, now, null, false))
                                {
                                    //Inserisco l'ID in coda per inviare al mater 
                                    using (MilleBridge.QueueAdapter.SyncQueueDao qd = new MilleBridge.QueueAdapter.SyncQueueDao(_connectionParams))
                                    {
                                        // The surviving patient accorpato_su is queued under the
                                        // delstory row's user with the label ResendMasterPatient.
                                        qd.Insert(new List<string>() { d.accorpato_su }, d.userid, false, "ResendMasterPatient", DateTime.Now);
                                        res = false;
                                    }
                                }
                            }
                        }
                        catch (Exception exMasterPatientToDelete)
                        {
                            logger.Error("Error checking if patient (" + d.codice + ") is to delete for sync del story (don't interrumpt cycle on patients): " + exMasterPatientToDelete.Message);
                             //Non è bloccante, quindi non metto valore di ritorno FALSO
                        }
                    }
                }
                catch (Exception exPatient)
                {
                    // A failure for one patient is logged and the loop moves on to the next.
                    logger.Error("Error in ChenkOnSlave for patient " + d.codice + " (don't interrumpt cycle on patients): " + exPatient.Message);
                    //Non è bloccante, quindi non metto valore di ritorno FALSO
                }
            }
            return res;
        }

        #endregion

    }

}
