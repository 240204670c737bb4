/*
 * Exposes each remote operation of the authenticated document service as a method that takes a
 * username and password, builds a new authenticated client through GetAuthenticatedClient, and
 * forwards the remaining arguments. Nearly every method logs a SoapException and rethrows it as a
 * DocumentalException converted by ExceptionsManager; LinkDocumentToFolder instead logs it and
 * returns false. The DocumentalException raised for empty credentials is not a SoapException, so
 * it passes through these handlers unchanged. CreateDocument adds a check against the server's
 * buffer limit before uploading. Both constructors set up the shared static logger first.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using log4net;
using Elvetia.Log;
using CommonLib;
using System.Net;
using System.IO;
using CommonLib.Exceptions;
using System.Collections.Generic;
using SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService;
using UserQuota = SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.UserQuota;


namespace SharpDocumentalAuthClientLib
{
    public class Service:BaseService
    {

        /// <summary>
        /// Leaves the endpoint unset, so clients built by this instance get a null Url, and no
        /// proxy is assigned either.
        /// </summary>
        public Service():base()
        {
            init_logger();
            _Configuration = null;
        }

        /// <summary>
        /// configuration is the service URL given to every client. prox may be null, in which case
        /// no proxy is set on the clients.
        /// </summary>
        public Service(string configuration, WebProxy prox) : base(configuration)
        {
            init_logger();
            _proxy = prox;
        }

        /// <summary>
        /// Assigns the static Logger, so each new Service replaces the logger that all instances
        /// share.
        /// </summary>
        private void init_logger()
        {
            // With no log4net configuration loaded, a plain logger named after this type is used
            // and no config file is read.
            if (!log4net.LogManager.GetRepository().Configured)
            {
                Logger = log4net.LogManager.GetLogger(typeof(Service));
            }
            else
            {
                // The log config path is BaseDirectory, then the configuration folder, then the
                // log file name. If that file is missing on a configured repository, Logger keeps
                // whatever an earlier instance set, or a plain logger named after this type if none.
                String FilePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CommonLib.StringConstants.CONFIGURATION_FOLDER), CommonLib.StringConstants.LOG_CONFIGURATION_FILE);
                if (File.Exists(FilePath))
                {
                    LoggerManager.AddToLogger(CommonLib.StringConstants.LOG_APPENDER_NAME, new FileInfo(FilePath));
                    // Fetches the logger by repository name and logger name rather than by type,
                    // unlike the other two branches.
                    Logger = log4net.LogManager.GetLogger(CommonLib.StringConstants.DOCUMENTAL_SERVICE_LOGGER_NAME, CommonLib.StringConstants.SharpDocumentalAuthClientLib_LOG_NAME);

                }
                else if (Logger == null)
                {
                    Logger = log4net.LogManager.GetLogger(typeof(Service));
                }
            }
        }

        /// <summary>
        /// Returns the server's result string, or null without uploading anything when the size
        /// check below rejects the document.
        /// </summary>
        public string CreateDocument(string user, string pass, Document document)
        {
            // The client is created before any check, so empty credentials throw even for a
            // document that the size check would reject.
            ReferenceToAuthenticatedService.AuthenticatedWebService auth_ws = GetAuthenticatedClient(user, pass);
                int maxBufferSize = 0;

                // A null document, or one with null or empty Contents, skips the size check and
                // goes straight to the server.
                if (document != null && document.Contents != null && document.Contents.Length > 0)
                {

                    int size = 0;
                    // Sums the byte lengths of all contents and skips entries whose bytes are
                    // null; for example, parts of 3 and 5 bytes plus a null part give 8.
                    foreach (Content c in document.Contents)
                        if (c.ContentBytes != null)
                            size += c.ContentBytes.Length;
                    // The server limit is fetched only when there is something to upload; if every
                    // part's bytes are null or zero-length, the method returns null without
                    // calling the server.
                    if (size > 0)
                        try
                        {
                            maxBufferSize = auth_ws.GetMaxBufferSize();
                        }
                        catch (SoapException se)
                        {
                            // Logs the Service instance as the message object together with the
                            // fault, then converts the fault.
                            Logger.Error(this, se);
                            throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
                        }

                    else
                        return null;                    
                    // Equal sizes pass: with a limit of 8 the 8-byte example uploads, and with a
                    // limit of 6 it is logged and dropped.
                    if (maxBufferSize < size)
                    {
                        Logger.Error("Document size exceeds maximum size provided by the server for uploaded files, document will not be stored");

                        return null;
                    }
                }
                try
                {
                    return auth_ws.CreateDocument(document);
                }
                catch (SoapException se)
                {
                    Logger.Error(this, se);
                    throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
                }
            
        }
        /// <summary>
        /// Returns the server's upload limit, the same value CreateDocument compares against, using
        /// its own newly built client.
        /// </summary>
        public int GetMaxBufferSize(string user, string pass)
        {            
                try
                {
                    return this.GetAuthenticatedClient(user, pass).GetMaxBufferSize();

                }
                catch (SoapException se)
                {
                    Logger.Error(this, se);
                    throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
                }
        }

        public bool DeleteDocument(string user, string pass, string docID, bool deleteAllVersions)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).DeleteDocument(docID, deleteAllVersions);

            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }

        }

        public RetrievedDocument GetDocument(String user, String pass, String docId)
        {
            try
            {
                // Exceptions other than SoapException, such as transport failures, are not caught
                // here and reach the caller unconverted.
                return this.GetAuthenticatedClient(user, pass).GetDocument(docId);

            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

        public List<RetrievedDocument> GetDocumentsByPatient(String user, String pass, String userID, String patientId)
        {
            try
            {
                // A null array from the service becomes an empty list, so the caller gets a list
                // whenever no exception is thrown.
                RetrievedDocument[] res = this.GetAuthenticatedClient(user, pass).GetDocumentsByPatient(userID, patientId);
                if (res != null)
                    return new List<RetrievedDocument>(res);
                else return new List<RetrievedDocument>();
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }

        }


        /// <summary>
        /// Unlike the other wrappers, this one logs a SoapException and returns false, so to
        /// callers a service fault looks the same as a false reply.
        /// </summary>
        public bool LinkDocumentToFolder(string user, string pass, string docId, string folderId)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).LinkDocumentToFolder(docId, folderId);

            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                return false;
            }

        }

        public String GetFolderByPath(String user, String pass, String path)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).GetFolderByPath(path);

            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }

        }

        public bool CheckIfFolderExistsByPath(String user, String pass, String path)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).CheckIfFolderExistsByPath(path);

            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }

        }

        public String CreateFolder(string user, string pass, string parentFolderID, string folderName)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).CreateFolder(parentFolderID, folderName);

            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }

        }

        public RetrievedClassType GetClassTypeByName(string user, string pass, String className)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).GetClassTypeByName(className);

            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }


        }

        /// <summary>
        /// Asks for the quota without a folder; the overload below passes a folder id to
        /// RequestUserSize instead.
        /// </summary>
        public UserQuota RequestSize(string user, string pass)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).RequestSize();
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

        /// <summary>
        /// Forwards to RequestUserSize, which is a different remote operation from the one the
        /// folderless overload calls.
        /// </summary>
        public UserQuota RequestSize(string user, string pass, string folderId)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).RequestUserSize(folderId);
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

        /// <summary>
        /// The document, cfTitolare and folder id go to the server unchanged, with no size check
        /// like the one in CreateDocument.
        /// </summary>
        public string CreateDocumentInFolder(string user, string pass, Document doc,string cfTitolare,string _patientFolderId)
        {
            try
            {
                return this.GetAuthenticatedClient(user, pass).CreateDocumentInFolder(doc, cfTitolare, _patientFolderId);
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

        public bool ValidateExternalUser(string user, string pass, string cfMedico)
        {
            try
            {

                // Always passes true as the second argument of the remote call; only cfMedico
                // varies.
                return this.GetAuthenticatedClient(user, pass).ValidateExternalUser(cfMedico, true);
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

        public string CreateUserMetadata(string user, string pass, string userCf)
        {
            try
            {

                return this.GetAuthenticatedClient(user, pass).CreateUserMetadata(userCf);
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

        public string GetOrSetPatientFolder(string user, string pass, string cfPatient, string userFolderId)
        {
            try
            {

                // The public name differs from the remote one: this forwards to
                // CheckOrCreatePatientFolder with the patient code and the user folder id.
                return this.GetAuthenticatedClient(user, pass).CheckOrCreatePatientFolder(cfPatient, userFolderId);
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

        public bool UpdateNota(string user, string pass, String documentId, String newNota)
        {
            try
            {
                // Updates one document property through the generic remote setter, with the
                // property key fixed to NOTA_DOCUMENTO.
                return this.GetAuthenticatedClient(user, pass).UpdatePropertyOfDocument(documentId, "NOTA_DOCUMENTO", newNota);
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

        public bool UpdateTitolo(string user, string pass, String documentId, String nome)
        {
            try
            {
                // Uses the same generic setter as UpdateNota with the key fixed to NOME_DOCUMENTO,
                // and returns the server's boolean result.
                return this.GetAuthenticatedClient(user, pass).UpdatePropertyOfDocument(documentId, "NOME_DOCUMENTO", nome);
            }
            catch (SoapException se)
            {
                Logger.Error(this, se);
                throw ExceptionsManager.convertSoapExceptionToDocumentalException(se);
            }
        }

    }
}
