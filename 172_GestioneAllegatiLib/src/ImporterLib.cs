/*
 * Wraps a remote, authenticated document web service so that patient attachments can be stored,
 * listed, fetched, edited and deleted under per-user and per-patient folders. InitStub must run
 * first: it builds `_service` only when the cloud feature is enabled for the user, and every later
 * call checks `_service` for null. SetNewUserFolder or SetExistingUserFolder then records the
 * credentials and the user folder id. GetOrSetPatientFolder needs that id and stores the patient
 * folder id that the PutDocumentByte overloads require. Failures are logged, their text is kept in
 * `_errMessage` for GetLastError, and a default value (empty string, false, null or -1000) is
 * returned instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Beans;
using CommonLib.Exceptions;
using DAO;
using DAO.Millewin;
using log4net;
using MilleBridge;
using Millewin;
using Millewin.Bean.HPlus;
using SharpDocumentalAuthClientLib;
using SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService;
using SharpDocumentalAuthClientLib.Utilities;
using System.Net;
using Elvetia.Log;
using Utility;

namespace GestioneAllegatiLib
{
    /// <summary>
    /// One instance carries one session: the service stub, the credentials, the current user and
    /// patient folder ids and the last error. Later calls rely on what earlier calls stored in
    /// these fields.
    /// </summary>
    class ImporterLib
    {
        /// <summary>
        /// Text of the latest failure. Some methods clear it at entry and others do not, so an
        /// older message can survive a later successful call.
        /// </summary>
        private string _errMessage = string.Empty;
        /// <summary>
        /// Base of every user folder path; user folder paths are built as this value, a slash and
        /// the fiscal code.
        /// </summary>
        private readonly string _rootFolderPath = "Millewin";

        private string _clientUrl;
        /// <summary>
        /// Stays null until InitStub finds the cloud enabled; each service-backed method reports
        /// CLOUD_DISABLED when it is still null.
        /// </summary>
        private Service _service;

        /// <summary>
        /// Document class looked up by both user-folder setup methods before any upload.
        /// </summary>
        private const string DEF_WORKING_DOC_CLASS = "CART_IMMAGINI";

        private string _userFolderPath;
        /// <summary>
        /// Id returned by the service for the user folder; GetOrSetPatientFolder refuses to run
        /// while it is blank, and GetSpaceLeft sends it to request the quota.
        /// </summary>
        private string _userFolderId;
        private string _codiceFiscale;
        /// <summary>
        /// Set by GetOrSetPatientFolder; both PutDocumentByte overloads refuse to upload while it
        /// is blank.
        /// </summary>
        private string _patientFolderId;
        private string _codiceFiscalePaziente;

        /// <summary>
        /// Filled by SetNewUserFolder or SetExistingUserFolder and sent with every later service
        /// call. Being public fields, they can also be assigned from outside. Before either is set
        /// they are null.
        /// </summary>
        public string _userName;
        public string _userPassword;

        /// <summary>
        /// Class name as returned by the service, not as requested. It is stamped on each uploaded
        /// document as its ClassName and stays null until SetWorkingDocumentalClass succeeds.
        /// </summary>
        public string _workingDocomentalClass;

        /// <summary>
        /// Message stored whenever a call finds `_service` null.
        /// </summary>
        private const string CLOUD_DISABLED = "Clud non Attivo";

        private string logFilePath = "";
        /// <summary>
        /// Static, so when InitLog replaces it, the new logger is used by every instance.
        /// </summary>
        protected static ILog Logger = LogManager.GetLogger(typeof(ImporterLib));

        /// <summary>
        /// Returns the message from the most recent failure. It is an empty string until a failure
        /// occurs, or after a method that clears it on entry.
        /// </summary>
        public string GetLastError(string errore)
        {
            return this._errMessage;
        }


        /// <summary>
        /// Returns null when the first flag is false. Otherwise it builds a proxy for the given
        /// address that bypasses local addresses. InitStub calls it only when proxy use is on, so
        /// on that path a proxy is always built.
        /// </summary>
        private WebProxy GetProxy(bool proxydisabled, string proxyserver, string proxyusername, string proxypassword)
        {
            WebProxy proxy = null;
            if (proxydisabled == true)
            {
                string proxyurl = proxyserver;
                string proxy_password = proxypassword;
                string proxy_username = proxyusername;
                proxy = new WebProxy(proxyurl, true);
                // Explicit credentials are used only when both username and password are
                // non-empty; a username with a blank password falls back to the process's default
                // credentials.
                if (!string.IsNullOrEmpty(proxy_username) && !string.IsNullOrEmpty(proxy_password))
                {
                    proxy.Credentials = new NetworkCredential(proxy_username, proxy_password);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
            }
            return proxy;
        }

        /// <summary>
        /// Must run before any other service call. It sets up logging, reads the cloud settings,
        /// and builds the stub only if the database says the cloud is enabled for this user. When
        /// the cloud is disabled, only the error text is set and `_service` is left as it was,
        /// which is null on a new instance.
        /// </summary>
        public void InitStub(bool proxyenabled, string proxyserver, string proxyusername, string proxypassword, string userid)
        {
            InitLog();
            var cloudFile = string.Empty;
            var user = string.Empty;
            bool iscloud = false;

            // The out values are read before the enable check but used only to build the base URL
            // when the cloud is enabled.
            CloudUtility.ReadCloudProperties(out cloudFile, out user, out iscloud);

            if (IsCloudEnabled(userid))
            {
                var baseUrl = CloudUtility.GetCloudUrl(iscloud, cloudFile,user);

                // The fixed service path is appended as plain text, so a base URL ending in a
                // slash would produce a doubled slash.
                _clientUrl = baseUrl + "/sharpDoc/Services/Web/AuthenticatedWebService.asmx";
                // Without a proxy, a null proxy is passed and the stub uses its default connection
                // settings.
                if (proxyenabled == true)
                {
                    WebProxy proxy = GetProxy(proxyenabled, proxyserver, proxyusername, proxypassword);
                    _service = new Service(_clientUrl, proxy);
                }
                else
                {
                    _service = new Service(_clientUrl, null);
                }
            }
            else
            {
                _errMessage = CLOUD_DISABLED;
            }
        }


        /// <summary>
        /// Combines the global flag from the cloud settings with the per-user check in the
        /// database. The storage is opened from the configured connection and disposed by the using
        /// block once the answer is read.
        /// </summary>
        private bool IsCloudEnabled(string userid)
        {
            using (var storage = new MilleDbStorage(GenericUtils.GetParamsFromDnsName(GenericUtils.MilleDbCnnString())))
            {
                var isEnabled = CloudUtility.ReadCloudEnabled();
                return storage.IsCloudEnabled(userid, isEnabled);
            }
        }



        /// <summary>
        /// Clears the last error and asks the service whether the credentials and fiscal code
        /// identify an enabled user. If any input is blank, it returns false at once and leaves no
        /// message. A service exception is logged, its message is kept, and the method returns
        /// false.
        /// </summary>
        public bool IsMedicoAbilitato(string userName, string userPassword, string codiceFiscale)
        {
            bool isAbilitato = false;
            this._errMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(userName) ||
                string.IsNullOrWhiteSpace(userPassword) ||
                string.IsNullOrWhiteSpace(codiceFiscale))
            {
                return false;
            }
            try
            {
                isAbilitato = this._service.ValidateExternalUser(userName, userPassword, codiceFiscale);
            }
            catch (System.Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return isAbilitato;
        }


        /// <summary>
        /// Builds the same folder path as SetExistingUserFolder and asks the service whether it
        /// exists. It returns false with no message when `_service` is null, and it does not clear
        /// an older error.
        /// </summary>
        public bool checkUserFolder(string userName, string userPassword, string codiceFiscale)
        {
            bool isAbilitato = false;
            string result = string.Empty;
            try
            {
                string folderpath = this._rootFolderPath + "/" + codiceFiscale;
                if (this._service != null)
                {
                    isAbilitato = this._service.CheckIfFolderExistsByPath(userName, userPassword, folderpath);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                this._errMessage = ex.Message;
            }
            return isAbilitato;
        }

        /// <summary>
        /// Looks for the logging configuration under the LogCfg folder of the application base
        /// directory. If the file is found, it registers a named log4net repository from it and
        /// switches the static Logger to that repository. Otherwise the default logger stays. Any
        /// exception is swallowed, so logging setup can never stop InitStub.
        /// </summary>
        private void InitLog()
        {
            try
            {
                var loggerFileName =
                    Path.Combine(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LogCfg"),
                        "GestioneAllegati.log.xml");

                if (File.Exists(loggerFileName))
                {
                    LoggerManager.AddToLogger("SharpDocCom", new FileInfo(loggerFileName));
                    Logger = LogManager.GetLogger("SharpDocCom", "SharpDocCom");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the credentials first, because the document-class lookup below sends them. It
        /// then asks the service to create the user's metadata and keeps the returned id as the
        /// user folder id. A failed class lookup leaves its message in `_errMessage`, but creation
        /// still goes ahead.
        /// </summary>
        public string SetNewUserFolder(string userName, string userPassword, string codiceFiscale)
        {
            _userName = userName;
            _userPassword = userPassword;
            string result = string.Empty;
            try
            {
                this.SetWorkingDocumentalClass(DEF_WORKING_DOC_CLASS);
                // The path is recorded even when `_service` is null, but the id and fiscal code
                // are set only after the service call returns.
                this._userFolderPath = this._rootFolderPath + "/" + codiceFiscale;
                if (this._service != null)
                {
                    // Whatever the service returns becomes `_userFolderId`, which
                    // GetOrSetPatientFolder then treats as present or missing according to whether
                    // it is blank.
                    result = this._service.CreateUserMetadata(_userName, _userPassword, codiceFiscale);
                    this._userFolderId = result;
                    this._codiceFiscale = codiceFiscale;
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Same sequence as SetNewUserFolder, but it looks up an existing folder by path instead of
        /// creating one. For example, fiscal code "ABC" is looked up at `_rootFolderPath` + "/ABC",
        /// and the returned id becomes the user folder id.
        /// </summary>
        public string SetExistingUserFolder(string userName, string userPassword, string codiceFiscale)
        {
            _userName = userName;
            _userPassword = userPassword;
            string result = string.Empty;
            try
            {
                this.SetWorkingDocumentalClass(DEF_WORKING_DOC_CLASS);
                this._userFolderPath = this._rootFolderPath + "/" + codiceFiscale;
                if (this._service != null)
                {
                    result = this._service.GetFolderByPath(_userName, _userPassword, this._userFolderPath);
                    this._userFolderId = result;
                    this._codiceFiscale = codiceFiscale;
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Asks the service for the class type by name using the stored credentials. A non-null
        /// result stores the server's ClassName and returns true. A null result returns false
        /// without setting a message, and exceptions return false with their message kept.
        /// </summary>
        public bool SetWorkingDocumentalClass(string documentalClassName)
        {
            ReferenceToAuthenticatedService.RetrievedClassType retClassType = null;
            try
            {
                if (this._service != null)
                {
                    retClassType = this._service.GetClassTypeByName(_userName, _userPassword, documentalClassName);
                    if (retClassType != null)
                    {
                        this._workingDocomentalClass = retClassType.ClassName;
                        return true;
                    }
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return false;
        }
        /// <summary>
        /// Needs a non-blank fiscal code and a user folder id from one of the user-folder setup
        /// methods; otherwise it sets a message and returns an empty string. The service gets or
        /// creates the patient folder under the user folder. The returned id and the fiscal code
        /// are kept for later uploads.
        /// </summary>
        public string GetOrSetPatientFolder(string codiceFiscale)
        {
            string result = string.Empty;
            
            if ( string.IsNullOrWhiteSpace(codiceFiscale))
            {
                Logger.Error("Codice fiscale assente");
                this._errMessage = "Codice fiscale assente";
                return result;
            }
            if (string.IsNullOrWhiteSpace(this._userFolderId))
            {
                Logger.Error("user folder non presente");
                this._errMessage = "user folder non presente";
                return result;
            }

            try
            {
                if (this._service != null)
                {
                    result = this._service.GetOrSetPatientFolder(_userName, _userPassword, codiceFiscale, this._userFolderId);
                    this._patientFolderId = result;
                    this._codiceFiscalePaziente = codiceFiscale;
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Clears the last error and fetches the document with the stored credentials. It returns
        /// the bytes of its first content entry. A null document, an empty content list and a null
        /// first entry each leave a message and return null.
        /// </summary>
        public byte[] GetDocumentBytes(string documentId)
        {
            byte[] doc_bytes = null;
            _errMessage = string.Empty;
            if (string.IsNullOrWhiteSpace(documentId))
            {
                _errMessage = "Wrong document id";
                Logger.Error("Wrong document id");
                return doc_bytes;
            }
            try
            {
                if (this._service != null)
                {
                    ReferenceToAuthenticatedService.RetrievedDocument document =
                        this._service.GetDocument(_userName, _userPassword, documentId);

                    if (document != null)
                    {
                        // Only the first content entry is read; any further entries are ignored.
                        if (document.ContentRets.Length != 0)
                        {
                            ReferenceToAuthenticatedService.RetrievedContent ret_content =
                                document.ContentRets[0];

                            if (ret_content != null)
                            {
                                doc_bytes = ret_content.ContentBytes;
                            }
                            else
                            {
                                _errMessage = "Unable to get document content.";
                            }
                        }
                        else
                        {
                            _errMessage = "Unable to get document content.";
                        }
                    }
                    else
                    {
                        _errMessage = "Unable to get document.";
                    }
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage= ex.Message;
            }
            return doc_bytes;
        }

        /// <summary>
        /// Clears the last error, then asks the service for the patient's documents and maps each
        /// one to an Allegato. The caller gets an empty list when the parameters are blank,
        /// `_service` is null or the call throws. If an exception is raised partway through the
        /// loop, the documents mapped so far are still returned.
        /// </summary>
        public List<Allegato> GetPatientDocuments(string userID, string patientCf)
        {
            List<Allegato> lista_allegati = new List<Allegato>();
            _errMessage = string.Empty;
            
            if (string.IsNullOrWhiteSpace(userID) ||
                string.IsNullOrWhiteSpace(patientCf))
            {
                Logger.Error("Missing parameters for getting patient document");
                _errMessage = "Missing parameters for getting patient document";
                return lista_allegati;
            }
            try
            {
                if (this._service != null)
                {
                    List<ReferenceToAuthenticatedService.RetrievedDocument> retDocs = this._service.GetDocumentsByPatient(_userName, _userPassword, userID, patientCf);

                    if (lista_allegati == null)
                    {
                        _errMessage = "Unable to get document list";
                    }
                    else
                    {
                        foreach (ReferenceToAuthenticatedService.RetrievedDocument retDoc in retDocs)
                        {
                            Beans.Allegato allegato = new Beans.Allegato();
                            allegato.Id = retDoc.ID;
                            allegato.Data = retDoc.CreationDate;
                            // The file name comes from the first content entry only, and stays
                            // unset when a document has no contents.
                            if (retDoc.Contents != null && retDoc.Contents.Length != 0)
                                allegato.NomeFile = retDoc.Contents[0].ContentFileName;


                            // Names are compared exactly, case included; they match the property
                            // names PutDocumentByte writes for the title and the note. Other
                            // properties are ignored, and if a name repeats, the last value wins.
                            foreach (ReferenceToAuthenticatedService.Property property in retDoc.Properties)
                            {
                                if (property.Name == "nota")
                                {
                                    allegato.Annotazione = property.Value.ToString();
                                }
                                else if (property.Name == "nome")
                                {
                                    allegato.Titolo = property.Value.ToString();
                                }
                            }
                            lista_allegati.Add(allegato);
                        }
                    }
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
                
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }

            return lista_allegati;
        }

        /// <summary>
        /// Uses the credentials passed in, not the stored ones. The value -1000 is returned
        /// whenever the size could not be obtained, so callers can tell it apart from a real size.
        /// </summary>
        public int GetUserMaxBufferSize(string user, string pass)
        {
            int retValue = -1000;
            this._errMessage = string.Empty;
            try
            {
                if (this._service != null)
                {
                    retValue = this._service.GetMaxBufferSize(user, pass);
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return retValue;
        }

        /// <summary>
        /// Clears the last error, rejects a blank id, and asks the service to delete the document
        /// with the stored credentials. A false answer from the service sets a message.
        /// </summary>
        public bool DeleteDocument(string documentId)
        {
            bool result = false;
            this._errMessage = string.Empty;


            if (string.IsNullOrWhiteSpace(documentId))
            {
                this._errMessage = "Null document id";
                Logger.Error("Null document id ");
                return result;
            }

            try
            {
                if (this._service != null)
                {
                    result = this._service.DeleteDocument(_userName, _userPassword, documentId, true);
                    if (!result)
                    {
                        _errMessage = "Cancellazione del documento fallita";
                        return result;
                    }
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Uploads in two steps: it creates the document, then links it to the current patient
        /// folder. If the link step returns false, it deletes the new document and returns an empty
        /// string, so no document is left outside the patient folder. A non-empty return is the id
        /// of a created and linked document.
        /// </summary>
        public string  PutDocumentByte(string codice,
                                        string rowid,
                                         string userid,
                                         byte[] bytes,
                                         string file_name_with_ext,
                                         string titolo,
                                         string nota)
        {
            string retDocID = string.Empty;
           
           
            // The patient folder id must come from GetOrSetPatientFolder. Only a null byte array
            // is rejected; an empty array, and null text fields, pass through.
            if (string.IsNullOrWhiteSpace(this._patientFolderId) ||
                bytes == null)
            {
                Logger.Error("Missing parameters for putting document");
                _errMessage = "Missing parameters for putting document";
                return retDocID;
            }

            try
            {
                if (this._service != null)
                {
                    ReferenceToAuthenticatedService.Document d = new ReferenceToAuthenticatedService.Document();
                    // The array size must match the six properties assigned below; adding a
                    // property without growing it throws IndexOutOfRangeException, which ends up
                    // as the stored error.
                    d.Properties = new ReferenceToAuthenticatedService.Property[6];
                    d.RootDocumentID = null;
                    d.ClassName = this._workingDocomentalClass;


                    ReferenceToAuthenticatedService.Property p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "codice";
                    p.Value = codice;
                    d.Properties[0] = p;


                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "rowid";
                    p.Value = rowid;
                    d.Properties[1] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "userid";
                    p.Value = userid;
                    d.Properties[2] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "indirizzo";
                    p.Value = file_name_with_ext;
                    d.Properties[3] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "nome";
                    p.Value = titolo;
                    d.Properties[4] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "nota";
                    p.Value = nota;
                    d.Properties[5] = p;

                    ReferenceToAuthenticatedService.Content content = new Content();
                    content.ContentBytes = bytes;
                    content.ContentFileName = file_name_with_ext;
                    // Path.GetExtension keeps the leading dot, e.g. "referto.pdf" gives ".pdf". A
                    // name without an extension gives an empty string.
                    content.ContentExtension = Path.GetExtension(file_name_with_ext);
                    // This overload records the length as an int (Length), while the other uses
                    // LongLength.
                    content.ContentLenght = bytes.Length;
                    content.ContentMimeType = FileUtilities.GetMimeType(file_name_with_ext);

                    d.Contents = new ReferenceToAuthenticatedService.Content[1];
                    d.Contents[0] = content;

                    retDocID = this._service.CreateDocument(_userName, _userPassword, d);
                    if (string.IsNullOrEmpty(retDocID))
                    {
                        _errMessage = "Upload del documento fallito.";
                        return retDocID;
                    }


                    // The link step is separate here because CreateDocument does not take a
                    // folder.
                    bool result = this._service.LinkDocumentToFolder(_userName, _userPassword, retDocID, this._patientFolderId);

                    if (!result)
                    {
                        this._errMessage = "Fallito il link del documento alla cartella virtuale del paziente. Operazione annullata";
                        Logger.Error(_errMessage);
                        // The result of this deletion is not checked; the method reports failure
                        // either way by clearing the id.
                        this._service.DeleteDocument(_userName, _userPassword, retDocID, true);
                        retDocID = string.Empty;
                    }
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return retDocID;
        }


        /// <summary>
        /// Same document layout as the first overload, but it also requires the owner's fiscal code
        /// and can set a creation date. A single CreateDocumentInFolder call both creates the
        /// document and places it in the patient folder, so there is no separate link step and no
        /// rollback delete.
        /// </summary>
        public string PutDocumentByte(string codice,
                                          string rowid,
                                          string userid,
                                          byte[] bytes,
                                          string file_name_with_ext,
                                          string titolo,
                                          string nota,
                                          string cfTitolare,
                                          DateTime? creationDate)
        {
          
            string retDocID = string.Empty;
           
          
            if (string.IsNullOrWhiteSpace(this._patientFolderId) ||
                bytes == null || string.IsNullOrWhiteSpace(cfTitolare))
            {
                Logger.Error("Missing parameters for putting document");
                _errMessage = "Missing parameters for putting document";
                return retDocID;
            }

            try
            {
                if (_service != null)
                {
                    ReferenceToAuthenticatedService.Document d = new ReferenceToAuthenticatedService.Document();
                    // The creation date is sent only when the caller supplies one; otherwise the
                    // field is left unset on the document.
                    if (creationDate.HasValue)
                    {
                        d.CreationDate = creationDate;
                    }
                    d.Properties = new ReferenceToAuthenticatedService.Property[6];
                    d.RootDocumentID = null;
                    d.ClassName = this._workingDocomentalClass;

                    ReferenceToAuthenticatedService.Property p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "codice";
                    p.Value = codice;
                    d.Properties[0] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "rowid";
                    p.Value = rowid;
                    d.Properties[1] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "userid";
                    p.Value = userid;
                    d.Properties[2] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "indirizzo";
                    p.Value = file_name_with_ext;
                    d.Properties[3] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "nome";
                    p.Value = titolo;
                    d.Properties[4] = p;

                    p = new ReferenceToAuthenticatedService.Property();
                    p.Name = "nota";
                    p.Value = nota;
                    d.Properties[5] = p;

                    ReferenceToAuthenticatedService.Content content = new Content();
                    content.ContentBytes = bytes;
                    content.ContentFileName = file_name_with_ext;
                    content.ContentExtension = Path.GetExtension(file_name_with_ext);
                    // LongLength keeps the length correct even for arrays whose size would not fit
                    // an int.
                    content.ContentLenght = bytes.LongLength;
                    content.ContentMimeType = FileUtilities.GetMimeType(file_name_with_ext);

                    d.Contents = new ReferenceToAuthenticatedService.Content[1];
                    d.Contents[0] = content;

                    retDocID = this._service.CreateDocumentInFolder(_userName, _userPassword, d, cfTitolare, this._patientFolderId);
                    if (string.IsNullOrEmpty(retDocID))
                    {
                        _errMessage = "Upload del documento fallito.";
                        // This also turns a null id from the service into an empty string, so
                        // callers only need to test for empty.
                        retDocID = string.Empty;
                    }
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return retDocID;
        }


        /// <summary>
        /// Zeroes both outputs first, so on any failure the caller sees 0 used and 0 bought. The
        /// quota is requested for the current user folder. The method returns true only when the
        /// service returns a quota object, and it does not clear an older error.
        /// </summary>
        public bool GetSpaceLeft(out long spazioOccupato, out long spazioComprato)
        {
            bool result = false;
            spazioOccupato = 0L;
            spazioComprato = 0L;
            ReferenceToAuthenticatedService.UserQuota userQuota=null;

            try
            {
                if (this._service != null)
                {
                    userQuota = this._service.RequestSize(_userName, _userPassword, this._userFolderId);
                    if (userQuota != null)
                    {
                        spazioOccupato = userQuota.SpazioUsato;
                        spazioComprato = userQuota.SpazioComprato;
                        result = true;
                    }
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Rejects a blank document id and sends the new note with the stored credentials. The note
        /// itself is not checked, so null or empty is passed to the service unchanged. The
        /// service's boolean is returned as is.
        /// </summary>
        public bool UpdateNota(string documentId, string newNota)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(documentId))
            {
                _errMessage = "Wrong document id";
                Logger.Error("Wrong document id");
                return result;
            }

            try
            {
                if (this._service != null)
                {
                    result = this._service.UpdateNota(_userName, _userPassword, documentId, newNota);
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Works like UpdateNota but for the title. Only the document id is checked, and the
        /// returned boolean is the service's answer.
        /// </summary>
        public bool UpdateTitolo(string documentId, string newTitolo)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(documentId))
            {
                _errMessage = "Wrong document id";
                Logger.Error("Wrong document id");
                return result;
            }

            try
            {
                if (this._service != null)
                {
                    result = this._service.UpdateTitolo(_userName, _userPassword, documentId, newTitolo);
                }
                else
                {
                    this._errMessage = CLOUD_DISABLED;
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                this._errMessage = ex.Message;
            }
            return result;
        }
    }
}
