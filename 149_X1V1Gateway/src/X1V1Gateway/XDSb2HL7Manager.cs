/*
 * Builds XML reply strings for X1V1 gateway requests against XDS.b registry, repository and
 * notification services. Each public method parses the incoming request XML in documento, calls an
 * X1V1GatewayUtils wrapper with the manager it receives, and fills a literal envelope template by
 * StringBuilder placeholder replacement, appending one template copy per returned item. Exceptions
 * raised while parsing or calling the services are caught and turned into an "Errore" comment plus
 * the exception message inside the returned string; in the DSUB method the final reparse of the
 * reply sits outside that catch. The methods share only the static logger and need no call order,
 * though the list query returns through its out parameter a token of the type the single-document
 * query takes.
 */
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.Utility;
using Eu.Teltaza.X1V1Gateway;
using LocalizationHelpers;
using log4net;
using Millewin.Managers;
using Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace X1V1Gateway
{
    ///----------------------------------------------------------------------------
    ///<summary>
    ///  Provides methods for X1V1 integration.
    ///</summary>
    ///----------------------------------------------------------------------------
    public class XDSb2HL7Manager
    {
        /// <summary>
        /// One log4net logger for the whole class; every public method writes its finished reply
        /// through it at Debug level, and the document query also logs lookups and errors.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(XDSb2HL7Manager));

        #region METODI INTEGRAZIONE X1V1

        /// <summary>
        /// Runs a document search for one patient and returns a query envelope followed by one
        /// Document element per metadata entry found. The request's soggetto-assistito,
        /// timestampsel, optional time window and code lists fill an XDSbStoredQueryFilter, which
        /// WRAP_FindDocuments sends with the project, region, call parameter and adHocQueryId; the
        /// token that call yields leaves through xdsReturnedToken.
        /// </summary>
        public static string doPatientDocumentListQuery(X1V1XDSbManager x1v1XDSbManager, string projectId, string regionCode, string parametroChiamataAsl, string documento, string adHocQueryId, out X1V1SecurityToken xdsReturnedToken)
        {
            // Assigned first so the out parameter has a value on every path; it stays null when
            // the request fails before the search is made.
            xdsReturnedToken = null;
            // Words starting with @genera are placeholders filled by the Replace calls below; the
            // patient slot placeholders receive values from the first document found, not from the
            // request filter.
            string soapXDS_patientDocumentListQuery = @"<?xml version=""1.0""?> 
<S:Envelope xmlns:S=""http://www.w3.org/2003/05/soap-envelope"" xmlns:wsa=""http://www.w3.org/2005/08/addressing"">
    <S:Header>
        <wsa:Action>urn:ihe:iti:2007:CrossGatewayQuery</wsa:Action>
            <wsa:MessageID>@generaUUIDMessageId</wsa:MessageID>
            <wsa:To>@generaTagTOMessageId</wsa:To>
    </S:Header>
    <S:Body>
        <query:AdhocQueryRequest xmlns:query=""urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0"" >
            <ResponseOption returnType=""LeafClass"" returnComposedObjects=""true""/>
                <AdhocQuery " + @"id=""" + @"@generaUUIDAdHocQueryId" + @""">
                    <Slot  name=""$XDSDocumentEntryStatus"">
                        <ValueList>
                            <Value>('urn:oasis:names:tc:ebxml-regrep:StatusType:Approved')</Value>
                        </ValueList>
                    </Slot>
                    <Slot name=""$XDSDocumentEntryPatientId"">
                        <ValueList>
                            <Value>'@generaSLOTpID^^^@generaSLOTmID'</Value>
                        </ValueList>
                    </Slot>
                    <Slot name=""$XDSDocumentEntryCreationTimeFrom"">
                        <ValueList>
                            <Value>@generaSLOTCreationTimeFrom</Value>
                        </ValueList>
                    </Slot>
                    <Slot name=""$XDSDocumentEntryCreationTimeTo"">
                        <ValueList>
                            <Value>@generaSLOTCreationTimeTo</Value>
                        </ValueList>
                    </Slot>
                    <Slot name=""$XDSDocumentEntryTypeCode"">
                        <ValueList>
                            <Value>('@generaSLOTTypeCode')</Value>
                        </ValueList>
                    </Slot>
                    <Slot name=""$XDSDocumentEntryClassCode"">
                        <ValueList>
                            <Value>('@generaSLOTClassCode')</Value>
                        </ValueList>
                    </Slot>
                </AdhocQuery>
        </query:AdhocQueryRequest>
  </S:Body>
</S:Envelope>";

            string soapResponseAsString = GatewayResourceHelper.GetLocalizedString(soapXDS_patientDocumentListQuery);
            // One copy of this element is appended per found document; href and uniqueId are
            // filled per copy, while the cda attribute stays a placeholder until the loop ends or
            // the error handler runs.
            string shadoc = @"<Document cda=""@generaCDA"" href=""@generaHREF"" uniqueId=""@generaUNIQUEID"" repositoryId=""@generaREPOSITORYID""/>";
            string documentTemplate = GatewayResourceHelper.GetLocalizedString(shadoc);
            // StringBuilder.Replace rewrites every occurrence in the whole builder, so each
            // placeholder is filled by the first Replace that finds it and then stays fixed; the
            // per-document loop depends on this.
            StringBuilder sbSoap = new StringBuilder(soapResponseAsString);
            // The message id is the local time in a fixed-width form: eight date digits, an
            // underscore, then hours, minutes, seconds and six fractional digits.
            sbSoap.Replace("@generaUUIDMessageId", DateTime.Now.ToString("yyyyMMdd_HHmmssffffff"));
            // The wsa:To header receives a fresh random GUID on every call.
            sbSoap.Replace("@generaTagTOMessageId", Guid.NewGuid().ToString());
            // The AdhocQuery id attribute is left empty; the adHocQueryId parameter goes to
            // WRAP_FindDocuments instead.
            sbSoap.Replace("@generaUUIDAdHocQueryId", "");

            try
            {
                // A malformed request makes LoadXml throw and the catch writes the parser message
                // into the reply; missing child elements below yield null through the ?. chain
                // instead of throwing.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(documento);

                // codice fiscale
                var xmlNode = xmlDoc.DocumentElement.SelectSingleNode("codfisc")?.InnerText?.Trim();
                // identificativo del paziente nell'ASL/AO
                string solastring = xmlDoc.DocumentElement.SelectSingleNode("soggetto-assistito")?.InnerText?.Trim();
                // data e ora della selezione mittente del paziente
                string dataselezione = xmlDoc.DocumentElement.SelectSingleNode("timestampsel")?.InnerText?.Trim();
                // data di inizio finestra temporale (facoltativo)
                string from = xmlDoc.DocumentElement.SelectSingleNode("from")?.InnerText?.Trim();
                // data di fine finestra temporale (facoltativo)
                string to = xmlDoc.DocumentElement.SelectSingleNode("to")?.InnerText?.Trim();
                // elenco type code (facoltativo)
                string typecodelist = xmlDoc.DocumentElement.SelectSingleNode("typecodelist")?.InnerText?.Trim();
                // elenco class code (facoltativo)
                string classcodelist = xmlDoc.DocumentElement.SelectSingleNode("classcodelist")?.InnerText?.Trim();

                // Approved is the only status requested; patient, lower time bound and code lists
                // are added only when present, while the upper time bound always gets a value.
                XDSbStoredQueryFilter xdsbStoredQueryFilter = new XDSbStoredQueryFilter();
                xdsbStoredQueryFilter.XDSDocumentEntryStatus = XDSbStatus.Approved;

                string patientId;
                string XDSDocumentEntryPatientIdIDAssigningAuthority;
                // timestampsel may carry "patientId^authority", for example "ABC123^1.2.3" gives
                // patient ABC123 with authority 1.2.3. Any other shape, an empty first part, or
                // the Galvevia region falls back to soggetto-assistito with the fixed authority
                // below. Without a timestampsel element the Split call throws and the catch writes
                // the error.
                string[] patId = dataselezione.Split('^');
                if (patId.Length == 2 && !String.IsNullOrEmpty(patId[0]) && regionCode != "REGIONE_GALVEVIA") // si e' passato patientid/authid
                {
                    patientId = patId[0];
                    XDSDocumentEntryPatientIdIDAssigningAuthority = patId[1];
                }
                else // si e' passato solo il patientid
                {
                    patientId = solastring;
                    XDSDocumentEntryPatientIdIDAssigningAuthority = "2.16.840.1.113883.2.9.4.3.3";
                }
                xdsbStoredQueryFilter.XDSDocumentEntryPatientId.ID = patientId;
                xdsbStoredQueryFilter.XDSDocumentEntryPatientId.AuthorityDomainId = XDSDocumentEntryPatientIdIDAssigningAuthority;

                // When present, from must match the format exactly, with six fractional second
                // digits and a time-zone designator, or ParseExact throws and the whole reply
                // becomes an error.
                if (!String.IsNullOrEmpty(from))
                {
                    xdsbStoredQueryFilter.XDSDocumentEntryCreationTimeFrom = DateTime.ParseExact(from, "yyyy-MM-ddTHH:mm:ss.ffffffK", CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrWhiteSpace(to))
                {
                    xdsbStoredQueryFilter.XDSDocumentEntryCreationTimeTo = DateTime.ParseExact(to, "yyyy-MM-ddTHH:mm:ss.ffffffK", CultureInfo.InvariantCulture);
                }
                else
                {
                    // With no upper bound the window ends one day after the current local time, so
                    // documents created today still fall inside it.
                    xdsbStoredQueryFilter.XDSDocumentEntryCreationTimeTo = DateTime.Now.AddDays(1);
                }
                if (!string.IsNullOrWhiteSpace(typecodelist))
                {
                    // Type codes are pipe-separated and each gets the suffix
                    // "^^2.16.840.1.113883.6.1", so "A|B" becomes "A^^2.16.840.1.113883.6.1" and
                    // "B^^2.16.840.1.113883.6.1"; an empty segment, as in "A||B", yields an entry
                    // holding only the suffix.
                    xdsbStoredQueryFilter.XDSDocumentEntryTypeCode = typecodelist.Split('|').Select(code => code + "^^2.16.840.1.113883.6.1").ToList();
                }
                if (!string.IsNullOrWhiteSpace(classcodelist))
                {
                    // Class codes use the same pipe separator but are passed unchanged, so "X|Y"
                    // gives the two entries X and Y.
                    xdsbStoredQueryFilter.XDSDocumentEntryClassCode = classcodelist.Split('|').ToList();
                }

                // The search itself; a null result skips the loop and leaves an envelope with no
                // Document elements.
                List<XDSbDocumentMetadata> xDSbDocuments = X1V1GatewayUtils.WRAP_FindDocuments(x1v1XDSbManager,
                                                                                     out xdsReturnedToken,
                                                                                     projectId,
                                                                                     regionCode,
                                                                                     parametroChiamataAsl,
                                                                                     xdsbStoredQueryFilter,
                                                                                     adHocQueryId);
                if (xDSbDocuments != null)
                {
                    foreach (var document in xDSbDocuments)
                    {
                        // Four affinity-domain values are read per document: submission set source
                        // id, submission set unique id, document entry unique id and the document
                        // hash; they feed the href and the placeholders below.
                        document.AffinityDomainMetadata.TryGetValue(XDSbAffinityDomainMetadata.SubmissionSetSourceId, out AffinityDomainMetadataValue mValue);
                        document.AffinityDomainMetadata.TryGetValue(XDSbAffinityDomainMetadata.SubmissionSetUniqueId, out AffinityDomainMetadataValue sValue);
                        document.AffinityDomainMetadata.TryGetValue(XDSbAffinityDomainMetadata.DocumentEntryUniqueId, out AffinityDomainMetadataValue mValue1);
                        document.AffinityDomainMetadata.TryGetValue(XDSbAffinityDomainMetadata.DocumentEntryHash0, out AffinityDomainMetadataValue mValue2);
                        // Years of 1900 or earlier, including the default DateTime of year 1,
                        // count as missing and are replaced by the current local time.
                        string creationTime = document.creationTime.Year > 1900 ? document.creationTime.ToString("yyyy-MM-ddTHH:mm:ss.ffffffK") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.ffffffK");
                        // Single quotes are stripped from both ends only, so "'1.2.3'" becomes
                        // "1.2.3" while any inner quote stays.
                        string repositoryUniqueId = document.RepositoryUniqueId.Trim('\'');
                        // The local logicaldocument link carries DocumentUniqueId as scenario, the
                        // trimmed repository id, the submission set source id as lform and the
                        // document entry unique id as docuid.
                        string href = String.Format(@"http://localhost:5545/logicaldocument?scenario={0}&repositoryid={1}&lform={2}&docuid={3}", document.DocumentUniqueId, repositoryUniqueId, mValue.Value, mValue1.Value);
                        // Appending before replacing leaves the fresh copy holding the only
                        // unfilled href and uniqueId markers; on the second document, for example,
                        // the first copy's href is already a link, so only the new copy changes.
                        // uniqueId takes the submission set unique id.
                        sbSoap.Append(documentTemplate);
                        sbSoap.Replace("@generaHREF", href);
                        sbSoap.Replace("@generaCREATIONTIME", creationTime);
                        sbSoap.Replace("@generaSUBMISSIONUNIQUEID", mValue.Value);
                        sbSoap.Replace("@generajobId", mValue1.Value);
                        sbSoap.Replace("@generaUNIQUEID", sValue.Value);
                        sbSoap.Replace("@generaDOCUMENTHASH0", mValue2.Value);
                        // The slot placeholders live in the envelope, not in the Document
                        // template, so the first document's patient ID fills the
                        // $XDSDocumentEntryPatientId slot and later documents find nothing to
                        // replace; the authority part is set empty, leaving "ID^^^" in the slot.
                        if ("2.16.840.1.113883.2.9.4.3.3".Equals(document.patientId?.IDAssigningAuthority?.UniversalID))
                        {
                            sbSoap.Replace("@generaSLOTpID", document.patientId?.ID);
                            sbSoap.Replace("@generaSLOTmID", "");
                        }
                        else
                        {
                            sbSoap.Replace("@generaSLOTpID", document.patientId?.ID);
                            sbSoap.Replace("@generaSLOTmID", "");
                        }
                    }
                }
                // fine creo la parte del messaggio xml relativa ai documenti elencati
                sbSoap.Replace("@generaSLOTCreationTimeFrom", "");
                // One pass blanks the cda attribute of every appended copy; an exception thrown
                // before this point leaves the markers in place for the catch to fill.
                sbSoap.Replace("@generaCDA", "");
            }
            catch (Exception e)
            {
                // Only the exception message enters the reply; the exception is not rethrown, so
                // the method still returns an envelope.
                string mMessage = e.Message;
                sbSoap.Replace("<@generaUUIDAdHocQueryId/>", "<!--Errore-->");
                // If no copy still holds a cda marker, an error comment and a fresh marker are
                // appended so the message appears once at the end; otherwise the message fills the
                // cda attribute of every copy appended before the failure.
                if (sbSoap.ToString().IndexOf("@generaCDA", StringComparison.Ordinal) < 0)
                    sbSoap.Append("<!--Errore-->@generaCDA");
                sbSoap.Replace("@generaCDA", mMessage);
            }
            // completo il messaggio alla busta esterna
            sbSoap.Append(@"

    </query:AdhocQueryRequest>
  </S:Body>
</S:Envelope>
            ");
            // The complete reply, including the appended closing tags, is logged at Debug before
            // it is returned.
            log.Debug(@"
SOAP XDS.b doPatientDocumentListQuery" + Environment.NewLine + sbSoap.ToString() + Environment.NewLine);

            return sbSoap.ToString();
        }

        /// <summary>
        /// Fetches one document's content and returns it inside a retrieve envelope. The request's
        /// Body attributes give the solastring reference and a published id. When solastring does
        /// not split into four usable parts, or the published id is absent or marked
        /// OID.NON.TROVATO, a registry query recovers the missing values first. The content then
        /// comes from WRAP_RetrieveDocumentSet with XSDbToken, or from a stored exchange string
        /// when one exists, and is MIME-encoded.
        /// </summary>
        public static string doPatientDocumentQuery(X1V1XDSbManager x1v1XDSbManager, 
                                                    string projectId,
                                                    string regionCode,
                                                    string parametroChiamataAsl,
                                                    string documento, 
                                                    X1V1SecurityToken XSDbToken)
        {
            string soapXDS_patientDocumentQuery = @"<?xml version=""1.0"" ?>
<SOAP:Envelope xmlns:SOAP=""http://www.w3.org/2003/05/soap-envelope"" xmlns:wsa=""http://www.w3.org/2005/08/addressing"">
    <SOAP:Header>
        <wsa:Action>urn:ihe:iti:2007:CrossGatewayRetrieve</wsa:Action>
            <wsa:MessageID>@generaUUIDMessageId</wsa:MessageID>
    </SOAP:Header>
    <SOAP:Body>
        <RetrieveDocumentSetRequest xmlns=""urn:ihe:iti:xds-b:2007"">
            @generaDocumentRequest
        </RetrieveDocumentSetRequest>
    </SOAP:Body>
</SOAP:Envelope>";

            StringBuilder sbSoap = new StringBuilder(GatewayResourceHelper.GetLocalizedString(soapXDS_patientDocumentQuery));
            sbSoap.Replace("@generaUUIDMessageId", DateTime.Now.ToString("yyyyMMdd_HHmmssffffff"));
            // The request body placeholder becomes a random GUID, which sits between the wrapper
            // tags in the template.
            sbSoap.Replace("@generaDocumentRequest", Guid.NewGuid().ToString());

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(documento);
                XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
                manager.AddNamespace("SOAP", "http://www.w3.org/2003/05/soap-envelope");
                // The values are attributes of SOAP:Body in the SOAP 1.2 namespace bound to the
                // SOAP prefix; a missing attribute makes SelectSingleNode return null and
                // InnerText throw, which the catch turns into an error reply, so all five are
                // required.
                string documentname = xmlDoc.SelectSingleNode("/SOAP:Envelope/SOAP:Body/@documentname", manager).InnerText.Trim(); // esempio "documentname": "Report"
                string dataselezione = xmlDoc.SelectSingleNode("/SOAP:Envelope/SOAP:Body/@timestampsel", manager).InnerText.Trim(); // esempio "timestampsel": "1 novembre 2015 15:06:55" 
                string causaleesenzione = xmlDoc.SelectSingleNode("/SOAP:Envelope/SOAP:Body/@causaleesenzione", manager).InnerText.Trim();
                string XDSb_X1V1Gateway_solastring = xmlDoc.SelectSingleNode("/SOAP:Envelope/SOAP:Body/@solastring", manager).InnerText.Trim(); // esempio "solastring": "0640|PG22!2.16.840.1.113883.2.9.4.3.2|ID documento" 
                string id_published = xmlDoc.SelectSingleNode("/SOAP:Envelope/SOAP:Body/@id-published", manager).InnerText.Trim();

                // These ids are filled from solastring when it parses, otherwise from the first
                // registry result below.
                string homeCommunityId = string.Empty;
                string repositoryUniqueId = string.Empty;
                string documentUniqueId = string.Empty;
                string uid = string.Empty;

                // An empty solastring attribute stops here with an error reply before any split or
                // service call.
                if (String.IsNullOrEmpty(XDSb_X1V1Gateway_solastring))
                    throw new Exception("Parametro 'solageneratosid' non valorizzato.");
                string[] xdsRep = XDSb_X1V1Gateway_solastring.Split('|');
                bool okParse = false;
                // Exactly four pipe-separated parts are needed and the last three must be
                // non-empty, while the first may be empty. "H|R|D|U" gives homeCommunityId H,
                // repositoryUniqueId R, documentUniqueId D and uid U; "H|R|D" or "H||D|U" leaves
                // okParse false.
                if (xdsRep.Length == 4 && !String.IsNullOrEmpty(xdsRep[1])
                                       && !String.IsNullOrEmpty(xdsRep[2])
                                       && !String.IsNullOrEmpty(xdsRep[3]))
                {
                    homeCommunityId = xdsRep[0];
                    repositoryUniqueId = xdsRep[1];
                    documentUniqueId = xdsRep[2];
                    uid = xdsRep[3];
                    okParse = true;
                }

                // The registry is queried when solastring did not parse, and also when parsing
                // succeeded but the published id is empty or contains OID.NON.TROVATO, so that
                // id_published can be recovered from the metadata.
                if (!okParse || String.IsNullOrEmpty(id_published) || id_published.Contains("OID.NON.TROVATO"))
                {
                    XDSbStoredQueryFilter xdsbStoredQueryFilter = new XDSbStoredQueryFilter();

                    // The cast needs GetX1V1Resource to return a string or null; only the exact
                    // text "true" lets the Trento project use the unique-id search below.
                    string projectForFASEsenzioneTicket = (string)X1V1GatewayUtils.GetX1V1Resource("FASEsenzioneTicket", "FAS", ExtMWCommon.PROJECT_PROVINCIA_AUTONOMA_DI_TRENTO, "");

                    // && binds tighter than ||, so Lazio always searches by document unique id
                    // whatever the flag says, Trento does so only when the flag is "true", and
                    // every other project searches by entry UUID. Either way the key is the first
                    // pipe-separated part of solastring, H from "H|R|D|U", or the whole string
                    // when it has no pipe.
                    if (projectId.Equals(ExtMWCommon.PROJECT_REGIONE_LAZIO) || projectId.Equals(ExtMWCommon.PROJECT_PROVINCIA_AUTONOMA_DI_TRENTO) && projectForFASEsenzioneTicket == "true")
                    {
                        xdsbStoredQueryFilter.XDSDocumentEntryUniqueId = XDSb_X1V1Gateway_solastring.Split('|')[0];
                        log.Debug("XDSbStoredQueryFilter.XDSDocumentEntryUniqueId:" + xdsbStoredQueryFilter.XDSDocumentEntryUniqueId);
                    }
                    else                    
                    {
                        xdsbStoredQueryFilter.XDSDocumentEntryEntryUUID = XDSb_X1V1Gateway_solastring.Split('|')[0];
                        log.Debug("XDSbStoredQueryFilter.XDSDocumentEntryEntryUUID:" + xdsbStoredQueryFilter.XDSDocumentEntryEntryUUID);
                    }

                    string metodoRicercaDocumento = "FindDocuments";
                    // Runs the stored query named FindDocuments with the fixed call parameter
                    // "DEFAULT" instead of parametroChiamataAsl; only the first returned entry is
                    // used.
                    List<XDSbDocumentMetadata> xDSbDocuments = X1V1GatewayUtils.WRAP_RegistryStoredQuery(x1v1XDSbManager, 
                                                                                                         projectId, 
                                                                                                         regionCode, 
                                                                                                         "DEFAULT", 
                                                                                                         metodoRicercaDocumento, 
                                                                                                         xdsbStoredQueryFilter);
                    if (xDSbDocuments != null && xDSbDocuments.Count > 0)
                    {
                        XDSbDocumentMetadata xDSbDocumentMetadata = xDSbDocuments[0];
                        X1V1GatewayUtils.LogResponseFile(MilleUtilsExtensionMethods.Serialize(xDSbDocumentMetadata), "", projectId, "Metadata");
                        // When solastring parsed, its ids are kept and the metadata serves only
                        // the published-id recovery. Otherwise homeCommunityId takes the entry's
                        // unique id, repositoryUniqueId the repository id, documentUniqueId the
                        // submission set source id and uid the document entry unique id.
                        if (!okParse)
                        {
                            homeCommunityId = xDSbDocumentMetadata.XDSDocumentEntryUniqueId;
                            repositoryUniqueId = xDSbDocumentMetadata.RepositoryUniqueId;

                            xDSbDocumentMetadata.AffinityDomainMetadata.TryGetValue(XDSbAffinityDomainMetadata.SubmissionSetSourceId, out AffinityDomainMetadataValue mValue);
                            xDSbDocumentMetadata.AffinityDomainMetadata.TryGetValue(XDSbAffinityDomainMetadata.DocumentEntryUniqueId, out AffinityDomainMetadataValue mValue1);

                            documentUniqueId = mValue.Value;
                            uid = mValue1.Value;

                            log.Debug(@"doPatientDocumentQuery: HomeCommunityId: " + homeCommunityId
                                + "\r\n RepositoryUniqueId: " + repositoryUniqueId
                                + "\r\n documentUniqueId: " + documentUniqueId
                                + "\r\n DocumentUniqueId: " + uid
                                + "\r\n");
                        }
                        // The published id is recovered only when the patient id's authority
                        // equals the fixed OID; any other authority leaves id_published as it was,
                        // possibly still empty or holding OID.NON.TROVATO.
                        if (String.IsNullOrEmpty(id_published) || id_published.Contains("OID.NON.TROVATO"))
                        {
                            string oid = xDSbDocumentMetadata?.patientId?.AuthorityDomainId;
                            string file_id = xDSbDocumentMetadata?.patientId?.ID;
                            if (oid != null && oid.Equals("2.16.840.1.113883.2.9.4.3.3"))
                            {
                                id_published = file_id;
                                log.Debug(@"Arricchito il campo id_published col valore '" + id_published + "' in quanto non se ne ha memoria.");
                            }
                        }
                    }
                    else
                    {
                        // When nothing is found, the endpoint and SOAP version for
                        // parametroChiamataAsl are looked up only to build the error message.
                        string endpoint = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
                        SoapVersion soapVersion = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
                        string msgErr = @"Non posso effettuare la richiesta completa perche non ho trovato il documento alla fonte: " + endpoint + " del tipo soap " + soapVersion.ToString() + " relativamente al mtodo: " + metodoRicercaDocumento + " per l'utente con entryUUID: " + xdsbStoredQueryFilter.XDSDocumentEntryEntryUUID + " sul slot 'urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab' oppure 'urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427'";
                        log.Error(msgErr);
                        // A failed lookup is fatal only when solastring gave no ids; with parsed
                        // ids the retrieve still runs using them.
                        if (!okParse)
                            throw new Exception(msgErr);
                    }
                }

                // GetForcedExchangeFile with the dmtCedCredentials message type returns a stored
                // string for the project; when it is empty the repository is called, otherwise
                // that string is deserialized as the document and no retrieve is made.
                string userCredentials = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(projectId, "", true, (int)TDebugMessage.dmtCedCredentials);
                XDSbDocument xDSbDocument;
                if (String.IsNullOrEmpty(userCredentials))
                {
                    // The retrieve uses the home community and repository ids plus XSDbToken, and
                    // its response is serialized to a "Response" log file for the project.
                    log.Debug(@"doPatientDocumentQuery - IDOID:" + homeCommunityId + " RepoID:" + repositoryUniqueId);
                    xDSbDocument = X1V1GatewayUtils.WRAP_RetrieveDocumentSet(x1v1XDSbManager, 
                                                                             projectId, 
                                                                             regionCode, 
                                                                             parametroChiamataAsl, 
                                                                             homeCommunityId, 
                                                                             repositoryUniqueId, 
                                                                             XSDbToken);

                    X1V1GatewayUtils.LogResponseFile(MilleUtilsExtensionMethods.Serialize(xDSbDocument), "", projectId, "Response");
                }
                else
                {
                    // The stored string must hold a serialized XDSbDocument; a deserialization
                    // failure ends in the error reply.
                    xDSbDocument = MilleUtilsExtensionMethods.Deserialize<XDSbDocument>(userCredentials);
                }

                //creo la parte del messaggio xml relativa ai documenti elencati
                string binaryData = string.Empty;
                if (xDSbDocument.FileByteStream != null)
                {
                    // The bytes are decoded with Encoding.Default, the platform's default
                    // encoding, before MIME encoding, so the text depends on that setting.
                    string cda = Encoding.Default.GetString(xDSbDocument.FileByteStream);
                    string mimeType = xDSbDocument.mimeType;
                    string typeOut = string.Empty;

                    // A mimeType that equals application/x-gzip once "mime[" is removed switches
                    // the output type to application/pdf-cda and sets uid to "PDF"; a null
                    // mimeType gives null here, the comparison with true fails, and both stay
                    // unchanged.
                    if (mimeType?.Replace("mime[", "").Equals("application/x-gzip") == true)
                    {
                        typeOut = "application/pdf-cda";
                        uid = "PDF";
                    }
                    // MimeEncode receives the decoded text, the original mimeType, an empty string
                    // and the output type, which stays empty for non-gzip content.
                    binaryData = Utility.Tools.MimeEncode(cda, mimeType, "", typeOut);
                }
                else
                {
                    // A document without content bytes becomes an error reply that names the
                    // solastring value.
                    throw new Exception("Il documento richiesto ha restituito File vuoto. Id requisito:" + XDSb_X1V1Gateway_solastring);
                }

                // fine creo la parte del messaggio xml relativa ai documenti elencati
                sbSoap.Replace("@generaNomeDocumento", documentname);
                sbSoap.Replace("@generaID_PUBLICATO", id_published);
                sbSoap.Replace("@generaDocument", binaryData);
                // The request wrapper tags are removed on success. In the catch only the opening
                // tag is replaced, by an error comment followed by the error text.
                sbSoap.Replace("<RetrieveDocumentSetRequest xmlns=\"urn:ihe:iti:xds-b:2007\">", "");
                sbSoap.Replace("</RetrieveDocumentSetRequest>", "");
                // uid may have been changed to "PDF" above before it fills its placeholder.
                sbSoap.Replace("@generaDOCUMENTUNIQUEID", documentUniqueId);
                sbSoap.Replace("@generajobId", uid);
            }
            catch (Exception e)
            {
                // Only the exception message reaches the reply; the exception is not rethrown, so
                // a reply string is always returned.
                string mMessage = e.Message;
                sbSoap.Replace("<RetrieveDocumentSetRequest xmlns=\"urn:ihe:iti:xds-b:2007\">", "<!--Errore-->@generaCDA");
                sbSoap.Replace("@generaCDA", mMessage);
            }

            log.Debug(@"
SOAP XDS.b doPatientDocumentQuery" + Environment.NewLine + sbSoap.ToString() + Environment.NewLine);
            // No closing tags are appended here; the template's own closing tags end the reply.
            return sbSoap.ToString();
        }

        /// <summary>
        /// Lists pending NAV notifications, at most XDSb2HL7Settings.Instance.maxnotificationsNAV,
        /// and appends one NotificationMessage per document in each notification.
        /// messageAndDocuments picks the wrapper that also fetches documents and takes XSDbToken;
        /// projectIdForLog only names the response log file.
        /// </summary>
        public static string doNotificationListQueryNAV(X1V1NAVManager x1v1NavManager,
                                                        string regionCode,
                                                        string parametroChiamataAsl,
                                                        string documento,
                                                        bool messageAndDocuments,
                                                        X1V1SecurityToken XSDbToken,
                                                        string projectIdForLog)
        {
            string SOAPXDSb_NAV = @"<?xml version=""1.0"" ?><SOAP-ENV:Envelope 
xmlns:SOAP-ENV=""http://www.w3.org/2003/05/soap-envelope"" xmlns:a=""http://www.w3.org/2005/08/addressing"">
	<SOAP-ENV:Header>
		<a:Action SOAP-ENV:mustUnderstand=""true""/>
    </SOAP-ENV:Header>
	<SOAP-ENV:Body>
		<EHDSINotificationOfRecordAvailabilityResponse xmlns=""urn:ihe:iti:xds-b:2007"">
		</EHDSINotificationOfRecordAvailabilityResponse>
	</SOAP-ENV:Body>
</SOAP-ENV:Envelope>";
            // Template for one NotificationMessage; NotificationId, OID, CreationTime, Pid and
            // Pid_OID are filled per document, and Pid_OID is always set empty.
            string notificationMessages = @"<NotificationMessage>
                                                <NotificationId>@generaNOTIFICATIONID</NotificationId>
                                                <OID>@generaOID</OID>
                                                <CreationTime>@generacreationTime</CreationTime>
                                                <Pid>@generaPID</Pid>
                                                <Pid_OID>@generaPIDOID</Pid_OID>
                                                <Cid>@generaCID</Cid>
                                            </NotificationMessage>";

            string soapResponseAsString = GatewayResourceHelper.GetLocalizedString(SOAPXDSb_NAV);
            string notificationMessagesAsString = GatewayResourceHelper.GetLocalizedString(notificationMessages);
            StringBuilder sbSoap = new StringBuilder(soapResponseAsString);
            sbSoap.Replace("@generaUUIDMessageId", DateTime.Now.ToString("yyyyMMdd_HHmmssffffff"));
            sbSoap.Replace("@generaUUIDNotificationMessageId", Guid.NewGuid().ToString());

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(documento);
                // timestamp of the request
                string timestamp = xmlDoc.DocumentElement.SelectSingleNode("timestamp").InnerText.Trim();
                // Both timestamp and identificativog are required: a missing element makes
                // InnerText throw and the reply becomes an error.
                string identificativog = xmlDoc.DocumentElement.SelectSingleNode("identificativog").InnerText.Trim();
                Collection<X1V1Notification> notificationList;

                // Both wrappers receive false as their third argument and return a Collection of
                // X1V1Notification.
                if (messageAndDocuments)
                {
                    notificationList = X1V1GatewayUtils.WRAP_NAV_GetNotificationsAndDocuments(x1v1NavManager,
                                                                                              XDSb2HL7Settings.Instance.maxnotificationsNAV,
                                                                                              false,
                                                                                              XSDbToken);
                }
                else
                {
                    notificationList = X1V1GatewayUtils.WRAP_NAV_GetNotifications(x1v1NavManager,
                                                                                  XDSb2HL7Settings.Instance.maxnotificationsNAV,
                                                                                  false);
                }
                log.Debug(@"notifications" + notificationList.Count.ToString() + " device_id: ");
                X1V1GatewayUtils.LogResponseFile(MilleUtilsExtensionMethods.Serialize(notificationList), "", projectIdForLog, "Response");
                if (notificationList != null)
                {
                    // A notification with n documents adds n NotificationMessage elements, each
                    // repeating that notification's MessageId and time; a notification with no
                    // documents adds none.
                    foreach (X1V1Notification notification in notificationList)
                    {
                        var notificationDocumentList = notification.DocumentList;
                        log.Debug("Notification della lista con DocumentList:" + notificationDocumentList.Count.ToString() + " MessageID:" + notification.MessageId);
                        foreach (X1V1Notification.NotificationDocument notificationDocument in notificationDocumentList)
                        {
                            // crea la parte del messaggio xml relativa ai documenti elencati
                            sbSoap.Append(notificationMessagesAsString);
                            // Earlier copies hold no placeholders any more, so these Replace calls
                            // fill only the copy just appended.
                            sbSoap.Replace("@generaNOTIFICATIONID", notification.MessageId);                                                                                    
                            sbSoap.Replace("@generaOID",  notificationDocument.XDSDocumentEntryEntryUUID);
                            // CreationTime uses the same compact local-time form as the message
                            // ids, eight digits, an underscore and twelve digits, not the ISO form
                            // of the list query.
                            sbSoap.Replace("@generacreationTime", notification.MessageDatetime.ToString("yyyyMMdd_HHmmssffffff"));
                            sbSoap.Replace("@generaPIDOID", "");
                            // Pid comes from the attached document; it is null when the document
                            // or its patient id is absent, and StringBuilder.Replace with a null
                            // value removes the placeholder, leaving an empty Pid.
                            sbSoap.Replace("@generaPID", notificationDocument.XDSbDocument?.patientId?.ID);
                            log.Debug("XDSDocumentEntryEntryUUID:" + notificationDocument.XDSDocumentEntryEntryUUID);
                        }
                    }
                }
                // On success the template's response wrapper tags are removed, so the appended
                // messages follow the body content directly.
                sbSoap.Replace("@generaTIMESTAMP", timestamp);
                sbSoap.Replace("<EHDSINotificationOfRecordAvailabilityResponse xmlns=\"urn:ihe:iti:xds-b:2007\">", "");
                sbSoap.Replace("</EHDSINotificationOfRecordAvailabilityResponse>", "");
            }
            catch (Exception e)
            {
                string mMessage = e.Message;
                // Messages appended before the failure stay in the reply; only the opening wrapper
                // tag is turned into an error comment.
                sbSoap.Replace("<EHDSINotificationOfRecordAvailabilityResponse xmlns=\"urn:ihe:iti:xds-b:2007\">", "<!--Errore-->");
                sbSoap.Replace("@generaCDA", mMessage);
            }
            // completo il messaggio alla busta esterna
            sbSoap.Append(@"

			</EHDSINotificationOfRecordAvailabilityResponse>
		</SOAP-ENV:Body>
	</SOAP-ENV:Envelope>");
            log.Debug(@"
SOAP NAV doNotificationListQueryNAV" + Environment.NewLine + sbSoap.ToString() + Environment.NewLine);

            return sbSoap.ToString();
        }

        /// <summary>
        /// Lists DSUB messages for the conversation named by the request's referencetoconversation
        /// element, at most maxnotificationsDSUB, with one NotificationMessage per XDSbDocument
        /// returned, and echoes the conversation reference as the last child of the reply root.
        /// messageAndDocuments selects the wrapper that also fetches documents.
        /// </summary>
        public static string doNotificationListQueryDSUB(X1V1DSUBManager x1v1DsubManager,
                                                         string projectId,
                                                         string regionCode,
                                                         string parametroChiamataAsl,
                                                         string documento,
                                                         bool messageAndDocuments)
        {
            // Starts empty so the echoed element exists, with no text, even when the request fails
            // before the reference is read.
            string ReferenceToConversation = string.Empty;
            string soapDSUB_ListNotify = @"<?xml version=""1.0"" ?>
<SOAP-ENV:Envelope 
xmlns:SOAP-ENV=""http://www.w3.org/2003/05/soap-envelope"" xmlns:a=""http://www.w3.org/2005/08/addressing"">
    <SOAP-ENV:Header>
		<a:Action SOAP-ENV:mustUnderstand=""true""/>   
    </SOAP-ENV:Header>
	<SOAP-ENV:Body>
		<EHDSINotificationOfRecordAvailabilityResponse xmlns=""urn:ihe:iti:xds-b:2007"">
		</EHDSINotificationOfRecordAvailabilityResponse>
	</SOAP-ENV:Body>
</SOAP-ENV:Envelope>";
            string notificationMessages = @"<NotificationMessage>
                                                <NotificationId>@generaNOTIFICATIONID</NotificationId>
                                                <OID>@generaOID</OID>
                                                <CreationTime>@generacreationTime</CreationTime>
                                                <Pid>@generaPID</Pid>
                                                <Pid_OID>@generaPIDOID</Pid_OID>
                                                <Cid>@generaCID</Cid>
                                            </NotificationMessage>";

            string soapResponseAsString = GatewayResourceHelper.GetLocalizedString(soapDSUB_ListNotify);
            // The body and envelope are closed by the append after the messages are added.
            soapResponseAsString = soapResponseAsString.Replace("</SOAP-ENV:Body>", "").Replace("</SOAP-ENV:Envelope>", "");
            string notificationMessagesAsString = GatewayResourceHelper.GetLocalizedString(notificationMessages);
            StringBuilder sbSoap = new StringBuilder(soapResponseAsString);
            sbSoap.Replace("@generaUUIDMessageId", DateTime.Now.ToString("yyyyMMdd_HHmmssffffff"));
            sbSoap.Replace("@generaUUIDNotificationMessageId", Guid.NewGuid().ToString());

            // Used only after the try, where the assembled reply is reparsed as XML.
            XmlDocument responseDoc;
            XmlElement element;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(documento);
                // timestamp of the request
                string timestamp = xmlDoc.DocumentElement.SelectSingleNode("timestamp").InnerText.Trim();
                string identificativog = xmlDoc.DocumentElement.SelectSingleNode("identificativog").InnerText.Trim();
                // referencetoconversation is required like timestamp; its text is both passed to
                // the wrapper and echoed in the reply.
                ReferenceToConversation = xmlDoc.DocumentElement.SelectSingleNode("referencetoconversation").InnerText.Trim();
                List<XDSbDocument> xdsbDocuments;
                if (!messageAndDocuments)
                {
                    xdsbDocuments = X1V1GatewayUtils.WRAP_DSUB_GetMessages(x1v1DsubManager,
                                                                           projectId,
                                                                           regionCode,
                                                                           ReferenceToConversation,
                                                                           XDSb2HL7Settings.Instance.maxnotificationsDSUB);
                }
                else
                {
                    xdsbDocuments = X1V1GatewayUtils.WRAP_DSUB_GetMessagesAndDocuments(x1v1DsubManager,
                                                                                       projectId,
                                                                                       regionCode,
                                                                                       ReferenceToConversation,
                                                                                       XDSb2HL7Settings.Instance.maxnotificationsDSUB);
                }
                log.Debug(@"notifications" + xdsbDocuments.Count.ToString() + " device_id: ");
                X1V1GatewayUtils.LogResponseFile(MilleUtilsExtensionMethods.Serialize(xdsbDocuments), "", projectId, "Response");

                if (xdsbDocuments != null)
                {
                    foreach (XDSbDocument xdsbDocument in xdsbDocuments)
                    {
                        xdsbDocument.AffinityDomainMetadata.TryGetValue(XDSbAffinityDomainMetadata.SubmissionSetSourceId, out AffinityDomainMetadataValue mValue);
                        xdsbDocument.AffinityDomainMetadata.TryGetValue(XDSbAffinityDomainMetadata.DocumentEntryUniqueId, out AffinityDomainMetadataValue sValue);
                        string pid = xdsbDocument.patientId?.ID;
                        string pidoid = xdsbDocument.patientId?.IDAssigningAuthority?.UniversalID;
                        // A null or empty repository id becomes an empty string before single
                        // quotes are trimmed.
                        string repositoryUniqueId = (!string.IsNullOrEmpty(xdsbDocument.RepositoryUniqueId)) ? xdsbDocument.RepositoryUniqueId.Trim('\'') : String.Empty;
                        // Same link layout as the list query: scenario is DocumentUniqueId,
                        // repositoryid the trimmed id, lform the submission set source id and
                        // docuid the document entry unique id.
                        string href = String.Format(@"http://localhost:5545/logicaldocument?scenario={0}&repositoryid={1}&lform={2}&docuid={3}", xdsbDocument.DocumentUniqueId, repositoryUniqueId, mValue.Value, sValue.Value);
                        sbSoap.Append(notificationMessagesAsString);
                        // NotificationId takes the untrimmed RepositoryUniqueId, quotes included.
                        sbSoap.Replace("@generaNOTIFICATIONID", xdsbDocument.RepositoryUniqueId);
                        // Ampersands are escaped because the whole builder is loaded with LoadXml
                        // at the end; a raw & between query parameters would make that load throw.
                        sbSoap.Replace("@generaOID", href.Replace("&", "&amp;"));
                        // CreationTime uses the compact local-time form: eight digits, an
                        // underscore and twelve digits.
                        sbSoap.Replace("@generacreationTime", xdsbDocument.creationTime.ToString("yyyyMMdd_HHmmssffffff"));
                        sbSoap.Replace("@generaPIDOID", "");
                        sbSoap.Replace("@generajobId", sValue.Value);
                        // pidoid is null for a document without a patient id or authority,
                        // and such a document takes the else branch.
                        if ("2.16.840.1.113883.2.9.4.3.3".Equals(pidoid))
                        {
                            sbSoap.Replace("@generaPID", pid);
                            sbSoap.Replace("@generaCID", "");
                        }
                        else
                        {
                            sbSoap.Replace("@generaPID", pid);
                            sbSoap.Replace("@generaCID", "");
                        }
                        // Each listed document's DocumentUniqueId is logged at Debug.
                        log.Debug("DocumentUniqueId:" + xdsbDocument.DocumentUniqueId);
                    }
                }
                // fine creo la parte del messaggio xml relativa ai documenti elencati  
                sbSoap.Replace("@generaTIMESTAMP", timestamp);
                // On success the response wrapper tags are removed, leaving the messages directly
                // inside the body.
                sbSoap.Replace("<EHDSINotificationOfRecordAvailabilityResponse xmlns=\"urn:ihe:iti:xds-b:2007\">", "");
                sbSoap.Replace("</EHDSINotificationOfRecordAvailabilityResponse>", "");
            }
            catch (Exception e)
            {
                // Messages appended before the failure remain; the opening wrapper tag becomes an
                // error comment.
                string mMessage = e.Message;
                sbSoap.Replace("<EHDSINotificationOfRecordAvailabilityResponse xmlns=\"urn:ihe:iti:xds-b:2007\">", "<!--Errore-->");
                sbSoap.Replace("@generaCDA", mMessage);
            }

            // completo il messaggio alla busta esterna
            sbSoap.Append(@"
        </SOAP-ENV:Body>
    </SOAP-ENV:Envelope>");

            // This sits outside the try: if the assembled text is not well-formed XML, LoadXml
            // throws and the exception leaves the method instead of becoming an error reply.
            responseDoc = new XmlDocument();
            responseDoc.LoadXml(sbSoap.ToString());
            // CreateElement with no namespace yields an unqualified element; AppendChild puts it
            // after Body as the last child of the envelope, holding the conversation reference or
            // an empty string.
            element = responseDoc.CreateElement("ReferenceToConversation");
            element.InnerText = ReferenceToConversation;
            responseDoc.DocumentElement.AppendChild(element);

            log.Debug(@"
SOAP DSUB doNotificationListQueryDSUB" + Environment.NewLine + responseDoc.OuterXml + Environment.NewLine);
            // PreserveWhitespace is left false, so whitespace from the templates between elements
            // is dropped in the returned OuterXml.
            return responseDoc.OuterXml;
        }

        /// <summary>
        /// Acknowledges NAV notifications listed in a token request: every da-attribute whose
        /// da-type is uuid or cid adds its AttributeValue text to the list passed to
        /// WRAP_NAV_AcknowledgeNotifications, type values are only logged, and any other da-type is
        /// ignored.
        /// </summary>
        public static string doMailMessageRemove(X1V1NAVManager x1v1NavManager,
                                                 string regionCode,
                                                 string parametroChiamataAsl,
                                                 string documento)
        {
            string soapResponse = @"<?xml version=""1.0"" ?><SOAPENV:Envelope xmlns:SOAPENV=""http://www.w3.org/2003/05/soap-envelope"" xmlns:a=""http://www.w3.org/2005/08/addressing"">
	<SOAPENV:Header>
		<a:Action SOAPENV:mustUnderstand=""true""/>
	</SOAPENV:Header>
	<SOAPENV:Body>
		<EHDSINotificationOfRecordCancellationResponse xmlns=""urn:ihe:iti:xds-b:2007"">                        
		</EHDSINotificationOfRecordCancellationResponse>
	</SOAPENV:Body>
</SOAPENV:Envelope>";
            string soapResponseAsString = GatewayResourceHelper.GetLocalizedString(soapResponse);
            StringBuilder X1V1Gateway_soapResponse = new StringBuilder(soapResponseAsString);
            X1V1Gateway_soapResponse.Replace("@generaUUIDMessageId", DateTime.Now.ToString("yyyyMMdd_HHmmssffffff"));
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(documento);
                List<TextPair> listaconteggi = ParsingXMLKeyValuePair(xmlDoc);
                Collection<string> arrayId = new Collection<string>();

                // Ids keep the document order of the da-attribute elements, and duplicates are
                // kept.
                foreach (TextPair kvp in listaconteggi)
                {
                    if (kvp.Secondary.Equals("type"))
                    {
                        log.Debug("Valore associato:" + kvp.Primary + " al da-type:" + kvp.Secondary);
                    }
                    else if (kvp.Secondary.Equals("uuid"))
                    {
                        log.Debug("Valore associato:" + kvp.Primary + " al da-type:" + kvp.Secondary + " da rimuovere");
                        arrayId.Add(kvp.Primary);
                    }
                    else if (kvp.Secondary.Equals("cid"))
                    {
                        log.Debug("Valore associato:" + kvp.Primary + " al da-type:" + kvp.Secondary + " da rimuovere");
                        arrayId.Add(kvp.Primary);
                    }
                }
                // The acknowledge call runs even when no id was collected, with an empty
                // collection.
                X1V1GatewayUtils.WRAP_NAV_AcknowledgeNotifications(x1v1NavManager, arrayId);

                // On success the cancellation wrapper tags are removed, leaving an empty body.
                X1V1Gateway_soapResponse.Replace("<EHDSINotificationOfRecordCancellationResponse xmlns=\"urn:ihe:iti:xds-b:2007\">", "");
                X1V1Gateway_soapResponse.Replace("</EHDSINotificationOfRecordCancellationResponse>", "");
            }
            catch (Exception e)
            {
                string mMessage = e.Message;
                // Only the exception message reaches the reply, and a reply string is still
                // returned.
                X1V1Gateway_soapResponse.Replace("<EHDSINotificationOfRecordCancellationResponse xmlns=\"urn:ihe:iti:xds-b:2007\">", "<!--Errore-->");
                X1V1Gateway_soapResponse.Replace("@generaCDA", mMessage);
            }
            // ho completato il messaggio alla busta esterna
            log.Debug(@"
SOAP NAV doMailMessageRemove" + Environment.NewLine + X1V1Gateway_soapResponse.ToString() + Environment.NewLine);
            return X1V1Gateway_soapResponse.ToString();
        }

        /// <summary>
        /// Turns each da-attribute element under /token/da-subject/attributes into a TextPair with
        /// the AttributeValue text as Primary and the da-type attribute as Secondary, in document
        /// order.
        /// </summary>
        private static List<TextPair> ParsingXMLKeyValuePair(XmlDocument doc)
        {
            List<TextPair> mKvpList = new List<TextPair>();
            string mValue = string.Empty;
            string mKey = string.Empty;

            // The count and the indexed queries below both use an absolute /token path. Both
            // match only when the root element is token.
            XmlNodeList nodi = doc.SelectNodes("/token/da-subject/attributes/da-attribute");
            XmlNamespaceManager manager = new XmlNamespaceManager(doc.NameTable);
            manager.AddNamespace("auth", "urn:oasis:names:tc:SAML:2.0:assertion");
            StringBuilder X1V1Query = new StringBuilder();
            TextPair mKeyValuePair = null;
            XmlNode nodoDaAttribute = null;
            // XPath positions start at 1, so i runs from 1 to the node count; position i is
            // counted among the da-attribute siblings under each attributes element.
            for (int i = 1; i <= nodi.Count; i++)
            {
                // The builder is cleared and rebuilt for each index.
                X1V1Query.Remove(0, X1V1Query.Length);
                X1V1Query.Append(@"/token/da-subject/attributes/da-attribute");
                X1V1Query.Append('[');
                X1V1Query.Append(i);
                X1V1Query.Append(']');
                // AttributeValue must be in the SAML 2.0 assertion namespace bound to auth; an
                // AttributeValue in no namespace or another namespace is not found.
                nodoDaAttribute = doc.SelectSingleNode(X1V1Query.ToString() + @"/auth:AttributeValue", manager);
                if (nodoDaAttribute != null)
                {
                    mValue = nodoDaAttribute.InnerText.Trim();
                }
                // The da-type attribute is unqualified, so the namespace manager plays no part in
                // this lookup.
                nodoDaAttribute = doc.SelectSingleNode(X1V1Query.ToString() + @"/@da-type", manager);
                if (nodoDaAttribute != null)
                {
                    mKey = nodoDaAttribute.InnerText.Trim();
                }
                // mValue and mKey are declared outside the loop, so an element lacking
                // AttributeValue or da-type reuses the previous element's value: if the first
                // gives ("A","uuid") and the second has only da-type cid, the second pair is
                // ("A","cid").
                mKeyValuePair = new TextPair();
                mKeyValuePair.Primary = mValue;
                mKeyValuePair.Secondary = mKey;
                mKvpList.Add(mKeyValuePair);
            }
            return mKvpList;
        }
        #endregion
    }
}
