/*
 * Serves sync requests for patients, tokens, delete history, users, agendas and prescriptions.
 * Each public handler reads fields from its request and opens its own SyncEngine on the given
 * connection parameters. It calls one engine operation and converts the result into a
 * SyncMLResponse with an HTTP-like status. Read handlers mostly return 204 for an empty result and
 * 200 otherwise, while write handlers read the engine's string result, where "-1" gives 500.
 * Exceptions are caught, logged through one static logger and returned as 500 rather than thrown.
 * The file also holds an exception type that lists failed sections and a plain token describing
 * one patient sync.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using Newtonsoft.Json;

using SyncMLContract;
using Newtonsoft.Json.Linq;
using Utility;

namespace SyncMLLibCommon
{
    /// <summary>
    /// Holds no per-instance state, so its handlers can be called in any order and each call stands
    /// alone; only the static logger is shared between them.
    /// </summary>
    public class SyncController
    {
        /// <summary>
        /// One logger per type, shared by all instances; every catch block below writes its
        /// exception here.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SyncController));

        ~SyncController()
        {
        }

        /// <summary>
        /// Restituisce i dati del cluster remoto richiesto
        /// </summary>
        /// <param name="request">richiesta inviata</param>
        /// <param name="backEnd">Parametri di connessione al database</param>
        /// <returns></returns>
        public SyncMLResponse PatientGet(SyncMLPatientRequestGet request, DBConnectionParams backEnd)
        {
            // The response is created before the try block so the catch can still set status 500
            // on it, and a response object is returned on every path.
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var PatientId = request.PatientId;
                DateTime TimeRilascio = request.TimeRilascio;

                // The using block disposes the engine on normal exit and on exceptions alike, so
                // each request holds its database resources only for the length of the call.
                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // For a read, TimeRilascio fills both time arguments, no data is passed and
                    // both flags are false.
                    response.Data = Putter.PatientDo(SyncMethod.GET, PatientId, TimeRilascio, TimeRilascio, null, false, false);

                    //Ritorno risultato
                    if (string.IsNullOrEmpty(response.Data)) 
                    { 
                        // A null or empty string from the engine means nothing to send and maps to
                        // 204; any non-empty payload maps to 200.
                        response.Status = 204;
                    }
                    else
                    { 
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, whether from building the engine, running the operation or
                // disposing, ends up as 500; Data may still hold a value assigned before the
                // throw.
                response.Status = 500;
                logger.Error(e);
            }
            return response;

        }

        /// <summary>
        /// Salva i dati del cluster remoto passati come parmetro
        /// </summary>
        /// <param name="request">richiesta inviata</param>
        /// <param name="backEnd">Parametri di connessione al database</param>
        /// <returns>-1= Errore, 0 nessun dato salvato, altrimenti ritorna un numero con il numero di record salvati</returns>
        public SyncMLResponse PatientPut(SyncMLPatientRequestPut request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var PatientId = request.PatientId;
                var Data = request.Data;
                DateTime TimeStartSync = request.TimeStartSyncro;
                DateTime TimeRilascio = request.TimeRilascio;
                bool UpdateTimeLast = request.UpdateTimeLast;
                bool ForcedInsert = request.ForcedInsert;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // Unlike the read, the write passes TimeRilascio and TimeStartSync as separate
                    // time arguments and forwards the caller's payload and both flags unchanged.
                    response.Data = Putter.PatientDo(SyncMethod.PUT, PatientId, TimeRilascio, TimeStartSync, Data, UpdateTimeLast, ForcedInsert);

                    //Ritorno risultato
                    if (response.Data == "0")
                    {
                        response.Status = 204;
                    }
                    else if (response.Data == "-1")
                    {
                        response.Status = 500;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        public SyncMLResponse TokensGet(SyncMLTokensRequestGet request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var Codice = request.Codice;
                var Origine = request.Origine;
                var Tipo = request.Tipo;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // The token rows matching code, origin and type are serialized as a JSON
                    // array; an empty list becomes "[]", so this handler answers 200 even when no
                    // tokens match.
                    List<MilleBridge.DBModel.gettoni> gettoni = Putter.tokens_get(Codice, Origine, Tipo);
                    response.Data = JsonConvert.SerializeObject(gettoni);
                    response.Status = 200;
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
                // A second log entry adds the serialized request, so the parameters that caused
                // the failure can be read from the log.
                logger.Error(e.Message + " - TokensGet request=> " + JsonConvert.SerializeObject(request));
            }
            return response;
        }

        public SyncMLResponse TokensPut(SyncMLTokensRequestPut request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                // The payload is deserialized into a single gettoni object before any engine is
                // created, so malformed JSON goes straight to the catch block and a 500.
                var Gettoni = JsonConvert.DeserializeObject<MilleBridge.DBModel.gettoni>(request.Data);

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // Status is set to 200 only when tokens_set returns true; otherwise it keeps
                    // whatever value SyncMLResponse starts with.
                    if (Putter.tokens_set(Gettoni))
                        response.Status = 200;
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        public SyncMLResponse DelstoryPatientDeletedGet(SyncMLDelStoryPatientDeletedRequestGet request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var UserId = request.UserId;
                DateTime TimeRilascio = request.TimeRilascio;
                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // The deleted-patient query is keyed by user id, not patient id, and its
                    // result is returned with 200 whether it is empty or not.
                    response.Data = Putter.DelStoryDo(SyncMethod.GET_DELETED_PATIENT, UserId, TimeRilascio, null);
                    response.Status = 200;
                    
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        public SyncMLResponse DelstoryGet(SyncMLDelStoryRequestGet request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var PatientId = request.PatientId;
                DateTime TimeRilascio = request.TimeRilascio;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // The delete history is read for one patient from TimeRilascio onward; no
                    // payload is passed because nothing is written.
                    response.Data = Putter.DelStoryDo(SyncMethod.GET, PatientId, TimeRilascio, null);
                    //Ritorno risultato
                    if (string.IsNullOrEmpty(response.Data))
                    {
                        // Protocol "1.0" clients get a body even when there is nothing to report.
                        // The exact string "1.0" is required, and other versions receive a bare
                        // 204.
                        if (request.Header.VerProt.Equals("1.0"))
                        {
                            response.Status = 200;
                            var mainObj = new JObject();
                            // The empty list is serialized first and added as a string, so the
                            // "delstory" property holds the text "[]" rather than a JSON array,
                            // for example {"delstory": "[]"}, before compression.
                            mainObj.Add("delstory", JsonConvert.SerializeObject(new List<MilleBridge.DBModel.delstory>()));
                            // The JSON text is passed through CompressedBase64String, so version
                            // 1.0 clients receive the empty result in the same encoded form they
                            // expect for real data.
                            response.Data = mainObj.ToString().CompressedBase64String();
                        }
                        else
                            response.Status = 204;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        /// <summary>
        /// Salva i dati del cluster remoto passati come parmetro
        /// </summary>
        /// <param name="request">richiesta inviata</param>
        /// <param name="backEnd">Parametri di connessione al database</param>
        /// <returns></returns>
        public SyncMLResponse DelstoryPut(SyncMLDelStoryRequestPut request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var PatientId = request.PatientId;
                var Data = request.Data;
                DateTime TimeRilascio = request.TimeRilascio;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // The engine's return value is not read here, so any write that does not throw
                    // is answered with 200.
                    Putter.DelStoryDo(SyncMethod.PUT, PatientId, TimeRilascio, Data);
                    response.Status = 200;
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        //------------------
        // Utente
        //------------------

        /// <summary>
        /// Restituisce i dati del cluster remoto richiesto
        /// </summary>
        /// <param name="request">richiesta inviata</param>
        /// <param name="backEnd">Parametri di connessione al database</param>
        /// <returns></returns>
        public SyncMLResponse UserGet(SyncMLUserRequestGet request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var UserId = request.UserId;
                DateTime TimeRilascio = request.TimeRilascio;
                // User reads take a second timestamp from the request, OppositeTimeRilascio, which
                // goes in the engine's fourth argument.
                DateTime OppositeTimeRilascio = request.OppositeTimeRilascio;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    response.Data = Putter.UserDo(SyncMethod.GET, UserId, TimeRilascio, OppositeTimeRilascio, null, false);

                    //Ritorno risultato
                    if (string.IsNullOrEmpty(response.Data))
                    {
                        response.Status = 204;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                // This log4net Error overload receives a boolean as its message, so the entry
                // shows True or False for an empty session id, with the exception attached.
                logger.Error(string.IsNullOrEmpty(request.Header.SessionID), e);
            }
            return response;

        }

        /// <summary>
        /// Salva i dati del cluster remoto passati come parmetro
        /// </summary>
        /// <param name="request">richiesta inviata</param>
        /// <param name="backEnd">Parametri di connessione al database</param>
        /// <returns>-1= Errore, 0 nessun dato salvato, altrimenti ritorna un numero con il numero di record salvati</returns>
        public SyncMLResponse UserPut(SyncMLUserRequestPut request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var UserId = request.UserId;
                var Data = request.Data;
                DateTime TimeStartSync = request.TimeStartSyncro;
                // The release time is the server's current local time, not a value from the
                // request, and it follows TimeStartSync in the call.
                DateTime TimeRilascio = DateTime.Now;
                bool UpdateTimeLast = request.UpdateTimeLast;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // The argument order puts TimeStartSync before TimeRilascio, the reverse of
                    // PatientPut; the same "0"/"-1" mapping as PatientPut follows.
                    response.Data = Putter.UserDo(SyncMethod.PUT, UserId, TimeStartSync, TimeRilascio, Data, UpdateTimeLast);
                    //Ritorno risultato
                    if (response.Data == "0")
                    {
                        response.Status = 204;
                    }
                    else if (response.Data == "-1")
                    {
                        response.Status = 500;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        //------------------
        // Agende
        //------------------
        public SyncMLResponse AgendaeGet(SyncMLUserRequestGet request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var UserId = request.UserId;
                DateTime TimeRilascio = request.TimeRilascio;
                DateTime OppositeTimeRilascio = request.OppositeTimeRilascio;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // The agenda read follows the user read: two request timestamps, no payload
                    // and false for the update flag, with empty data mapped to 204.
                    response.Data = Putter.AgendaeDo(SyncMethod.GET, UserId, TimeRilascio, OppositeTimeRilascio, null, false);
                    //Ritorno risultato
                    if (string.IsNullOrEmpty(response.Data))
                    {
                        response.Status = 204;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        public SyncMLResponse AgendaePut(SyncMLUserRequestPut request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var UserId = request.UserId;
                var Data = request.Data;
                DateTime TimeStartSync = request.TimeStartSyncro;
                // As in UserPut, the release time comes from the server clock at the moment of the
                // call.
                DateTime TimeRilascio = DateTime.Now;
                bool UpdateTimeLast = request.UpdateTimeLast;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    response.Data = Putter.AgendaeDo(SyncMethod.PUT, UserId, TimeStartSync, TimeRilascio, Data, UpdateTimeLast);
                    //Ritorno risultato
                    if (response.Data == "0")
                    {
                        // Here "0" maps to 200 rather than 204, so an agenda write that saved
                        // nothing looks the same to the caller as one that saved records; only
                        // "-1" gives 500.
                        response.Status = 200;
                    }
                    else if (response.Data == "-1")
                    {
                        response.Status = 500;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        //------------------
        // Prescrizioni
        //------------------

        /// <summary>
        /// Restituisce i dati delle prescrizioni corrispondenti alla richiesta effettuata
        /// </summary>
        /// <param name="request">richiesta inviata</param>
        /// <param name="backEnd">Parametri di connessione al database</param>
        /// <returns></returns>
        public SyncMLResponse PrescritpionGet(SyncMLPrescriptionRequestGet request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var UserId = request.UserId;
                DateTime TimeRilascio = request.TimeRilascio;
                DateTime OppositeTimeRilascio = request.OppositeTimeRilascio;
                // not_in_status and Limit come from the request and are forwarded to the engine
                // together with both timestamps; the engine fills an out timestamp that this
                // method does not return.
                var not_in_status = request.not_in_status;
                var Limit = request.Limit;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    DateTime PrescriptionLastTime;
                    // The payload argument is null and the update flag is false, because a read
                    // writes nothing.
                    response.Data = Putter.PrescriptionDo(SyncMethod.GET, UserId, TimeRilascio, OppositeTimeRilascio, not_in_status, Limit, null, false, out PrescriptionLastTime);

                    //Ritorno risultato
                    if (string.IsNullOrEmpty(response.Data))
                    {
                        response.Status = 204;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;

        }

        public SyncMLResponse PrescritpionPut(SyncMLUserRequestPut request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var UserId = request.UserId;
                var Data = request.Data;
                DateTime TimeStartSync = request.TimeStartSyncro;
                DateTime TimeRilascio = DateTime.Now;
                bool UpdateTimeLast = request.UpdateTimeLast;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    DateTime PrescriptionLastTime;
                    // The write passes null for the status filter and 0 for the limit, since those
                    // only apply to reads, and it reuses the user write request type.
                    response.Data = Putter.PrescriptionDo(SyncMethod.PUT, UserId, TimeStartSync, TimeRilascio, null, 0, Data, UpdateTimeLast, out PrescriptionLastTime);
                    //Ritorno risultato
                    if (response.Data == "0")
                    {
                        response.Status = 204;
                    }
                    else if (response.Data == "-1")
                    {
                        response.Status = 500;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }

        public SyncMLResponse DelStoryTableGet(SyncMLDelStoryTableRequest request, DBConnectionParams backEnd)
        {
            SyncMLResponse response = new SyncMLResponse();

            try
            {
                var UserId = request.UserId;
                var TimeRilascio = request.TimeRilascio;
                // The Tables list from the request chooses which tables' delete history is read
                // for this user after TimeRilascio.
                var Tables = request.Tables;

                using (SyncEngine Putter = new SyncEngine(backEnd))
                {
                    // An empty result maps to 204 and any other result to 200; there is no
                    // protocol-version special case here, unlike DelstoryGet.
                    response.Data = Putter.DelStoryTable(SyncMethod.GET, UserId, Tables, TimeRilascio);

                    //Ritorno risultato
                    if (string.IsNullOrEmpty(response.Data))
                    {
                        response.Status = 204;
                    }
                    else
                    {
                        response.Status = 200;
                    }
                }
            }
            catch (Exception e)
            {
                response.Status = 500;
                logger.Error(e);
            }
            return response;
        }
    }

    /// <summary>
    /// Eccezioni specifiche della sincronizzazione
    /// </summary>
    class SystemTableException : Exception
    {
        /// <summary>
        /// Starts as an empty list, so reading it after the parameterless or message-only
        /// constructor never yields null.
        /// </summary>
        public List<string> FailedSection { get; set; } = new List<string>();

        public SystemTableException()
        {
        }

        public SystemTableException(string message)
            : base(message)
        {
        }

        public SystemTableException(string message, Exception inner, List<string> _failedSection)
            : base(message, inner)
        {
            // The caller's list is stored by reference and replaces the initial empty list; a null
            // argument leaves the property null.
            this.FailedSection = _failedSection;
        }

    }
    /// <summary>
    /// Data holder for one patient sync: direction, side, the user's fiscal code, the patient id
    /// and two flags that control how TimeLast is updated or bypassed, with no behaviour of its
    /// own.
    /// </summary>
    public class PatientSyncToken
    {
        /// <summary>
        /// Indica se siamo in salita o discesa
        /// </summary>
        public SyncWay PSyncWay { get; set; }
        /// <summary>
        /// Indica se siamo in fornitura o in richiesta
        /// </summary>
        public SyncSide PSyncSide { get; set; }
        /// <summary>
        /// Codice Fiscale dell'utente (in fornitura se discesa, in richiesta se salita)
        /// </summary>
        public string UserCodiceFiscale { get; set; }
        /// <summary>
        /// Paziente da sincronizzare in uscita se discesa, in entrata per la salita
        /// </summary>
        public string PatientId { get; set; }
        /// <summary>
        /// Indica se il TimeLast deve essere aggiornato di quanto già sincronizzato
        /// </summary>
        public bool UpdateTimeLast { get; set; }

        /// <summary>
        /// se true e TimeLast supera TimeCompleteSync, l'operazione di sincro ignora il TimeLast e sincronizza tutti i dati.
        /// </summary>
        public bool ForceCompleteSync { get; set; }
    }

}
