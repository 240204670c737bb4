/*
 * Builds, sends and checks IHE XDS.b SOAP exchanges with a gateway: document set submission
 * (provide and register, register only, and metadata, status or association updates), single
 * document retrieval, and registry stored queries. Each operation takes a named envelope template
 * from X1V1SoapResourceManager and passes it through the inherited HandleSecurity. It then fills
 * text placeholders with generated XML fragments, sends the result with SendSoapMessage to
 * WebServiceEndpoint, and parses the reply with XmlDocument and local-name() XPath. Fragments can
 * carry placeholders of their own, so each fragment must be inserted before the placeholder it
 * carries is replaced. One counter per instance numbers every generated id, and submissions write
 * generated ids and defaults back into the caller's document set.
 */
namespace Eu.Teltaza.X1V1Gateway
{

    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Security;

    using It.Eim.Logging;
    using System.Configuration;
    using System.Globalization;

    /// <summary>
    /// Uses inherited members that are not declared here: HandleSecurity, SendSoapMessage,
    /// RegexReplace, GetSingleNodeValue, LogMessage, LogException, WebServiceEndpoint, and the
    /// SIMPLEDATEFORMATTEMPLATE and BIRTHDATEFORMATTEMPLATE format strings. The only instance state
    /// added here is the ClassificationId counter. It is never reset, so ids keep rising across
    /// every message one instance builds.
    /// </summary>
    public class X1V1XDSbManager : X1V1GatewayClientBase
    {

        #region INVIO e REGISTRAZIONE singolo DOCUMENTO (ProvideAndRegisterDocumentSet e RegisterDocumentSet)
        
        /// <summary>
        /// Register-only submission of a built document set. Provide is false, so
        /// RepositoryUniqueId must be non-empty, and the repositoryUniqueId, hash and size slots of
        /// each entry are computed from its FileByteStream. The gateway reply is discarded. A
        /// non-success status throws, because custom response handling stays off on this path.
        /// </summary>
        internal void RegisterDocumentSet(XDSbDocumentSet XDSDocSet, XDSbAssociationType Relation, string RelatedExtrinsicObj, string RepositoryUniqueId, bool UseObsoleteRelationNamespace = false)
        {
            string response;
            this.ProvideOrRegisterDocumentSet(XDSDocSet, false, RepositoryUniqueId, Relation, RelatedExtrinsicObj, UseObsoleteRelationNamespace, null, null,null, out response); 
        
        }

        /// <summary>
        /// Esegue la validazione dei dati minimi obbligatori dell'XDSDocument
        /// </summary>
        /// <param name="XDSDoc"></param>
        private void XDSDocumentEntryCheckMetadata(XDSbDocument XDSDoc)
        {
            // Checks the minimum an entry needs before any XML is built: bytes, a mime type and a
            // patient id with both ID and authority. The single-argument call in
            // ProvideOrRegisterDocumentSet binds to this overload, because C# prefers the
            // candidate that needs no default argument.
            string FunctName = "XDSDocumentEntryCheckMetadata";

            if (XDSDoc.FileByteStream == null)
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, FunctName + ": manca FileByteStream!");

            if (String.IsNullOrEmpty(XDSDoc.mimeType))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, FunctName + ": mimeType non configurato!");

            if (String.IsNullOrEmpty(XDSDoc.patientId.ID) || String.IsNullOrEmpty(XDSDoc.patientId.AuthorityDomainId))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, FunctName + ": manca patientId!");

            // An incomplete sourcePatientId is overwritten in the caller's entry with the patient
            // id. For example, ID "123" with an empty authority becomes the patientId pair, so the
            // sourcePatientId and sourcePatientInfo slots always get a full identifier.
            if (String.IsNullOrEmpty(XDSDoc.sourcePatientId.ID) || String.IsNullOrEmpty(XDSDoc.sourcePatientId.AuthorityDomainId))
            {
                XDSDoc.sourcePatientId.ID = XDSDoc.patientId.ID;
                XDSDoc.sourcePatientId.AuthorityDomainId = XDSDoc.patientId.AuthorityDomainId;
            }
        }

        /// <summary>
        /// Esegue la validazione dei dati minimi obbligatori dell'XDSDocument
        /// </summary>
        /// <param name="XDSDoc"></param>
        private void XDSDocumentEntryCheckMetadata(XDSbDocument XDSDoc, bool CheckFileStreamFlag = true)
        {
            // Same checks as the overload above, except that the bytes check can be switched off.
            // ProvideOrRegisterOrUpdateDocumentSet passes false for metadata updates, where an
            // entry may describe a stored document without carrying its content.
            string FunctName = "XDSDocumentEntryCheckMetadata";

            // With CheckFileStreamFlag false, a null FileByteStream passes. The mimeType and
            // patientId checks below still apply.
            if (XDSDoc.FileByteStream == null & CheckFileStreamFlag)
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, FunctName + ": manca FileByteStream!");

            if (String.IsNullOrEmpty(XDSDoc.mimeType))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, FunctName + ": mimeType non configurato!");

            if (String.IsNullOrEmpty(XDSDoc.patientId.ID) || String.IsNullOrEmpty(XDSDoc.patientId.AuthorityDomainId))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, FunctName + ": manca patientId!");

            // Fills an incomplete sourcePatientId from patientId in place, with the same rule as
            // in the other overload.
            if (String.IsNullOrEmpty(XDSDoc.sourcePatientId.ID) || String.IsNullOrEmpty(XDSDoc.sourcePatientId.AuthorityDomainId))
            {
                XDSDoc.sourcePatientId.ID = XDSDoc.patientId.ID;
                XDSDoc.sourcePatientId.AuthorityDomainId = XDSDoc.patientId.AuthorityDomainId;
            }
        }

        /// <summary>
        /// Esegue una registrazione di un set di documenti utilizzando la tipologia casuale del ProvideAndRegisterDocumentSet
        /// </summary>
        /// <param name="XDSDocSet"></param>
        public void ProvideAndRegisterDocumentSet(XDSbDocumentSet XDSDocSet, XDSbAssociationType Relation = XDSbAssociationType.HasMember, string RelatedExtrinsicObj = null, bool UseObsoleteRelationNamespace = false, bool UseUTC = false)
        {
            // Provide is true, so no repository id is needed and each entry's bytes travel as an
            // attachment. The response text is discarded, and any non-success status throws.
            // UseUTC only changes how the submission time is taken.
            string response;
            this.ProvideOrRegisterDocumentSet(XDSDocSet, true, null, Relation, RelatedExtrinsicObj, UseObsoleteRelationNamespace, null, null, null, out response, false, UseUTC);
        }
        /// <summary>
        /// Esegue una registrazione di un set di documenti utilizzando la tipologia casuale del ProvideAndRegisterDocumentSet, 
        /// restituisce la risposta del gateway
        /// </summary>
        /// <param name="XDSDocSet"></param>
        public string ProvideAndRegisterDocumentSet_S(XDSbDocumentSet XDSDocSet, XDSbAssociationType Relation = XDSbAssociationType.HasMember, string RelatedExtrinsicObj = null, bool UseObsoleteRelationNamespace = false, bool UseUTC = false)
        {

            // Passing CustomResponseHandling true makes a failure status return without throwing.
            // The caller must then read the raw gateway reply returned here to learn the outcome.
            // A missing RegistryResponse element still throws.
            string response = string.Empty;
            this.ProvideOrRegisterDocumentSet(XDSDocSet, true, null, Relation, RelatedExtrinsicObj, UseObsoleteRelationNamespace, null, null, null, out response, true, UseUTC);

            return response;
        }
        
        /// <summary>
        /// Esegue una registrazione di un set di documenti costruito in custom mode (inviare RegistryObject)
        /// CustomResponseHandling = true >> il chiamante si occupa di gestire la risposta di GW da CustomResponse
        /// </summary>
        /// <param name="XDSDocSet"></param>
        public string ProvideAndRegisterDocumentSet_S(string SubmitObjectsRequestXML, string ExtrinsicObjectId, byte[] AttachmentStream)
        {

            // Sends a SubmitObjectsRequest the caller has already written: no entries are
            // validated and no ids are generated. ExtrinsicObjectId is checked further down and
            // becomes the id of the single Document element. A null AttachmentStream means no
            // bytes are attached.
            string response = string.Empty;
            if (String.IsNullOrEmpty(SubmitObjectsRequestXML))
                throw new X1V1GatewayException("ProvideAndRegisterDocumentSet: SubmitObjectsRequest non valorizzato! IMPOSSIBILE PROCEDERE");

            this.ProvideOrRegisterDocumentSet(null, true, null, XDSbAssociationType.HasMember, null, false, SubmitObjectsRequestXML, ExtrinsicObjectId, AttachmentStream, out response,true);

            return response;
        }

        internal void RegisterDocumentSet(string RepositoryUniqueId, string SubmitObjectsRequestXML, string ExtrinsicObjectId, byte[] AttachmentStream)
        {

            // Register-only form of the caller-written request. The request must be non-empty, and
            // the reply is discarded after the status check.
            if (String.IsNullOrEmpty(SubmitObjectsRequestXML))
                throw new X1V1GatewayException("RegisterDocumentSet: SubmitObjectsRequest non valorizzato! IMPOSSIBILE PROCEDERE");

            string response;
            this.ProvideOrRegisterDocumentSet(null, false, RepositoryUniqueId, XDSbAssociationType.HasMember, null, false, SubmitObjectsRequestXML, ExtrinsicObjectId, AttachmentStream, out response);

        }
        
        //metodo parametrico per le registrazioni in balistic o normal mode
        private void ProvideOrRegisterDocumentSet(
            
            XDSbDocumentSet XDSDocSet, 
            bool Provide, 
            string RepositoryUniqueId, 
            XDSbAssociationType AssociationType, 
            string ReferenceDocumentUUID, 
            bool UseObsoleteRelationNamespace, 
            string CustomSubmitObjectsRequest, 
            string ExtrinsicObjectId, 
            byte[] DocumentStream,
            out string ResponseMessage,
            bool CustomResponseHandling = false,
            bool UseUTC = false
            )
        {
            // Core of the plain submissions. It either assembles the SubmitObjectsRequest from
            // XDSDocSet or inserts CustomSubmitObjectsRequest as given. It then sets the provide
            // or register wrapper and action, sends the message, and checks the RegistryResponse
            // status. FunctName prefixes every exception message raised here.
            string FunctName = Provide ? "ProvideAndRegisterDocumentSet" : "RegisterDocumentSet";

            // The attachment section and the byte list grow in the same entry order, so the first
            // Document element and the first attachment both refer to entry 0.
            string attachmentSection = string.Empty;
            List<byte[]> AttachmentStreamList = new List<byte[]>();

            try
            {
                // The base envelope goes through HandleSecurity before any placeholder is filled.
                // Every later step works on this one string.
                string currentEnvelope = HandleSecurity(X1V1SoapResourceManager.Get("ProvideOrRegisterDocumentSetBaseEnvelope"));

                if (String.IsNullOrEmpty(CustomSubmitObjectsRequest))
                {

                    string XDS_SubmitObjectRequestTemplate = X1V1SoapResourceManager.Get("XDSSubmitObjectRequestTemplate");

                    // Puts the request template in place; its own placeholders are filled in the
                    // rest of this branch.
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMITOBJECTREQUEST_SECTION", XDS_SubmitObjectRequestTemplate, RegexOptions.IgnoreCase);

                    // Only the register message needs a repository id, because provide leaves
                    // storage to the receiver.
                    if (!Provide)
                    {
                        if (String.IsNullOrEmpty(RepositoryUniqueId))
                            throw new X1V1GatewayException(FunctName + ": RepositoryUniqueId non configurato! IMPOSSIBILE PROCEDERE");
                    }

                    // Together with the next check, this allows one or two entries. The attachment
                    // placeholders and the author merge below are written for at most two.
                    if (XDSDocSet.DocumentEntries.Count == 0)
                        throw new X1V1GatewayException(FunctName + ": nessun DocumentEntry configurato. Operazione annullata");

                    if (XDSDocSet.DocumentEntries.Count > 2)
                        throw new X1V1GatewayException(FunctName + ": superato massimo numero di DocumentEntry consentite (2). Operazione annullata");

                    // The default SourceId is written back into the caller's set and logged as a
                    // warning, so later calls with the same set reuse it.
                    if (String.IsNullOrEmpty(XDSDocSet.SourceId))
                    {
                        XDSDocSet.SourceId = "2.16.840.1.113883.2.9.2.4.5.1.0.0.0";
                        LogMessage("XDSDocumentSet.SourceId non valorizzato, inserito default: " + XDSDocSet.SourceId, LoggingLevel.Warn);
                    }

                    // Every entry is validated before any XML is built, so an invalid second entry
                    // stops the call before anything is sent. The sourcePatientId fill-in may
                    // already have changed the first entry.
                    foreach (XDSbDocument XDSDocEntry in XDSDocSet.DocumentEntries)
                        XDSDocumentEntryCheckMetadata(XDSDocEntry);

                    // The submission set and every entry use the first entry's patient id. For ID
                    // "123" and authority "1.2.3" the slot text is "123^^^&amp;1.2.3&amp;ISO".
                    string slot_PatientIdentifier = GeneratePatientIdentifierString(XDSDocSet.DocumentEntries[0].patientId);

                    // With two entries, both CX strings must match, ignoring case; otherwise the
                    // submission is refused.
                    if (XDSDocSet.DocumentEntries.Count == 2)
                        if (String.Compare(slot_PatientIdentifier, GeneratePatientIdentifierString(XDSDocSet.DocumentEntries[1].patientId), true) != 0)
                            throw new X1V1GatewayException(FunctName + ": incoerenza idPaziente tra XDSDocumentEntry 1 e XDSDocumentEntry 2. Operazione annullata");

                    // Templates are read once and copied per entry. Strings are immutable, so each
                    // entry starts from an unfilled template.
                    string templateXDSDocumentEntry = X1V1SoapResourceManager.Get("XDSDocumentEntryTemplate");
                    string templateExternalIdentifier = X1V1SoapResourceManager.Get("XDSExternalIdentifierTemplate");
                    string templateClassification = X1V1SoapResourceManager.Get("XDSClassificationTemplate");

                    // xdsDocumentsBlock and associationsBlock accumulate across entries.
                    // additionalSlots is emptied after each entry, so slots never leak from one
                    // entry into the next.
                    string additionalSlots = string.Empty;
                    string xdsDocumentsBlock = string.Empty;
                    string associationsBlock = string.Empty;

                    foreach (XDSbDocument XDSDocEntry in XDSDocSet.DocumentEntries)
                    {

                        string XDSDocEntryBlock = templateXDSDocumentEntry;
                        // Each entry gets the set-level patient id, not its own, which is why the
                        // two ids had to be equal.
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_PATIENTIDENTIFIER", slot_PatientIdentifier, "patientId");

                        // Validation has already filled an empty sourcePatientId from patientId,
                        // so this slot normally holds a full CX string.
                        string slot_sourcePatientId = string.IsNullOrEmpty(XDSDocEntry.sourcePatientId.ID) ? string.Empty : GeneratePatientIdentifierString(XDSDocEntry.sourcePatientId);
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_SOURCEPATIENTIDENTIFIER", slot_sourcePatientId, "sourcePatientId");

                        // The same variable is reused for the sourcePatientInfo slot.
                        // GeneratePatientInfoString returns an empty string when family name,
                        // given name and gender are all empty.
                        slot_sourcePatientId = GeneratePatientInfoString(XDSDocEntry.sourcePatientId, XDSDocEntry.sourcePatientInfo);
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_SOURCEPATIENTINFO", slot_sourcePatientId, "sourcePatientInfo");

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_CREATIONTIME", XDSDocEntry.creationTime.ToString(SIMPLEDATEFORMATTEMPLATE), "creationTime");
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_MIMETYPE", XDSDocEntry.mimeType, "mimeType");
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_LANGUAGECODE", XDSDocEntry.Metadata.languageCode, "languageCode");

                        // Name and Description are each written only when present. Their text goes
                        // through SecurityElement.Escape, so characters such as < or & become
                        // entities inside the attribute.
                        string nameAndDescriptionBlock = string.Empty;
                        if (!string.IsNullOrEmpty(XDSDocEntry.Metadata.Name))
                            nameAndDescriptionBlock += string.Format("\t\t\t<Name>\t\t\t\t<LocalizedString value=\"{0}\" />\t\t\t</Name>", SecurityElement.Escape(XDSDocEntry.Metadata.Name));

                        if (!string.IsNullOrEmpty(XDSDocEntry.Metadata.Description))
                            nameAndDescriptionBlock += string.Format("\t\t\t<Description>\t\t\t\t<LocalizedString value=\"{0}\" />\t\t\t</Description>", SecurityElement.Escape(XDSDocEntry.Metadata.Description));

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_NAME_DESCRIPTION_BLOCK", nameAndDescriptionBlock, "NameAndDescription");

                        // Author classifications point at PLACEHOLDER_EXTRINSICOBJECT_UUID. That
                        // placeholder is replaced with the entry's id near the end of this loop,
                        // after the block is inserted.
                        string docEntryAuthors = GenerateAuthorClassificationNode(XDSDocEntry.Metadata.Authors, true);
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_DOCUMENTENTRY_AUTHORS_BLOCK", docEntryAuthors, "DocEntryAuthors");

                        string docEntryClassification = string.Empty;
                        // Each affinity domain metadata item becomes one Classification. Its
                        // dictionary key serves only to label the RegexReplace calls.
                        foreach (KeyValuePair<string, AffinityDomainMetadataValue> ADM in XDSDocEntry.Metadata.AffinityDomainMetadata)
                        {
                            string loopString = templateClassification;
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATIONSCHEME", ADM.Value.ClassificationScheme, ADM.Key + "_ClassificationScheme", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_VALUE", ADM.Value.Value, ADM.Key + "_Value", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_CODINGSCHEME", ADM.Value.codingScheme, ADM.Key + "_CodingScheme", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_DISPLAYNAME", ADM.Value.DisplayName, ADM.Key + "_DisplayName", false);
                            // Every "PLACEHOLDER_ID" occurrence in this one classification gets
                            // the same fresh id, e.g. "ID_00004". The next item draws "ID_00005".
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            docEntryClassification += loopString;
                        }

                        // Event codes use the shared EventCodeListClassificationScheme.
                        // ExtractDocumentMetadata reads the same scheme back into EventCodeList.
                        foreach (EventCodeValue ECV in XDSDocEntry.Metadata.EventCodeList)
                        {
                            string loopString = templateClassification;
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATIONSCHEME", EventCodeListClassificationScheme, EventCodeListClassificationScheme + "_ClassificationScheme", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_VALUE", ECV.Value, EventCodeListClassificationScheme + "_Value", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_CODINGSCHEME", ECV.codingScheme, EventCodeListClassificationScheme + "_CodingScheme", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_DISPLAYNAME", ECV.DisplayName, EventCodeListClassificationScheme + "_DisplayName", false);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            docEntryClassification += loopString;
                        }

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_DOCUMENTENTRY_CLASSIFICATIONS_BLOCK", docEntryClassification, "Classifications");

                        // The three known external identifiers use fixed identification schemes.
                        // ExtractDocumentMetadata maps those same schemes back to Nosologico,
                        // IdProntoSoccorso and IdentificativoOrdine, so the two sides must stay in
                        // step.
                        string docEntryExternalId = string.Empty;
                        if (!string.IsNullOrEmpty(XDSDocEntry.Nosologico))
                        {
                            string loopString = templateExternalIdentifier;
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_IDENTIFICATIONSCHEME", "urn:uuid:52a28615-ed55-4fd9-a3a7-fccffc8d4fd3", RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_LOCALIZEDSTRINGVALUE", "XDSDocumentEntry.nosologico", RegexOptions.IgnoreCase);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_VALUE", XDSDocEntry.Nosologico, "Nosologico");
                            docEntryExternalId += loopString;
                        }

                        if (!string.IsNullOrEmpty(XDSDocEntry.IdProntoSoccorso))
                        {
                            string loopString = templateExternalIdentifier;
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_IDENTIFICATIONSCHEME", "urn:uuid:04600241-d830-423c-9c4f-9be4e7a33aa1", RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_LOCALIZEDSTRINGVALUE", "XDSDocumentEntry.idProntoSoccorso", RegexOptions.IgnoreCase);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_VALUE", XDSDocEntry.IdProntoSoccorso, "idProntoSoccorso");
                            docEntryExternalId += loopString;
                        }

                        if (!string.IsNullOrEmpty(XDSDocEntry.IdentificativoOrdine))
                        {
                            string loopString = templateExternalIdentifier;
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_IDENTIFICATIONSCHEME", "urn:uuid:6ea70be1-b85e-45f8-91e8-741cc296ec12", RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_LOCALIZEDSTRINGVALUE", "XDSDocumentEntry.identificativoOrdine", RegexOptions.IgnoreCase);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_VALUE", XDSDocEntry.IdentificativoOrdine, "IdentificativoOrdine");
                            docEntryExternalId += loopString;
                        }

                        // For extra identifiers the dictionary key becomes the Name
                        // LocalizedString. On the way back, ExtractDocumentMetadata rebuilds
                        // AdditionalExternalIdentifiers under that same key.
                        foreach (KeyValuePair<string, ExternalIdentifier> EI in XDSDocEntry.AdditionalExternalIdentifiers)
                        {
                            string loopString = templateExternalIdentifier;
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_IDENTIFICATIONSCHEME", EI.Value.IdentificationScheme, EI.Key + "_IdentificationScheme");
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_LOCALIZEDSTRINGVALUE", EI.Key, EI.Key + "_LocalizedString");
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_VALUE", EI.Value.Value, EI.Key + "_Value");
                            docEntryExternalId += loopString;
                        }

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_DOCUMENTENTRY_ADDITIONALEXTERNALIDENTIFIERS_BLOCK", docEntryExternalId, "AdditionalExternalIdentifiers");

                        string docuniqueid;

                        // A missing unique id is generated and written back into the entry. A
                        // random number from 0 to 998 is padded to three digits (7 gives "007"),
                        // local time in SIMPLEDATEFORMATTEMPLATE is appended, and the result
                        // follows the fixed root and "^".
                        if (String.IsNullOrEmpty(XDSDocEntry.DocumentUniqueId))
                        {
                            string prefix = string.Format("{0:000}", new Random(Guid.NewGuid().GetHashCode()).Next(999));
                            docuniqueid = prefix + DateTime.Now.ToString(SIMPLEDATEFORMATTEMPLATE);
                            XDSDocEntry.DocumentUniqueId = "2.16.840.1.113883.2.9.2.0.0.0^" + docuniqueid;
                        }

                        // A missing ExtrinsicObjectId becomes "urn:uuid:" plus a new GUID and is
                        // stored in the entry. Callers can read it after the call to build RPLC or
                        // APND references.
                        if (String.IsNullOrEmpty(XDSDocEntry.ExtrinsicObjectId))
                            XDSDocEntry.ExtrinsicObjectId = "urn:uuid:" + Guid.NewGuid().ToString();

                        string extObjId = XDSDocEntry.ExtrinsicObjectId;

                        // serviceStartTime is nullable. A null value compares false with MinValue,
                        // so the slot is simply left out; the same holds for serviceStopTime
                        // below.
                        if (XDSDocEntry.serviceStartTime > DateTime.MinValue)
                            additionalSlots += GenerateSlot("serviceStartTime", XDSDocEntry.serviceStartTime.Value.ToString(SIMPLEDATEFORMATTEMPLATE));

                        if (XDSDocEntry.serviceStopTime > DateTime.MinValue)
                            additionalSlots += GenerateSlot("serviceStopTime", XDSDocEntry.serviceStopTime.Value.ToString(SIMPLEDATEFORMATTEMPLATE));

                        // The first entry gets attachment placeholder _01 and the second _02. This
                        // depends on attachmentSection being empty only before the first entry.
                        if (Provide) //Provide
                        {
                            string ph_attachmentId = String.IsNullOrEmpty(attachmentSection) ? "PLACEHOLDER_ATTACHMENT_UUID_01" : "PLACEHOLDER_ATTACHMENT_UUID_02";

                            attachmentSection += GenerateDocumentAttachmentSection(extObjId, ph_attachmentId);
                        }
                        else
                        {
                            // A register message carries no bytes, so the registry receives the
                            // repository id together with the content hash and byte length
                            // computed here. This path relies on validation having ensured the
                            // bytes exist.
                            additionalSlots += GenerateSlot("repositoryUniqueId", RepositoryUniqueId);
                            additionalSlots += GenerateSlot("hash", GetHashCode(XDSDocEntry.FileByteStream));
                            additionalSlots += GenerateSlot("size", XDSDocEntry.FileByteStream.Length.ToString());
                        }

                        // The entry's own slots follow the generated ones in the same block, after
                        // serviceStart/Stop and the repository or hash slots.
                        foreach (KeyValuePair<string, List<string>> KV in XDSDocEntry.AdditionalSlots)
                        {
                            additionalSlots += GenerateSlot(KV.Key, KV.Value);
                        }

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_ADDITIONALSLOTS_BLOCK", additionalSlots, "AdditionlSlots");
                        // Reset so the next entry starts without this entry's slots.
                        additionalSlots = string.Empty;

                        // Every entry is linked to the submission set with HasMember. The source
                        // stays as a placeholder until the registry package id is known, near the
                        // end of this branch.
                        associationsBlock += GenerateReferenceAssociation(XDSbAssociationType.HasMember, "PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT", extObjId, false);

                        // When a relation and a reference are given, each entry also gets that
                        // association, from its own id to ReferenceDocumentUUID. With two entries,
                        // both point at the same reference.
                        if (AssociationType != XDSbAssociationType.HasMember && !string.IsNullOrEmpty(ReferenceDocumentUUID)) //reggo>RPLC-trasformo>APND
                            associationsBlock += GenerateReferenceAssociation(AssociationType, extObjId, ReferenceDocumentUUID, UseObsoleteRelationNamespace);

                        XDSDocEntryBlock = Regex.Replace(XDSDocEntryBlock, "PLACEHOLDER_EXTRINSICOBJECT_UUID", extObjId, RegexOptions.IgnoreCase);
                        // These replacements run after all fragments are in the block, so author
                        // classifications get the real id. The unnumbered loop that follows then
                        // gives each of PLACEHOLDER_ID_00 to _07 one fresh id and uses eight
                        // counter values even when the template holds fewer.
                        XDSDocEntryBlock = Regex.Replace(XDSDocEntryBlock, "PLACEHOLDER_XDSDOCUMENTENTRY_UNIQUEID", XDSDocEntry.DocumentUniqueId, RegexOptions.IgnoreCase);

                        //finally replaces the available placeholder ID - non ho certezza che il numero massimo di placeholds sia 8
                        for (int i = 0; i < 8; i++)
                            XDSDocEntryBlock = Regex.Replace(XDSDocEntryBlock, string.Format("PLACEHOLDER_ID_{0:00}", i), GetNewClassificationId(), RegexOptions.IgnoreCase);

                        xdsDocumentsBlock += XDSDocEntryBlock;

                        // Only provide sends bytes. The list order matches the _01/_02
                        // placeholders set above.
                        if (Provide && XDSDocEntry.FileByteStream != null)
                            AttachmentStreamList.Add(XDSDocEntry.FileByteStream);

                    }//foreach


                    // Submission time is local time unless UseUTC is set. It is formatted with the
                    // same SIMPLEDATEFORMATTEMPLATE used for creationTime.
                    DateTime submissiontime = DateTime.Now;

                    if (UseUTC)
                    {
                        submissiontime = DateTime.UtcNow;
                    }

                    // Set-level placeholders are filled after the entry loop. ContentTypeCode
                    // comes from the set, and the patient id is the one checked against both
                    // entries.
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMISSIONTIME", submissiontime.ToString(SIMPLEDATEFORMATTEMPLATE), RegexOptions.IgnoreCase);
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_AD_CONTENTTYPECODE_VALUE", XDSDocSet.ContentTypeCode.Value, "ContentTypeCode", false);
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_AD_CONTENTTYPECODE_DISPLAYNAME", XDSDocSet.ContentTypeCode.DisplayName, "ContentTypeCode", false);
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_AD_CONTENTTYPECODE_CODINGSCHEME", XDSDocSet.ContentTypeCode.codingScheme, "ContentTypeCode", false);
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_PATIENTIDENTIFIER", slot_PatientIdentifier, "SubmissionSet_patientId");
                    
                    // With UseDocEntryAuthorFlag, the submission set authors are entry 0's authors
                    // plus those of entry 1 that no entry-0 author equals under ==. For example,
                    // [A, B] and [B, C] give [A, B, C].
                    if (XDSDocSet.UseDocEntryAuthorFlag)
                    {
                        List<XDSbAuthor> docEntryAuthors = new List<XDSbAuthor>();
                        foreach (XDSbAuthor Auth in XDSDocSet.DocumentEntries[0].Metadata.Authors)
                            docEntryAuthors.Add(Auth);

                        if (XDSDocSet.DocumentEntries.Count > 1) //gestione iniziale di due document entries
                        {
                            foreach (XDSbAuthor Auth in XDSDocSet.DocumentEntries[1].Metadata.Authors)
                            {
                                bool trovato = false;
                                foreach (XDSbAuthor currentAuth in XDSDocSet.DocumentEntries[0].Metadata.Authors)
                                    if (currentAuth == Auth) { trovato = true; break; }

                                if (!trovato)
                                    docEntryAuthors.Add(Auth);
                            }
                        }

                        // Submission set authors use the submission set scheme and the
                        // PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT placeholder, which is filled
                        // further down.
                        currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_AUTHORS_BLOCK", GenerateAuthorClassificationNode(docEntryAuthors, false), "SubmissionSetAuthors");
                    }
                    else
                    {
                        currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_AUTHORS_BLOCK", GenerateAuthorClassificationNode(XDSDocSet.Authors, false), "SubmissionSetAuthors");
                    }

                    // Just after this, an empty SubmissionUniqueId is set and written back into
                    // the caller's set: the fixed root, "^", a three-digit random number and local
                    // time.
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_MULTIPLE_EXTRINSICOBJECTS_BLOCK", xdsDocumentsBlock, "XDSbDocumentEntries");

                    //se uniqueid del set non configurato inserisco un autogenerato
                    if (String.IsNullOrEmpty(XDSDocSet.SubmissionUniqueId))
                        XDSDocSet.SubmissionUniqueId = "2.16.840.1.113883.2.9.2.4.2.1.0.0^" + string.Format("{0:000}", new Random().Next(999)) + DateTime.Now.ToString(SIMPLEDATEFORMATTEMPLATE);


                    // A missing RegistryPackageId gets a fresh "X1V1GWSubSet_" GUID for this call
                    // only; it is not stored in the set.
                    string registryPackageId = string.Empty;
                    if (string.IsNullOrEmpty(XDSDocSet.RegistryPackageId))
                        registryPackageId = "X1V1GWSubSet_" + Guid.NewGuid().ToString();
                    else
                        registryPackageId = XDSDocSet.RegistryPackageId;

                    // Associations and submission set authors are already in the envelope, so the
                    // next replacement fills their PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT with
                    // the package id. Reversing these two lines would leave the placeholder in the
                    // message.
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ASSOCIATIONS_BLOCK", associationsBlock, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT", registryPackageId, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_UNIQUEID", XDSDocSet.SubmissionUniqueId, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_SOURCEID", XDSDocSet.SourceId, RegexOptions.IgnoreCase);

                }
                else //CUSTOM SUBMIT OBJECTS REQUEST
                {
                    // In custom mode the request is not inspected, so the id for the Document
                    // element must come from the caller.
                    if (string.IsNullOrEmpty(ExtrinsicObjectId))
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, FunctName + ": ExtrinsicObjectId non configurato, impossibilecompletare il messaggio");

                    // The caller's XML replaces the section unchanged. Its single Document element
                    // always uses placeholder _01.
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMITOBJECTREQUEST_SECTION", CustomSubmitObjectsRequest, RegexOptions.IgnoreCase);
                    attachmentSection = GenerateDocumentAttachmentSection(ExtrinsicObjectId, "PLACEHOLDER_ATTACHMENT_UUID_01");

                    if (DocumentStream != null)
                        AttachmentStreamList.Add(DocumentStream);
                }


                // Provide wraps the request in the ProvideAndRegisterDocumentSetRequest element
                // and sets the provide action. Register removes both wrapper placeholders and sets
                // the register action.
                if (Provide)
                {
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ISPROVIDE_OPENTAG", "    <ihe:ProvideAndRegisterDocumentSetRequest xmlns:ihe=\"urn:ihe:iti:xds-b:2007\">", RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ISPROVIDE_CLOSETAG", "    </ihe:ProvideAndRegisterDocumentSetRequest>", RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_CURRENT_ACTION", "urn:ihe:iti:2007:ProvideAndRegisterDocumentSet-b", RegexOptions.IgnoreCase);
                }
                else
                {
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ISPROVIDE_OPENTAG", string.Empty, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ISPROVIDE_CLOSETAG", string.Empty, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_CURRENT_ACTION", "urn:ihe:iti:2007:RegisterDocumentSet-b", RegexOptions.IgnoreCase);
                }


                // The attachment section is empty for a built register message, because only the
                // provide branch appended to it.
                currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_DOCUMENTATTACHMENTS_SECTION", attachmentSection, RegexOptions.IgnoreCase);

                // The SOAP action passed here matches the action written into the envelope above.
                // Only provide passes the attachment list.
                if (Provide)
                    ResponseMessage = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2007:ProvideAndRegisterDocumentSet-b", this.WebServiceEndpoint, AttachmentStreamList);
                else
                    ResponseMessage = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2007:RegisterDocumentSet-b", this.WebServiceEndpoint, null);

                try
                {

                    XmlDocument respXMLDoc = new XmlDocument();

                    // An empty reply is reported as an error before parsing, rather than as an XML
                    // load failure.
                    if (String.IsNullOrEmpty(ResponseMessage))
                        throw new X1V1GatewayException(FunctName + ": stringa di risposta nulla!");

                    respXMLDoc.LoadXml(ResponseMessage);

                    // The RegistryResponse element is searched anywhere in the reply by local
                    // name, so any namespace prefix is accepted.
                    XmlNode respNode = respXMLDoc.DocumentElement.SelectSingleNode("//*[local-name()='RegistryResponse']");

                    // A missing RegistryResponse returns false and throws with the whole reply
                    // text. Failure statuses either throw inside the check or, with
                    // CustomResponseHandling, return true.
                    if (!CheckRegistryResponseErrors(respNode, FunctName,CustomResponseHandling))
                        throw new X1V1GatewayException(FunctName + ": ricevuta risposta non corretta: " + respXMLDoc.InnerXml);

                }
                catch (X1V1GatewayException x1Ex)
                {
                    // Gateway exceptions pass straight to the outer handler. Any other parse error
                    // is logged and wrapped with "(parse response)".
                    throw x1Ex;
                }
                catch (Exception exc)
                {

                    this.LogException(exc);

                    throw new X1V1GatewayException(FunctName + "(parse response)", exc);
                }

            }
            catch (X1V1GatewayException ex)
            {
                // Every gateway exception from this method is logged here before it reaches the
                // caller.
                this.LogException(ex);
                throw ex;
            }
            catch (Exception exc)
            {

                // Other failures, such as template lookup or transport errors, are logged and
                // wrapped under FunctName.
                this.LogException(exc);

                throw new X1V1GatewayException(FunctName, exc);
            }

        }


        /// <summary>
        /// Verifica l'esito della ricezione del messaggio ProvideAndRegisterDocumentSet da parte di XGW. 
        /// Lancia una X1V1GatewayException se la risposta è negativa
        /// </summary>
        /// <param name="RespNode"></param>
        /// <param name="FunctName"></param>
        /// <returns></returns>
        private bool CheckRegistryResponseErrors(XmlNode RespNode, string FunctName, bool DoNotThrowEx = false)
        {

            // Returns false only when no response element was found. Any status containing
            // "Success" returns true. Other statuses either throw one X1V1GatewayException listing
            // every RegistryError, or return true when DoNotThrowEx is set, leaving the caller to
            // inspect the reply.
            if (RespNode != null)
            {
                // The status attribute must exist on the response element; its value is a full
                // URN.
                string status = RespNode.Attributes["status"].Value;

                // Matching is by substring, so any status whose text contains "Success" is
                // accepted, e.g. one ending in "PartialSuccess".
                if (status.Contains("Success"))
                    return true;
                else
                {
                    // RegistryError elements are collected at any depth below the response
                    // element.
                    XmlNodeList errorList = RespNode.SelectNodes(".//*[local-name()='RegistryError']");
                    string totErrorMsg = string.Empty;


                    // The loop counts from 1 so the message can number the errors. A " - "
                    // separator goes before every error after the first.
                    for (int i = 1; i <= errorList.Count; i++)
                    {
                        XmlNode currError = errorList[i - 1];
                        string ErrorMsg = i > 1 ? " - " : "";

                        // Each RegistryError must carry a severity attribute. The other three
                        // attributes may be missing and print as empty.
                        string errSeverity = currError.Attributes["severity"].Value;

                        // Only the text after the last colon is kept, e.g.
                        // "urn:oasis:names:tc:ebxml-regrep:ErrorSeverityType:Error" becomes
                        // "Error".
                        if (!string.IsNullOrEmpty(errSeverity))
                            errSeverity = errSeverity.Substring(errSeverity.LastIndexOf(":") + 1);

                        // A typical item reads "(Error 1) Code:X - Context:Y - Location:Z -
                        // Severity:Error".
                        ErrorMsg += string.Format(
                            "(Error {0}) Code:{1} - Context:{2} - Location:{3} - Severity:{4}",
                            i,
                            currError.Attributes["errorCode"]?.Value,
                            currError.Attributes["codeContext"]?.Value,
                            currError.Attributes["location"]?.Value,
                            errSeverity
                            );

                        totErrorMsg = totErrorMsg + ErrorMsg;
                    }

                    // With DoNotThrowEx, a failure still reports true, so callers never throw for
                    // an error status and must read the reply themselves.
                    if (!DoNotThrowEx)
                        throw new X1V1GatewayException(FunctName + " RegistryError. " + totErrorMsg);
                    else
                        return true;
                }
            }
            else
                return false;
        }
        #endregion
        #region RetrieveDocumentSet

        /// <summary>
        /// Metodo per il recupero di un documento o parte di documenti del DocumentRepository del dominio X1V1
        /// </summary>
        /// <param name="X1V1XDSDocumentEntry"></param>
        /// <returns></returns>
        public XDSbDocument RetrieveDocumentSet(string DocumentUniqueId, string RepositoryUniqueId)
        {
            // Drops the raw reply and returns only the parsed document, or null when the reply
            // contains no DocumentResponse.
            string respmsg;
            return this.RetrieveDocumentSet(DocumentUniqueId, RepositoryUniqueId, out respmsg);
        }

        /// <summary>
        /// Esegue una richiesta di retrieve documento secondo il profile IHE-XDSb/Retrieve Document Set [ITI-43] 
        /// Il documento viene recuperato come stringa del Base64 del byteArray. 
        /// I dati restituiti in caso di positiva risposta sono:
        /// nome file, mimetype, listaOID, Document (base64 string)
        /// Per i dettagli del base64 string > http://www.java2s.com/Code/CSharp/File-Stream/ConvertByteArraytoBase64String.htm
        /// </summary>
        /// <param name="DocumentUniqueId">ID univoco del documento</param>
        /// <param name="RepositoryUniqueId">ID univoco del repository</param>
        /// <param name="ResponseMessage">messaggio di risposta raw</param>
        /// <returns></returns>
        internal XDSbDocument RetrieveDocumentSet(string DocumentUniqueId, string RepositoryUniqueId, out string ResponseMessage)
        {

            // Fills the two ids into the retrieve envelope, sends it, and reads only the first
            // DocumentResponse. No RegistryResponse status is checked here: a reply without
            // DocumentResponse returns null, and the raw text stays available through
            // ResponseMessage.
            XDSbDocument RetrievedDoc = null;
            // ResponseMessage starts empty, so a failure before the reply arrives leaves it empty
            // rather than unassigned.
            ResponseMessage = string.Empty;

            try
            {

                string currentEnvelope = HandleSecurity(X1V1SoapResourceManager.Get("RetrieveDocumentSetEnvelope"));
                currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_XDSDOCUMENTENTRY_UNIQUEID", DocumentUniqueId, "DocumentUniqueId");
                currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_REPOSITORYUNIQUEID", RepositoryUniqueId, "RepositoryUniqueId");

                ResponseMessage = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2007:RetrieveDocumentSet", this.WebServiceEndpoint, null);

                XmlDocument respXMLDoc = new XmlDocument();

                respXMLDoc.LoadXml(ResponseMessage);
                XmlNodeList respNode = respXMLDoc.DocumentElement.SelectNodes("//*[local-name()='DocumentResponse']");

                // Further DocumentResponse elements are ignored; only index 0 fills the result.
                if (respNode != null && respNode.Count > 0)
                {

                    RetrievedDoc = new XDSbDocument();
                    RetrievedDoc.DocumentUniqueId = GetSingleNodeValue(respNode[0], "DocumentUniqueId");
                    RetrievedDoc.RepositoryUniqueId = GetSingleNodeValue(respNode[0], "RepositoryUniqueId");
                    RetrievedDoc.mimeType = GetSingleNodeValue(respNode[0], "mimeType");

                    // The content arrives as Base64 text. For example, "AAEC" decodes to the bytes
                    // 0, 1 and 2.
                    string base64DocString = GetSingleNodeValue(respNode[0], "Document");

                    // An empty Document element yields a result with ids and mimeType set but a
                    // null FileByteStream, plus a logged warning. It is not an exception.
                    if (!String.IsNullOrEmpty(base64DocString))
                        RetrievedDoc.FileByteStream = Convert.FromBase64String(base64DocString);
                    else
                        this.LogMessage(string.Format("Per l'id {0} è stato ritornato un documento vuoto", DocumentUniqueId), LoggingLevel.Warn);
                }

                return RetrievedDoc;

            }
            catch (X1V1GatewayException)
            {
                // Gateway exceptions keep their stack, since plain "throw" rethrows the caught
                // exception unchanged.
                throw;
            }
            catch (Exception exc)
            {

                // Anything else, including invalid Base64 or unparsable XML, is logged and wrapped
                // as "RetrieveDocumentSet".
                LogException(exc);
                throw new X1V1GatewayException("RetrieveDocumentSet", exc);
            }
        }

        #endregion
        #region RegistryStoredQuery (FIND DOCUMENTS/LIST | GET DOCUMENTS | GET FOLDERS | GET ASSOCIATIONS)

        /// <summary>
        /// Esecuzione di query di ricerca variabili secondo il profilo (+ query custom stored sul connettore X1V1)
        /// </summary>
        /// <param name="Filter"></param>
        /// <param name="ClassificationNodeUUID"></param>
        /// <returns></returns>
        public List<XDSbDocumentMetadata> RegistryStoredQuery(XDSbStoredQueryFilter Filter, string QueryId, XDSbQueryReturnType returnType)
        {
            // Convenience form that discards the security token returned in the reply header.
            X1V1SecurityToken xdsReturnToken;
            //metodo di facciata
            return RegistryStoredQuery(Filter, QueryId, returnType, out xdsReturnToken);
        }


        /// <summary>
        /// Esecuzione di query di ricerca variabili secondo il profilo (+ query custom stored sul connettore X1V1)
        /// </summary>
        /// <param name="Filter"></param>
        /// <param name="ClassificationNodeUUID"></param>
        /// <returns></returns>
        public List<XDSbDocumentMetadata> RegistryStoredQuery(XDSbStoredQueryFilter Filter, string QueryId, XDSbQueryReturnType returnType, out X1V1SecurityToken xdsReturnToken)
        {

            // Runs any stored query. Slots come from every filter builder, so whichever filter
            // fields are set are sent together. Because GenerateFilterFindDocuments is called with
            // its default, a status slot is always included. Custom filters are added without
            // quotes, unlike in GenerateQueryFilters.
            string currentEnvelope = HandleSecurity(X1V1SoapResourceManager.Get("StoredQueryBaseEnvelope"));
            string storedQuerySlots = string.Empty;

            //stored query default - stessi input per le tre query di ricerca ITI-18, ITI-38 e ITI-51
            storedQuerySlots += GenerateFilterCommon(Filter);
            storedQuerySlots += GenerateFilterFindDocuments(Filter);
            storedQuerySlots += GenerateFilterFindDocumentsRevolution(Filter);
            storedQuerySlots += GenerateFilterGetDocuments(Filter);

            //custom stored query
            foreach (KeyValuePair<string, string> kv in Filter.CustomFilters)
                storedQuerySlots += GenerateSlot(kv.Key, kv.Value);

            // String.Replace is case-sensitive, unlike the Regex replacements used for
            // submissions. The return type asked is the one the reply is parsed for.
            currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_ADHOCQUERY", QueryId);
            currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_RETTYPE", returnType.ToString());
            currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_STOREDQUERYSLOTS", storedQuerySlots);

            // Every stored query uses the same RegistryStoredQuery action. Only the AdhocQuery id
            // and the slots tell the queries apart.
            string response = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2007:RegistryStoredQuery", this.WebServiceEndpoint, null);

            XDSbAssociations retDocumentAssociations;

            // Associations are not requested here, so the association output is always null.
            return StoredQueryParseResponse(response, false, returnType, out retDocumentAssociations, out xdsReturnToken);
        }

        #region FIND DOCUMENTS (LIST)

        /// <summary>
        /// Convenience form without the token. The default LeafClass return type asks for full
        /// metadata.
        /// </summary>
        public List<XDSbDocumentMetadata> FindDocuments(XDSbStoredQueryFilter Filter, XDSbQueryReturnType returnType = XDSbQueryReturnType.LeafClass, String AdhocQueryID = null)
        {
            X1V1SecurityToken xdsReturnToken;
            return this.FindDocuments(Filter, out xdsReturnToken, returnType, AdhocQueryID);
        }
        /// <summary>
        /// Delegates to FindDocumentsRevolution and discards the raw reply text.
        /// </summary>
        public List<XDSbDocumentMetadata> FindDocuments(XDSbStoredQueryFilter Filter, out X1V1SecurityToken xdsReturnToken, XDSbQueryReturnType returnType = XDSbQueryReturnType.LeafClass, String AdhocQueryID = null)
        {
            string rspMsg;
            return this.FindDocumentsRevolution(Filter, returnType, out rspMsg, out xdsReturnToken, AdhocQueryID);
        }
        #endregion

        #region GET DOCUMENTS
        /// <summary>
        /// Returns only the first matching entry, or null; the token is discarded.
        /// </summary>
        public XDSbDocumentMetadata GetDocuments(XDSbStoredQueryFilter Filter, String AdhocQueryID = null, XDSbQueryReturnType returnType = XDSbQueryReturnType.LeafClass)
        {
            X1V1SecurityToken xdsReturnToken;
            return this.GetDocuments(Filter, out xdsReturnToken, AdhocQueryID, returnType);
        }
        /// <summary>
        /// Passes false for GetAssociations, so the standard GetDocuments query id is used unless
        /// AdhocQueryID is given.
        /// </summary>
        public XDSbDocumentMetadata GetDocuments(XDSbStoredQueryFilter Filter, out X1V1SecurityToken xdsReturnToken, String AdhocQueryID = null, XDSbQueryReturnType returnType = XDSbQueryReturnType.LeafClass)
        {
            XDSbAssociations assoc = null;
            return this.GetDocumentsPlusAssociations(Filter, false, out assoc, out xdsReturnToken, AdhocQueryID, returnType);
        }
        /// <summary>
        /// Asks for associations as well. The token is read but not returned from this overload.
        /// </summary>
        public XDSbDocumentMetadata GetDocumentsAndAssociations(XDSbStoredQueryFilter Filter, out XDSbAssociations Associations, string AdhocQueryID = null, XDSbQueryReturnType returnType = XDSbQueryReturnType.LeafClass)
        {
            X1V1SecurityToken xdsReturnToken;
            return this.GetDocumentsPlusAssociations(Filter, true, out Associations, out xdsReturnToken, AdhocQueryID, returnType);
        }

        public XDSbDocumentMetadata GetDocumentsAndAssociations(XDSbStoredQueryFilter Filter, out XDSbAssociations Associations, out X1V1SecurityToken xdsReturnToken, String AdhocQueryID = null, XDSbQueryReturnType returnType = XDSbQueryReturnType.LeafClass)
        {

            // Same as the overload above, but the header token also reaches the caller.
            return this.GetDocumentsPlusAssociations(Filter, true, out Associations, out xdsReturnToken, AdhocQueryID, returnType);

        }

        internal List<XDSbDocumentMetadata> FindDocumentsRevolution(XDSbStoredQueryFilter Filter, XDSbQueryReturnType returnType, out string ResponseMessage, out X1V1SecurityToken xdsReturnToken, String AdhocQueryID = null)
        {

            // Find query keyed on patient. Filter must carry both the patient ID and its
            // authority, checked right below before anything is sent.
            string currentEnvelope = HandleSecurity(X1V1SoapResourceManager.Get("StoredQueryBaseEnvelope"));

            // Filter == null is tested first, so a null filter produces the gateway exception and
            // never a null dereference.
            if (Filter == null || (String.IsNullOrEmpty(Filter.XDSDocumentEntryPatientId.ID) || String.IsNullOrEmpty(Filter.XDSDocumentEntryPatientId.AuthorityDomainId)))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "FindDocuments: filtro XDSDocumentEntryPatientId non correttamente configurato, impossibile procedere");

            string storedQuerySlots = string.Empty;

            storedQuerySlots += GenerateFilterCommon(Filter);
            // Status is forced: the status slot is always sent with Filter.XDSDocumentEntryStatus.
            storedQuerySlots += GenerateFilterFindDocuments(Filter, true); //passo il true per forzare i filtri per lo stato precedente x1v1 decide default sullo status di approved;
            storedQuerySlots += GenerateFilterFindDocumentsRevolution(Filter);

            // Without an explicit query id, a fixed default id is used. String.Replace is exact
            // and case-sensitive, so the template must contain PLACEHOLDER_ADHOCQUERY in upper
            // case.
            if (string.IsNullOrEmpty(AdhocQueryID))
            {
                currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_ADHOCQUERY", "urn:uuid:c3d65260-3986-11e2-81c1-0800200c9a66");
            }
            else
            {
                currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_ADHOCQUERY", AdhocQueryID);
            }

            currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_STOREDQUERYSLOTS", storedQuerySlots);
            currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_RETTYPE", returnType.ToString());

            ResponseMessage = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2007:RegistryStoredQuery", this.WebServiceEndpoint, null);

            XDSbAssociations retDocumentAssociations;

            // Full metadata or ObjectRef ids are parsed according to returnType; associations are
            // not requested.
            return StoredQueryParseResponse(ResponseMessage, false, returnType, out retDocumentAssociations, out xdsReturnToken);
        }


        #endregion

        /// <summary>
        /// Esegue una query secondo la definizione dello standard IHE Profile-XDS.b - GetDocuments/GetDocumentsAndAssociations [ITI-18]
        /// 
        /// </summary>
        /// <param name="PatientID"></param>
        /// <param name="DocumentEntryID"></param>
        /// <returns></returns>
        private XDSbDocumentMetadata GetDocumentsPlusAssociations(XDSbStoredQueryFilter Filter, bool GetAssociations, out XDSbAssociations Associations, out X1V1SecurityToken xdsReturnToken, String AdhocQueryID = null, XDSbQueryReturnType returnType = XDSbQueryReturnType.LeafClass)
        {

            // Get-style query for one entry, with or without its associations. It returns only the
            // first entry parsed from the reply, or null when none matched.
            string currentEnvelope = HandleSecurity(X1V1SoapResourceManager.Get("StoredQueryBaseEnvelope"));


            // Exactly one of the two ids must be set. If both are empty, or both are filled, the
            // IsNullOrEmpty results are equal and the call is refused.
            if (Filter == null || String.IsNullOrEmpty(Filter.XDSDocumentEntryEntryUUID) == String.IsNullOrEmpty(Filter.XDSDocumentEntryUniqueId))
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, "GetDocuments: filtri XDSDocumentEntryEntryUUID/XDSDocumentEntryUniqueId non correttamente configurati: uno soltanto dei due deve essere configurato. Impossibile procedere");

            string storedQuerySlots = string.Empty;

            storedQuerySlots += GenerateFilterCommon(Filter);
            storedQuerySlots += GenerateFilterGetDocuments(Filter);

            // The default query id depends on GetAssociations; a caller-given AdhocQueryID
            // overrides both defaults.
            if (string.IsNullOrEmpty(AdhocQueryID))
            {
                if (GetAssociations)
                    currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_ADHOCQUERY", "urn:uuid:bab9529a-4a10-40b3-a01f-f68a615d247a"); //GetDocumentsAndAssociations
                else
                    currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_ADHOCQUERY", "urn:uuid:5c4f972b-d56b-40ac-a5fc-c8ca9b40b9d4"); //GetDocuments
            }
            else
            {
                currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_ADHOCQUERY", AdhocQueryID);
            }


            currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_RETTYPE", returnType.ToString());
            currentEnvelope = currentEnvelope.Replace("PLACEHOLDER_STOREDQUERYSLOTS", storedQuerySlots);


            string response = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2007:RegistryStoredQuery", this.WebServiceEndpoint, null);
            // The response is parsed for the returnType requested: full metadata from
            // ExtrinsicObject nodes for LeafClass, the ids of ObjectRef nodes for ObjectRef.
            List<XDSbDocumentMetadata> lstRetDocMetadata = StoredQueryParseResponse(response, GetAssociations, returnType, out Associations, out xdsReturnToken);

            // A null or empty list gives null; any further entries are dropped.
            if (lstRetDocMetadata != null && lstRetDocMetadata.Count > 0)
                return lstRetDocMetadata[0];

            return null;
        }

        #region stored query response parsers

        /// <summary>
        /// Esegue il parse del messaggio RegistryStoredQuery sia per la versione iniziale che per la revolution
        /// </summary>
        /// <param name="ResponseMessage"></param>
        /// <param name="X1V1XDSDocumentEntry"></param>
        /// <returns></returns>
        private List<XDSbDocumentMetadata> StoredQueryParseResponse(string ResponseMessage, bool GetAssociations, XDSbQueryReturnType retType, out XDSbAssociations DocAssociations, out X1V1SecurityToken xdsReturnToken)
        {

            // Parses a stored query reply into metadata objects. It also fills associations when
            // GetAssociations is set and reads an optional security token from the SOAP header.
            // The result stays null, not an empty list, when nothing matched.
            List<XDSbDocumentMetadata> retDocMetadata = null;
            DocAssociations = null;
            // Both outputs start as null, so callers see null whenever the reply carries no
            // associations or no token.
            xdsReturnToken = null;


            try
            {

                XmlDocument respXMLDoc = new XmlDocument();

                respXMLDoc.LoadXml(ResponseMessage);
                // The response element is found by local name anywhere in the reply.
                XmlNode respNode = respXMLDoc.DocumentElement.SelectSingleNode("//*[local-name()='AdhocQueryResponse']");

                // DoNotThrowEx is left false, so an error status throws the combined RegistryError
                // message; a missing element throws with the whole reply.
                if (!CheckRegistryResponseErrors(respNode, "StoredQueryParseResponse"))
                    throw new X1V1GatewayException("StoredQueryParseResponse: ricevuta risposta non corretta: " + respXMLDoc.InnerXml);

                XmlNodeList XDSDocExtrinsicObjects;

                // LeafClass replies carry ExtrinsicObject elements with full metadata; other
                // return types are read as ObjectRef elements carrying only ids.
                if (retType == XDSbQueryReturnType.LeafClass)
                    XDSDocExtrinsicObjects = respXMLDoc.DocumentElement.SelectNodes("//*[local-name()='ExtrinsicObject']");
                else
                    XDSDocExtrinsicObjects = respXMLDoc.DocumentElement.SelectNodes("//*[local-name()='ObjectRef']");


                //block triggered only if ExtrinsicObjects exist
                if (XDSDocExtrinsicObjects != null && XDSDocExtrinsicObjects.Count > 0)
                {

                    retDocMetadata = new List<XDSbDocumentMetadata>();

                    foreach (XmlNode XDSExtrinsicObj in XDSDocExtrinsicObjects)
                    {

                        // ExtractDocumentMetadata logs and swallows its own errors, so a malformed
                        // entry is still added, with whatever fields were read before the error.
                        XDSbDocumentMetadata DocMetadata = this.ExtractDocumentMetadata(XDSExtrinsicObj, retType);
                        retDocMetadata.Add(DocMetadata);

                        if (GetAssociations)
                        {

                            // Associations are read from the whole reply for every document, not
                            // only those touching it. A new XDSbAssociations is created for each
                            // document, so the out value reflects the last document processed.
                            XmlNodeList Associations = respXMLDoc.DocumentElement.SelectNodes("//*[local-name()='Association']");

                            if (Associations != null && Associations.Count > 0)
                            {

                                DocAssociations = new XDSbAssociations();

                                foreach (XmlNode node in Associations)
                                {

                                    // The prefix is stripped from the type and the rest is parsed
                                    // as an enum name. For example,
                                    // "urn:ihe:iti:2007:AssociationType:RPLC" becomes "RPLC". An
                                    // unknown name makes Enum.Parse throw, which the outer catch
                                    // wraps.
                                    string AssociationStringType = node.Attributes["associationType"].Value;

                                    AssociationStringType = AssociationStringType.Replace("urn:oasis:names:tc:ebxml-regrep:AssociationType:", string.Empty);
                                    AssociationStringType = AssociationStringType.Replace("urn:ihe:iti:2007:AssociationType:", string.Empty);

                                    XDSbAssociationType DocAssociationType = (XDSbAssociationType)Enum.Parse(typeof(XDSbAssociationType), AssociationStringType);

                                    string sourceObject = node.Attributes["sourceObject"].Value;
                                    string targetObject = node.Attributes["targetObject"].Value;

                                    // If this document is the RPLC source it replaces the target;
                                    // otherwise the association's source replaces this document.
                                    // Ids are compared ignoring case.
                                    if (DocAssociationType == XDSbAssociationType.RPLC)
                                    {
                                        if (String.Compare(sourceObject, DocMetadata.extrinsicObjectId, true) == 0)
                                            DocAssociations.Replaces = targetObject;
                                        else
                                            DocAssociations.IsReplacedBy = sourceObject;

                                    }
                                    else if (DocAssociationType == XDSbAssociationType.APND)
                                    {
                                        // If this document is the APND source it is appended to
                                        // the target; otherwise the source is added to HasAppend.
                                        // Other association types are read but not stored.
                                        if (String.Compare(sourceObject, DocMetadata.extrinsicObjectId, true) == 0)
                                            DocAssociations.IsAppendedTo = targetObject;
                                        else
                                            DocAssociations.HasAppend.Add(sourceObject);
                                    }
                                }
                            }
                        }
                    }//foreach
                }//if not null

                try
                {
                    //Gestione token restituito (serve per le query privacy/paging)
                    string assertion = respXMLDoc.DocumentElement.SelectSingleNode("./*[local-name()='Header']/*[local-name()='Security']/*[local-name()='Assertion']").OuterXml;
                    xdsReturnToken = new X1V1SecurityToken(assertion);
                }
                catch { /* no op */ }
            }
            catch (X1V1GatewayException)
            {
                throw;
            }
            catch (Exception exc)
            {
                // Other failures, such as unparsable XML or an unknown association type, are
                // logged and wrapped.
                this.LogException(exc);
                throw new X1V1GatewayException("StoredQueryParseResponse Exception", exc);
            }

            return retDocMetadata;

        }

        /// <summary>
        /// Estrazione dei metadati del documento dalla risposta di un RegistryStoredQuery
        /// </summary>
        /// <param name="ExtrinsicObj"></param>
        /// <param name="retType LeafClass/ObjectRef"></param>
        /// <returns></returns>
        private XDSbDocumentMetadata ExtractDocumentMetadata(XmlNode ExtrinsicObj, XDSbQueryReturnType retType)
        {

            // Reads one ExtrinsicObject or ObjectRef into metadata: the id first, then status,
            // external identifiers, slots, name, description and classifications. Any exception is
            // logged and the object built so far is returned, so later fields may be unset.
            XDSbDocumentMetadata DocMetadata = new XDSbDocumentMetadata();

            try
            {
                //documentEntryUUID
                DocMetadata.extrinsicObjectId = ExtrinsicObj.Attributes["id"].Value;

                //caso ObjectRef return type - ritorno solo l'extrinsicId
                if (retType == XDSbQueryReturnType.ObjectRef)
                    return DocMetadata;

                //***********************************
                // caso LeafClass  - estrazione metadati del documento
                //***********************************

                //status
                if (!string.IsNullOrEmpty(ExtrinsicObj.Attributes["status"].Value)) //revolution x1v1
                {
                    // The position of "statustype:" is found case-insensitively, and the 11
                    // characters of that marker are skipped. For example,
                    // "urn:oasis:names:tc:ebxml-regrep:StatusType:Approved" gives "Approved",
                    // which must match an XDSbStatus name exactly.
                    int int_ = ExtrinsicObj.Attributes["status"].Value.ToLower().IndexOf("statustype:");

                    if (int_ > 0)
                    {
                        string statusValue = ExtrinsicObj.Attributes["status"].Value.Substring(int_ + 11);
                        DocMetadata.status = (XDSbStatus)Enum.Parse(typeof(XDSbStatus), statusValue);
                    }
                }

                //External Identifiers
                XmlNodeList ExternalNodes = ExtrinsicObj.SelectNodes("./*[local-name()='ExternalIdentifier']");

                // Only direct ExternalIdentifier children are read. Each needs
                // identificationScheme and value attributes.
                foreach (XmlNode ExtIdNode in ExternalNodes)
                {

                    string idscheme = ExtIdNode.Attributes["identificationScheme"].Value;

                    switch (idscheme)
                    {

                        // This scheme fills XDSDocumentEntryUniqueId and the next fills patientId.
                        // The three after them are the same fixed schemes the submission path
                        // writes.
                        case "urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab":
                            DocMetadata.XDSDocumentEntryUniqueId = ExtIdNode.Attributes["value"].Value;
                            break;
                        case "urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427":
                            DocMetadata.patientId = ExtractPatientIdentifier(ExtIdNode.Attributes["value"].Value);
                            break;

                        #region x1v1 external ids

                        case "urn:uuid:52a28615-ed55-4fd9-a3a7-fccffc8d4fd3": //nosologico
                            DocMetadata.XDSDocumentEntryNosologico = ExtIdNode.Attributes["value"].Value;
                            break;
                        case "urn:uuid:04600241-d830-423c-9c4f-9be4e7a33aa1": //idProntoSoccorso
                            DocMetadata.XDSDocumentEntryIdProntoSoccorso = ExtIdNode.Attributes["value"].Value;
                            break;
                        case "urn:uuid:6ea70be1-b85e-45f8-91e8-741cc296ec12": //identificativoOrdine
                            DocMetadata.XDSDocumentEntryIdentificativoOrdine = ExtIdNode.Attributes["value"].Value;
                            break;


                        //se external identifier non riconosciuto lo inserisco nella lista come external autonomo
                        default:

                            // An unknown scheme is kept only when it has a Name LocalizedString,
                            // which becomes the dictionary key.
                            XmlNode nscheme = ExtIdNode.SelectSingleNode("./*[local-name()='Name']/*[local-name()='LocalizedString']");

                            if (nscheme != null)
                            {
                                string k = nscheme.Attributes["value"].Value;

                                if (!string.IsNullOrEmpty(k))
                                    DocMetadata.AdditionalExternalIdentifiers.Add(k, new ExternalIdentifier(idscheme, ExtIdNode.Attributes["value"].Value));
                            }

                            break;
                        #endregion
                    }
                }//foreach

                //Slots
                /**************************************/
                XmlNode vList = null;

                // Only direct Slot children are read. Each needs a name attribute.
                XmlNodeList SlotNodes = ExtrinsicObj.SelectNodes("./*[local-name()='Slot']");
                string slotName;

                foreach (XmlNode slotNode in SlotNodes)
                {

                    slotName = slotNode.Attributes["name"].Value;

                    //gestione dei metadati del documento
                    switch (slotName)
                    {

                        case "repositoryUniqueId":
                            DocMetadata.repositoryUniqueId = GetSingleNodeValue(slotNode, "ValueList/Value");
                            break;

                        // hash and size are skipped, so they never reach AdditionalSlots.
                        case "hash":
                        case "size":
                            //not used in internal xds platform
                            break;

                        case "creationTime":

                            string strDate = GetSingleNodeValue(slotNode, "ValueList/Value");

                            try
                            {
                                // Three layouts are tried in order under en-US culture, including
                                // "yyyyMMddHHmm" with minutes and no seconds. A value matching
                                // none is logged as a warning and creationTime keeps its default.
                                string[] formats = { SIMPLEDATEFORMATTEMPLATE, "yyyyMMddHHmm", BIRTHDATEFORMATTEMPLATE };
                                DateTime dtValue;

                                if (DateTime.TryParseExact(strDate, formats, new CultureInfo("en-US"), DateTimeStyles.None, out dtValue))
                                    DocMetadata.creationTime = dtValue;
                                else
                                    this.LogMessage(string.Format("Estrazione di creationTime (valore letto: {0} - formato non riconosciuto)", strDate), LoggingLevel.Warn);
                            }
                            catch (Exception exc)
                            {
                                this.LogException(string.Format("Estrazione di creationTime (valore letto: {0})", strDate), exc);
                            }

                            break;

                        case "sourcePatientId":

                            // The CX text is split by ExtractPatientIdentifier. A malformed value
                            // throws there and ends this entry's extraction.
                            string pID = GetSingleNodeValue(slotNode, "ValueList/Value");
                            DocMetadata.sourcePatientId = ExtractPatientIdentifier(pID);

                            break;
                        case "sourcePatientInfo":

                            // A sourcePatientInfo slot must contain a ValueList; each Value is one
                            // "PID-n|value" item.
                            vList = slotNode.SelectSingleNode("./*[local-name()='ValueList']");

                            XmlNodeList vItems = vList.SelectNodes("./*[local-name()='Value']");

                            foreach (XmlNode node in vItems)
                            {

                                string nodeText = node.InnerText;

                                // The segment number sits between position 4 and the first "|".
                                // "PID-5|X^Y" gives 5 and "PID-11|..." gives 11. Without "|",
                                // Substring throws, the number stays 0 and the item is skipped.
                                int sepIndex = nodeText.IndexOf('|', 0); //trovo la attribute separator
                                int segmentType = 0;

                                try { segmentType = Convert.ToInt32(nodeText.Substring(4, sepIndex - 4)); }
                                catch { /*no op */ }

                                if (segmentType <= 0)
                                    continue;

                                string value = nodeText.Substring(sepIndex + 1);

                                string[] pidValues;

                                // Only segments 5, 7 and 8 are read. Others, such as PID-3 and
                                // PID-11, are ignored.
                                switch (segmentType)
                                {

                                    case 5:


                                        // "X^Y" sets FamilyName "X" and GivenName "Y"; a value
                                        // without "^" leaves GivenName empty.
                                        pidValues = value.Split(new char[] { '^' });
                                        DocMetadata.sourcePatientInfo.FamilyName = pidValues.Length > 0 ? pidValues[0] : string.Empty;
                                        DocMetadata.sourcePatientInfo.GivenName = pidValues.Length > 1 ? pidValues[1] : string.Empty;
                                        break;
                                    case 7:

                                        try
                                        {
                                            // The birth date is tried in BIRTHDATEFORMATTEMPLATE,
                                            // then in SIMPLEDATEFORMATTEMPLATE. Only when both
                                            // fail is the first error logged, and BirthDate is
                                            // left unset.
                                            DocMetadata.sourcePatientInfo.BirthDate = DateTime.ParseExact(value, BIRTHDATEFORMATTEMPLATE, null);
                                        }
                                        catch (Exception exc)
                                        {

                                            try
                                            {
                                                DocMetadata.sourcePatientInfo.BirthDate = DateTime.ParseExact(value, SIMPLEDATEFORMATTEMPLATE, null);
                                            }
                                            catch
                                            {
                                                this.LogException(string.Format("Estrazione di sourcePatientInfo.BirthDate (valore letto: {0})", value), exc);
                                            }
                                        }
                                        break;
                                    case 8:
                                        // Gender is stored exactly as received, without mapping.
                                        DocMetadata.sourcePatientInfo.Gender = value;
                                        break;

                                }
                            }//PID values

                            break;

                        /********CASE-IDs*/
                        case "languageCode":

                            DocMetadata.languageCode = GetSingleNodeValue(slotNode, "ValueList/Value");

                            break;

                        /********CASE-GESTIONE DEFAULT - ADDITIONAL SLOTS*/
                        default:

                            // Any other slot name becomes an additional slot holding all its
                            // values in order. A second slot with the same name replaces the first
                            // instead of throwing.
                            vList = slotNode.SelectSingleNode("./*[local-name()='ValueList']");
                            XmlNodeList vAddItems = vList.SelectNodes("./*[local-name()='Value']");
                            List<string> valuesList = new List<string>();

                            foreach (XmlNode node in vAddItems)
                                valuesList.Add(node.InnerText);

                            /* ad-hoc update of the existent values list */
                            if (DocMetadata.AdditionalSlots.ContainsKey(slotName))
                                DocMetadata.AdditionalSlots.Remove(slotName);

                            DocMetadata.AdditionalSlots.Add(slotName, valuesList);
                            break;

                    }
                }

                /**************************************/
                //Name
                vList = ExtrinsicObj.SelectSingleNode(".//*[local-name()='Name']//*[local-name()='LocalizedString']");

                // Name uses the first LocalizedString under any descendant Name element. If the
                // entry has no Name of its own, this may be a nested element's Name.
                if (vList != null)
                {
                    try { DocMetadata.Name = vList.Attributes["value"].Value; }
                    catch { /* no op */ }
                }

                //Description
                vList = ExtrinsicObj.SelectSingleNode(".//*[local-name()='Description']//*[local-name()='LocalizedString']");

                if (vList != null)
                {

                    try { DocMetadata.Description = vList.Attributes["value"].Value; }
                    catch { /* no op */ }
                }

                /**************************************/
                //CLASSIFICATIONS

                XmlNodeList ClssNodes = ExtrinsicObj.SelectNodes(".//*[local-name()='Classification']");

                // Authors are cleared so that only authors read from this reply appear.
                DocMetadata.Authors.Clear();


                // Classification elements are searched at any depth below the entry, and each must
                // carry a classificationScheme attribute.
                foreach (XmlNode nClss in ClssNodes)
                {

                    bool isCustomAttribute = false;
                    string clssScheme = nClss.Attributes["classificationScheme"].Value;

                    switch (clssScheme)
                    {
                        // This is the scheme GenerateAuthorClassificationNode writes for entry
                        // authors, so these nodes become XDSbAuthor objects.
                        case "urn:uuid:93606bcf-9494-43ec-9b4e-a7748d1a838d":

                            isCustomAttribute = true;

                            XDSbAuthor AuthorMedico = new XDSbAuthor();

                            vList = nClss.SelectSingleNode(".//*[local-name()='Slot'and @name='authorPerson']");

                            if (vList != null)
                            {

                                string authorPersonStr = GetSingleNodeValue(vList, "ValueList/Value");
                                // The authorPerson value is split on "^": part 0 is Id, 1
                                // FamilyName, 2 GivenName and 9 DomainId. For example, "A^B^C"
                                // fills the first three and leaves DomainId empty.
                                string[] authorItems = authorPersonStr.Split(new char[] { '^' });

                                AuthorMedico.Id = authorItems.Length > 0 ? authorItems[0] : string.Empty;
                                AuthorMedico.FamilyName = authorItems.Length > 1 ? authorItems[1] : string.Empty;
                                AuthorMedico.GivenName = authorItems.Length > 2 ? authorItems[2] : string.Empty;
                                AuthorMedico.DomainId = authorItems.Length > 9 ? authorItems[9] : string.Empty;
                                AuthorMedico.DomainId.Replace("&amp;", string.Empty);
                            }

                            // Institution, specialty and role values are each copied in document
                            // order from their slot's ValueList when the slot exists.
                            vList = nClss.SelectSingleNode(".//*[local-name()='Slot'and @name='authorInstitution']//*[local-name()='ValueList']");


                            if (vList != null)
                            {

                                XmlNodeList aiItems = vList.SelectNodes(".//*[local-name()='Value']");
                                foreach (XmlNode node in aiItems)
                                    AuthorMedico.authorInstitution.Add(node.InnerText);

                            }

                            vList = nClss.SelectSingleNode(".//*[local-name()='Slot'and @name='authorSpecialty']//*[local-name()='ValueList']");

                            if (vList != null)
                            {

                                XmlNodeList aiItems = vList.SelectNodes(".//*[local-name()='Value']");
                                foreach (XmlNode node in aiItems)
                                    AuthorMedico.authorSpecialty.Add(node.InnerText);

                            }

                            vList = nClss.SelectSingleNode(".//*[local-name()='Slot'and @name='authorRole']//*[local-name()='ValueList']");

                            if (vList != null)
                            {
                                XmlNodeList aiItems = vList.SelectNodes(".//*[local-name()='Value']");
                                foreach (XmlNode node in aiItems)
                                    AuthorMedico.authorRole.Add(node.InnerText);
                            }
                            DocMetadata.Authors.Add(AuthorMedico);

                            break;
                        default:

                            string classificationName = string.Empty;
                            string nodeRepresentation = string.Empty;

                            // Name and nodeRepresentation are optional; a missing one stays empty
                            // instead of throwing.
                            try { classificationName = nClss.SelectSingleNode(".//*[local-name()='Name']//*[local-name()='LocalizedString']").Attributes["value"].Value; }
                            catch {/* no op */ }

                            try { nodeRepresentation = nClss.Attributes["nodeRepresentation"].Value; }
                            catch {/* no op */ }

                            XmlNode nCodingScheme = nClss.SelectSingleNode(".//*[local-name()='Slot'and @name='codingScheme']");

                            string clssCodingScheme = GetSingleNodeValue(nCodingScheme, "ValueList/Value");

                            // If AffinityDomainMetadata already holds an item with this scheme
                            // (compared ignoring case), that item is filled in place and no new
                            // key is added.
                            foreach (KeyValuePair<string, AffinityDomainMetadataValue> admv in DocMetadata.AffinityDomainMetadata)
                                if (String.Compare(admv.Value.classificationScheme, clssScheme, true) == 0)
                                {
                                    admv.Value.Value = nodeRepresentation;
                                    admv.Value.DisplayName = classificationName;
                                    admv.Value.codingScheme = clssCodingScheme;
                                    isCustomAttribute = true;
                                    break;
                                }

                            if (!isCustomAttribute)
                            {
                                // The content type scheme is stored under the fixed key
                                // "contentTypeCode". Event codes go to EventCodeList, and any
                                // other scheme is added under its own scheme string as key.
                                if (String.Compare(clssScheme, "urn:uuid:aa543740-bdda-424e-8c96-df4873be8500", true) == 0)
                                {
                                    DocMetadata.AffinityDomainMetadata.Add("contentTypeCode", new AffinityDomainMetadataValue(clssScheme, classificationName, clssCodingScheme, nodeRepresentation));
                                    isCustomAttribute = true;
                                }
                                else if (String.Compare(clssScheme, EventCodeListClassificationScheme, true) == 0)
                                {
                                    DocMetadata.EventCodeList.Add(new EventCodeValue(classificationName, clssCodingScheme, nodeRepresentation));
                                    isCustomAttribute = true;
                                }
                                else
                                    DocMetadata.AffinityDomainMetadata.Add(clssScheme, new AffinityDomainMetadataValue(clssScheme, classificationName, clssCodingScheme, nodeRepresentation));
                            }

                            break;
                    }

                    // Logs a warning for every classification whose isCustomAttribute flag is
                    // still false at this point.
                    if (!isCustomAttribute)
                        this.LogMessage("Attenzione! Nel messaggio di risposta RegistryStoredQueryResponse trovato ClassificationNode " + clssScheme + " non salvato", LoggingLevel.Warn);
                }

            }
            catch (Exception ex)
            {

                LogException(ex);
            }

            return DocMetadata;
        }

        /// <summary>
        /// Maps each descendant ExternalIdentifier's LocalizedString value to its value attribute.
        /// A node missing either attribute, or repeating a key, throws inside the try, is logged
        /// under "ExternalIdentifier" and skipped, so later nodes are still read.
        /// </summary>
        private Dictionary<string, string> ExternalIdentifier(XmlNode ExtrinsicObj)
        {

            Dictionary<string, string> ExternalIDs = new Dictionary<string, string>();

            XmlNodeList ExternalIDsNodes = ExtrinsicObj.SelectNodes(".//*[local-name()='ExternalIdentifier']");

            foreach (XmlNode Node in ExternalIDsNodes)
            {
                try
                {
                    string Value = Node.Attributes["value"].Value;
                    string Key = Node.SelectSingleNode(".//*[local-name()='LocalizedString']").Attributes["value"].Value;
                    ExternalIDs.Add(Key, Value);
                }
                catch (Exception exc) { LogException("ExternalIdentifier", exc); }
            }

            return ExternalIDs;
        }
        #endregion

        #region stored query filters helpers

        /// <summary>
        /// Genera le query filter comuni a tutte e tre le query stored del profilo ITI-XDSb
        /// </summary>
        /// <param name="Filter"></param>
        /// <returns></returns>
        internal static string GenerateFilterCommon(XDSbStoredQueryFilter Filter)
        {
            // Creation time bounds are written as "yyyyMMddHHmm" with the invariant culture, so
            // the digits do not depend on the server culture. A null bound compares false with
            // MinValue and is left out.
            string retFilter = string.Empty;

            if (Filter.XDSDocumentEntryCreationTimeFrom > DateTime.MinValue)
                retFilter += GenerateSlot("$XDSDocumentEntryCreationTimeFrom", Filter.XDSDocumentEntryCreationTimeFrom.Value.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture));

            if (Filter.XDSDocumentEntryCreationTimeTo > DateTime.MinValue)
                retFilter += GenerateSlot("$XDSDocumentEntryCreationTimeTo", Filter.XDSDocumentEntryCreationTimeTo.Value.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture));

            return retFilter;
        }

        /// <summary>
        /// Filtri per query stored GetDocuments
        /// </summary>
        /// <param name="Filter"></param>
        /// <returns></returns>
        private string GenerateFilterGetDocuments(XDSbStoredQueryFilter Filter)
        {

            // Each id is wrapped in a one-item list, e.g. "urn:uuid:x" becomes "('urn:uuid:x')".
            // The caller has already made sure only one of the two is set.
            string retFilter = string.Empty;

            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryEntryUUID))
                retFilter += GenerateSlot("$XDSDocumentEntryEntryUUID", string.Format("('{0}')", Filter.XDSDocumentEntryEntryUUID));

            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryUniqueId))
                retFilter += GenerateSlot("$XDSDocumentEntryUniqueId", string.Format("('{0}')", Filter.XDSDocumentEntryUniqueId));

            return retFilter;
        }

        /// <summary>
        /// Filtri per query stored FindDocuments
        /// </summary>
        /// <param name="Filter"></param>
        /// <returns></returns>
        internal static string GenerateFilterFindDocuments(XDSbStoredQueryFilter Filter, bool StatusIsRequired = true)
        {

            // The patient slot is written only when both ID and authority are present. With
            // StatusIsRequired, the status slot is always sent, so a status filter can never be
            // left empty.
            string retFilter = string.Empty;

            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryPatientId.ID) && !string.IsNullOrEmpty(Filter.XDSDocumentEntryPatientId.AuthorityDomainId))
            {
                string slot_PatientIdentifier = GeneratePatientIdentifierString(Filter.XDSDocumentEntryPatientId);
                // The patient id goes in single quotes. For example: '123^^^&amp;1.2.3&amp;ISO'.
                retFilter += GenerateSlot("$XDSDocumentEntryPatientId", string.Format("'{0}'", slot_PatientIdentifier));
            }

            // The status slot for XDSbStatus.Approved reads
            // "('urn:oasis:names:tc:ebxml-regrep:StatusType:Approved')".
            if (StatusIsRequired)
                retFilter += GenerateSlot("$XDSDocumentEntryStatus", string.Format("('urn:oasis:names:tc:ebxml-regrep:StatusType:{0}')", Filter.XDSDocumentEntryStatus));

            // GenerateAuthorIdString returns null for an author with no id and no names.
            // GenerateSlot then writes an empty value rather than skipping the slot.
            if (Filter.XDSDocumentEntryAuthorPerson != null)
                retFilter += GenerateSlot("$XDSDocumentEntryAuthorPerson", GenerateAuthorIdString(Filter.XDSDocumentEntryAuthorPerson));

            List<string> items = new List<string>();

            // Each list filter is cleaned of empty strings. For example, ["a", "", "b"] is sent as
            // "('a','b')", and a list left with nothing produces no slot. items is reused, so it
            // is cleared for each key.
            foreach (KeyValuePair<string, List<string>> kk in Filter.GetListFilters())
            {

                if (kk.Value.Count <= 0)
                    continue;

                items.Clear();

                foreach (string aa in kk.Value)
                    if (!String.IsNullOrEmpty(aa))
                        items.Add(aa);

                if (items.Count > 0)
                    retFilter += GenerateSlot(kk.Key, GenerateMultipleFilterString(items));
            }

            return retFilter;
        }

        /// <summary>
        /// Genera la lista di valori tra apici per i filtri multipli
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static string GenerateMultipleFilterString(List<string> list)
        {
            // Quotes and joins the values: ["x", "y"] gives "'x','y',", the trailing comma is
            // trimmed, and the result is "('x','y')". Values are not escaped, so a quote inside a
            // value ends up inside the quoted text.
            string retStr = string.Empty;

            foreach (string item in list)
                retStr += string.Format("'{0}',", item);

            return string.Format("({0})", retStr.TrimEnd(new char[] { ',' }));
        }

        /// <summary>
        /// Filtri per query stored per la REVOLUTION di X1V1 - sui campi Nosologico, IdProntoSoccorso e IdentificativoOrdine
        /// </summary>
        /// <param name="Filter"></param>
        /// <returns></returns>
        internal static string GenerateFilterFindDocumentsRevolution(XDSbStoredQueryFilter Filter)
        {

            // Each of the three identifiers is sent as one single-quoted value, e.g. "'N1'", and
            // only when non-empty.
            string retFilter = string.Empty;

            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryNosologico))
                retFilter += GenerateSlot("$XDSDocumentEntryNosologico", string.Format("'{0}'", Filter.XDSDocumentEntryNosologico));

            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryIdProntoSoccorso))
                retFilter += GenerateSlot("$XDSDocumentEntryIdProntoSoccorso", string.Format("'{0}'", Filter.XDSDocumentEntryIdProntoSoccorso));

            if (!string.IsNullOrEmpty(Filter.XDSDocumentEntryIdentificativoOrdine))
                retFilter += GenerateSlot("$XDSDocumentEntryIdentificativoOrdine", string.Format("'{0}'", Filter.XDSDocumentEntryIdentificativoOrdine));

            return retFilter;
        }

        /// <summary>
        /// Genera la stringa del PatientID per le query filter
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        private static string GeneratePatientIdentifierString(PatientIdentifier pi)
        {
            // Builds the CX form with the ampersands already escaped for XML text. For example, ID
            // "123" and authority "1.2.3" give "123^^^&amp;1.2.3&amp;ISO".
            return string.Format("{0}^^^&amp;{1}&amp;ISO", pi.ID, pi.AuthorityDomainId);
        }

        /// <summary>
        /// Reads a CX string back. For "123^^^&amp;1.2.3&amp;ISO", the first "^" at position 3
        /// gives ID "123", and the text between the next two "&amp;" gives "1.2.3" as
        /// IDAssigningAuthority.UniversalID. Without "^" after the first character, an empty
        /// identifier is returned; without a second "&amp;", the authority stays unset.
        /// </summary>
        private PatientIdentifier ExtractPatientIdentifier(string pidStr)
        {

            PatientIdentifier pi = new PatientIdentifier();

            try
            {
                int sep = pidStr.IndexOf('^', 0);

                if (sep > 0)
                {

                    pi.ID = pidStr.Substring(0, sep);

                    sep = pidStr.IndexOf("&", sep) + 1;

                    int sep1 = pidStr.IndexOf("&", sep);
                    if (sep1 > 0)
                        pi.IDAssigningAuthority.UniversalID = pidStr.Substring(sep, sep1 - sep);
                }
            }
            catch (Exception exc)
            {
                // Any parse failure becomes an Internal-origin gateway exception carrying the
                // original error.
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Impossibile parsare l'identificativo paziente ricevuto", exc);
            }

            return pi;
        }

        /// <summary>
        /// generazione stringa slot sourcePatientInfo (info obbligatorie)
        /// </summary>
        /// <param name="SPI"></param>
        /// <returns></returns>
        private string GeneratePatientInfoString(PatientIdentifier pi, XDSbSourcePatientInfo spi)
        {

            // Nothing is written when family name, given name and gender are all empty. Birth date
            // and addresses alone do not produce the slot.
            if (String.IsNullOrEmpty(spi.FamilyName + spi.GivenName + spi.Gender))
                return string.Empty;

            string retStr;

            //PID-3
            string patIds = "";

            // PID-3 lists every additional identifier when there are any. Otherwise it holds the
            // one given identifier, e.g. "PID-3|123^^^&amp;1.2.3&amp;ISO".
            if (spi.AdditionalIdentifiers.Count > 0)
            {
                foreach (PatientIdentifier kv in spi.AdditionalIdentifiers)
                {
                    string updateStr = string.Format("    <Value>PID-3|{0}</Value>", GeneratePatientIdentifierString(kv));

                    patIds += updateStr;
                }
            }
            else
            {
                patIds = string.Format("    <Value>PID-3|{0}</Value>", GeneratePatientIdentifierString(pi));
            }
            
            // The PID-3 values are concatenated before the remaining PID-5, PID-7 and PID-8 fields
            // are filled by string.Format below.
            retStr = "<Slot name=\"sourcePatientInfo\">" +
                        "  <ValueList>" + patIds +
                        "    <Value>PID-5|{0}^{1}</Value>" +
                        "    <Value>PID-7|{2}</Value>" +
                        "    <Value>PID-8|{3}</Value>";

            // Names are escaped for XML; gender is inserted as given. A null or MinValue birth
            // date leaves "PID-7|" with an empty value.
            retStr = string.Format(retStr, 
                SecurityElement.Escape(spi.FamilyName), 
                SecurityElement.Escape(spi.GivenName), 
                spi.BirthDate > DateTime.MinValue ? spi.BirthDate.Value.ToString(BIRTHDATEFORMATTEMPLATE) : string.Empty, 
                spi.Gender);
            
            string segmentValue;
            
            // Legal, home and birth address each add one Value, in that order, only when
            // CreatePID11PipeSegment returns non-empty text.
            segmentValue = X1V1MPIManager.CreatePID11PipeSegment(spi.LegalAddress);
            if (!string.IsNullOrEmpty(segmentValue)) retStr += string.Format("    <Value>{0}</Value>", segmentValue);
            
            segmentValue = X1V1MPIManager.CreatePID11PipeSegment(spi.HomeAddress);
            if (!string.IsNullOrEmpty(segmentValue)) retStr += string.Format("    <Value>{0}</Value>", segmentValue);
            
            segmentValue = X1V1MPIManager.CreatePID11PipeSegment(spi.BirthAddress);
            if (!string.IsNullOrEmpty(segmentValue)) retStr += string.Format("    <Value>{0}</Value>", segmentValue);
            
            retStr += "  </ValueList></Slot>";
            
            return retStr;
        }

        /// <summary>
        /// Builds the XCN-style author id used both for the authorPerson slot and for the author
        /// filter. For example, Id "1", family "F", given "G" and domain "1.2.3" give
        /// "1^F^G^^^dr^^^&amp;amp;1.2.3&amp;amp;ISO". Returns null when id and both names are
        /// empty.
        /// </summary>
        private static string GenerateAuthorIdString(XDSbAuthor Auth)
        {
            if (String.IsNullOrEmpty(Auth.Id) && string.IsNullOrEmpty(Auth.FamilyName) && string.IsNullOrEmpty(Auth.GivenName))
                return null;
            else
                return string.Format(
                "{0}^{1}^{2}^^^dr^^^&amp;{3}&amp;ISO",
                    Auth.Id,
                    SecurityElement.Escape(Auth.FamilyName),
                    SecurityElement.Escape(Auth.GivenName),
                    Auth.DomainId);
        }

        /// <summary>
        /// genera la classification node per la sezione "autori"
        /// (nome tag, struttura valori, descrizione del tag)
        /// </summary>
        /// <param name="authors"></param>
        /// <returns></returns>
        private string GenerateAuthorClassificationNode(List<XDSbAuthor> authors, bool IsDocEntryFlag)
        {

            // Writes one Classification per author, with its optional slots. An empty list gives
            // an empty string. The classifiedObject is left as a placeholder that the submission
            // code replaces after this text is inserted.
            string retStr = string.Empty;
            foreach (XDSbAuthor Auth in authors)
            {
                string PersonId = GenerateAuthorIdString(Auth);
                // The entry and submission set use different classification schemes.
                // ExtractDocumentMetadata reads authors back only from the entry scheme.
                string classificationScheme = IsDocEntryFlag ? "urn:uuid:93606bcf-9494-43ec-9b4e-a7748d1a838d" : "urn:uuid:a7058bb9-b4e4-4307-ba5b-e3f0ab85e12d";
                string scopeVar = IsDocEntryFlag ? "PLACEHOLDER_EXTRINSICOBJECT_UUID" : "PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT";

                retStr += string.Format("<Classification classificationScheme=\"{0}\" classifiedObject=\"{1}\" nodeRepresentation=\"\" id=\"{2}\"> ",
                    classificationScheme,    //0 schema >> doc entry o submission set
                    scopeVar,           //1
                    GetNewClassificationId());

                // The authorPerson slot is left out when GenerateAuthorIdString returned null.
                if (!String.IsNullOrEmpty(PersonId))
                {
                    retStr += string.Format("  <Slot name=\"authorPerson\">     <ValueList>       <Value>{0}</Value>     </ValueList>   </Slot> ",
                        PersonId);
                }

                // Institution values pass through SecurityElement.Escape. Role, specialty and
                // telecommunication values are inserted as they are, so they must already be valid
                // XML text.
                if (Auth.authorInstitution != null && Auth.authorInstitution.Count > 0)
                {
                    retStr += "  <Slot name=\"authorInstitution\">     <ValueList> ";
                    foreach (string authInst in Auth.authorInstitution)
                        retStr += string.Format("      <Value>{0}</Value> ", SecurityElement.Escape(authInst));

                    retStr += "    </ValueList> \t</Slot> ";
                }

                if (Auth.authorRole != null && Auth.authorRole.Count > 0)
                {

                    retStr += "  <Slot name=\"authorRole\"> \t  <ValueList> ";
                    foreach (string authRole in Auth.authorRole)
                        retStr += string.Format("      <Value>{0}</Value> ", authRole);

                    retStr += "    </ValueList>   </Slot> ";
                }

                if (Auth.authorSpecialty != null && Auth.authorSpecialty.Count > 0)
                {

                    retStr += "\t <Slot name=\"authorSpecialty\"> \t    <ValueList> ";
                    foreach (string authSpec in Auth.authorSpecialty)
                        retStr += string.Format("      <Value>{0}</Value> ", authSpec);

                    retStr += "    </ValueList>   </Slot> ";
                }

                if (Auth.authorTelecommunication != null && Auth.authorTelecommunication.Count > 0)
                {

                    retStr += "\t <Slot name=\"authorTelecommunication\"> \t    <ValueList> ";
                    foreach (string authTel in Auth.authorTelecommunication)
                        retStr += string.Format("      <Value>{0}</Value> ", authTel);

                    retStr += "    </ValueList>   </Slot> ";
                }

                retStr += "</Classification>";
            }

            return retStr;
        }

        /// <summary>
        /// Shared by every generator in this instance. It is never reset, so ids stay unique within
        /// a message and keep rising over later messages.
        /// </summary>
        private int ClassificationId = 0;
        /// <summary>
        /// Returns the counter padded to five digits and then increments it. The first call gives
        /// "ID_00000" and the next "ID_00001"; from 100000 onward the number simply grows longer.
        /// </summary>
        private string GetNewClassificationId()
        {
            return string.Format("ID_{0:00000}", ClassificationId++);
        }

        /// <summary>
        /// Nuova entry di associazione - x1v1 non usa isComponent e ComponentNumber
        /// associationType  = {HasMember | APND | RPLC}
        /// sourceObject     = ExtrinsicObjectID
        /// targetObject     = documentId reference
        /// </summary>
        /// <param name="XDSDocAssReference"></param>
        /// <param name="AssociationType"></param>
        /// <returns></returns>
        private string GenerateReferenceAssociation(XDSbAssociationType AssociationType, string SourceObj, string TargetObj, bool UseObsoleteNS)
        {

            // HasMember always uses the ebXML namespace. Other types use the IHE namespace, unless
            // UseObsoleteNS selects the ebXML one.
            string ASNamespace = string.Empty;

            if (AssociationType == XDSbAssociationType.HasMember) //fisso indipendente dal flag obsoleto
                ASNamespace = "urn:oasis:names:tc:ebxml-regrep:AssociationType";
            else if (UseObsoleteNS)
                ASNamespace = "urn:oasis:names:tc:ebxml-regrep:AssociationType";
            else
                ASNamespace = "urn:ihe:iti:2007:AssociationType";

            // RPLC gets no slot. Other types get SubmissionSetStatus: "Original" for HasMember,
            // "Reference" otherwise. For example, APND gives associationType
            // "urn:ihe:iti:2007:AssociationType:APND" with status Reference.
            if (AssociationType == XDSbAssociationType.RPLC)
            {
                return string.Format(
                    " <Association associationType=\"{4}:{0}\" " +
                    " sourceObject=\"{1}\" " +
                    " targetObject=\"{2}\" " +
                    " id=\"{3}\">" +
                    "  </Association> ",
                    AssociationType.ToString(),
                    SourceObj, //PLACEHOLDER_X1V1XDSDOCUMENTENTRY_UNIQUEID
                    TargetObj,
                    GetNewClassificationId(),//PLACEHOLDER_ID_00
                    ASNamespace);
            }
            else
            {
                return string.Format(
                    " <Association associationType=\"{5}:{0}\" " +
                    " sourceObject=\"{1}\" " +
                    " targetObject=\"{2}\" " +
                    " id=\"{3}\">" +
                    "    <Slot name=\"SubmissionSetStatus\">" +
                    "      <ValueList>" +
                    "        <Value>{4}</Value>" +
                    "      </ValueList>" +
                    "    </Slot>" +
                    "  </Association> ",
                    AssociationType.ToString(),
                    SourceObj, //PLACEHOLDER_X1V1XDSDOCUMENTENTRY_UNIQUEID
                    TargetObj,
                    GetNewClassificationId(),//PLACEHOLDER_ID_00
                    AssociationType == XDSbAssociationType.HasMember ? "Original" : "Reference",
                    ASNamespace
                    );
            }
        }
        /// <summary>
        /// Extended form that also serves metadata updates. It adds UpdateAvailabilityStatus and
        /// SubmitAssociation under the 2010 IHE namespace, plus PreviousVersion and
        /// AssociationPropagation slots on HasMember updates. Each call draws one or two ids from
        /// the shared counter.
        /// </summary>
        private string GenerateReferenceAssociation(
            XDSbAssociationType AssociationType,
            string SourceObj,
            string TargetObj,
            bool UseObsoleteNS,
            bool MetadataUpdate,
            int PreviousVersion = 0,
            bool? AssociationPropagation = null,
            XDSbStatus? OriginalStatus = null,
            XDSbStatus? NewStatus = null,
            string SubmitAssAPNDSourceObj = null,
            string SubmitAssAPNDTargetObj = null)
        {

            string ASNamespace = string.Empty;

            if (AssociationType == XDSbAssociationType.HasMember) //fisso indipendente dal flag obsoleto
                ASNamespace = "urn:oasis:names:tc:ebxml-regrep:AssociationType";
            else if(AssociationType == XDSbAssociationType.UpdateAvailabilityStatus|| AssociationType == XDSbAssociationType.SubmitAssociation)
                ASNamespace = "urn:ihe:iti:2010:AssociationType";
            else if (UseObsoleteNS) 
                ASNamespace = "urn:oasis:names:tc:ebxml-regrep:AssociationType";
            else
                ASNamespace = "urn:ihe:iti:2007:AssociationType";

            // RPLC is written exactly as in the four-argument form.
            if (AssociationType == XDSbAssociationType.RPLC)
            {
                return string.Format(
                    " <Association associationType=\"{4}:{0}\" " +
                    " sourceObject=\"{1}\" " +
                    " targetObject=\"{2}\" " +
                    " id=\"{3}\">" +
                    "  </Association> ",
                    AssociationType.ToString(),
                    SourceObj, //PLACEHOLDER_X1V1XDSDOCUMENTENTRY_UNIQUEID
                    TargetObj,
                    GetNewClassificationId(),//PLACEHOLDER_ID_00
                    ASNamespace);
            }
            else if (AssociationType == XDSbAssociationType.UpdateAvailabilityStatus)
            {
                // Writes both statuses as full StatusType URNs. A null status converts to an empty
                // string, leaving only the prefix.
                return string.Format(
                    " <Association associationType=\"{4}:{0}\" " +
                    " sourceObject=\"{1}\" " +
                    " targetObject=\"{2}\" " +
                    " id=\"{3}\">" +
                    "    <Slot name=\"OriginalStatus\">" +
                    "      <ValueList>" +
                    "        <Value>urn:oasis:names:tc:ebxml-regrep:StatusType:{5}</Value>" +
                    "      </ValueList>" +
                    "    </Slot>" +
                    "    <Slot name=\"NewStatus\">" +
                    "      <ValueList>" +
                    "        <Value>urn:oasis:names:tc:ebxml-regrep:StatusType:{6}</Value>" +
                    "      </ValueList>" +
                    "    </Slot>" +
                    "  </Association> ",
                    AssociationType.ToString(),
                    SourceObj, //PLACEHOLDER_X1V1XDSDOCUMENTENTRY_UNIQUEID
                    TargetObj,
                    GetNewClassificationId(),//PLACEHOLDER_ID_00
                    ASNamespace,
                    OriginalStatus.ToString(),
                    NewStatus.ToString()
                    );
            }
            else if (AssociationType == XDSbAssociationType.SubmitAssociation)
            {
                // id_sa is drawn first and reserved for the APND association. The
                // SubmitAssociation then targets that id. For example, with the counter at 10, the
                // APND gets ID_00010 and the SubmitAssociation itself ID_00011.
                string id_sa = GetNewClassificationId();
                string saStr = string.Format(
                    " <Association associationType=\"{4}:{0}\" " +
                    " sourceObject=\"{1}\" " +
                    " targetObject=\"{2}\" " +
                    " id=\"{3}\">" +
                    "  </Association> ",
                    AssociationType.ToString(),
                    SourceObj, //PLACEHOLDER_X1V1XDSDOCUMENTENTRY_UNIQUEID
                    id_sa,
                    GetNewClassificationId(),//PLACEHOLDER_ID_00
                    ASNamespace
                    );
                // The APND association gets id id_sa, which makes it the target of the
                // SubmitAssociation above. Its namespace follows UseObsoleteNS.
                saStr += string.Format(
                    " <Association associationType=\"{4}:{0}\" " +
                    " sourceObject=\"{1}\" " +
                    " targetObject=\"{2}\" " +
                    " id=\"{3}\">" +
                    "  </Association> ",
                    XDSbAssociationType.APND.ToString(),
                    SubmitAssAPNDSourceObj, //PLACEHOLDER_X1V1XDSDOCUMENTENTRY_UNIQUEID
                    SubmitAssAPNDTargetObj,
                    id_sa,//PLACEHOLDER_ID_00
                    UseObsoleteNS ? "urn:oasis:names:tc:ebxml-regrep:AssociationType" : "urn:ihe:iti:2007:AssociationType"
                    );


                return saStr;
            }
            else
            {
                // Without MetadataUpdate this matches the four-argument HasMember or APND output.
                if (!MetadataUpdate)
                {
                    return string.Format(
                        " <Association associationType=\"{5}:{0}\" " +
                        " sourceObject=\"{1}\" " +
                        " targetObject=\"{2}\" " +
                        " id=\"{3}\">" +
                        "    <Slot name=\"SubmissionSetStatus\">" +
                        "      <ValueList>" +
                        "        <Value>{4}</Value>" +
                        "      </ValueList>" +
                        "    </Slot>" +
                        "  </Association> ",
                        AssociationType.ToString(),
                        SourceObj, //PLACEHOLDER_X1V1XDSDOCUMENTENTRY_UNIQUEID
                        TargetObj,
                        GetNewClassificationId(),//PLACEHOLDER_ID_00
                        AssociationType == XDSbAssociationType.HasMember ? "Original" : "Reference",
                        ASNamespace
                        );
                }
                else
                {
                    string assPropString = string.Empty;
                    // Without a value the slot text stays empty, and formatting an empty string
                    // gives empty. With a value, true is written as "yes" and false as "no".
                    if (AssociationPropagation.HasValue)
                        assPropString =
                            "   <Slot name=\"AssociationPropagation\">" +
                            "      <ValueList>" +
                            "        <Value>{0}</Value>" +
                            "      </ValueList>" +
                            "    </Slot> ";
                    assPropString = string.Format(assPropString, (AssociationPropagation == true) ? "yes" : "no");

                    // The propagation slot is passed as an argument, so its text is inserted as-is
                    // and not parsed again as a format. PreviousVersion is written as a plain
                    // integer.
                    return string.Format(
                        " <Association associationType=\"{5}:{0}\" " +
                        " sourceObject=\"{1}\" " +
                        " targetObject=\"{2}\" " +
                        " id=\"{3}\">" +
                        "    <Slot name=\"SubmissionSetStatus\">" +
                        "      <ValueList>" +
                        "        <Value>{4}</Value>" +
                        "      </ValueList>" +
                        "    </Slot>" +
                        "    <Slot name=\"PreviousVersion\">" +
                        "      <ValueList>" +
                        "        <Value>{6}</Value>" +
                        "      </ValueList>" +
                        "    </Slot>" +
                        "    {7}" +
                        "  </Association> ",
                        AssociationType.ToString(),
                        SourceObj, //PLACEHOLDER_X1V1XDSDOCUMENTENTRY_UNIQUEID
                        TargetObj,
                        GetNewClassificationId(),//PLACEHOLDER_ID_00
                        AssociationType == XDSbAssociationType.HasMember ? "Original" : "Reference",
                        ASNamespace,
                        PreviousVersion.ToString(),
                        assPropString);
                }
            }
        }

        /// <summary>
        /// Generatore stringa slot
        /// </summary>
        /// <param name="SlotName"></param>
        /// <param name="SlotValue"></param>
        /// <param name="UseQuotes"></param>
        /// <returns></returns>
        internal static string GenerateSlot(string SlotName, string SlotValue, bool UseQuotes = false)
        {
            // The value is inserted without escaping, so callers must pass XML-ready text, such as
            // the pre-escaped patient id. UseQuotes wraps it: ("$X", "abc", true) gives
            // "<Value>'abc'</Value>". A null value gives an empty Value.
            return string.Format("\r\n<Slot name=\"{0}\">  <ValueList>    <Value>{2}{1}{2}</Value>  </ValueList></Slot>\r\n",
                SlotName,
                SlotValue,
                UseQuotes ? "'" : string.Empty);
        }

        /// <summary>
        /// Generatore stringa slot
        /// </summary>
        /// <param name="SlotName"></param>
        /// <param name="SlotValues"></param>
        /// <returns></returns>
        private static string GenerateSlot(string SlotName, List<string> SlotValues)
        {

            // A null or empty list gives no slot at all. Otherwise each value becomes its own
            // Value element in list order, without escaping.
            if (SlotValues == null || SlotValues.Count == 0)
                return string.Empty;

            string retSlotValue = string.Empty;

            foreach (string sValue in SlotValues)
                retSlotValue += string.Format("    <Value>{0}</Value>", sValue);

            return string.Format("\r\n<Slot name=\"{0}\">  <ValueList>{1}</ValueList></Slot>\r\n",
                SlotName,
                retSlotValue);
        }

        /// <summary>
        /// Generatore delle query per le query stored xds variabili
        /// </summary>
        /// <param name="Filter"></param>
        /// <param name="ForceStatusFilter"></param>
        /// <returns></returns>
        internal static string GenerateQueryFilters(XDSbStoredQueryFilter Filter, bool ForceStatusFilter = false)
        {
            // Builds the find-style slot set used by callers outside this file. The status slot is
            // sent only with ForceStatusFilter. Custom filters are single-quoted here, unlike in
            // RegistryStoredQuery.
            string StoreQryFilter = string.Empty;

            //filtri profilo ITI-XDSb
            StoreQryFilter += GenerateFilterCommon(Filter);
            StoreQryFilter += GenerateFilterFindDocuments(Filter, ForceStatusFilter);
            StoreQryFilter += GenerateFilterFindDocumentsRevolution(Filter);

            //custom filters
            foreach (KeyValuePair<string, string> kv in Filter.CustomFilters)
                StoreQryFilter += GenerateSlot(kv.Key, kv.Value, true);

            return StoreQryFilter;
        }

        /// <summary>
        /// Genera la section Document PNX con Include dell'XOP + MTOM
        /// </summary>
        /// <param name="ExtrinsicObjectUUID"></param>
        /// <returns></returns>
        private static string GenerateDocumentAttachmentSection(string ExtrinsicObjectUUID, string Placeholder)
        {
            // Links a Document element to its ExtrinsicObject id through an xop:Include whose href
            // is the placeholder name. The bytes passed to SendSoapMessage follow the same order.
            return string.Format("      <ihe:Document id=\"{0}\">         <xop:Include href=\"{1}\"         xmlns:xop=\"http://www.w3.org/2004/08/xop/include\" />       </ihe:Document>",
            ExtrinsicObjectUUID, Placeholder);
        }

        /// <summary>
        /// Metodo di generazione dell'hashcode
        /// </summary>
        /// <param name="documentStream"></param>
        /// <returns></returns>
        private string GetHashCode(Byte[] documentStream)
        {
            // Hashes the document bytes with the algorithm named in the X1V1_HASH_ALGORITHM app
            // setting, or SHA1 when it is empty. Each byte becomes two upper-case hex digits, so
            // SHA1's 20 bytes give 40 characters.
            string hash_code = null;
            byte[] byte_array_sha1 = null;
            string algorithm = "SHA1";
            HashAlgorithm sha = null;
            StringBuilder sb = null;
            try
            {
                sb = new StringBuilder();

                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["X1V1_HASH_ALGORITHM"]))
                    algorithm = ConfigurationManager.AppSettings["X1V1_HASH_ALGORITHM"];

                // The name is resolved by HashAlgorithm.Create, so it must be one of the
                // framework's recognized names, such as SHA1 or SHA256.
                sha = HashAlgorithm.Create(algorithm);

                byte_array_sha1 = sha.ComputeHash(documentStream);
                foreach (byte b in byte_array_sha1)
                    sb.Append(b.ToString("X2"));

                hash_code = sb.ToString();
            }
            catch
            {
                throw;
            }
            return hash_code;
        }

        /// <summary>
        /// Replaces an entry's metadata through the update action. LId is the logical id written
        /// into the LId variant of the entry template, and PreviousVersion and
        /// AssociationPropagation go into the HasMember association. RepositoryUniqueId and a
        /// DocumentUniqueId on each entry are also required.
        /// </summary>
        public void MetadataUpdateDocumentSet(
            XDSbDocumentSet XDSDocSet,
            string RepositoryUniqueId,
            string LId,
            int PreviousVersion,
            bool? AssociationPropagation)
        {
            // LId is checked here, before any envelope work, because the core method does not
            // check it.
            if (String.IsNullOrEmpty(LId))
            {
                throw new X1V1GatewayException("UpdateDocumentSet: LId no valorizzato. Operazione annullata");
            }

            string response;
            this.ProvideOrRegisterOrUpdateDocumentSet(XDSDocSet, false, RepositoryUniqueId, XDSbAssociationType.HasMember, null, false, null, null, null, out response,false, true, MetadataUpdateOperation.MetadataUpdate, LId, PreviousVersion, AssociationPropagation); 
        }

        /// <summary>
        /// Changes a document's availability status through one UpdateAvailabilityStatus
        /// association from the submission set to TargetObject, Approved to Deprecated by default.
        /// The set may have no entries. In that case the submission set patient id comes from
        /// PatientIdentifier, and no repository id is needed.
        /// </summary>
        public void StatusUpdateDocumentSet(
            XDSbDocumentSet XDSDocSet,
            PatientIdentifier PatientIdentifier,
            string TargetObject,
            XDSbStatus OriginalStatus = XDSbStatus.Approved,
            XDSbStatus NewStatus = XDSbStatus.Deprecated)
        {
            if (String.IsNullOrEmpty(TargetObject))
            {
                throw new X1V1GatewayException("UpdateDocumentStatus: TargetObject no valorizzato. Operazione annullata");
            }

            // PatientIdentifier replaces the entry-derived patient id on the submission set, so it
            // must carry at least an ID.
            if (PatientIdentifier == null || String.IsNullOrEmpty(PatientIdentifier.ID))
            {
                throw new X1V1GatewayException("UpdateDocumentStatus: PatientIdentifier no valorizzato. Operazione annullata");
            }


            string response;
            this.ProvideOrRegisterOrUpdateDocumentSet(XDSDocSet, false, string.Empty, XDSbAssociationType.HasMember, null, false, null, null, null, out response, false, true,
                MetadataUpdateOperation.StatusUpdate,
                null,
                0,
                null,
                PatientIdentifier,
                TargetObject,
                OriginalStatus,
                NewStatus);
        }

        /// <summary>
        /// Sends a SubmitAssociation that wraps a new APND association from SubmitAssAPNDSourceObj
        /// to SubmitAssAPNDTargetObj. As with the status update, entries are optional,
        /// PatientIdentifier sets the submission set patient, and no repository id is checked.
        /// </summary>
        public void SubmitAssociationUpdateDocumentSet(
            XDSbDocumentSet XDSDocSet,
            PatientIdentifier PatientIdentifier,
            string SubmitAssAPNDSourceObj,
            string SubmitAssAPNDTargetObj)
        {
            // Both APND ends and the patient are checked here. The core method only uses these
            // values and does not validate them.
            if (String.IsNullOrEmpty(SubmitAssAPNDSourceObj))
            {
                throw new X1V1GatewayException("UpdateDocumentStatus: SubmitAssAPNDSourceObj no valorizzato. Operazione annullata");
            }
            if (String.IsNullOrEmpty(SubmitAssAPNDTargetObj))
            {
                throw new X1V1GatewayException("UpdateDocumentStatus: SubmitAssAPNDTargetObj no valorizzato. Operazione annullata");
            }
            if (PatientIdentifier == null || String.IsNullOrEmpty(PatientIdentifier.ID))
            {
                throw new X1V1GatewayException("UpdateDocumentStatus: PatientIdentifier no valorizzato. Operazione annullata");
            }
 


            string response;
            this.ProvideOrRegisterOrUpdateDocumentSet(XDSDocSet, false, string.Empty, XDSbAssociationType.HasMember, null, false, null, null, null, out response, false, true,
                MetadataUpdateOperation.SubmitAssociation,
                null,
                0,
                null,
                PatientIdentifier,
                null,
                null,
                null,
                SubmitAssAPNDSourceObj,
                SubmitAssAPNDTargetObj);
        }
       

        //metodo parametrico per le registrazioni in balistic o normal mode
        private void ProvideOrRegisterOrUpdateDocumentSet(

            XDSbDocumentSet XDSDocSet,
            bool Provide,
            string RepositoryUniqueId,
            XDSbAssociationType AssociationType,
            string ReferenceDocumentUUID,
            bool UseObsoleteRelationNamespace,
            string CustomSubmitObjectsRequest,
            string ExtrinsicObjectId,
            byte[] DocumentStream,
            out string ResponseMessage,
            bool CustomResponseHandling = false,
            bool MetadataUpdate = false,
            MetadataUpdateOperation? UpdateOperation = null,

            string LId = null,
            int PreviousVersion = 0,
            bool? AssociationPropagation = null,
            PatientIdentifier PatientIdentifier = null,
            string TargetObject = null,
            XDSbStatus? OriginalStatus = null,
            XDSbStatus? NewStatus = null,
            string SubmitAssAPNDSourceObj = null, 
            string SubmitAssAPNDTargetObj = null
            )
        {
            // Core of the update-capable submissions. It works like ProvideOrRegisterDocumentSet
            // but adds the three update modes. MetadataUpdate selects the update action and
            // relaxes the content checks, and UpdateOperation decides which associations are
            // written and whether entries may be absent.
            string FunctName = null;
            // False only for metadata updates. It becomes the bytes check flag in entry
            // validation, so an update entry can omit its content.
            bool isxdsbPathAPI = true;
            if (Provide)
            {
                FunctName = "ProvideAndRegisterDocumentSet";
            }
            else
            {
                if (MetadataUpdate)
                {
                    FunctName = "UpdateDocumentSet";
                    isxdsbPathAPI = false;
                }
                else
                {
                    FunctName = "RegisterDocumentSet";
                }
            }

            string attachmentSection = string.Empty;
            List<byte[]> AttachmentStreamList = new List<byte[]>();

            try
            {

                string currentEnvelope = HandleSecurity(X1V1SoapResourceManager.Get("ProvideOrRegisterDocumentSetBaseEnvelope"));

                if (String.IsNullOrEmpty(CustomSubmitObjectsRequest))
                {


                    string XDS_SubmitObjectRequestTemplate = X1V1SoapResourceManager.Get("XDSSubmitObjectRequestTemplate");
                    // The LId variant of the request template is read here along with the standard
                    // one; the standard one is inserted into the envelope below.
                    string XDS_SubmitObjectRequestTemplateWithLId = X1V1SoapResourceManager.Get("XDSSubmitObjectRequestTemplateWithLId");

                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMITOBJECTREQUEST_SECTION", XDS_SubmitObjectRequestTemplate, RegexOptions.IgnoreCase);

                    // A repository id is needed for register and metadata updates, but not for
                    // provide, status updates or submit associations.
                    if (!Provide && (UpdateOperation == null ||
                        (UpdateOperation != MetadataUpdateOperation.StatusUpdate && UpdateOperation != MetadataUpdateOperation.SubmitAssociation)))
                    {
                        if (String.IsNullOrEmpty(RepositoryUniqueId))
                            throw new X1V1GatewayException(FunctName + ": RepositoryUniqueId non configurato! IMPOSSIBILE PROCEDERE");
                    }

                    // Zero entries are refused for provide, register and metadata updates. Only
                    // the status and submit association modes may send a set without entries.
                    if (XDSDocSet.DocumentEntries.Count == 0 && !MetadataUpdate)
                        throw new X1V1GatewayException(FunctName + ": nessun DocumentEntry configurato. Operazione annullata");

                    if (XDSDocSet.DocumentEntries.Count == 0 && MetadataUpdate && UpdateOperation == MetadataUpdateOperation.MetadataUpdate)
                        throw new X1V1GatewayException(FunctName + ": nessun DocumentEntry configurato. Operazione annullata");

                    if (XDSDocSet.DocumentEntries.Count > 2)
                        throw new X1V1GatewayException(FunctName + ": superato massimo numero di DocumentEntry consentite (2). Operazione annullata");

                    if (String.IsNullOrEmpty(XDSDocSet.SourceId))
                    {
                        XDSDocSet.SourceId = "2.16.840.1.113883.2.9.2.4.5.1.0.0.0";
                        LogMessage("XDSDocumentSet.SourceId non valorizzato, inserito default: " + XDSDocSet.SourceId, LoggingLevel.Warn);
                    }

                    // The two-argument check is called so the bytes requirement follows
                    // isxdsbPathAPI.
                    foreach (XDSbDocument XDSDocEntry in XDSDocSet.DocumentEntries)
                        this.XDSDocumentEntryCheckMetadata(XDSDocEntry, isxdsbPathAPI);

                    // With no entries, the patient slot stays empty until the status or submit
                    // association branch fills it from PatientIdentifier after the loop.
                    string slot_PatientIdentifier = string.Empty;
                    if (XDSDocSet.DocumentEntries.Count > 0)
                    {
                        slot_PatientIdentifier = GeneratePatientIdentifierString(XDSDocSet.DocumentEntries[0].patientId);

                        if (XDSDocSet.DocumentEntries.Count == 2)
                            if (String.Compare(slot_PatientIdentifier, GeneratePatientIdentifierString(XDSDocSet.DocumentEntries[1].patientId), true) != 0)
                                throw new X1V1GatewayException(FunctName + ": incoerenza idPaziente tra XDSDocumentEntry 1 e XDSDocumentEntry 2. Operazione annullata");
                    }

                    string templateXDSDocumentEntry = X1V1SoapResourceManager.Get("XDSDocumentEntryTemplate");
                    // Used only for the MetadataUpdate operation, whose entry block must carry the
                    // logical id.
                    string templateXDSDocumentEntryWithLId = X1V1SoapResourceManager.Get("XDSDocumentEntryTemplateWithLId");
                    string templateExternalIdentifier = X1V1SoapResourceManager.Get("XDSExternalIdentifierTemplate");
                    string templateClassification = X1V1SoapResourceManager.Get("XDSClassificationTemplate");

                    string additionalSlots = string.Empty;
                    string xdsDocumentsBlock = string.Empty;
                    string associationsBlock = string.Empty;

                    foreach (XDSbDocument XDSDocEntry in XDSDocSet.DocumentEntries)
                    {

                        string XDSDocEntryBlock = templateXDSDocumentEntry;
                        // LId is substituted first, then the same placeholders as in the standard
                        // template are filled.
                        if (MetadataUpdate && UpdateOperation == MetadataUpdateOperation.MetadataUpdate)
                        {
                            XDSDocEntryBlock = templateXDSDocumentEntryWithLId;
                            XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_EXTRINSICOBJECT_LID", LId, "LId");
                        }
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_PATIENTIDENTIFIER", slot_PatientIdentifier, "patientId");

                        // Validation has already filled an empty sourcePatientId from patientId,
                        // so this is normally a full CX string.
                        string slot_sourcePatientId = string.IsNullOrEmpty(XDSDocEntry.sourcePatientId.ID) ? string.Empty : GeneratePatientIdentifierString(XDSDocEntry.sourcePatientId);
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_SOURCEPATIENTIDENTIFIER", slot_sourcePatientId, "sourcePatientId");

                        slot_sourcePatientId = GeneratePatientInfoString(XDSDocEntry.sourcePatientId, XDSDocEntry.sourcePatientInfo);
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_SOURCEPATIENTINFO", slot_sourcePatientId, "sourcePatientInfo");

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_CREATIONTIME", XDSDocEntry.creationTime.ToString(SIMPLEDATEFORMATTEMPLATE), "creationTime");
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_MIMETYPE", XDSDocEntry.mimeType, "mimeType");
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_LANGUAGECODE", XDSDocEntry.Metadata.languageCode, "languageCode");

                        string nameAndDescriptionBlock = string.Empty;
                        if (!string.IsNullOrEmpty(XDSDocEntry.Metadata.Name))
                            nameAndDescriptionBlock += string.Format("\t\t\t<Name>\t\t\t\t<LocalizedString value=\"{0}\" />\t\t\t</Name>", SecurityElement.Escape(XDSDocEntry.Metadata.Name));

                        if (!string.IsNullOrEmpty(XDSDocEntry.Metadata.Description))
                            nameAndDescriptionBlock += string.Format("\t\t\t<Description>\t\t\t\t<LocalizedString value=\"{0}\" />\t\t\t</Description>", SecurityElement.Escape(XDSDocEntry.Metadata.Description));

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_NAME_DESCRIPTION_BLOCK", nameAndDescriptionBlock, "NameAndDescription");

                        string docEntryAuthors = GenerateAuthorClassificationNode(XDSDocEntry.Metadata.Authors, true);
                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_DOCUMENTENTRY_AUTHORS_BLOCK", docEntryAuthors, "DocEntryAuthors");

                        string docEntryClassification = string.Empty;
                        // Classifications and external identifiers below are built the same way as
                        // in ProvideOrRegisterDocumentSet, so schemes and ids follow the same
                        // rules.
                        foreach (KeyValuePair<string, AffinityDomainMetadataValue> ADM in XDSDocEntry.Metadata.AffinityDomainMetadata)
                        {
                            string loopString = templateClassification;
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATIONSCHEME", ADM.Value.ClassificationScheme, ADM.Key + "_ClassificationScheme", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_VALUE", ADM.Value.Value, ADM.Key + "_Value", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_CODINGSCHEME", ADM.Value.codingScheme, ADM.Key + "_CodingScheme", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_DISPLAYNAME", ADM.Value.DisplayName, ADM.Key + "_DisplayName", false);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            docEntryClassification += loopString;
                        }

                        foreach (EventCodeValue ECV in XDSDocEntry.Metadata.EventCodeList)
                        {
                            string loopString = templateClassification;
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATIONSCHEME", EventCodeListClassificationScheme, EventCodeListClassificationScheme + "_ClassificationScheme", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_VALUE", ECV.Value, EventCodeListClassificationScheme + "_Value", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_CODINGSCHEME", ECV.codingScheme, EventCodeListClassificationScheme + "_CodingScheme", false);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_CLASSIFICATION_DISPLAYNAME", ECV.DisplayName, EventCodeListClassificationScheme + "_DisplayName", false);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            docEntryClassification += loopString;
                        }

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_DOCUMENTENTRY_CLASSIFICATIONS_BLOCK", docEntryClassification, "Classifications");

                        string docEntryExternalId = string.Empty;
                        if (!string.IsNullOrEmpty(XDSDocEntry.Nosologico))
                        {
                            string loopString = templateExternalIdentifier;
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_IDENTIFICATIONSCHEME", "urn:uuid:52a28615-ed55-4fd9-a3a7-fccffc8d4fd3", RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_LOCALIZEDSTRINGVALUE", "XDSDocumentEntry.nosologico", RegexOptions.IgnoreCase);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_VALUE", XDSDocEntry.Nosologico, "Nosologico");
                            docEntryExternalId += loopString;
                        }

                        if (!string.IsNullOrEmpty(XDSDocEntry.IdProntoSoccorso))
                        {
                            string loopString = templateExternalIdentifier;
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_IDENTIFICATIONSCHEME", "urn:uuid:04600241-d830-423c-9c4f-9be4e7a33aa1", RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_LOCALIZEDSTRINGVALUE", "XDSDocumentEntry.idProntoSoccorso", RegexOptions.IgnoreCase);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_VALUE", XDSDocEntry.IdProntoSoccorso, "idProntoSoccorso");
                            docEntryExternalId += loopString;
                        }

                        if (!string.IsNullOrEmpty(XDSDocEntry.IdentificativoOrdine))
                        {
                            string loopString = templateExternalIdentifier;
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_IDENTIFICATIONSCHEME", "urn:uuid:6ea70be1-b85e-45f8-91e8-741cc296ec12", RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_LOCALIZEDSTRINGVALUE", "XDSDocumentEntry.identificativoOrdine", RegexOptions.IgnoreCase);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_VALUE", XDSDocEntry.IdentificativoOrdine, "IdentificativoOrdine");
                            docEntryExternalId += loopString;
                        }

                        foreach (KeyValuePair<string, ExternalIdentifier> EI in XDSDocEntry.AdditionalExternalIdentifiers)
                        {
                            string loopString = templateExternalIdentifier;
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_IDENTIFICATIONSCHEME", EI.Value.IdentificationScheme, EI.Key + "_IdentificationScheme");
                            loopString = Regex.Replace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_ID", GetNewClassificationId(), RegexOptions.IgnoreCase);
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_LOCALIZEDSTRINGVALUE", EI.Key, EI.Key + "_LocalizedString");
                            loopString = RegexReplace(loopString, "PLACEHOLDER_EXTERNALIDENTIFIER_VALUE", EI.Value.Value, EI.Key + "_Value");
                            docEntryExternalId += loopString;
                        }

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_DOCUMENTENTRY_ADDITIONALEXTERNALIDENTIFIERS_BLOCK", docEntryExternalId, "AdditionalExternalIdentifiers");

                        string docuniqueid;

                        if (String.IsNullOrEmpty(XDSDocEntry.DocumentUniqueId))
                        {
                            // An update must name the existing document, so a missing
                            // DocumentUniqueId is an error here instead of being generated.
                            if (MetadataUpdate)
                            {
                                throw new X1V1GatewayException(FunctName + ": DocumentUniqueId non configurato! IMPOSSIBILE PROCEDERE");
                            }
                            string prefix = string.Format("{0:000}", new Random(Guid.NewGuid().GetHashCode()).Next(999));
                            docuniqueid = prefix + DateTime.Now.ToString(SIMPLEDATEFORMATTEMPLATE);
                            XDSDocEntry.DocumentUniqueId = "2.16.840.1.113883.2.9.2.0.0.0^" + docuniqueid;
                        }

                        // A missing ExtrinsicObjectId is still generated for updates, as
                        // "urn:uuid:" plus a new GUID, and stored in the entry.
                        if (String.IsNullOrEmpty(XDSDocEntry.ExtrinsicObjectId))
                            XDSDocEntry.ExtrinsicObjectId = "urn:uuid:" + Guid.NewGuid().ToString();

                        string extObjId = XDSDocEntry.ExtrinsicObjectId;

                        if (XDSDocEntry.serviceStartTime > DateTime.MinValue)
                            additionalSlots += GenerateSlot("serviceStartTime", XDSDocEntry.serviceStartTime.Value.ToString(SIMPLEDATEFORMATTEMPLATE));

                        if (XDSDocEntry.serviceStopTime > DateTime.MinValue)
                            additionalSlots += GenerateSlot("serviceStopTime", XDSDocEntry.serviceStopTime.Value.ToString(SIMPLEDATEFORMATTEMPLATE));

                        // Provide numbers the attachment placeholders _01 and _02 in entry order,
                        // as the plain submission does.
                        if (Provide) //Provide
                        {
                            string ph_attachmentId = String.IsNullOrEmpty(attachmentSection) ? "PLACEHOLDER_ATTACHMENT_UUID_01" : "PLACEHOLDER_ATTACHMENT_UUID_02";

                            attachmentSection += GenerateDocumentAttachmentSection(extObjId, ph_attachmentId);
                        }
                        else
                        {
                            // Register hashes the bytes, which validation guarantees. An update
                            // uses the bytes when present; otherwise it sends the entry's stored
                            // Hash and Size properties.
                            if (!MetadataUpdate)
                            {
                                additionalSlots += GenerateSlot("repositoryUniqueId", RepositoryUniqueId);
                                additionalSlots += GenerateSlot("hash", GetHashCode(XDSDocEntry.FileByteStream));
                                additionalSlots += GenerateSlot("size", XDSDocEntry.FileByteStream.Length.ToString());

                            }
                            else
                            {
                                additionalSlots += GenerateSlot("repositoryUniqueId", RepositoryUniqueId);
                                if (XDSDocEntry.FileByteStream != null && XDSDocEntry.FileByteStream.Length > 0)
                                {
                                    additionalSlots += GenerateSlot("hash", GetHashCode(XDSDocEntry.FileByteStream));
                                    additionalSlots += GenerateSlot("size", XDSDocEntry.FileByteStream.Length.ToString());
                                }
                                else
                                {
                                    additionalSlots += GenerateSlot("hash", XDSDocEntry.Hash);
                                    additionalSlots += GenerateSlot("size", XDSDocEntry.Size.ToString());
                                }
                            }

                        }

                        // Entry-specific slots follow the generated ones; the accumulator is
                        // emptied right after use.
                        foreach (KeyValuePair<string, List<string>> KV in XDSDocEntry.AdditionalSlots)
                        {
                            additionalSlots += GenerateSlot(KV.Key, KV.Value);
                        }

                        XDSDocEntryBlock = RegexReplace(XDSDocEntryBlock, "PLACEHOLDER_ADDITIONALSLOTS_BLOCK", additionalSlots, "AdditionlSlots");
                        additionalSlots = string.Empty;

                        // Provide and register link each entry with a plain HasMember. A
                        // MetadataUpdate operation adds PreviousVersion and propagation. Status
                        // and submit association updates add no per-entry association.
                        if (!MetadataUpdate)
                        {
                            associationsBlock += GenerateReferenceAssociation(XDSbAssociationType.HasMember, "PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT", extObjId, false);

                        }
                        else if (UpdateOperation == MetadataUpdateOperation.MetadataUpdate)
                        {
                            // MetadataUpdate is passed true, which selects the variant with
                            // PreviousVersion and the optional AssociationPropagation slot.
                            associationsBlock += GenerateReferenceAssociation(XDSbAssociationType.HasMember, "PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT", extObjId, false, true, PreviousVersion, AssociationPropagation);
                        }


                        // A relation to ReferenceDocumentUUID is added per entry only when both a
                        // non-HasMember type and a reference are given; the update entry points
                        // pass HasMember.
                        if (AssociationType != XDSbAssociationType.HasMember && !string.IsNullOrEmpty(ReferenceDocumentUUID)) //reggo>RPLC-trasformo>APND
                            associationsBlock += GenerateReferenceAssociation(AssociationType, extObjId, ReferenceDocumentUUID, UseObsoleteRelationNamespace);

                        XDSDocEntryBlock = Regex.Replace(XDSDocEntryBlock, "PLACEHOLDER_EXTRINSICOBJECT_UUID", extObjId, RegexOptions.IgnoreCase);
                        XDSDocEntryBlock = Regex.Replace(XDSDocEntryBlock, "PLACEHOLDER_XDSDOCUMENTENTRY_UNIQUEID", XDSDocEntry.DocumentUniqueId, RegexOptions.IgnoreCase);

                        //finally replaces the available placeholder ID - non ho certezza che il numero massimo di placeholds sia 8
                        for (int i = 0; i < 8; i++)
                            XDSDocEntryBlock = Regex.Replace(XDSDocEntryBlock, string.Format("PLACEHOLDER_ID_{0:00}", i), GetNewClassificationId(), RegexOptions.IgnoreCase);

                        // As in the plain path, the ID placeholder loop above used eight counter
                        // values before the block was appended.
                        xdsDocumentsBlock += XDSDocEntryBlock;

                        if (Provide && XDSDocEntry.FileByteStream != null)
                            AttachmentStreamList.Add(XDSDocEntry.FileByteStream);



                    }//foreach

                    // Status and submit association are added once per message, after the entry
                    // loop, from the submission set placeholder. The patient id is replaced here,
                    // before the envelope's patient placeholder is filled below.
                    if (MetadataUpdate)
                    {
                        if (UpdateOperation == MetadataUpdateOperation.StatusUpdate)
                        {
                            associationsBlock += GenerateReferenceAssociation(XDSbAssociationType.UpdateAvailabilityStatus,
                        "PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT",
                        TargetObject,
                        false,
                        false,
                        0,
                        null,
                        OriginalStatus,
                        NewStatus
                        );
                            // The submission set patient comes from the caller's
                            // PatientIdentifier, so no entries are needed for this mode.
                            slot_PatientIdentifier = GeneratePatientIdentifierString(PatientIdentifier);
                        }
                        else if (UpdateOperation == MetadataUpdateOperation.SubmitAssociation)
                        {
                            // A null target is passed because the SubmitAssociation targets the
                            // reserved APND id generated inside GenerateReferenceAssociation.
                            associationsBlock += GenerateReferenceAssociation(XDSbAssociationType.SubmitAssociation,
                        "PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT",
                        null,
                        false,
                        false,
                        0,
                        null,
                        null,
                        null,
                        SubmitAssAPNDSourceObj,
                        SubmitAssAPNDTargetObj
                        );
                            slot_PatientIdentifier = GeneratePatientIdentifierString(PatientIdentifier);
                        }
                    }

                    // This path always uses local time; there is no UTC option.
                    DateTime submissiontime = DateTime.Now;

                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMISSIONTIME", submissiontime.ToString(SIMPLEDATEFORMATTEMPLATE), RegexOptions.IgnoreCase);
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_AD_CONTENTTYPECODE_VALUE", XDSDocSet.ContentTypeCode.Value, "ContentTypeCode", false);
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_AD_CONTENTTYPECODE_DISPLAYNAME", XDSDocSet.ContentTypeCode.DisplayName, "ContentTypeCode", false);
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_AD_CONTENTTYPECODE_CODINGSCHEME", XDSDocSet.ContentTypeCode.codingScheme, "ContentTypeCode", false);
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_PATIENTIDENTIFIER", slot_PatientIdentifier, "SubmissionSet_patientId");

                    // The author merge is skipped for status and submit association updates, so a
                    // set with no entries never reads DocumentEntries[0]. Other modes with
                    // UseDocEntryAuthorFlag need at least one entry.
                    if (XDSDocSet.UseDocEntryAuthorFlag &&
                        UpdateOperation != MetadataUpdateOperation.StatusUpdate &&
                        UpdateOperation != MetadataUpdateOperation.SubmitAssociation)
                    {
                        List<XDSbAuthor> docEntryAuthors = new List<XDSbAuthor>();
                        foreach (XDSbAuthor Auth in XDSDocSet.DocumentEntries[0].Metadata.Authors)
                            docEntryAuthors.Add(Auth);

                        if (XDSDocSet.DocumentEntries.Count > 1) //gestione iniziale di due document entries
                        {
                            foreach (XDSbAuthor Auth in XDSDocSet.DocumentEntries[1].Metadata.Authors)
                            {
                                bool trovato = false;
                                foreach (XDSbAuthor currentAuth in XDSDocSet.DocumentEntries[0].Metadata.Authors)
                                    if (currentAuth == Auth) { trovato = true; break; }

                                if (!trovato)
                                    docEntryAuthors.Add(Auth);
                            }
                        }

                        currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_AUTHORS_BLOCK", GenerateAuthorClassificationNode(docEntryAuthors, false), "SubmissionSetAuthors");
                    }
                    else
                    {
                        currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_AUTHORS_BLOCK", GenerateAuthorClassificationNode(XDSDocSet.Authors, false), "SubmissionSetAuthors");
                    }

                    // Just after this, an empty SubmissionUniqueId is set in the caller's set: the
                    // fixed root, "^", three random digits and local time.
                    currentEnvelope = RegexReplace(currentEnvelope, "PLACEHOLDER_MULTIPLE_EXTRINSICOBJECTS_BLOCK", xdsDocumentsBlock, "XDSbDocumentEntries");

                    //se uniqueid del set non configurato inserisco un autogenerato
                    if (String.IsNullOrEmpty(XDSDocSet.SubmissionUniqueId))
                        XDSDocSet.SubmissionUniqueId = "2.16.840.1.113883.2.9.2.4.2.1.0.0^" + string.Format("{0:000}", new Random().Next(999)) + DateTime.Now.ToString(SIMPLEDATEFORMATTEMPLATE);

                    string registryPackageId = string.Empty;
                    if (string.IsNullOrEmpty(XDSDocSet.RegistryPackageId))
                        registryPackageId = "X1V1GWSubSet_" + Guid.NewGuid().ToString();
                    else
                        registryPackageId = XDSDocSet.RegistryPackageId;

                    // Associations, including the status or submit ones, go in before
                    // PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT is replaced, so their sources get
                    // the package id.
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ASSOCIATIONS_BLOCK", associationsBlock, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_REGISTRYOBJECT", registryPackageId, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_UNIQUEID", XDSDocSet.SubmissionUniqueId, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMISSIONSET_SOURCEID", XDSDocSet.SourceId, RegexOptions.IgnoreCase);

                }
                else //CUSTOM SUBMIT OBJECTS REQUEST
                {
                    // Custom mode behaves as in ProvideOrRegisterDocumentSet: one Document element
                    // for ExtrinsicObjectId with placeholder _01.
                    if (string.IsNullOrEmpty(ExtrinsicObjectId))
                        throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, FunctName + ": ExtrinsicObjectId non configurato, impossibilecompletare il messaggio");

                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_SUBMITOBJECTREQUEST_SECTION", CustomSubmitObjectsRequest, RegexOptions.IgnoreCase);
                    attachmentSection = GenerateDocumentAttachmentSection(ExtrinsicObjectId, "PLACEHOLDER_ATTACHMENT_UUID_01");

                    if (DocumentStream != null)
                        AttachmentStreamList.Add(DocumentStream);
                }


                if (Provide)
                {
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ISPROVIDE_OPENTAG", "    <ihe:ProvideAndRegisterDocumentSetRequest xmlns:ihe=\"urn:ihe:iti:xds-b:2007\">", RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ISPROVIDE_CLOSETAG", "    </ihe:ProvideAndRegisterDocumentSetRequest>", RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_CURRENT_ACTION", "urn:ihe:iti:2007:ProvideAndRegisterDocumentSet-b", RegexOptions.IgnoreCase);
                }
                else
                {
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ISPROVIDE_OPENTAG", string.Empty, RegexOptions.IgnoreCase);
                    currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_ISPROVIDE_CLOSETAG", string.Empty, RegexOptions.IgnoreCase);
                    // Updates use the 2010 UpdateDocumentSet action. Plain register keeps the
                    // RegisterDocumentSet-b action. Both drop the provide wrapper.
                    if (MetadataUpdate)
                    {
                        currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_CURRENT_ACTION", "urn:ihe:iti:2010:UpdateDocumentSet", RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_CURRENT_ACTION", "urn:ihe:iti:2007:RegisterDocumentSet-b", RegexOptions.IgnoreCase);
                    }
                }

                currentEnvelope = Regex.Replace(currentEnvelope, "PLACEHOLDER_DOCUMENTATTACHMENTS_SECTION", attachmentSection, RegexOptions.IgnoreCase);

                // The transport action passed here matches the one written into the envelope. Only
                // provide sends attachments.
                if (Provide)
                    ResponseMessage = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2007:ProvideAndRegisterDocumentSet-b", this.WebServiceEndpoint, AttachmentStreamList);
                else {
                    if (MetadataUpdate)
                    {
                        ResponseMessage = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2010:UpdateDocumentSet", this.WebServiceEndpoint, null);
                    }
                    else {
                        ResponseMessage = SendSoapMessage(currentEnvelope, "urn:ihe:iti:2007:RegisterDocumentSet-b", this.WebServiceEndpoint, null);
                    }
                }
                try
                {

                    XmlDocument respXMLDoc = new XmlDocument();

                    if (String.IsNullOrEmpty(ResponseMessage))
                        throw new X1V1GatewayException(FunctName + ": stringa di risposta nulla!");

                    respXMLDoc.LoadXml(ResponseMessage);

                    // The reply is checked the same way for all modes, through its
                    // RegistryResponse status.
                    XmlNode respNode = respXMLDoc.DocumentElement.SelectSingleNode("//*[local-name()='RegistryResponse']");

                    // CustomResponseHandling is false for every update entry point, so an update
                    // failure status always throws.
                    if (!CheckRegistryResponseErrors(respNode, FunctName, CustomResponseHandling))
                        throw new X1V1GatewayException(FunctName + ": ricevuta risposta non corretta: " + respXMLDoc.InnerXml);

                }
                catch (X1V1GatewayException x1Ex)
                {
                    throw x1Ex;
                }
                catch (Exception exc)
                {

                    this.LogException(exc);

                    throw new X1V1GatewayException(FunctName + "(parse response)", exc);
                }

            }
            catch (X1V1GatewayException ex)
            {
                // Gateway exceptions, including those from the parse block, are logged once more
                // here and rethrown.
                this.LogException(ex);
                throw ex;
            }
            catch (Exception exc)
            {

                this.LogException(exc);

                // Other failures are logged and wrapped under the mode-specific FunctName.
                throw new X1V1GatewayException(FunctName, exc);
            }

        }


        /// <summary>
        /// Shared by the writers that emit event codes and by ExtractDocumentMetadata, which sorts
        /// classifications with this scheme into EventCodeList, so both directions use the same
        /// value.
        /// </summary>
        internal static string EventCodeListClassificationScheme = "urn:uuid:2c6b8cb7-8b2a-4051-b291-b1ae6a575ef4";

        #endregion
        #endregion
    }
}
