/*
 * Wraps a remote document-storage service for locations where cloud use is enabled. Connect builds
 * the Service client with an optional proxy, and later calls go through it. The calls keep shared
 * state: CreateUserFolder or GetFolder stores the credentials in UserName and Password, resolves
 * DocumentClassName and records userFolderId. GetOrCreatePatientFolder needs userFolderId and sets
 * patientFolderId, which both upload methods require. Apart from Connect, the public methods that
 * reach the service catch exceptions, log them and put a message in lastError, then return an
 * empty string, null, false, an empty list or a sentinel number instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;

using Elvetia.Log;
using SharpDocumentalAuthClientLib;
using CommonLib;
using CommonLib.Exceptions;

using DAO.Millewin;
using Utility;

using MilleBridge;
using Selnora.Enum;
using Selnora.Utils;
using Selnora.MillePrinter;
using Elvetia.Utility;
using DAO;

using log4net.Plugin;
using log4net;

namespace DocumentalClient
{
    /// <summary>
    /// Each instance holds mutable per-session state (client, credentials, folder ids, last error)
    /// that successive calls read and overwrite without any locking, so one instance serves one
    /// sequence of calls.
    /// </summary>
    internal class DocumentalGateway
    {
        /// <summary>
        /// Static, so it is shared by all instances. The static constructor sets it to a type-based
        /// logger, and InitializeLogger may replace it with a named logger on any Connect.
        /// </summary>
        protected static ILog Logger;
        /// <summary>
        /// Message of the most recent failure. ValidateExternalUser, GetDocumentContent,
        /// ListDocuments, GetMaxBufferSize and DeleteDocument reset it on entry; the other methods
        /// only assign it on failure, so an earlier message can still be there after a later call
        /// succeeds.
        /// </summary>
        private string lastError = string.Empty;

        private string serviceUrl;
        /// <summary>
        /// Stays null until Connect runs for a cloud-enabled location; most methods test it and
        /// record an error instead of calling through.
        /// </summary>
        private Service service;
        /// <summary>
        /// Built as basePath, a separator and the external id by CreateUserFolder and GetFolder;
        /// GetFolder passes it to the service as the lookup path.
        /// </summary>
        private string folderPath;
        /// <summary>
        /// Folder id returned by CreateUserFolder or GetFolder. GetOrCreatePatientFolder refuses to
        /// run while it is blank, and GetStorageQuota sends it as-is, null included.
        /// </summary>
        private string userFolderId;
        private string userExternalId;
        /// <summary>
        /// Set by GetOrCreatePatientFolder; both upload methods return early while it is blank, so
        /// that call must come first.
        /// </summary>
        private string patientFolderId;
        private string patientId;
        /// <summary>
        /// Resolved once when the instance is built and used as the root of every folder path built
        /// here.
        /// </summary>
        private readonly string basePath = StringResolver.Resolve(~-1112624877 ^ 1112621630);
        /// <summary>
        /// Set by CreateUserFolder and GetFolder and sent with most service calls.
        /// ValidateExternalUser, FolderExists and GetMaxBufferSize use their own parameters instead
        /// and leave these fields unchanged.
        /// </summary>
        public string UserName;
        public string Password;
        /// <summary>
        /// Set by LoadClassType only on a successful lookup; a failed lookup leaves the previous
        /// value, which the upload methods then put on new documents.
        /// </summary>
        public string DocumentClassName;
        private string siteId = "";

        /// <summary>
        /// Returns whatever lastError holds at the moment, which is empty when the last method that
        /// resets it succeeded.
        /// </summary>
        public string GetLastError(string context)
        {
            return lastError;
        }

        /// <summary>
        /// Returns null when the proxy is disabled. Otherwise local addresses bypass the proxy
        /// (second constructor argument). Explicit credentials are set only when both user and
        /// password are non-empty; user "x" with an empty password falls back to the process's
        /// default credentials.
        /// </summary>
        private WebProxy CreateProxy(bool p_proxyEnabled, string p_proxyAddress, string p_proxyUser, string p_proxyPwd)
        {

            WebProxy proxy = null;
            if (p_proxyEnabled)
            {
                proxy = new WebProxy(p_proxyAddress, true);

                if (!String.IsNullOrEmpty(p_proxyUser) && !String.IsNullOrEmpty(p_proxyPwd))
                {
                    proxy.Credentials = new NetworkCredential(p_proxyUser, p_proxyPwd);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
            }

            return proxy;
        }

        /// <summary>
        /// Not wrapped in try/catch, so failures while reading cloud properties or querying the
        /// database propagate to the caller. When the location is not cloud-enabled, service keeps
        /// its earlier value (null on a first call) and only lastError is set.
        /// </summary>
        public void Connect(bool useProxy, string proxyAddress, string proxyUser, string proxyPassword, string location)
        {

            // Runs on every Connect, so a log configuration file that appears later is picked up
            // on the next connection.
            InitializeLogger();

            string cloudUrl = "";
            String cloudUser = "";
            bool cloudCredentials = false;

            // Fills the three locals by reference; their values only matter when the location
            // check below passes.
            DAO.Millewin.CloudUtility.ReadCloudProperties(ref cloudUrl, ref cloudUser, ref cloudCredentials);

            if (IsCloudEnabled(location) == true)
            {
                string sharpDocAuthUrl = DAO.Millewin.CloudUtility.GetCloudUrl(cloudCredentials, cloudUrl, cloudUser);
                // The service endpoint is the resolved cloud base address with a fixed suffix
                // appended.
                serviceUrl = sharpDocAuthUrl + StringResolver.Resolve(-307682443 ^ -307677381);

                if (useProxy)
                {
                    // useProxy is already true here, so CreateProxy always builds a proxy on this
                    // branch.
                    var m_Proxy = CreateProxy(useProxy, proxyAddress, proxyUser, proxyPassword);

                    service = new Service(serviceUrl, m_Proxy);
                }
                else
                {
                    // The cast fixes the null argument's type to WebProxy, giving a direct
                    // connection.
                    service = new Service(serviceUrl, (WebProxy)null);
                }
                // Returning here skips the error assignment below, which is reached only for
                // locations without cloud access.
                return;
            }
            lastError = StringResolver.Resolve(unchecked(-(-634112093)) ^ 634117349);

        }

        /// <summary>
        /// Opens a database storage from the DSN-derived parameters, combines the global cloud flag
        /// with a per-location check and disposes the storage through the using block.
        /// </summary>
        private bool IsCloudEnabled(string p_Location)
        {
            using (MilleDbStorage dbStorage = new MilleDbStorage(GenericUtils.GetParamsFromDnsName(GenericUtils.MilleDbCnnString())))
            {
                bool cloudEnabled = CloudUtility.ReadCloudEnabled();
                return dbStorage.IsCloudEnabled(p_Location, cloudEnabled);
            }
        }

        /// <summary>
        /// Blank user, password or external id returns false at once without touching lastError. A
        /// null service makes the call throw, and that exception is caught and recorded like any
        /// service error.
        /// </summary>
        public bool ValidateExternalUser(string user, string password, string externalId)
        {
            bool flag = false;
            lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(user) || string.IsNullOrWhiteSpace(password) || string.IsNullOrWhiteSpace(externalId))
            {
                return false;
            }
            try
            {
                flag = service.ValidateExternalUser(user, password, externalId);
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return flag;
        }

        /// <summary>
        /// Does not reset lastError. With no service it returns false and records nothing, so false
        /// alone does not tell a missing folder from a missing connection.
        /// </summary>
        public bool FolderExists(string user, string password, string folderName)
        {
            bool flag = false;
            try
            {
                // Folder path is basePath, a separator and the given name, e.g. a name "A1"
                // becomes basePath followed by the separator and "A1".
                string location = basePath + StringResolver.Resolve(~-1112624877 ^ 1112627766) + folderName;
                if (this.service != null)
                {
                    flag = this.service.CheckIfFolderExistsByPath(user, password, location);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                this.lastError = ex.Message;
            }
            return flag;
        }

        /// <summary>
        /// Stores the credentials before anything else because LoadClassType reads UserName and
        /// Password rather than taking them as arguments.
        /// </summary>
        public string CreateUserFolder(string user, string password, string externalId)
        {
            UserName = user;
            Password = password;
            string text = string.Empty;
            try
            {
                // Its boolean result is not checked: on failure lastError is set but folder
                // creation still goes ahead, and DocumentClassName keeps its previous value.
                LoadClassType(StringResolver.Resolve(1976007744 << 1 ^ -342954912));
                folderPath = basePath + StringResolver.Resolve(-916128884 ^ -2065167739 ^ 1301079507) + externalId;
                if (service != null)
                {
                    // The returned id overwrites userFolderId even when empty, and an empty id
                    // makes a later GetOrCreatePatientFolder stop with an error.
                    text = service.CreateUserMetadata(UserName, Password, externalId);
                    userFolderId = text;
                    userExternalId = externalId;
                }
                else
                {
                    lastError = StringResolver.Resolve(1976007744 << 1 ^ -342954952);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return text;
        }

        /// <summary>
        /// Same sequence as CreateUserFolder, except that it looks up an existing folder by path
        /// instead of creating user metadata.
        /// </summary>
        public string GetFolder(string user, string password, string externalId)
        {
            UserName = user;
            Password = password;
            string text = string.Empty;
            try
            {
                LoadClassType(StringResolver.Resolve(2079169151 ^ 2079166111));
                folderPath = basePath + StringResolver.Resolve(unchecked(-443421046 - -76658741) ^ -366759323) + externalId;
                if (service != null)
                {
                    // Here the computed folderPath is the lookup key; its returned id replaces
                    // userFolderId even when empty.
                    text = service.GetFolderByPath(UserName, Password, folderPath);
                    userFolderId = text;
                    userExternalId = externalId;
                }
                else
                {
                    lastError = StringResolver.Resolve(-146079085 ^ -146074069);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return text;
        }

        /// <summary>
        /// True only when the service returns a class type; a null result returns false without
        /// setting lastError. Both catch blocks log and record the message the same way.
        /// </summary>
        public bool LoadClassType(string className)
        {
            SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.RetrievedClassType retrievedClassType = null;
            try
            {
                if (service != null)
                {
                    retrievedClassType = service.GetClassTypeByName(UserName, Password, className);
                    if (retrievedClassType != null)
                    {
                        // Stores the name returned by the service, not the requested one, since
                        // the two strings may differ.
                        DocumentClassName = retrievedClassType.ClassName;
                        return true;
                    }
                }
                else
                {
                    lastError = StringResolver.Resolve(unchecked(-(432247938)) ^ -432242746);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Requires a non-blank patient id and a user folder from CreateUserFolder or GetFolder.
        /// Any exception from the service is caught and recorded in lastError. lastError is not
        /// cleared at the start.
        /// </summary>
        public string GetOrCreatePatientFolder(string patientExternalId)
        {
            string text = string.Empty;
            // The patient id is checked first, then the user folder, so a call with both missing
            // reports only the patient-id error.
            if (string.IsNullOrWhiteSpace(patientExternalId))
            {
                Logger.Error(StringResolver.Resolve(unchecked(-387911735 + 332352095) ^ -55562538));
                lastError = StringResolver.Resolve(-1151458294 << 1 ^ 1992056042);
                return text;
            }
            if (string.IsNullOrWhiteSpace(userFolderId))
            {
                Logger.Error(StringResolver.Resolve(1096682127 ^ 1096687521));
                lastError = StringResolver.Resolve(unchecked(961543126 + 919980715) ^ 1881527215);
                return text;
            }
            try
            {
                if (service != null)
                {
                    // The service finds or creates the patient folder under the user folder; the
                    // returned id replaces patientFolderId even when empty, which then blocks both
                    // uploads.
                    text = service.GetOrSetPatientFolder(UserName, Password, patientExternalId, userFolderId);
                    patientFolderId = text;
                    patientId = patientExternalId;
                }
                else
                {
                    lastError = StringResolver.Resolve(1946214605 ^ 1946219637);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return text;
        }

        /// <summary>
        /// Returns null on any failure, with a different lastError for each case: no service, no
        /// document, no content entries, or a null first entry.
        /// </summary>
        public byte[] GetDocumentContent(string fileId)
        {
            byte[] array = null;
            lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(fileId))
            {
                lastError = StringResolver.Resolve(1435420527 ^ 1435423245);
                Logger.Error(StringResolver.Resolve(~-455940768 ^ 455938045));
                return array;
            }
            try
            {
                if (service != null)
                {
                    SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.RetrievedDocument retrievedDocument = service.GetDocument(UserName, Password, fileId);
                    if (retrievedDocument != null)
                    {
                        // The length check comes before indexing, so a document with zero contents
                        // sets an error instead of throwing; only the first content's bytes are
                        // returned.
                        if (retrievedDocument.ContentRets.Length != 0)
                        {
                            SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.RetrievedContent retrievedContent = retrievedDocument.ContentRets[0];
                            if (retrievedContent != null)
                            {
                                array = retrievedContent.ContentBytes;
                            }
                            else
                            {
                                lastError = StringResolver.Resolve(-1669723254 >> 5 ^ -52181548);
                            }
                        }
                        else
                        {
                            lastError = StringResolver.Resolve(-694454674 ^ -694459418);
                        }
                    }
                    else
                    {
                        lastError = StringResolver.Resolve(unchecked(-(-181769845)) ^ 181765055);
                    }
                }
                else
                {
                    lastError = StringResolver.Resolve(-1525868466 ^ -1525871370);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return array;
        }

        /// <summary>
        /// Never returns null. Documents are added one by one, so an exception part-way through the
        /// loop returns those already mapped, with lastError set.
        /// </summary>
        public List<Beans.Allegato> ListDocuments(string patientExternalId, string folderId)
        {
            List<Beans.Allegato> list = new List<Beans.Allegato>();
            lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(patientExternalId) || string.IsNullOrWhiteSpace(folderId))
            {
                Logger.Error(StringResolver.Resolve(1114765839 ^ 1114763251));
                lastError = StringResolver.Resolve(unchecked(-615883548 - 1799867834) ^ 1879218902);
                return list;
            }
            try
            {
                if (service != null)
                {
                    List<SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.RetrievedDocument> list2 = service.GetDocumentsByPatient(UserName, Password, patientExternalId, folderId);
                    // A null list from the service counts as an error, while an empty list is a
                    // normal result with no documents.
                    if (list2 == null)
                    {
                        lastError = StringResolver.Resolve(545969582 ^ 545965040);
                    }
                    else
                    {
                        foreach (SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.RetrievedDocument item in list2)
                        {
                            Beans.Allegato allegato = new Beans.Allegato();
                            allegato.Id = item.ID;
                            allegato.Data = item.CreationDate;
                            // Without contents, NomeFile keeps its default value; otherwise the
                            // first content's file name is used.
                            if (item.Contents != null && item.Contents.Length != 0)
                            {
                                allegato.NomeFile = item.Contents[0].ContentFileName;
                            }
                            // Two property names map to Annotazione and Titolo; if a name repeats,
                            // the last match wins. A null Properties array or a null Value throws,
                            // which the outer catch turns into the partial result described above.
                            foreach (SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property property in item.Properties)
                            {
                                if (property.Name == StringResolver.Resolve(-1744753117 ^ -1744750405))
                                {
                                    allegato.Annotazione = property.Value.ToString();
                                }
                                else if (property.Name == StringResolver.Resolve(866935517 << 1 ^ 1733874462))
                                {
                                    allegato.Titolo = property.Value.ToString();
                                }
                            }
                            list.Add(allegato);
                        }
                    }
                }
                else
                {
                    lastError = StringResolver.Resolve(-1017874916 ^ -1017879900);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return list;
        }

        /// <summary>
        /// Uses the credentials passed in, not the stored fields. -1000 is returned when there is
        /// no service or the call throws, so callers must treat that value as a failure.
        /// </summary>
        public int GetMaxBufferSize(string user, string password)
        {
            int result = -1000;
            lastError = string.Empty;
            try
            {
                if (service != null)
                {
                    result = service.GetMaxBufferSize(user, password);
                }
                else
                {
                    // The doubled assignment just stores the resolved message once in lastError.
                    lastError = lastError = StringResolver.Resolve(1326637150 >> 3 ^ 165824691);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Blank ids are rejected before any service call; a false result from the service gets its
        /// own message, distinct from the exception path.
        /// </summary>
        public bool DeleteDocument(string fileId)
        {
            bool result = false;
            lastError = string.Empty;
            if (string.IsNullOrWhiteSpace(fileId))
            {
                lastError = StringResolver.Resolve(-1211748803 ^ -1211746163);
                Logger.Error(StringResolver.Resolve(-278484100 ^ -278479448));
                return result;
            }
            try
            {
                if (service != null)
                {
                    // The boolean flag is passed as true on every delete made in this class.
                    result = service.DeleteDocument(UserName, Password, fileId, true);
                    if (!result)
                    {
                        lastError = StringResolver.Resolve(unchecked(1421589551 + 454246073) ^ 1875831826);
                    }
                }
                else
                {
                    lastError = StringResolver.Resolve(2126774002 ^ 2126768714);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Needs a non-blank patientFolderId and non-null content. Creates the document first, then
        /// links it to the patient folder as a separate call.
        /// </summary>
        public string UploadDocument(string value0, string value1, string value2, byte[] content, string fileName, string value4, string value5)
        {
            string result = string.Empty;
            if (string.IsNullOrWhiteSpace(patientFolderId) || content == null)
            {
                Logger.Error(StringResolver.Resolve(-558913586 ^ -558911350));
                lastError = StringResolver.Resolve(765387869 << 1 ^ 1530781694);
                return result;
            }
            try
            {
                if (service != null)
                {
                    SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Document document = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Document();
                    // Six properties are set in fixed slots 0 to 5: value0, value1, value2,
                    // fileName, value4, value5; the order matches UploadDocumentToFolder.
                    document.Properties = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property[6];
                    document.RootDocumentID = null;
                    document.ClassName = DocumentClassName;
                    SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(192998743 ^ 193002177);
                    property.Value = value0;
                    document.Properties[0] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(1725046615 ^ 155857232 ^ 1872247201);
                    property.Value = value1;
                    document.Properties[1] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(-195500561 ^ -1519571006 ^ 1362484633);
                    property.Value = value2;
                    document.Properties[2] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(-557001760 ^ -473078018 ^ 1023517402);
                    property.Value = fileName;
                    document.Properties[3] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(-195500561 ^ -1519571006 ^ 1362484361);
                    property.Value = value4;
                    document.Properties[4] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(761832176 ^ -1749669577 ^ -1159815841);
                    property.Value = value5;
                    document.Properties[5] = property;
                    SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Content documentContent = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Content();
                    documentContent.ContentBytes = content;
                    documentContent.ContentFileName = fileName;
                    // GetExtension includes the dot, so "report.pdf" yields ".pdf", and a name
                    // with no extension yields an empty string.
                    documentContent.ContentExtension = Path.GetExtension(fileName);
                    documentContent.ContentLenght = content.Length;
                    documentContent.ContentMimeType = SharpDocumentalAuthClientLib.Utilities.FileUtilities.GetMimeType(fileName);
                    // Only one content entry is sent; GetDocumentContent and ListDocuments
                    // likewise read only the first entry.
                    document.Contents = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Content[1];
                    document.Contents[0] = documentContent;
                    result = service.CreateDocument(UserName, Password, document);
                    if (string.IsNullOrEmpty(result))
                    {
                        lastError = StringResolver.Resolve(-195500561 ^ -1519571006 ^ 1362484727);
                    }
                    else if (!service.LinkDocumentToFolder(UserName, Password, result, patientFolderId))
                    {
                        lastError = StringResolver.Resolve(47481897 ^ 47488049);
                        Logger.Error(lastError);
                        service.DeleteDocument(UserName, Password, result, true);
                        result = string.Empty;
                    }
                }
                else
                {
                    lastError = StringResolver.Resolve(1442901112 ^ 1442904256);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Also needs a non-blank folderId. One service call both creates the document and places
        /// it, using folderId and patientFolderId, so there is no separate link or delete step.
        /// </summary>
        public string UploadDocumentToFolder(string value0, string value1, string value2, byte[] content, string fileName, string value4, string value5, string folderId, DateTime? creationDate)
        {
            string result = string.Empty;
            if (string.IsNullOrWhiteSpace(patientFolderId) || content == null || string.IsNullOrWhiteSpace(folderId))
            {
                Logger.Error(StringResolver.Resolve(-1211748803 ^ -1211745927));
                lastError = StringResolver.Resolve(-557001760 ^ -473078018 ^ 1023517274);
                return result;
            }
            try
            {
                if (service != null)
                {
                    SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Document document = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Document();

                    // When no date is given, the document's own default creation date is left as
                    // it is.
                    if (creationDate.HasValue)
                        document.CreationDate = creationDate;

                    document.Properties = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property[6];
                    document.RootDocumentID = null;
                    document.ClassName = DocumentClassName;
                    SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(unchecked(-(-181769845)) ^ 181764579);
                    property.Value = value0;
                    document.Properties[0] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(-577545780 ^ -577548694);
                    property.Value = value1;
                    document.Properties[1] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(-894797266 ^ -894800486);
                    property.Value = value2;
                    document.Properties[2] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(892707715 ^ 892712007);
                    property.Value = fileName;
                    document.Properties[3] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(-868767278 ^ -868761738);
                    property.Value = value4;
                    document.Properties[4] = property;
                    property = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Property();
                    property.Name = StringResolver.Resolve(1138186247 ^ 1138183839);
                    property.Value = value5;
                    document.Properties[5] = property;
                    SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Content documentContent = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Content();
                    documentContent.ContentBytes = content;
                    documentContent.ContentFileName = fileName;
                    documentContent.ContentExtension = Path.GetExtension(fileName);
                    documentContent.ContentLenght = content.Length;
                    documentContent.ContentMimeType = SharpDocumentalAuthClientLib.Utilities.FileUtilities.GetMimeType(fileName);
                    document.Contents = new SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.Content[1];
                    document.Contents[0] = documentContent;
                    // The target folder and the patient folder are passed as separate arguments.
                    result = service.CreateDocumentInFolder(UserName, Password, document, folderId, patientFolderId);
                    if (string.IsNullOrEmpty(result))
                    {
                        lastError = StringResolver.Resolve(347721756 ^ -1059524892 ^ -731829982);
                        result = string.Empty;
                    }
                }
                else
                {
                    lastError = StringResolver.Resolve(~-2035570699 ^ 2035567794);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Both outputs are zeroed first, so on false the caller always sees 0 and 0. A null quota
        /// returns false without setting lastError.
        /// </summary>
        public bool GetStorageQuota(out long usedSpace, out long purchasedSpace)
        {
            bool result = false;
            usedSpace = 0L;
            purchasedSpace = 0L;
            try
            {
                if (service != null)
                {
                    // Asks for the quota of userFolderId, so a folder call should have run first;
                    // otherwise the field's current value, possibly null, is sent.
                    SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService.UserQuota userQuota = service.RequestSize(UserName, Password, userFolderId);
                    if (userQuota != null)
                    {
                        usedSpace = userQuota.SpazioUsato;
                        purchasedSpace = userQuota.SpazioComprato;
                        result = true;
                    }
                }
                else
                {
                    lastError = StringResolver.Resolve(-1306187956 >> 4 ^ -81639732);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Only the file id is validated; the note is passed as given, empty or null included.
        /// lastError is not reset on entry.
        /// </summary>
        public bool UpdateNote(string fileId, string note)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(fileId))
            {
                lastError = StringResolver.Resolve(~-455940768 ^ 455938045);
                Logger.Error(StringResolver.Resolve(1893749307 ^ 1893746521));
                return result;
            }
            try
            {
                if (service != null)
                {
                    result = service.UpdateNota(UserName, Password, fileId, note);
                }
                else
                {
                    lastError = StringResolver.Resolve(-278484100 ^ -278478908);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Same pattern as UpdateNote, with the title passed unchecked to the service.
        /// </summary>
        public bool UpdateTitle(string fileId, string title)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(fileId))
            {
                lastError = StringResolver.Resolve(2127175590 ^ 2127170244);
                Logger.Error(StringResolver.Resolve(unchecked(-387911735 + 332352095) ^ -55562422));
                return result;
            }
            try
            {
                if (service != null)
                {
                    result = service.UpdateTitolo(UserName, Password, fileId, title);
                }
                else
                {
                    lastError = StringResolver.Resolve(unchecked(-(1561669623)) ^ -1561672527);
                }
            }
            catch (DocumentalException ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                lastError = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Looks for a log configuration file in a fixed subfolder of the application base
        /// directory. When it exists, it is registered and the shared Logger is replaced by a named
        /// logger for every instance; any exception is swallowed so Connect keeps the logger it
        /// already has.
        /// </summary>
        private void InitializeLogger()
        {
            try
            {
                string text = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringResolver.Resolve(1483810387 ^ 1483816601)), StringResolver.Resolve(-1017874916 ^ -1017876794));
                if (File.Exists(text))
                {
                    LoggerManager.AddToLogger(StringResolver.Resolve(1169352348 ^ 1169358738), new FileInfo(text));
                    Logger = LogManager.GetLogger(StringResolver.Resolve(1725046615 ^ 155857232 ^ 1872246537), StringResolver.Resolve(unchecked(-615883548 - 1799867834) ^ 1879217700));
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs before any instance exists, so Logger is set even if Connect or InitializeLogger
        /// never assigns it and the catch blocks can always log.
        /// </summary>
        static DocumentalGateway()
        {
            Logger = LogManager.GetLogger(typeof(DocumentalGateway));
        }
    }
}
