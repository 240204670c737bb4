/*
 * Builds IHE XDS.b SOAP requests from text templates, sends them, and turns the XML replies into
 * document and metadata objects. It covers provide-and-register and register-only submissions of
 * one or two documents, retrieval of a single document, and registry stored queries. Submission
 * takes templates from DalbenoSoapResourceManager and replaces their placeholder elements with
 * escaped values, generated identifiers and classification blocks. It then passes the finished
 * envelope to SendSoapMessage, together with the raw document bytes when providing. Submission and
 * query replies are loaded into an XmlDocument and their RegistryResponse status goes through
 * IsResponseOk; query replies are then walked by StoredQueryParseResponse and
 * ParseExtrinsicObject. The counter behind NodeRepresentation is shared instance state: each call
 * hands out the next texttoreplace_N token, so the tokens in one message depend on the order in
 * which its pieces are built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Security.Cryptography;
using System.Xml;
using System.Security;
using System.Text.RegularExpressions;
using System.Configuration;
using It.Eim.Logging;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Manager di IHE ITI-XDS.b
    /// </summary>
    public class DalbenoXDSbManager : BrisaRexClientBase
    {
    

        /// <summary>
        /// Registrazione di un set di documenti
        /// </summary>
        internal void RegisterDocumentSet(XDSbDocumentSet XDSDocSet, XDSbAssociationType Relation, string RelatedExtrinsicObj, String RepositoryUniqueId)
        {
            string ResponseMessage;

            // Register-only path: Provide is false, so the envelope carries repository id, hash
            // and size slots instead of attachments. The required RepositoryUniqueId is checked
            // inside. The reply text is dropped, so errors reach the caller only as exceptions.
            ProvideAndRegisterDocumentSet(XDSDocSet, false, RepositoryUniqueId, Relation, RelatedExtrinsicObj, out ResponseMessage);
        }


        /// <summary>
        /// Checks parameter Metadata of the document
        /// </summary>
        /// <exception cref="BrisaRexException" />
        private void XDSDocumentEntryCheckMetadata(XDSbDocument XDSDoc)
        {
            string IHE_XDS = CheckMetadataErrorPrefx;
            // Checks run in order and stop at the first failure: document bytes, then mime type,
            // then both parts of patientId. Each failure is a client-side BrisaRexException raised
            // before any SOAP text is built.
            if (XDSDoc.FileByteStream == null)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, IHE_XDS + ": Missing reference; XDSDocumentEntry not present");
            }

            if (string.IsNullOrEmpty(XDSDoc.mimeType))
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, IHE_XDS + ": Missing file format; XDSDocumentEntry not present");
            }

            if (string.IsNullOrEmpty(XDSDoc.patientId.ID) || string.IsNullOrEmpty(XDSDoc.patientId.AuthorityDomainId))
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, IHE_XDS + ": Missing patient ID; XDSDocumentEntry not present");
            }

            if (string.IsNullOrEmpty(XDSDoc.sourcePatientId.ID) || string.IsNullOrEmpty(XDSDoc.sourcePatientId.AuthorityDomainId))
            {
                // A source patient id missing either part is overwritten with the patient id,
                // which changes the caller's object. Later formatting of sourcePatientId in
                // ProvideAndRegisterDocumentSet therefore normally finds both parts set.
                XDSDoc.sourcePatientId.ID = XDSDoc.patientId.ID;
                XDSDoc.sourcePatientId.AuthorityDomainId = XDSDoc.patientId.AuthorityDomainId;
            }

        }

        /// <summary>
        /// Registrazione di un set di documenti
        /// </summary>
        public void ProvideAndRegisterDocumentSet(XDSbDocumentSet XDSDocSet, XDSbAssociationType Relation = XDSbAssociationType.HasMember, string RelatedExtrinsicObj = null)
        {
            string ResponseMessage;
            // Provide mode with no RepositoryUniqueId skips the repository check. Each
            // DocumentRequest is then formatted with a null repository id, which string.Format
            // writes as an empty RepositoryUniqueId element.
            ProvideAndRegisterDocumentSet(XDSDocSet, true, null, Relation, RelatedExtrinsicObj, out ResponseMessage);
        }

        /// <summary>
        /// L'implementazione e' a livello di:
        /// - submission set (Content = multiple Items + codici relativi a metadata)
        /// - submission item (di solito un singolo referto) (ExtrinsicObject + DocumentEntry)
        /// - link to other submission (PDF report)
        /// - codes: contenuti impliciti (valori fissi, dalla spec)
        ///        + contenuti impliciti (valori infissi)
        ///        + contenuti espliciti (devono essere wired in dati di ingresso)
        ///       vedi pag. 129 (67), elenco codici DocumentEntry
        ///               pag. 159 (97), elenco codici Association
        ///               pag. 124 (62), elenco codici SubmissionSet
        /// </summary>
        private void ProvideAndRegisterDocumentSet(XDSbDocumentSet XDSDocSet, bool Provide, string RepositoryUniqueId, XDSbAssociationType AssociationType, string ReferenceDocumentUUID, out string ResponseMessage)
        {
            // Prefix for every message raised below, so a failure names which of the two
            // transactions was being built.
            string IHE_XDS = Provide ? ProvideRegisterErrorPrefx : RegisterErrorPrefx;

            try
            {
                //validations
                if (!Provide && string.IsNullOrEmpty(RepositoryUniqueId))
                {
                    throw new BrisaRexException(IHE_XDS + ": Missing RepositoryUniqueId parameter");
                }

                // Only one or two entries are accepted. With two, both must share a patient
                // (checked after metadata validation), and their authors are merged for the
                // submission set.
                if (XDSDocSet.DocumentEntries.Count == 0)
                {
                    throw new BrisaRexException(IHE_XDS + ": No XDSDocumentEntry provided");
                }
                else if (XDSDocSet.DocumentEntries.Count > 2)
                {
                    throw new BrisaRexException(IHE_XDS + ": Dosumental entry unsopported, only handle two entry");
                }

                if (string.IsNullOrEmpty(XDSDocSet.SourceId))
                {
                    // A missing SourceId is filled from ApplicationOID on the caller's set and
                    // logged as a warning, so the default stays on the set for later calls.
                    XDSDocSet.SourceId = ApplicationOID;
                    LogMessage("Warning! SourceId is not set: using default AhwrKeyId="+ XDSDocSet.SourceId, LoggingLevel.Warn, null);
                }

                // Every entry is validated before anything is built, so a bad second entry aborts
                // the call before identifiers are generated for the first.
                foreach (XDSbDocument XDSDoc in XDSDocSet.DocumentEntries)
                {
                    XDSDocumentEntryCheckMetadata(XDSDoc);
                }

                // The first entry's patient string, in the form ID^^^&authority&ISO, is used as
                // recordTarget for every entry and for the submission set. The second entry is
                // compared to it ignoring case, and a mismatch aborts.
                string PatientIDString = PatientIdentifierToString(XDSDocSet.DocumentEntries[0].patientId);
                if (XDSDocSet.DocumentEntries.Count == 2 && string.Compare(PatientIDString, PatientIdentifierToString(XDSDocSet.DocumentEntries[1].patientId), true) != 0)
                {
                    throw new BrisaRexException(IHE_XDS + ": Different patients can't get into oneSubmission");
                }


                //costruire soap message
                //definendo e formalizzando le occorrenze variabili, e costruendo i vari pezzi

                //base message
                string SoapMessage = HandleSecurity(DalbenoSoapResourceManager.Get("Soap_ProvideRegisterDocument"));
                // Templates are read once per call. The source-patient template becomes the base
                // of each document entry, the DocumentEntry resource is the per-identifier
                // ExternalIdentifier block, and the SubmissionSet resource is the per-code
                // Classification block.
                string SourcePatientIDTemplate = DalbenoSoapResourceManager.Get("Soap_SourcePatientID");
                string ExternalIdentifierTemplate = DalbenoSoapResourceManager.Get("Soap_ProvideRegisterDocument_DocumentEntry");
                string CodeTemplate = DalbenoSoapResourceManager.Get("Soap_ProvideRegisterDocument_SubmissionSet");

                //for each item to document:
                string DocumentRequests = String.Empty;
                // DocumentEntry collects finished entry XML, Association collects association
                // elements for all entries, and SubmissionSet collects slot XML. All three are
                // declared outside the loop and keep growing across iterations.
                string DocumentEntry = String.Empty;
                string Association = String.Empty;
                string SubmissionSet = String.Empty;

                foreach (XDSbDocument XDSDoc in XDSDocSet.DocumentEntries)
                {
                    //sourcepatient info (attributes, foreach submission)
                    string CurrentDocumentEntry = SourcePatientIDTemplate;
                    // Each entry starts from a fresh copy of the template string. recordTarget
                    // always gets the shared first-entry patient string, not this entry's own
                    // patientId.
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "recordTarget", PatientIDString, "recordTarget", true);
                    // sourcePatientId falls back to an empty string when its ID is empty, though
                    // XDSDocumentEntryCheckMetadata has normally filled it from patientId by now.
                    string sourcePatientID = String.IsNullOrEmpty(XDSDoc.sourcePatientId.ID) ? String.Empty : PatientIdentifierToString(XDSDoc.sourcePatientId);
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "sourcePatientId", sourcePatientID, "sourcePatientId", true);
                    // The same variable is reused to hold the pipe-separated PID text for the
                    // sourcePatientInfo placeholder.
                    sourcePatientID = SourcePatientInfoToString(XDSDoc.sourcePatientId, XDSDoc.sourcePatientInfo);
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "sourcePatientInfo", sourcePatientID, "sourcePatientInfo", true);


                    //documentEntry plus stuff (document attribute, codes, foreach Item)
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "creationTime", XDSDoc.creationTime.ToString("yyyyMMddHHmmss"), "creationTime", true);
                    // creationTime was inserted just above as 14-digit yyyyMMddHHmmss text. Mime
                    // type and language code go in as given, with no XML escaping here.
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "mimeType", XDSDoc.mimeType, "mimeType", true);
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "languageCode", XDSDoc.Metadata.languageCode, "languageCode", true);

                    // Description & Name
                    string sNameAndDesc = string.Empty;
                    // Name and Description each become a LocalizedString element, Name first, both
                    // XML-escaped. When both are empty, the sNameAndDescr placeholder is replaced
                    // by nothing.
                    if (!string.IsNullOrEmpty(XDSDoc.Metadata.Name))
                    {
                        sNameAndDesc += string.Format("<ns9:LocalizedString value=\"{0}\"/>", SecurityElement.Escape(XDSDoc.Metadata.Name));
                    }
                    if (!string.IsNullOrEmpty(XDSDoc.Metadata.Description))
                    {
                        sNameAndDesc += string.Format("<ns9:LocalizedString value=\"{0}\"/>", SecurityElement.Escape(XDSDoc.Metadata.Description));
                    }

                    // Add Description & Name
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "sNameAndDescr", sNameAndDesc, "sNameAndDescr", true);

                    //authorInfo
                    string authorInfo = AuthorInfoToString(XDSDoc.Metadata.Authors, true);
                    // The entry's author classifications are rendered with getXml true, so their
                    // scheme attributes carry the literal names classificationScheme and
                    // identificationScheme.
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "author", authorInfo, "author", true);

                    //codes (document category + gender + others + LEAFinfo)
                    string codes = string.Empty;
                    // One Classification block is built per affinity-domain entry. The labels
                    // passed to RegexReplace join the dictionary key and the field name; for
                    // example, key typeCode yields typeCode/Value.
                    foreach (KeyValuePair<string, AffinityDomainMetadataValue> metadata in XDSDoc.Metadata.AffinityDomainMetadata)
                    {
                        string ClassificationTemplate = CodeTemplate;
                        ClassificationTemplate = RegexReplace(ClassificationTemplate, "<classification>", metadata.Value.ClassificationScheme, metadata.Key + "/ClassificationScheme", false);
                        ClassificationTemplate = RegexReplace(ClassificationTemplate, "<classificationCode>", metadata.Value.Value, metadata.Key + "/Value", false);
                        ClassificationTemplate = RegexReplace(ClassificationTemplate, "<classificationName>", metadata.Value.codingScheme, metadata.Key + "/CodingScheme", false);
                        ClassificationTemplate = RegexReplace(ClassificationTemplate, "<classificationValue>", metadata.Value.DisplayName, metadata.Key + "/DisplayName", false);
                        // Each block takes a new texttoreplace_N token from NodeRepresentation, so
                        // blocks get distinct node representations in build order.
                        ClassificationTemplate = Regex.Replace(ClassificationTemplate, "<nodeRepresentation\\s*/>", NodeRepresentation(), RegexOptions.IgnoreCase);
                        codes += ClassificationTemplate;
                    }
                    // Event code list
                    foreach (EventCodeValue item in XDSDoc.Metadata.EventCodeList)
                    {
                        string ClassificationTemplate = CodeTemplate;
                        // Event codes use the same Classification template, with the shared
                        // EventCodeListClassificationScheme as both scheme and label prefix. That
                        // scheme lets ParseExtrinsicObject route them back into EventCodeList.
                        ClassificationTemplate = RegexReplace(ClassificationTemplate, "<classification>", EventCodeListClassificationScheme, EventCodeListClassificationScheme + "/ClassificationScheme", false);
                        ClassificationTemplate = RegexReplace(ClassificationTemplate, "<classificationCode>", item.Value, EventCodeListClassificationScheme + "/Value", false);
                        ClassificationTemplate = RegexReplace(ClassificationTemplate, "<classificationName>", item.codingScheme, EventCodeListClassificationScheme + "/CodingScheme", false);
                        ClassificationTemplate = RegexReplace(ClassificationTemplate, "<classificationValue>", item.DisplayName, EventCodeListClassificationScheme + "/DisplayName", false);
                        ClassificationTemplate = Regex.Replace(ClassificationTemplate, "<nodeRepresentation\\s*/>", NodeRepresentation(), RegexOptions.IgnoreCase);
                        codes += ClassificationTemplate;
                    }

                    // All classification blocks for this entry go into the codes placeholder in a
                    // single replacement.
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "codes", codes, "codes", true);

                    //exids (external ids sono 4 per ogni doc, transiti e non transiti)
                    string exids = string.Empty;

                    // The three built-in identifiers are emitted only when non-empty. Each gets
                    // its fixed URN constant, a fresh node token and its own name. The value
                    // placeholder is matched literally as <exidValue /> through RegexReplace.
                    if (!string.IsNullOrEmpty(XDSDoc.Nosologico))
                    {
                        string sImpl = ExternalIdentifierTemplate;
                        sImpl = Regex.Replace(sImpl, @"<exid\s*/>", XDS_NosologicoURN, RegexOptions.IgnoreCase);
                        sImpl = Regex.Replace(sImpl, @"<exidRepresentation\s*/>", NodeRepresentation(), RegexOptions.IgnoreCase);
                        sImpl = Regex.Replace(sImpl, @"<exidName\s*/>", "Nosologico", RegexOptions.IgnoreCase);
                        sImpl = RegexReplace(sImpl, "<exidValue />", XDSDoc.Nosologico, "Nosologico", true);
                        exids += sImpl;
                    }

                    if (!string.IsNullOrEmpty(XDSDoc.IdProntoSoccorso))
                    {
                        string sImpl = ExternalIdentifierTemplate;
                        sImpl = Regex.Replace(sImpl, @"<exid\s*/>", XDS_PSIDURN, RegexOptions.IgnoreCase);
                        sImpl = Regex.Replace(sImpl, @"<exidRepresentation\s*/>", NodeRepresentation(), RegexOptions.IgnoreCase);
                        sImpl = Regex.Replace(sImpl, @"<exidName\s*/>", "IdProntoSoccorso", RegexOptions.IgnoreCase);
                        sImpl = RegexReplace(sImpl, "<exidValue />", XDSDoc.IdProntoSoccorso, "IdProntoSoccorso", true);
                        exids += sImpl;
                    }

                    if (!string.IsNullOrEmpty(XDSDoc.IdentificativoOrdine))
                    {
                        string sImpl = ExternalIdentifierTemplate;
                        sImpl = Regex.Replace(sImpl, @"<exid\s*/>", XDS_OrdineURN, RegexOptions.IgnoreCase);
                        sImpl = Regex.Replace(sImpl, @"<exidRepresentation\s*/>", NodeRepresentation(), RegexOptions.IgnoreCase);
                        sImpl = Regex.Replace(sImpl, @"<exidName\s*/>", "IdentificativoOrdine", RegexOptions.IgnoreCase);
                        sImpl = RegexReplace(sImpl, "<exidValue />", XDSDoc.IdentificativoOrdine, "IdentificativoOrdine", true);
                        exids += sImpl;
                    }

                    // Caller-supplied identifiers follow, named by their dictionary key. Here the
                    // <exid /> and <exidName /> placeholders also go through RegexReplace instead
                    // of the whitespace-tolerant patterns used above.
                    foreach (KeyValuePair<string, ExternalIdentifier> pair in XDSDoc.AdditionalExternalIdentifiers)
                    {
                        string sImpl = ExternalIdentifierTemplate;
                        sImpl = RegexReplace(sImpl, "<exid />", pair.Value.IdentificationScheme, pair.Key + "/IdentificationScheme", true);
                        sImpl = Regex.Replace(sImpl, @"<exidRepresentation\s*/>", NodeRepresentation(), RegexOptions.IgnoreCase);
                        sImpl = RegexReplace(sImpl, "<exidName />", pair.Key, pair.Key + "/Name", true);
                        sImpl = RegexReplace(sImpl, "<exidValue />", pair.Value.Value, pair.Key + "/Value", true);
                        exids += sImpl;
                    }

                    // Identifiers are built after the codes, so their node tokens are numbered
                    // after the classification tokens of the same entry.
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "externalIdentifiers", exids, "externalIdentifiers", true);

                    //create docunique if missing
                    if (string.IsNullOrEmpty(XDSDoc.DocumentUniqueId))
                    {
                        // Generated ids are written back to the caller's document. The form is
                        // 2.25., then the first eight bytes of a new Guid read as an unsigned
                        // 64-bit number zero-padded to 20 digits, then a 14-digit local timestamp.
                        // For example, a number of 7 becomes 00000000000000000007.
                        XDSDoc.DocumentUniqueId = "2.25." + string.Format("{0:D20}", BitConverter.ToUInt64(Guid.NewGuid().ToByteArray(), 0)) + DateTime.Now.ToString("yyyyMMddHHmmss");
                    }

                    //create extrobjguid if missing
                    if (string.IsNullOrEmpty(XDSDoc.ExtrinsicObjectId))
                    {
                        // The extrinsic object id links the entry to its associations, so it must
                        // exist before BuildAssociation runs below. Like the unique id, it is
                        // written back to the caller's document.
                        XDSDoc.ExtrinsicObjectId = "EXTRINSIC.OBJECT.ID." + Guid.NewGuid().ToString();
                    }

                    string ItemExtrinsicObjectId = XDSDoc.ExtrinsicObjectId;

                    // Provide mode lists each document in DocumentRequests, which later fills the
                    // DocumentEntry placeholder of the envelope. Register-only mode leaves that
                    // list empty and writes repository, hash and size slots instead.
                    if (Provide)
                    {
                        DocumentRequests += string.Format("<tns:DocumentRequest><tns:RepositoryUniqueId>{0}</tns:RepositoryUniqueId><tns:DocumentUniqueId>{1}</tns:DocumentUniqueId></tns:DocumentRequest>",
                                                   RepositoryUniqueId, XDSDoc.DocumentUniqueId);
                    }
                    else
                    {

                        // Submission time and intendedRecipient come from two clock readings, the
                        // second five seconds later, both formatted yyyyMMddHHmmss.
                        string clock = DateTime.Now.ToString("yyyyMMddHHmmss");
                        string sLaterClock = DateTime.Now.AddSeconds(5).ToString("yyyyMMddHHmmss");
                        SubmissionSet += GetSlotPartial("submissionTime", clock);
                        SubmissionSet += GetSlotPartial("intendedRecipient", sLaterClock);
                        SubmissionSet += GetSlotPartial("repositoryUniqueId", SecurityElement.Escape(RepositoryUniqueId));
                        // The hash is lowercase hex from ComputeHash (40 characters with the SHA1
                        // default). The size is the byte count of FileByteStream written as
                        // decimal text.
                        SubmissionSet += GetSlotPartial("hash", ComputeHash(XDSDoc.FileByteStream));
                        SubmissionSet += GetSlotPartial("size", XDSDoc.FileByteStream.Length.ToString());
                    }

                    foreach (KeyValuePair<string, string> ds in XDSDoc.AdditionalSlots)
                    {
                        // Extra slots are appended to the same SubmissionSet string in both modes,
                        // with key and value XML-escaped.
                        SubmissionSet += GetSlotPartial(SecurityElement.Escape(ds.Key), SecurityElement.Escape(ds.Value));
                    }

                    // SubmissionSet is not cleared per entry, so the slots placed in the second
                    // entry also contain those built for the first.
                    CurrentDocumentEntry = RegexReplace(CurrentDocumentEntry, "slots", SubmissionSet, "slots", true);

                    // Every entry joins the submission set through a HasMember association whose
                    // source is XDSDocSetUUid. A second association, from the entry to
                    // ReferenceDocumentUUID, is added only for other relation types when a
                    // reference is given.
                    Association += BuildAssociation(XDSbAssociationType.HasMember, XDSDocSetUUid, ItemExtrinsicObjectId);

                    if (AssociationType != XDSbAssociationType.HasMember && !string.IsNullOrEmpty(ReferenceDocumentUUID))
                    {
                        Association += BuildAssociation(AssociationType, ItemExtrinsicObjectId, ReferenceDocumentUUID);
                    }

                    //POSTPROCESSING
                    CurrentDocumentEntry = Regex.Replace(CurrentDocumentEntry, "<extrinsicObjectId />", ItemExtrinsicObjectId, RegexOptions.IgnoreCase);
                    CurrentDocumentEntry = Regex.Replace(CurrentDocumentEntry, "<documentUniqueId />", XDSDoc.DocumentUniqueId, RegexOptions.IgnoreCase);

                    // Template placeholders texttoreplace_0 through texttoreplace_7, with at most
                    // one whitespace before the slash, each get a new counter token. All
                    // occurrences of one placeholder in the entry receive the same token.
                    for (int z = 0; z < 8; z++)
                    {
                        CurrentDocumentEntry = Regex.Replace(CurrentDocumentEntry, string.Format(@"<texttoreplace\_{0}\s{{0,1}}/>", z), NodeRepresentation(), RegexOptions.IgnoreCase);
                    }

                    // The finished entry text is appended, so with two documents the entries
                    // appear in DocumentEntries order.
                    DocumentEntry += CurrentDocumentEntry;
                }


                //common features as attributes
                if (Provide)
                {
                    // Provide mode turns the empty DocumentRepository element into an empty
                    // RepositoryUniqueId element and drops the registry and expiration
                    // placeholders. These patterns match only elements whose three attributes are
                    // all empty.
                    SoapMessage = Regex.Replace(SoapMessage, @"<tns\:DocumentRepository\sassigningAuthority\=\x22\x22\sassigningAuthorityLocalId\=\x22\x22\shomeCommunityId\=\x22\x22\/\>", "<tns:RepositoryUniqueId></tns:RepositoryUniqueId>", RegexOptions.IgnoreCase);
                    SoapMessage = Regex.Replace(SoapMessage, @"<tns\:DocumentRegistry\sassigningAuthority\=\x22\x22\sassigningAuthorityLocalId\=\x22\x22\shomeCommunityId\=\x22\x22\/\>", string.Empty, RegexOptions.IgnoreCase);
                    SoapMessage = Regex.Replace(SoapMessage, @"<tns\:ExpirationTime\sassigningAuthority\=\x22\x22\sassigningAuthorityLocalId\=\x22\x22\shomeCommunityId\=\x22\x22\/\>", string.Empty, RegexOptions.IgnoreCase);

                }
                else
                {
                    // Register-only mode removes the repository and registry placeholders and
                    // replaces ExpirationTime with a timestamp one year ahead.
                    SoapMessage = Regex.Replace(SoapMessage, @"<tns\:DocumentRepository\sassigningAuthority\=\x22\x22\sassigningAuthorityLocalId\=\x22\x22\shomeCommunityId\=\x22\x22\/\>", string.Empty, RegexOptions.IgnoreCase); ;
                    SoapMessage = Regex.Replace(SoapMessage, @"<tns\:DocumentRegistry\sassigningAuthority\=\x22\x22\sassigningAuthorityLocalId\=\x22\x22\shomeCommunityId\=\x22\x22\/\>", string.Empty, RegexOptions.IgnoreCase);
                    SoapMessage = Regex.Replace(SoapMessage, @"<tns\:ExpirationTime\sassigningAuthority\=\x22\x22\sassigningAuthorityLocalId\=\x22\x22\shomeCommunityId\=\x22\x22\/\>", DateTime.Now.AddYears(1).ToString("yyyyMMddHHmmss"), RegexOptions.IgnoreCase); ;
                }
                // The associations for all entries replace the single Association placeholder. The
                // DocumentEntry placeholder receives the DocumentRequests list, which is empty in
                // register-only mode.
                SoapMessage = Regex.Replace(SoapMessage, @"<Association\storeplace\=\x22\x22\s\/\>", Association, RegexOptions.IgnoreCase);
                SoapMessage = Regex.Replace(SoapMessage, @"<DocumentEntry\storeplace\=\x22\x22\s\/\>", DocumentRequests, RegexOptions.IgnoreCase);
                // The content-created time is read once here, separately from the per-entry clock
                // readings.
                string _DateTimePattern = DateTime.Now.ToString("yyyyMMddHHmmss");
                SoapMessage = Regex.Replace(SoapMessage, @"<DateTimeContentCreated\sassigningAuthority\=\x22\x22\sassigningAuthorityLocalId\=\x22\x22\shomeCommunityId\=\x22\x22\/\>", _DateTimePattern, RegexOptions.IgnoreCase);

                // The submission-set content type code comes from the set itself, not from any
                // entry.
                SoapMessage = RegexReplace(SoapMessage, "<ContentTypeCode />", XDSDocSet.ContentTypeCode.Value, "ContentType/Value", false);
                SoapMessage = RegexReplace(SoapMessage, "<ContentTypeCodeDispName />", XDSDocSet.ContentTypeCode.DisplayName, "ContentType/DisplayName", false);
                SoapMessage = RegexReplace(SoapMessage, "<ContentTypeCodeScheme />", XDSDocSet.ContentTypeCode.codingScheme, "ContentType/CodeScheme", false);
                // recordTarget is replaced again, this time across the whole envelope, with the
                // first entry's patient string.
                SoapMessage = RegexReplace(SoapMessage, "recordTarget", PatientIDString, "recordTarget", true);

                //authorInfo
                List<XDSbAuthor> Authors = new List<XDSbAuthor>();
                // Submission-set authors are all of the first entry's authors, then those of the
                // second entry not found among them with ==, keeping first-entry order.
                foreach (XDSbAuthor AuthorItem in XDSDocSet.DocumentEntries[0].Metadata.Authors)
                {
                    Authors.Add(AuthorItem);
                }

                if (XDSDocSet.DocumentEntries.Count > 1)
                {

                    foreach (XDSbAuthor AuthorItem in XDSDocSet.DocumentEntries[1].Metadata.Authors)
                    {
                        bool bFound = false;
                        foreach (XDSbAuthor AuthorItemAlreadyAdded in XDSDocSet.DocumentEntries[0].Metadata.Authors)
                        {
                            if (AuthorItemAlreadyAdded == AuthorItem)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            Authors.Add(AuthorItem);
                        }

                    }
                }

                // Set-level authors are rendered with getXml false, so both scheme attributes take
                // ClassificationSchemeName.
                SoapMessage = RegexReplace(SoapMessage, "_author_", AuthorInfoToString(Authors, false), "<!-- author-->", true);
                // The entry XML built in the loop is inserted at the SLOTS comment marker of the
                // envelope.
                SoapMessage = RegexReplace(SoapMessage, "<!--%SLOTS%-->", DocumentEntry, "<!--%SLOTS%-->", true);
                //Unique IDs
                if (string.IsNullOrEmpty(XDSDocSet.SubmissionUniqueId))
                {
                    // The generated submission id is written back to the set: 2.25., plus a random
                    // number from 0 to 998 zero-padded to 20 digits, plus a 14-digit timestamp. A
                    // draw of 42 gives 2.25.00000000000000000042 followed by the timestamp.
                    XDSDocSet.SubmissionUniqueId = "2.25." + string.Format("{0:D20}", new Random().Next(999)) + DateTime.Now.ToString("yyyyMMddHHmmss");
                }
                // A new subfolder id is made on each call and is not stored on the set.
                string subDocUUid = "EXTRINSIC.OBJECT.ID." + Guid.NewGuid().ToString();

                SoapMessage = Regex.Replace(SoapMessage, @"<Subfolder\suniqueId\=\x22\x22\s\/>", subDocUUid, RegexOptions.IgnoreCase);
                SoapMessage = Regex.Replace(SoapMessage, @"<SubmissionSet\suniqueId\=\x22\x22\s\/>", XDSDocSet.SubmissionUniqueId, RegexOptions.IgnoreCase);
                SoapMessage = Regex.Replace(SoapMessage, @"<SourceId\s\/>", XDSDocSet.SourceId, RegexOptions.IgnoreCase);
                if (Provide)
                {
                    // Provide mode sends the document bytes as a list, in entry order, alongside
                    // the envelope. Register-only mode sends none.
                    List<Byte[]> DocumentsList = new List<byte[]>();
                    foreach (XDSbDocument XDSDoc in XDSDocSet.DocumentEntries)
                    {
                        if (XDSDoc.FileByteStream != null)
                        {
                            DocumentsList.Add(XDSDoc.FileByteStream);
                        }
                    }

                    ResponseMessage = SendSoapMessage(SoapMessage, "urn:ihe:iti:2007:ProvideAndRegisterDocumentSet-b", WebServiceEndpoint, SecurityToken, DocumentsList);
                }
                else
                {
                    ResponseMessage = SendSoapMessage(SoapMessage, "urn:ihe:iti:2007:RegisterDocumentSet-b", WebServiceEndpoint, SecurityToken, null);
                }

                try
                {
                    // The response checks sit in their own try. Non-BrisaRexException failures
                    // from parsing are logged and wrapped as inner error there, then logged again
                    // by the outer handler before being rethrown.
                    XmlDocument xmlDoc = new XmlDocument();
                    if (string.IsNullOrEmpty(ResponseMessage))
                    {
                        throw new BrisaRexException(IHE_XDS + ": No Resoponse");
                    }
                    xmlDoc.LoadXml(ResponseMessage);
                    // RegistryResponse is found by local name anywhere in the reply, ignoring
                    // namespaces. IsResponseOk throws with details on a non-success status and
                    // returns false only when the element is missing.
                    XmlNode RegistryResponse = xmlDoc.DocumentElement.SelectSingleNode("//*[local-name()=\'RegistryResponse\']");
                    if (!IsResponseOk(RegistryResponse, IHE_XDS))
                    {
                        throw new BrisaRexException(IHE_XDS + ": Error: " + xmlDoc.InnerXml);
                    }
                }
                catch (BrisaRexException ex0)
                {
                    throw ex0;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw new BrisaRexException(IHE_XDS + ": inner error", ex);
                }
            }
            catch (BrisaRexException cge)
            {
                // The outer handlers log every failure. A BrisaRexException is rethrown as it is,
                // and anything else is wrapped with only the prefix as message.
                LogException(cge);
                throw cge;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new BrisaRexException(IHE_XDS, ex);
            }
        }


        /// <summary>
        /// Returns true when the status attribute contains Success and false when no
        /// RegistryResponse node was found; otherwise it throws with every RegistryError formatted.
        /// Its XPath starts with //, so errors are gathered from the whole document, not only
        /// beneath the node. A missing status attribute makes the indexer return null, and reading
        /// Value then fails.
        /// </summary>
        private static bool IsResponseOk(XmlNode registryResponse, string IHE_XDS)
        {
            if (registryResponse != null)
            {
                if (registryResponse.Attributes["status"].Value.Contains("Success"))
                {
                    return true;
                }
                XmlNodeList errorNodes = registryResponse.SelectNodes("//*[local-name()=\'RegistryError\']");

                string errDesc = string.Empty;
                // Errors are numbered from 1, and a blank line separates each block after the
                // first.
                for (int i = 1; i <= errorNodes.Count; i++)
                {
                    XmlNode errorNode = errorNodes[i - 1];
                    string str = (i > 1) ? "\r\n\r\n" : "";
                    string codeContext = errorNode.Attributes["codeContext"].Value;
                    if (!string.IsNullOrEmpty(codeContext))
                    {
                        // The Description field shows only the text after the last space of
                        // codeContext, so Missing document X gives X, while the CodeContext field
                        // shows the full attribute. Missing errorCode or location attributes would
                        // fail on the indexer.
                        codeContext = codeContext.Substring(codeContext.LastIndexOf(" ") + 1);
                    }
                    str += string.Format(
                                " Error {0}:\r\n    CodeContext: {1}\r\n    ErrorCode: {2}\r\n    Location: {3}\r\n    Description: {4}",
                                i, errorNode.Attributes["codeContext"].Value, errorNode.Attributes["errorCode"].Value, errorNode.Attributes["location"].Value, codeContext);
                    errDesc += str;
                }

                throw new BrisaRexException(IHE_XDS + ": Error--" + errDesc);
            }
            return false;
        }


        #region Document Retrieve [ITI-43-IHE]

        /// <summary>
        /// retrieve alcuni item
        /// </summary>
        public XDSbDocument RetrieveDocumentSet(string DocumentUniqueId, String RepositoryUniqueId)
        {
            string ResponseMessage;
            // The public overload discards the raw reply text.
            return RetrieveDocumentSet(DocumentUniqueId, RepositoryUniqueId, out ResponseMessage);
        }

        /// <summary>
        /// retrieve alcuni item
        /// </summary>
        internal XDSbDocument RetrieveDocumentSet(string DocumentUniqueId, String RepositoryUniqueId, out string ResponseMessage)
        {
            // Stays null when the reply holds no DocumentResponse element.
            XDSbDocument retval = null;
            ResponseMessage = string.Empty;
            try
            {
                //base message
                string SoapMessage = HandleSecurity(DalbenoSoapResourceManager.Get("Soap_RetrieveDocumentSet"));

                // Both ids are trimmed before insertion. A null id fails in Trim, and that failure
                // is logged and wrapped by the catch below.
                SoapMessage = RegexReplace(SoapMessage, "<tns:DocumentUniqueId />", DocumentUniqueId.Trim(), "DocumentUniqueId", true);
                SoapMessage = RegexReplace(SoapMessage, "<tns:RepositoryUniqueId />", RepositoryUniqueId.Trim(), "RepositoryUniqueId", true);

                //CorrId
                string CorrelationRequest = System.Guid.NewGuid().ToString().ToUpper();
                // A new uppercase Guid fills the <Id /> placeholder on each call.
                SoapMessage = RegexReplace(SoapMessage, "<Id />", CorrelationRequest, "ItemDocumentRequest uniqueId", true);

                //XML request
                string req = "<XDSb xmlns=\"http://ihe.net/xds/b\">\r\n <searchcriteria></searchcriteria>\r\n </XDSb>";
                // The <tns:Query> placeholder receives a fixed XDSb block with empty
                // searchcriteria.
                SoapMessage = RegexReplace(SoapMessage, "<tns:Query>", req, "Query", true);

                ResponseMessage = SendSoapMessage(SoapMessage, "urn:ihe:iti:2007:RetrieveDocumentSet", WebServiceEndpoint, SecurityToken, null);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(ResponseMessage);

                // No status check is done here. Only the first DocumentResponse element, found by
                // local name anywhere in the reply, is read; any further ones are ignored.
                XmlNodeList DocumentResponseNodeList = xmlDoc.DocumentElement.SelectNodes("//*[local-name()=\'DocumentResponse\']");
                if (DocumentResponseNodeList != null && DocumentResponseNodeList.Count > 0)
                {
                    retval = new XDSbDocument();
                    retval.DocumentUniqueId = GetSingleNodeValue(DocumentResponseNodeList[0], "DocumentUniqueId");
                    retval.RepositoryUniqueId = GetSingleNodeValue(DocumentResponseNodeList[0], "RepositoryUniqueId");
                    retval.mimeType = GetSingleNodeValue(DocumentResponseNodeList[0], "MimeType");
                    String sBase64Obj = GetSingleNodeValue(DocumentResponseNodeList[0], "Base64");

                    // Base64 content is decoded into FileByteStream. An empty value leaves it
                    // unset and logs a warning, so the caller gets ids and mime type without
                    // bytes.
                    if (!string.IsNullOrEmpty(sBase64Obj))
                    {
                        retval.FileByteStream = Convert.FromBase64String(sBase64Obj);
                    }
                    else
                    {
                        LogMessage(string.Format("WARNING: Document Null.(uniqueId=\'{0}\')", DocumentUniqueId), LoggingLevel.Warn, null);
                    }
                }
            }
            catch (BrisaRexException)
            {
                // A BrisaRexException passes through unchanged. Other exceptions, including
                // malformed XML or Base64, are logged and wrapped.
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new BrisaRexException("IHE ITI/RetrieveDocugmentSet error", ex);
            }
            return retval;
        }

        #endregion

        #region Stored Query [ITI-18-IHE]

        /// <summary>
        /// Stored Query - ITI-18-IHE (FindDocuments con GetAll)
        /// </summary>
        /// <exception cref="BrisaRexException"/>
        public List<XDSbDocumentMetadata> FindDocuments(XDSbStoredQueryFilter Filter, XDSbQueryReturnType returnType = XDSbQueryReturnType.LeafClass)
        {
            string ResponseMessage;
            // Defaults the return type to LeafClass and drops the raw reply.
            return FindDocuments(Filter, returnType, out ResponseMessage);
        }

        /// <summary>
        /// Stored Query - ITI-18-IHE (FindDocuments con GetAll)
        /// </summary>
        /// <exception cref="BrisaRexException"/>
        internal List<XDSbDocumentMetadata> FindDocuments(XDSbStoredQueryFilter Filter, XDSbQueryReturnType returnType, out string ResponseMessage)
        {
            //see 3.18.4.1.2.3.7.1 
            return FindDocumentsRevolution(Filter, returnType, out ResponseMessage);
        }

        /// <summary>
        /// FindDocuments as PXW SOS implementation
        /// </summary>
        /// <exception cref="BrisaRexException"/>
        internal List<XDSbDocumentMetadata> FindDocumentsRevolution(XDSbStoredQueryFilter Filter, XDSbQueryReturnType returnType, out string ResponseMessage)
        {
            //costruire soap message
            //definendo e formalizzando le occorrenze variabili, e costruendo i vari pezzi
            //base message
            string SoapMessage = HandleSecurity(DalbenoSoapResourceManager.Get("Soap_FindDocumentsByPatientId"));

            //add query paraeters
            if (Filter == null || string.IsNullOrEmpty(Filter.XDSDocumentEntryPatientId.ID) || string.IsNullOrEmpty(Filter.XDSDocumentEntryPatientId.AuthorityDomainId))
            {
                // A filter with both patient ID and authority is required. The check runs after
                // the template is fetched but before anything is sent.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "Missing patient id");
            }

            string Param = string.Empty;

            // Slot parameters are joined in a fixed order: creation-time range, then patient,
            // status and list filters, then the three identifiers. Document ids and custom filters
            // are not part of this query.
            Param += GetCreationTimeParams(Filter);
            Param += GetPatientParams(Filter);
            Param += GetIdentifiers(Filter);

            // Plain string replacements fill the template. The return-level placeholder always
            // gets 2, and the query type gets the enum name, for example LeafClass.
            SoapMessage = SoapMessage.Replace("<LivelloRestituzione />", "2");
            SoapMessage = SoapMessage.Replace("<QueryType />", returnType.ToString());
            SoapMessage = SoapMessage.Replace("<Params />", Param);

            //send soap and get XML result
            ResponseMessage = SendSoapMessage(SoapMessage, "urn:ihe:iti:2007:RegistryStoredQuery", WebServiceEndpoint, SecurityToken, null);

            XDSbAssociations GenericAssociations;
            // Associations are not requested, so the out value is discarded. The result is null
            // rather than empty when no objects match.
            return StoredQueryParseResponse(ResponseMessage, false, returnType, out GenericAssociations);
        }

        /// <summary>
        /// FindDocuments come funzione di ricerca generica
        /// </summary>
        /// <exception cref="BrisaRexException" />
        public List<XDSbDocumentMetadata> RegistryStoredQuery(XDSbStoredQueryFilter Filter, string QueryId, XDSbQueryReturnType returnType)
        {
            //costruire soap message
            //definendo e formalizzando le occorrenze variabili, e costruendo i vari pezzi
            //base message
            string SoapMessage = HandleSecurity(DalbenoSoapResourceManager.Get("Soap_GenericQuery"));
            // Unlike FindDocumentsRevolution, this method neither checks Filter for null nor
            // requires a patient. It also adds document ids and every CustomFilters pair as
            // escaped slots, with QueryId chosen by the caller.
            string Param = string.Empty;

            Param += GetCreationTimeParams(Filter);
            Param += GetPatientParams(Filter);
            Param += GetIdentifiers(Filter);
            Param += GetDocumentID(Filter);
            foreach (KeyValuePair<string, string> pair in Filter.CustomFilters)
            {
                Param += GetSlotPartial(SecurityElement.Escape(pair.Key), SecurityElement.Escape(pair.Value));
            }

            SoapMessage = SoapMessage.Replace("<QueryId />", QueryId);
            SoapMessage = SoapMessage.Replace("<QueryType />", returnType.ToString());
            SoapMessage = SoapMessage.Replace("<Params />", Param);

            //send soap and get XML result
            string ResponseMessage = SendSoapMessage(SoapMessage, "urn:ihe:iti:2007:RegistryStoredQuery", WebServiceEndpoint, SecurityToken, null);

            XDSbAssociations GenericAssociations;
            return StoredQueryParseResponse(ResponseMessage, false, returnType, out GenericAssociations);
        }

        /// <summary>
        /// Stored Query - ITI-18-IHE (FindDoc.)
        /// </summary>
        /// <exception cref="BrisaRexException" />
        public XDSbDocumentMetadata GetDocuments(XDSbStoredQueryFilter Filter)
        {
            string ResponseMessage;
            // Shortcut that asks for LeafClass and drops the raw reply.
            return GetDocuments(Filter, XDSbQueryReturnType.LeafClass, out ResponseMessage);
        }

        /// <summary>
        /// Stored Query - ITI-18-IHE (FindDoc.)
        /// </summary>
        /// <exception cref="BrisaRexException" />
        public XDSbDocumentMetadata GetDocuments(XDSbStoredQueryFilter Filter, XDSbQueryReturnType returnType)
        {
            string ResponseMessage;
            // returnType is handed to the internal overload, which does not forward it, because
            // GetDocumentsInternal always requests LeafClass.
            return GetDocuments(Filter, returnType, out ResponseMessage);
        }

        /// <summary>
        /// Stored Query - ITI-18-IHE (FindDoc.)
        /// </summary>
        /// <exception cref="BrisaRexException" />
        public XDSbDocumentMetadata GetDocumentsAndAssociations(XDSbStoredQueryFilter Filter, out XDSbAssociations Associations)
        {
            string ResponseMessage;
            // Associations come back through the out parameter and can be null when the reply
            // holds no Association element.
            return GetDocumentsAndAssociations(Filter, out Associations, XDSbQueryReturnType.LeafClass, out ResponseMessage);
        }

        /// <summary>
        /// Stored Query - ITI-18-IHE (FindDoc.)
        /// </summary>
        /// <exception cref="BrisaRexException" />
        internal XDSbDocumentMetadata GetDocuments(XDSbStoredQueryFilter Filter, XDSbQueryReturnType returnType, out string ResponseMessage)
        {
            XDSbAssociations associations = null;
            // No associations are requested, and the out value is ignored.
            return GetDocumentsInternal(Filter, false, out associations, out ResponseMessage);
        }

        /// <summary>
        /// Stored Query - ITI-18-IHE (FindDoc.)
        /// </summary>
        /// <exception cref="BrisaRexException"/>
        internal XDSbDocumentMetadata GetDocumentsAndAssociations(XDSbStoredQueryFilter Filter, out XDSbAssociations Associations, XDSbQueryReturnType returnType, out string ResponseMessage)
        {
            // This instance is replaced, because GetDocumentsInternal always assigns the out
            // parameter from StoredQueryParseResponse.
            Associations = new XDSbAssociations();
            return GetDocumentsInternal(Filter, true, out Associations, out ResponseMessage);
        }

        /// <summary>
        /// Shared body of the GetDocuments overloads. It checks that the filter names exactly one
        /// document, fills the Soap_GetDocuments template and sends a RegistryStoredQuery. It
        /// returns only the first parsed object, or null.
        /// </summary>
        private XDSbDocumentMetadata GetDocumentsInternal(XDSbStoredQueryFilter Filter, bool GetAssociations, out XDSbAssociations Associations, out string ResponseMessage)
        {
            //costruire soap message
            //definendo e formalizzando le occorrenze variabili, e costruendo i vari pezzi
            //base message
            string SoapMessage = HandleSecurity(DalbenoSoapResourceManager.Get("Soap_GetDocuments"));

            //add query paraeters
            if (Filter == null || (string.IsNullOrEmpty(Filter.XDSDocumentEntryEntryUUID) == string.IsNullOrEmpty(Filter.XDSDocumentEntryUniqueId)))
            {
                // Thrown when Filter is null, or when the entry UUID and unique id are both empty
                // or both set, because the two IsNullOrEmpty results are compared for equality.
                // For example, UUID set and unique id empty passes.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, "Invalid input");
            }

            string Param = string.Empty;

            // Only creation-time and document-id slots are sent here; patient and identifier slots
            // are not.
            Param += GetCreationTimeParams(Filter);
            Param += GetDocumentID(Filter);
            if (GetAssociations)
            {
                // The template id depends only on whether associations are wanted.
                SoapMessage = SoapMessage.Replace("<Template />", "urn:uuid:6c7acd4b-5fa4-4a6b-b46b-60f72340c5f6");
            }
            else
            {
                SoapMessage = SoapMessage.Replace("<Template />", "urn:uuid:5c4f972b-d56b-40ac-a5fc-c8ca9b40b9d4");
            }

            // The return type is fixed to LeafClass here, and parsing uses the same value, so
            // ExtrinsicObject elements are read.
            SoapMessage = SoapMessage.Replace("<QueryType />", XDSbQueryReturnType.LeafClass.ToString());
            SoapMessage = SoapMessage.Replace("<Params />", Param);

            //send soap and get XML result
            ResponseMessage = SendSoapMessage(SoapMessage, "urn:ihe:iti:2007:RegistryStoredQuery", WebServiceEndpoint, SecurityToken, null);

            //parse query result and return it
            List<XDSbDocumentMetadata> retval = StoredQueryParseResponse(ResponseMessage, GetAssociations, XDSbQueryReturnType.LeafClass, out Associations);
            // Only the first object is returned; any others in the reply are parsed and then
            // dropped.
            if (retval != null && retval.Count > 0)
            {
                return retval[0];
            }
            return null;
        }

        #endregion

        #region Parse Response

        /// <summary>
        /// Maps one ExtrinsicObject or ObjectRef node to XDSbDocumentMetadata. For ObjectRef, only
        /// the id is read. Otherwise status, classifications, slots, name, description and authors
        /// are filled in that order. Any exception is logged, and the partly filled object is still
        /// returned.
        /// </summary>
        private XDSbDocumentMetadata ParseExtrinsicObject(XmlNode ExtrinsicObj, XDSbQueryReturnType returnType)
        {
            XDSbDocumentMetadata DocumentMetadata = new XDSbDocumentMetadata();
            try
            {
                DocumentMetadata.extrinsicObjectId = ExtrinsicObj.Attributes["id"].Value;
                
                if (returnType == XDSbQueryReturnType.ObjectRef)
                {
                    return DocumentMetadata;
                }

                if (!string.IsNullOrEmpty(ExtrinsicObj.Attributes["status"].Value))
                {
                    // Status is set only when approved appears after position 0 of the lowercased
                    // value. The tail of the original-case value from that point is then parsed as
                    // XDSbStatus, so a URN ending in :Approved yields Approved.
                    int index = ExtrinsicObj.Attributes["status"].Value.ToLower().IndexOf("approved");
                    if (index > 0)
                    {
                        DocumentMetadata.status = (XDSbStatus)Enum.Parse(typeof(XDSbStatus), ExtrinsicObj.Attributes["status"].Value.Substring(index));
                    }
                }

                // First pass over all Classification descendants. Known identifier schemes go to
                // their own fields, and others with a non-empty Name become
                // AdditionalExternalIdentifiers keyed by that name. A repeated name makes
                // Dictionary.Add throw, which ends parsing through the outer catch.
                foreach (XmlNode Classification in ExtrinsicObj.SelectNodes(".//*[local-name()=\'Classification\']"))
                {
                    string ClassificationScheme = Classification.Attributes["classificationScheme"].Value;
                    switch (ClassificationScheme)
                    {
                        // Case labels must be constants, so these scheme names are const members
                        // matched with case-sensitive ordinal equality.
                        case DSRContentClassification:
                            DocumentMetadata.XDSDocumentEntryUniqueId = Classification.Attributes["nodeRepresentation"].Value;
                            break;
                        case DSRPatientClassification:
                            DocumentMetadata.patientId = StringToPatientIdentifier(Classification.Attributes["nodeRepresentation"].Value);
                            break;
                        case XDS_NosologicoURN:
                            DocumentMetadata.XDSDocumentEntryNosologico = Classification.Attributes["nodeRepresentation"].Value;
                            break;
                        case XDS_PSIDURN:
                            DocumentMetadata.XDSDocumentEntryIdProntoSoccorso = Classification.Attributes["nodeRepresentation"].Value;
                            break;
                        case XDS_OrdineURN:
                            DocumentMetadata.XDSDocumentEntryIdentificativoOrdine = Classification.Attributes["nodeRepresentation"].Value;
                            break;
                        default:
                            XmlNode ValueNode = Classification.SelectSingleNode(".//*[local-name()=\'Name\']");
                            if (ValueNode != null)
                            {
                                string val = ValueNode.Attributes["value"].Value;
                                if (!string.IsNullOrEmpty(val))
                                {
                                    DocumentMetadata.AdditionalExternalIdentifiers.Add(val, new ExternalIdentifier(ClassificationScheme, Classification.Attributes["nodeRepresentation"].Value));
                                }
                            }
                            break;
                    }
                }

                XmlNode ValueList = null;
                // Slots are read only from direct children (./), unlike classifications, which are
                // searched at any depth.
                foreach (XmlNode slot in ExtrinsicObj.SelectNodes("./*[local-name()=\'Slot\']"))
                {
                    string name = slot.Attributes["name"].Value;
                    switch (name)
                    {
                        case "repositoryUniqueId":
                            DocumentMetadata.repositoryUniqueId = GetSingleNodeValue(slot, "//*[local-name()=\"Value\"]");
                            break;
                        case "hash":
                        // hash and size are skipped without being stored.
                        case "size":
                            break;
                        case "creationTime":
                            string creationTime = GetSingleNodeValue(slot, "//*[local-name()=\"Value\"]");
                            // An unparsable creation time is logged and leaves creationTime
                            // unchanged.
                            try
                            {
                                DocumentMetadata.creationTime = DateTime.ParseExact(creationTime, "yyyyMMddHHmmss", null);
                            }
                            catch (Exception ex)
                            {
                                LogException(string.Format("Non è stato possibile leggere data creazione {0}", creationTime), ex);
                            }
                            break;
                        case "sourcePatientId":
                            string spatId = GetSingleNodeValue(slot, "//*[local-name()=\"Value\"]");
                            DocumentMetadata.sourcePatientId = StringToPatientIdentifier(spatId);
                            break;
                        case "sourcePatientInfo":
                            // sourcePatientInfo values look like PID-n|text. A slot without a
                            // ValueList leaves ValueList null, and the next call on it ends
                            // parsing through the outer catch.
                            ValueList = slot.SelectSingleNode(".//*[local-name()=\'ValueList\']");
                            foreach (XmlNode xnode in ValueList.SelectNodes(".//*[local-name()=\"Value\"]"))
                            {
                                string inval = xnode.InnerText;
                                int seppos = inval.IndexOf('|', 0);
                                int key = 0;
                                try
                                {
                                    // The number sits between position 4 and the first pipe:
                                    // PID-5|X gives Substring(4,1), which is 5, and PID-11|X gives
                                    // 11. A value with no pipe makes the length negative; the
                                    // empty catch swallows the error, key stays 0, and the value
                                    // is skipped.
                                    key = Convert.ToInt32(inval.Substring(4, seppos - 4));
                                }
                                catch { }
                                if (key > 0)
                                {
                                    string value = inval.Substring(seppos + 1);
                                    switch (key)
                                    {
                                        case 5:
                                            // The name is FAMILY^GIVEN; a missing part becomes an
                                            // empty string.
                                            string[] splitName = value.Split('^');
                                            DocumentMetadata.sourcePatientInfo.FamilyName = splitName.Length > 0 ? splitName[0] : string.Empty;
                                            DocumentMetadata.sourcePatientInfo.GivenName = splitName.Length > 1 ? splitName[1] : string.Empty;
                                            break;
                                        case 7:
                                            try
                                            {
                                                // The birth date accepts yyyyMMddHHmmss, then
                                                // yyyyMMdd. If both fail, the first exception is
                                                // logged and BirthDate is left as it was.
                                                DocumentMetadata.sourcePatientInfo.BirthDate = DateTime.ParseExact(value, "yyyyMMddHHmmss", null);
                                            }
                                            catch (Exception ex0)
                                            {
                                                try
                                                {
                                                    DocumentMetadata.sourcePatientInfo.BirthDate = DateTime.ParseExact(value, "yyyyMMdd", null);
                                                }
                                                catch
                                                {
                                                    LogException(string.Format("Non è stato possibile leggere data nascita {0}", value), ex0);
                                                }
                                            }
                                            break;
                                        case 8:
                                            DocumentMetadata.sourcePatientInfo.Gender = value;
                                            break;
                                        case 11:
                                            //indirizzo
                                            string[] split3 = value.Split('^');
                                            // Address parts are taken by caret position: 0 street,
                                            // 2 city, 3 state, 4 postal code. Position 1 is not
                                            // read.
                                            DocumentMetadata.sourcePatientInfo.StreetAddress = split3.Length > 0 ? split3[0] : string.Empty;
                                            DocumentMetadata.sourcePatientInfo.City = split3.Length > 2 ? split3[2] : string.Empty;
                                            DocumentMetadata.sourcePatientInfo.PostalCode = split3.Length > 4 ? split3[4] : string.Empty;
                                            DocumentMetadata.sourcePatientInfo.State = split3.Length > 3 ? split3[3] : string.Empty;
                                            break;
                                    }
                                }
                            }
                            break;
                        case "languageCode":
                            DocumentMetadata.languageCode = GetSingleNodeValue(slot, "//*[local-name()=\"Value\"]");
                            break;
                        default:
                            // Any other slot is kept by its name, and a slot name seen twice makes
                            // Add throw.
                            DocumentMetadata.AdditionalSlots.Add(name, GetSingleNodeValue(slot, "//*[local-name()=\"Value\"]"));
                            break;
                    }
                }

                //DocTitle
                ValueList = ExtrinsicObj.SelectSingleNode(".//*[local-name()=\'Name\']");
                // Title and description come from the first Name and Description elements found at
                // any depth beneath the object. A missing value attribute is ignored by the empty
                // catch.
                if (ValueList != null)
                {
                    try
                    {
                        DocumentMetadata.Name = ValueList.Attributes["value"].Value;
                    }
                    catch { }
                }

                //Comment
                ValueList = ExtrinsicObj.SelectSingleNode(".//*[local-name()=\'Description\']");
                if (ValueList != null)
                {
                    try
                    {
                        DocumentMetadata.Description = ValueList.Attributes["value"].Value;
                    }
                    catch { }
                }

                // Second pass over the same Classification nodes, after clearing Authors, this
                // time for authors and coded values.
                XmlNodeList AuthorList = ExtrinsicObj.SelectNodes(".//*[local-name()=\'Classification\']");
                DocumentMetadata.Authors.Clear();
                foreach (XmlNode authorNode in AuthorList)
                {
                    bool processed = false;
                    string ClassificationScheme = authorNode.Attributes["classificationScheme"].Value;
                    if (ClassificationScheme == DSRAuthorClassification)
                    {
                        //mandatory field (autori)
                        XDSbAuthor author = new XDSbAuthor();

                        // authorPerson is split on ^: position 0 is the id, 1 the family name, 2
                        // the given name and 9 the domain id. Shorter values leave the missing
                        // parts empty.
                        ValueList = authorNode.SelectSingleNode(".//*[local-name()='Slot'][@name='authorPerson']/*[local-name()='ValueList']/*[local-name()='Value']");
                        if (ValueList != null)
                        {
                            string[] person = ValueList.InnerText.Split('^');
                            author.Id = person.Length > 0 ? person[0] : string.Empty;
                            author.FamilyName = person.Length > 1 ? person[1] : string.Empty;
                            author.GivenName = person.Length > 2 ? person[2] : string.Empty; ;
                            author.DomainId = person.Length > 9 ? person[9] : string.Empty; ;
                            author.DomainId.Replace("&amp;", string.Empty);
                        }

                        ValueList = authorNode.SelectSingleNode(".//*[local-name()='Slot'][@name='authorInstitution']/*[local-name()='ValueList']");
                        if (ValueList != null)
                        {

                            // Institution, specialty and role values are appended in document
                            // order, one per Value element.
                            foreach (XmlNode xnode2 in ValueList.SelectNodes(".//*[local-name()=\"Value\"]"))
                            {
                                author.authorInstitution.Add(xnode2.InnerText);
                            }
                        }

                        ValueList = authorNode.SelectSingleNode(".//*[local-name()='Slot'][@name='authorSpecialty']/*[local-name()='ValueList']");
                        if (ValueList != null)
                        {
                            foreach (XmlNode xnode3 in ValueList.SelectNodes(".//*[local-name()=\"Value\"]"))
                            {
                                author.authorSpecialty.Add(xnode3.InnerText);
                            }
                        }

                        ValueList = authorNode.SelectSingleNode(".//*[local-name()='Slot'][@name='authorRole']/*[local-name()='ValueList']");
                        if (ValueList != null)
                        {
                            foreach (XmlNode xnode4 in ValueList.SelectNodes(".//*[local-name()=\"Value\"]"))
                            {
                                author.authorRole.Add(xnode4.InnerText);
                            }
                        }

                        DocumentMetadata.Authors.Add(author);
                    }
                    else
                    {
                        // A non-author classification must have a Name with a value attribute and
                        // a codingScheme attribute; otherwise the exception ends parsing through
                        // the outer catch.
                        string displayName = authorNode.SelectSingleNode(".//*[local-name()=\'Name\']").Attributes["value"].Value;
                        string codingScheme = authorNode.Attributes["codingScheme"].Value;
                        ValueList = authorNode.SelectSingleNode(".//*[local-name()=\'ValueList\']");
                        string nodeRepresentation = GetSingleNodeValue(ValueList, "nodeRepresentation");

                        //aggiornare la lista dei parametri affinity domain (struttura base)
                        foreach (KeyValuePair<string, AffinityDomainMetadataValue> affdom in DocumentMetadata.AffinityDomainMetadata)
                        {
                            // An existing affinity entry with the same scheme, compared ignoring
                            // case, is updated in place. Value gets the codingScheme attribute and
                            // codingScheme gets the node value; the first match wins.
                            if (string.Compare(affdom.Value.classificationScheme, ClassificationScheme, true) == 0)
                            {
                                affdom.Value.Value = codingScheme;
                                affdom.Value.DisplayName = displayName;
                                affdom.Value.codingScheme = nodeRepresentation;
                                processed = true;
                                break;
                            }
                        }

                        if (!processed)
                        {
                            // Unmatched codes are sorted by scheme: the class-name scheme goes
                            // under the key @, the event-code scheme into EventCodeList, and
                            // anything else under its own scheme. A second unmatched code with the
                            // same key makes Add throw.
                            if (string.Compare(ClassificationScheme, ClassNameUUID, true) == 0)
                            {
                                DocumentMetadata.AffinityDomainMetadata.Add("@", new AffinityDomainMetadataValue(ClassificationScheme, displayName, nodeRepresentation, codingScheme));
                            }
                            else if (string.Compare(ClassificationScheme, EventCodeListClassificationScheme, true) == 0)
                            {
                                DocumentMetadata.EventCodeList.Add(new EventCodeValue(displayName, nodeRepresentation, codingScheme));
                            }
                            else
                            {
                                DocumentMetadata.AffinityDomainMetadata.Add(ClassificationScheme, new AffinityDomainMetadataValue(ClassificationScheme, displayName, nodeRepresentation, codingScheme));
                            }
                        }
                    }

                    // processed becomes true only on the in-place update, so authors and newly
                    // added codes also log this warning.
                    if (!processed)
                    {
                        LogMessage("WARNING! Unable to process DSR document tag " + ClassificationScheme, LoggingLevel.Warn, null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return DocumentMetadata;
        }

        /// <summary>
        /// Builds a map from each ExternalIdentifier's Name value to its value attribute. A node
        /// missing either attribute, or repeating a name, is logged and skipped on its own.
        /// </summary>
        private Dictionary<string, string> ExternalIdentifier(XmlNode ExtrinsicObj)
        {
            Dictionary<string, string> retval = new Dictionary<string, string>();
            foreach (XmlNode XN in ExtrinsicObj.SelectNodes(".//*[local-name()=\'ExternalIdentifier\']"))
            {
                try
                {
                    string key = XN.Attributes["value"].Value;
                    string value = XN.SelectSingleNode(".//*[local-name()=\'Name\']").Attributes["value"].Value;
                    retval.Add(value, key);
                }
                catch (Exception ex)
                {
                    LogException("WARNING! Error on ExrnalIdentifier report", ex);
                }
            }
            return retval;
        }

        /// <summary>
        /// Loads the reply, requires a successful RegistryResponse, then parses every ObjectRef or
        /// ExtrinsicObject in the document according to retType. Returns null, not an empty list,
        /// when none are found.
        /// </summary>
        private List<XDSbDocumentMetadata> StoredQueryParseResponse(string ResponseMessage, bool GetAssociations, XDSbQueryReturnType retType, out XDSbAssociations DocAssociations)
        {
            List<XDSbDocumentMetadata> retval = null;
            DocAssociations = null;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(ResponseMessage);
                XmlNode RegistryResponse = xmlDoc.DocumentElement.SelectSingleNode("//*[local-name()=\'RegistryResponse\']");
                // IsResponseOk throws on an error status, so false here means no RegistryResponse
                // element was present.
                if (!IsResponseOk(RegistryResponse, "Unable to parse query result"))
                {
                    throw new BrisaRexException("Unable to parse query result: " + xmlDoc.InnerXml);
                }
                XmlNodeList ExtrinsicObjList;
                if (retType == XDSbQueryReturnType.ObjectRef)
                {
                    ExtrinsicObjList = xmlDoc.DocumentElement.SelectNodes("//*[local-name()=\'ObjectRef\']");
                }
                else
                {
                    ExtrinsicObjList = xmlDoc.DocumentElement.SelectNodes("//*[local-name()=\'ExtrinsicObject\']");
                }

                if (ExtrinsicObjList != null && ExtrinsicObjList.Count > 0)
                {
                    retval = new List<XDSbDocumentMetadata>();
                    foreach (XmlNode extrobj in ExtrinsicObjList)
                    {
                        XDSbDocumentMetadata parsedExtrObj = ParseExtrinsicObject(extrobj, retType);
                        retval.Add(parsedExtrObj);

                        //associations
                        if (GetAssociations)
                        {
                            // Associations are searched across the whole reply for each parsed
                            // object, and DocAssociations is recreated each time. With several
                            // objects it therefore ends up describing the last one, and it stays
                            // null when the reply has no Association.
                            XmlNodeList AssociationList = xmlDoc.DocumentElement.SelectNodes("//*[local-name()=\'Association\']");
                            if (AssociationList != null && AssociationList.Count > 0)
                            {
                                DocAssociations = new XDSbAssociations();
                                foreach (XmlNode associ in AssociationList)
                                {
                                    string sAssoType = associ.Attributes["associationType"].Value;
                                    // The URN prefix is stripped before Enum.Parse, so a type
                                    // outside XDSbAssociationType throws and is wrapped below.
                                    sAssoType = sAssoType.Replace("urn:ihe:iti:2007:AssociationType:", string.Empty);
                                    XDSbAssociationType AssoType = (XDSbAssociationType)Enum.Parse(typeof(XDSbAssociationType), sAssoType);
                                    string SourceUuid = associ.Attributes["sourceObject"].Value;
                                    string TargetUuid = associ.Attributes["targetObject"].Value;
                                    // Direction decides the field. For RPLC, if this object is the
                                    // source it replaces the target; any other source is recorded
                                    // as replacing it, even if this object is not the target. APND
                                    // works the same way with IsAppendedTo and HasAppend, other
                                    // types are ignored, and ids compare ignoring case.
                                    if (AssoType == XDSbAssociationType.RPLC)
                                    {
                                        if (string.Compare(SourceUuid, parsedExtrObj.ExtrinsicObjectId, true) == 0)
                                        {
                                            DocAssociations.Replaces = TargetUuid;
                                        }
                                        else
                                        {
                                            DocAssociations.IsReplacedBy = SourceUuid;
                                        }
                                    }
                                    else if (AssoType == XDSbAssociationType.APND)
                                    {
                                        if (string.Compare(SourceUuid, parsedExtrObj.ExtrinsicObjectId, true) == 0)
                                        {
                                            DocAssociations.IsAppendedTo = TargetUuid;
                                        }
                                        else
                                        {

                                            DocAssociations.HasAppend.Add(SourceUuid);
                                        }

                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (BrisaRexException)
            {
                // A BrisaRexException, including one from IsResponseOk, passes unchanged. Others,
                // such as XML load failures, are logged and wrapped.
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new BrisaRexException("DalbenoWS StoredQueryParseResponse", ex);
            }
            return retval;
        }

        #endregion
        #region Private Helper

        /// <summary>
        /// Builds the creation-time range slots. The filter fields are nullable, and a null
        /// compares false against DateTime.MinValue, so an unset bound, or MinValue itself, adds
        /// nothing. Set bounds use invariant-culture yyyyMMddHHmmss.
        /// </summary>
        private string GetCreationTimeParams(XDSbStoredQueryFilter Filter)
        {
            string retval = string.Empty;
            if (Filter.XDSDocumentEntryCreationTimeFrom > DateTime.MinValue)
            {
                retval += GetSlotPartial("XDSDocumentEntryCreationTimeFrom", Filter.XDSDocumentEntryCreationTimeFrom.Value.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
            }
            if (Filter.XDSDocumentEntryCreationTimeTo > DateTime.MinValue)
            {
                retval += GetSlotPartial("XDSDocumentEntryCreationTimeTo", Filter.XDSDocumentEntryCreationTimeTo.Value.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
            }
            return retval;
        }

        /// <summary>
        /// Builds the document-id slots, each value wrapped as ('value') and then escaped, so 1.2.3
        /// becomes (&amp;apos;1.2.3&amp;apos;). Both slots are added when both ids are set.
        /// </summary>
        private string GetDocumentID(XDSbStoredQueryFilter Filter)
        {
            string retval = string.Empty;
            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryEntryUUID))
            {
                retval += GetSlotPartial("$XDSDocumentEntryEntryUUID", SecurityElement.Escape(string.Format("('{0}')", Filter.XDSDocumentEntryEntryUUID)));
            }
            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryUniqueId))
            {
                retval += GetSlotPartial("$XDSDocumentEntryUniqueId", SecurityElement.Escape(string.Format("('{0}')", Filter.XDSDocumentEntryUniqueId)));
            }
            return retval;
        }

        /// <summary>
        /// Adds the patient slot only when both ID and authority are present. The status slot is
        /// always added, so a null status yields an escaped ('').
        /// </summary>
        private string GetPatientParams(XDSbStoredQueryFilter Filter)
        {
            string retval = string.Empty;
            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryPatientId.ID) && !string.IsNullOrEmpty(Filter.XDSDocumentEntryPatientId.AuthorityDomainId))
            {
                string patid = PatientIdentifierToString(Filter.XDSDocumentEntryPatientId);
                retval += GetSlotPartial("$XDSDocumentEntryPatientId", SecurityElement.Escape(string.Format("('{0}')", patid)));
            }
            retval += GetSlotPartial("$XDSDocumentEntryStatus", SecurityElement.Escape(string.Format("('{0}')", Filter.XDSDocumentEntryStatus)));
            if (Filter.XDSDocumentEntryAuthorPerson != null)
            {
                // The author filter uses the single-author caret format, without the ('...')
                // wrapping of the other slots.
                retval += GetSlotPartial("$XDSDocumentEntryAuthorPerson", AuthorInfoToString(Filter.XDSDocumentEntryAuthorPerson));
            }
            List<string> list = new List<string>();
            // A list filter gives a slot only when at least one non-empty entry remains. The
            // single list is cleared for each key.
            foreach (KeyValuePair<string, List<string>> pair in Filter.GetListFilters())
            {
                if (pair.Value.Count > 0)
                {
                    list.Clear();
                    foreach (string str2 in pair.Value)
                    {
                        if (!string.IsNullOrEmpty(str2))
                        {
                            list.Add(str2);
                        }
                    }
                    if (list.Count > 0)
                    {
                        retval += GetSlotPartial(SecurityElement.Escape(pair.Key), SecurityElement.Escape(ListElements(list)));
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Quotes and comma-joins the values: a and b give ('a','b'), and an empty list gives ().
        /// Values are not escaped here; callers escape the whole result.
        /// </summary>
        private string ListElements(List<string> list)
        {
            string sVal = string.Empty;

            foreach (string item in list)
            {
                sVal += string.Format("'{0}',", item);
            }
            return string.Format("({0})", sVal.TrimEnd(new char[] { ',' }));
        }

        /// <summary>
        /// Identifier slots use the same ('value') wrapping and escaping as GetDocumentID, one slot
        /// per non-empty identifier.
        /// </summary>
        private string GetIdentifiers(XDSbStoredQueryFilter Filter)
        {
            string retval = string.Empty;
            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryNosologico))
            {
                retval += GetSlotPartial("$XDSDocumentEntryNosologico", SecurityElement.Escape(string.Format("('{0}')", Filter.XDSDocumentEntryNosologico)));
            }
            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryIdProntoSoccorso))
            {
                retval += GetSlotPartial("$XDSDocumentEntryIdProntoSoccorso", SecurityElement.Escape(string.Format("('{0}')", Filter.XDSDocumentEntryIdProntoSoccorso)));
            }
            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryIdentificativoOrdine))
            {
                retval += GetSlotPartial("$XDSDocumentEntryIdentificativoOrdine", SecurityElement.Escape(string.Format("('{0}')", Filter.XDSDocumentEntryIdentificativoOrdine)));
            }
            return retval;
        }

        /// <summary>
        /// Formats ID^^^&amp;authority&amp;ISO; for example, 123 and 1.2.3 give
        /// 123^^^&amp;1.2.3&amp;ISO. Values are not escaped here.
        /// </summary>
        private string PatientIdentifierToString(PatientIdentifier pid)
        {
            return string.Format("{0}^^^&{1}&ISO", pid.ID, pid.AuthorityDomainId);
        }

        /// <summary>
        /// Parses the format above: 123^^^&amp;1.2.3&amp;ISO gives ID 123 (text before the first
        /// caret) and UniversalID 1.2.3 (text between the next two ampersands). No caret, or one at
        /// position 0, leaves an empty identifier, and no ampersand leaves the authority unset. A
        /// null string is wrapped as an Internal error.
        /// </summary>
        private PatientIdentifier StringToPatientIdentifier(string pid)
        {
            PatientIdentifier retval = new PatientIdentifier();
            try
            {
                int pos = pid.IndexOf('^', 0);
                if (pos > 0)
                {
                    retval.ID = pid.Substring(0, pos);
                    pos = pid.IndexOf("&", pos);
                    int posend = pid.IndexOf("&", pos = pos + 1);
                    if (posend > 0)
                    {
                        retval.IDAssigningAuthority.UniversalID = pid.Substring(pos, posend - pos);
                    }
                }

            }
            catch (Exception ex)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Error on PatientId format", ex);
            }
            return retval;
        }

        #endregion
        #region ITI48

        /// <summary>
        /// Builds the sourcePatientInfo text as pipe-separated PID-3, PID-5, PID-7, PID-8 and
        /// PID-11 parts with escaped values. ParseExtrinsicObject reads the same PID-n| prefixes
        /// back.
        /// </summary>
        private string SourcePatientInfoToString(PatientIdentifier pid, XDSbSourcePatientInfo PatInf)
        {
            return string.Format("PID-3|{0}||PID-5|{1}^{2}||PID-7|{3}|PID-8|{4}|PID-11|{5}^other designation^{6}^^{7}^{8}^{9}||",
                SecurityElement.Escape(PatientIdentifierToString(pid)),
                SecurityElement.Escape(PatInf.FamilyName),
                SecurityElement.Escape(PatInf.GivenName),
                PatInf.BirthDate.ToString("yyyyMMddHHmmss"),
                SecurityElement.Escape(PatInf.Gender),
                SecurityElement.Escape(PatInf.StreetAddress),
                SecurityElement.Escape(PatInf.City),
                SecurityElement.Escape(PatInf.PostalCode),
                    SecurityElement.Escape(PatInf.State));
        }

        /// <summary>
        /// Renders an author as caret-separated text, with the domain id wrapped as
        /// &amp;domain&amp;ISO; every part is XML-escaped.
        /// </summary>
        private string AuthorInfoToString(XDSbAuthor author)
        {
            return string.Format("{0}^{1}^{2}^^^^^^&{3}&ISO",
                         SecurityElement.Escape(author.Id),
                        SecurityElement.Escape(author.FamilyName),
                        SecurityElement.Escape(author.GivenName),
                        SecurityElement.Escape(author.DomainId));
        }

        /// <summary>
        /// Renders each author as a Classification with an authorPerson slot and, when non-empty,
        /// institution, role and specialty slots, values escaped. Each author consumes one node
        /// token. getXml chooses either literal attribute names or ClassificationSchemeName for
        /// both scheme attributes.
        /// </summary>
        private string AuthorInfoToString(List<XDSbAuthor> authors, bool getXml)
        {
            string retval = string.Empty;
            foreach (XDSbAuthor author in authors)
            {
                string val = AuthorInfoToString(author);
                string scheme = getXml ? "classificationScheme" : ClassificationSchemeName;
                string identcheme = getXml ? "identificationScheme" : ClassificationSchemeName;
                retval += string.Format(@"<ns9:Classification classificationScheme=""{0}"" identificationScheme=""{1}"" nodeRepresentation=""{2}"">
			<ns6:Slot name=""authorPerson"">
				<ns9:ValueList>
					<ns9:Value>{3}</ns9:Value>
				</ns9:ValueList>
			</ns6:Slot>", scheme, identcheme, NodeRepresentation(), val);
                if (author.authorInstitution != null && author.authorInstitution.Count > 0)
                {
                    retval += @"<ns6:Slot name=""authorInstitution"">
				<ns9:ValueList>";
                    foreach (string item in author.authorInstitution)
                    {
                        retval += string.Format("<ns9:Value>{0}</ns9:Value>", SecurityElement.Escape(item));
                    }
                    retval += @"</ns9:ValueList>
			</ns6:Slot>";
                }

                if (author.authorRole != null && author.authorRole.Count > 0)
                {
                    retval += @"<ns6:Slot name=""authorRole"">
				<ns9:ValueList>";
                    foreach (string item in author.authorRole)
                    {
                        retval += string.Format("<ns9:Value>{0}</ns9:Value>", SecurityElement.Escape(item));
                    }
                    retval += @"</ns9:ValueList>
			</ns6:Slot>";
                }

                if (author.authorSpecialty != null && author.authorSpecialty.Count > 0)
                {
                    retval += @"<ns6:Slot name=""authorSpecialty"">
				<ns9:ValueList>";
                    foreach (string item in author.authorSpecialty)
                    {
                        retval += string.Format("<ns9:Value>{0}</ns9:Value>", SecurityElement.Escape(item));
                    }
                    retval += @"</ns9:ValueList>
			</ns6:Slot>";
                }
                retval += @"</ns9:Classification>";
            }
            return retval;
        }

        #endregion

        /// <summary>
        /// Counter behind NodeRepresentation. It is per instance and only incremented, so tokens
        /// keep rising across calls on one manager.
        /// </summary>
        private int ProgressiveNodeRepresentation;

        private string NodeRepresentation()
        {
            // Returns texttoreplace_N and then increments N, so the first call gives
            // texttoreplace_0 and the next texttoreplace_1.
            return string.Format("texttoreplace_{0}", this.ProgressiveNodeRepresentation++);
        }

        /// <summary>
        /// Static and shared by all instances. It is the event-code classification scheme both when
        /// building requests and when parsing replies.
        /// </summary>
        internal static string EventCodeListClassificationScheme;
        /// <summary>
        /// Builds one Association element with a SubmissionSetStatus slot of Original and a
        /// Classification whose classifiedObject is a new node token. Its nodeRepresentation is the
        /// literal texttoreplace_3 for HasMember and texttoreplace_6 for other types.
        /// </summary>
        private string BuildAssociation(XDSbAssociationType associationType, string sourceObject, string targetObject)
        {
            return string.Format(@"<Association associationType=""urn:ihe:iti:2007:AssociationType:{0}"" sourceObject=""{1}"" targetObject=""{2}"">
                        <ns9:Slot name=""SubmissionSetStatus"">
                                <ns9:ValueList>
                                        <ns9:Value>Original</ns9:Value>
                                </ns9:ValueList>
                        </ns9:Slot>
                <ns9:Classification classificationScheme=""urn:uuid:abd807a3-4432-4053-87b4-fd82c643d1f3"" classifiedObject=""{3}"" nodeRepresentation=""{4}"" >
                        <ns9:Slot name=""codingScheme"">
                                <ns9:ValueList>
                                        <ns9:Value>XDSSubmissionSet</ns9:Value>
                                </ns9:ValueList>
                        </ns9:Slot>
                        <ns9:Name>
                                <ns9:LocalizedString value=""urn:uuid:abd807a3-4432-4053-87b4-fd82c643d1f3""/>
                        </ns9:Name>
                </ns9:Classification>
</Association>", new object[] { associationType.ToString(), sourceObject, targetObject, NodeRepresentation(), (associationType == XDSbAssociationType.HasMember) ? "texttoreplace_3" : "texttoreplace_6" });
        }

        /// <summary>
        /// Wraps one name and value in a Slot/ValueList/Value element without escaping; callers
        /// escape where input is free text.
        /// </summary>
        private string GetSlotPartial(string p, string p_2)
        {
            return string.Format("<ns9:Slot name=\"{0}\"><ns9:ValueList><ns9:Value>{1}</ns9:Value></ns9:ValueList></ns9:Slot>", p, p_2);
        }

        /// <summary>
        /// Hashes the bytes with the algorithm named in the HashAlgorithm app setting, or SHA1 when
        /// that setting is absent or empty. Returns lowercase hex, two characters per byte; the
        /// catch only rethrows.
        /// </summary>
        private string ComputeHash(byte[] FileByteStream)
        {
            string str = null;
            string hashAlgorithm = "SHA1";
            StringBuilder builder = null;
            try
            {
                builder = new StringBuilder();

                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["HashAlgorithm"]))
                {
                    hashAlgorithm = ConfigurationManager.AppSettings["HashAlgorithm"];
                }

                foreach (byte num in HashAlgorithm.Create(hashAlgorithm).ComputeHash(FileByteStream))
                {
                    builder.Append(num.ToString("x2"));
                }

                str = builder.ToString();
             }
            catch
            {
                throw;
            }
            return str;
        }

    }
}
