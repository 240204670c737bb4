/*
 * Wraps an MPI SOAP web service so patients can be searched, inserted and updated through HL7
 * messages. Each operation follows the same path: an HL7 message is built by Hl7Helper, passed
 * through HandleSecurity, sent with SendSoapMessage to WebServiceEndpoint using SecurityToken, and
 * its ACK is checked for an MPI error. MPINamespaceID and MPIUniversalID name the assigning
 * authority whose identifier counts as the numeric MPIPatientId: FindPatients maps matching
 * response identifiers into that property, and UpdatePatient turns the property back into an
 * identifier. SendingFacility, the endpoint and these two authority values must be set before
 * calling the operations that check them. Errors reach callers as BrisaRexException, with
 * unexpected exceptions wrapped around the original.
 */
using System;
using System.Xml;
using Eu.Teltaza.X1V1Gateway.DAL;

using Eu.Teltaza.BrisaRex.Resources;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Client type X1V1MPIManager - can be used to consume MPI SOAP WS and to find/insert/update patient data
    /// </summary>
    public class X1V1MPIManager: BrisaRexClientBase
    {
        /// <summary>
        /// Identifier of the client application
        /// </summary>
        public string SendingFacility { get; set; }
        /// <summary>
        /// Fields that are required for the appopriate SOAP operation
        /// </summary>
        public X1V1PatientRequiredFlags RequiredFields { get; set; }
        /// <summary>
        /// The identifier of the Namespace for the MPI records (e.g. the identifier of the MPI instance)
        /// </summary>
        public string MPINamespaceID { get; set; }
        /// <summary>
        /// The identifier of the Root in the Namespace
        /// </summary>
        public string MPIUniversalID { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public X1V1MPIManager()
            : base()
        {
            // InsertPatient reads RequiredFields without a null check, so an instance is created
            // here and its default flags apply until a caller replaces it.
            RequiredFields = new X1V1PatientRequiredFlags();
        }


        /// <summary>
        /// Passes 0 as MaxResults, which the other overload treats as no limit on returned records.
        /// </summary>
        public X1V1MPIPatientList FindPatients(X1V1MPIPatientQueryFilter SearchFilter)
        {
            return FindPatients(SearchFilter, 0);
        }
        /// <summary>
        /// Hl7 query by demographic data
        /// </summary>
        /// <param name="SearchFilter">
        /// A query search filter - composed one or more criteria.
        /// </param>
        /// <param name="MaxResults">
        /// Max number of returned records. 0 - no restriction
        /// </param>
        /// <returns>
        /// A list of available patient records based on the supplied SearchFilter 
        /// </returns>
        /// <remarks>
        /// Throws BrisaRexException
        /// </remarks>
        public X1V1MPIPatientList FindPatients(X1V1MPIPatientQueryFilter SearchFilter, int MaxResults)
        {
            // Stays empty when the response holds no XCN nodes, so a search with no matches
            // returns an empty list rather than null.
            X1V1MPIPatientList PatList = new X1V1MPIPatientList();

            try
            {
                // This BrisaRexException is thrown inside the try and passes through the outer
                // BrisaRexException handler unchanged.
                if (SearchFilter == null)
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.MISSING_PATIENT_FILTER);

                // The three strings are joined before the emptiness test, so any single one is
                // enough: a filter with only Gender "M" sets ByDemo. A birth date counts only if
                // it is later than DateTime.MinValue.
                bool ByDemo = !(string.IsNullOrEmpty(SearchFilter.FamilyName + SearchFilter.GivenName + SearchFilter.Gender)) || (SearchFilter.BirthDate != null && SearchFilter.BirthDate > DateTime.MinValue);
                // True when the additional identifier has its ID and both authority parts filled,
                // or when MPIPatientId is positive and this manager has both MPINamespaceID and
                // MPIUniversalID set. The filter's AdditionalPatientIdentifier and its
                // IDAssigningAuthority are read directly, so if either is null the resulting
                // exception is wrapped as an internal error by the outer handler.
                bool ByMPIIdentifier =
                    (!string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID)
                    && !string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID)
                    && !string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.ID))
                    || ((SearchFilter.MPIPatientId != null && ((long)SearchFilter.MPIPatientId) > 0) &&                         
                        !string.IsNullOrEmpty(MPINamespaceID) && !string.IsNullOrEmpty(MPIUniversalID));
                bool ByAdditionalIdentifier = (!string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID)
                    && !string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID)
                    && !string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.ID));

                // A filter is accepted when it carries demographic data or a usable identifier.
                // Example: MPIPatientId 42 with MPINamespaceID empty and no demographic fields
                // throws INSUFF_SEARCH_FILTER.
                if (!(ByDemo || (ByDemo && ByAdditionalIdentifier) || ByMPIIdentifier))
                       throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.INSUFF_SEARCH_FILTER);

                // A positive MPIPatientId overwrites the filter's additional identifier with the
                // MPI id under this manager's authority, e.g. 42 becomes ID "42". This changes the
                // caller's filter object and replaces any additional identifier it already held.
                if ((SearchFilter.MPIPatientId != null && ((long)SearchFilter.MPIPatientId) > 0))
                {
                    //set the non-local identifier to the MPIPatientId search value
                    SearchFilter.AdditionalPatientIdentifier.ID = String.Format("{0}", SearchFilter.MPIPatientId);
                    SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID = MPINamespaceID;
                    SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID = MPIUniversalID;
                }

                 // The query is built from the filter after the overwrite above, with MaxResults
                 // passed through unchanged.
                 string theMessage = Hl7Helper.CreateHl7MessageMPI_Query(GatewayDLLVersion, SendingFacility, SearchFilter, MaxResults);
                 string SoapResponse;
                 // HandleSecurity's result replaces the message, so what is sent is the secured
                 // form.
                 theMessage = HandleSecurity(theMessage);
                 string ACKError = string.Empty;

                try
                {
                    SoapResponse = SendSoapMessage(theMessage, string.Empty, WebServiceEndpoint, SecurityToken);
                    // A non-empty ACK error means the MPI rejected the request. It is rethrown as
                    // a BrisaRexException so the outer handler passes it through instead of
                    // wrapping it as an internal error.
                    Hl7Helper.GetACKResponseMPI(SoapResponse, out ACKError);
                    if (!string.IsNullOrEmpty(ACKError))
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "MPI: " + ACKError);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Placed in finally, so the trace line is written whether the send and ACK
                    // check succeed or throw.
                    LogMessage(String.Format("COMPLETED SOAP credit query. WS URL {0}, version {1}", WebServiceEndpoint.Url, WebServiceEndpoint.Version),  LoggingLevel.Trace);
                }

                XmlDocument dom = new XmlDocument();
                try
                {
                    // Any exception while loading or mapping the response is wrapped as
                    // ERROR_PARSING_PATIENTLIST by the catch below.
                    dom.LoadXml(SoapResponse);
                    // The descendant path selects every XCN element anywhere in the response, and
                    // each one becomes one patient in the result.
                    XmlNodeList patientList = dom.DocumentElement.SelectNodes("//XCN");

                    if (patientList != null && patientList.Count > 0)
                    {
                        foreach (XmlNode node in patientList)
                        {
                            X1V1MPIPatient NPatient = new X1V1MPIPatient();

                            // Each PatientIdentifier child is read into its own identifier before
                            // deciding whether it is the MPI id.
                            XmlNodeList identifiers = node.SelectNodes("./PatientIdentifier");

                            foreach (XmlNode patId in identifiers)
                            {
                                PatientIdentifier pid = new PatientIdentifier();

                                pid.ID = GetSingleNodeValue(patId, "./ID");
                                pid.IDAssigningAuthority.NamespaceID = GetSingleNodeValue(patId, "./IDAssigningAuthority/NamespaceID");
                                pid.IDAssigningAuthority.UniversalID = GetSingleNodeValue(patId, "./IDAssigningAuthority/UniversalID");
                                pid.IDAssigningAuthority.UniversalIDType = GetSingleNodeValue(patId, "./IDAssigningAuthority/UniversalIDType");

                                // A value that fails date conversion is ignored, leaving the date
                                // unset instead of failing the whole search.
                                try { pid.EffectiveDate = DataHelper.ToNullableDateTime(GetSingleNodeValue(patId, "./EffectiveDate"), "EffectiveDate"); }
                                catch { }

                                try { pid.ExpirationDate = DataHelper.ToNullableDateTime(GetSingleNodeValue(patId, "./ExpirationDate"), "ExpirationDate"); }
                                catch { }

                                // The authority is compared case-insensitively with this manager's
                                // MPI authority. Example: a matching authority with ID "1234" sets
                                // MPIPatientId to 1234, while ID "A12" fails Convert.ToInt64 and
                                // is kept as an additional identifier. If several identifiers
                                // match, each numeric one overwrites the previous.
                                if (String.Compare(pid.IDAssigningAuthority.NamespaceID, MPINamespaceID, true) == 0 &&
                                    String.Compare(pid.IDAssigningAuthority.UniversalID, MPIUniversalID, true) == 0)
                                {
                                    try { NPatient.MPIPatientId = Convert.ToInt64(pid.ID); }
                                    catch
                                    {
                                        NPatient.AdditionalIdentifiers.Add(pid);
                                    }
                                }
                                else
                                {
                                    NPatient.AdditionalIdentifiers.Add(pid);
                                }
                            }

                            // Demographic fields are read from direct children of the XCN node.
                            NPatient.FamilyName = GetSingleNodeValue(node, "./FamilyName");
                            NPatient.GivenName = GetSingleNodeValue(node, "./GivenName");
                            // A birth date that fails conversion is skipped, leaving BirthDate
                            // unset.
                            try { NPatient.BirthDate = DataHelper.ToNullableDateTime(GetSingleNodeValue(node, "./BirthDate"), "BirthDate"); }
                            catch { }
                            NPatient.Gender = GetSingleNodeValue(node, "./Gender");

                            // Each Address child is mapped, then placed by its AddressType.
                            XmlNodeList addresses = node.SelectNodes("./Address");

                            foreach (XmlNode add in addresses)
                            {
                                PatientAddress pad = new PatientAddress();

                                pad.StreetAddress = GetSingleNodeValue(add, "./StreetAddress");
                                pad.City = GetSingleNodeValue(add, "./City");
                                pad.Province = GetSingleNodeValue(add, "./Province");
                                pad.ZipCode = GetSingleNodeValue(add, "./ZipCode");
                                pad.Country  = GetSingleNodeValue(add, "./Country");
                                pad.AddressType  = GetSingleNodeValue(add, "./AddressType");
                                pad.Code = GetSingleNodeValue(add, "./Code");

                                // Only "BirthPlace", "Legal" and "H" are kept; other types are
                                // dropped. A later address of the same type replaces an earlier
                                // one, and slots with no match keep the empty address created by
                                // the X1V1MPIPatient constructor.
                                switch (pad.AddressType)
                                {
                                    case "BirthPlace": NPatient.BirthAddress = pad;
                                        break;
                                    case "Legal": NPatient.LegalAddress = pad;
                                        break;
                                    case "H": NPatient.HomeAddress = pad;
                                        break;
                                }

                            }

                            XmlNodeList phoneNodesList = node.SelectNodes("./PhoneNumber");

                            // The first PhoneNumber fills PhoneNumber1. The second is read only
                            // when there are exactly two, so with three or more only the first is
                            // kept.
                            if (phoneNodesList != null && phoneNodesList.Count >= 1)
                            {
                                NPatient.PhoneNumber1 = GetSingleNodeValue(phoneNodesList[0], ".");
                                if (phoneNodesList.Count == 2)
                                    NPatient.PhoneNumber2 = GetSingleNodeValue(phoneNodesList[1], ".");
                            }

                            NPatient.EthnicGroup = GetSingleNodeValue(node, "./EthnicGroup");
                            NPatient.Citizenship = GetSingleNodeValue(node, "./Citizenship");

                            // A death time that fails conversion is skipped.
                            try { NPatient.DeathTime = DataHelper.ToNullableDateTime(GetSingleNodeValue(node, "./DeathTime"), "DeathTime"); }
                            catch { }

                            // IsDeceased on the patient is true when this indicator is "Y" (any
                            // case) or when DeathTime is after DateTime.MinValue.
                            NPatient.DeathIndicator = GetSingleNodeValue(node, "./DeathIndicator");

                            PatList.Add(NPatient);

                        }
                    }
                }
                catch (Exception ex)
                {
                    // The original exception is kept as the inner exception for diagnosis.
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.ERROR_PARSING_PATIENTLIST, ex);
                }

            }
            catch (BrisaRexException)
            {
                // BrisaRexExceptions pass through unchanged. Any other exception is wrapped so
                // callers only ever see BrisaRexException.
                throw;
            }
            catch (Exception ex)
            {
                // Reached for exceptions raised outside the parsing block, such as a null
                // reference while reading the filter.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.OPERATION_INTERNAL_ERROR, ex);
            }

            return PatList;

           
        }

        /// <summary>
        /// Hl7 patient feed A04 - adding a patient demographic
        /// </summary>
        /// <param name="Pat">Patient data</param>
        /// <returns>MPI Identifier (patient GID)</returns>
        public long? InsertPatient(X1V1MPIPatient Pat)
        {
            long? newMPIIdentifier = null;
            string theMessage = string.Empty;

             // These configuration checks run before the try, so the exceptions reach the caller
             // directly without being logged.
             if (WebServiceEndpoint == null || string.IsNullOrEmpty(WebServiceEndpoint.Url))
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, BrisaRexLangResources.MISSING_MPI_ENDPOINT_CONFIG + " " +
                    BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED);

             // Insert requires SendingFacility, which goes into the feed message.
             if (string.IsNullOrEmpty(this.SendingFacility))
                 throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, BrisaRexLangResources.MISSING_MPI_SENDINGFACILITY_CONFIG + " " +
                          BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED);

            try
            {
                // check required fields
                X1V1PatientRequiredFlags RF = RequiredFields;
                // Builds a space-separated list of missing required fields. Example: with
                // FamilyName and BirthDate required, an empty family name and a null birth date
                // give "FamilyName BirthDate ". A name made only of spaces passes this test and
                // becomes empty after trimming below. A null Pat ends in a NullReferenceException
                // that is logged and wrapped below.
                string strReq = (RF.FamilyName && string.IsNullOrEmpty(Pat.FamilyName) ? "FamilyName " : string.Empty) +
                                (RF.GivenName && string.IsNullOrEmpty(Pat.GivenName) ? "GivenName " : string.Empty) +
                                (RF.Gender && string.IsNullOrEmpty(Pat.Gender) ? "Gender " : string.Empty) +
                                ((RF.BirthDate && (Pat.BirthDate == null || (DateTime)Pat.BirthDate == DateTime.MinValue)) ? "BirthDate " : string.Empty);

                 if (!string.IsNullOrEmpty(strReq))
                 {
                     // TrimEnd removes the trailing space, so the message ends with, e.g.,
                     // "FamilyName BirthDate".
                     string strError = BrisaRexLangResources.INSUFF_INSERTED_DATA + " " + strReq.TrimEnd(new char[]{' ', ','});
                     throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, strError);
                 } 

                // Trimming runs after the required-field check and changes the caller's object. A
                // null name or gender is left as null when its flag is off.
                Pat.FamilyName = Pat.FamilyName == null ? null : Pat.FamilyName.Trim();
                Pat.GivenName = Pat.GivenName == null ? null : Pat.GivenName.Trim();
                Pat.Gender = Pat.Gender == null ? null : Pat.Gender.Trim();

                // The insert feed is built from the already trimmed patient.
                theMessage = Hl7Helper.CreateHl7MessageMPI_PatientFeed(PatientManager_OperationType.Insert,
                                                                               GatewayDLLVersion, SendingFacility, Pat);
                // As in FindPatients, the secured message replaces the original before sending.
                theMessage = HandleSecurity(theMessage);
                
                // get the SOAP response
                string SoapResponse = string.Empty;
                try
                {
                    // Sends...
                    SoapResponse = SendSoapMessage(theMessage, string.Empty, WebServiceEndpoint, SecurityToken);

                    // Check it...error coding
                    string ACKError;
                    // An ACK error becomes a BrisaRexException marked as coming from the X1V1
                    // origin, prefixed with "MPI: ".
                    Hl7Helper.GetACKResponseMPI(SoapResponse, out ACKError);
                    if (!string.IsNullOrEmpty(ACKError))
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "MPI: " + ACKError);

                     // Extract the MPI identifier of the newly created patient
                    Pat.MPIPatientId = Hl7Helper.GetMPIIdentifier(SoapResponse);
                    // The new id is written both to the caller's patient object and to the return
                    // value.
                    newMPIIdentifier = Pat.MPIPatientId;
                }
                catch (Exception)
                {
                   // Rethrowing with throw keeps the original stack trace for the outer handlers.
                   throw;
                }
                finally
                {
                    // Runs in finally, so the trace is logged after both successful and failed
                    // sends.
                    LogMessage(String.Format("COMPLETED SOAP credit query. WS URL {0}, version {1}", WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
                }
              }
              catch (BrisaRexException)
              {
                 // BrisaRexExceptions, including ACK errors and missing-field errors, pass through
                 // unchanged.
                 throw;
              }
              catch (Exception ex)
              {
                 // Only unexpected exceptions are logged here. BrisaRexExceptions, including MPI
                 // ACK errors, are rethrown without logging.
                 LogException(ex);
                 // The message joins INSERT_INTERNAL_ERROR and IMPOSSIBLE_TO_PROCEED and keeps the
                 // original exception as inner.
                 throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.INSERT_INTERNAL_ERROR + " " +
                         BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED, ex);
              }

            // Returns the identifier read from the response; no value is returned when any step
            // above throws.
            return newMPIIdentifier;
           }

        /// <summary>
        /// Hl7 patient feed A08 - updating a patent demographic
        /// </summary>
        /// <param name="patient">Patient data</param>
        public void UpdatePatient(X1V1MPIPatient patient)
        {
            string theMessage = string.Empty;

            // Update needs a positive MPIPatientId and both MPI authority values. This runs before
            // the try, so the exception is not logged, and a null patient fails here with a
            // NullReferenceException outside the wrapping handler.
            if (patient.MPIPatientId == null || ((long)patient.MPIPatientId) <= 0 ||
                string.IsNullOrEmpty(MPINamespaceID) || string.IsNullOrEmpty(MPIUniversalID))
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, BrisaRexLangResources.UPDATE_INSUFF_DATA + " " +
                    BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED);

            // set the MPI identifier value
            PatientIdentifier patID = new PatientIdentifier();
            // The reverse of the mapping in FindPatients: MPIPatientId 42 becomes identifier "42"
            // under this manager's namespace and universal ids.
            patID.ID = ((long)patient.MPIPatientId).ToString();
            patID.IDAssigningAuthority.NamespaceID = MPINamespaceID;
            patID.IDAssigningAuthority.UniversalID = MPIUniversalID;
            // Appends to the caller's list, so each call on the same object adds one more such
            // identifier.
            patient.AdditionalIdentifiers.Add(patID);

            try
            {
                // Builds the update feed, which carries the MPI identifier added above.
                theMessage = Hl7Helper.CreateHl7MessageMPI_PatientFeed(PatientManager_OperationType.Update,
                                                                              GatewayDLLVersion, SendingFacility, patient);
                // The secured message replaces the original before sending.
                theMessage = HandleSecurity(theMessage);

              // get the SOAP response
                string SoapResponse = string.Empty;
                try
                {
                    SoapResponse = SendSoapMessage(theMessage, string.Empty, WebServiceEndpoint, SecurityToken);
                    string ACKError;
                    // As in the other operations, a non-empty ACK error turns into a
                    // BrisaRexException.
                    Hl7Helper.GetACKResponseMPI(SoapResponse, out ACKError);
                    if (!string.IsNullOrEmpty(ACKError))
                        throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "MPI: " + ACKError);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // In finally, so the trace line is written on success and on failure.
                    LogMessage(String.Format("COMPLETED SOAP credit query. WS URL {0}, version {1}", WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
                }

              }
              catch (BrisaRexException)
              {
                 // BrisaRexExceptions, such as MPI ACK errors, are rethrown without logging.
                 throw;
              }
              catch (Exception ex)
              {
                 // Only unexpected exceptions are logged before being wrapped as
                 // UPDATE_INTERNAL_ERROR.
                 LogException(ex);
                 throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Internal, BrisaRexLangResources.UPDATE_INTERNAL_ERROR + " " +
                        BrisaRexLangResources.IMPOSSIBLE_TO_PROCEED, ex);
              }


           }
        
    
    }








}
