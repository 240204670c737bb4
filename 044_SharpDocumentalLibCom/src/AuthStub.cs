/*
 * Wraps a remote document-repository web service behind a COM class so that COM clients can check
 * users, manage per-user and per-patient folders, and upload, download, list, update and delete
 * documents. InitStub has to run first: it sets up logging, checks in the database whether the
 * cloud service is enabled for the user, and builds the service client. After that, one of the
 * user-folder methods stores the credentials and the user folder id, and a patient-folder method
 * stores the patient folder id that the upload methods need. The credentials, paths, folder ids
 * and class name are kept in fields, so the outcome of each call depends on which of these calls
 * ran before it. Operations catch their exceptions, log them and store the message in _lastError,
 * then return false, an empty string, null, an empty list or -1000, so callers read GetLastError
 * after a failed result.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using Beans;
using CommonLib.Exceptions;
using DAO.Millewin;
using log4net;
using MilleBridge;
using Elvetia.Log;
using SharpDocumentalAuthClientLib;
using SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService;
using SharpDocumentalAuthClientLib.Utilities;
using Utility;

namespace SharpDocumentalLibCom
{
    /// <summary>
    /// AutoDual has COM generate a dual interface from the public members, so clients can bind
    /// either through the vtable or late by name. The ProgId is the name COM clients use to create
    /// an instance.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("SharpDocumentalClientCom")]
    [ComVisible(true)]
    public class AuthStub : IStub
    {
        /// <summary>
        /// Full endpoint of the service, built in InitStub from the cloud base URL. It stays empty
        /// when the cloud service is not enabled for the user.
        /// </summary>
        private string _clientUrl;
        /// <summary>
        /// Message from the last failure. IsMedicoAbilitato, the Get/Delete/Put document methods
        /// and the buffer-size methods clear it on entry. The others only write to it when
        /// something fails, so read it only after a failed result.
        /// </summary>
        private string _lastError;
        /// <summary>
        /// Set by SetPatientFolder and GetOrSetPatientFolder to the patient codice fiscale they are
        /// given.
        /// </summary>
        private string _passwordPaziente;
        /// <summary>
        /// The user name and the password below are sent with almost every service call. They are
        /// set only by the three Set*UserFolder methods, and stay empty until one of those runs.
        /// </summary>
        private string _userName;
        private string _userPassword;
        private string _codiceFiscale;
        /// <summary>
        /// Service client. It is null until InitStub finds the cloud service enabled. Most methods
        /// check it for null and record "non raggiungibile" instead of calling it.
        /// </summary>
        private Service _wsSharpDocumentalAuth;
        /// <summary>
        /// Base of every user folder path. For a codice fiscale X, the user folder path is this
        /// value + "/" + X.
        /// </summary>
        private string _documentalRootPath;
        /// <summary>
        /// Full path of the current user folder, for example "/RACINE_CODIFICHE/ESTERNI/X".
        /// SetPatientFolder builds the patient folder path under it.
        /// </summary>
        private string _documentalUserPath;
        /// <summary>
        /// Id of the current user folder. GetOrSetPatientFolder refuses to run while it is blank,
        /// and GetSpaceLeft sends it to the server.
        /// </summary>
        private string _documentalUserFolderId;
        private string _documentalPatientPathFolder;
        /// <summary>
        /// Id of the current patient folder. PutDocument and both PutDocumentByte overloads refuse
        /// to run while it is blank, and new documents are stored in or linked to this folder.
        /// </summary>
        private string _documentalPatientPathFolderId;
        /// <summary>
        /// Class name the server returned for "SDDoc". It is stamped on every document created
        /// here.
        /// </summary>
        private string _workingDocumentalClass;

        public string UserName { get { return _userName; } }
        public string UserPassword { get { return _userPassword; } }
        public string CodiceFiscale { get { return _codiceFiscale; } }
        public string ClientUrl { get { return _clientUrl; } }
        /// <summary>
        /// This class keeps no ticket, so the property returns an empty string.
        /// </summary>
        public string Ticket { get { return string.Empty; } }
        /// <summary>
        /// Changing this after a Set*UserFolder call leaves the already built _documentalUserPath
        /// as it was; only later folder calls use the new root.
        /// </summary>
        public string RootFolderPath { get { return _documentalRootPath; } set { _documentalRootPath = value; } }
        public string UserFolderId { get { return _documentalUserFolderId; } }
        public string PatientFolderId { get { return _documentalPatientPathFolderId; } }
        public string WorkingDocumentalClass { get { return _workingDocumentalClass; } }

        /// <summary>
        /// Returns the stored message from the last failure.
        /// </summary>
        public string GetLastError(string errore)
        {
            return _lastError;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        public AuthStub()
        {
            _clientUrl = string.Empty;
            _lastError = "";
            _userName = string.Empty;
            _userPassword = string.Empty;
            _codiceFiscale = string.Empty;
            _passwordPaziente = string.Empty;
            // Default root path under which every user folder path is built, unless RootFolderPath
            // is changed first.
            _documentalRootPath = "/RACINE_CODIFICHE/ESTERNI";
            _documentalUserPath = string.Empty;
            _documentalUserFolderId = string.Empty;
            _documentalPatientPathFolder = string.Empty;
            _documentalPatientPathFolderId = string.Empty;
            _workingDocumentalClass = string.Empty;
        }

        /// <summary>
        /// Returns null when the proxy is disabled. When both the proxy user name and password are
        /// non-empty it uses them as explicit credentials; otherwise it uses the default
        /// credentials of the running process.
        /// </summary>
        private WebProxy GetProxy(bool proxyEnabled, string proxyServer, string proxyUsername,
            string proxyPassword)
        {

            WebProxy proxy = null;
            if (proxyEnabled)
            {
                string proxyhostForProxyObj = proxyServer;
                string proxyPasswordForProxyObj = proxyPassword;
                string proxyUserForProxyObj = proxyUsername;
                bool hasAuthentication = !string.IsNullOrEmpty(proxyUserForProxyObj) && !string.IsNullOrEmpty(
                    proxyPasswordForProxyObj);
                // The true argument sets BypassProxyOnLocal, so local addresses are reached
                // without going through the proxy.
                proxy = new WebProxy(proxyhostForProxyObj, true);
                if (hasAuthentication)
                {
                    proxy.Credentials = new NetworkCredential(proxyUserForProxyObj,
                        proxyPasswordForProxyObj);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
            }
            return proxy;
        }

        /// <summary>
        /// Must run before every other operation, because it is the only place that creates the
        /// service client.
        /// </summary>
        public void InitStub(bool proxyenabled, string proxyserver, string proxyusername, string proxypassword, 
            string userid)
        {
            // Logging is set up first so that anything logged during or after initialisation goes
            // to the configured logger.
            ConfigureLogger();

            string serverCloud = "";
            string portCloud = "";
            bool httpsCloud = false;
            // The host, port and https flag are read before the enabled check, but they are used
            // only when the cloud service turns out to be enabled.
            CloudUtility.ReadCloudProperties(out serverCloud, 
                                             out portCloud, 
                                             out httpsCloud);
            // Database and property-read errors are not caught in this method, so they reach the
            // COM caller as exceptions rather than as _lastError.
            if (IsCloudEnabled(userid))
            {
                string cloudUrl;

                cloudUrl = CloudUtility.GetCloudUrl(httpsCloud, serverCloud, portCloud);

                // The service path is appended to whatever base URL GetCloudUrl returns.
                _clientUrl = cloudUrl + "/md/ManageDocumentalService";
                // When the proxy is disabled the client is built with a null proxy; GetProxy would
                // also return null in that case.
                if (proxyenabled)
                {
                    WebProxy wp = GetProxy(proxyenabled, proxyserver, proxyusername, proxypassword);
                    _wsSharpDocumentalAuth = new Service(_clientUrl, wp);
                }
                else
                {
                    _wsSharpDocumentalAuth = new Service(_clientUrl, null);
                }
            }
            else
            {
                // No exception is raised here. The client stays null, so every later operation
                // ends with a "non raggiungibile" or null-reference message.
                _lastError = "Cloud Documentale non trovato per " + userid;
            }
        }
        /// <summary>
        /// Opens a database storage using connection parameters looked up from the configured DNS
        /// name. It passes the product-wide cloud flag together with the user id to the storage
        /// check, and the using block disposes the storage when done.
        /// </summary>
        private bool IsCloudEnabled(string userId)
        {
            using (MilleDbStorage storage = new MilleDbStorage(GenericUtils.GetParamsFromDnsName(GenericUtils.MilleDbCnnString())))
            {
                bool productCloudEnabled = CloudUtility.ReadCloudEnabled();
                return storage.IsCloudEnabled(userId,productCloudEnabled);                
            }            
        }
        /// <summary>
        /// Distruttore
        /// </summary>
        ~AuthStub() { }

        /// <summary>
        /// Any blank argument returns false without setting an error message. This method has no
        /// null check on the client, so a missing client raises a NullReferenceException, which is
        /// caught and its message stored.
        /// </summary>
        public bool IsMedicoAbilitato(string userName, string userPassword, string codiceFiscale)
        {
            bool response = false;
            _lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(userPassword) ||
                string.IsNullOrWhiteSpace(codiceFiscale))
            {
                return false;
            }

            try
            {
                // The server decides whether the user name, password and codice fiscale are
                // accepted; any exception leaves the result false.
                response = _wsSharpDocumentalAuth.ValidateExternalUser(userName, userPassword, codiceFiscale);
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Checks whether root + "/" + codiceFiscale exists using the credentials it is given. It
        /// stores nothing and does not clear _lastError. False means either that the folder is
        /// missing or that the call failed.
        /// </summary>
        public bool checkUserFolder(string userName, string userPassword, string codiceFiscale)
        {
            bool response = false;
            try
            {
                string folderPath = _documentalRootPath + "/" + codiceFiscale;
                if (_wsSharpDocumentalAuth != null)
                {
                    response = _wsSharpDocumentalAuth.CheckIfFolderExistsByPath(userName,
                        userPassword, folderPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                _lastError = ex.Message;
            }
            return response;
        }
        /// <summary>
        /// Crea la cartella utente, chiama il WS che crea_ key.xml, la cartella utente e il patient
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        /// <param name="codiceFiscale"></param>
        /// <returns></returns>
        public string SetNewUserFolder(string userName, string userPassword, string codiceFiscale)
        {
            // The credentials are stored before SetWorkingDocumentalClass runs, because that call
            // reads them from these fields.
            _userName = userName;
            _userPassword = userPassword;
            string userFolderId = string.Empty;
            try
            {
                // The boolean result is ignored here. If the lookup fails, the class name keeps
                // its previous value (empty at first) and _lastError holds the reason.
                SetWorkingDocumentalClass("SDDoc");
                _documentalUserPath = _documentalRootPath + "/" + codiceFiscale;
                if (_wsSharpDocumentalAuth != null)
                {
                    // The id the server returns becomes the user folder id. The codice fiscale is
                    // stored only when the client exists.
                    userFolderId = _wsSharpDocumentalAuth.CreateUserMetadata(_userName, _userPassword, codiceFiscale);
                    _documentalUserFolderId = userFolderId;
                    _codiceFiscale = codiceFiscale;
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile. (null)";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return userFolderId;
        }

        /// <summary>
        /// Metodo che prende l'id della cartella utente, se non la trova la crea
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userPassword"></param>
        /// <param name="codiceFiscale"></param>
        /// <returns></returns>
        public string SetUserFolder(string userName, string userPassword, string codiceFiscale)
        {
            // Same preparation as SetNewUserFolder: the credentials are stored first so that the
            // class lookup and the folder calls can use them.
            _userName = userName;
            _userPassword = userPassword;
            string userFolderId = string.Empty;
            try
            {
                SetWorkingDocumentalClass("SDDoc");
                _documentalUserPath = _documentalRootPath + "/" + codiceFiscale;
                if (_wsSharpDocumentalAuth != null)
                {
                    // When the user folder is missing, it looks up the root folder id and creates
                    // a child folder named after the codice fiscale. If the root lookup returns
                    // empty, nothing is created and the result stays empty.
                    if (!_wsSharpDocumentalAuth.CheckIfFolderExistsByPath(_userName, _userPassword, _documentalUserPath))
                    {
                        userFolderId = _wsSharpDocumentalAuth.GetFolderByPath(_userName, _userPassword, _documentalRootPath);
                        if (!string.IsNullOrEmpty(userFolderId))
                        {
                            userFolderId = _wsSharpDocumentalAuth.CreateFolder(_userName, _userPassword, userFolderId, codiceFiscale);
                        }
                    }
                    else
                    {
                        // When the folder already exists, only its id is fetched.
                        userFolderId = _wsSharpDocumentalAuth.GetFolderByPath(_userName, _userPassword, _documentalUserPath);
                    }
                    // An empty id is stored too, which makes GetOrSetPatientFolder refuse to run
                    // afterwards.
                    _documentalUserFolderId = userFolderId;
                    _codiceFiscale = codiceFiscale;
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return userFolderId;
        }

        public string SetExistingUserFolder(string userName, string userPassword, string codiceFiscale)
        {
            // Like SetUserFolder but it only looks the folder up, never creates it. A missing
            // folder leaves whatever id the server returns for that path.
            _userName = userName;
            _userPassword = userPassword;
            string userFolderId = string.Empty;
            try
            {
                SetWorkingDocumentalClass("SDDoc");
                _documentalUserPath = _documentalRootPath + "/" + codiceFiscale;
                if (_wsSharpDocumentalAuth != null)
                {
                    userFolderId = _wsSharpDocumentalAuth.GetFolderByPath(_userName, _userPassword, _documentalUserPath);
                    _documentalUserFolderId = userFolderId;
                    _codiceFiscale = codiceFiscale;
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return userFolderId;
        }

        /// <summary>
        /// Metodo che setta la working class corretta su cui effettuare le operazioni
        /// </summary>
        /// <param name="documentalClassName"></param>
        /// <returns></returns>
        public bool SetWorkingDocumentalClass(string documentalClassName)
        {
            // The lookup sends the current _userName and _userPassword, so it only works after a
            // Set*UserFolder call has stored them. It returns true only when the server returns a
            // class, and it stores the server's ClassName rather than the requested name.
            RetrievedClassType result = null;
            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    result = _wsSharpDocumentalAuth.GetClassTypeByName(_userName,
                        _userPassword, documentalClassName);
                    if (result != null)
                    {
                        _workingDocumentalClass = result.ClassName;
                        return true;
                    }
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return false;
        }



        
        public string SetPatientFolder(string codiceFiscale)
        {
            // Needs _documentalUserPath from an earlier Set*UserFolder call. Without it the
            // patient path is just "/" + codiceFiscale.
            string folderId = string.Empty;
            if (string.IsNullOrWhiteSpace(codiceFiscale))
            {
                _lastError = "Invalid request.";
                Logger.Error("Invalid Paziente Codice Fiscale");
                return folderId;
            }

            try
            {
                // For example, user path "/RACINE_CODIFICHE/ESTERNI/X" and patient code "Y" give
                // "/RACINE_CODIFICHE/ESTERNI/X/Y".
                string patientFolderPath = _documentalUserPath + "/" + codiceFiscale;
                if (_wsSharpDocumentalAuth != null)
                {
                    if (!_wsSharpDocumentalAuth.CheckIfFolderExistsByPath(_userName, _userPassword, patientFolderPath))
                    {
                        // When the patient folder is missing, it fetches the user folder id by
                        // path and creates a child named after the patient code. An empty parent
                        // id skips the creation.
                        folderId = _wsSharpDocumentalAuth.GetFolderByPath(_userName, _userPassword, _documentalUserPath);
                        if (!string.IsNullOrEmpty(folderId))
                        {
                            folderId = _wsSharpDocumentalAuth.CreateFolder(_userName, _userPassword, folderId, codiceFiscale);
                        }
                    }
                    else
                    {
                        folderId = _wsSharpDocumentalAuth.GetFolderByPath(_userName, _userPassword, patientFolderPath);
                    }
                    // The id is stored even when empty, and the upload methods then reject
                    // requests until a non-empty id is set.
                    _documentalPatientPathFolderId = folderId;
                    _passwordPaziente = codiceFiscale;
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return folderId;
        }

        /// <summary>
        /// Finds or creates the patient folder in a single server call, keyed on the stored user
        /// folder id. Unlike SetPatientFolder, it needs _documentalUserFolderId rather than the
        /// user path.
        /// </summary>
        public string GetOrSetPatientFolder(string codiceFiscale)
        {
            string folderId = string.Empty;
            if (string.IsNullOrWhiteSpace(codiceFiscale))
            {
                Logger.Error("Invalid Paziente Codice Fiscale");
                _lastError = "Invalid request. Invalid Paziente Codice Fiscale";
                return folderId;
            }
            // A blank user folder id means no Set*UserFolder call has produced an id, so the
            // method stops before calling the server.
            if (string.IsNullOrWhiteSpace(_documentalUserFolderId))
            {
                Logger.Error("Lost connection with SharpDocumentalService");
                _lastError = "Lost connection with SharpDocumentalService";
                return folderId;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    folderId = _wsSharpDocumentalAuth.GetOrSetPatientFolder(_userName,
                        _userPassword, codiceFiscale, _documentalUserFolderId);

                    // The returned id replaces the patient folder id that later uploads will use.
                    _documentalPatientPathFolderId = folderId;
                    _passwordPaziente = codiceFiscale;
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return folderId;
        }

        /// <summary>
        /// Metodo per scaricare un documento dal repository
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="indirizzo"></param>
        /// <returns></returns>
        public bool GetDocument(string documentId, string indirizzo)
        {
            // Downloads the document and writes its first content entry to the file at indirizzo.
            // It returns true only once that file has been written.
            bool response = false;
            _lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(documentId) || string.IsNullOrWhiteSpace(indirizzo))
            {
                Logger.Error("Invalid Document ID");
                _lastError = "Invalid request.";
                return response;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    RetrievedDocument result = _wsSharpDocumentalAuth.GetDocument(_userName, _userPassword, documentId);

                    if (result != null)
                    {
                        // Only the first content entry is used. If that entry is null, the result
                        // stays false and no message is set.
                        if (result.ContentRets.Length > 0)
                        {
                            RetrievedContent cont = result.ContentRets[0];
                            if (cont != null)
                            {
                                // FileMode.Create overwrites an existing file at the path.
                                FileStream fileStre = new FileStream(indirizzo, FileMode.Create, FileAccess.Write);
                                // Writes ContentLenght bytes. If that count is larger than the
                                // byte array, Write throws, and the catch below records the
                                // message.
                                fileStre.Write(cont.ContentBytes, 0, (int)cont.ContentLenght);
                                fileStre.Close();
                                fileStre.Dispose();

                                response = true;
                            }
                        }
                        else
                            _lastError = "No Content retrieved.";
                    }
                    else
                        _lastError = "No Content retrieved.";
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Same lookup as GetDocument, but it returns the first content's bytes directly. Every
        /// failure path returns null.
        /// </summary>
        public byte[] GetDocumentBytes(string documentId)
        {
            byte[] bytearray = null;
            _lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(documentId))
            {
                _lastError = "Invalid request.";
                Logger.Error("Invalid Document ID");
                return bytearray;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    RetrievedDocument result = _wsSharpDocumentalAuth.GetDocument(_userName, _userPassword, documentId);

                    if (result != null)
                    {
                        if (result.ContentRets.Length > 0)
                        {
                            RetrievedContent cont = result.ContentRets[0];
                            if (cont != null)
                            {
                                bytearray = cont.ContentBytes;
                            }
                            else
                                _lastError = "No Content retrieved.";
                        }
                        else
                            _lastError = "No Content retrieved.";
                    }
                    else
                        _lastError = "No Content retrieved.";
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return bytearray;
        }

        /// <summary>
        /// Lists the documents the server links to userID and patientCf, using the stored session
        /// credentials. Each document becomes an Allegato. On failure the method still returns a
        /// list: empty, or partly filled if the failure happens halfway through the loop.
        /// </summary>
        public System.Collections.Generic.List<Allegato> GetPatientDocuments(string userID, string patientCf)
        {
            System.Collections.Generic.List<Allegato> retVal = new System.Collections.Generic.List<Allegato>();
            _lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(userID) || string.IsNullOrWhiteSpace(patientCf))
            {
                Logger.Error("Errore nei parametri");
                _lastError = "Utente e CF del paziente devono essere valorizzati";
                return retVal;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    var rdocs = _wsSharpDocumentalAuth.GetDocumentsByPatient(_userName, _userPassword, userID, patientCf);

                    if (rdocs == null)
                        _lastError = "Nessun documento Trovato";
                    else
                    {
                        foreach (RetrievedDocument d in rdocs)
                        {
                            Allegato al = new Allegato();
                            al.Id = d.ID;
                            al.Data = d.CreationDate;
                            // The file name is taken from Contents[0] when there is at least one
                            // entry; otherwise NomeFile is left unset.
                            if (d.Contents != null && d.Contents.Length > 0)
                            {
                                al.NomeFile = d.Contents[0].ContentFileName;
                            }
                            // "note" and "title" are the property names that PutDocumentByte
                            // writes, so notes and titles round-trip. Any other property is
                            // ignored.
                            foreach (Property p in d.Properties)
                            {
                                if (p.Name == "note")
                                {
                                    // A property value of null makes ToString throw, which ends
                                    // the loop; the documents added so far are still returned.
                                    al.Annotazione = p.Value.ToString();
                                }
                                else if (p.Name == "title")
                                {
                                    al.Titolo = p.Value.ToString();
                                }
                            }

                            retVal.Add(al);
                        }
                    }
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return retVal;
        }

        public int GetMaxBufferSize(string t)
        {
            // -1000 is the value returned on any failure, including a missing client.
            int response = -1000;
            _lastError = string.Empty;
            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    // Uses the session credentials, so it needs a prior Set*UserFolder call.
                    // GetUserMaxBufferSize takes explicit credentials instead.
                    response = _wsSharpDocumentalAuth.GetMaxBufferSize(_userName, _userPassword);
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        public int GetUserMaxBufferSize(string user, string pass)
        {
            // Same -1000 failure value as GetMaxBufferSize, but it can run before any user folder
            // call because the credentials come in as arguments.
            int response = -1000;
            _lastError = string.Empty;
            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    response = _wsSharpDocumentalAuth.GetMaxBufferSize(user, pass);
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Metodo per cancellare un documento dal repository
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public bool DeleteDocument(string documentId)
        {
            // A false result from the server is treated as a failure and gets its own message.
            bool response = false;
            _lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(documentId))
            {
                _lastError = "Invalid request.";
                Logger.Error("Invalid Document ID");
                return response;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    response = _wsSharpDocumentalAuth.DeleteDocument(_userName, _userPassword, documentId, true);
                    if (!response)
                        _lastError = "Delete Document has been failed.";
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Uploads a file from disk as a new document, then links it to the current patient folder.
        /// It returns the new document id, or an empty string on any failure. It needs a patient
        /// folder id from SetPatientFolder or GetOrSetPatientFolder.
        /// </summary>
        public string PutDocument(string codice, string rowid, string userid, string indirizzo)
        {
            _lastError = string.Empty;
            string response = string.Empty;
            if (string.IsNullOrWhiteSpace(_documentalPatientPathFolderId) || string.IsNullOrWhiteSpace(indirizzo))
            {
                Logger.Error("Invalid Method's parameters");
                _lastError = "Invalid request.";
                return response;
            }

            // The existence check runs before the try block, so a missing file is reported without
            // logging.
            if (!File.Exists(indirizzo))
            {
                _lastError = "Nessun file trovato al percorso indicato: " + indirizzo;
                return String.Empty;
            }
            string filename = Path.GetFileName(indirizzo);
            try
            {

                if (_wsSharpDocumentalAuth != null)
                {
                    // The whole file is read into memory before the document is built.
                    byte[] fileBytes = FileUtilities.readFile(indirizzo);
                    var document = new Document();
                    // The array has exactly four slots, one for each property set below: iddoc,
                    // ncr, cf and filename. The cf property receives the userid argument.
                    document.Properties = new Property[4];
                    document.RootDocumentID = null;
                    document.ClassName = _workingDocumentalClass;
                    Property prop = new Property();
                    prop.Name = "iddoc";
                    prop.Value = codice;
                    document.Properties[0] = prop;
                    prop = new Property();
                    prop.Name = "ncr";
                    prop.Value = rowid;
                    document.Properties[1] = prop;
                    prop = new Property();
                    prop.Name = "cf";
                    prop.Value = userid;
                    document.Properties[2] = prop;
                    prop = new Property();
                    prop.Name = "filename";
                    prop.Value = filename;
                    document.Properties[3] = prop;

                    Content cont = new Content();
                    cont.ContentBytes = fileBytes;
                    cont.ContentFileName = filename;
                    // The extension and MIME type are both taken from the file name, not from the
                    // file content.
                    cont.ContentExtension = Path.GetExtension(filename);
                    cont.ContentLenght = fileBytes.Length;
                    cont.ContentMimeType = FileUtilities.GetMimeType(filename);
                    document.Contents = new Content[1];
                    document.Contents[0] = cont;

                    // Creation returns the new document id, and the link step below needs that id,
                    // so the two calls must run in this order.
                    response = _wsSharpDocumentalAuth.CreateDocument(_userName,
                        _userPassword, document);

                    if (string.IsNullOrEmpty(response))
                    {
                        _lastError = "No id returned from server.";
                    }
                    else
                    {
                        bool linkedDocument = _wsSharpDocumentalAuth.LinkDocumentToFolder(_userName,
                            _userPassword, response, _documentalPatientPathFolderId);
                        //non può essere rimosso da un'altra parte tramite interfaccia
                        if (!linkedDocument)
                        {
                            _lastError = "Errore collegamento documento al paziente";
                            Logger.Error(_lastError);
                            // The result of the delete is ignored. If it throws, the outer catch
                            // still clears the response.
                            _wsSharpDocumentalAuth.DeleteDocument(_userName, _userPassword, response, true);
                            // libero lo spazio documentale
                            response = string.Empty;
                        }
                    }
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
                // The response is cleared so that an id which was created but never linked is not
                // returned to the caller.
                response = string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
                response = string.Empty;
            }
            return response;
        }

        /// <summary>
        /// Checks the title and the path, reads the file, and passes everything to the
        /// seven-argument PutDocumentByte with nome as the title. The patient folder check happens
        /// inside that call.
        /// </summary>
        public string PutDocumentEx(string codice, string rowid, string userid, string indirizzo, string nome, string nota)
        {
            string response = string.Empty;
            _lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(nome) || string.IsNullOrWhiteSpace(indirizzo))
            {
                Logger.Error("Invalid Method's parameters");
                _lastError = "Invalid request.";
                return response;
            }
            try
            {
                // This check sits inside the try block here, unlike in PutDocument, but a missing
                // file still just returns an empty string.
                if (!File.Exists(indirizzo))
                {
                    _lastError = "Nessun file trovato al percorso indicato: " + indirizzo;
                    return String.Empty;
                }
                string filename = Path.GetFileName(indirizzo);

                byte[] fileBytes = FileUtilities.readFile(indirizzo);
                response = PutDocumentByte(codice, rowid, userid, fileBytes, filename, nome, nota);
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Same create-then-link flow as PutDocument, but from bytes already in memory, with title
        /// and note added as a fifth and sixth property. A null byte array is rejected; an empty
        /// array is accepted.
        /// </summary>
        public string PutDocumentByte(string codice, string rowid, string userid, byte[] bytes, string file_name_with_ext,
         string titolo, string nota)
        {
            string response = string.Empty;
            if (string.IsNullOrWhiteSpace(_documentalPatientPathFolderId) || bytes == null)
            {
                Logger.Error("Invalid Method's parameters");
                _lastError = "Invalid request.";
                return response;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    var document = new Document();
                    // Six slots: the four from PutDocument plus title and note, which
                    // GetPatientDocuments reads back as Titolo and Annotazione.
                    document.Properties = new Property[6];
                    document.RootDocumentID = null;
                    document.ClassName = _workingDocumentalClass;
                    Property prop = new Property();
                    prop.Name = "iddoc";
                    prop.Value = codice;
                    document.Properties[0] = prop;
                    prop = new Property();
                    prop.Name = "ncr";
                    prop.Value = rowid;
                    document.Properties[1] = prop;
                    prop = new Property();
                    prop.Name = "cf";
                    prop.Value = userid;
                    document.Properties[2] = prop;
                    prop = new Property();
                    prop.Name = "filename";
                    prop.Value = file_name_with_ext;
                    document.Properties[3] = prop;
                    prop = new Property();
                    prop.Name = "title";
                    prop.Value = titolo;
                    document.Properties[4] = prop;
                    prop = new Property();
                    prop.Name = "note";
                    prop.Value = nota;
                    document.Properties[5] = prop;

                    Content cont = new Content();
                    cont.ContentBytes = bytes;
                    cont.ContentFileName = file_name_with_ext;
                    cont.ContentExtension = Path.GetExtension(file_name_with_ext);
                    cont.ContentLenght = bytes.Length;
                    cont.ContentMimeType = FileUtilities.GetMimeType(file_name_with_ext);
                    document.Contents = new Content[1];
                    document.Contents[0] = cont;

                    response = _wsSharpDocumentalAuth.CreateDocument(_userName,
                        _userPassword, document);

                    if (string.IsNullOrEmpty(response))
                    {
                        _lastError = "No id returned from server.";
                    }
                    else
                    {
                        // If linking fails, the document is deleted and the empty string returned,
                        // as in PutDocument.
                        bool linkedDocument = _wsSharpDocumentalAuth.LinkDocumentToFolder(_userName,
                            _userPassword, response, _documentalPatientPathFolderId);
                        //non può essere rimosso da un'altra parte tramite interfaccia
                        if (!linkedDocument)
                        {
                            _lastError = "Errore collegamento documento al paziente";
                            Logger.Error(_lastError);
                            _wsSharpDocumentalAuth.DeleteDocument(_userName, _userPassword, response, true);
                            // libero lo spazio documentale
                            response = string.Empty;
                        }
                    }
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
                response = string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
                response = string.Empty;
            }
            return response;
        }

        /// <summary>
        /// Variant that also needs cfTitolare. A single server call creates the document directly
        /// in the patient folder, so there is no separate link step and no delete-on-failure.
        /// </summary>
        public string PutDocumentByte(string codice, string rowid, string userid, byte[] bytes, string file_name_with_ext,
         string titolo, string nota, string cfTitolare, DateTime? creationDate)
        {
            string response = string.Empty;
            if (string.IsNullOrWhiteSpace(_documentalPatientPathFolderId) || bytes == null || string.IsNullOrWhiteSpace(cfTitolare))
            {
                Logger.Error("Invalid Method's parameters");
                _lastError = "Invalid request.";
                return response;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    var document = new Document();
                    // The creation date is set only when one is supplied; otherwise the document's
                    // CreationDate is left unset.
                    if (creationDate.HasValue)
                    {
                        document.CreationDate = creationDate;
                    }
                    document.Properties = new Property[6];
                    document.RootDocumentID = null;
                    document.ClassName = _workingDocumentalClass;
                    Property prop = new Property();
                    prop.Name = "iddoc";
                    prop.Value = codice;
                    document.Properties[0] = prop;
                    prop = new Property();
                    prop.Name = "ncr";
                    prop.Value = rowid;
                    document.Properties[1] = prop;
                    prop = new Property();
                    prop.Name = "cf";
                    prop.Value = userid;
                    document.Properties[2] = prop;
                    prop = new Property();
                    prop.Name = "filename";
                    prop.Value = file_name_with_ext;
                    document.Properties[3] = prop;
                    prop = new Property();
                    prop.Name = "title";
                    prop.Value = titolo;
                    document.Properties[4] = prop;
                    prop = new Property();
                    prop.Name = "note";
                    prop.Value = nota;
                    document.Properties[5] = prop;

                    Content cont = new Content();
                    cont.ContentBytes = bytes;
                    cont.ContentFileName = file_name_with_ext;
                    cont.ContentExtension = Path.GetExtension(file_name_with_ext);
                    cont.ContentLenght = bytes.Length;
                    cont.ContentMimeType = FileUtilities.GetMimeType(file_name_with_ext);
                    document.Contents = new Content[1];
                    document.Contents[0] = cont;

                    // The server receives the owner's fiscal code and the patient folder id
                    // together with the document, and returns the new id.
                    response = _wsSharpDocumentalAuth.CreateDocumentInFolder(_userName,
                        _userPassword, document, cfTitolare, _documentalPatientPathFolderId);

                    if (string.IsNullOrEmpty(response))
                    {
                        _lastError = "No id returned from server.";
                        response = String.Empty;
                    }
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Both outputs are set to zero first, so they have a defined value on every failure path.
        /// It returns true only when the server returns a size result for the current user folder
        /// id.
        /// </summary>
        public bool GetSpaceLeft(out long spazioOccupato, out long spazioComprato)
        {
            bool response = false;
            spazioOccupato = 0;
            spazioComprato = 0;
            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    // Depends on _documentalUserFolderId from an earlier Set*UserFolder call.
                    var result = _wsSharpDocumentalAuth.RequestSize(_userName, _userPassword, _documentalUserFolderId);
                    if (result != null)
                    {
                        spazioOccupato = result.SpazioUsato;
                        spazioComprato = result.SpazioComprato;
                        response = true;
                    }
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Only documentId is checked. newNota is passed as given, so null or empty values go to
        /// the server. _lastError is not cleared on entry.
        /// </summary>
        public bool UpdateNota(string documentId, string newNota)
        {
            bool response = false;
            if (string.IsNullOrWhiteSpace(documentId))
            {
                _lastError = "Invalid request.";
                Logger.Error("Invalid Document ID");
                return response;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    response = _wsSharpDocumentalAuth.UpdateNota(_userName, _userPassword, documentId, newNota);
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Same pattern as UpdateNota, for the title property: only documentId is checked, and
        /// _lastError is not cleared on entry.
        /// </summary>
        public bool UpdateTitolo(string documentId, string newTitolo)
        {
            bool response = false;
            if (string.IsNullOrWhiteSpace(documentId))
            {
                _lastError = "Invalid request.";
                Logger.Error("Invalid Document ID");
                return response;
            }

            try
            {
                if (_wsSharpDocumentalAuth != null)
                {
                    response = _wsSharpDocumentalAuth.UpdateTitolo(_userName, _userPassword, documentId, newTitolo);
                }
                else
                {
                    _lastError = "Servizio Documentale non raggiungibile.";
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                _lastError = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// This static logger is shared by every instance. ConfigureLogger replaces it whenever any
        /// instance runs InitStub and the configuration file exists.
        /// </summary>
        protected static ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Looks for logging.xml in a Config folder under the application base directory. If the
        /// file is missing, the default logger stays in use.
        /// </summary>
        private void ConfigureLogger()
        {
            try
            {
                // For example, a base directory of C:\App\ gives C:\App\Config\logging.xml.
                string logfilename = System.IO.Path.Combine(
                    System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config"),
                    "logging.xml");
                if (File.Exists(logfilename))
                {
                    // Registers the configuration file under the name "SharpDocAuth", and the
                    // logger below is fetched from that same name.
                    LoggerManager.AddToLogger("SharpDocAuth", new FileInfo(logfilename));
                    Logger = LogManager.GetLogger("SharpDocAuth", "ServInt");
                }
            }
            catch { }
        }
    }
}
