/*
 * Builds, signs and sends IHE XDS.b and health-record status requests as SOAP 1.2 messages, and
 * turns the replies into a document, a list of document entries, a status object or an Outcome.
 * The constructor reads required and optional entries from the regional parameter dictionary,
 * derives every service endpoint from its context and lets forced endpoints replace six of them.
 * Each public operation runs in the same order: pick the signing and authentication certificates,
 * build SAML attribute statements and an assertion whose issuer comes from GetIssuer, build the
 * XML body, wrap and sign it through GetSoapMessage, send it while blocking on the result, then
 * parse the reply. The read operations throw when parsing yields null. DocumentSend returns an
 * Outcome built by GetOutcome whether the reply succeeded or not.
 */
using CommonUtils.Utils.FSEINI;
using Eu.Teltaza.MilleCommons.Utility;
using FSEINI.Entities;
using MilleFSE;
using ServiceEnum = CommonUtils.Utils.FSEINI.ServiceEnum;
using CertificateTypeEnum = CommonUtils.Utils.FSEINI.CertificateTypeEnum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FSEINI.Cores
{
    public partial class LanvedorCore : AbstractCore
    {

        #region paths

        // context
        private static readonly string FSE_INFORMATIVE_DOCUMENT_RETRIEVAL_CONTEXT = "";
        /// <summary>
        /// These relative paths are turned into endpoints in the constructor through BuildEndpoint.
        /// Retrieval and provide share one context, as do search and remove, so each pair starts on
        /// the same service path unless a forced endpoint key separates them.
        /// </summary>
        private static readonly string FSE_CONSENTS_STATUS_CONTEXT = "";
        private static readonly string FSE_CONSENTS_REPORT_CONTEXT = "";
        private static readonly string FSE_DOCUMENTS_SEARCH_CONTEXT = "/documentregistry/v1";
        private static readonly string FSE_DOCUMENT_RETRIEVAL_CONTEXT = "/documentrepository/v1";
        private static readonly string FSE_GET_FSE_STATUS_CONTEXT = "/getstatofse/v1";
        private static readonly string FSE_METADATA_REPORT_CONTEXT = "";
        private static readonly string FSE_METADATA_REPORT_OUTCOME_CONTEXT = "";
        private static readonly string FSE_DOCUMENT_PROVIDE_CONTEXT = "/documentrepository/v1";
        private static readonly string FSE_UPDATE_DOCUMENT_SET_CONTEXT = "/documentregistryupdate/v1";
        private static readonly string FSE_REMOVE_DOCUMENTS_CONTEXT = "/documentregistry/v1";
        /// <summary>
        /// Built into ResourceEndpoint like the others. No forced override key exists for it.
        /// </summary>
        private static readonly string FSE_RESOURCE_CONTEXT = "/sts/wso2carbon-sts";

        // complete paths
        public string InformativeDocumentRetrievalEndpoint { get; set; } = string.Empty;
        /// <summary>
        /// These are public and settable, so a caller can change an endpoint after construction.
        /// Each operation reads its property at call time, not at construction.
        /// </summary>
        public string ConsentsStatusEndpoint { get; set; } = string.Empty;
        public string ConsentsReportEndpoint { get; set; } = string.Empty;
        /// <summary>
        /// The search endpoint can be replaced by the forcedEndpoint_DocumentsSearch parameter.
        /// Otherwise it uses the registry context, which it shares with removal.
        /// </summary>
        public string DocumentsSearchEndpoint { get; set; } = string.Empty;
        public string DocumentRetrievalEndpoint { get; set; } = string.Empty;
        /// <summary>
        /// This endpoint is used only by GetFseStatus. It can be replaced by
        /// forcedEndpoint_GetFseStatus.
        /// </summary>
        public string GetFseStatusEndpoint { get; set; } = string.Empty;
        public string MetadataReportEndpoint { get; set; } = string.Empty;
        public string MetadataReportOutcomeEndpoint { get; set; } = string.Empty;
        /// <summary>
        /// This endpoint has no forced override, so only its context and the base endpoint builder
        /// decide it.
        /// </summary>
        public string ResourceEndpoint { get; set; } = string.Empty;
        /// <summary>
        /// The Provide and Recovery sends both post here. The constructor lets
        /// forcedEndpoint_DocumentProvideAndRegister replace it.
        /// </summary>
        public string DocumentProvideAndRegisterEndpoint { get; set; } = string.Empty;
        public string UpdateDocumentSetEndpoint { get; set; } = string.Empty;
        public string RemoveDocumentsEndpoint { get; set; } = string.Empty;

        #endregion paths

        /// <summary>
        /// Taken from the mandatory logHelper parameter. The public methods call it without a null
        /// check, so it must not be null; GetCertificates is the one place that reads it with ?.
        /// </summary>
        private readonly DelegateLogHelper logHelper;

        /// <summary>
        /// Read from the mandatory senderApp parameter. It is passed into
        /// XDSB_GetAttributeStatements on every call, so it ends up in every assertion.
        /// </summary>
        public (string SenderAppId, string SenderAppName, string SenderAppEnvironment) SenderApp { get; private set; }

        /// <summary>
        /// When set, GetCertificates uses it instead of the embedded signing certificate for the
        /// region. The ?? there skips the embedded lookup altogether.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 ForcedSignCertificate { get; private set; }

        /// <summary>
        /// Same role as the forced signing certificate, but for the certificate handed to
        /// SendSoapMessage with each request.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 ForcedAuthCertificate { get; private set; }

        /// <summary>
        /// It is optional and passed, possibly null, as the last argument of GetSoapMessage on
        /// every call.
        /// </summary>
        public DelegateFunction_SignAssertion DelegateFunction_SignAssertion { get; private set; }

        /// <summary>
        /// The constructor's timeout argument overwrites this default as its last step.
        /// </summary>
        private int timeout = 80000;

        /// <summary>
        /// Reads its collaborators from the regional parameter dictionary. logHelper and senderApp
        /// are fetched with the indexer, so both keys must be present and hold the right types, or
        /// construction throws. The certificates and the signing delegate are optional and default
        /// to null. The log helper is also assigned to a static member of the helper library, so
        /// the core constructed last is the one that library logs through. Endpoints are built
        /// next, then the forced overrides are applied, and the timeout is stored at the end.
        /// </summary>
        public LanvedorCore(string domain, int timeout = 80000, Dictionary<string, object> regionalParams = null) : base(domain, regionalParams)
        {

            // A missing key makes the dictionary indexer throw KeyNotFoundException. A value of
            // another type makes the cast throw InvalidCastException.
            logHelper = (DelegateLogHelper)RegionalParams["logHelper"];

            // The stored object must be a boxed tuple of three strings in this order; the element
            // names in the cast do not matter. Any other type throws InvalidCastException here.
            SenderApp = ((string SenderAppId, string SenderAppName, string SenderAppEnvironment))RegionalParams["senderApp"];

            // A missing key or a stored null leaves the property null, and GetCertificates then
            // falls back to the embedded certificate. A present value that is not an
            // X509Certificate2 makes the cast throw.
            ForcedSignCertificate = RegionalParams.TryGetValue("signCertificate", out object signCertificateObj) ? (System.Security.Cryptography.X509Certificates.X509Certificate2)signCertificateObj : null;
            // Same pattern as the signing certificate, under the authCertificate key.
            ForcedAuthCertificate = RegionalParams.TryGetValue("authCertificate", out object authCertificateObj) ? (System.Security.Cryptography.X509Certificates.X509Certificate2)authCertificateObj : null;

            // When the key is absent the property stays null. Each operation still passes that
            // null along to GetSoapMessage.
            DelegateFunction_SignAssertion = RegionalParams.TryGetValue("delegatefunction_SignAssertion", out object delegateFunction_SignAssertionObj) ? (DelegateFunction_SignAssertion)delegateFunction_SignAssertionObj : null;

            // log
            MilleFSE.MilleFSE.LogHelper = logHelper;

            // INIZIALIZZAZIONE ENDPOINT
            // INFORMATIVE DOCUMENT
            InformativeDocumentRetrievalEndpoint = BuildEndpoint(FSE_INFORMATIVE_DOCUMENT_RETRIEVAL_CONTEXT);
            // Every endpoint is first built from its context through the base BuildEndpoint. The
            // consents, informative document, metadata and resource endpoints get no override
            // below, so they keep the value built here.
            ConsentsStatusEndpoint = BuildEndpoint(FSE_CONSENTS_STATUS_CONTEXT);
            ConsentsReportEndpoint = BuildEndpoint(FSE_CONSENTS_REPORT_CONTEXT);
            // Search and removal share a context, so these two start out equal. The forced keys
            // below can set them apart.
            DocumentsSearchEndpoint = BuildEndpoint(FSE_DOCUMENTS_SEARCH_CONTEXT);
            DocumentRetrievalEndpoint = BuildEndpoint(FSE_DOCUMENT_RETRIEVAL_CONTEXT);
            GetFseStatusEndpoint = BuildEndpoint(FSE_GET_FSE_STATUS_CONTEXT);
            MetadataReportEndpoint = BuildEndpoint(FSE_METADATA_REPORT_CONTEXT);
            MetadataReportOutcomeEndpoint = BuildEndpoint(FSE_METADATA_REPORT_OUTCOME_CONTEXT);
            // The resource endpoint comes from the STS context and is handled like the others.
            ResourceEndpoint = BuildEndpoint(FSE_RESOURCE_CONTEXT);
            DocumentProvideAndRegisterEndpoint = BuildEndpoint(FSE_DOCUMENT_PROVIDE_CONTEXT);
            UpdateDocumentSetEndpoint = BuildEndpoint(FSE_UPDATE_DOCUMENT_SET_CONTEXT);
            // Removal is built last. Its forced override follows with the other five below.
            RemoveDocumentsEndpoint = BuildEndpoint(FSE_REMOVE_DOCUMENTS_CONTEXT);

            // --- endpoint eventualmente forzati dai parametri regionali
            DocumentRetrievalEndpoint = RegionalParams.TryGetValue("forcedEndpoint_DocumentRetrieval", out object forcedEndpoint_DocumentRetrievalObj) && !string.IsNullOrWhiteSpace(forcedEndpoint_DocumentRetrievalObj as string) ? (string)forcedEndpoint_DocumentRetrievalObj : DocumentRetrievalEndpoint;
            // Retrieval just above and these five can each be replaced by a key named
            // forcedEndpoint_ plus the operation. The override applies only when the value is a
            // string that is not null, empty or whitespace. The as-cast turns any other type into
            // null, so a non-string value is ignored instead of failing the later cast, and the
            // endpoint built above is kept.
            DocumentsSearchEndpoint = RegionalParams.TryGetValue("forcedEndpoint_DocumentsSearch", out object forcedEndpoint_DocumentsSearchObj) && !string.IsNullOrWhiteSpace(forcedEndpoint_DocumentsSearchObj as string) ? (string)forcedEndpoint_DocumentsSearchObj : DocumentsSearchEndpoint;
            // Overrides the status endpoint under the same rule, using
            // forcedEndpoint_GetFseStatus.
            GetFseStatusEndpoint = RegionalParams.TryGetValue("forcedEndpoint_GetFseStatus", out object forcedEndpoint_GetFseStatusObj) && !string.IsNullOrWhiteSpace(forcedEndpoint_GetFseStatusObj as string) ? (string)forcedEndpoint_GetFseStatusObj : GetFseStatusEndpoint;
            // Overrides the endpoint used by both Provide and Recovery, since they share it in
            // DocumentSend.
            DocumentProvideAndRegisterEndpoint = RegionalParams.TryGetValue("forcedEndpoint_DocumentProvideAndRegister", out object forcedEndpoint_DocumentProvideAndRegisterObj) && !string.IsNullOrWhiteSpace(forcedEndpoint_DocumentProvideAndRegisterObj as string) ? (string)forcedEndpoint_DocumentProvideAndRegisterObj : DocumentProvideAndRegisterEndpoint;
            // Overrides the endpoint used only for the Update service.
            UpdateDocumentSetEndpoint = RegionalParams.TryGetValue("forcedEndpoint_UpdateDocumentSet", out object forcedEndpoint_UpdateDocumentSetObj) && !string.IsNullOrWhiteSpace(forcedEndpoint_UpdateDocumentSetObj as string) ? (string)forcedEndpoint_UpdateDocumentSetObj : UpdateDocumentSetEndpoint;
            // Overrides the endpoint used only for the Remove service.
            RemoveDocumentsEndpoint = RegionalParams.TryGetValue("forcedEndpoint_RemoveDocuments", out object forcedEndpoint_RemoveDocumentsObj) && !string.IsNullOrWhiteSpace(forcedEndpoint_RemoveDocumentsObj as string) ? (string)forcedEndpoint_RemoveDocumentsObj : RemoveDocumentsEndpoint;

            //
            this.timeout = timeout;

        }

        #region public methods
        /// <summary>
        /// Fetches one document by its repository and document unique ids. It loads the retrieval
        /// certificates, builds attribute statements for the practitioner and patient, creates an
        /// assertion and a RetrieveDocumentSetRequest body, then signs the message and blocks on
        /// the send. XDSB_GetDocument parses the raw reply. A null parse result becomes an
        /// exception listing every reported issue, while warnings are only logged.
        /// </summary>
        public override Document DocumentRetrieval(Practitioner practitioner, Proxy proxy, string patientIdentifier, string idDocumento, string idRepository, string idOrganizzazione, string typeCode)
        {

            // certificati per le chiamate (dalle api o xml)
            this.GetCertificates(ServiceEnum.Document_Retrieval, practitioner.CountyId, out var signCertificate, out var authCertificate);

            // delegate_sign_assertion eventualmente passato come parametro
            var delegate_sign_assertion = this.DelegateFunction_SignAssertion;

            // attribute statement
            var attributeStatements = MilleFSE.MilleFSE.XDSB_GetAttributeStatements(practitioner, patientIdentifier, this.SenderApp, ServiceEnum.Document_Retrieval);

            // The type attribute is added only when the flag is a boxed bool equal to true. A
            // string "true" or any other type leaves the statements as returned. It has to be
            // added before GetAssertion, because the assertion is built from this list.
            if (RegionalParams.TryGetValue("useTypeCodeInRetrieveDocument", out object useTypeCodeInRetrieveDocument) && useTypeCodeInRetrieveDocument is bool && (bool)useTypeCodeInRetrieveDocument)
            {
                // The code is wrapped as a one-item, parenthesised, quoted list: a typeCode of X
                // becomes ('X^^2.16.840.1.113883.6.1'). DocumentSend takes apart this same shape
                // with its trim and split.
                var codice = $"('{typeCode}^^2.16.840.1.113883.6.1')";
                // Each statement is a four-string tuple: attribute name, value, name format and
                // value type. The list returned by XDSB_GetAttributeStatements is changed in
                // place.
                attributeStatements.Add(("urn:oasis:names:tc:xspa:1.0:resource:hl7:type", codice, "urn:oasis:names:tc:SAML:2.0:attrname-format:uri", "http://www.w3.org/2001/XMLSchema#string"));
            }

            // recupero asserzione e creo token di sicurezza
            var assertion = SoapManager.SoapManager.GetAssertion(GetIssuer(practitioner, signCertificate, RegionalParams), practitioner.FiscalCode + "^^^&2.16.840.1.113883.2.9.4.3.2&ISO", 240, "urn:oasis:names:tc:SAML:2.0:ac:classes:X509", attributeStatements);

            // creo il body del messaggio
            var bodyContent = $@"<RetrieveDocumentSetRequest xmlns=""urn:ihe:iti:xds-b:2007"">
                                    <DocumentRequest>
                                        <RepositoryUniqueId>{idRepository}</RepositoryUniqueId>
                                        <DocumentUniqueId>{idDocumento}</DocumentUniqueId>
                                    </DocumentRequest>
                                 </RetrieveDocumentSetRequest>";

            // creo il messaggio xml finale
            var endpoint = DocumentRetrievalEndpoint;
            // The same endpoint is used as the message's addressing target and as the send target.
            // The same action string is passed again to SendSoapMessage, so both must change
            // together.
            var xmlMessage = GetSoapMessage(bodyContent, assertion, Utility.SoapClient.SoapVersion.Soap12, signCertificate, "urn:ihe:iti:2007:RetrieveDocumentSet", endpoint, logHelper, delegate_sign_assertion);
            // The endpoint is logged only after the message is built. A failure while signing
            // therefore leaves no endpoint entry for this call.
            logHelper.LogInfo($"endpoint DocumentRetrieval: {endpoint}");

            // effettuo la chiamata
            var parsedResult = MilleFSE.MilleFSE.XDSB_GetDocument(SoapManager.SoapManager.SendSoapMessage(endpoint, xmlMessage, authCertificate, "urn:ihe:iti:2007:RetrieveDocumentSet", false, Utility.SoapClient.SoapVersion.Soap12, 60, "RetrieveDocument", logHelper).Result, out var outList_SoapIssues, out var warnings);

            // se parsedResult è null errore
            if (parsedResult == null)
            {
                // Reached when XDSB_GetDocument returns null for the reply. The send is awaited
                // with .Result, so it blocks the thread, and a faulted task throws
                // AggregateException before this point instead of arriving here.
                var error = "Recupero documento fallito";
                // Each issue is a pair written as " - text (code)", with the second item first. An
                // issue ("E1", "bad id") gives the line " - bad id (E1)". With no issues the
                // message stays as the bare base text.
                if (outList_SoapIssues != null && outList_SoapIssues.Count > 0)
                {
                    error = $"{error}:{Environment.NewLine}{string.Join(Environment.NewLine, outList_SoapIssues.Select(i => $" - {i.Item2} ({i.Item1})"))}";
                }
                // The error log and the exception get the same text, so both carry the full issue
                // list.
                logHelper.LogError(error);
                // A plain Exception is thrown, so callers can tell this failure apart only by its
                // message, not by its type.
                throw new Exception(error);
            }

            //
            if (warnings != null && warnings.Count > 0)
            {
                // Warnings use the same line format as issues but do not stop the call. They are
                // written at info level and the parsed document is still returned.
                var warning = $"Recupero documento con warning:{Environment.NewLine}{string.Join(Environment.NewLine, warnings.Select(i => $" - {i.Item2} ({i.Item1})"))}";
                logHelper.LogInfo(warning);
            }

            //
            return parsedResult;

        }

        /// <summary>
        /// Queries the registry for the patient's Approved entries authored by the practitioner,
        /// optionally limited by creation time and by class and type codes, through an ebXML
        /// AdhocQueryRequest. The raw reply is then mapped to a DocumentsInfoList. Each optional
        /// filter becomes a Slot string that stays empty when the filter is absent, so the body
        /// template can insert all four slots unconditionally. A null list from the parser becomes
        /// an exception listing the reported issues.
        /// </summary>
        public override DocumentsInfoList DocumentsSearch(Practitioner practitioner, Proxy proxy, string patientIdentifier, DateTime? start, DateTime? finish, string highDocumentTypeFilter = null, string middleDocumentTypeFilter = null)
        {

            // certificati per le chiamate (dalle api o xml)
            this.GetCertificates(ServiceEnum.Document_Search, practitioner.CountyId, out var signCertificate, out var authCertificate);

            // delegate_sign_assertion eventualmente passato come parametro
            var delegate_sign_assertion = this.DelegateFunction_SignAssertion;

            // attribute statement
            var attributeStatements = MilleFSE.MilleFSE.XDSB_GetAttributeStatements(practitioner, patientIdentifier, this.SenderApp, ServiceEnum.Document_Search);

            // 
            var addHighDocumentTypeFilter = true;   // filtro filtro per tipo (Profilo sanitario sintetico, Lettera di Dimissione, ecc..)
            // Both flags are fixed to true, so class and type filtering is done by the registry
            // through query slots, and null is later handed to the parser as its local filters.
            // Setting a flag to false drops that slot and passes the raw filter string to the
            // parser instead.
            var addMiddleDocumentTypeFilter = true; // filtro filtro per tipo specifico (Medical documents, Medical imaging reports, ecc..)

            //
            var highSlot = string.Empty;
            // A null, empty or whitespace filter leaves highSlot empty, and the query then covers
            // every class code.
            if (addHighDocumentTypeFilter && !string.IsNullOrWhiteSpace(highDocumentTypeFilter))
            {
                // The filter is a pipe-separated list. Each part is quoted and the parts are
                // joined inside parentheses, so A|B gives ('A','B'). Empty parts remain as ''
                // entries: A| gives ('A','').
                var pos = highDocumentTypeFilter.Split(new char[] { '|' });
                var argument = $"({string.Join(",", pos.Select(i => $"'{i}'"))})";

                // The class codes go into the $XDSDocumentEntryClassCode slot. Unlike the type
                // filter, this filter is not copied into the assertion.
                highSlot = $@"<ns2:Slot name=""$XDSDocumentEntryClassCode"">
                                        <ns2:ValueList>
					                    <ns2:Value>{argument}</ns2:Value>
                                        </ns2:ValueList>
                                    </ns2:Slot>";
            }

            //
            var middleSlot = string.Empty;
            // Same rule as the class filter: a blank value leaves middleSlot empty and adds no
            // type attribute to the assertion.
            if (addMiddleDocumentTypeFilter && !string.IsNullOrWhiteSpace(middleDocumentTypeFilter))
            {
                // Every occurrence of the code-system prefix with its trailing dot is removed
                // before splitting, so full and bare codes both work: 2.16.840.1.113883.6.1.X|Y
                // gives X and Y. The ?. never meets null here, because the check above already
                // rejected blank input.
                var pos = middleDocumentTypeFilter?.Replace("2.16.840.1.113883.6.1.", "").Split(new char[] { '|' });
                // Each code gets the code system back as a ^^ suffix: X|Y gives
                // ('X^^2.16.840.1.113883.6.1','Y^^2.16.840.1.113883.6.1').
                var argument = $"({string.Join(",", pos.Select(i => $"'{i}^^2.16.840.1.113883.6.1'"))})";

                // The same argument is used twice: here in the $XDSDocumentEntryTypeCode slot and
                // just below as the hl7:type attribute statement. The statement must be added
                // before GetAssertion further down, because the assertion is built from the list
                // at that point.
                middleSlot = $@"<ns2:Slot name=""$XDSDocumentEntryTypeCode"">
                                        <ns2:ValueList>
					                    <ns2:Value>{argument}</ns2:Value>
                                        </ns2:ValueList>
                                    </ns2:Slot>";

                // e vado a modificare anche l'asserzione per poter filtrare su questo argomento
                attributeStatements.Add(("urn:oasis:names:tc:xspa:1.0:resource:hl7:type", argument, "urn:oasis:names:tc:SAML:2.0:attrname-format:uri", "http://www.w3.org/2001/XMLSchema#string"));
            }

            //
            var startSlot = string.Empty;
            // The slot is left out when start is null. Otherwise the value is written as 14
            // digits, year down to seconds, with no separators and no time-zone conversion, so a
            // time of 09:05:03 ends in 090503.
            if (start != null)
            {
                // The bound is sent as a creation-time-from parameter of the stored query, in the
                // same 14-digit form as the upper bound.
                startSlot = $@"<ns2:Slot name=""$XDSDocumentEntryCreationTimeFrom"">
					                    <ns2:ValueList>
					                    <ns2:Value>{start:yyyyMMddHHmmss}</ns2:Value>
					                    </ns2:ValueList>
				                    </ns2:Slot>";
            }

            //
            var finishSlot = string.Empty;
            // The two bounds are independent, so either one can be sent alone. With both null, the
            // query has no time limit.
            if (finish != null)
            {
                // The upper bound uses the same format and goes into the creation-time-to slot.
                finishSlot = $@"<ns2:Slot name=""$XDSDocumentEntryCreationTimeTo"">
					                    <ns2:ValueList>
					                    <ns2:Value>{finish:yyyyMMddHHmmss}</ns2:Value>
					                    </ns2:ValueList>
				                    </ns2:Slot>";
            }

            // recupero asserzione e creo token di sicurezza
            var assertion = SoapManager.SoapManager.GetAssertion(GetIssuer(practitioner, signCertificate, RegionalParams), practitioner.FiscalCode + "^^^&2.16.840.1.113883.2.9.4.3.2&ISO", 240, "urn:oasis:names:tc:SAML:2.0:ac:classes:X509", attributeStatements);

            // authorPerson
            var authorPerson = "" + practitioner.FiscalCode + "^^^^^^^^&amp;2.16.840.1.113883.2.9.4.3.2&amp;ISO";

            // creo il body del messaggio
            var bodyContent = $@"<ns5:AdhocQueryRequest xmlns:ns2=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0"" xmlns:ns3=""urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0"" xmlns:ns4=""urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0"" xmlns:ns5=""urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0"" id=""ec0119fe-5d40-4842-bdda-43b1fac3c198"">
			                        <ns5:ResponseOption returnComposedObjects=""true"" returnType=""LeafClass""/>
			                        <ns2:AdhocQuery id=""urn:uuid:14d4debf-8f97-4251-9a74-a90016b0af0d"">
				                        <ns2:Slot name=""$XDSDocumentEntryPatientId"">
					                        <ns2:ValueList>
						                        <ns2:Value>'{patientIdentifier}^^^&amp;2.16.840.1.113883.2.9.4.3.2&amp;ISO'</ns2:Value>
					                        </ns2:ValueList>
				                        </ns2:Slot>
                                        <ns2:Slot name=""$XDSDocumentEntryAuthorPerson"">
                                            <ns2:ValueList>
                                                <ns2:Value>'{authorPerson}'</ns2:Value>
                                            </ns2:ValueList>
                                        </ns2:Slot>
				                        <ns2:Slot name=""$XDSDocumentEntryStatus"">
					                        <ns2:ValueList>
						                        <ns2:Value>('urn:oasis:names:tc:ebxml-regrep:StatusType:Approved')</ns2:Value>
					                        </ns2:ValueList>
				                        </ns2:Slot>
				                        {startSlot}
				                        {finishSlot}
                                        {highSlot}
                                        {middleSlot}
			                        </ns2:AdhocQuery>
		                        </ns5:AdhocQueryRequest>";

            // creo il messaggio xml finale
            var endpoint = DocumentsSearchEndpoint;
            // The body above fixes the query id, the patient id with its assigning-authority
            // suffix, the practitioner as author person and the Approved status, followed by the
            // four optional slots. Ampersands are written as &amp; because the template is raw
            // XML. The message is signed with the RegistryStoredQuery action, and the same action
            // is passed again to the send.
            var xmlMessage = GetSoapMessage(bodyContent, assertion, Utility.SoapClient.SoapVersion.Soap12, signCertificate, "urn:ihe:iti:2007:RegistryStoredQuery", endpoint, logHelper, delegate_sign_assertion);
            // As in DocumentRetrieval, the endpoint is logged after signing and before the
            // blocking send.
            logHelper.LogInfo($"endpoint DocumentsSearch: {endpoint}");

            // effettuo la chiamata
            var parsedResult = SoapManager.SoapManager.SendSoapMessage(endpoint, xmlMessage, authCertificate, "urn:ihe:iti:2007:RegistryStoredQuery", false, Utility.SoapClient.SoapVersion.Soap12, 60, "FindDocuments", logHelper).Result;

            //
            middleDocumentTypeFilter = middleDocumentTypeFilter?.Replace("2.16.840.1.113883.6.1.", "");

            // se ho filtrato qui per il tipo di documento
            var highFilter = addHighDocumentTypeFilter ? null : highDocumentTypeFilter;

            // se ho filtrato qui per il sottotipo di documento
            var middleFilter = addMiddleDocumentTypeFilter ? null : middleDocumentTypeFilter;

            //
            var documentsInfoList = MilleFSE.MilleFSE.XDSB_GetDocumentsInfoList(practitioner, highFilter, middleFilter, parsedResult, out List<(string, string)> outList_SoapIssues, out List<(string, string)> warnings);

            // se documentsInfoList è null errore
            if (documentsInfoList == null)
            {
                // Reached when XDSB_GetDocumentsInfoList returns null. Before that call, the type
                // filter was stripped of its code-system prefix, and because both flags are true
                // both local filters were set to null, so the parser received the raw reply
                // without filters.
                var error = "Recupero lista documenti fallito";
                if (outList_SoapIssues != null && outList_SoapIssues.Count > 0)
                {
                    // Issues are listed one per line as " - text (code)" after the base message
                    // and a colon.
                    error = $"{error}:{Environment.NewLine}{string.Join(Environment.NewLine, outList_SoapIssues.Select(i => $" - {i.Item2} ({i.Item1})"))}";
                }
                // The same text is logged as an error and thrown, so the caller's message matches
                // the log.
                logHelper.LogError(error);
                // A plain Exception, with the message as the only way to tell this failure apart.
                throw new Exception(error);
            }

            //
            if (warnings != null && warnings.Count > 0)
            {
                // Warnings do not stop the search. They are logged at info level and the list is
                // still returned.
                var warning = $"Recupero lista documenti con warning:{Environment.NewLine}{string.Join(Environment.NewLine, warnings.Select(i => $" - {i.Item2} ({i.Item1})"))}";
                // Logged at info level, like the warnings in the other read operations.
                logHelper.LogInfo(warning);
            }

            // restituisco il risultato finale
            return documentsInfoList;

        }

        /// <summary>
        /// Provides, replaces, updates the metadata of, or removes a document, depending on
        /// service. For Provide, Recovery and Update, typeCodeConcat becomes the hl7:type assertion
        /// attribute. Its bare code is then cut out for the body: ('X^^2.16.840.1.113883.6.1')
        /// loses the parentheses and quotes at both ends and is cut at the first caret, giving X,
        /// while a null input gives null. The service also picks the SOAP action and endpoint. A
        /// failed reply does not throw: it is parsed, logged and turned into an Outcome.
        /// </summary>
        public override Outcome DocumentSend(Practitioner practitioner, string patientIdentifier, byte[] pdf, string visibility, bool isSSN, string versionInfo, string uniqueIdToSend, string uniqueIdToUpdateOrDelete, string entryUUIDToUpdateOrDelete, string workflowInstanceId, string classCode, string typeCodeConcat, ServiceEnum service)
        {

            // certificati per le chiamate (dalle api o xml)
            this.GetCertificates(service, practitioner.CountyId, out var signCertificate, out var authCertificate);

            // delegate_sign_assertion eventualmente passato come parametro
            var delegate_sign_assertion = this.DelegateFunction_SignAssertion;

            // attribute statement
            var attributeStatements = MilleFSE.MilleFSE.XDSB_GetAttributeStatements(practitioner, patientIdentifier, this.SenderApp, service);

            // eventuali attribute statements aggiuntivi
            if (service == ServiceEnum.Document_Provide || service == ServiceEnum.Document_Recovery || service == ServiceEnum.Document_Update)
            {
                // type_code
                attributeStatements.Add(("urn:oasis:names:tc:xspa:1.0:resource:hl7:type", typeCodeConcat, "urn:oasis:names:tc:SAML:2.0:attrname-format:uri", "http://www.w3.org/2001/XMLSchema#string"));
            }

            // typecode
            var typeCode = typeCodeConcat?.Trim(new char[] { '(', ')', '\'' })?.Split(new char[] { '^' })[0];

            // recupero asserzione e creo token di sicurezza
            var assertion = SoapManager.SoapManager.GetAssertion(GetIssuer(practitioner, signCertificate, RegionalParams), practitioner.FiscalCode + "^^^&2.16.840.1.113883.2.9.4.3.2&ISO", 240, "urn:oasis:names:tc:SAML:2.0:ac:classes:X509", attributeStatements);

            // pdf
            string pdfBase64 = pdf != null ? Convert.ToBase64String(pdf) : null;

            // creo il body del messaggio
            var bodyContent = GetXDSbBody(service, practitioner, patientIdentifier, pdfBase64, visibility, isSSN, versionInfo, uniqueIdToSend, uniqueIdToUpdateOrDelete, entryUUIDToUpdateOrDelete, workflowInstanceId, classCode, typeCode);

            // creo il messaggio xml finale
            string action;
            // The switch below assigns both action and endpoint in every case that does not throw,
            // so both are set when the message is built.
            string endpoint;
            // The version is Soap12 for every service and is passed unchanged to both
            // GetSoapMessage and the send.
            Utility.SoapClient.SoapVersion soapVersion = Utility.SoapClient.SoapVersion.Soap12;
            // Maps each service to its IHE transaction. Provide and Recovery share
            // ProvideAndRegisterDocumentSet-b and its endpoint, Update uses UpdateDocumentSet and
            // Remove uses RemoveDocuments.
            switch (service)
            {
                case ServiceEnum.Document_Provide:
                // Recovery reuses the provide transaction. What makes it a replacement is the RPLC
                // association that GetXDSbBody adds to its body.
                case ServiceEnum.Document_Recovery:
                    action = "urn:ihe:iti:2007:ProvideAndRegisterDocumentSet-b";
                    endpoint = DocumentProvideAndRegisterEndpoint;
                    // Both cases post to DocumentProvideAndRegisterEndpoint, so overriding it
                    // affects first sends and replacements alike.
                    break;

                case ServiceEnum.Document_Update:
                    // Update sends metadata only, with no Document element, to the registry-update
                    // endpoint.
                    action = "urn:ihe:iti:2010:UpdateDocumentSet";
                    endpoint = UpdateDocumentSetEndpoint;
                    break;

                // Remove sends a RemoveObjectsRequest naming only the entry UUID. The pdf, type
                // code and visibility play no part in that body.
                case ServiceEnum.Document_Remove:
                    action = "urn:ihe:iti:2007:RemoveDocuments";
                    endpoint = RemoveDocumentsEndpoint;
                    break;

                // Any other service throws here, but only after the certificates were loaded and
                // the assertion, the base64 PDF and the body were built, because those steps come
                // first.
                default:
                    throw new ArgumentOutOfRangeException(nameof(service), $"No XDS.b action mapping for {nameof(ServiceEnum)} value: {service}");
            }

            //
            var xmlMessage = GetSoapMessage(bodyContent, assertion, soapVersion, signCertificate, action, endpoint, logHelper, delegate_sign_assertion);

            // effettuo la chiamata
            logHelper.LogInfo($"endpoint {service}: {endpoint}");
            // The reply is turned into a result carrying IsSuccess, the issue list, a primary
            // error and a trace id. The failure log reads the primary error through ?., so a
            // failure without one logs empty fields instead of throwing.
            var parsedResult = SoapManager.SoapManager.ParseSoapResponse(SoapManager.SoapManager.SendSoapMessage(endpoint, xmlMessage, authCertificate, action, false, soapVersion, 60, $"{service}", logHelper).Result);

            //
            if (!parsedResult.IsSuccess)
                logHelper.LogError($"SOAP Fault - Code: {parsedResult.PrimaryError?.Code}, Description: {parsedResult.PrimaryError?.Description}, Severity: {parsedResult.PrimaryError?.Severity}, TraceId: {parsedResult.TraceId}");
            else
                logHelper.LogInfo($"SOAP Success - TraceId: {parsedResult.TraceId}");

            // interpreto la risposta
            return this.GetOutcome(parsedResult);

        }

        /// <summary>
        /// Folds a parsed SOAP result into an Outcome. Error and warning issues are each turned
        /// into lines, using the description, or the code when the description is blank, and
        /// dropping issues where both are blank. An error with no description and code E7 becomes "
        /// - ERROR: E7". The code, message and error text then depend on IsSuccess, HasErrors,
        /// HasWarnings and TraceId. LockAccount is always false.
        /// </summary>
        private Outcome GetOutcome(SoapManager.SoapResponseResult parsedResult)
        {

            // raggruppo gli errori
            var errors = parsedResult.Issues.Where(i => i.Severity == SoapManager.Severity.Error).Select(i => string.IsNullOrWhiteSpace(i.Description) ? i.Code : i.Description).Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => $" - ERROR: {s}");

            // raggruppo gli warning
            var warnings = parsedResult.Issues.Where(i => i.Severity == SoapManager.Severity.Warning).Select(i => string.IsNullOrWhiteSpace(i.Description) ? i.Code : i.Description).Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => $" - WARNING: {s}");

            // messaggi
            var error = string.Join(Environment.NewLine, errors);
            // Lines are joined with newlines. When no issue matches, the join gives an empty
            // string, and on failure the error text then falls back to "Unknown error".
            var warning = string.Join(Environment.NewLine, warnings);

            // codice esito
            var resultCode = !parsedResult.IsSuccess ? parsedResult.PrimaryError?.Code ?? (parsedResult.HasErrors ? ERRORS_CODE : parsedResult.HasWarnings ? WARNINGS_CODE : ERRORS_CODE) : OK_CODE;

            // messaggio di success
            var message = parsedResult.IsSuccess ? parsedResult.HasWarnings ? "Success (with warnings)" : "Success" : string.Empty;
            // Just above, a success gets OK_CODE. A failure takes the primary error's code;
            // without one it gets ERRORS_CODE, or WARNINGS_CODE only when the result has warnings
            // and no errors. The message starts as Success or Success (with warnings) on success,
            // and as empty on failure.
            if (!string.IsNullOrWhiteSpace(parsedResult.TraceId))
            {
                // A trace id T is appended in parentheses to a non-empty message, so a success
                // with warnings gives "Success (with warnings) (traceId=T)". A failure, whose
                // message is empty, gets just "traceId=T".
                message = !string.IsNullOrWhiteSpace(message) ? $"{message} (traceId={parsedResult.TraceId})" : $"traceId={parsedResult.TraceId}";
            }

            //
            var outcome = new Outcome
            {
                Code = resultCode,
                Message = message,
                Warning = warning,
                Error = parsedResult.IsSuccess ? string.Empty : (!string.IsNullOrEmpty(error) ? error : "Unknown error"),
                LockAccount = false
            };

            // Only IsSuccess decides whether Error is filled, so error issues on a successful
            // result are dropped. Warnings are kept in both cases.
            return outcome;

        }

        /// <summary>
        /// Builds the ebXML body for a send. Remove yields a RemoveObjectsRequest naming
        /// entryUUIDToUpdateOrDelete. Update yields a short SubmitObjectsRequest with the
        /// administrative slot, event codes, the entry unique id, the content type and the
        /// submission-set id, plus the previous version inside the HasMember association. Every
        /// other service gets the full document-entry and submission-set metadata, Recovery adds an
        /// RPLC association, and Provide and Recovery are then wrapped with the base64 document.
        /// </summary>
        private static string GetXDSbBody(ServiceEnum service, Practitioner practitioner, string patientIdentifier, string pdfBase64, string visibility, bool isSSN, string versionInfo, string uniqueIdToSend, string uniqueIdToUpdateOrDelete, string entryUUIDToUpdateOrDelete, string workflowInstanceId, string classCode, string typeCode)
        {

            // Assigned on each of the three paths below. Provide and Recovery assign it once more
            // at the end to add the wrapper.
            string bodyContent;

            // operazione da fare per l'action
            if (ServiceEnum.Document_Remove.Equals(service))
            {

                // body
                bodyContent = $@"<ns6:RemoveObjectsRequest xmlns:ns3=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0"" xmlns:ns6=""urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0"">
                                        <ns3:ObjectRefList>
                                            <ns3:ObjectRef id=""{entryUUIDToUpdateOrDelete}""/>
                                        </ns3:ObjectRefList>
                                </ns6:RemoveObjectsRequest>";

            }
            else
            {

                // gli id
                string submissionSetValue = "SubmissionSet00";
                // Local symbolic ids tie the parts of the request together. Classifications,
                // external identifiers, associations and the Document element all refer to
                // DocumentEntry00 or SubmissionSet00 through these two variables, so a change here
                // moves every reference at once.
                string extrinsicObjectValue = "DocumentEntry00";

                // body private uid
                Random rand = new Random();
                // The submission-set unique id is a fixed prefix, then local time as 14 digits,
                // then a nine-digit random number from 100000000 to 999999998, since Next excludes
                // its upper bound. A new Random is created on each call.
                string uid = $"2.16.840.1.113883.2.9.2.200.4.3.{DateTime.Now.ToString("yyyyMMddHHmmss")}.{rand.Next(100000000, 999999999)}";

                // Update refers to the existing entry by the unique id it already has. Every other
                // service uses the id chosen for the new document.
                string uniqueId = ServiceEnum.Document_Update.Equals(service) ? uniqueIdToUpdateOrDelete : uniqueIdToSend;

                // metadati
                string docSourceId = "2.16.840.1.113883.2.9.4.1.1." + practitioner.CountyId + practitioner.Asl;
                // Like docSourceId just above, which joins its fixed prefix directly with CountyId
                // and Asl (county 12 and Asl 3 give a suffix of 123), the repository id is a fixed
                // value and not a parameter.
                string repositoryUniqueId = "2.16.840.1.113883.2.9.2.200.4.5.200001";
                // Asl.Last() takes the final character, so county 12 with Asl 103 gives ASL3 at
                // the start and 12103 at the end. An empty or null Asl makes Last throw.
                string authorInstitution = $"ASL{practitioner.Asl.Last()}^^^^^&amp;2.16.840.1.113883.2.9.4.1.1&amp;ISO^^^^{practitioner.CountyId}{practitioner.Asl}";
                // The fields are caret-separated: fiscal code, surname, name, the empty fields,
                // then the assigning authority, with &amp; already escaped for the XML template.
                string authorPerson = practitioner.FiscalCode + "^" + practitioner.Surname + "^" + practitioner.Name + "^^^^^^&amp;2.16.840.1.113883.2.9.4.3.2&amp;ISO";
                // The same author institution, person and role go into both the document-entry and
                // the submission-set author classifications.
                string authorRole = "APR";
                // The patient id uses the same caret form. It is reused for sourcePatientId and
                // for both patientId external identifiers.
                string patientId = patientIdentifier + "^^^&amp;2.16.840.1.113883.2.9.4.3.2&amp;ISO";

                // ora e data in formato specificatamente usato in questa chiamata
                var dateTime_XDSSpecificFormat = DateTime.UtcNow.ToString("yyyyMMddHHmmss");

                // regimi
                string administrativeRequestCode = isSSN ? "SSN^Regime SSN" : "NOSSN^Regime privato";

                //
                string CONTENT_TYPE_CODE_VALUE = "OBS";
                // These fixed content-type and format values, with their display names, are shared
                // by both submit bodies. The creation and submission times just above use UTC,
                // unlike the local time inside uid. The regime slot value depends only on isSSN.
                string CONTENT_TYPE_CODE_DESCRIPTION = "Documento stato di salute";
                string FORMAT_CODE_VALUE = "2.16.840.1.113883.2.9.10.1.4.1.1";
                string FORMAT_CODE_DESCRIPTION = "Profilo Sanitario Sintetico";

                // visibility
                var confidentialityCode = visibility?.Split(new char[] { '|' })[0];
                // visibility is a pipe list whose first part is the confidentiality code and whose
                // remaining parts are event codes. V|P97|P99 gives V, described as Very
                // Restricted, and R gives Restricted. Anything else, a null visibility included,
                // is described as Normal, while the code itself is sent as given.
                var confidentialityCodeDescription = "V".Equals(confidentialityCode) ? "Very Restricted" : "R".Equals(confidentialityCode) ? "Restricted" : "Normal";
                // Everything after the first part becomes the event code list, so a visibility
                // without a pipe gives an empty list and no event classifications. A null
                // visibility makes this null, and the Select below then throws, so every service
                // except Remove needs a value.
                IEnumerable<string> HEALTHDATA_SERVICE_EVENT_CODE_LIST = visibility?.Split(new char[] { '|' })?.Skip(1);

                // codici di oscuramento, uno dopo l'altro
                var referenceIdList = string.Join("\n", HEALTHDATA_SERVICE_EVENT_CODE_LIST.Select((code, index) =>
               {
                   // One Classification is built per event code, with an id numbered by position:
                   // eventCodeList0, eventCodeList1 and so on. P97, P98 and P99 get their Italian
                   // display names, and any other code gets an empty name. The joined text, held
                   // in referenceIdList, is placed in both submit bodies.
                   return $@"<Classification classificationScheme=""urn:uuid:2c6b8cb7-8b2a-4051-b291-b1ae6a575ef4""
                                                                                                                              classifiedObject=""{extrinsicObjectValue}""
                                                                                                                              id=""eventCodeList{index}""
                                                                                                                              nodeRepresentation=""{code}"" 
                                                                                                                              objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                                                                                    
                                                                                                                    <Slot name=""codingScheme"">
                                                                                                                        <ValueList>
                                                                                                                            <Value>2.16.840.1.113883.2.9.3.3.6.1.3</Value>
                                                                                                                        </ValueList>
                                                                                                                    </Slot>

                                                                                                                    <Name>
                                                                                                                        <LocalizedString value=""{(code == "P97" ? "Oscuramento al genitore" : code == "P98" ? "Oscuramento all’assistito" : code == "P99" ? "Oscuramento del documento" : "")}""
                                                                                                                                         charset=""UTF-8"" xml:lang=""it-IT""/>
                                                                                                                    </Name>
                                                                                                              </Classification>";
               }));

                // se c'è referenceIdList
                string referenceIdListBlock;
                // The actual referenceIdList slot carries workflowInstanceId. It is built only for
                // Provide and Recovery with a non-blank id, and only the full body includes it.
                if (!string.IsNullOrWhiteSpace(workflowInstanceId) && (ServiceEnum.Document_Provide.Equals(service) || ServiceEnum.Document_Recovery.Equals(service)))
                {
                    // The workflow id is inserted as the slot's only value.
                    referenceIdListBlock = $@"<Slot name=""urn:ihe:iti:xds:2013:referenceIdList"">
                                                                        <ValueList>
                                                                            <Value>{workflowInstanceId}</Value>
                                                                        </ValueList>
                                                                    </Slot>";
                }
                else
                {
                    // Left empty otherwise. In the same way, the RPLC association below is built
                    // only for Recovery, pointing from the new entry to the entry UUID being
                    // replaced. The PreviousVersion slot is built only for Update, where it sits
                    // inside the HasMember association.
                    referenceIdListBlock = string.Empty;
                }

                // relazione di sostituzione
                string replacementRelation = ServiceEnum.Document_Recovery.Equals(service) ? $@"<Association associationType=""urn:ihe:iti:2007:AssociationType:RPLC""
                                                              id=""ID_replace_1""
                                                              objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Association""
                                                              sourceObject=""{extrinsicObjectValue}""
                                                              targetObject=""{entryUUIDToUpdateOrDelete}"" />" : string.Empty;

                // slot version info
                string versionInfoSlot = ServiceEnum.Document_Update.Equals(service) ? $@"<Slot name=""PreviousVersion"">
				                                    <ValueList>
					                                    <Value>{versionInfo}</Value>
				                                    </ValueList>
			                                    </Slot>" : string.Empty;

                // body
                if (ServiceEnum.Document_Update.Equals(service)) // META1
                {
                    // body
                    bodyContent = $@"<SubmitObjectsRequest xmlns=""urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0"">
                                                <RegistryObjectList xmlns=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0"">
                                                    <ExtrinsicObject id=""{extrinsicObjectValue}"" 
                                                                     mimeType=""application/pdf+text/x-cda-r2+xml"" 
                                                                     objectType=""urn:uuid:7edca82f-054d-47f2-a032-9b2a5b5186c1"" 
                                                                     status=""urn:oasis:names:tc:ebxml-regrep:StatusType:Approved"">

                                                        <Slot name=""urn:ita:2022:administrativeRequest"">
                                                            <ValueList>
                                                                <Value>{administrativeRequestCode}</Value>
                                                            </ValueList>
                                                        </Slot>

                                                        {referenceIdList}       

                                                        <ExternalIdentifier id=""XDSDocumentEntry.uniqueId""
                                                                            identificationScheme=""urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab""  
                                                                            registryObject=""{extrinsicObjectValue}"" 
                                                                            value=""{uniqueId}""
                                                                            objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:ExternalIdentifier"">
                                                            <Name>
                                                                <LocalizedString charset=""UTF-8"" value=""XDSDocumentEntry.uniqueId"" xml:lang=""en-US""/>
                                                            </Name>
                                                        </ExternalIdentifier>

                                                    </ExtrinsicObject>

                                                    <RegistryPackage id=""{submissionSetValue}"" 
                                                                     objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:RegistryPackage"" 
                                                                     status=""urn:oasis:names:tc:ebxml-regrep:StatusType:Approved"">

                                                        <Classification classificationScheme=""urn:uuid:aa543740-bdda-424e-8c96-df4873be8500"" 
                                                                        classifiedObject=""{submissionSetValue}"" 
                                                                        id=""contentTypeCode"" 
                                                                        nodeRepresentation=""{CONTENT_TYPE_CODE_VALUE}""
                                                                        objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                             <Slot name=""codingScheme"">
                                                                  <ValueList>
                                                                        <Value>2.16.840.1.113883.2.9.3.3.6.1.4</Value>
                                                                  </ValueList>
                                                             </Slot>
                                                             <Name>
                                                                <LocalizedString charset=""UTF-8"" value=""{CONTENT_TYPE_CODE_DESCRIPTION}"" xml:lang=""it-IT""/>
                                                             </Name>
                                                        </Classification>

                                                        <ExternalIdentifier id=""XDSSubmissionSet.uniqueId""
                                                                            identificationScheme=""urn:uuid:96fdda7c-d067-4183-912e-bf5ee74998a8""  
                                                                            registryObject=""{submissionSetValue}"" 
                                                                            value=""{uid}""
                                                                            objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:ExternalIdentifier"">
                                                            <Name>
                                                                <LocalizedString charset=""UTF-8"" value=""XDSSubmissionSet.uniqueId"" xml:lang=""en-US""/>
                                                            </Name>
                                                        </ExternalIdentifier>

                                                    </RegistryPackage>

                                           <Classification classificationNode=""urn:uuid:a54d6aa5-d40d-43f9-88c5-b4633d873bdd"" 
                                                           classifiedObject=""{submissionSetValue}"" 
                                                           id=""ID_1216346_1"" 
                                                           objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification""/>

                                           <Association associationType=""urn:oasis:names:tc:ebxml-regrep:AssociationType:HasMember"" 
                                                        id=""ID_1216346_2"" 
                                                        objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Association"" 
                                                        sourceObject=""{submissionSetValue}""
                                                        targetObject=""{extrinsicObjectValue}"">
                                                <Slot name=""SubmissionSetStatus"">
                                                     <ValueList>
                                                            <Value>Original</Value>
                                                     </ValueList>
                                                </Slot>

                                                {versionInfoSlot}

                                           </Association>

                                    </RegistryObjectList>
                                </SubmitObjectsRequest>";
                }
                else
                {
                    // body
                    bodyContent = $@"<SubmitObjectsRequest xmlns=""urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0"">
                                            <RegistryObjectList xmlns=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0"">
                                                <ExtrinsicObject id=""{extrinsicObjectValue}"" 
                                                                 mimeType=""application/pdf+text/x-cda-r2+xml"" 
                                                                 objectType=""urn:uuid:7edca82f-054d-47f2-a032-9b2a5b5186c1""
                                                                 entryUUID=""{extrinsicObjectValue}"" 
                                                                 status=""urn:oasis:names:tc:ebxml-regrep:StatusType:Approved"">

                                                    <Name>
                                                        <LocalizedString value=""Profilo Sanitario Sintetico"" charset=""UTF-8"" xml:lang=""it-IT""/>
                                                    </Name>

                                                    {referenceIdListBlock}

                                                    <Slot name=""urn:ita:2022:administrativeRequest"">
                                                        <ValueList>
                                                        <Value>{administrativeRequestCode}</Value>
                                                        </ValueList>
                                                    </Slot>

                                                    <Slot name=""urn:ita:2022:documentSigned"">
                                                        <ValueList>
                                                        <Value>true^Documento firmato</Value>
                                                        </ValueList>
                                                    </Slot>

                                                    <Slot name=""creationTime"">
                                                        <ValueList>
                                                            <Value>{dateTime_XDSSpecificFormat}</Value>
                                                        </ValueList>
                                                    </Slot>

                                                   <Slot name=""languageCode"">
                                                    <ValueList>
                                                     <Value>it-IT</Value>
                                                    </ValueList>
                                                   </Slot>

                                                    <Slot name=""repositoryUniqueId"">
                                                     <ValueList>
                                                      <Value>{repositoryUniqueId}</Value>
                                                     </ValueList>
                                                    </Slot>

                                                    <Slot name=""sourcePatientId"">
                                                     <ValueList>
                                                      <Value>{patientId}</Value>
                                                     </ValueList>
                                                    </Slot>

                                                    <Classification classificationScheme=""urn:uuid:93606bcf-9494-43ec-9b4e-a7748d1a838d"" 
                                                                   classifiedObject=""{extrinsicObjectValue}""
                                                                   id=""author_ExtrinsicObject"" 
                                                                   nodeRepresentation="""" 
                                                                   objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                        <Slot name=""authorInstitution"">
                                                             <ValueList>
                                                                    <Value>{authorInstitution}</Value>
                                                             </ValueList>
                                                        </Slot>
                                                        <Slot name=""authorPerson"">
                                                             <ValueList>
                                                                    <Value>{authorPerson}</Value>
                                                             </ValueList>
                                                        </Slot>
                                                        <Slot name=""authorRole"">
                                                             <ValueList>
                                                                    <Value>{authorRole}</Value>
                                                             </ValueList>
                                                        </Slot>
                                                    </Classification>
 
                                                    <Classification classificationScheme=""urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a""
                                                                   classifiedObject=""{extrinsicObjectValue}""
                                                                   id=""classCode"" 
                                                                   nodeRepresentation=""{classCode}""
                                                                   objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                        <Slot name=""codingScheme"">
                                                             <ValueList>
                                                                    <Value>2.16.840.1.113883.2.9.3.3.6.1.5</Value>
                                                             </ValueList>
                                                        </Slot>
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""{DAO.Millewin.DaoTools.GetClassCodeValue(classCode)}"" xml:lang=""it-IT""/>
                                                        </Name>
                                                    </Classification>

                                                    <Classification classificationScheme=""urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f""
                                                                    classifiedObject=""{extrinsicObjectValue}""
                                                                    id=""confidentialityCode""
                                                                    nodeRepresentation=""{confidentialityCode}""
                                                                    objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                        <Slot name=""codingScheme"">
                                                            <ValueList>
                                                                <Value>2.16.840.1.113883.5.25</Value>
                                                            </ValueList>
                                                        </Slot>
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""{confidentialityCodeDescription}"" xml:lang=""en-US""/>
                                                        </Name>
                                                    </Classification>

                                                    {referenceIdList}       

                                                   <Classification classificationScheme=""urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d"" 
                                                                   classifiedObject=""{extrinsicObjectValue}""
                                                                   id=""formatCode"" 
                                                                   nodeRepresentation=""{FORMAT_CODE_VALUE}"" 
                                                                   objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                        <Slot name=""codingScheme"">
                                                             <ValueList>
                                                                    <Value>2.16.840.1.113883.2.9.3.3.6.1.6</Value>
                                                             </ValueList>
                                                        </Slot>
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""{FORMAT_CODE_DESCRIPTION}"" xml:lang=""en-US""/>
                                                        </Name>
                                                    </Classification>

                                                    <Classification classificationScheme=""urn:uuid:f33fb8ac-18af-42cc-ae0e-ed0b0bdb91e1""
                                                                    classifiedObject=""{extrinsicObjectValue}""
                                                                    id=""healthcareFacilityTypeCode""
                                                                    nodeRepresentation=""Territorio""
                                                                    objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                        <Slot name=""codingScheme"">
                                                            <ValueList>
                                                                <Value>2.16.840.1.113883.2.9.3.3.6.1.1</Value>
                                                            </ValueList>
                                                        </Slot>
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""Territorio"" xml:lang=""it-IT""/>
                                                        </Name>
                                                    </Classification>

                                                    <Classification classificationScheme=""urn:uuid:cccf5598-8b07-4b77-a05e-ae952c785ead""
                                                                    classifiedObject=""{extrinsicObjectValue}""
                                                                    id=""practiceSettingCode""
                                                                    nodeRepresentation=""AD_PSC026""
                                                                    objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                        <Slot name=""codingScheme"">
                                                            <ValueList>
                                                                <Value>2.16.840.1.113883.2.9.3.3.6.1.2</Value>
                                                            </ValueList>
                                                        </Slot>
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""Medicina Generale"" xml:lang=""it-IT""/>
                                                        </Name>
                                                    </Classification>

                                                    <Classification classificationScheme=""urn:uuid:f0306f51-975f-434e-a61c-c59651d33983"" 
                                                                    classifiedObject=""{extrinsicObjectValue}""
                                                                    id=""typeCode"" 
                                                                    nodeRepresentation=""{typeCode}"" 
                                                                    objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                        <Slot name=""codingScheme"">
                                                            <ValueList>
                                                                <Value>2.16.840.1.113883.6.1</Value>
                                                            </ValueList>
                                                        </Slot>
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""{DAO.Millewin.DaoTools.GetTypeCodeValue(typeCode)}"" xml:lang=""it-IT""/>
                                                        </Name>
                                                    </Classification>

                                                    <ExternalIdentifier id=""patientId"" 
                                                                        identificationScheme=""urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427"" 
                                                                        registryObject=""{extrinsicObjectValue}"" 
                                                                        value=""{patientId}""
                                                                        objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:ExternalIdentifier"">
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""XDSDocumentEntry.patientId"" xml:lang=""en-US""/>
                                                        </Name>
                                                    </ExternalIdentifier>

                                                    <ExternalIdentifier id=""XDSDocumentEntry.uniqueId""
                                                                        identificationScheme=""urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab""  
                                                                        registryObject=""{extrinsicObjectValue}"" 
                                                                        value=""{uniqueId}""
                                                                        objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:ExternalIdentifier"">
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""XDSDocumentEntry.uniqueId"" xml:lang=""en-US""/>
                                                        </Name>
                                                    </ExternalIdentifier>

                                                </ExtrinsicObject>

                                                <RegistryPackage id=""{submissionSetValue}"" 
                                                                 objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:RegistryPackage"" 
                                                                 status=""urn:oasis:names:tc:ebxml-regrep:StatusType:Approved"">

                                                    <Slot name=""submissionTime"">
                                                        <ValueList>
                                                            <Value>{dateTime_XDSSpecificFormat}</Value>
                                                        </ValueList>
                                                    </Slot>

                                                    <Classification classificationScheme=""urn:uuid:a7058bb9-b4e4-4307-ba5b-e3f0ab85e12d"" 
                                                                   classifiedObject=""{submissionSetValue}""
                                                                   id=""author_registry"" 
                                                                   nodeRepresentation="""" 
                                                                   objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                        <Slot name=""authorInstitution"">
                                                             <ValueList>
                                                                    <Value>{authorInstitution}</Value>
                                                             </ValueList>
                                                        </Slot>
                                                        <Slot name=""authorPerson"">
                                                             <ValueList>
                                                                    <Value>{authorPerson}</Value>
                                                             </ValueList>
                                                        </Slot>
                                                        <Slot name=""authorRole"">
                                                             <ValueList>
                                                                    <Value>{authorRole}</Value>
                                                             </ValueList>
                                                        </Slot>
                                                    </Classification>

                                                    <Classification classificationScheme=""urn:uuid:aa543740-bdda-424e-8c96-df4873be8500"" 
                                                                    classifiedObject=""{submissionSetValue}"" 
                                                                    id=""contentTypeCode"" 
                                                                    nodeRepresentation=""{CONTENT_TYPE_CODE_VALUE}""
                                                                    objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification"">
                                                         <Slot name=""codingScheme"">
                                                              <ValueList>
                                                                    <Value>2.16.840.1.113883.2.9.3.3.6.1.4</Value>
                                                              </ValueList>
                                                         </Slot>
                                                         <Name>
                                                                <LocalizedString charset=""UTF-8"" value=""{CONTENT_TYPE_CODE_DESCRIPTION}"" xml:lang=""it-IT""/>
                                                         </Name>
                                                    </Classification>

                                                    <ExternalIdentifier identificationScheme=""urn:uuid:6b5aea1a-874d-4603-a4bc-96a0a7b38446"" 
                                                                        id=""patientId"" 
                                                                        registryObject=""{submissionSetValue}"" 
                                                                        value=""{patientId}""
                                                                        objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:ExternalIdentifier"">
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""XDSSubmissionSet.patientId"" xml:lang=""en-US""/>
                                                        </Name>
                                                    </ExternalIdentifier>

                                                    <ExternalIdentifier id=""XDSSubmissionSet.sourceId""
                                                                        identificationScheme=""urn:uuid:554ac39e-e3fe-47fe-b233-965d2a147832""  
                                                                        registryObject=""{submissionSetValue}"" 
                                                                        value=""{docSourceId}""
                                                                        objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:ExternalIdentifier"">
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""XDSSubmissionSet.sourceId"" xml:lang=""en-US""/>
                                                        </Name>
                                                    </ExternalIdentifier>

                                                    <ExternalIdentifier id=""XDSSubmissionSet.uniqueId""
                                                                        identificationScheme=""urn:uuid:96fdda7c-d067-4183-912e-bf5ee74998a8""  
                                                                        registryObject=""{submissionSetValue}"" 
                                                                        value=""{uid}""
                                                                        objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:ExternalIdentifier"">
                                                        <Name>
                                                            <LocalizedString charset=""UTF-8"" value=""XDSSubmissionSet.uniqueId"" xml:lang=""en-US""/>
                                                        </Name>
                                                    </ExternalIdentifier>

                                                </RegistryPackage>

                                               <Classification classificationNode=""urn:uuid:a54d6aa5-d40d-43f9-88c5-b4633d873bdd"" 
                                                               classifiedObject=""{submissionSetValue}"" 
                                                               id=""ID_1216346_1"" 
                                                               objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Classification""/>

                                               <Association associationType=""urn:oasis:names:tc:ebxml-regrep:AssociationType:HasMember"" 
                                                            id=""ID_1216346_2"" 
                                                            objectType=""urn:oasis:names:tc:ebxml-regrep:ObjectType:RegistryObject:Association"" 
                                                            sourceObject=""{submissionSetValue}""
                                                            targetObject=""{extrinsicObjectValue}"">
                                                    <Slot name=""SubmissionSetStatus"">
                                                         <ValueList>
                                                                <Value>Original</Value>
                                                         </ValueList>
                                                    </Slot>

                                                    {versionInfoSlot}       

                                                </Association>

                                                {replacementRelation}

                                            </RegistryObjectList>
                                        </SubmitObjectsRequest>";

                }

                //
                if (ServiceEnum.Document_Recovery.Equals(service) || ServiceEnum.Document_Provide.Equals(service))
                {
                    // Provide and Recovery wrap the full SubmitObjectsRequest with a Document
                    // element holding the base64 PDF, whose id matches the entry id. A null pdf
                    // leaves the element empty. Update and Remove bodies are returned without the
                    // wrapper.
                    bodyContent = $@"<ProvideAndRegisterDocumentSetRequest xmlns=""urn:ihe:iti:xds-b:2007"">
                                    {bodyContent}
                                    <Document id=""{extrinsicObjectValue}"">{pdfBase64}</Document>
                                    </ProvideAndRegisterDocumentSetRequest>";
                }

            } // if()

            //
            return bodyContent;

        }

        /// <summary>
        /// The assertion issuer is the fixed prefix 200 followed by either the signing
        /// certificate's simple name or the practitioner's fiscal code.
        /// </summary>
        private static string GetIssuer(Practitioner practitioner, System.Security.Cryptography.X509Certificates.X509Certificate2 signCertificate, Dictionary<string, object> regionalParams)
        {

            // qui uso l'opzione useCertificateNameForIssuer
            string issuerPart;
            // Only a boxed bool equal to true selects the certificate name. A missing key, false
            // or a non-bool value falls back to the fiscal code.
            if (regionalParams.TryGetValue("useCertificateNameForIssuer", out object useCertificateNameForIssuer) && useCertificateNameForIssuer is bool && (bool)useCertificateNameForIssuer)
            {
                // Every S1# in the simple name is removed, so a name of S1#ABC gives the issuer
                // 200ABC. This branch calls the signing certificate directly, so it needs one that
                // is not null.
                issuerPart = signCertificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false).Replace("S1#", "") ?? "";
            }
            else
            {
                // With fiscal code ABC the issuer is 200ABC.
                issuerPart = practitioner.FiscalCode;
            }

            //
            return "200" + issuerPart;

        }

        /// <summary>
        /// Wraps the body and the assertion in a signed SOAP 1.2 envelope addressed to the given
        /// endpoint and action. The work is done by the shared SOAP builder, which is given SHA-256
        /// digest and exclusive canonicalization algorithm URIs. The builder also receives
        /// ModifyAssertion as its assertion-modifying delegate, and the optional signing delegate
        /// is passed through unchanged.
        /// </summary>
        private static string GetSoapMessage(string bodyContent, System.IdentityModel.Tokens.Saml2Assertion assertion, Utility.SoapClient.SoapVersion soapVersion, System.Security.Cryptography.X509Certificates.X509Certificate2 signCertificate, string action, string to, DelegateLogHelper logHelper = null, DelegateFunction_SignAssertion delegateFunction_SignAssertion = null)
        {

            // bypass bug di bouncycastle, AttributeValue senza tipo
            System.Xml.XmlDocument ModifyAssertion(System.Xml.XmlDocument soapXmlDoc)
            {

                // The edit works on text: the root element is serialized, changed and reloaded
                // into the same XmlDocument, which is then returned. Anything outside the root
                // element, such as an XML declaration, is not carried over.
                var modifiedSoapMessage = soapXmlDoc.DocumentElement.OuterXml;
                // Only the literal tag <AttributeValue> matches, with no prefix and no attributes.
                // Every such tag gains the xsd and xsi namespace declarations and xsi:type
                // xsd:string, while tags that already carry attributes are left alone.
                modifiedSoapMessage = modifiedSoapMessage.Replace("<AttributeValue>", "<AttributeValue xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"xsd:string\">");
                // The reload re-parses the edited text. It stays well formed because the
                // replacement only adds attributes to a start tag.
                soapXmlDoc.LoadXml(modifiedSoapMessage);
                return soapXmlDoc;

            }

            //
            return SoapManager.SoapManager.GetSoapMessage(
                bodyContent,
                assertion,
                System.ServiceModel.Channels.MessageVersion.Soap12,
                signCertificate,
                true,
                action,
                to,
                logHelper,
                "",
                "http://www.w3.org/2001/04/xmlenc#sha256",
                "http://www.w3.org/2001/10/xml-exc-c14n#",
                "xsd",
                true,
                new DelegateFunction_ModifyAssertionBeforeSignature(ModifyAssertion),
                delegateFunction_SignAssertion
                );

        }

        /// <summary>
        /// Asks for the patient's health-record status with a GetStatoFSE request whose ResourceID
        /// is the patient id in caret form. It follows the same certificate, assertion, signing and
        /// blocking-send order as the other reads. XDSB_GetFseStatus parses the reply: a null
        /// result throws with the listed issues, and warnings are only logged.
        /// </summary>
        public override FseStatus GetFseStatus(Practitioner practitioner, Proxy proxy, string patientIdentifier)
        {

            // certificati per le chiamate (dalle api o xml)
            this.GetCertificates(ServiceEnum.FSE_Status, practitioner.CountyId, out var signCertificate, out var authCertificate);

            // delegate_sign_assertion eventualmente passato come parametro
            var delegate_sign_assertion = this.DelegateFunction_SignAssertion;

            // attribute statement
            var attributeStatements = MilleFSE.MilleFSE.XDSB_GetAttributeStatements(practitioner, patientIdentifier, this.SenderApp, ServiceEnum.FSE_Status);

            // recupero asserzione e creo token di sicurezza
            var assertion = SoapManager.SoapManager.GetAssertion(GetIssuer(practitioner, signCertificate, RegionalParams), practitioner.FiscalCode + "^^^&2.16.840.1.113883.2.9.4.3.2&ISO", 240, "urn:oasis:names:tc:SAML:2.0:ac:classes:X509", attributeStatements);

            // creo il body del messaggio
            var bodyContent = $@"<GetStatoFSE xmlns=""urn:ras:fse2:getstatofse:types:1.0"">
                                        <ResourceID>{patientIdentifier}^^^&amp;2.16.840.1.113883.2.9.4.3.2&amp;ISO</ResourceID>
                                 </GetStatoFSE>";

            // creo il messaggio xml finale
            var endpoint = GetFseStatusEndpoint;
            // The action string given here is passed again to the send below, so the two must stay
            // equal.
            var xmlMessage = GetSoapMessage(bodyContent, assertion, Utility.SoapClient.SoapVersion.Soap12, signCertificate, "urn:ras:fse2:getstatofse:GetStatoFSE", endpoint, logHelper, delegate_sign_assertion);
            // Logged after signing, so a signing failure leaves no endpoint line for the call.
            logHelper.LogInfo($"endpoint GetFseStatus: {endpoint}");

            // effettuo la chiamata
            var parsedResult = MilleFSE.MilleFSE.XDSB_GetFseStatus(SoapManager.SoapManager.SendSoapMessage(endpoint, xmlMessage, authCertificate, "urn:ras:fse2:getstatofse:GetStatoFSE", false, Utility.SoapClient.SoapVersion.Soap12, 60, "GetStatoFSE", logHelper).Result, out List<(string, string)> outList_SoapIssues, out List<(string, string)> warnings);

            // se parsedResult è null errore
            if (parsedResult == null)
            {
                // Reached when XDSB_GetFseStatus returns null. A faulted send task throws from
                // .Result before this point.
                var error = "Recupero Stato FSE fallito";
                if (outList_SoapIssues != null && outList_SoapIssues.Count > 0)
                {
                    // Issues are listed one per line as " - text (code)" after the base text and a
                    // colon.
                    error = $"{error}:{Environment.NewLine}{string.Join(Environment.NewLine, outList_SoapIssues.Select(i => $" - {i.Item2} ({i.Item1})"))}";
                }
                logHelper.LogError(error);
                // The same message goes to the error log and into this plain Exception.
                throw new Exception(error);
            }

            //
            if (warnings != null && warnings.Count > 0)
            {
                // Warnings do not stop the call. They use the issue line format and are logged at
                // info level.
                var warning = $"Recupero Stato FSE con warning:{Environment.NewLine}{string.Join(Environment.NewLine, warnings.Select(i => $" - {i.Item2} ({i.Item1})"))}";
                logHelper.LogInfo(warning);
            }

            // The parsed status is returned even when warnings were logged.
            return parsedResult;

        }
        #endregion


        /// <summary>
        /// Chooses both certificates on each call. A forced certificate from the regional
        /// parameters wins; otherwise the embedded one for the certificate type and the
        /// practitioner's CountyId, passed as regionCode, is used. The service argument only labels
        /// the log line. Only embedded certificates are logged, by subject and thumbprint, so with
        /// both certificates forced nothing is logged here.
        /// </summary>
        private void GetCertificates(ServiceEnum service, string regionCode, out System.Security.Cryptography.X509Certificates.X509Certificate2 signCertificate, out System.Security.Cryptography.X509Certificates.X509Certificate2 authCertificate)
        {

            // info debug
            byte[] passwordCert;
            // These receive the extra out values of the embedded lookups. The method hands back
            // only the two certificates, and with a forced certificate the ?? skips the lookup
            // entirely.
            byte[] pfxMemory;

            // signCertificate
            signCertificate = ForcedSignCertificate ?? MilleFSE.MilleFSE.GetEmbeddedCertificate(CertificateTypeEnum.SIGNATURE, regionCode, out passwordCert, out pfxMemory);

            // authCertificate
            authCertificate = ForcedAuthCertificate ?? MilleFSE.MilleFSE.GetEmbeddedCertificate(CertificateTypeEnum.AUTENTICATION, regionCode, out pfxMemory, out passwordCert);

            // log info certificati utilizzati
            if (ForcedSignCertificate == null || ForcedAuthCertificate == null)
            {
                // The text is built only for the certificates that came from the embedded lookup.
                string info = string.Empty;
                if (ForcedAuthCertificate == null)
                {
                    // Subject and thumbprint are read with ?., so a null embedded certificate logs
                    // blank lines instead of throwing.
                    info += $"AUTENTICAZIONE (certificato embedded){Environment.NewLine}{Environment.NewLine}{authCertificate?.Subject}{Environment.NewLine}{authCertificate?.Thumbprint}{Environment.NewLine}{Environment.NewLine}";
                }
                if (ForcedSignCertificate == null)
                {
                    info += $"FIRMA (certificato embedded){Environment.NewLine}{Environment.NewLine}{signCertificate?.Subject}{Environment.NewLine}{signCertificate?.Thumbprint}";
                }
                // The ?. lets this line run even with a null helper. The text lists the
                // authentication certificate before the signing certificate.
                logHelper?.LogInfo($"{service} - utilizzati certificati:{Environment.NewLine}{Environment.NewLine}{info}");
            }

        }

    }
}
