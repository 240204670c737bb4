/*
 * Reads integer timeout settings from the registry or from a region-keyed property store, and both
 * lookups return 0 when nothing usable is found. It also turns an ebXML registry submission and
 * its attachment text into an XDSbDocumentSet that holds one XDSbDocument. The conversion loads
 * the submission XML once and reads each metadata field with an XPath rooted at the document
 * element's rim:RegistryObjectList. Submission-level fields come from rim:RegistryPackage and
 * document-level fields come from rim:ExtrinsicObject. Composite values are cut apart on '|' and
 * '^', the attachment is encoded by checking whether it starts with "%PDF", and any exception is
 * logged and rethrown.
 */
using log4net;
using System;
using System.Text;

namespace X1V1
{
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Xml;
    using Eu.Teltaza.X1V1Gateway;
    using DAO.Millewin;
    using Utility;

    /// <summary>
    /// Holds no state of its own apart from the shared logger, so every call works only on its
    /// arguments and on external lookups.
    /// </summary>
    public static class GatewayUtils
    {
        /// <summary>
        /// Used for the property-store failure message and the attachment size; the other messages
        /// go through Utility.Tools.MsgDbg instead.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(GatewayUtils));
        /// <summary>
        /// Lettura chiavi da registro
        /// </summary>
        /// <param name="regKey">Nome chiave</param>
        /// <returns>Valore trovato impostato</returns>
        public static int GetTimeoutFromRegistry(string regKey)
        {
            // TryParse leaves 0 when the value is missing or not numeric, so 0 means unset: "45"
            // gives 45, while "abc" or an empty value gives 0.
            int valRegistry = 0;
            int.TryParse(Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Utility.Tools.RegistryMwGateKey(), regKey), out valRegistry);
            // Only positive values are logged; a negative text such as "-5" is still returned as
            // -5 but produces no log line.
            if (valRegistry > 0)
            {
                Utility.Tools.MsgDbg(regKey + " = " + valRegistry + " (da registro)");
            }
            return valRegistry;
        }

        /// <summary>
        /// Returns 0 when the lookup or the cast fails, the same unset value GetTimeoutFromRegistry
        /// uses; the log line names only the key and not the exception or the region.
        /// </summary>
        public static int GetTimeoutFromPropertyManager(string regKey, string region)
        {
            int valRegionProperties = 0;
            try
            {
                // The cast through object unboxes, so it succeeds only when the stored resource is
                // a boxed int; a stored string such as "30" throws InvalidCastException and the
                // method returns 0.
                valRegionProperties = (int)(object)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKey, region);
            }
            catch (Exception){
                logger.Error(string.Format("Failed to read properties {0}", regKey));
            }

            return valRegionProperties;
        }


        /// <summary>
        /// Metodo per serializzazione documento all'XDSb documentSet 
        /// </summary>
        public static XDSbDocumentSet GetXDSbDocumentSet(string documento, string allegato)
        {
            // These scheme constants are matched literally against the identificationScheme or
            // classificationScheme attributes in the XPath filters below, so changing one changes
            // which node is read.
            string stringSourceId = "urn:uuid:554ac39e-e3fe-47fe-b233-965d2a147832";
            string stringSubmissionUniqueId = "urn:uuid:96fdda7c-d067-4183-912e-bf5ee74998a8";
            string stringPatientId = "urn:uuid:6b5aea1a-874d-4603-a4bc-96a0a7b38446";
            string stringContentTypeCode = "urn:uuid:aa543740-bdda-424e-8c96-df4873be8500";
            string stringAuthors = "urn:uuid:a7058bb9-b4e4-4307-ba5b-e3f0ab85e12d";
            string stringDocumentTypeCode = "urn:uuid:f0306f51-975f-434e-a61c-c59651d33983";
            string stringClassCode = "urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a";
            string stringConfidentialityCode = "urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f";
            string stringFormatCode = "urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d";
            string stringHealthcareFacilityTypeCode = "urn:uuid:f33fb8ac-18af-42cc-ae0e-ed0b0bdb91e1";
            string stringPracticeSettingCode = "urn:uuid:cccf5598-8b07-4b77-a05e-ae952c785ead";
            string stringStatoRicettaSogeiCode = "urn:uuid:8caa0d47-e7b0-41c2-b49a-1e273d48966f";

            // Assigned only inside the try; because the catch always rethrows, a caller gets
            // either a filled set or an exception, never null.
            XDSbDocumentSet documentSetRequest = null;
            System.Text.Encoding encodingdocument;

            try
            {
                documentSetRequest = new XDSbDocumentSet();
                XmlDocument objXMLDocument = new XmlDocument();
                // With no resolver, external resources that the document references, such as a
                // DTD, are not fetched during loading; malformed XML makes LoadXml throw, and the
                // catch rethrows that exception.
                objXMLDocument.XmlResolver = null;
                objXMLDocument.LoadXml(documento);
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(objXMLDocument.NameTable);
                // Every XPath below uses only the lcm and rim prefixes, so both must be registered
                // here for the expressions to evaluate.
                nsmgr.AddNamespace("lcm", "urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0");
                nsmgr.AddNamespace("rim", "urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0");

                // DocumentElement.Name keeps the document's own prefix, so a root named
                // "lcm:SubmitObjectsRequest" gives
                // "lcm:SubmitObjectsRequest/rim:RegistryObjectList", and that prefix has to be one
                // registered in nsmgr.
                string espressioneXPath_submissionSet = objXMLDocument.DocumentElement.Name + @"/rim:RegistryObjectList";
                //sourcesID
                documentSetRequest.SourceId = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:ExternalIdentifier[@identificationScheme=""" + stringSourceId + @"""]/@value");
                //uniqueId
                documentSetRequest.SubmissionUniqueId = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:ExternalIdentifier[@identificationScheme=""" + stringSubmissionUniqueId + @"""]/@value");
                //contentTypeCode
                documentSetRequest.ContentTypeCode.Value = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:Classification[@classificationScheme=""" + stringContentTypeCode + @"""]/@nodeRepresentation");
                // Each coded value takes three reads of the same Classification: the
                // nodeRepresentation attribute becomes Value, the localized name becomes
                // DisplayName, and the slot value becomes codingScheme.
                documentSetRequest.ContentTypeCode.DisplayName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:Classification[@classificationScheme=""" + stringContentTypeCode + @"""]/rim:Name/rim:LocalizedString/@value");
                documentSetRequest.ContentTypeCode.codingScheme = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:Classification[@classificationScheme=""" + stringContentTypeCode + @"""]/rim:Slot/rim:ValueList/rim:Value");

                XDSbDocument documentRequest = new XDSbDocument();
                //title
                documentRequest.DocumentName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:Name/rim:LocalizedString/@value");
                //comments
                documentRequest.DocumentDescription = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:Description/rim:LocalizedString/@value");
                //creationTime
                documentRequest.creationTime = DateTime.Now;

                //authors
                string authorPersonContentValue = Tools.GetValue(
                    objXMLDocument,
                    nsmgr,
                    espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:Classification[@classificationScheme=""" + stringAuthors + @"""]/rim:Slot/rim:ValueList/rim:Value");

                // The author XPath has no slot-name filter, so it matches a Value in any slot of
                // the author Classification; an author is added only when that read is non-empty.
                if (!string.IsNullOrEmpty(authorPersonContentValue))
                {
                    // Needs at least nine '^' components. For example "ID^FAM^GIV^^^^^^&1.2.3&ISO"
                    // gives Id "ID", FamilyName "FAM", GivenName "GIV" and DomainId "1.2.3". With
                    // fewer components the indexing throws, which ends the whole conversion.
                    var splitted = authorPersonContentValue.Split('^');
                    XDSbAuthor author = new XDSbAuthor();
                    author.Id = splitted[0];
                    author.FamilyName = splitted[1];
                    author.GivenName = splitted[2];
                    author.DomainId = splitted[8];
                    // "&ISO" is removed before any single '&'; with the order reversed,
                    // "&1.2.3&ISO" would end up as "1.2.3ISO" instead of "1.2.3".
                    author.DomainId = author.DomainId.Replace("&ISO", string.Empty).Replace("&", string.Empty);

                    string authorContentValue = Tools.GetValue(
                        objXMLDocument,
                        nsmgr,
                        espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:Classification[@classificationScheme=""" + stringAuthors + @"""]/rim:Slot[@name=""authorInstitution""]/rim:ValueList/rim:Value");
                    // The institution is HTML-encoded before it is stored, so characters such as
                    // '&' and '<' are kept as entities; at most one institution is added.
                    if (!string.IsNullOrEmpty(authorContentValue))
                    {
                        authorContentValue = HttpUtility.HtmlEncode(authorContentValue);
                        author.authorInstitution.Add(authorContentValue);
                    }

                    // Each document gets at most one author from this code, added only after its
                    // institution has been attached.
                    documentRequest.Authors.Add(author);
                }

                //uniqueID
                documentRequest.DocumentUniqueId = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:ExternalIdentifier[rim:Name/rim:LocalizedString/@value=""XDSDocumentEntry.uniqueId""]/@value");
                // The patient id is read from the submission package (RegistryPackage), not from
                // the document entry.
                string stringValuepatientId = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:RegistryPackage/rim:ExternalIdentifier[@identificationScheme=""" + stringPatientId + @"""]/@value");
                if (!string.IsNullOrEmpty(stringValuepatientId))
                {
                    // Needs at least four '^' components. For example "PID123^^^&1.2.3&ISO" gives
                    // id "PID123" and domain "1.2.3", and that one pair fills both patientId and
                    // sourcePatientId.
                    string[] splittedWithXMLNodes = stringValuepatientId.Split('^');
                    string idRxPatient = splittedWithXMLNodes[0];
                    string authorityDomainIdRNode = splittedWithXMLNodes[3];
                    idRxPatient = idRxPatient.Replace("&ISO", string.Empty).Replace("&", string.Empty);
                    authorityDomainIdRNode = authorityDomainIdRNode.Replace("&ISO", string.Empty).Replace("&", string.Empty);

                    documentRequest.patientId.setId(idRxPatient);
                    documentRequest.patientId.AuthorityDomainId = authorityDomainIdRNode;

                    documentRequest.sourcePatientId.setId(idRxPatient);
                    documentRequest.sourcePatientId.AuthorityDomainId = authorityDomainIdRNode;
                }

                // allegato must not be null. The test is case-sensitive and checks only the very
                // start of the text, so leading whitespace before "%PDF" sends a PDF down the CDA
                // branch.
                if (allegato.StartsWith("%PDF"))
                {
                    // Windows-1252 writes each character it covers as a single byte, so PDF
                    // content carried in a string becomes one byte per character; all other
                    // content is encoded as UTF-8 and labelled as CDA XML.
                    encodingdocument = System.Text.Encoding.GetEncoding("Windows-1252");
                    documentRequest.mimeType = "application/pdf";
                }
                else
                {
                    encodingdocument = System.Text.Encoding.UTF8;
                    documentRequest.mimeType = "text/x-cda-r2+xml";
                }

                //senderDeviceVersion
                string senderDeviceVersionValuePatientId = Tools.GetValue(
                    objXMLDocument,
                    nsmgr,
                    espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Slot[@name=""senderDeviceVersion""]/rim:ValueList/rim:Value");
                if (!string.IsNullOrEmpty(senderDeviceVersionValuePatientId))
                {
                    // The slot is added only when present, so AdditionalSlots stays without a
                    // senderDeviceVersion key when the submission has none.
                    documentRequest.AdditionalSlots.Add("senderDeviceVersion", senderDeviceVersionValuePatientId);
                }

                //sourcePatientInfo - nome
                string sourcePatientInfoNameValuePatientId = Tools.GetValue(
                    objXMLDocument,
                    nsmgr,
                    espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Slot[@name=""sourcePatientInfo""]/rim:ValueList/rim:Value[2]");

                // Value[2] is 1-based in XPath, so this is the second Value of the
                // sourcePatientInfo slot. The text after the first '|' is split on '^':
                // "X|FAMILY^GIVEN" gives FAMILY and GIVEN. A value with no '|' or no '^' makes the
                // indexing throw.
                if (!string.IsNullOrEmpty(sourcePatientInfoNameValuePatientId))
                {
                    string[] Node5 = sourcePatientInfoNameValuePatientId.Split('|')[1].Split('^');
                    string sourcePatientInfoNameValuePatientIdFamilyName = Node5[0];
                    string sourcePatientInfoNameValuePatientIdGivenName = Node5[1];
                    documentRequest.sourcePatientInfo.FamilyName = sourcePatientInfoNameValuePatientIdFamilyName;
                    documentRequest.sourcePatientInfo.GivenName = sourcePatientInfoNameValuePatientIdGivenName;
                }

                //sourcePatientInfo - birthdate
                string sourcePatientInfoBirthDateValuePatientId = Tools.GetValue(
                    objXMLDocument,
                    nsmgr,
                    espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Slot[@name=""sourcePatientInfo""]/rim:ValueList/rim:Value[3]");

                if (!string.IsNullOrEmpty(sourcePatientInfoBirthDateValuePatientId))
                {
                    // Keeps the first '^' component after the first '|': "X|19800102^x" yields
                    // "19800102".
                    string sourcePatientInfoBirthDateValuePatientIdsplitted = sourcePatientInfoBirthDateValuePatientId.Split('|')[1].Split('^')[0];
                    // An invalid or differently formatted date leaves BirthDate unchanged instead
                    // of failing, and the invariant culture keeps the machine locale from
                    // affecting the parse.
                    if (Tools.IsDate(sourcePatientInfoBirthDateValuePatientIdsplitted, "yyyyMMdd"))
                    {
                        documentRequest.sourcePatientInfo.BirthDate = DateTime.ParseExact(sourcePatientInfoBirthDateValuePatientIdsplitted, "yyyyMMdd", CultureInfo.InvariantCulture);
                    }
                }

                //sourcePatientInfo - gender
                string sourcePatientInfoGenderValuePatientId = Tools.GetValue(
                    objXMLDocument,
                    nsmgr,
                    espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Slot[@name=""sourcePatientInfo""]/rim:ValueList/rim:Value[4]");

                if (!string.IsNullOrEmpty(sourcePatientInfoGenderValuePatientId))
                {
                    // Only the first '^' component after the '|' is kept: "X|F^extra" stores "F".
                    string sourcePatientInfoGenderValuePatientIdsplitted = sourcePatientInfoGenderValuePatientId.Split('|')[1].Split('^')[0];
                    documentRequest.sourcePatientInfo.Gender = sourcePatientInfoGenderValuePatientIdsplitted;
                }

                //sourcePatientInfo - address
                string sourcePatientInfoAddressValuePatientId = Tools.GetValue(
                    objXMLDocument,
                    nsmgr,
                    espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Slot[@name=""sourcePatientInfo""]/rim:ValueList/rim:Value[5]");

                // The address needs at least five '^' components. It takes 0 street, 2 city, 3
                // state and 4 postal code, and skips component 1 and any later ones.
                if (!string.IsNullOrEmpty(sourcePatientInfoAddressValuePatientId))
                {
                    // For example "X|STREET^^CITY^ST^12345" gives StreetAddress "STREET", City
                    // "CITY", State "ST" and PostalCode "12345".
                    string[] splittedXMLNODES1 = sourcePatientInfoAddressValuePatientId.Split('|')[1].Split('^');
                    string sourcePatientInfoSplittedAddressStreet = splittedXMLNODES1[0];
                    string sourcePatientInfoSplittedAddressCity = splittedXMLNODES1[2];
                    string sourcePatientInfoSplittedAddressPostalCode = splittedXMLNODES1[4];
                    string sourcePatientInfoSplittedAddressState = splittedXMLNODES1[3];
                    documentRequest.sourcePatientInfo.StreetAddress = sourcePatientInfoSplittedAddressStreet;
                    documentRequest.sourcePatientInfo.City = sourcePatientInfoSplittedAddressCity;
                    documentRequest.sourcePatientInfo.PostalCode = sourcePatientInfoSplittedAddressPostalCode;
                    documentRequest.sourcePatientInfo.State = sourcePatientInfoSplittedAddressState;
                }

                //typeCode
                documentRequest.AffinityDomainMetadata["typeCode"].Value = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringDocumentTypeCode + @"""]/@nodeRepresentation");
                documentRequest.AffinityDomainMetadata["typeCode"].DisplayName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringDocumentTypeCode + @"""]/rim:Name/rim:LocalizedString/@value");
                documentRequest.AffinityDomainMetadata["typeCode"].codingScheme = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringDocumentTypeCode + @"""]/rim:Slot/rim:ValueList/rim:Value");

                //classCode
                documentRequest.AffinityDomainMetadata["classCode"].Value = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringClassCode + @"""]/@nodeRepresentation");
                documentRequest.AffinityDomainMetadata["classCode"].DisplayName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringClassCode + @"""]/rim:Name/rim:LocalizedString/@value");
                documentRequest.AffinityDomainMetadata["classCode"].codingScheme = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringClassCode + @"""]/rim:Slot/rim:ValueList/rim:Value");

                //confidentialityCode
                documentRequest.AffinityDomainMetadata["confidentialityCode"].Value = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringConfidentialityCode + @"""]/@nodeRepresentation");
                documentRequest.AffinityDomainMetadata["confidentialityCode"].DisplayName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringConfidentialityCode + @"""]/rim:Name/rim:LocalizedString/@value");
                documentRequest.AffinityDomainMetadata["confidentialityCode"].codingScheme = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringConfidentialityCode + @"""]/rim:Slot/rim:ValueList/rim:Value");

                //formatCode
                documentRequest.AffinityDomainMetadata["formatCode"].Value = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringFormatCode + @"""]/@nodeRepresentation");
                documentRequest.AffinityDomainMetadata["formatCode"].DisplayName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringFormatCode + @"""]/rim:Name/rim:LocalizedString/@value");
                documentRequest.AffinityDomainMetadata["formatCode"].codingScheme = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringFormatCode + @"""]/rim:Slot/rim:ValueList/rim:Value");

                //healthCareFacilityTypeCode
                documentRequest.AffinityDomainMetadata["healthcareFacilityTypeCode"].Value = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringHealthcareFacilityTypeCode + @"""]/@nodeRepresentation");
                documentRequest.AffinityDomainMetadata["healthcareFacilityTypeCode"].DisplayName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringHealthcareFacilityTypeCode + @"""]/rim:Name/rim:LocalizedString/@value");
                documentRequest.AffinityDomainMetadata["healthcareFacilityTypeCode"].codingScheme = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringHealthcareFacilityTypeCode + @"""]/rim:Slot/rim:ValueList/rim:Value");

                //practiceSettingCode
                documentRequest.AffinityDomainMetadata["practiceSettingCode"].Value = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringPracticeSettingCode + @"""]/@nodeRepresentation");
                documentRequest.AffinityDomainMetadata["practiceSettingCode"].DisplayName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringPracticeSettingCode + @"""]/rim:Name/rim:LocalizedString/@value");
                documentRequest.AffinityDomainMetadata["practiceSettingCode"].codingScheme = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + stringPracticeSettingCode + @"""]/rim:Slot/rim:ValueList/rim:Value");

                //statoRicettaSogeiCode
                string REMAffinityDomainMetadataElement = string.Empty, REMCodingScheme = string.Empty, REMValue = string.Empty, REMDisplayName = string.Empty, REMcodingScheme = string.Empty;
                // statoRicettaSogeiCode works differently: it is added as a new entry only when
                // its nodeRepresentation is non-empty. Its scheme constant is passed as the first
                // constructor argument, next to the display name, the slot text and the value.
                REMAffinityDomainMetadataElement = "statoRicettaSogeiCode";
                REMCodingScheme = stringStatoRicettaSogeiCode;
                REMValue = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + REMCodingScheme + @"""]/@nodeRepresentation");
                REMDisplayName = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + REMCodingScheme + @"""]/rim:Name/rim:LocalizedString/@value");
                REMcodingScheme = Tools.GetValue(objXMLDocument, nsmgr, espressioneXPath_submissionSet + @"/rim:ExtrinsicObject/rim:Classification[@classificationScheme=""" + REMCodingScheme + @"""]/rim:Slot/rim:ValueList/rim:Value");

                if (!string.IsNullOrEmpty(REMValue))
                {
                    documentRequest.AffinityDomainMetadata.Add(REMAffinityDomainMetadataElement, new AffinityDomainMetadataValue(REMCodingScheme, REMDisplayName, REMcodingScheme, REMValue));
                }

                // The encoding chosen above decides the byte count: "è" is one byte in
                // Windows-1252 and two bytes in UTF-8.
                byte[] docBinaryAllegato = encodingdocument.GetBytes(allegato);

                Stream stream = (Stream)new MemoryStream(docBinaryAllegato);

                // The buffer is sized to the stream length and filled from position 0, so it holds
                // exactly the encoded attachment; its size in bytes is logged.
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);
                logger.Info("X1V1 GATEWAY - DIMENSIONI ALLEGATO (numero di byte): " + buffer.Length);
                documentRequest.FileByteStream = buffer;
                // Each set built here holds exactly one document entry, added only after every
                // field above was read without an exception.
                documentSetRequest.DocumentEntries.Add(documentRequest);
            }
            catch (Exception e)
            {
                // The message is logged at ERROR level and the exception is rethrown, so no partly
                // filled set ever reaches the caller.
                Utility.Tools.MsgDbg("eccezione: " + e.Message, Utility.Tools.ErrorLevelTypes.ERROR);
                throw e;
            }

            return documentSetRequest;
        }

    }
}
