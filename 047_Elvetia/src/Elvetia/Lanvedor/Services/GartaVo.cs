/*
 * Exposes regional health-record web services to COM callers, with every result returned as a
 * string, usually XML. Login must run first: it sets up logging, stores a new Main in
 * lanvedorServices and initializes the service session. Many public methods throw
 * ArgumentNullException while that field is null. Those methods add fixed OID prefixes to fiscal
 * codes or document ids, call one of the service endpoints held by lanvedorServices, and
 * XML-serialize the answer, often as a List<Prescription>. When the regional property
 * FSE_REF_attiva_2.0 is "yes", document search and retrieval bypass lanvedorServices and go
 * through a wrapper client built from the doctor record in the database.
 */
using System;
using System.Xml.Serialization;
using log4net;
using Elvetia.Log;
using Elvetia.Lanvedor.Services.PatientIdentityReference;
using Elvetia.Lanvedor.Services.DocumentRegistryReference;
using Elvetia.Lanvedor.Services.NotificationBrokerReference;
using Elvetia.Lanvedor.Services.SubscriptionManagerReference;
using System.IO;
using System.Net;
using System.Text;
using LanvedorServicesClient.EsitoRicette;
using System.Collections.Generic;
using System.Xml;
using Utility;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace Elvetia.Lanvedor.Services
{
    /// <summary>
    /// Exposed to COM under the ProgId "GartaVo". There is no generated class interface, so COM
    /// callers see only the members of ILanvedorServices.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ProgId("GartaVo")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ILanvedorServices))]
    public class GartaVo : ILanvedorServices
    {
        #region Logger
        /// <summary>
        /// Static, so one logger is shared by every instance in the process. It is assigned inside
        /// Login and is then used by the catch blocks of the other methods.
        /// </summary>
        private static ILog Logger;
        #endregion

        /// <summary>
        /// The service session for this instance. It stays null until Login runs, and its endpoint
        /// members (patient identity, document registry and repository, personnel, subscriptions,
        /// notifications) carry out every non-FSE call.
        /// </summary>
        private Main lanvedorServices;

        /// <summary>
        /// Registers the log configuration file, creates the session object and returns whatever
        /// string the static initializer produces for the doctor and ASL codes. Any exception is
        /// logged and rethrown unchanged. Calling it again re-registers the logger and replaces
        /// lanvedorServices with a new instance.
        /// </summary>
        public string Login(string codiceFiscaleMedico, string codiceASL)
        {
            try
            {
                // The path is resolved from the application base directory, not the working
                // directory: with a base of C:\App\ the file becomes
                // C:\App\logCfg\LanvedorMedir.log.xml.
                var logCfgPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"logCfg");
                var logFile = System.IO.Path.Combine(logCfgPath, @"LanvedorMedir.log.xml");

                LoggerManager.AddToLogger("LanvedorMedir", new FileInfo(logFile));
                Logger = LogManager.GetLogger("LanvedorMedir", "LanvedorMedir");

                Logger.Debug("GartaVo.Login");
                Logger.Debug("Codice ASL (com):   " + codiceASL);

                // Once this field is assigned, the Login checks in the other methods pass. The
                // initializer on the next line is called on the type, not on this instance.
                lanvedorServices = new Main();

                return Main.InizializzaLanvedorServices(codiceFiscaleMedico, codiceASL, false, null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                throw;
            }
        }

        public enum TipoDocumento
        {
            Farmaceutica,
            Ricovero,
            Specialistica
        }

        /// <summary>
        /// Needs no Login. The reader check runs first, so the card check is reached only when a
        /// reader is present, and the method returns true only when both checks find nothing
        /// missing.
        /// </summary>
        public bool VerificaSmartCard()
        {
            if (DAO.Millewin.SmartcardCertificateManager.LettoreSmartCardAssente())
            {
                return false;
            }
            if (DAO.Millewin.SmartcardCertificateManager.SmartCardAssente())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up a patient by fiscal code and returns the service's answer serialized to XML.
        /// The Login check sits outside the try, so its ArgumentNullException is never translated
        /// by the catch below.
        /// </summary>
        public string identifyPatient(string codiceFiscale)
        {
            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            try
            {
                // The service expects the fiscal code behind a fixed OID prefix, so a code X is
                // sent as "2.16.840.1.113883.2.9.4.3.2.X".
                var paziente = lanvedorServices.patientIdentityService.identifyPatient("2.16.840.1.113883.2.9.4.3.2." + codiceFiscale);

                // The serializer is built from the runtime type of the returned object, so the XML
                // root follows whatever type the service returns. A null result fails here and
                // goes through the catch.
                XmlSerializer provsSerializer = new XmlSerializer(paziente.GetType());
                using (StringWriter textWriter = new StringWriter())
                {
                    provsSerializer.Serialize(textWriter, paziente);

                    return textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                // Messages are lowered before matching, so the checks are case-insensitive.
                // Connection-type failures are tested first, so a timeout is reported as a
                // connection problem even if its text also matches the "patient not found"
                // pattern. Any other exception is rethrown as is.
                Logger.Error(this, ex);
                if (ex is System.Net.WebException || ex.Message.ToLower().Contains("impossibile risolvere il nome remoto")
                    || ex.Message.ToLower().Contains("could not be resolved") || ex.Message.ToLower().Contains("timeout"))
                    throw new Exception("Connessione al server MEDIR non disponibile.");
                if (ex.Message.ToLower().Contains("impossibile completare la richiesta"))
                {
                    throw new Exception("Il paziente indicato non risulta presente in Anagrafica.");
                }
                throw;
            }
        }

        /// <summary>
        /// Sends the document as ISO-8859-1 bytes. With the default replacement fallback of
        /// Encoding.GetEncoding, characters outside Latin-1 are sent as '?'. The returned
        /// identifier is placed between &lt;id&gt; tags exactly as received, e.g. "123" gives
        /// "&lt;id&gt;123&lt;/id&gt;".
        /// </summary>
        public string RegistraDocumento(string documento)
        {
            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            var encoder = Encoding.GetEncoding("iso-8859-1");
            string result = lanvedorServices.documentRepositoryService.provideDocument(encoder.GetBytes(documento));
            return "<id>" + result + "</id>";
        }

        /// <summary>
        /// Unlike RegistraDocumento, this sends the text as UTF-16 little-endian bytes
        /// (Encoding.Unicode). A false result is logged and turned into an exception, so only true
        /// reaches the return, which always yields "&lt;esito&gt;True&lt;/esito&gt;".
        /// </summary>
        public string RegistraAssunzioneResponsabilita(string documento)
        {
            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            var esito = lanvedorServices.personnelManagementService.SaveOwnResponsabilityOperator(Encoding.Unicode.GetBytes(documento));
            if (!esito)
            {
                Logger.Error("il service MEDIR ha restituio un generico esito false alla chiamata del servizio 'SaveOwnResponsibilityOperator'");
                throw new Exception("Errore nella registrazione del documento assunzione responsabilità");
            }

            return "<esito>" + esito + "</esito>";
        }

        /// <summary>
        /// Returns the doctor's regional code without its OID prefix. For example
        /// "2.16.840.1.113883.2.9.2.200.4.2.R1" becomes "R1". Replace removes every occurrence of
        /// that prefix, not only a leading one.
        /// </summary>
        public string GetCodiceRegionale(string codiceFiscale)
        {
            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            try
            {
                var cr = lanvedorServices.personnelManagementService.GetCodiceRegionale("2.16.840.1.113883.2.9.4.3.2." + codiceFiscale);
                if (string.IsNullOrEmpty(cr))
                {
                    // This exception is thrown inside the try, so the catch below logs it and
                    // rethrows it unchanged, because its text does not contain the matched phrase.
                    throw new Exception("Non è stato trovato il Codice Regionale in anagrafica. Non sarà possibile accedere ai servizi Medir");
                }
                return cr?.Replace("2.16.840.1.113883.2.9.2.200.4.2.", string.Empty);
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                // A service answer containing "impossibile completare la richiesta" is reported
                // with the same "regional code not found" text as an empty result, apart from the
                // final period.
                if (ex.Message.ToLower().Contains("impossibile completare la richiesta"))
                {
                    throw new Exception("Non è stato trovato il Codice Regionale in anagrafica. Non sarà possibile accedere ai servizi Medir.");
                }
                throw;
            }
        }



        /// <summary>
        /// Signs a document with the certificate whose serial number is given. When no serial is
        /// passed, it is read from a per-operator file keyed by the static
        /// Main.CodiceFiscaleOperatore, and an empty string from that file is still passed on to
        /// the certificate lookup. SignDocument gets an empty string and null as its last two
        /// arguments.
        /// </summary>
        public string Firma(string documento, string SerialNumberCertFirma = null)
        {
            if (string.IsNullOrEmpty(SerialNumberCertFirma))
                SerialNumberCertFirma = getCertificatoFirma(Main.CodiceFiscaleOperatore);

            var certFirma = Utility.GetCertificateWithSerialNumber(SerialNumberCertFirma);

            return lanvedorServices.SignDocument(documento, certFirma, string.Empty, null);
        }

        /// <summary>
        /// Uses the document-id OID prefix, asks the registry which repository holds the document,
        /// then fetches it from that repository. The bytes are decoded as UTF-8, whereas
        /// RecuperaDocumentoDaRepository decodes as ISO-8859-1.
        /// </summary>
        public string RecuperaDocumentoPerIUD(string idDocumento)
        {
            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            var documentGUID = "2.16.840.1.113883.2.9.4.3.6." + idDocumento;
            string repositiryUniqueId = lanvedorServices.documentRegistryService.LocateDocument(documentGUID);
            var result = lanvedorServices.documentRepositoryService.retrieveDocument(documentGUID, repositiryUniqueId);
            return Encoding.UTF8.GetString(result);
        }

        /// <summary>
        /// Searches the document index for a patient and returns the matches as serialized
        /// List&lt;Prescription&gt;. The regional flag is checked before the Login check, so the
        /// FSE path works without Login. On the non-FSE path, highDocumentTypeFilter and
        /// codiceFiscaleMedico play no part in the query.
        /// </summary>
        public string RecuperaDocumentiDaIndice(string codiceFiscalePaziente, string codiceFiscaleMedico, string dataDa, string dataA, string highDocumentTypeFilter, string middleDocumentTypeFilter, bool VerificaPresenzaPaziente)
        {
            if ("yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "FSE_REF_attiva_2.0", "200")))
            {
                return RecuperaDocumentiDaIndice_FSE(codiceFiscalePaziente, codiceFiscaleMedico, dataDa, dataA, highDocumentTypeFilter, middleDocumentTypeFilter, VerificaPresenzaPaziente);
            }

            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            try
            {
                QueryRequestType queryRequest = new QueryRequestType();

                if (!string.IsNullOrEmpty(middleDocumentTypeFilter))
                    queryRequest.DocumentType = middleDocumentTypeFilter.Split('|');

                queryRequest.PatientID = "2.16.840.1.113883.2.9.4.3.2." + codiceFiscalePaziente;
                if (!string.IsNullOrEmpty(dataDa))
                {
                    queryRequest.RegistrationDataFromSpecified = true;
                    // Date strings are parsed with Convert.ToDateTime, which uses the current
                    // culture, so their format must match it.
                    queryRequest.RegistrationDataFrom = Convert.ToDateTime(dataDa);
                }
                if (!string.IsNullOrEmpty(dataA))
                {
                    queryRequest.RegistrationDataEndSpecified = true;
                    // Moves the end date to 23:59:59 of the same day, so documents registered
                    // during the last requested day still fall inside the range. The date is
                    // formatted and then parsed back with the current culture.
                    queryRequest.RegistrationDataEnd = Convert.ToDateTime(Convert.ToDateTime(dataA).ToString("dd/MM/yyyy 23:59:59"));
                }


                List<string> listDocumentsInfo = new List<string>();

                if (VerificaPresenzaPaziente)
                {
                    // A No answer ends the search with an empty string rather than XML. Yes
                    // switches to the registry call that also uses the patient's certificate.
                    if (MessageBox.Show("Attenzione: Per accedere al registro dei documenti è necessario inserire la smart card dell'assistito.\nSi vuole procedere?", "Avviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return string.Empty;
                    }
                    listDocumentsInfo = lanvedorServices.documentRegistryService.GetMetaDataClinicalDocumentsWithPatientCertificate(queryRequest);
                }
                else
                {
                    listDocumentsInfo = lanvedorServices.documentRegistryService.GetMetaDataClinicalDocuments(queryRequest);
                }

                List<Prescription> prescriptions = new List<Prescription>();

                // Each entry is pipe-delimited: [0] document id, [1] repository id, [2] creation
                // date, [3] type, [4] status, [5] visibility. An entry with fewer than six fields
                // throws IndexOutOfRangeException, which goes through the catch.
                foreach (string documentInfo in listDocumentsInfo)
                {
                    Prescription prescrizione = new Prescription();
                    string nreEliminatoId = string.Empty;
                    // Only when the filter is exactly this single code, not a pipe list, the full
                    // CDA is downloaded for each entry to read the extension of the parent
                    // document id. A missing node throws NullReferenceException here.
                    if (middleDocumentTypeFilter == "2.16.840.1.113883.6.1.11506-3")
                    {
                        Encoding encoder = Encoding.GetEncoding("iso-8859-1");
                        byte[] cdaDocument = lanvedorServices.documentRepositoryService.retrieveDocument(documentInfo.Split('|')[0], documentInfo.Split('|')[1]);
                        XmlDocument cda = new XmlDocument();
                        cda.LoadXml(encoder.GetString(cdaDocument));
                        var namespaceURN = "urn:hl7-org:v3";
                        XmlNamespaceManager nsmgr = new XmlNamespaceManager(cda.NameTable);
                        nsmgr.AddNamespace("hl7", namespaceURN);

                        // The XPath is relative to the document node, so it matches only when
                        // ClinicalDocument in the HL7 v3 namespace is the root element.
                        nreEliminatoId = cda.SelectSingleNode("hl7:ClinicalDocument/hl7:relatedDocument/hl7:parentDocument/hl7:id", nsmgr).Attributes["extension"].Value;
                    }

                    prescrizione.PrescriptionId = documentInfo.Split('|')[0].Substring(documentInfo.Split('|')[0].LastIndexOf(".") + 1);
                    prescrizione.CodificaMedir = documentInfo.Split('|')[0].Substring(0, documentInfo.Split('|')[0].LastIndexOf(".") + 1);
                    prescrizione.RepositoryId = documentInfo.Split('|')[1];
                    // An empty date field gives an empty DataCreazione. Otherwise the date is
                    // reformatted as dd/MM/yyyy using the culture's date separator.
                    prescrizione.DataCreazione = !string.IsNullOrEmpty(documentInfo.Split('|')[2]) ? Convert.ToDateTime(documentInfo.Split('|')[2]).ToString("dd/MM/yyyy") : string.Empty;
                    prescrizione.TipoDocumento = documentInfo.Split('|')[3];
                    prescrizione.StatoDocumento = documentInfo.Split('|')[4];
                    prescrizione.VisibilitaDocumento = documentInfo.Split('|')[5];
                    prescrizione.NreEliminato = nreEliminatoId;

                    // Entries of these two types are left out of the result. The CDA download
                    // above has already happened for them.
                    if (!prescrizione.TipoDocumento.Equals("2.16.840.1.113883.6.1.29304-3") &&
                        !prescrizione.TipoDocumento.Equals("2.16.840.1.113883.6.1.34109-9"))
                    {
                        prescriptions.Add(prescrizione);
                    }
                }

                XmlSerializer provsSerializer = new XmlSerializer(prescriptions.GetType());
                using (StringWriter textWriter = new StringWriter())
                {
                    provsSerializer.Serialize(textWriter, prescriptions);
                    return textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                Logger.Error(ex);
                // Uses the same message mapping as identifyPatient. Exceptions from the loop
                // (parsing, missing XML nodes) are rethrown unchanged unless their text matches.
                if (ex is System.Net.WebException || ex.Message.ToLower().Contains("impossibile risolvere il nome remoto")
                    || ex.Message.ToLower().Contains("could not be resolved") || ex.Message.ToLower().Contains("timeout"))
                    throw new Exception("Connessione al server MEDIR non disponibile.");
                if (ex.Message.ToLower().Contains("impossibile completare la richiesta"))
                {
                    throw new Exception("Il paziente indicato non risulta presente in Anagrafica.");
                }
                throw;
            }
        }

        /// <summary>
        /// The FSE path. It looks up the doctor by fiscal code, builds the wrapper client from that
        /// doctor's fiscal, region and ASL codes, and passes both filters and the date strings
        /// through unchanged. It has no catch, so failures reach the COM caller untranslated.
        /// </summary>
        private string RecuperaDocumentiDaIndice_FSE(string codiceFiscalePaziente, string codiceFiscaleMedico, string dataDa, string dataA, string highDocumentTypeFilter, string middleDocumentTypeFilter, bool verificaPresenzaPaziente)
        {
            Beans.IUser utente;
            var regionalParams = GetRegionalParams(codiceFiscaleMedico, out utente);
            // This cast throws InvalidCastException if the stored user does not implement that
            // interface, since the wrapper needs its region and ASL codes.
            var medico = (Beans.INorvatecUser)utente;
            var client = new MilleFSEWrapper.MilleFSEWrapper("LANVEDOR", medico.CodiceFiscale, medico.CodiceRegione, medico.CodiceAsl, (string)null, (string)null);
            string jsonResponse = client.DocumentsSearchFull(medico.CodiceFiscale, codiceFiscalePaziente, dataDa, dataA, highDocumentTypeFilter, middleDocumentTypeFilter, regionalParams);
            // Despite the variable's name, the response is read with XmlSerializer, so the
            // wrapper's string must be XML of DocumentsSearchResponseDataFull.
            var serializer = new XmlSerializer(typeof(FSEINI.Access.Dao.FSEINIDaoImpl.DocumentsSearchResponseDataFull));

            using (StringReader reader = new StringReader(jsonResponse))
            {
                FSEINI.Access.Dao.FSEINIDaoImpl.DocumentsSearchResponseDataFull response = (FSEINI.Access.Dao.FSEINIDaoImpl.DocumentsSearchResponseDataFull)serializer.Deserialize(reader);

                // Each result is mapped by GetPrescription, so the output has the same
                // List<Prescription> shape as the non-FSE path. A null DocumentsInfoFull makes
                // Select throw ArgumentNullException.
                List<Prescription> prescriptions = response.DocumentsInfoFull.Select(doc => GetPrescription(doc)).ToList();

                XmlSerializer provsSerializer = new XmlSerializer(prescriptions.GetType());
                using (StringWriter textWriter = new StringWriter())
                {
                    provsSerializer.Serialize(textWriter, prescriptions);
                    return textWriter.ToString();
                }
            }
        }

        /// <summary>
        /// Builds database connection parameters from the DSN connection string and loads the user
        /// with the given fiscal code. It throws when no user is found and returns a new empty
        /// dictionary, which callers hand to the wrapper as the regional parameters.
        /// </summary>
        private Dictionary<string, object> GetRegionalParams(string codiceFiscaleMedico, out Beans.IUser utente)
        {
            global::Utility.DBConnectionParams dbConnParams = global::Utility.GenericUtils.GetParamsFromMillePs_dsn(global::Utility.GenericUtils.MilleDbCnnString());
            utente = null;

            // The adapter is disposed as soon as the lookup ends. The user object is returned
            // through the out parameter after that.
            using (MilleBridge.Adapter.UserAdapter ua = new MilleBridge.Adapter.UserAdapter(dbConnParams))
            {
                utente = ua.GetUserFromCF(codiceFiscaleMedico);
                if (utente == null)
                {
                    throw new Exception("Utente non trovato: " + codiceFiscaleMedico);
                }
            }

            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Returns null unless the regional property FSE_LANVEDOR_use_legacy_sign_assertion is
        /// "yes". In that case it returns a delegate that signs the whole SOAP document. The log
        /// line is written only when the legacy delegate is chosen.
        /// </summary>
        private CommonUtils.Utils.FSEINI.DelegateFunction_SignAssertion GetDelegateFunction_SignAssertion(CommonUtils.Utils.FSEINI.ServiceEnum service, Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper logHelper)
        {
            CommonUtils.Utils.FSEINI.DelegateFunction_SignAssertion delegateFunction_SignAssertion = null;
            if ("yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "FSE_LANVEDOR_use_legacy_sign_assertion", "200")))
            {
                delegateFunction_SignAssertion = (soapXmlDoc, certificateToSignAssertion) =>
                {
                    // firma legacy
                    string xmlToBeSigned = soapXmlDoc.DocumentElement.OuterXml;
                    // The lambda captures this, so it reads lanvedorServices when it is invoked,
                    // not when it is created. The root element's outer XML is signed with "Issuer"
                    // as the last argument.
                    xmlToBeSigned = lanvedorServices.SignDocument(xmlToBeSigned, certificateToSignAssertion, null, "Issuer");
                    // The signed text is loaded back into the same XmlDocument the caller passed
                    // in, replacing its content, and that same object is returned.
                    soapXmlDoc.LoadXml(xmlToBeSigned);

                    return soapXmlDoc;
                };

                logHelper?.LogInfo($"{service} - utilizzata firma legacy (da opzione rgregole)");
            }

            return delegateFunction_SignAssertion;
        }

        /// <summary>
        /// Maps one FSE search result onto Prescription. The middle type gets the same code prefix
        /// as on the non-FSE path, e.g. "X" becomes "2.16.840.1.113883.6.1.X". StatoDocumento and
        /// NreEliminato are not set here, and a null Author throws NullReferenceException.
        /// </summary>
        private Prescription GetPrescription(FSEINI.Access.Dao.FSEINIDaoImpl.DocumentsSearchResponseDataFull.DocumentInfoFull doc)
        {
            return new Prescription
            {
                EntryUUID = doc.UniqueDocumentIdentifier,
                PrescriptionId = doc.DocumentIdentifier,
                RepositoryId = doc.RepositoryIdentifier,
                CodificaMedir = doc.LowDocumentType,
                DataCreazione = doc.ValidationDate.ToString("dd/MM/yyyy"),
                TipoDocumento = "2.16.840.1.113883.6.1." + doc.MiddleDocumentType,
                ClassCode = doc.HighDocumentType,
                MimeType = doc.MimeType,
                PracticeSettingCode = doc.PracticeSetting,
                VisibilitaDocumento = doc.Visibility,
                VersionInfo = doc.VersionInfo,
                AuthorFiscalCode = doc.Author.FiscalCode,
            };
        }

        private WebProxy GetProxy(DBConnectionParams connParams)
        {
            return DAO.MillepatPorting.GetProxy(connParams);
        }

        /// <summary>
        /// Fetches one document's content. Outside the FSE path, the id is rebuilt as codificaMedir
        /// + idDocumento, so the CodificaMedir and PrescriptionId values produced by
        /// RecuperaDocumentiDaIndice can be passed straight back. There is no catch, so service
        /// errors reach the caller unmapped.
        /// </summary>
        public string RecuperaDocumentoDaRepository(string codiceFiscalePaziente, string codiceFiscaleMedico, string idDocumento, string repositoryId, string codificaMedir, string middleDocumentType, bool VerificaPresenzaPaziente)
        {
            if ("yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "FSE_REF_attiva_2.0", "200")))
            {
                return RecuperaDocumentoDaRepository_FSE(codiceFiscalePaziente, codiceFiscaleMedico, idDocumento, repositoryId, middleDocumentType);
            }

            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            var documentGUID = codificaMedir + idDocumento;
            // This placeholder is replaced on both branches below. The empty array only matters if
            // neither retrieval assigns it.
            var result = new byte[] { };

            if (VerificaPresenzaPaziente)
            {
                if (MessageBox.Show("Attenzione: Per accedere al registro dei documenti è necessario inserire la smart card dell'assistito.\nSi vuole procedere?", "Avviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return string.Empty;
                }
                result = lanvedorServices.documentRepositoryService.retrieveDocumentWithPatientCertificate(documentGUID, repositoryId);
            }
            else
            {
                result = lanvedorServices.documentRepositoryService.retrieveDocument(documentGUID, repositoryId);
            }

            // Decodes as ISO-8859-1, the same encoding RegistraDocumento uses to upload.
            return Encoding.GetEncoding("iso-8859-1").GetString(result);
        }

        /// <summary>
        /// Builds the wrapper client the same way as the FSE search and passes an empty string as
        /// the fifth argument of DocumentRetrieval. The XML response is turned into CDA text by
        /// GetDiagnostic.
        /// </summary>
        private string RecuperaDocumentoDaRepository_FSE(string codiceFiscalePaziente, string codiceFiscaleMedico, string idDocumento, string repositoryId, string middleDocumentType)
        {
            Beans.IUser utente;
            var regionalParams = GetRegionalParams(codiceFiscaleMedico, out utente);
            var medico = (Beans.INorvatecUser)utente;
            var client = new MilleFSEWrapper.MilleFSEWrapper("LANVEDOR", medico.CodiceFiscale, medico.CodiceRegione, medico.CodiceAsl, (string)null, (string)null);
            string jsonResponse = client.DocumentRetrieval(medico.CodiceFiscale, codiceFiscalePaziente, idDocumento, repositoryId, "", middleDocumentType, regionalParams);
            var serializer = new XmlSerializer(typeof(RemoteServicesCommons.Responses.FSEINI.DocumentRetrievalResponseData));

            using (StringReader reader = new StringReader(jsonResponse))
            {
                RemoteServicesCommons.Responses.FSEINI.DocumentRetrievalResponseData response = (RemoteServicesCommons.Responses.FSEINI.DocumentRetrievalResponseData)serializer.Deserialize(reader);
                return GetDiagnostic(response);
            }
        }

        /// <summary>
        /// Builds CDA text from a retrieval response. A null response gives an empty string.
        /// Otherwise the base64 Cda field is decoded as UTF-8, and the first component element is
        /// made to carry a nonXMLBody with a mimeType and a text. Elements that already exist and
        /// have a value are kept, and only missing or blank ones are filled.
        /// </summary>
        private string GetDiagnostic(RemoteServicesCommons.Responses.FSEINI.DocumentRetrievalResponseData responseData)
        {
            string cda = string.Empty;
            if (responseData != null)
            {
                string base64Value = responseData?.Cda;
                if (!string.IsNullOrWhiteSpace(base64Value))
                {
                    // Invalid base64 throws FormatException here, and nothing in this method
                    // catches it.
                    cda = Encoding.UTF8.GetString(Convert.FromBase64String(base64Value));
                }

                if (string.IsNullOrWhiteSpace(cda))
                {
                    // With no CDA, a minimal skeleton is used, so the attachment can still be
                    // returned inside a ClinicalDocument. That skeleton has no namespace, so the
                    // elements added below have none either.
                    cda = "<ClinicalDocument><component/></ClinicalDocument>";
                }

                XDocument xDocument = XDocument.Parse(cda);
                // New elements take the root's default namespace, so they fall in the same
                // namespace as the existing HL7 elements.
                XNamespace ns = xDocument.Root.GetDefaultNamespace();

                // Matching is by local name only, and FirstOrDefault returns the first component
                // in document order. nonXMLBody is then searched at any depth under it and, if
                // missing, appended directly under that first component.
                var component = xDocument.Descendants().FirstOrDefault(t => t.Name.LocalName == "component");

                if (component != null)
                {
                    var nonXMLBody = component.Descendants().FirstOrDefault(t => t.Name.LocalName == "nonXMLBody");
                    if (nonXMLBody == null)
                    {
                        nonXMLBody = new XElement(ns + "nonXMLBody");
                        component.Add(nonXMLBody);
                    }

                    var mimeType = nonXMLBody.Descendants().FirstOrDefault(t => t.Name.LocalName == "mimeType");
                    if (mimeType == null)
                    {
                        mimeType = new XElement(ns + "mimeType", "application/pdf");
                        nonXMLBody.Add(mimeType);
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(mimeType.Value))
                        {
                            mimeType.Value = "application/pdf";
                        }
                    }

                    // The attachment is chosen by the response MIME type, compared
                    // case-insensitively: "Application/PDF" selects Content. A null MimeType makes
                    // the ?. chain yield null, which is not true, so Attachment is used.
                    string attach = (responseData.MimeType?.ToLower().StartsWith("application/pdf") == true) ? responseData.Content : responseData.Attachment;
                    var text = nonXMLBody.Descendants().FirstOrDefault(t => t.Name.LocalName == "text");
                    if (text == null)
                    {
                        text = new XElement(ns + "text", attach);
                        nonXMLBody.Add(text);
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(text.Value))
                        {
                            text.Value = attach;
                        }
                    }
                }

                // XDocument.ToString produces indented text without an XML declaration.
                cda = xDocument.ToString();
            }
            return cda;
        }

        /// <summary>
        /// Returns the patient's FSE status as XML. It needs no Login. The regional-parameter
        /// dictionary is discarded and only the user is kept. The response is deserialized and then
        /// serialized again, so the caller receives the serializer's normalized form of it.
        /// </summary>
        public string GetStatoFSE(string codiceFiscalePaziente, string codiceFiscaleMedico)
        {
            Beans.IUser utente;
            GetRegionalParams(codiceFiscaleMedico, out utente);
            var medico = (Beans.INorvatecUser)utente;
            var client = new MilleFSEWrapper.MilleFSEWrapper("LANVEDOR", medico.CodiceFiscale, medico.CodiceRegione, medico.CodiceAsl, (string)null, (string)null);
            string jsonResponse = client.GetFseStatus(medico.CodiceFiscale, codiceFiscalePaziente);
            var serializer = new XmlSerializer(typeof(RemoteServicesCommons.Responses.FSEINI.FseStatusResponseData));

            using (StringReader reader = new StringReader(jsonResponse))
            {
                RemoteServicesCommons.Responses.FSEINI.FseStatusResponseData response = (RemoteServicesCommons.Responses.FSEINI.FseStatusResponseData)serializer.Deserialize(reader);

                XmlSerializer provsSerializer = new XmlSerializer(response.GetType());
                using (StringWriter textWriter = new StringWriter())
                {
                    provsSerializer.Serialize(textWriter, response);
                    return textWriter.ToString();
                }
            }
        }

        /// <summary>
        /// Builds a new IUD from the doctor's regional code and checks it before returning. A value
        /// that fails the check becomes an exception rather than being returned.
        /// </summary>
        public string GetIUD(string codiceRegionaleMedico)
        {
            var iudGenerato = GestioneIUD.GeneraIUD(codiceRegionaleMedico);

            if (!GestioneIUD.checkValidity(iudGenerato))
            {
                throw new Exception("IUD Generato in maniera non corretta.");
            }

            return iudGenerato;
        }

        /// <summary>
        /// Reads every notification from every subscription of the doctor and keeps those whose
        /// event patientId equals the prefixed patient fiscal code. Each match becomes a
        /// Prescription, and the list is returned serialized. Null subscriptions or null message
        /// arrays give an empty list, while a matching message missing any read node throws
        /// NullReferenceException, which is logged and rethrown.
        /// </summary>
        public string RecuperaNotifiche(string codiceFiscalePaziente, string codiceFiscaleMedico)
        {
            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            try
            {
                var medicoId = "2.16.840.1.113883.2.9.4.3.2." + codiceFiscaleMedico;
                Elvetia.Lanvedor.Services.SubscriptionManagerReference.Subscription[] sottoscrizioni = lanvedorServices.subscriptionManager.GetSubscriptions(medicoId);

                List<Prescription> prescriptions = new List<Prescription>();
                List<Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationMessage> messages = new List<Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationMessage>();
                if (sottoscrizioni != null)
                {
                    foreach (SubscriptionManagerReference.Subscription sottoscrizione in sottoscrizioni)
                    {
                        Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationRequest nr = new Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationRequest();
                        // AllMessages is requested per subscription, so every message the broker
                        // returns for that subscription is parsed.
                        nr.AllMessages = true;
                        nr.Identifier = new NotificationBrokerReference.Identifier();
                        nr.Identifier.UniqueID = sottoscrizione.Identifier.UniqueID;

                        Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationMessage[] elencoNotificationMessage = lanvedorServices.notificationBroker.GetNotification(nr);
                        if (elencoNotificationMessage == null)
                            continue;

                        foreach (Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationMessage singoloMessage in elencoNotificationMessage)
                        {
                            XmlDocument xmlDocument = new XmlDocument();
                            xmlDocument.LoadXml(singoloMessage.MessageBody);
                            var namespaceURN = "urn:medir:PublishSubscribe:types:1.0";

                            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
                            // The "hl7" prefix is only an XPath alias here: it is bound to the
                            // publish-subscribe namespace, not to HL7 v3.
                            nsmgr.AddNamespace("hl7", namespaceURN);

                            if (xmlDocument.SelectSingleNode("//hl7:EventoSanitario//hl7:patientId", nsmgr) != null
                                && xmlDocument.SelectSingleNode("//hl7:EventoSanitario//hl7:patientId", nsmgr).InnerText == "2.16.840.1.113883.2.9.4.3.2." + codiceFiscalePaziente)
                            {
                                var documentoGuid = xmlDocument.SelectSingleNode("//hl7:EventoSanitario//hl7:documentUniqueID", nsmgr).InnerText;
                                var respositoryId = xmlDocument.SelectSingleNode("//hl7:EventoSanitario//hl7:repositoryUniqueID", nsmgr).InnerText;
                                var classCode = xmlDocument.SelectSingleNode("//hl7:EventoSanitario//hl7:classCode", nsmgr).InnerText;
                                var dataCreazione = xmlDocument.SelectSingleNode("//hl7:EventoSanitario//hl7:creationTime", nsmgr).InnerText;
                                var statoDocumento = xmlDocument.SelectSingleNode("//hl7:EventoSanitario//hl7:documentStatus", nsmgr).InnerText;
                                var confidentiality = xmlDocument.SelectSingleNode("//hl7:EventoSanitario//hl7:confidentialityCode", nsmgr).InnerText;
                                var visibilita = confidentiality.Replace("2.16.840.1.113883.5.25.", string.Empty);

                                Prescription p = new Prescription();
                                // Each of the three known prefixes is stripped, e.g.
                                // "2.16.840.1.113883.2.9.4.3.6.ABC" gives PrescriptionId "ABC".
                                // CodificaMedir records the first two prefixes and is left empty
                                // for the third.
                                p.PrescriptionId = documentoGuid.Replace("2.16.840.1.113883.2.9.4.3.6.", "").Replace("2.16.840.1.113883.2.9.2.200.4.4.", "").Replace("2.16.840.1.113883.2.9.4.3.8.", "");
                                p.DataCreazione = !string.IsNullOrEmpty(dataCreazione) ? Convert.ToDateTime(dataCreazione).ToString("dd/MM/yyyy") : string.Empty;
                                // Contains rather than StartsWith is used, so the prefix is
                                // detected anywhere in the id. The first branch wins when both
                                // would match.
                                if (documentoGuid.Contains("2.16.840.1.113883.2.9.4.3.6."))
                                {
                                    p.CodificaMedir = "2.16.840.1.113883.2.9.4.3.6.";
                                }
                                else if (documentoGuid.Contains("2.16.840.1.113883.2.9.2.200.4.4."))
                                {
                                    p.CodificaMedir = "2.16.840.1.113883.2.9.2.200.4.4.";
                                }
                                else
                                {
                                    p.CodificaMedir = string.Empty;
                                }
                                p.RepositoryId = respositoryId;
                                p.TipoDocumento = classCode;
                                prescriptions.Add(p);
                            }
                        }
                    }
                }
                XmlSerializer provsSerializer = new XmlSerializer(prescriptions.GetType());
                using (StringWriter textWriter = new StringWriter())
                {
                    provsSerializer.Serialize(textWriter, prescriptions);
                    return textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the detailed outcome reports of submitted prescriptions, newest first, as XML.
        /// Each empty case throws its own message: no subscriptions, no subscription whose URN
        /// contains "esitoprescrizione", no messages, and no records left after the date filter.
        /// Every exception is logged and rethrown.
        /// </summary>
        public string EsitoAnaliticoInvii(string codiceFiscaleMedico, string data)
        {
            if (lanvedorServices == null)
                throw new ArgumentNullException("lanvedorServices", "Prima di invocare i servizi è necessario richiamare il metodo Login.");

            XmlDocument xmlEsitoAnalitico = new XmlDocument();

            try
            {
                var medicoId = "2.16.840.1.113883.2.9.4.3.2." + codiceFiscaleMedico;

                Elvetia.Lanvedor.Services.SubscriptionManagerReference.Subscription[] sottoscrizioni = lanvedorServices.subscriptionManager.GetSubscriptions(medicoId);

                List<Prescription> prescriptions = new List<Prescription>();
                List<Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationMessage> messages = new List<Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationMessage>();
                if (sottoscrizioni == null)
                {
                    throw new Exception("Nessuna sottoscrizione disponibile per il medico.");
                }

                // Array.Find returns the first subscription whose URN text contains
                // "esitoprescrizione". Only that subscription's messages are read.
                var sottoscrizioneEsitoInvio = Array.Find(sottoscrizioni, (SubscriptionManagerReference.Subscription sottoscrizione) => sottoscrizione.URN.ToString().Contains("esitoprescrizione"));
                if (sottoscrizioneEsitoInvio == null)
                {
                    throw new Exception("Sottoscrizione 'Esito Prescrizioni' non disponibile per il medico.");
                }

                NotificationBrokerReference.NotificationRequest nr = new NotificationBrokerReference.NotificationRequest();
                nr.AllMessages = true;
                nr.Identifier = new NotificationBrokerReference.Identifier();
                nr.Identifier.UniqueID = sottoscrizioneEsitoInvio.Identifier.UniqueID;

                Elvetia.Lanvedor.Services.NotificationBrokerReference.NotificationMessage[] elencoNotificationMessage = lanvedorServices.notificationBroker.GetNotification(nr);

                if (elencoNotificationMessage == null || elencoNotificationMessage.Length == 0)
                {
                    throw new Exception("Nessun esito invii presente.");
                }

                List<ElencoEsitoRicetteRecord> esitoRecords = new List<ElencoEsitoRicetteRecord>();

                foreach (var singoloMessage in elencoNotificationMessage)
                {
                    // Each message body must contain dataAccoglienza, codiceRicetta and messaggi
                    // under esitoAnalitico. A missing node throws NullReferenceException, which
                    // ends the whole call.
                    XmlDocument xmlSingoloEsito = new XmlDocument();
                    xmlSingoloEsito.LoadXml(singoloMessage.MessageBody);

                    //la libreria restituisce tutti gli esiti analitici, filtro client side gli esiti superiori al periodo selezionato
                    if (Convert.ToDateTime(xmlSingoloEsito.SelectSingleNode("//esitoAnalitico//dataAccoglienza").InnerText) < Convert.ToDateTime(data))
                        continue;

                    ElencoEsitoRicetteRecord esito = new ElencoEsitoRicetteRecord();
                    esito.dataAccoglienza = xmlSingoloEsito.SelectSingleNode("//esitoAnalitico//dataAccoglienza").InnerText;
                    esito.codRicetta = xmlSingoloEsito.SelectSingleNode("//esitoAnalitico//codiceRicetta").InnerText;
                    esito.errori = new List<Errore>();

                    // Every child of messaggi is one error. Its codice and descrizione are
                    // searched anywhere beneath that child.
                    foreach (XmlNode xmlNodeErrore in xmlSingoloEsito.SelectSingleNode("//esitoAnalitico//messaggi").ChildNodes)
                    {
                        Errore error = new Errore();
                        error.codice = xmlNodeErrore.SelectSingleNode(".//codice").InnerText;
                        error.descrizione = xmlNodeErrore.SelectSingleNode(".//descrizione").InnerText;
                        esito.errori.Add(error);
                    }
                    esitoRecords.Add(esito);

                }

                // This also fires when messages exist but all are dated before data.
                if (esitoRecords.Count <= 0)
                    throw new Exception("Nessun esito per le date richieste.");

                // Sorts by the raw text of dataAccoglienza, then codRicetta, using
                // culture-sensitive string comparison. Negating the result gives descending order:
                // of two records dated "B" and "A", "B" comes first.
                esitoRecords.Sort((ElencoEsitoRicetteRecord p1, ElencoEsitoRicetteRecord p2) =>
                {
                    int result = p1.dataAccoglienza.CompareTo(p2.dataAccoglienza);
                    if (result == 0)
                    {
                        result = p1.codRicetta.CompareTo(p2.codRicetta);
                    }

                    return -result;
                });

                // Builds
                // ElencoAnaliticoEsitoRicetteDTO/elencoEsitoRicetteRecords/ElencoEsitoRicetteRecord.
                // Each record holds dataAccoglienza, codRicetta and errori, with one Errori
                // element of codice and descrizione per error.
                XmlNode elencoEsitoRicetteDTO = xmlEsitoAnalitico.CreateElement("ElencoAnaliticoEsitoRicetteDTO");
                XmlNode xmlElencoEsitoRicetteRecords = xmlEsitoAnalitico.CreateElement("elencoEsitoRicetteRecords");

                foreach (ElencoEsitoRicetteRecord esito in esitoRecords)
                {
                    XmlNode elencoEsitoRicette = xmlEsitoAnalitico.CreateElement("ElencoEsitoRicetteRecord");
                    XmlNode dataAccoglienza = xmlEsitoAnalitico.CreateElement("dataAccoglienza");
                    dataAccoglienza.InnerText = esito.dataAccoglienza;
                    elencoEsitoRicette.AppendChild(dataAccoglienza);
                    // The dataAccoglienza variable is reused to create every child element,
                    // including codRicetta, codice and descrizione. The element names come from
                    // the CreateElement calls.
                    dataAccoglienza = xmlEsitoAnalitico.CreateElement("codRicetta");
                    dataAccoglienza.InnerText = esito.codRicetta;
                    elencoEsitoRicette.AppendChild(dataAccoglienza);

                    XmlNode errors = xmlEsitoAnalitico.CreateElement("errori");

                    foreach (Errore error in esito.errori)
                    {
                        XmlNode errori = xmlEsitoAnalitico.CreateElement("Errori");
                        dataAccoglienza = xmlEsitoAnalitico.CreateElement("codice");
                        dataAccoglienza.InnerText = error.codice;
                        errori.AppendChild(dataAccoglienza);
                        dataAccoglienza = xmlEsitoAnalitico.CreateElement("descrizione");
                        dataAccoglienza.InnerText = error.descrizione;
                        errori.AppendChild(dataAccoglienza);
                        errors.AppendChild(errori);
                    }

                    elencoEsitoRicette.AppendChild(errors);
                    xmlElencoEsitoRicetteRecords.AppendChild(elencoEsitoRicette);
                }

                elencoEsitoRicetteDTO.AppendChild(xmlElencoEsitoRicetteRecords);

                xmlEsitoAnalitico.AppendChild(elencoEsitoRicetteDTO);
                // InnerXml returns the document text without an XML declaration, because none was
                // added.
                return xmlEsitoAnalitico.InnerXml;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                throw;
            }
        }

        /// <summary>
        /// Reads the signing certificate's serial number from a per-operator file, whose relative
        /// path is resolved against the process's current directory. The whole file content is
        /// returned untrimmed. A missing file or a read failure gives an empty string.
        /// </summary>
        private string getCertificatoFirma(string codFis)
        {
            string cert = string.Empty;

            // Exists is checked first, and the try then covers read failures such as the file
            // being locked or removed between the check and the read.
            FileInfo file = new FileInfo("NORVATEC\\MEDIR\\" + codFis + "_firma.tmp");
            if (file.Exists)
            {
                try
                {
                    cert = File.ReadAllText("NORVATEC\\MEDIR\\" + codFis + "_firma.tmp");
                }
                catch (Exception)
                {
                    cert = string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
            return cert;
        }

        /// <summary>
        /// Does nothing, and does not change the Login state or lanvedorServices.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Does nothing, and does not clear lanvedorServices or the logger.
        /// </summary>
        public void Stop()
        {
        }
    }
}
