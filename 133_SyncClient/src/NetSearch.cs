/*
 * Runs patient searches against the cloud service, looks up user data in the local database, and
 * holds thread-shared state for a patient download run and a send run. A search builds its URL
 * from the cloud settings, posts the request as JSON with a Basic header made from the request
 * credential, then decompresses and deserializes the reply into patients. Patients to sync go into
 * a first-in, first-out queue through SetPatientsToSync and are taken out one at a time through
 * GetPatientToSync, with failed ones collected by AddPazienteFallito. Separate mutexes guard the
 * queue, the failure list, the download flag, the send flag and the send error text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DAO;
using Utility;
using System.Threading;
using System.Collections;
using System.Net;
using log4net.Core;
using log4net.Appender;
using log4net;
using log4net.Layout;
using SyncMLContract;
using Newtonsoft.Json;

namespace SyncClient
{
    public class NetSearch
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("SyncClient");

        /// <summary>
        /// Path appended to the cloud base URL built by GenerateCompleteUrl.
        /// </summary>
        private const string SEARCH_USER_URL = "/SyncML/NetPatient/Search.do";

        private const string CONTENT_TYPE = "application/json";
        /// <summary>
        /// Static, so one request client is shared by every NetSearch instance and every thread
        /// that reaches callRest.
        /// </summary>
        private static BReq client = new BReq();

        private DBConnectionParams _param = null;

        public NetSearch(DBConnectionParams par)
        {
            this._param = par;
        }

        /// <summary>
        /// Asks a new MilleDbStorage for the posts linked to the given code and loads the user of
        /// each post's CodiceMedico; users whose sono_ospite is "S" are left out, and no posts give
        /// an empty list.
        /// </summary>
        public List<MilleBridge.DBModel.users> GetTitolariFromCollaboratore(string codiceCollaboratore)
        {
            List<MilleBridge.DBModel.users> elencoUtenti = new List<MilleBridge.DBModel.users>();
            MilleBridge.MilleDbStorage mds = new MilleBridge.MilleDbStorage(_param);

            ///POSTI DI INCARICO DELL'UTENTE O DEGLI UTENTI
            List<Beans.Figura> posti = mds.GetTitolariFromCollaboratore(codiceCollaboratore);
            foreach (Beans.Figura fg in posti)
            {
                MilleBridge.DBModel.users user = mds.LoadUserInfo(fg.CodiceMedico.IdStr);
                if (user.sono_ospite != "S")
                    elencoUtenti.Add(user);

            }
            return elencoUtenti;
        }

        /// <summary>
        /// Returns the text before the first "|" in the user's PSSP_RRS_9 option: "abc|def" gives
        /// "abc", and "|xyz" gives "xyz" because empty pieces are dropped.
        /// </summary>
        public string GetRRSUsernameFromId(string id)
        {
            try
            {
                MilleBridge.MilleDbStorage mds = new MilleBridge.MilleDbStorage(_param);
                List<MilleBridge.DBModel.user_opzioni> opzioni = mds.GetGenericUserOpzioni(id, " opzione = 'PSSP_RRS_9'");
                // Zero or several matching rows, or an empty value, give an empty string rather
                // than picking one row.
                if (opzioni.Count == 1 && !String.IsNullOrEmpty(opzioni[0].valore))
                {
                    string[] parti = opzioni[0].valore.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    if (parti.Length > 0)
                        return parti[0];
                    else return string.Empty;
                }
                else return string.Empty;
            }
            catch (Exception ex)
            {
                // Errors are logged and become an empty string, the same result as a missing
                // option.
                logger.Error(this, ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Any failure, including the exception GenerateCompleteUrl throws when cloud services are
        /// off, is logged and yields an empty list, so an empty result can mean no matches or a
        /// failed call.
        /// </summary>
        public List<Beans.PazienteNet> SearchPatientOnRemoteServer(SyncMLContract.SyncMLNetPatientRequestSearch req)
        {
            try
            {
                string url = GenerateCompleteUrl(SEARCH_USER_URL);
                string jsonReq = Newtonsoft.Json.JsonConvert.SerializeObject(req);
                // The credential data from the request header becomes the Basic authentication
                // value.
                SyncMLResponse response = callRest(url, req.Header.Credential.Data, req);

                if (response.Data != null)
                {
                    // Data is compressed, so it is turned back into a string before being parsed
                    // as a JSON list of patients.
                    string responseString = Utility.CompressionExtensions.UncompressedString(response.Data);
                    return JsonConvert.DeserializeObject<List<Beans.PazienteNet>>(responseString);
                }
                // A reply with no Data gives an empty list instead of null.
                return new List<Beans.PazienteNet>();
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                return new List<Beans.PazienteNet>();
            }
        }

        /// <summary>
        /// Reads the server address, port and strong-crypt flag, checks that cloud is enabled, and
        /// returns the cloud base URL with funcName appended.
        /// </summary>
        private string GenerateCompleteUrl(string funcName)
        {
            // leggo le proprietà per cloud, username e password utenze cloud
            string serverAddress = string.Empty;
            string serverPort = string.Empty;
            bool cloudActive = false;
            bool strongCrypt = true;

            // Both reads happen on every call, so changed cloud settings apply to the next search.
            DAO.Millewin.CloudUtility.ReadCloudProperties(out serverAddress, out serverPort, out strongCrypt); cloudActive = DAO.Millewin.CloudUtility.ReadCloudEnabled();

            // verifica se la gestione dati su cloud è abilitata, in caso contrario interrompe l'operazione
            if (!cloudActive)
            {
                // Thrown before any URL is built, so nothing is sent while cloud is disabled.
                throw new Exception("Cloud services are not enabed");
            }

            // calcolo url operazioni cloud
            return DAO.Millewin.CloudUtility.GetCloudUrl(strongCrypt, serverAddress, serverPort) + funcName;
        }
        /// <summary>
        /// Exceptions from serializing, posting or parsing are not caught here and reach the
        /// caller.
        /// </summary>
        private SyncMLResponse callRest(string url, string auth, object param)
        {
            // auth is UTF-8 encoded and then Base64 encoded, so credential data "u:p" becomes
            // "Basic dTpw".
            string basicAuthenticationHeaderContent = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(auth), Base64FormattingOptions.None);
            JsonSerializerSettings settings = new JsonSerializerSettings();
            // TypeNameHandling.All writes the .NET type name of each object into the posted JSON.
            settings.TypeNameHandling = TypeNameHandling.All;

            string jsonParam = JsonConvert.SerializeObject(param, settings);
            // Posted with no cookie, no proxy and 60000 as the timeout argument.
            string response = client.HttpPost(url, jsonParam, CONTENT_TYPE, basicAuthenticationHeaderContent, (Cookie)null, 60000, (WebProxy)null);
            return JsonConvert.DeserializeObject<SyncMLResponse>(response);

        }

        /// <summary>
        /// Download-in-progress flag, read and written only while holding mutexScaricamentoCorso.
        /// </summary>
        private bool scaricamentoInCorso = false;
        public void IniziaScaricamento()
        {
            mutexScaricamentoCorso.WaitOne();
            scaricamentoInCorso = true;
            mutexScaricamentoCorso.ReleaseMutex();
        }

        public void TerminaScaricamento()
        {
            mutexScaricamentoCorso.WaitOne();
            scaricamentoInCorso = false;
            mutexScaricamentoCorso.ReleaseMutex();
        }

        public bool GetStatoScaricamento()
        {
            bool toRet = false;
            mutexScaricamentoCorso.WaitOne();
            toRet = scaricamentoInCorso;
            mutexScaricamentoCorso.ReleaseMutex();
            return toRet;
        }

        /// <summary>
        /// Patients waiting to sync, served first in, first out and guarded by mutexSync.
        /// </summary>
        private Queue<Beans.PazienteNet> pazientiDaSync = new Queue<Beans.PazienteNet>();
        /// <summary>
        /// Patients whose sync failed, kept until GetPazientiFalliti empties the list; guarded by
        /// mutexFalliti.
        /// </summary>
        List<Beans.PazienteNet> pazientiFalliti = new List<Beans.PazienteNet>();

        Mutex mutexSync = new Mutex();
        Mutex mutexFalliti = new Mutex();
        Mutex mutexScaricamentoCorso = new Mutex();

        /// <summary>
        /// Queues the non-null entries of pazienti, except any that match pazienteSincronizzato; a
        /// null list adds nothing.
        /// </summary>
        public void SetPatientsToSync(List<Beans.PazienteNet> pazienti, Beans.PazienteNet pazienteSincronizzato)
        {
            mutexSync.WaitOne();
            try
            {
                if (pazienti != null)
                {
                    //Se il paziente da syncronizzare e pieno devo aggiungerlo e poi aggiungere quelli nella lista dei bufferizzati.
                    //Quindi allineo l'elenco dei pazienteda syncronizzare con quelli da aggiungere e non aggiungo quello vuoto mandato come quello da syncronizzare.
                    bool skipFirst = true;
                    // With no synchronized patient nothing is skipped, and every non-null entry is
                    // queued.
                    if (pazienteSincronizzato == null)
                    {
                        skipFirst = false;
                    }
                    foreach (Beans.PazienteNet paz in pazienti)
                    {
                        if (paz != null)
                        {
                            if (skipFirst)
                            {
                                // Matching is by codice: with list A, B, C and synchronized
                                // patient B, only A and C are queued, and a repeated entry with
                                // B's codice is dropped as well.
                                if (paz.codice != pazienteSincronizzato.codice)
                                    pazientiDaSync.Enqueue(paz);
                            }
                            else
                                pazientiDaSync.Enqueue(paz);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            mutexSync.ReleaseMutex();
        }

        /// <summary>
        /// Removes and returns the oldest queued patient; null means the queue is empty.
        /// </summary>
        public Beans.PazienteNet GetPatientToSync()
        {
            Beans.PazienteNet toRet = null;
            mutexSync.WaitOne();
            try
            {
                if (pazientiDaSync.Count > 0)
                    toRet = pazientiDaSync.Dequeue();
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            mutexSync.ReleaseMutex();
            return toRet;
        }

        /// <summary>
        /// The patient stays in the list until the next GetPazientiFalliti call.
        /// </summary>
        public void AddPazienteFallito(Beans.PazienteNet paz)
        {
            mutexFalliti.WaitOne();
            pazientiFalliti.Add(paz);
            mutexFalliti.ReleaseMutex();
        }

        /// <summary>
        /// Prende il CF dei pazienti che hanno fallito la sincronizzazione
        /// </summary>
        /// <returns>Elenco dei cf separati da ";"</returns>
        public string GetPazientiFalliti()
        {
            string toRet = "";
            mutexFalliti.WaitOne();
            // Each codice_fiscale is followed by "; ", so two failures give "X; Y; " and none
            // gives an empty string; reading clears the list, so each failure is reported once.
            if (pazientiFalliti.Count > 0)
            {
                foreach (Beans.PazienteNet paz in pazientiFalliti)
                {
                    toRet += paz.codice_fiscale;
                    toRet += "; ";
                }
                pazientiFalliti.Clear();
                pazientiFalliti = new List<Beans.PazienteNet>();
            }
            mutexFalliti.ReleaseMutex();
            return toRet;
        }

        #region Invio elementi sync (ricette, documenti, richiesta assistiti)


        /// <summary>
        /// Send-in-progress flag, guarded by mutexInvio.
        /// </summary>
        bool _invioInCorso = false;
        Mutex mutexInvio = new Mutex();
        /// <summary>
        /// Send error text, guarded by mutexErroriInvio and reset by StartInvio.
        /// </summary>
        string _erroriInvio = "";
        Mutex mutexErroriInvio = new Mutex();

        public void StartInvio()
        {
            mutexInvio.WaitOne();
            // Both locks are held while the old errors are cleared and the flag is raised.
            mutexErroriInvio.WaitOne();
            _erroriInvio = "";
            _invioInCorso = true;
            mutexInvio.ReleaseMutex();
            mutexErroriInvio.ReleaseMutex();
        }
        public bool GetStatoInvio()
        {
            bool toRet = false;
            mutexInvio.WaitOne();
            toRet = _invioInCorso;
            mutexInvio.ReleaseMutex();
            return toRet;
        }
        /// <summary>
        /// Only lowers the flag; errors collected during the run can still be read.
        /// </summary>
        public void StopInvio()
        {
            mutexInvio.WaitOne();
            _invioInCorso = false;
            mutexInvio.ReleaseMutex();
        }
        public void AddErroreInvio(string errore)
        {
            mutexErroriInvio.WaitOne();
            try
            {
                // Each message is followed by " - ", so errors "a" and "b" give "a - b - ".
                _erroriInvio = _erroriInvio + errore + " - ";
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            mutexErroriInvio.ReleaseMutex();
        }
        public string GetErroriInvio()
        {
            string toRet = null;
            mutexErroriInvio.WaitOne();
            try
            {
                // Returns the text without clearing it; it stays until the next StartInvio.
                toRet = _erroriInvio;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            mutexErroriInvio.ReleaseMutex();
            return toRet;
        }

        #endregion

    }
}
