using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Beans;
using log4net;
using Utility;
using DAO;
using DAO.Millewin;
using GestioneAllegatiLib;
using Microsoft.Win32;
using static Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods;


namespace GestioneAllegatiLib
{
    /// <summary>
    /// Holds the cloud sync state for one logged doctor, one owner doctor and one patient.
    /// cloudEnabled starts false and only SetMedicoLoggato can set it true; every other method can
    /// only clear it, so once cleared it stays off until SetMedicoLoggato runs again.
    /// </summary>
    public class LogicCloud
    {
        string patientFolder;
        bool cloudEnabled;
        bool syncroAbilitata;
        DBConnectionParams parameters;
        string pathMw;
        IUser medicoLoggato;
        IUser medicoTitolare;
        IPaziente loggatoPaziente;
        ImporterLib libCloud;
        LogicImpostazioni logicUtils;
        public Boolean CloudEnabled { get { return cloudEnabled; } }
        private readonly ILog logger = LogManager.GetLogger(typeof (LogicCloud));
        
        public event EventHandler cloudError;

        /// <summary>
        /// Default upload limit in bytes (512 * 1024 = 524288). SetMedicoLoggato replaces it with
        /// the per-user value from the cloud, so the error text about 20MB does not follow from
        /// this constant.
        /// </summary>
        private int maxSize = 524288; // 512 * 1024
        public int MaxSize { get { return maxSize; } }
        
        public IUser CloudOwner { get { return medicoTitolare; } }

        /// <summary>
        /// inizializzazione del cloud per estrarre dati necessari alle chiamate
        /// alle api da parte di utenti del gestionale
        /// </summary>
        /// <param name="pars"></param>
        /// <param name="imp"></param>
        public LogicCloud(DBConnectionParams pars, LogicImpostazioni imp)
        {
            parameters = pars;
            logicUtils = imp;
            // The registry flag is read once per instance. When it is false, almost every public
            // method returns early with null or false and never touches libCloud.
            syncroAbilitata = VerificaSyncRegistryKey();
            cloudEnabled = false;
        }
        
        /// <summary>
        /// Verifica sul database se il cloud è abilitato per l'utente
        /// </summary>
        /// <param name="userLogged"></param>
        private Boolean IsCloudEnabled(IUser userLogged)
        {
            // The database check is given the value read by CloudUtility, so the answer depends on
            // both sources.
            using (var DB = new MilleBridge.MilleDbStorage(parameters))
            {
                var valoreInMw = CloudUtility.ReadCloudEnabled();
                return DB.IsCloudEnabled(userLogged.IdMw.IdStr, valoreInMw);
            }
        }
        
        /// <summary>
        /// Setto il medico loggato e verifico gli url del cloud e le proprietà
        /// </summary>
        /// <param name="userLogged"></param>
        public void SetMedicoLoggato(IUser userLogged)
        {
            logger.Debug("GestioneAllegati.LogicCloud.SetMedicoLoggato");
            // With sync off, libCloud and medicoLoggato stay null. Methods that reach them without
            // checking syncroAbilitata or cloudEnabled first would throw.
            if (!syncroAbilitata)
                return; // se la sincronizzazione è disabilitata evito tutti i controlli
            
            try
            {
                var url = "";
                var urlPwd = "";
                var cloudPublic = false;

                pathMw = logicUtils.GetMainPath();
                // cloudEnabled is set from the database here. The checks that follow can only turn
                // it off again.
                cloudEnabled = IsCloudEnabled(userLogged);
                CloudUtility.ReadCloudProperties(out url, out urlPwd, out cloudPublic);
                // The value returned is not kept here.
                CloudUtility.GetCloudUrl(cloudPublic, url, urlPwd);
                // A doctor with no fiscal code cannot own a user folder, so the cloud is switched
                // off. The warning then logs an empty value.
                if (string.IsNullOrEmpty(userLogged.CodiceFiscale))
                {
                    cloudEnabled = false;
                    if(logger.IsWarnEnabled)
                        logger.Warn("Disabilito cloud per medico " + userLogged.CodiceFiscale);
                }
                

                if (cloudEnabled)
                { // in pratica da qui ottengo il cloudurl
                    libCloud = new ImporterLib();
                    // The proxy is treated as enabled only when the stored option is exactly "no".
                    // Any other value, including a missing one, counts as disabled.
                    Boolean proxyDisabled = (MillepatPorting.get_opzione(TipoOpzione.default_user,
                        userLogged.IdMw.IdStr, "OPZIONI\\proxydisabled", parameters)
                        == "no");
                    string proxyServer = MillepatPorting.get_opzione(TipoOpzione.default_user, userLogged.IdMw.IdStr,
                        "OPZIONI\\proxyserver", parameters);
                    string proxyPassword = MillepatPorting.get_opzione(TipoOpzione.default_user,
                        userLogged.IdMw.IdStr, "OPZIONI\\proxypassword", parameters);
                    string proxyUsername = MillepatPorting.get_opzione(TipoOpzione.default_user,
                        userLogged.IdMw.IdStr, "OPZIONI\\proxyusername", parameters);

                    // Both credentials are needed because every later cloud call sends the
                    // username together with the decrypted password.
                    if (!string.IsNullOrEmpty(userLogged.RrsnetUsername) &&
                        !string.IsNullOrEmpty(userLogged.RrsnetPassword))
                    {
                        libCloud.InitStub(proxyDisabled, proxyServer, proxyUsername, proxyPassword,
                            userLogged.IdMw.IdStr);
                        // medicoLoggato is assigned only on this path. When it stays null, the
                        // methods that read medicoLoggato must be reached with cloudEnabled false.
                        medicoLoggato = userLogged;
                        maxSize = libCloud.GetUserMaxBufferSize(userLogged.RrsnetUsername, userLogged.RrsnetPassword.rrs_pwd_decrypt());
                        // -1000 is the value from GetUserMaxBufferSize that marks a failed call.
                        // maxSize keeps that negative number, but upload is blocked anyway because
                        // cloudEnabled becomes false.
                        if (maxSize == -1000)
                        {
                            cloudEnabled = false;
                            logger.Error("Errore cloud: " + getLastError());
                        }
                        if (medicoLoggato.IdMw == null)
                        {
                            cloudEnabled = false;
                        }
                    }else
                    {// UTENTE NON ABILITATO
                        cloudEnabled = false;
                    }
                }
                else
                {
                    cloudEnabled = false;
                    logger.Warn("Impossibile inizializzare il cloud");
                }
            }
            catch(Exception ex)
            {
                // Any exception during setup leaves the cloud off rather than half set up.
                cloudEnabled = false;
                logger.Error(ex);
            }
        }
        /// <summary>
        /// Per recuperare e controllare l'id del medico titolare richiamato nel gestionale utilizzabile
        /// accetta solo oggetti di tipo utente di medicUtility
        /// </summary>
        /// <param name="userTitolare"></param>
        /// <returns></returns>
        public Boolean setMedicoTitolare(IUser userTitolare)
        {
            logger.Debug("GestioneAllegati.LogicCloud.SetMedicoTitolare");
            if (!syncroAbilitata)
            {
                cloudEnabled = false;
                return cloudEnabled; // se la sincronizzazione è disabilitata evito tutt   i controlli
            }
            if (userTitolare == null)
            {
                cloudEnabled = false;
                return cloudEnabled;
            }
            if (userTitolare.IdMw == null)
            {
                cloudEnabled = false;
                return cloudEnabled;
            }
            if (string.IsNullOrWhiteSpace(userTitolare.IdMw.IdStr))
            {
                cloudEnabled = false;
                return cloudEnabled;
            }
            try
            {
                if (cloudEnabled)
                {
                    // The authorisation check runs only when the owner differs from the logged
                    // doctor. A doctor is always allowed on their own folder.
                    if (medicoLoggato.IdMw.IdStr != userTitolare.IdMw.IdStr)
                    {
                        // Inizializza la user folder verificando se esiste e controllando che il titolare sia abilitato
                        if (!libCloud.IsMedicoAbilitato(medicoLoggato.RrsnetUsername, 
                            medicoLoggato.RrsnetPassword.rrs_pwd_decrypt(), userTitolare.CodiceFiscale))
                        {
                            cloudEnabled = false;
                        }
                        // medicoTitolare is set even when the authorisation fails. Callers must go
                        // by the return value, not by CloudOwner.
                        medicoTitolare = userTitolare;
                    }
                    else
                    {
                        medicoTitolare = userTitolare;
                    }
                }
            }catch(Exception ex)
            {
                cloudEnabled = false;
                logger.Error(ex);
            }
            
            return cloudEnabled;
        }
        
        /// <summary>
        /// Setta la cartella del medico avendo CF, RrsUsr e RrsPwd di medico Loggato e medico Titolare
        /// </summary>
        public void SetMedicoSilent(IUser titolare, IUser userLogged)
        {
            SetMedicoLoggato(userLogged);
            if (setMedicoTitolare(titolare))
            {
                // A missing folder is not created here. It is treated as "the owner has never sent
                // anything", and the cloud is stopped.
                if (!userFolderExists(titolare))
                {
                    logger.Error("Il titolare non ha mai effettuato un invio. Impossibile continuare");
                    DisableCloud();
                    return;
                }
                SetUserFolder(changeCloudStatus: true);
            }
            else
            {
                DisableCloud();
            }
        }

        /// <summary>
        /// Side effect: missing data clears cloudEnabled but does not raise cloudError. The result
        /// of the remote check is returned without changing cloud state.
        /// </summary>
        public bool userFolderExists(IUser user)
        {
            if (medicoLoggato == null || user == null)
            {
                cloudEnabled = false;
                return false;
            }
            if ( string.IsNullOrWhiteSpace(user.CodiceFiscale) || 
                 string.IsNullOrWhiteSpace(medicoLoggato.RrsnetUsername) ||
                 string.IsNullOrWhiteSpace(medicoLoggato.RrsnetPassword))
            {
                cloudEnabled = false;
                return false;
            }
            return libCloud.checkUserFolder(medicoLoggato.RrsnetUsername,
                medicoLoggato.RrsnetPassword.rrs_pwd_decrypt(), user.CodiceFiscale);
            
        }
        
        /// <summary>
        /// Recupera la UserFolder del cloud riferita al titolare.
        /// Se non esiste la crea
        /// </summary>
        /// <param name="changeCloudStatus">Se è true e non riesce a recuperare o creare la userFolder, disabilita il cloud</param>
        /// <returns>La UserFolder se l'inizializzazione va a buon fine, null altrimenti</returns>
        public string SetUserFolder(bool changeCloudStatus)
        {
            logger.Debug("GestioneAllegati.LogicCloud.SetUserFolder");
            string userFolder = null;
            if (!syncroAbilitata && changeCloudStatus) // se la sincronizzazione è disabilitata evito tutti i controlli
            {
                cloudEnabled = false;
                return userFolder; // ritorno un valore neutro
            }
            
            // The branch below still runs the lookup when changeCloudStatus is false, so an owner
            // with an empty fiscal code reaches SetExistingUserFolder.
            if (cloudEnabled && medicoTitolare != null && string.IsNullOrEmpty(medicoTitolare.CodiceFiscale))
            {
                if (changeCloudStatus)
                    cloudEnabled = false;
                if (logger.IsWarnEnabled)
                    logger.Warn("Disabilito cloud per medico " + medicoTitolare.CodiceFiscale);
            }

            // A null owner always disables the cloud, whatever changeCloudStatus says, because the
            // folder lookup needs the owner's fiscal code.
            if (medicoTitolare == null)
            {
                cloudEnabled = false;
            }
            if (cloudEnabled)
            {
                userFolder = libCloud.SetExistingUserFolder(
                    medicoLoggato.RrsnetUsername,
                    medicoLoggato.RrsnetPassword.rrs_pwd_decrypt(),
                    medicoTitolare.CodiceFiscale);
                if (string.IsNullOrEmpty(userFolder))
                {
                    if (changeCloudStatus)
                        cloudEnabled = false;
                    logger.Error("Errore cloud: " + getLastError());
                    logger.Warn("Impossibile inizializzare la userFolder");
                }
            }
            return userFolder;
        }


        /// <summary>
        /// Crea la patientFolder del paziente inviato nel gestionale allegati.
        /// Se la crea la inizializza con le informazioni relative.
        /// Se la privacy del paziente è in chiaro cercare di creare la patient folder
        /// </summary>
        /// <param name="pazienteInVisita"></param>
        /// <returns>La patientFolder se l'inizializzazione è andata a buon fine, null altrimenti</returns>
        public string SetPatient(IPaziente pazienteInVisita, bool changeCloudStatus)
        {
            logger.Debug("GestioneAllegati.LogicCloud.SetPatient");
            if (!syncroAbilitata)
                return null;
            
            // The patient is stored before any check, so a later failure still leaves it as the
            // current patient.
            if (changeCloudStatus)
                loggatoPaziente = pazienteInVisita;
            

            if (cloudEnabled) // vado avanti solo se il cloud è stato inizializzato
            {
                // Patients whose privacy level is privacy_con_consenso are never synced. The
                // property is read before the null check on pazienteInVisita, so a null patient
                // throws here.
                if (pazienteInVisita.LivelloPrivacy == LivelloPrivacy.privacy_con_consenso)
                {
                    if (changeCloudStatus)
                        DisableCloud();
                    if (logger.IsWarnEnabled && pazienteInVisita != null && pazienteInVisita.IdMw != null)
                        logger.Warn("Disabilito cloud per " + pazienteInVisita.IdMw.IdStr + " perchè ha la privacy impostata a " + (int)LivelloPrivacy.privacy_con_consenso);
                    return null;
                }
                if (string.IsNullOrEmpty(pazienteInVisita.CodiceFiscale))
                {
                    if (changeCloudStatus)
                        DisableCloud();
                    if (logger.IsWarnEnabled)
                        logger.Warn("Impossibile inizializzare il cloud: cf paziente vuoto");
                    return null;
                }
                
                var result = libCloud.GetOrSetPatientFolder(
                    pazienteInVisita.CodiceFiscale);
                if (string.IsNullOrEmpty(result))
                {
                    if (changeCloudStatus)
                    {
                        // This stores the empty result, which clears any earlier folder id.
                        patientFolder = result;// risparmio memoria
                        DisableCloud();
                    }
                        
                    logger.Error("Errore cloud: " + getLastError());
                    logger.Warn("Impossibile inizializzare la patientFolder");
                }
                return result;
            }

            return null;
        }
        
        /// <summary>
        /// controlla che l'allegato abbia un idCloud come proprietà
        /// </summary>
        /// <param name="attach"></param>
        /// <returns></returns>
        public Boolean CheckIdCloud(Allegato attach)
        {
            logger.Debug("GestioneAllegati.LogicCloud.CheckIdCloud");
            Boolean esiste = false;
            if (attach == null)
            {
                esiste = false;
            }else if(!string.IsNullOrEmpty(attach.Testo))
            {
                esiste = true;
            }
            return esiste;
        }

        /// <summary>
        /// upload del documento richiamata dalla dll open api  con paziente non presente come proprietà della classe
        /// </summary>
        /// <param name="strAllegato"></param>
        /// <param name="id"></param>
        /// <param name="nota"></param>
        /// <param name="nomeConEstrensione"></param>
        /// <param name="titolo"></param>
        /// <param name="dateCreazione"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public string UploadDocument(MemoryStream strAllegato, string id, string nota, string nomeConEstrensione, string titolo, DateTime dateCreazione, ref string message)
        {
            logger.Debug("GestioneAllegati.LogicCloud.UploadDocument1");
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return null;
            // Uses the patient stored by SetPatient(changeCloudStatus: true). If no patient has
            // been set, this throws.
            return UploadDocument(strAllegato, id, nota, nomeConEstrensione, titolo, loggatoPaziente.IdMw.IdStr, dateCreazione, ref message);
        }

        /// <summary>
        /// Invia un documento sul cloud.
        /// </summary>
        /// <param name="strAllegato"></param>
        /// <param name="id"></param>
        /// <param name="nota"></param>
        /// <param name="nomeConEstrensione"></param>
        /// <param name="titolo"></param>
        /// <param name="codicePaziente"></param>
        /// <param name="dateCreazione"></param>
        /// <param name="message">L'eventuale messaggio contenente l'errore occorso</param>
        /// <returns>L'ID del documento inserito nel cloud</returns>
        public string UploadDocument(MemoryStream strAllegato, string id, string nota, string nomeConEstrensione, string titolo, string codicePaziente, DateTime dateCreazione, ref string message)
        {
            logger.Debug("GestioneAllegati.LogicCloud.UploadDocument2");
            string idCloud = null;
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return null;
            
            // Se la sincronizzazione è abilitata vado a creare l'allegato
            if (cloudEnabled)
            {
                try
                {
                    // Size must be greater than 0 and strictly below maxSize. A stream exactly
                    // maxSize long is rejected as too large.
                    if (strAllegato.Length < maxSize && strAllegato.Length > 0) // il file è valido perchè è compreso tra 0 (escluso) e il massimo sulla singola cartella utente
                    {
                        long spazioOccupato = 0, spazioComprato = 0;
                        // A failed quota lookup also disables the cloud inside GetSpazioOccupato.
                        if (GetSpazioOccupato(out spazioOccupato, out spazioComprato))
                        {
                            // Strictly below: with 900 used out of 1000, a 100-byte file is
                            // refused and a 99-byte file is sent.
                            if ((strAllegato.Length + spazioOccupato) < spazioComprato) // il file si può inviare perchè rientra nello spazio libero
                            {
                                // Patient code and attachment id are sent in hex form, so the same
                                // conversion must be applied wherever these ids are compared or
                                // looked up.
                                string pazHex = codicePaziente.StringToHex(); // Trasformo le stringhe in exadecimali
                                string idHex = id.StringToHex();

                                idCloud = libCloud.PutDocumentByte(pazHex, idHex,
                                    this.medicoLoggato.IdMw.IdStr, strAllegato.ToArray(), nomeConEstrensione, titolo, nota, 
                                    medicoTitolare.CodiceFiscale, dateCreazione);
                            }
                            else // lo spazio non basta per inviare il file
                            {
                                message = "Non è possibile inviare l'allegato: lo spazio di archiviazione sul Cloud è esaurito. Contattare il servizio di assistenza tecnica Contoso";
                                logger.Error(message);
                            }
                        }
                        else // Non è stato possibile recuperare lo sapzio occupato su cloud
                        {
                            message = "L'allegato '" + nomeConEstrensione + "' non è stato inviato: non è stato possibile recuperare lo spazio disponibile per il dottore";
                            logger.Error(message);
                        }
                    }
                    else if (strAllegato.Length >= maxSize) // il file è troppo grande
                    {
                        message = "Non è possibile inviare l'allegato: la dimensione del file non deve superare 20MB";
                        logger.Error(message);
                    }
                    else // il file è vuoto
                    {
                        message = "L'allegato '" + nomeConEstrensione + "' non è stato inviato. Il file è vuoto.";
                        logger.Error(message);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }

            return idCloud;
        }
        /// <summary>
        /// setta a false la variabile cloudEnabled e quindi disabilita la sincronizzazione
        /// </summary>
        public void DisableCloud()
        {
            cloudEnabled = false;
            cloudError?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// richiamato dalla open api va e ccrea le directory su cloud richiamando librerie
        /// </summary>
        /// <param name="titolareNonCensito"></param>
        /// <returns></returns>
        public string CreateMetadata(IUser titolareNonCensito, bool changeCloudStatus)
        {
            string metaData = null;
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return null;

            if (cloudEnabled)
            {

                metaData = libCloud.SetNewUserFolder(
                               medicoLoggato.RrsnetUsername,
                               medicoLoggato.RrsnetPassword.rrs_pwd_decrypt(),
                               titolareNonCensito.CodiceFiscale);
                if (string.IsNullOrEmpty(metaData))
                {
                    if (changeCloudStatus)
                        cloudEnabled = false;
                    logger.Error("Errore cloud: " + getLastError());
                    logger.Warn("Impossibile inizializzare la userFolder");
                }
                
            }
            return metaData;
        }

        /// <summary>
        /// upload del documento cambiando il paziente se è stata richiesta tale funzioanlità
        /// </summary>
        /// <param name="strAllegato"></param>
        /// <param name="id"></param>
        /// <param name="nota"></param>
        /// <param name="nomeConEstrensione"></param>
        /// <param name="titolo"></param>
        /// <param name="dateCreazione"></param>
        /// <param name="changePatientFolder"></param>
        /// <param name="paz"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public string ChangePatientAndUpload(IPaziente paz, MemoryStream strAllegato, string id, string nota, string nomeConEstrensione, string titolo, DateTime? dateCreazione, Boolean changePatientFolder, ref string message)
        {
            logger.Debug("GestioneAllegati.LogicCloud.ChangePatientAndUpload");
            string result = "";
            if (!syncroAbilitata)
                return null;// se la sincronizzazione è disabilitata evito tutti i controlli


            if (cloudEnabled)
            {
                bool hasValidCF = true;
                // An empty fiscal code or a consent-only privacy level skips the upload silently,
                // with no message set.
                if (String.IsNullOrEmpty(paz.CodiceFiscale))
                    hasValidCF = false;
                if (paz.LivelloPrivacy == LivelloPrivacy.privacy_con_consenso)
                    hasValidCF = false;

                if (hasValidCF && changePatientFolder)
                {
                    // changeCloudStatus false means a folder failure here does not disable the
                    // cloud. The check below does that instead.
                    patientFolder = SetPatient(paz, changeCloudStatus: false);
                }

                // With changePatientFolder false, the folder from an earlier call is reused. If it
                // is empty, the cloud is disabled, yet the upload below is still attempted and
                // UploadDocument then skips it.
                if (hasValidCF && String.IsNullOrEmpty(patientFolder))
                {
                    DisableCloud(); // disabilito il cloud
                    logger.Error("Errore cloud: " + getLastError());
                    logger.Warn("Impossibile inizializzare la patientFolder");
                }
                if (hasValidCF)
                {
                    // A missing creation date becomes the current local time.
                    if (!dateCreazione.HasValue) dateCreazione = DateTime.Now;
                    result = UploadDocument(strAllegato, id, nota, nomeConEstrensione, titolo, paz.IdMw.IdStr, dateCreazione.Value, ref message);
                }
                    
            }
            return result;
        }

        /// <summary>
        /// Aggiorna la nota di un documento
        /// </summary>
        /// <param name="idDoc"></param>
        /// <param name="nuovaNota"></param>
        /// <returns></returns>
        public bool AggiornaNota(string idDoc, string nuovaNota)
        {
            logger.Debug("GestioneAllegati.LogicCloud.AggiornaNota");
            bool esito = false;
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return false;
            try
            {
                if (cloudEnabled)
                {
                    esito = libCloud.UpdateNota(idDoc, nuovaNota);
                    if (!esito)
                    {
                        logger.Error("Errore cloud: " + getLastError());
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return esito;
        }

        /// <summary>
        /// Aggiornamento del titolo
        /// </summary>
        /// <param name="idDoc"></param>
        /// <param name="nuovoTitolo"></param>
        /// <returns></returns>
        public bool AggiornaTitolo(string idDoc, string nuovoTitolo)
        {
            logger.Debug("GestioneAllegati.LogicCloud.AggiornaTitolo");
            Boolean esito = false;
            if (!syncroAbilitata)
                return false;
            try
            {
                if (cloudEnabled)
                {
                    esito = libCloud.UpdateTitolo(idDoc, nuovoTitolo);
                    if (!esito)
                    {
                        logger.Error("Errore cloud: " + getLastError());
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return esito;
        }

        /// <summary>
        /// Restituisce i bytes di un documento
        /// </summary>
        /// <param name="idDocumento">l'id cloud del documento</param>
        /// <returns></returns>
        public byte[] GetDocument(string idDocumento)
        {
            logger.Debug("GestioneAllegati.LogicCloud.GetDocument");
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return null;

            

            if (string.IsNullOrEmpty(idDocumento))
            {
                return null;
            }
            byte[] documentBytes = null;
            try
            {
                if (cloudEnabled) // vado avanti solo se il cloud è abilitato
                {
                    documentBytes = libCloud.GetDocumentBytes(idDocumento);
                    if (documentBytes == null)
                    {
                        logger.Error("Errore cloud: " + getLastError());
                    }
                }
                else
                {
                    documentBytes = null;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return documentBytes;
        }

        /// <summary>
        /// Cancellazione di un documento che sia nel cloud del titolare
        /// </summary>
        /// <param name="idDocumento"></param>
        /// <returns></returns>
        public bool DeleteDocument(string idDocumento)
        {
            // An empty id counts as already deleted, and returns true even when sync is off.
            logger.Debug("GestioneAllegati.LogicCloud.DeleteDocument");
            if (string.IsNullOrEmpty(idDocumento))
            { // se non ho un'id
                return true;
            }
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return false;
            
            Boolean esito = false;

            try
            {
                if (cloudEnabled)
                {
                    esito = libCloud.DeleteDocument(idDocumento);
                    if (!esito)
                    {
                        logger.Error("Errore cloud: " + getLastError());
                    }
                }
                else
                {
                    esito = false;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return esito;
        }

        /// <summary>
        /// Ottengo lo spazio occupato e quello totale per la user folder richiamata
        /// </summary>
        /// <param name="spazioOccupato"></param>
        /// <param name="spazioComprato"></param>
        /// <returns></returns>
        public Boolean GetSpazioOccupato(out long spazioOccupato, out long spazioComprato)
        {
            logger.Debug("GestioneAllegati.LogicCloud.GetSpazioOccupato");
            spazioComprato = 0;
            spazioOccupato = 0;
            
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return false;
            
            Boolean esito = false;
            try
            {
                
                if (cloudEnabled)
                {
                    esito = libCloud.GetSpaceLeft(out spazioOccupato, out spazioComprato);
                    if (!esito)
                    {
                        logger.Error("Errore cloud: " + getLastError());
                        DisableCloud();
                    }
                }
                else
                {
                    spazioComprato = 0;
                    spazioOccupato = 0;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return esito;
        }

        /// <summary>
        /// Ottieni l'ultimo errore dal cloud
        /// </summary>
        /// <returns></returns>
        private string getLastError()
        {
            logger.Debug("GestioneAllegati.LogicCloud.getLastError");
            return libCloud.GetLastError(null);
        }


        /// <summary>
        /// Ottiene tutti i documenti di un paziente, dalla sua patient Folder nel formato restituito dall'xml cloud
        /// </summary>
        /// <returns></returns>
        public List<Allegato> GetAllDocumentsForPatient()
        {
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return null;

            // Uses the patient from SetPatient. If no patient has been set, this throws.
            return GetAllDocumentsForPatient(loggatoPaziente.CodiceFiscale);
        }

        /// <summary>
        /// Ottiene tutti i documenti di un determinato paziente, dalla sua patient Folder nel formato restituito dall'xml cloud.
        /// richiamato da gestionale
        /// </summary>
        /// <param name="cf">Codice Fiscale del paziente</param>
        /// <returns></returns>
        public List<Allegato> GetAllDocumentsForPatient(string cf)
        {
            logger.Debug("GestioneAllegati.LogicCloud.GetAllDocumentsForPatient");
            if (!syncroAbilitata) // se la sincronizzazione è disabilitata evito tutti i controlli
                return null;

            if (string.IsNullOrWhiteSpace(cf))
            {
                return null;
            }
            List<Allegato> cloudAttach = null;
            try
            {
                // The listing is taken from the owner's archive, not the logged doctor's, so it
                // needs setMedicoTitolare to have succeeded.
                if (cloudEnabled && medicoTitolare != null && !string.IsNullOrEmpty(medicoTitolare.CodiceFiscale))
                {
                    cloudAttach = libCloud.GetPatientDocuments(medicoTitolare.CodiceFiscale, cf);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return cloudAttach;
        }
        /// <summary>
        /// Verifica nel registro di sistema la presenza della chiave
        ///     "CLOUD_ATTACH_Enabled" di tipo stringa TRUE/FALSE
        /// </summary>
        /// <returns></returns>
        private Boolean VerificaSyncRegistryKey()
        {
            logger.Debug("GestioneAllegati.LogicEncryption.VerificaSyncRegistryKey");
            Boolean esito = false;
            try
            {
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza", false);
                if (key != null)
                {
                    if ((key.GetValue("CLOUD_ATTACH_Enabled") as string).ToLowerInvariant().Equals("true"))
                    {
                        esito = true;
                    }
                    else
                    {
                        esito = false;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return esito;
        }
    }
}
