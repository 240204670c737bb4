/*
 * Builds HL7 SOAP request strings for patient feed, insert, update and master-patient-index
 * queries, and reads the SOAP responses that come back. The request builders are static: they fill
 * a template or format string and then append formatted fragments in the fixed order the message
 * nesting needs, closing tags last. The reading side uses GetXmlNodeValue for single values, such
 * as ACK status, error texts and identifiers, and an event-driven parse for patient lists. In that
 * parse, XmlParser calls OnStartElement and OnEndElement, and those two handlers share a
 * slash-separated state path in XmlReaderWrapper. Between the two calls, buffered identifier,
 * address, provider and exemption values are held in instance fields. GetPatientList must start
 * each parse, because it creates the list that both handlers write into.
 */
using System;
using System.Data.Common;
using System.Security;
using System.Xml;
using Eu.Teltaza.X1V1Gateway.DAL.General;
using Eu.Teltaza.X1V1Gateway.DAL.Patient;
using It.Eim.Logging;
using System.Globalization;

namespace Eu.Teltaza.BrisaRex
{
    partial class Hl7Helper
    {
        /// <summary>
        /// Logger passed on to each LocalCommandHelper created while an address element is closed
        /// during parsing.
        /// </summary>
        private LoggableClass _log;
        /// <summary>
        /// Patient being assembled during a parse: created when a person element opens at root
        /// state, filled by both handlers, and added to _patientList when that element closes.
        /// </summary>
        private X1V1Patient _currentPatient;
        /// <summary>
        /// Result of the current GetPatientList call, replaced on every call; it also receives the
        /// ACK outcome, numeric result code and description read from the response.
        /// </summary>
        private X1V1PatientList _patientList;
        /// <summary>
        /// Raw text of the ACK error result, kept so the error raised for a non-integer value can
        /// quote it.
        /// </summary>
        private string _resultCode;
        /// <summary>
        /// Identifier buffer (this field through _identifierValidTo): cleared when an identifier
        /// element opens, filled by its children, and read on close according to _identifierRoot.
        /// </summary>
        private string _identifierValue;
        private string _identifierAslCode;
        private string _identifierRoot;
        private string _identifierValidFrom;
        private string _identifierValidTo;
        /// <summary>
        /// Address buffer (this field through _addressMunicipalityCode): cleared when an address
        /// element opens, and on close dispatched on _addressUse to birthplace, domicile or
        /// residence.
        /// </summary>
        private string _addressStreet;
        private string _addressRegion;
        private string _addressCity;
        private string _addressPostalCode;
        private string _addressCountry;
        private string _addressUse;
        private string _addressMunicipalityCode;
        /// <summary>
        /// Provider buffer (this field through _providerDistrict): cleared at the provider period
        /// element, and on close dispatched on _providerIdRoot.
        /// </summary>
        private string _providerId;
        private string _providerFamilyName;
        private string _providerGivenName;
        private string _providerIdRoot;
        private string _providerDistrict;
        /// <summary>
        /// Exemption buffer: cleared when a coverage event opens, and turned into one
        /// EsenzionePersona when it closes.
        /// </summary>
        private string _exemptionCode;
        private string _exemptionEndDate;
        /// <summary>
        /// Connection settings handed to LocalCommandHelper so it can fill municipality data for
        /// parsed addresses.
        /// </summary>
        private DbConnectionStringBuilder _connectionStringBuilder;

        /// <summary>
        /// Needed only for the parsing and ACK instance methods; the static builders do not use an
        /// instance. The builder and log are stored as given, with no null check.
        /// </summary>
        public Hl7Helper(DbConnectionStringBuilder dbConnStringBuilder, LoggableClass log)
        {
            // Every buffer starts as an empty string rather than null, because the end handler
            // calls Length, IndexOf and concatenation on these fields.
            _resultCode = string.Empty;
            _identifierValue = string.Empty;
            _identifierAslCode = string.Empty;
            _identifierRoot = string.Empty;
            _identifierValidFrom = string.Empty;
            _identifierValidTo = string.Empty;
            _addressStreet = string.Empty;
            _addressRegion = string.Empty;
            _addressCity = string.Empty;
            _addressPostalCode = string.Empty;
            _addressCountry = string.Empty;
            _addressUse = string.Empty;
            _addressMunicipalityCode = string.Empty;
            _providerId = string.Empty;
            _providerFamilyName = string.Empty;
            _providerGivenName = string.Empty;
            _providerIdRoot = string.Empty;
            _providerDistrict = string.Empty;
            _exemptionCode = string.Empty;
            _exemptionEndDate = string.Empty;
            _connectionStringBuilder = dbConnStringBuilder;
            _log = log;
        }

        #region callback
        /// <summary>
        /// Builds the SOAP request that inserts or updates a patient in the master patient index.
        /// It throws when patient is null. Any failure while building the message is turned into a
        /// BrisaRexException with the generic error text.
        /// </summary>
        public static string CreateHl7MessageMPI_PatientFeed(PatientManager_OperationType operationType, string productNameAndVersion, string SendingFacility, X1V1MPIPatient patient)
        {
            // The null check sits outside the try, so the specific missing-patient message reaches
            // the caller instead of being replaced by the generic error below.
            if (patient == null)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                                                 Resources.BrisaRexLangResources.MISSING_PATIENT_DATA);
            }

            string sRetVal = string.Empty;

            try
            {

                string sMessageBody = string.Empty;

                // The timestamp is formatted with the invariant culture, so it always has 18
                // characters: 14 digits to the second, a dot, and three millisecond digits. The
                // first 14 characters and the full string fill separate slots in the message.
                string sTimeStamp = DateTime.Now.ToString("yyyyMMddHHmmss.fff", CultureInfo.InvariantCulture);

                // The template is loaded first, and two placeholders in it select the request kind
                // and the patient-feed template id; the built body replaces
                // SOAP_PATIENTMANAGER_PARAMETERS only at the end.
                sRetVal = DalbenoSoapResourceManager.Get(SOAP_PATIENTMANAGER);
                sRetVal = sRetVal.Replace(SOAP_PATIENTMANAGER_RESQUEST_PATIENTFEED, SOAP_PATIENTMANAGER_RESQUEST);
                sRetVal = sRetVal.Replace(SOAP_PATIENTMANAGER_TEMPLATEID_REGEXP, SOAP_PATIENTMANAGER_TEMPLATEID_PATIENTFEED);

                // Arguments, in order: product/version, escaped facility, timestamp to the second,
                // operation marker and full timestamp. Insert selects SOAP_PATIENT_INSERT; every
                // other operation type, including Delete, selects SOAP_PATIENT_UPDATE.
                sMessageBody = string.Format(SOAP_MESSAGE_BODYSTART,
                        productNameAndVersion,
                        SecurityElement.Escape(SendingFacility),
                        sTimeStamp.Substring(0, 14),
                        operationType == PatientManager_OperationType.Insert ? SOAP_PATIENT_INSERT : SOAP_PATIENT_UPDATE,
                        sTimeStamp);

                // The identifier section opens here, and each additional identifier follows it in
                // list order.
                sMessageBody += SOAP_BODYIDENTIFIERS_START;

                //identifiers
                foreach (var patientIdentifier in patient.AdditionalIdentifiers)
                {
                    // ID, namespace and universal ID are XML-escaped, while UniversalIDType goes
                    // in through default formatting. Both dates become yyyyMMdd through
                    // DataHelper.ToString. A null AdditionalIdentifiers list makes the foreach
                    // throw, and that ends up as the generic error below.
                    sMessageBody += string.Format(SOAP_MESSAGE_IDENTIFIER,
                        SecurityElement.Escape(patientIdentifier.ID),
                        SecurityElement.Escape(patientIdentifier.IDAssigningAuthority.NamespaceID),
                        SecurityElement.Escape(patientIdentifier.IDAssigningAuthority.UniversalID),
                        patientIdentifier.IDAssigningAuthority.UniversalIDType,
                        DataHelper.ToString(patientIdentifier.EffectiveDate, "yyyyMMdd", CultureInfo.InvariantCulture),
                        DataHelper.ToString(patientIdentifier.ExpirationDate, "yyyyMMdd", CultureInfo.InvariantCulture));

                }

                //name and gender
                sMessageBody += string.Format(SOAP_BODY_SUBJECT,
                        DataHelper.TranslateToLHAFormatXML(patient.FamilyName),
                        DataHelper.TranslateToLHAFormatXML(patient.GivenName),
                        DataHelper.ToString(patient.BirthDate, "yyyyMMdd", CultureInfo.InvariantCulture),
                        SecurityElement.Escape((patient.Gender ?? string.Empty).ToUpper()));

                //addresses
                sMessageBody += ManageAddress(patient.BirthAddress);

                // Before the addresses, the subject fragment adds names converted by
                // TranslateToLHAFormatXML, the birth date, and the gender, which becomes an empty
                // string when null before being upper-cased and escaped. The three addresses are
                // then added as birth, legal and home; each one adds nothing when it has no value.
                sMessageBody += ManageAddress(patient.LegalAddress);

                sMessageBody += ManageAddress(patient.HomeAddress);

                // Each phone number is added only when non-empty, through the same fragment, so
                // the order of the second number after the first is kept.
                if (!String.IsNullOrEmpty(patient.PhoneNumber1))
                {
                    sMessageBody += string.Format(SOAP_SUBJECT_PERSONALRELATIONSHIP_TELECON, SecurityElement.Escape(patient.PhoneNumber1));
                }

                if (!String.IsNullOrEmpty(patient.PhoneNumber2))
                {
                    sMessageBody += string.Format(SOAP_SUBJECT_PERSONALRELATIONSHIP_TELECON, SecurityElement.Escape(patient.PhoneNumber2));
                }

                // Ethnic group and citizenship are each added only when non-empty, with their text
                // escaped.
                if (!String.IsNullOrEmpty(patient.EthnicGroup))
                {
                    sMessageBody += string.Format(SOAP_SUBJECT_MULTIPLEBIRTHORDERNUMBER, SecurityElement.Escape(patient.EthnicGroup));
                }

                if (!String.IsNullOrEmpty(patient.Citizenship))
                {
                    sMessageBody += string.Format(SOAP_SUBJECT_PERSONALRELATIONSHIP_CITIZENSHIP, SecurityElement.Escape(patient.Citizenship));
                }

                // The decease fragment is written only when IsDeceased is true; DeathTime goes in
                // as yyyyMMdd and DeathIndicator through default formatting.
                if (patient.IsDeceased)
                {
                    sMessageBody += string.Format(SOAP_SUBJECT_DECEASE, DataHelper.ToString(patient.DeathTime, "yyyyMMdd", CultureInfo.InvariantCulture), patient.DeathIndicator);
                }

                // The closing query-id fragment repeats the full timestamp and the escaped
                // facility.
                sMessageBody += string.Format(SOAP_BODY_QUERYID, sTimeStamp, SecurityElement.Escape(SendingFacility));

                // The four closing sequences are appended from the innermost to the outermost, the
                // reverse of the nesting opened by SOAP_MESSAGE_BODYSTART.
                sMessageBody += SOAP_MESSAGE_BODYEND_PATIENTMSG;
                sMessageBody += SOAP_MESSAGE_BODYEND_HL7MESSAGE;
                sMessageBody += SOAP_MESSAGE_BODYEND_REQUEST;
                sMessageBody += SOAP_MESSAGE_BODYEND_ENVELOPE;

                // The whole body is put into the template at the parameters placeholder; if the
                // template lacks that placeholder, Replace leaves it unchanged.
                sRetVal = sRetVal.Replace(SOAP_PATIENTMANAGER_PARAMETERS, sMessageBody);

            }
            catch (Exception ex)
            {
                // Any exception inside the try, including null dereferences on patient data,
                // surfaces as one BrisaRexException carrying the generic text plus the method tag.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, Resources.BrisaRexLangResources.GENERIC_ERROR +
                                                "CreateHl7Message");
            }

            return sRetVal;
        }
        #endregion callback

        #region MPI CALLBACK
        /// <summary>
        /// Builds the master-patient-index search request. Filter, its AdditionalPatientIdentifier
        /// and that identifier's IDAssigningAuthority are dereferenced without checks; a null among
        /// them throws inside the try and is wrapped below.
        /// </summary>
        public static string CreateHl7MessageMPI_Query(string productNameAndVersion, string SendingFacility, X1V1MPIPatientQueryFilter Filter, int NumResults)
        {
            string sRetVal = string.Empty;

            try
            {
                string sMessageBody = string.Empty;

                string sTimeStamp = DateTime.Now.ToString("yyyyMMddHHmmss.fff", CultureInfo.InvariantCulture);

                sRetVal = DalbenoSoapResourceManager.Get(SOAP_PATIENTMANAGER);
                sRetVal = sRetVal.Replace(SOAP_PATIENTMANAGER_RESQUEST_PATIENTFEED, SOAP_PATIENTMANAGER_RESQUEST);
                // Same template as the patient feed, but here the template-id placeholder selects
                // the query template.
                sRetVal = sRetVal.Replace(SOAP_PATIENTMANAGER_TEMPLATEID_REGEXP, SOAP_PATIENTMANAGER_TEMPLATEID_QUERY);

                // Unlike the feed, the query start has no operation marker: the arguments are
                // product, escaped facility, timestamp to the second and full timestamp.
                sMessageBody = string.Format(SOAP_MESSAGE_BODYSTART_QUERY,
                        productNameAndVersion,
                        SecurityElement.Escape(SendingFacility),
                        sTimeStamp.Substring(0, 14),
                        sTimeStamp);

                sMessageBody += SOAP_BODYIDENTIFIERS_START_QUERY;

                // A positive NumResults adds the limited-results fragment, whose value is
                // SOAP_BODY_LIMITED_NUMRESULTS_INTERMEDIATE followed by the full timestamp. With 0
                // or a negative value this fragment is skipped, but the records-limit block below
                // is still written with that number.
                if (NumResults > 0)
                {
                    string queryLimit = SOAP_BODY_LIMITED_NUMRESULTS_INTERMEDIATE + sTimeStamp;
                    sMessageBody += string.Format(SOAP_BODY_LIMITED_NUMRESULTS_TORESULTS, queryLimit);
                }

                // Each search criterion is added only when present, wrapped in its own start
                // fragment and closed with SOAP_BODY_LIMIT_SUBJECT_REMAINING. Names and gender go
                // through TranslateToLHAFormatXML, while identifiers are escaped.
                if (!String.IsNullOrEmpty(Filter.FamilyName))
                {
                    sMessageBody += SOAP_BODY_LIMIT_SUBJECT_START +
                                    string.Format(SOAP_BODY_LIMIT_SUBJECT_FAMILY_NAME, DataHelper.TranslateToLHAFormatXML(Filter.FamilyName)) +
                                    SOAP_BODY_LIMIT_SUBJECT_REMAINING;
                }

                if (!String.IsNullOrEmpty(Filter.GivenName))
                {
                    sMessageBody += SOAP_BODY_LIMIT_SUBJECT_GIVENNAME_START +
                                    string.Format(SOAP_BODY_LIMIT_SUBJECT_GIVENNAME, DataHelper.TranslateToLHAFormatXML(Filter.GivenName)) +
                                    SOAP_BODY_LIMIT_SUBJECT_REMAINING;
                }

                // The birth date counts only when it has a value later than DateTime.MinValue, so
                // a default date is treated the same as no date.
                if (Filter.BirthDate.HasValue && Filter.BirthDate.Value > DateTime.MinValue)
                {
                    sMessageBody += SOAP_BODY_LIMIT_SUBJECT_BIRTHDATE_START +
                                    string.Format(SOAP_BODY_LIMIT_SUBJECT_BIRTHDATE, DataHelper.ToString(Filter.BirthDate, "yyyyMMdd", CultureInfo.InvariantCulture)) +
                                    SOAP_BODY_LIMIT_SUBJECT_REMAINING;

                }

                if (!String.IsNullOrEmpty(Filter.Gender))
                {
                    sMessageBody += SOAP_BODY_LIMIT_SUBJECT_GENDER_START +
                                    string.Format(SOAP_BODY_LIMIT_SUBJECT_GENDER, DataHelper.TranslateToLHAFormatXML(Filter.Gender)) +
                                    SOAP_BODY_LIMIT_SUBJECT_REMAINING;
                }

                if (!string.IsNullOrEmpty(Filter.AdditionalPatientIdentifier.ID))
                {
                    sMessageBody += SOAP_BODY_LIMIT_SUBJECT_PATIDENT_START +
                                    string.Format(SOAP_BODY_LIMIT_SUBJECT_PATIDENT_ID, SecurityElement.Escape(Filter.AdditionalPatientIdentifier.ID)) +
                                    SOAP_BODY_LIMIT_SUBJECT_REMAINING;
                }

                // The universal ID is written only inside the namespace block. For example, an
                // empty namespace with a universal ID set adds neither value to the query.
                if (!string.IsNullOrEmpty(Filter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID))
                {
                    sMessageBody += SOAP_BODY_LIMIT_SUBJECT_PATIDENT_NAMESPACE_START +
                                    string.Format(SOAP_BODY_LIMIT_SUBJECT_PATIDENT_NAMESPACE, SecurityElement.Escape(Filter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID));

                    if (!string.IsNullOrEmpty(Filter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID))
                    {
                        sMessageBody += string.Format(SOAP_BODY_LIMIT_SUBJECT_PATIDENT_UNIVERSAL, SecurityElement.Escape(Filter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID));
                    }

                    sMessageBody += SOAP_BODY_LIMIT_SUBJECT_PATIDENT_END;
                }

                // The criteria section closes here, before the records-limit block, which is
                // always written.
                sMessageBody += SOAP_BODY_QUERY_RECORDSLIMIT_END;

                sMessageBody += SOAP_BODY_LIMIT_RECORDSLIMIT_START +
                                string.Format(SOAP_BODY_LIMIT_RECORDSLIMIT_VALUE, NumResults) +
                                SOAP_BODY_LIMIT_RECORDSLIMIT_END;

                // The query closes with its own sequence for the QUQI_MT031100IT body, which is
                // different from the closers used by the patient feed.
                string SOAP_MESSAGE_BODYEND_QUERY = "</QUQI_MT031100IT></soap:Body></soap:Envelope>";
                sMessageBody += SOAP_MESSAGE_BODYEND_QUERY;

                sRetVal = sRetVal.Replace(SOAP_PATIENTMANAGER_PARAMETERS, sMessageBody);

            }
            catch (Exception ex)
            {
                // Unlike the feed builder, this wrap keeps the caught exception as the inner
                // exception.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, Resources.BrisaRexLangResources.GENERIC_ERROR +
                                                "CreateHl7MessageQUQI_MT031100IT", ex);
            }

            return sRetVal;
        }

        /// <summary>
        /// Returns an empty string for an address without a value, so callers can append the result
        /// unconditionally. Street, city, province, zip and country are escaped; AddressType and
        /// Code go in through default formatting.
        /// </summary>
        private static string ManageAddress(PatientAddress pAddress)
        {
            string retVal = string.Empty;

            if (pAddress.HasValue)
            {
                retVal = string.Format(SOAP_SUBJECT_ADDRESS_CHILD,
                        SecurityElement.Escape(pAddress.StreetAddress),
                        SecurityElement.Escape(pAddress.City),
                        SecurityElement.Escape(pAddress.Province),
                        SecurityElement.Escape(pAddress.ZipCode),
                        SecurityElement.Escape(pAddress.Country),
                        pAddress.AddressType,
                        pAddress.Code);

            }

            return retVal;
        }


        /// <summary>
        /// The whole response is parsed outside any try, so malformed XML throws to the caller. The
        /// raw status text is returned, and ErrorMsg is always assigned before the method returns.
        /// </summary>
        public static string GetACKResponseMPI(string IncomingMessage, out string ErrorMsg)
        {
            string strReturnCode;
            string strDetailedDescription;
            string strErrorCode;

            XmlDocument oDoc = new XmlDocument();
            oDoc.InnerXml = IncomingMessage;

            // GetXmlNodeValue returns null when the status node is missing, and a null status
            // falls to the default branch.
            strReturnCode = GetXmlNodeValue(oDoc.DocumentElement,
                "SOAP-ENV:Body/QUQI_MT031100IT/patientMsg/patient/status");


            switch (strReturnCode)
            {
                case "0":
                    {
                        ErrorMsg = string.Empty;
                        break;
                    }
                // Statuses "-1" and "1" are both treated as errors and build a composed message.
                case "-1":
                case "1":
                    {

                        strErrorCode = GetXmlNodeValue(oDoc.DocumentElement,
                            "SOAP-ENV:Body/QUQI_MT031100IT/errCode");

                        strDetailedDescription = GetXmlNodeValue(oDoc.DocumentElement,
                           "SOAP-ENV:Body/QUQI_MT031100IT/errDescr");

                        // The detail text is appended to the description; a missing detail node
                        // gives null, which string.Format renders as empty.
                        strDetailedDescription += string.Format(ACK_MPI_DETAIL_FORMAT,
                            GetXmlNodeValue(oDoc.DocumentElement, ACK_MPI_DETAIL_PATH));

                        string strStatusDescription = GetXmlNodeValue(oDoc.DocumentElement, ACK_MPI_STATUS_DESCRIPTION_PATH);

                        // Reference to the original message, read from the detected-issue event
                        // nested inside the patient.
                        string strOriginalMessageReference = GetXmlNodeValue(oDoc.DocumentElement,
                            "SOAP-ENV:Body/QUQI_MT031100IT/patientMsg/patient/subject/patient/patientPerson/subjectOf1/detectedIssueEvent/reference/detectedIssueEvent/id/extension");

                        // Missing nodes appear as empty text in the message. For example, if the
                        // reference is "R9", the message ends with ". OR: R9"; with no reference,
                        // nothing is appended.
                        ErrorMsg = string.Format("Stato: {0}, Codice: {1}, Descrizione: {2}", strDetailedDescription, strErrorCode, strStatusDescription);

                        if (!string.IsNullOrEmpty(strOriginalMessageReference))
                        {
                            ErrorMsg += ". OR: " + strOriginalMessageReference;
                        }

                        break;
                    }
                // Any other status, including a missing one, yields the UNKNOWN_ACK_RESP text
                // while still returning the raw status.
                default:
                    {
                        ErrorMsg = Resources.BrisaRexLangResources.UNKNOWN_ACK_RESP;
                        break;
                    }
            }

            return strReturnCode;
        }

        /// <summary>
        /// Reads the patient id from the MPI response, and malformed XML throws to the caller.
        /// Convert.ToInt64 turns a missing node (null) into 0, not null. For example, "42" gives
        /// 42, "abc" or an overflowing value gives null through the empty catch, and a missing node
        /// gives 0.
        /// </summary>
        public static Int64? GetMPIIdentifier(string IncomingMessage)
        {
            XmlDocument oDoc = new XmlDocument();
            oDoc.InnerXml = IncomingMessage;

            string idPersonFromResponse = GetXmlNodeValue(oDoc.DocumentElement,
                "SOAP-ENV:Body/QUQI_MT031100IT/patientMsg/patient/id");

            Int64? idRetVal = null;
            try
            {
                idRetVal = Convert.ToInt64(idPersonFromResponse);
            }
            catch
            {

            }
            return idRetVal;
        }
        #endregion MPI CALLBACK

        #region Dependencies
        /// <summary>
        /// Builds the request with the Italian-named patient model. Insert returns directly from
        /// the single SOAP_FILE format, Update and Delete go through the fragment builder below,
        /// and any other operation type throws.
        /// </summary>
        public static string CreateHl7Message(PatientManager_OperationType operationType, string productNameAndVersion, string iiaActorCode, string aslSenderCode, X1V1Patient patient, int top)
        {
            // Kept outside the try, so this exact message reaches the caller.
            if (patient == null)
            {
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                    "Missing patient data");
            }

            string sRetVal;

            try
            {
                sRetVal = string.Empty;

                DateTime ts = DateTime.Now;
                // The same 18-character invariant timestamp as the other builders: the first 14
                // characters and the full string fill different slots.
                string sTimeStamp = ts.ToString("yyyyMMddHHmmss.fff", CultureInfo.InvariantCulture);

                switch (operationType)
                {
                    case PatientManager_OperationType.Insert:
                        // SOAP_FILE takes 21 positional arguments, indexes 0 to 20, and indexes 12
                        // and 13 are always empty. Municipality codes are zero-padded to six
                        // digits (1234 becomes "001234"), or empty when null. ComuneNascita and
                        // ComuneResidenza themselves are dereferenced without checks.
                        sRetVal = string.Format(SOAP_FILE, new object[] { productNameAndVersion, sTimeStamp.Substring(0, 14), sTimeStamp, top, SecurityElement.Escape(patient.Cognome), SecurityElement.Escape(patient.Nome), SecurityElement.Escape(iiaActorCode), SecurityElement.Escape(patient.CodiceFiscale), SecurityElement.Escape(patient.TesseraSanitaria), DataHelper.ToString(patient.DataNascita, "yyyyMMdd", CultureInfo.InvariantCulture), patient.ComuneNascita.CodiceInternoComune == null ? "" : patient.ComuneNascita.CodiceInternoComune.Value.ToString("000000"), patient.ComuneResidenza.CodiceInternoComune == null ? "" : patient.ComuneResidenza.CodiceInternoComune.Value.ToString("000000"), "", "", patient.IdPersona == null ? "" : patient.IdPersona.ToString(), SecurityElement.Escape(patient.Sesso), SecurityElement.Escape(patient.IdRegionalePersona), SecurityElement.Escape(patient.IdMaster), SecurityElement.Escape(aslSenderCode), SecurityElement.Escape(patient.CodiceSTP), SecurityElement.Escape(patient.CodiceTEAM) });
                        return sRetVal;
                    // Delete shares the Update path: both break out of the switch into the
                    // fragment builder below.
                    case PatientManager_OperationType.Delete:
                    case PatientManager_OperationType.Update:
                        break;
                    // This throw is inside the try, so the surrounding catch replaces it and
                    // callers see the generic error text.
                    default:
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                            "PatientManager_OperationType non riconosciuto");
                }

                // The header takes product, timestamp to the second, structure marker, full
                // timestamp, manager marker and escaped sender code, and the identifier section
                // opens right after it.
                sRetVal = string.Format(SOAP_PATIENTSTRUCTURE_HEADER, productNameAndVersion, sTimeStamp.Substring(0, 14), operationType == PatientManager_OperationType.Insert ? SOAP_PATIENTSTRUCTURE_INSERT : SOAP_PATIENTSTRUCTURE_UPDATE, sTimeStamp, operationType == PatientManager_OperationType.Insert ? SOAP_PATIENTMANAGER_PATIENTFEED : SOAP_PATIENTMANAGER_UPDATE, SecurityElement.Escape(aslSenderCode));
                sRetVal += SOAP_BODYIDENTIFIERS_START;
                // Identifiers are appended in a fixed order, each only when present: IdPersona,
                // upper-cased fiscal code, health card, IdMaster, then residence ASL.
                if (patient.IdPersona != null)
                {
                    sRetVal = sRetVal + string.Format(SOAP_MESSAGE_IDENTIFIERS_REGIONALE, patient.IdPersona);
                }

                if (!String.IsNullOrEmpty(patient.CodiceFiscale))
                {
                    sRetVal = sRetVal + string.Format(SOAP_MESSAGE_IDENTIFIERS_CODICEFISCALE, SecurityElement.Escape(patient.CodiceFiscale.ToUpper()));
                }

                if (!String.IsNullOrEmpty(patient.TesseraSanitaria))
                {
                    // The second slot joins two zero-padded three-digit numbers. For example,
                    // region 80 and ASL 101 give "080101". If either value is null or not
                    // positive, the slot is "000000".
                    string sTemp = sRetVal + string.Format(SOAP_MESSAGE_IDENTIFIERS_EHC, new object[]
                    {
                        SecurityElement.Escape(patient.TesseraSanitaria),
                        ((patient.CodiceRegioneASLAssistenza == null || patient.CodiceRegioneASLAssistenza <= 0) || patient.CodiceASLAssistenza == null) || patient.CodiceASLAssistenza <= 0
                            ? "000000"
                            : (patient.CodiceRegioneASLAssistenza.Value.ToString("000") + patient.CodiceASLAssistenza.Value.ToString("000"))
                    });

                    sRetVal = sTemp;
                }

                if (!String.IsNullOrEmpty(patient.IdMaster))
                {
                    sRetVal = sRetVal + string.Format(SOAP_MESSAGE_IDENTIFIERS_USL, SecurityElement.Escape(patient.IdMaster));
                }

                // Residence ASL is written only when both values are positive, passed as two
                // separate three-digit strings.
                if (patient.CodiceRegioneASLResidenza != null && patient.CodiceRegioneASLResidenza > 0 && patient.CodiceASLResidenza != null && patient.CodiceASLResidenza > 0)
                {
                    sRetVal = sRetVal + string.Format(SOAP_MESSAGE_IDENTIFIERS_ASL, patient.CodiceRegioneASLResidenza.Value.ToString("000"), patient.CodiceASLResidenza.Value.ToString("000"));
                }

                // Sesso is upper-cased without a null guard; a null value throws and surfaces as
                // the generic error.
                sRetVal += string.Format(SOAP_BODY_SUBJECT, DataHelper.TranslateToLHAFormatXML(patient.Cognome), DataHelper.TranslateToLHAFormatXML(patient.Nome), DataHelper.ToString(patient.DataNascita, "yyyyMMdd", CultureInfo.InvariantCulture), SecurityElement.Escape(patient.Sesso.ToUpper()));

                // The birth municipality is written only when its code is positive, padded to six
                // digits.
                if (patient.CodiceInternoComuneNascita != null && patient.CodiceInternoComuneNascita > 0)
                {
                    sRetVal += string.Format(SOAP_MESSAGE_COMUNE_NASCITA, patient.CodiceInternoComuneNascita.Value.ToString("000000"));
                }

                // && binds tighter than ||, so the residence block is written when the
                // municipality code is positive, or a street is set, or a CAP is set. Any part
                // that is missing becomes empty text in the fragment.
                if (patient.CodiceInternoComuneResidenza != null && patient.CodiceInternoComuneResidenza > 0 || !string.IsNullOrEmpty(patient.IndirizzoResidenza) || !string.IsNullOrEmpty(patient.CapResidenza))
                {
                    string sTemp = sRetVal + string.Format(SOAP_SUBJECT_ADDRESS_RESIDENZA, string.IsNullOrEmpty(patient.IndirizzoResidenza) ? string.Empty : DataHelper.TranslateToLHAFormatXML(patient.IndirizzoResidenza), string.IsNullOrEmpty(patient.CapResidenza) ? string.Empty : SecurityElement.Escape(patient.CapResidenza), (patient.CodiceInternoComuneResidenza == null || patient.CodiceInternoComuneResidenza <= 0) ? string.Empty : patient.CodiceInternoComuneResidenza.Value.ToString("000000"));

                    sRetVal = sTemp;
                }

                // The domicile block follows the same rule as residence, using the domicile
                // fields.
                if (patient.CodiceInternoComuneDomicilio != null && patient.CodiceInternoComuneDomicilio > 0 || !string.IsNullOrEmpty(patient.IndirizzoDomicilio) || !string.IsNullOrEmpty(patient.CapDomicilio))
                {
                    string sTemp = sRetVal + string.Format(SOAP_SUBJECT_ADDRESS_DOMICILIO, string.IsNullOrEmpty(patient.IndirizzoDomicilio) ? string.Empty : DataHelper.TranslateToLHAFormatXML(patient.IndirizzoDomicilio), string.IsNullOrEmpty(patient.CapDomicilio) ? string.Empty : SecurityElement.Escape(patient.CapDomicilio), (patient.CodiceInternoComuneDomicilio == null || patient.CodiceInternoComuneDomicilio <= 0) ? string.Empty : patient.CodiceInternoComuneDomicilio.Value.ToString("000000"));

                    sRetVal = sTemp;
                }

                // Up to three phone numbers are written, each only when non-empty, and all use the
                // same fragment.
                if (!String.IsNullOrEmpty(patient.Telefono1))
                {
                    sRetVal = sRetVal + string.Format(SOAP_SUBJECT_TELEFONORIFERIMENTO, SecurityElement.Escape(patient.Telefono1));
                }

                if (!String.IsNullOrEmpty(patient.Telefono2))
                {
                    sRetVal = sRetVal + string.Format(SOAP_SUBJECT_TELEFONORIFERIMENTO, SecurityElement.Escape(patient.Telefono2));
                }

                if (!String.IsNullOrEmpty(patient.Telefono3))
                {
                    sRetVal = sRetVal + string.Format(SOAP_SUBJECT_TELEFONORIFERIMENTO, SecurityElement.Escape(patient.Telefono3));
                }

                if (!String.IsNullOrEmpty(patient.CodiceInternoNazionalita))
                {
                    sRetVal = sRetVal + string.Format(SOAP_SUBJECT_CODICENAZIONALITA, SecurityElement.Escape(patient.CodiceInternoNazionalita));
                }

                // These two fixed fragments are always written, whether or not any provider data
                // follows.
                sRetVal += SOAP_BODY_QUERYID_DATA_CONTROLLO;
                sRetVal += SOAP_SUBJECT_PROVIDERROLE_START;
                // The block with the MMG fiscal code is written only when that code is present;
                // the name and district inside it fall back to empty text.
                if (!String.IsNullOrEmpty(patient.CodiceFiscaleMedicoMMG))
                {
                    sRetVal += string.Format(SOAP_SUBJECT_AUXILIARY, new object[] {
                    SecurityElement.Escape(patient.CodiceFiscaleMedicoMMG),
                    string.IsNullOrEmpty(patient.CognomeNomeMedicoMMG) ? string.Empty : DataHelper.TranslateToLHAFormatXML(patient.CognomeNomeMedicoMMG),
                    string.IsNullOrEmpty(patient.CodiceDistrettoASLResidenza) ? string.Empty : SecurityElement.Escape(patient.CodiceDistrettoASLResidenza)});
                }

                // A positive MMG code adds its own gateway fragment, independent of the
                // fiscal-code block.
                if (patient.CodiceMedicoMMG != null && patient.CodiceMedicoMMG > 0)
                {
                    sRetVal = sRetVal + string.Format(SOAP_PROVIDER_GATEWAY, patient.CodiceMedicoMMG);
                }

                // Update adds PosizioneAssistenziale only when it is present, while Delete reaches
                // the else branch and always gets SOAP_ROOT_SUPPORTO.
                if (operationType == PatientManager_OperationType.Update)
                {
                    if (!String.IsNullOrEmpty(patient.PosizioneAssistenziale))
                    {
                        sRetVal = sRetVal + string.Format(SOAP_CODICEISCRIZIONELOCALE_EXTENSION, SecurityElement.Escape(patient.PosizioneAssistenziale));
                    }
                }
                else
                {
                    sRetVal += SOAP_ROOT_SUPPORTO;
                }

                // SOAP_SUBJECT_LOGOUT is always written. The enrollment fragment follows only when
                // a date later than DateTime.MinValue is set.
                sRetVal += SOAP_SUBJECT_LOGOUT;
                if (patient.DataSceltaMedicoMMG != null && patient.DataSceltaMedicoMMG > DateTime.MinValue)
                {
                    sRetVal += string.Format(SOAP_SUBJECT_PROVIDERPERSON_PCPENROLLMENT, (string.IsNullOrEmpty(patient.CognomeNomeMedicoMMG) ? string.Empty : DataHelper.TranslateToLHAFormatXML(patient.CognomeNomeMedicoMMG)), DataHelper.ToString(patient.DataSceltaMedicoMMG, "yyyyMMdd", CultureInfo.InvariantCulture));
                }

                // This literal closes every element opened by the header and fragments, from the
                // innermost to the outermost, and ends the envelope.
                sRetVal += "</Subject></PRPA_MT101102IT></subjectOf></patient></subject></PRPA_MT101101IT></patientMsg></patientStructureCreate></controlActProcess></PRPA_IN101102IT></HL7Message></PRPA_x0020_IN101102_x0020_HL7_x0020_Message></QCBA_x0020_IN020000IT></soap:Body></soap:Envelope>";
            }
            catch (Exception ex)
            {
                // This handler also catches the unrecognized-operation throw above, so every
                // failure here carries the generic text.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal,
                                                 Resources.BrisaRexLangResources.GENERIC_ERROR + "CreateHl7Message");
            }

            return sRetVal;
        }
        /// <summary>
        /// Each call replaces the list, and XmlParser drives the two handlers over the message.
        /// Because the buffers and the current patient are instance fields, two parses running at
        /// the same time on one instance would mix their values.
        /// </summary>
        public X1V1PatientList GetPatientList(string hl7Message)
        {
            _patientList = new X1V1PatientList();

            XmlParser xmlParser = new XmlParser(OnStartElement, OnEndElement);

            xmlParser.Parse(hl7Message);

            return _patientList;
        }

        /// <summary>
        /// e._currentState holds the names of the open elements joined by STATE_SEPARATOR. Each
        /// case tests the parent path and then the name of the element being opened, so a value is
        /// read only under its expected parent chain. Afterwards the element name is appended to
        /// the path, unless addToState is false.
        /// </summary>
        private void OnStartElement(XmlReaderWrapper e)
        {
            try
            {
                bool addToState = true;

                switch (e._currentState)
                {
                    // At root, the person element starts a new patient. SOAP_PERSON is appended to
                    // the path directly, and addToState is turned off so the element name is not
                    // added a second time.
                    case STATE_ROOT:
                        if (e._xmlReader.Name == SOAP_PATIENTMANAGER_PERSON)
                        {
                            // nuovo paziente
                            e._currentState += SOAP_PERSON;
                            addToState = false;
                            _currentPatient = new X1V1Patient();
                        }
                        break;

                    // In the ACK state, only the error element is read, and its text becomes the
                    // list's query outcome.
                    case STATE_ACK:
                        if (e._xmlReader.Name == SOAP_MESSAGE_ACK_ERROR)
                        {
                            _patientList.Hl7QueryResultOutcome = ReadElementValue(e);
                        }
                        break;

                    // The result code must parse as an integer; for example, "3" gives 3, while
                    // "x" raises ERR_INVALID_RESULT_CODE. That error is then wrapped again by the
                    // outer catch, which adds the state path.
                    case STATE_ACK_DETAIL:
                        switch (e._xmlReader.Name)
                        {
                            case SOAP_MESSAGE_ACK_ERRORRESULT: // estraggo risultato di errore
                                _resultCode = ReadElementValue(e);
                                try
                                {
                                    _patientList.Hl7QueryResultCode = Convert.ToInt32(_resultCode);
                                }
                                catch
                                {
                                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_INVALID_RESULT_CODE, _resultCode));
                                }
                                break;

                            case SOAP_MESSAGE_ACK_MESSAGE: // estraggo risultato Hl7 di errore
                                _patientList.Hl7QueryResultDescription = ReadElementValue(e);
                                break;
                        }
                        break;

                    // Opening an identifier or address element clears its buffer, so values from
                    // the previous identifier or address cannot carry over. Gender is read
                    // straight into the patient.
                    case STATE_PERSON:
                        switch (e._xmlReader.Name)
                        {
                            case HL7_MESSAGE_PATIENT_IDS:
                                _identifierValue = string.Empty;
                                _identifierAslCode = string.Empty;
                                _identifierRoot = string.Empty;
                                _identifierValidFrom = string.Empty;
                                _identifierValidTo = string.Empty;
                                break;

                            case HL7_PATIENT_PATIENTNAME_GENDER:
                                _currentPatient.Sesso = ReadElementValue(e);
                                break;

                            case SOAP_SUBJECT_ADDRESS:
                                _addressStreet = string.Empty;
                                _addressRegion = string.Empty;
                                _addressCity = string.Empty;
                                _addressPostalCode = string.Empty;
                                _addressCountry = string.Empty;
                                _addressUse = string.Empty;
                                _addressMunicipalityCode = string.Empty;
                                break;
                        }
                        break;

                    // The children of an identifier are buffered and interpreted only when the
                    // identifier element closes.
                    case STATE_PERSON_IDENTIFIER:
                        switch (e._xmlReader.Name)
                        {
                            case HL7_IDENTIFIER_EXTENSION:
                                _identifierValue = ReadElementValue(e);
                                break;

                            case HL7_IDENTIFIER_ROOT:
                                _identifierRoot = ReadElementValue(e);
                                break;

                            case HL7_IDENTIFIER_VALIDFROM:
                                _identifierValidFrom = ReadElementValue(e);
                                break;

                            case HL7_IDENTIFIER_VALIDTO:
                                _identifierValidTo = ReadElementValue(e);
                                break;
                        }
                        break;

                    // The ASL code sits one level deeper and is later split into two three-digit
                    // parts when the identifier closes.
                    case STATE_PERSON_IDENTIFIER_ASL:
                        if (e._xmlReader.Name == HL7_PATIENT_IDENTIFIER_MEDICALRECORDID_ASL)
                        {
                            _identifierAslCode = ReadElementValue(e);
                        }
                        break;

                    case STATE_PERSON_GIVENNAME:
                        if (e._xmlReader.Name == HL7_PATIENT_NAME_GIVEN)
                        {
                            _currentPatient.Nome = ReadElementValue(e);
                        }
                        break;

                    case STATE_PERSON_FAMILYNAME:
                        if (e._xmlReader.Name == HL7_PATIENT_NAME_FAMILY)
                        {
                            _currentPatient.Cognome = ReadElementValue(e);
                        }
                        break;

                    // The birth date is converted with the yyyyMMdd pattern through
                    // DataHelper.ToNullableDateTime.
                    case STATE_PERSON_BIRTHTIME:
                        if (e._xmlReader.Name == HL7_PATIENT_PATIENTNAME_BIRTHTIME)
                        {
                            _currentPatient.DataNascita = DataHelper.ToNullableDateTime(ReadElementValue(e), "yyyyMMdd");
                        }
                        break;

                    // Address parts are only buffered here; they are assigned to the patient when
                    // the address element closes, according to _addressUse.
                    case STATE_PERSON_ADDRESS:
                        switch (e._xmlReader.Name)
                        {
                            case SOAP_ADDRESS_ADDRESSDETAIL_STREETADDRESSLINE:
                                _addressStreet = ReadElementValue(e);
                                break;

                            case SOAP_ADDRESS_ADDRESSDETAIL_REGION:
                                _addressRegion = ReadElementValue(e);
                                break;

                            case SOAP_ADDRESS_ADDRESSDETAIL_CITY:
                                _addressCity = ReadElementValue(e);
                                break;

                            case SOAP_ADDRESS_ADDRESSDETAIL_POSTALCODE:
                                _addressPostalCode = ReadElementValue(e);
                                break;

                            case SOAP_ADDRESS_ADDRESSDETAIL_COUNTRY:
                                _addressCountry = ReadElementValue(e);
                                break;

                            case SOAP_ADDRESS_ADDRESSUSE:
                                _addressUse = ReadElementValue(e);
                                break;

                            case SOAP_ADDRESS_ADDRESSDETAIL_CENSUSTRACKCOUNTRYPART:
                                _addressMunicipalityCode = ReadElementValue(e);
                                break;
                        }
                        break;

                    // Each landline number fills the first empty slot among three. A fourth number
                    // matches no branch, so its text is not read.
                    case STATE_PERSON_TELECOM:
                        if (e._xmlReader.Name == SOAP_SUBJECT_PERSONALRELATIONSHIP_TELECON_DIRECTLANDLINEPHONE)
                        {
                            if (string.IsNullOrEmpty(_currentPatient.Telefono1))
                            {
                                _currentPatient.Telefono1 = ReadElementValue(e);
                            }
                            else if (string.IsNullOrEmpty(_currentPatient.Telefono2))
                            {
                                _currentPatient.Telefono2 = ReadElementValue(e);
                            }
                            else if (string.IsNullOrEmpty(_currentPatient.Telefono3))
                            {
                                _currentPatient.Telefono3 = ReadElementValue(e);
                            }
                        }
                        break;

                    // The nationality code is kept as the raw string read from the element.
                    case STATE_PERSON_CITIZENSHIP:
                        if (e._xmlReader.Name == SOAP_SUBJECT_PERSONALRELATIONSHIP_CITIZENSHIP_NATION)
                        {
                            string sCodice = ReadElementValue(e);
                            try
                            {
                                _currentPatient.CodiceInternoNazionalita = sCodice;
                            }
                            catch
                            {
                                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, ERR_INVALID_NATIONALITY + sCodice);
                            }
                        }
                        break;

                    case STATE_PERSON_DECEASED:
                        if (e._xmlReader.Name == SOAP_GATEWAY_DECEASE_EVENTDATE)
                        {
                            _currentPatient.DataDecesso = DataHelper.ToNullableDateTime(ReadElementValue(e), "yyyyMMdd");
                        }
                        break;

                    // Opening a provider period or coverage event clears its buffer, while the
                    // login element sets PosizioneAssistenziale at once.
                    case STATE_SUBJECTOF:
                        switch (e._xmlReader.Name)
                        {
                            case SOAP_SUBJECT_PROVIDERROLE_PROVIDERPATIENTPERIOD: // estraggo medico MMG
                                _providerId = string.Empty;
                                _providerFamilyName = string.Empty;
                                _providerGivenName = string.Empty;
                                _providerIdRoot = string.Empty;
                                _providerDistrict = string.Empty;
                                break;

                            case SOAP_SUBJECT_LOGOUT_LOGIN:
                                _currentPatient.PosizioneAssistenziale = ReadElementValue(e);
                                break;

                            case SOAP_SUBJECT_COVERAGEEVENT: // estraggo Esenzioni
                                _exemptionCode = string.Empty;
                                _exemptionEndDate = string.Empty;
                                break;
                        }
                        break;

                    // Provider values are buffered and assigned to the patient only when the
                    // provider period closes, according to _providerIdRoot.
                    case STATE_PROVIDER:
                        switch (e._xmlReader.Name)
                        {
                            case SOAP_SUBJECT_PROVIDER_DELEGATED_WORK:
                                _providerId = ReadElementValue(e);
                                break;

                            case SOAP_SUBJECT_PROVIDERORGANIZATION_NAME_FAMILYNAME:
                                _providerGivenName = ReadElementValue(e);
                                break;

                            case SOAP_SUBJECT_PROVIDERORGANIZATION_ID_EXTENSION:
                                _providerIdRoot = ReadElementValue(e);
                                break;
                        }
                        break;

                    case STATE_PROVIDER_NAME:
                        if (e._xmlReader.Name == SOAP_SUBJECT_PROVIDERORGANIZATION_NAME)
                        {
                            _providerFamilyName = ReadElementValue(e);
                        }
                        break;

                    case STATE_PROVIDER_DISTRICT:
                        if (e._xmlReader.Name == SOAP_DISTRICTIDENTIFIER)
                        {
                            _providerDistrict = ReadElementValue(e);
                        }
                        break;

                    // The exemption code and its end date come from separate states and are
                    // combined when the coverage event closes.
                    case STATE_COVERAGE:
                        if (e._xmlReader.Name == SOAP_SUBJECT_COVERAGEEVENT_ID_EXTENSION)
                        {
                            _exemptionCode = ReadElementValue(e);
                        }
                        break;

                    case STATE_COVERAGE_PERIOD:
                        if (e._xmlReader.Name == SOAP_SUBJECT_COVERAGEEVENT_PERIOD_RELEVANCEVALIDPERIODHIGH)
                        {
                            _exemptionEndDate = ReadElementValue(e);
                        }
                        break;

                    // The start and end of the provider period become the MMG choice date and the
                    // end-of-care date, both converted with yyyyMMdd.
                    case STATE_PROVIDER_PERIOD:
                        switch (e._xmlReader.Name)
                        {
                            case SOAP_SUBJECT_PROVIDERROLE_PERIOD: // estraggo DataSceltaMedicoMMG
                                _currentPatient.DataSceltaMedicoMMG = DataHelper.ToNullableDateTime(ReadElementValue(e), "yyyyMMdd");
                                break;

                            case SOAP_SUBJECT_PROVIDERROLE_PERIOD_HIGH: // estraggo DataTerminazioneAssistenza
                                _currentPatient.DataTerminazioneAssistenza = DataHelper.ToNullableDateTime(ReadElementValue(e), "yyyyMMdd");
                                break;
                        }
                        break;
                }

                // The path grows here even when ReadElementValue has already moved the reader onto
                // the element's end tag.
                if (addToState)
                    e._currentState = e._currentState + STATE_SEPARATOR + e._xmlReader.Name;
            }
            catch (Exception exc)
            {
                // Every failure, including the BrisaRexExceptions raised inside the cases, is
                // wrapped again with ERR_START_ELEMENT and the current path.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, ERR_START_ELEMENT + e._currentState, exc);
            }
        }


        /// <summary>
        /// Removes the last path segment when it equals the name of the closing element, then
        /// finalizes the buffered group that belongs to the new parent path. A closing name that
        /// does not match raises ERR_UNEXPECTED_END_ELEMENT.
        /// </summary>
        private void OnEndElement(XmlReaderWrapper e)
        {
            try
            {
                #region mappo stato

                string currentValueForTreatment = string.Empty;

                // A closing hl7:status is compared as SOAP_STATUS_ELEMENT; every other element is
                // compared by its own name.
                if (e._xmlReader.Name == "hl7:status")
                    currentValueForTreatment = SOAP_STATUS_ELEMENT;
                else
                    currentValueForTreatment = e._xmlReader.Name;
                // Takes the text after the last '/'. For example, path "A/B/C" closing "C"
                // compares "C" with "C" and leaves "A/B".
                int index = e._currentState.LastIndexOf('/');
                string value = e._currentState.Substring(index + 1);

                if (currentValueForTreatment == value)
                {
                    e._currentState = e._currentState.Substring(0, index);

                    switch (e._currentState)
                    {
                        // When the person element closes at root, the finished patient is added to
                        // the list.
                        case STATE_ROOT:
                            if (currentValueForTreatment == SOAP_PERSON_NAME)
                            {
                                // aggiungo il paziente alla lista
                                _patientList.Add(_currentPatient);
                            }
                            break;

                        case STATE_PERSON:
                            // The identifier is interpreted by its root value. An empty value
                            // leaves IdPersona unset, while a non-numeric value raises
                            // ERR_INVALID_IDPERSONA.
                            if (currentValueForTreatment == HL7_MESSAGE_PATIENT_IDS)
                            {
                                // identificativi
                                switch (_identifierRoot)
                                {
                                    case SOAP_GATEWAY_IDENTIFIER_LEVEL_2:
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(_identifierValue))
                                            {
                                                _currentPatient.IdPersona = Convert.ToInt64(_identifierValue);
                                            }
                                        }
                                        catch
                                        {
                                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_INVALID_IDPERSONA, _identifierValue));
                                        }
                                        break;

                                    case SOAP_GATEWAY_IDENTIFIER_LEVEL_3:
                                        _currentPatient.IdMaster = _identifierValue;
                                        break;

                                    case SOAP_GATEWAY_IDENTIFIER_LEVEL_5:
                                        _currentPatient.IdRegionalePersona = _identifierValue;
                                        break;

                                    case SOAP_GATEWAY_CITIZEN_FISCALCODE_LEVEL_1:
                                        _currentPatient.CodiceFiscale = _identifierValue;
                                        break;

                                    // The health card takes the identifier value, and its
                                    // six-character ASL code is split three and three. For
                                    // example, "080101" gives region 80 and ASL 101. An empty code
                                    // is allowed, and any other length, such as "8101", raises the
                                    // length error.
                                    case SOAP_GATEWAY_IDENTIFIER_LEVEL_4:
                                        _currentPatient.TesseraSanitaria = _identifierValue;
                                        if (_identifierAslCode.Length == 6)
                                        {
                                            try
                                            {
                                                _currentPatient.CodiceRegioneASLAssistenza = Convert.ToInt32(_identifierAslCode.Substring(0, 3));
                                                _currentPatient.CodiceASLAssistenza = Convert.ToInt32(_identifierAslCode.Substring(3, 3));
                                            }
                                            catch
                                            {
                                                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_INVALID_ASL_ASSISTENZA, _identifierAslCode));
                                            }
                                        }
                                        else
                                        {
                                            if (_identifierAslCode.Length != 0)
                                            {
                                                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_INVALID_ASL_ASSISTENZA_LENGTH, _identifierAslCode));
                                            }
                                        }
                                        break;

                                    // Residence ASL uses the same split and length rules as the
                                    // health card, but writes the residence fields.
                                    case SOAP_GATEWAY_IDENTIFIER_LEVEL_6:
                                        if (_identifierAslCode.Length == 6)
                                        {
                                            try
                                            {
                                                _currentPatient.CodiceRegioneASLResidenza = Convert.ToInt32(_identifierAslCode.Substring(0, 3));
                                                _currentPatient.CodiceASLResidenza = Convert.ToInt32(_identifierAslCode.Substring(3, 3));
                                            }
                                            catch
                                            {
                                                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_INVALID_ASL_RESIDENZA, _identifierAslCode));
                                            }
                                        }
                                        else
                                        {
                                            if (_identifierAslCode.Length != 0)
                                            {
                                                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_INVALID_ASL_RESIDENZA_LENGTH, _identifierAslCode));
                                            }
                                        }
                                        break;

                                    // STP and TEAM also take the validity dates buffered from the
                                    // identifier, converted with yyyyMMdd.
                                    case SOAP_GATEWAY_IDENTIFIER_LEVEL_7:
                                        _currentPatient.CodiceSTP = _identifierValue;
                                        _currentPatient.DataInizioValiditaSTP = DataHelper.ToNullableDateTime(_identifierValidFrom, "yyyyMMdd");
                                        _currentPatient.DataFineValiditaSTP = DataHelper.ToNullableDateTime(_identifierValidTo, "yyyyMMdd");
                                        break;

                                    case SOAP_GATEWAY_IDENTIFIER_LEVEL_8:
                                        _currentPatient.CodiceTEAM = _identifierValue;
                                        _currentPatient.DataEmissioneTEAM = DataHelper.ToNullableDateTime(_identifierValidFrom, "yyyyMMdd");
                                        _currentPatient.DataScadenzaTEAM = DataHelper.ToNullableDateTime(_identifierValidTo, "yyyyMMdd");
                                        break;
                                }
                            }
                            else if (currentValueForTreatment == SOAP_SUBJECT_ADDRESS)
                            {
                                // indirizzi
                                LocalCommandHelper localCommandHelper = new LocalCommandHelper(_connectionStringBuilder, _log);

                                // A new LocalCommandHelper is created for each closed address, and
                                // dispatch follows _addressUse; an unrecognized use sets nothing.
                                switch (_addressUse)
                                {
                                    // The birthplace municipality must parse as an integer,
                                    // otherwise ERR_INVALID_COMUNE_NASCITA is raised. FillData
                                    // then receives the municipality object.
                                    case SOAP_ADDRESS_RECORD_BIRTHPLACE:
                                        try
                                        {
                                            _currentPatient.ComuneNascita.CodiceInternoComune = Convert.ToInt32(_addressMunicipalityCode);
                                        }
                                        catch
                                        {
                                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_INVALID_COMUNE_NASCITA, _addressMunicipalityCode));
                                        }
                                        localCommandHelper.FillData(_currentPatient.ComuneNascita);
                                        break;

                                    // For domicile and residence, a municipality code that does
                                    // not parse is ignored by the empty catch; street, CAP and
                                    // FillData are still applied.
                                    case SOAP_ADDRESS_ADDRESSUSE_DOMICILIARIO:
                                        _currentPatient.IndirizzoDomicilio = _addressStreet;
                                        try
                                        {
                                            _currentPatient.ComuneDomicilio.CodiceInternoComune = Convert.ToInt32(_addressMunicipalityCode);
                                        }
                                        catch
                                        { }
                                        localCommandHelper.FillData(_currentPatient.ComuneDomicilio);
                                        _currentPatient.CapDomicilio = _addressPostalCode;
                                        break;

                                    case SOAP_ADDRESS_ADDRESSUSE_RESIDENZA:
                                        _currentPatient.IndirizzoResidenza = _addressStreet;
                                        try
                                        {
                                            _currentPatient.ComuneResidenza.CodiceInternoComune = Convert.ToInt32(_addressMunicipalityCode);
                                        }
                                        catch
                                        { }
                                        localCommandHelper.FillData(_currentPatient.ComuneResidenza);
                                        _currentPatient.CapResidenza = _addressPostalCode;
                                        break;
                                }
                            }
                            break;

                        // The provider is interpreted by its id root. The fiscal-code root stores
                        // the fiscal code, the trimmed joined name and the district, while the
                        // MMG-code root requires an integer id.
                        case STATE_SUBJECTOF:
                            if (currentValueForTreatment == SOAP_SUBJECT_PROVIDERROLE_PROVIDERPATIENTPERIOD)
                            {
                                // medico MMG
                                switch (_providerIdRoot)
                                {
                                    case SOAP_PROVIDER_ROOT_FISCALCODE:
                                        _currentPatient.CodiceFiscaleMedicoMMG = _providerId;
                                        _currentPatient.CognomeNomeMedicoMMG = (_providerFamilyName + SOAP_VALUE_SPACE + _providerGivenName).Trim();
                                        _currentPatient.CodiceDistrettoASLResidenza = _providerDistrict;
                                        break;

                                    case SOAP_PROVIDER_ROOT_MMGCODE:
                                        try
                                        {
                                            _currentPatient.CodiceMedicoMMG = Convert.ToInt32(_providerId);
                                        }
                                        catch
                                        {
                                            throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_INVALID_CODICE_MMG, _providerId));
                                        }
                                        break;
                                }
                            }
                            else if (currentValueForTreatment == SOAP_SUBJECT_COVERAGEEVENT)
                            {
                                // esenzioni
                                EsenzionePersona esenzionePersona = new EsenzionePersona();

                                int posizione;

                                // The code is split at the first dot only when the dot is past
                                // position 0. For example, "A12.345" gives exemption "A12" and
                                // diagnosis "345", while ".5" or "A12" is kept whole as the
                                // exemption code.
                                if ((posizione = _exemptionCode.IndexOf('.')) > 0)
                                {
                                    esenzionePersona.CodiceEsenzione = _exemptionCode.Substring(0, posizione);
                                    esenzionePersona.CodiceDiagnosi = _exemptionCode.Substring(posizione + 1);
                                }
                                else
                                {
                                    esenzionePersona.CodiceEsenzione = _exemptionCode;
                                }

                                // One exemption is appended for each closed coverage event, with
                                // its end date converted with yyyyMMdd.
                                esenzionePersona.DataFineValidita = DataHelper.ToNullableDateTime(_exemptionEndDate, "yyyyMMdd");

                                _currentPatient.EsenzioniPersona.Add(esenzionePersona);
                            }
                            break;
                    }
                }
                else
                {
                    // A closing element that does not match the last path segment means the path
                    // and the document are out of step, so parsing stops here.
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format(ERR_UNEXPECTED_END_ELEMENT, e._xmlReader.Name, currentValueForTreatment));
                }
                #endregion mappo stato

            }
            catch (Exception exc)
            {
                // This wraps both the specific errors above and the mismatch error, adding
                // ERR_END_ELEMENT and the path at the time of failure.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, ERR_END_ELEMENT + e._currentState, exc);
            }
        }

        /// <summary>
        /// XmlReader.ReadString reads the element's text. When it stops on the end tag, _skipRead
        /// records that the reader already stands there.
        /// </summary>
        private string ReadElementValue(XmlReaderWrapper e)
        {
            string retVal = e._xmlReader.ReadString();

            if (e._xmlReader.NodeType == XmlNodeType.EndElement)
                e._skipRead = true;

            return retVal;
        }
        /// <summary>
        /// The status is read from the same path as the MPI variant. For "-1" or "1", the error
        /// code must parse as an integer, and code 1 marks a warning. Convert.ToInt32 turns a
        /// missing code (null) into 0, so no warning and no throw; a non-numeric code throws. Any
        /// other status returns ACK_UNKNOWN_RESPONSE in ErrorMsg.
        /// </summary>
        public string GetACKResponse(string IncomingMessage, out string ErrorMsg, out bool isWarning)
        {
            System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
            isWarning = false;
            oDoc.InnerXml = IncomingMessage;

            string strTypeCode = GetXmlNodeValue(oDoc.DocumentElement, "SOAP-ENV:Body/QUQI_MT031100IT/patientMsg/patient/status");
            switch (strTypeCode)
            {
                case "0":
                    ErrorMsg = string.Empty;
                    break;

                case "-1":
                case "1":
                    string strErrorCode = GetXmlNodeValue(oDoc.DocumentElement, ACK_ERROR_CODE_PATH);

                    int iErrorCode;

                    try
                    {
                        iErrorCode = Convert.ToInt32(strErrorCode);

                        if (iErrorCode == 1)
                            isWarning = true;
                    }
                    catch
                    {
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, string.Format("Codice di errore non valido: {0}", strErrorCode));
                    }


                    // For statuses "-1" and "1", ErrorMsg is the description node, or null when
                    // that node is missing.
                    ErrorMsg = GetXmlNodeValue(oDoc.DocumentElement, ACK_ERROR_DESCRIPTION_PATH);

                    break;

                default:
                    ErrorMsg = ACK_UNKNOWN_RESPONSE;
                    break;
            }
            return strTypeCode;
        }

        /// <summary>
        /// Same conversion rules as GetMPIIdentifier, but on a different response path: a missing
        /// id gives 0, and non-numeric or overflowing text gives null.
        /// </summary>
        public Int64? GetIdPersona(string IncomingMessage)
        {
            XmlDocument oDoc = new XmlDocument();
            oDoc.InnerXml = IncomingMessage;

            string idPersonFromResponse = GetXmlNodeValue(oDoc.DocumentElement,
                "SOAP-ENV:Body/QCBA_IN020000IT/ControlActProcess/subject/PRPA_IN201303IT/Patientstructurerevise/PatientMsg/patient/Id/Value");

            Int64? idRetVal = null;
            try
            {
                idRetVal = Convert.ToInt64(idPersonFromResponse);
            }
            catch
            {

            }
            return idRetVal;
        }

        /// <summary>
        /// Turns a slash-separated path into an XPath expression: XPATH_ROOT followed by each
        /// segment through XPATH_STEP_FORMAT. It returns the InnerText of the first match, or null
        /// when nothing matches or the node is null.
        /// </summary>
        private static string GetXmlNodeValue(XmlNode oNode, string strCompleteRecName)
        {
            if (oNode == null)
                return null;

            string[] astrRecNames = strCompleteRecName.Split('/');
            string strRecName = XPATH_ROOT;
            foreach (string strTmp in astrRecNames)
            {
                strRecName += string.Format(XPATH_STEP_FORMAT, strTmp);
            }

            // SelectSingleNode is called without a namespace manager, so the expression is
            // evaluated exactly as built from the path segments.
            XmlNode oReqNode = oNode.SelectSingleNode(strRecName);
            return oReqNode != null ? oReqNode.InnerText : null;
        }

        #endregion
    }
}
