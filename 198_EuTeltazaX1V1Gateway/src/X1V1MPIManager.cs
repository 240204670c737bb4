/*
 * Exchanges HL7 v2.5 XML messages over SOAP with a master patient index. It searches patients with
 * a QBP_Q21 query and parses the returned PID, PD1 and ZPD data into patient objects. It inserts
 * or updates patients with ADT_A05 feed messages, using event A28 for insert and A31 for update.
 * Each operation checks its input, fills the body into a SOAP 1.2 envelope template, passes it
 * through HandleSecurity, sends it with SendSoapMessage, then reads the MSA acknowledgement and
 * throws on any code other than AA. MPINamespaceID and MPIUniversalID are state shared by every
 * step: they tag outgoing identifiers and pick out the index's own id in responses.
 */
using System;
using System.Xml;
using System.Security;
using Eu.Teltaza.X1V1Gateway.DAL;
using Eu.Teltaza.X1V1Gateway.Resources;
using It.Eim.Logging;

namespace Eu.Teltaza.X1V1Gateway
{
	/// <summary>
	/// Patient-index client built on X1V1GatewayClientBase. Its properties must be set before
	/// calling the operations: inserts need SendingFacility and a WebServiceEndpoint with a Url,
	/// and updates need MPINamespaceID and MPIUniversalID.
	/// </summary>
	public class X1V1MPIManager : X1V1GatewayClientBase
	{
		/// <summary>
		/// Written into MSH.4 and PID.34 of every message after XML escaping. Both insert methods
		/// refuse to run while it is null or empty.
		/// </summary>
		public string SendingFacility		{ get; set; }
		/// <summary>
		/// When non-empty, it replaces GatewayDLLVersion as MSH.3 in feed messages. Queries always
		/// send GatewayDLLVersion.
		/// </summary>
		public string SendingApplication	{ get; set; }

		/// <summary>
		/// Flags checked by both insert methods. Each flag that is set makes an empty FamilyName,
		/// GivenName or Gender, or a missing BirthDate, a client error.
		/// </summary>
		public X1V1PatientRequiredFlags RequiredFields { get; set; }

		/// <summary>
		/// Assigning authority of the index's own patient ids. It is matched case-insensitively,
		/// together with MPIUniversalID and type PI, to pick PatientId out of PID.3, and it is sent
		/// as HD.1 of the primary PID.3.
		/// </summary>
		public string MPINamespaceID	{ get; set; }
		public string MPIUniversalID	{ get; set; }

		#region constructors
		/// <summary>
		/// RequiredFields is created here so the insert checks can read its flags without a null
		/// test.
		/// </summary>
		public X1V1MPIManager()
		{
			RequiredFields = new X1V1PatientRequiredFlags();
		}
		#endregion

		#region public

		/// <summary>
		/// Metodo pubblico che ritorna la lista di risultati a fronte di una richiesta (query) di un paziente
		/// </summary>
		/// <param name="SearchFilter">filtri di ricerca</param>
		/// <returns></returns>
		public X1V1MPIPatientList FindPatients(X1V1MPIPatientQueryFilter SearchFilter)
		{
			// A MaxResults of 0 omits QPD.2 and sends 0 as the RCP quantity.
			return FindPatients(SearchFilter, 0);
		}

		/// <summary>
		/// Metodo pubblico che ritorna la lista di risultati a fronte di una richiesta (query) di un paziente
		/// </summary>
		/// <param name="SearchFilter">filtri di ricerca</param>
		/// <returns></returns>
		public X1V1MPIPatientList FindPatients(X1V1MPIPatientQueryFilter SearchFilter, int MaxResults)
		{
			// Stays empty and is returned as-is when the response has no RSP_K21.QUERY_RESPONSE
			// nodes.
			X1V1MPIPatientList patientList = new X1V1MPIPatientList();
			try
			{
				if (SearchFilter == null)
					throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, X1V1GatewayLangResources.MISSING_PATIENT_FILTER);

				// si validano i filtri di ricerca, livello di default
				bool hasFilterPatient = !string.IsNullOrEmpty(SearchFilter.FamilyName + SearchFilter.GivenName + SearchFilter.Gender)
										|| SearchFilter.BirthDate > DateTime.MinValue;

				// Reads AdditionalPatientIdentifier and its IDAssigningAuthority with no null
				// test, so the filter must carry both objects.
				bool hasAdditionalFilterId = (!string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID) &&
												!string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID));

				// The search goes ahead only with demographics, or with a complete identifier.
				// Demographics means any of FamilyName, GivenName or Gender, or a BirthDate after
				// MinValue. A complete identifier means ID plus both authority parts, or
				// MPIPatientId > 0 with both MPI properties configured. For example, a filter
				// holding only BirthPlace fails with INSUFF_SEARCH_FILTER, and so does
				// MPIPatientId 42 while MPIUniversalID is empty.
				bool hasMPIIdFilter = (hasAdditionalFilterId && !string.IsNullOrEmpty(SearchFilter.AdditionalPatientIdentifier.ID)) || (SearchFilter.MPIPatientId > 0 && !string.IsNullOrEmpty(MPINamespaceID) && !string.IsNullOrEmpty(MPIUniversalID));

				//essendo uno dei tre filtri obbligatorio dobbiamo avere necessariamente un errore
				if (!(hasFilterPatient || hasFilterPatient && hasAdditionalFilterId || hasMPIIdFilter))
					throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, X1V1GatewayLangResources.INSUFF_SEARCH_FILTER);

				// se il filtro di Id e' presente convertiamolo nell'additional Id al fine di
				// minimizzare l'implementazione della composizione del messaggio
				if (SearchFilter.MPIPatientId > 0)
				{
					// This overwrites the caller's filter object. After the call, its
					// AdditionalPatientIdentifier holds, for example, ID "42" with the MPI
					// authority, and any identifier it held before is replaced.
					SearchFilter.AdditionalPatientIdentifier.ID = string.Format("{0}", SearchFilter.MPIPatientId);
					SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID = MPINamespaceID;
					SearchFilter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID = MPIUniversalID;
				}

				string soapMessageMpiQuery = CreateHl7MessageMPI_Query(SearchFilter, MaxResults);
				soapMessageMpiQuery = HandleSecurity(soapMessageMpiQuery);

				string soapAction = string.Empty;
				string queryRet = string.Empty;

				// ************ preparazione e chiamata
				try
				{
					soapAction = "impl:patientQueryRequest";
					// Any failure here, including XML parse errors inside GetACKResponseMPI,
					// propagates. The finally still writes the endpoint trace line.
					queryRet = SendSoapMessage(soapMessageMpiQuery, soapAction, WebServiceEndpoint, null);

					string errMessage;
					// errMessage is empty only for an AA acknowledgement. AE, AR, an unknown code
					// or a missing MSA all stop the search before any parsing.
					string ackResponse = GetACKResponseMPI(queryRet, out errMessage);

					if (!string.IsNullOrEmpty(errMessage))
					{
						throw new X1V1GatewayException(
										ExceptionLevel.Error
										, ExceptionOrigin.X1V1
										, "X1.V1 Error: " + errMessage
										);
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					LogMessage(string.Format("MPIQuery - Endpoint:\r\n{0}\r\nVersione SOAP:\r\n{1}\r\n", WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
				}

				// ************ parsing della risposta

				XmlDocument resultXml = new XmlDocument();
				try
				{
					resultXml.LoadXml(queryRet);

					// local-name() is used so the XPath matches whatever namespace prefix the
					// response carries.
					XmlNodeList patientNodes = resultXml.DocumentElement.SelectNodes(".//*[local-name()='RSP_K21.QUERY_RESPONSE']");

					if (patientNodes != null && patientNodes.Count > 0)
					{
						// Each query-response group becomes exactly one X1V1MPIPatient, in
						// document order.
						foreach (XmlNode pNode in patientNodes)
						{
							X1V1MPIPatient patient = new X1V1MPIPatient();

							// lettura degli identificativi
							XmlNodeList idNodeList = pNode.SelectNodes(".//*[local-name()='PID.3']");
							// Each PID.3 repetition is one identifier. It goes either to PatientId
							// or to AdditionalIdentifiers, never both.
							foreach (XmlNode idNode in idNodeList)
							{
								PatientIdentifier patIdentifier = new PatientIdentifier();

								// The CX and HD component paths mirror those written by
								// CreateHl7MessageMPI_PatientFeed, so identifiers round-trip.
								patIdentifier.ID = GetSingleNodeValue(idNode, "CX.1");
								patIdentifier.IDAssigningAuthority.NamespaceID = GetSingleNodeValue(idNode, "CX.4/HD.1");
								patIdentifier.IDAssigningAuthority.UniversalID = GetSingleNodeValue(idNode, "CX.4/HD.2");
								patIdentifier.IDAssigningAuthority.UniversalIDType = GetSingleNodeValue(idNode, "CX.4/HD.3");
								patIdentifier.IDTypeCode = GetSingleNodeValue(idNode, "CX.5");

								// questi due valori sono presenti solo se ci troviamo nell'EMPI classico
								try { patIdentifier.EffectiveDate = DataHelper.ToNullableDateTime(GetSingleNodeValue(idNode, "CX.7"), X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE); }
								catch { }
								// Unparsable or absent CX.7 and CX.8 dates are swallowed, so the
								// identifier keeps its default dates.
								try { patIdentifier.ExpirationDate = DataHelper.ToNullableDateTime(GetSingleNodeValue(idNode, "CX.8"), X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE); }
								catch { }

								// l'identificativo viene assegnato o come ID del paziente o come ID aggiuntivo
								if (string.Compare(patIdentifier.IDAssigningAuthority.NamespaceID, MPINamespaceID, true) == 0
									&& string.Compare(patIdentifier.IDAssigningAuthority.UniversalID, MPIUniversalID, true) == 0
									&& string.Compare(patIdentifier.IDTypeCode, "PI", true) == 0)
								{
									// An identifier from the configured MPI authority with type PI
									// becomes PatientId. If several match, the last one wins. If
									// the setter throws, the identifier is kept as an additional
									// one instead.
									try { patient.PatientId = patIdentifier.ID; }
									catch { patient.AdditionalIdentifiers.Add(patIdentifier); }
								}
								else
									patient.AdditionalIdentifiers.Add(patIdentifier);
							}

							// aggiunta delle informazioni anagrafiche
							patient.FamilyName = GetSingleNodeValue(pNode, "PID.5/XPN.1/FN.1");
							// Name paths match the PID.5 layout written by the feed builder.
							patient.GivenName = GetSingleNodeValue(pNode, "PID.5/XPN.2");

							// A bad or missing birth date leaves BirthDate at its default instead
							// of failing the whole patient.
							try { patient.BirthDate = DataHelper.ToNullableDateTime(GetSingleNodeValue(pNode, "PID.7/TS.1"), X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE); }
							catch { }

							patient.Gender = GetSingleNodeValue(pNode, "PID.8");

							// aggiunta dell'indirizzo
							XmlNodeList addDataNodeList = pNode.SelectNodes(".//*[local-name()='PID.11']");

							// Each PID.11 repetition is parsed into an address. After the loop,
							// PID.23 fills the birth city when no N-type address supplied one.
							foreach (XmlNode dataNode in addDataNodeList)
							{
								PatientAddress addr = new PatientAddress();
								addr.StreetAddress = GetSingleNodeValue(dataNode, "XAD.1/SAD.1");
								addr.City = GetSingleNodeValue(dataNode, "XAD.3");
								addr.Province = GetSingleNodeValue(dataNode, "XAD.4");
								addr.ZipCode = GetSingleNodeValue(dataNode, "XAD.5");
								addr.Country = GetSingleNodeValue(dataNode, "XAD.6");
								addr.AddressType = GetSingleNodeValue(dataNode, "XAD.7");
								addr.Code = GetSingleNodeValue(dataNode, "XAD.9");
								// Only types N, L and H are kept, and any other type is dropped. A
								// second address of the same type replaces the first.
								switch (addr.AddressType)
								{
									case "N": patient.BirthAddress = addr; break; //Nascita
									case "L": patient.LegalAddress = addr; break; //Legale
									case "H": patient.HomeAddress = addr; break; //Dimora
								}
							}

							// codice istat     (pid.23 viene mantenuto per retrocompatibilità)
							if (string.IsNullOrEmpty(patient.BirthAddress.City))
								patient.BirthAddress.City = GetSingleNodeValue(pNode, "PID.23");

							// telefono
							XmlNodeList contactDataNodeList = pNode.SelectNodes(".//*[local-name()='PID.13']");
							// Only the first two PID.13 repetitions are read. PhoneNumber2 is
							// filled only when exactly two are present, so with three or more only
							// PhoneNumber1 is set.
							if (contactDataNodeList.Count >= 1)
							{
								patient.PhoneNumber1 = GetSingleNodeValue(contactDataNodeList[0], "XTN.1");

								if (contactDataNodeList.Count == 2)
									patient.PhoneNumber2 = GetSingleNodeValue(contactDataNodeList[1], "XTN.1");
							}

							// hl7 l'ethnic group e' standardizzato su tabella UMLS , in genere su 5 caratteri. noi ce lo lasciamo, ad esempio per il codice fiscale
							patient.EthnicGroup = GetSingleNodeValue(pNode, "PID.22/CE.1");

							// Citizenship and the ethnic group are taken from CE.1 only. This
							// matches what the feed builder writes.
							patient.Citizenship = GetSingleNodeValue(pNode, "PID.26/CE.1");

							// DeathTime parse failures are swallowed. DeathIndicator is read as
							// raw PID.30 text.
							try { patient.DeathTime = DataHelper.ToNullableDateTime(GetSingleNodeValue(pNode, "PID.29/TS.1"), X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE); }
							catch { }

							patient.DeathIndicator = GetSingleNodeValue(pNode, "PID.30");

							// facility
							XmlNodeList facilityNodeList = pNode.SelectNodes(".//*[local-name()='PD1.3']");
							// Every PD1.3 repetition becomes an Organization with only XON.7 and
							// XON.10 filled.
							if (facilityNodeList != null && facilityNodeList.Count > 0)
							{
								foreach (XmlNode fcty in facilityNodeList)
								{
									Organization facility = new Organization();
									facility.IdentifierTypeCode = GetSingleNodeValue(fcty, "XON.7");
									facility.OrganizationId = GetSingleNodeValue(fcty, "XON.10");
									patient.PrimaryFacilities.Add(facility);
								}
							}
							
							// All PD1.4 repetitions feed the identifier list of a single
							// Practitioner.
							XmlNodeList pcNodeList = pNode.SelectNodes(".//*[local-name()='PD1.4']");
							if (pcNodeList != null && pcNodeList.Count > 0)
							{
								// The provider is created only when PD1.4 exists, so it keeps its
								// default when the response has none.
								patient.PrimaryCareProvider = new Practitioner();
								foreach (XmlNode prcr in pcNodeList)
								{
									string pcId = GetSingleNodeValue(prcr, "XCN.1");
									string pcIdType = GetSingleNodeValue(prcr, "XCN.13");

									patient.PrimaryCareProvider.IdList.Add(new PractitionerIdentifier(pcId, pcIdType));
								}
								// The provider's dates come from the first PD1.4 only. These
								// conversions are not guarded, so a bad date fails the whole parse
								// with ERROR_PARSING_PATIENTLIST.
								patient.PrimaryCareProvider.EffectiveDate = DataHelper.ToNullableDateTime(GetSingleNodeValue(pcNodeList[0], "XCN.19/TS.1"),
									X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE);
								patient.PrimaryCareProvider.ExpirationDate = DataHelper.ToNullableDateTime(GetSingleNodeValue(pcNodeList[0], "XCN.20/TS.1"),
									X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE);
							}

							// ------ dati aggiuntivi in JSON
							try
							{
								// ZPD.2 carries Base64 of UTF-8 text, the reverse of the encoding
								// in CreateHl7MessageMPI_PatientFeed. Bad Base64 is only logged,
								// and the patient is still added without AdditionalData.
								string dataZPD = GetSingleNodeValue(pNode, "ZPD/ZPD.2");
								if (!string.IsNullOrEmpty(dataZPD))
									patient.AdditionalData = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(dataZPD));
							}
							catch (Exception ex2) 
							{
								LogException(X1V1GatewayLangResources.INSERT_UPDATE_ZPD_GEN, ex2);
							}


							// add del blocco paziente
							patientList.Add(patient);
						}
					}
				}
				catch (Exception ex)
				{
					// Wraps any failure while loading or walking the response, so callers see
					// ERROR_PARSING_PATIENTLIST with the cause attached.
					throw new X1V1GatewayException(
									ExceptionLevel.Error
									, ExceptionOrigin.Internal
									, X1V1GatewayLangResources.ERROR_PARSING_PATIENTLIST
									, ex
									);
				}
			}
			catch (X1V1GatewayException) 
			{
				// rilancia eccezioni sollevate precedentemente
				throw;
			}
			catch (Exception rootException)
			{
				// Anything not already a gateway exception, for example an XmlException from the
				// ACK parse, is wrapped here. Gateway exceptions pass through unchanged.
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, "Exception", rootException);
			}

			// Reached only when the acknowledgement was AA. Parsing may still have found no
			// patients.
			return patientList;
		}

		
		/// <summary>
		/// Per inserire un paziente nella base dati il SendingFacility e l'endpoint devono essere configurati.
		/// É stato effettuato un override del metodo in modo da passare SEMPRE i settings inseriti a livello di
		/// codice oppure a livello di configurazione di App Setting
		/// </summary>
		/// <param name="Pat"></param>
		/// <returns></returns>
		public long? InsertPatient(X1V1MPIPatient Pat)
		{
			// Remains null when the acknowledgement holds no numeric id.
			long? Patientid = null;
			string soapMessageMpiInsert = string.Empty;

			// ---- si verifica la presenza dei settings (Sendingfacility e Endpoint) della fonte esterna
			if (WebServiceEndpoint == null || string.IsNullOrEmpty(WebServiceEndpoint.Url))
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
						X1V1GatewayLangResources.MISSING_MPI_ENDPOINT_CONFIG + ". "
						+ X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED);

			// Both configuration checks run before the try block, so their exceptions reach the
			// caller directly with origin Client.
			if (string.IsNullOrEmpty(SendingFacility))
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
						X1V1GatewayLangResources.MISSING_MPI_SENDINGFACILITY_CONFIG + ". "
						+ X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED);



			// A null Pat fails on the first property read inside this try and comes back as
			// INSERT_INTERNAL_ERROR.
			try
			{
				// ------ si verifica la presenza di dati inseriti obbligatori
				string checkObblig_FamilyName = (RequiredFields.FamilyName && string.IsNullOrEmpty(Pat.FamilyName)) ? "FamilyName, " : string.Empty;
				// Each missing required field adds "Name, " to a list. For example, FamilyName and
				// Gender missing give "FamilyName, Gender, ", which TrimEnd turns into
				// "FamilyName, Gender".
				string checkObblig_GivenName = (RequiredFields.GivenName && string.IsNullOrEmpty(Pat.GivenName)) ? "GivenName, " : string.Empty;
				string checkObblig_Gender = (RequiredFields.Gender && string.IsNullOrEmpty(Pat.Gender)) ? "Gender, " : string.Empty;

				string checkObblig_BirthDate;
				// A BirthDate equal to DateTime.MinValue counts as missing, just like null.
				if (RequiredFields.BirthDate && (Pat.BirthDate == null || Pat.BirthDate <= DateTime.MinValue))
				{ 
					checkObblig_BirthDate = "BirthDate, "; 
				}
				else
				{
					checkObblig_BirthDate = string.Empty;
				}

				// The fields are checked before trimming, so a name of only spaces passes the
				// required check and is sent as empty.
				string msgErrObblig = checkObblig_FamilyName + checkObblig_GivenName + checkObblig_Gender + checkObblig_BirthDate;
				if (!string.IsNullOrEmpty(msgErrObblig))
				{
                    // All missing fields are reported in a single client exception rather than one
                    // at a time.
                    string error = X1V1GatewayLangResources.INSUFF_INSERTED_DATA + ": " + msgErrObblig.TrimEnd(' ', ',');

                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, error);
				}

				// -------- se l'MPI è configurato come case insensitive le seguenti trim non influiscono
				Pat.FamilyName = Pat.FamilyName == null ? null : Pat.FamilyName.Trim();
				// A null name or gender is left as null when its flag is off.
				Pat.GivenName = Pat.GivenName == null ? null : Pat.GivenName.Trim();
				// The trims write back into the caller's Pat object.
				Pat.Gender = Pat.Gender == null ? null : Pat.Gender.Trim();

				// Operation type Insert makes the builder send event A28.
				soapMessageMpiInsert = CreateHl7MessageMPI_PatientFeed(PatientManager_OperationType.Insert, Pat);
				soapMessageMpiInsert = HandleSecurity(soapMessageMpiInsert);

				string insertRet = string.Empty;

				try
				{
					// Same action as UpdatePatient except for the space after the prefix.
					string soapAction = "impl: patientFeedRequest";
					insertRet = SendSoapMessage(soapMessageMpiInsert, soapAction, WebServiceEndpoint, null);

					string errMessage;
					// The ACK must be checked before the id is read. An AE or AR response would
					// otherwise yield an empty or meaningless MSA.3.
					string ackResponse = GetACKResponseMPI(insertRet, out errMessage);

					if (!string.IsNullOrEmpty(errMessage))
					{
						throw new X1V1GatewayException(
										ExceptionLevel.Error
										, ExceptionOrigin.X1V1
										, "X1.V1 Error: " + errMessage
										);
					}

					// Writes the id back into Pat as well as returning it. See GetMPIIdentifier
					// for how non-numeric ids become null.
					Pat.MPIPatientId = GetMPIIdentifier(insertRet);
					Patientid = Pat.MPIPatientId;
				}
				catch (Exception)
				{
					throw;
				}
				finally
				{
					LogMessage(string.Format("MPIInsert - Endpoint:\r\n{0}\r\nVersione SOAP:\r\n{1}\r\n", WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
				}
			}
			catch (X1V1GatewayException) 
			{ 
				// rilancia eccezioni sollevate precedentemente 
				throw;
			}
			catch (Exception ex)
			{
				// Only unexpected exceptions are logged here. Gateway exceptions bubble up
				// unlogged by this method.
				LogException(ex);
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
						X1V1GatewayLangResources.INSERT_INTERNAL_ERROR + ". "
						+ X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED, ex);
			}
			// null means the index accepted the patient but returned no id usable as a long.
			return Patientid;
		}

		/// <summary>
		/// Variante del metodo precedente che restituisce l'identificativo come stringa invece di long
		/// </summary>
		/// <param name="Pat"></param>
		/// <returns></returns>
		public string InsertPatientGetPatIdString(X1V1MPIPatient Pat)
		{
			// Same flow as InsertPatient. The difference is that MSA.3 is kept as text, so
			// non-numeric ids survive.
			string Patientid = null;
			string soapMessageMpiInsert = string.Empty;

			// ---- si verifica la presenza dei settings (Sendingfacility e Endpoint) della fonte esterna
			if (WebServiceEndpoint == null || string.IsNullOrEmpty(WebServiceEndpoint.Url))
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
						X1V1GatewayLangResources.MISSING_MPI_ENDPOINT_CONFIG + ". "
						+ X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED);

			if (string.IsNullOrEmpty(SendingFacility))
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
						X1V1GatewayLangResources.MISSING_MPI_SENDINGFACILITY_CONFIG + ". "
						+ X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED);



			// A null Pat is wrapped as INSERT_INTERNAL_ERROR, as in InsertPatient.
			try
			{
				// ------ si verifica la presenza di dati inseriti obbligatori
				string checkObblig_FamilyName = (RequiredFields.FamilyName && string.IsNullOrEmpty(Pat.FamilyName)) ? "FamilyName, " : string.Empty;
				string checkObblig_GivenName = (RequiredFields.GivenName && string.IsNullOrEmpty(Pat.GivenName)) ? "GivenName, " : string.Empty;
				string checkObblig_Gender = (RequiredFields.Gender && string.IsNullOrEmpty(Pat.Gender)) ? "Gender, " : string.Empty;

				string checkObblig_BirthDate;
				if (RequiredFields.BirthDate && (Pat.BirthDate == null || Pat.BirthDate <= DateTime.MinValue))
				{
					checkObblig_BirthDate = "BirthDate, ";
				}
				else
				{
					checkObblig_BirthDate = string.Empty;
				}

				string msgErrObblig = checkObblig_FamilyName + checkObblig_GivenName + checkObblig_Gender + checkObblig_BirthDate;
				if (!string.IsNullOrEmpty(msgErrObblig))
				{
					// The message lists the missing fields, trimmed of the trailing separator, for
					// example "GivenName, BirthDate".
					string error = X1V1GatewayLangResources.INSUFF_INSERTED_DATA + ": " + msgErrObblig.TrimEnd(' ', ',');

					throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, error);
				}

				// -------- se l'MPI è configurato come case insensitive le seguenti trim non influiscono
				Pat.FamilyName = Pat.FamilyName == null ? null : Pat.FamilyName.Trim();
				Pat.GivenName = Pat.GivenName == null ? null : Pat.GivenName.Trim();
				Pat.Gender = Pat.Gender == null ? null : Pat.Gender.Trim();

				soapMessageMpiInsert = CreateHl7MessageMPI_PatientFeed(PatientManager_OperationType.Insert, Pat);
				soapMessageMpiInsert = HandleSecurity(soapMessageMpiInsert);

				string insertRet = string.Empty;

				try
				{
					string soapAction = "impl: patientFeedRequest";
					insertRet = SendSoapMessage(soapMessageMpiInsert, soapAction, WebServiceEndpoint, null);

					string errMessage;
					string ackResponse = GetACKResponseMPI(insertRet, out errMessage);

					if (!string.IsNullOrEmpty(errMessage))
					{
						throw new X1V1GatewayException(
										ExceptionLevel.Error
										, ExceptionOrigin.X1V1
										, "X1.V1 Error: " + errMessage
										);
					}

					// Unlike InsertPatient, this fills Pat.PatientId rather than MPIPatientId. The
					// id then goes out as the primary PID.3 if the same object is later passed to
					// UpdatePatient.
					Pat.PatientId = GetMPIIdentifierString(insertRet);
					Patientid = Pat.PatientId;
				}
				catch (Exception)
				{
					throw;
				}
				finally
				{
					LogMessage(string.Format("MPIInsert - Endpoint:\r\n{0}\r\nVersione SOAP:\r\n{1}\r\n", WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
				}
			}
			catch (X1V1GatewayException)
			{
				// rilancia eccezioni sollevate precedentemente 
				throw;
			}
			catch (Exception ex)
			{
				LogException(ex);
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
						X1V1GatewayLangResources.INSERT_INTERNAL_ERROR + ". "
						+ X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED, ex);
			}
			// May be null or empty when MSA.3 is absent.
			return Patientid;
		}

		/// <summary>
		/// Sends an A31 feed for a patient already known to the index. No id comes back; success is
		/// an AA acknowledgement. Unlike the inserts, it does not check the endpoint or
		/// SendingFacility here.
		/// </summary>
		public void UpdatePatient(X1V1MPIPatient patient) 
		{
			// PatientId and both MPI properties are needed because the builder writes them as the
			// primary PID.3, which tells the index which record to update.
			if (string.IsNullOrEmpty(patient.PatientId) || string.IsNullOrEmpty(MPINamespaceID) || string.IsNullOrEmpty(MPIUniversalID))
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
						X1V1GatewayLangResources.UPDATE_INSUFF_DATA + ". " + X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED);

			try
			{
				// Operation type Update selects event A31. The whole patient is resent, not just
				// changed fields.
				string soapMessageMpiInsert = CreateHl7MessageMPI_PatientFeed(PatientManager_OperationType.Update, patient);
				soapMessageMpiInsert = HandleSecurity(soapMessageMpiInsert);

				string insertRet = string.Empty;

				try
				{
					// Any non-AA acknowledgement becomes an exception with origin X1V1 and the
					// composed error text.
					string soapAction = "impl:patientFeedRequest";
					insertRet = SendSoapMessage(soapMessageMpiInsert, soapAction, WebServiceEndpoint, null);

					string errMessage;
					string ackResponse = GetACKResponseMPI(insertRet, out errMessage);

					if (!string.IsNullOrEmpty(errMessage))
					{
						throw new X1V1GatewayException(
										ExceptionLevel.Error
										, ExceptionOrigin.X1V1
										, "X1.V1 Error: " + errMessage
										);
					}
				}
				catch (Exception)
				{
					throw;
				}
				finally
				{
					LogMessage(string.Format("MPIUpdate - Endpoint:\r\n{0}\r\nVersione SOAP:\r\n{1}\r\n", WebServiceEndpoint.Url, WebServiceEndpoint.Version), LoggingLevel.Trace);
				}
			}
			catch (X1V1GatewayException) 
			{
				// rilancia eccezione sollevata precedentemente 
				throw;
			}
			catch (Exception ex)
			{
				LogException(ex);
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
						X1V1GatewayLangResources.UPDATE_INTERNAL_ERROR + ". " 
						+ X1V1GatewayLangResources.IMPOSSIBLE_TO_PROCEED, ex);
			}
		}

		#endregion

		#region internal
		/// <summary>
		/// Builds the SOAP envelope for an ADT feed. The body is assembled as a string in HL7
		/// segment order MSH, PID, optional PD1, PV1, then optional ZPD. Values from the patient
		/// are escaped, through EscapeXmlValue, TranslateToLHAFormatXML or SecurityElement.Escape,
		/// before going into the string. Any exception while building is wrapped as GENERIC_ERROR.
		/// </summary>
		internal string CreateHl7MessageMPI_PatientFeed(PatientManager_OperationType operationType, X1V1MPIPatient patient)
		{
			if (patient == null)
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal, X1V1GatewayLangResources.MISSING_PATIENT_DATA);

			String soapMessage = "";

			try
			{
				string msgData = string.Empty;
				// A 17-digit stamp down to milliseconds. The first 14 digits, to the second, go
				// into MSH.7. The full stamp makes MSH.10 "MID" plus 17 digits and fills PID.33.
				string msgTimestamp = DateTime.Now.ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);
				// The template must contain PLACEHOLDER_ADDITIONAL_XMLNS and PLACEHOLDER_BODY.
				// Replace silently does nothing if either is absent.
				soapMessage = X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12");
				soapMessage = soapMessage.Replace("PLACEHOLDER_ADDITIONAL_XMLNS", " xmlns:impl=\"http://v25.services.ti.wgs\" xmlns=\"urn:hl7-org:v2xml\"");

				// GatewayDLLVersion is inserted unescaped, while a supplied SendingApplication is
				// escaped.
				string appName = GatewayDLLVersion;
				if (SendingApplication != null && !"".Equals(SendingApplication))
				{
					appName = SecurityElement.Escape(SendingApplication);
				}

				// In MSH.2, the & is written as &amp; so the body stays well-formed XML.
				msgData = string.Format("     <ADT_A05>"+
										"	<MSH>"+
										"		<MSH.1>|</MSH.1> "+
										"		<MSH.2>^~\\&amp;</MSH.2> "+
										"		<MSH.3>"+
										"			<HD.2>{0}</HD.2>"+
										"		</MSH.3>"+
										"		<MSH.4><HD.1>{1}</HD.1></MSH.4>"+
										"		<MSH.7>"+
										"			<TS.1>{2}</TS.1>"+
										"		</MSH.7>"+
										"		<MSH.9>"+
										"			<MSG.1>ADT</MSG.1> "+
										"			<MSG.2>{3}</MSG.2> "+
										"			<MSG.3>ADT_A05</MSG.3> "+
										"		</MSH.9>"+
										"		<MSH.10>MID{4}</MSH.10>"+
										"		<MSH.11>"+
										"			<PT.1>P</PT.1> "+
										"		</MSH.11>"+
										"		<MSH.12>"+
										"			<VID.1>2.5</VID.1> "+
										"		</MSH.12>"+
										"		<MSH.18>UNICODE</MSH.18>"+
										"	</MSH>",
					appName,
					SecurityElement.Escape(SendingFacility),
					msgTimestamp.Substring(0, 14),
					operationType == PatientManager_OperationType.Insert ? "A28" : "A31",
					msgTimestamp);

				// ---- fine MSH


				// ---- inizio PID
				msgData += "	<PID>";

				// blocco ID del paziente
				if (patient.PatientId != null && !"".Equals(patient.PatientId))
				{
					// PI is the default identifier type. It is also the type FindPatients needs to
					// recognise the id as PatientId.
					string idType = "PI";
					if (!String.IsNullOrEmpty(patient.MPIIDTypeCode))
					{
						idType = patient.MPIIDTypeCode;
					}
					// The primary identifier always carries the configured MPI authority, never an
					// authority stored on the patient.
					msgData += string.Format(
						"		<PID.3>"+ 
						"			<CX.1>{0}</CX.1> "+ 
						"			<CX.4>"+ 
						"				<HD.1>{1}</HD.1> "+ 
						"				<HD.2>{2}</HD.2> "+ 
						"			</CX.4>"+ 
						"			<CX.5>{3}</CX.5> "+ 
						"		</PID.3>",
						EscapeXmlValue(patient.PatientId), EscapeXmlValue(MPINamespaceID), EscapeXmlValue(MPIUniversalID), EscapeXmlValue(idType));
				}

				// blocco ID aggiuntivi del paziente
				foreach (PatientIdentifier pId in patient.AdditionalIdentifiers)
					msgData += string.Format(
						"		<PID.3>"+
						"			<CX.1>{0}</CX.1> "+
						"			<CX.4>"+
						"				<HD.1>{1}</HD.1> "+
						"				<HD.2>{2}</HD.2> "+
						"				<HD.3>{3}</HD.3> "+
						"			</CX.4>"+
						"			<CX.5>{6}</CX.5> "+
						"			<CX.6>"+ // Assigning Facility Details
						"				<HD.1>{7}</HD.1> "+
						"				<HD.2>{8}</HD.2> "+
						"				<HD.3>{9}</HD.3> "+
						"			</CX.6>"+
						"			<CX.7>{4}</CX.7> "+
						"			<CX.8>{5}</CX.8> "+
						"			<CX.9>" +
						"				<CWE.1>{10}</CWE.1> " +
						"				<CWE.2>{11}</CWE.2> " +
						"				<CWE.3>{12}</CWE.3> " +
						"				<CWE.4>{13}</CWE.4> " +
						"				<CWE.5>{14}</CWE.5> " +
						"				<CWE.6>{15}</CWE.6> " +
						"				<CWE.7>{16}</CWE.7> " +
						"				<CWE.8>{17}</CWE.8> " +
						"				<CWE.9>{18}</CWE.9> " +
						"			</CX.9>" +
						"			<CX.10>" +
						"				<CWE.1>{19}</CWE.1> " +
						"				<CWE.2>{20}</CWE.2> " +
						"				<CWE.3>{21}</CWE.3> " +
						"				<CWE.4>{22}</CWE.4> " +
						"				<CWE.5>{23}</CWE.5> " +
						"				<CWE.6>{24}</CWE.6> " +
						"				<CWE.7>{25}</CWE.7> " +
						"				<CWE.8>{26}</CWE.8> " +
						"				<CWE.9>{27}</CWE.9> " +
						"			</CX.10>" +
						"		</PID.3>",
						EscapeXmlValue(pId.ID),
						EscapeXmlValue(pId.IDAssigningAuthority.NamespaceID),
						EscapeXmlValue(pId.IDAssigningAuthority.UniversalID),
						EscapeXmlValue(pId.IDAssigningAuthority.UniversalIDType),
						DataHelper.ToString(pId.EffectiveDate, X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE, System.Globalization.CultureInfo.InvariantCulture),
						DataHelper.ToString(pId.ExpirationDate, X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE, System.Globalization.CultureInfo.InvariantCulture),
						EscapeXmlValue(pId.IDTypeCode),
						EscapeXmlValue(pId.AssigningFacility.NamespaceID),
						EscapeXmlValue(pId.AssigningFacility.UniversalID),
						EscapeXmlValue(pId.AssigningFacility.UniversalIDType),
						EscapeXmlValue(pId.AssigningJurisdiction.Identifier), // 10
						EscapeXmlValue(pId.AssigningJurisdiction.Text),
						EscapeXmlValue(pId.AssigningJurisdiction.NameCodSystem),
						EscapeXmlValue(pId.AssigningJurisdiction.AlternateId),
						EscapeXmlValue(pId.AssigningJurisdiction.AlternateText),
						EscapeXmlValue(pId.AssigningJurisdiction.NameAlternCodSystem),
						EscapeXmlValue(pId.AssigningJurisdiction.CodSystemVerId),
						EscapeXmlValue(pId.AssigningJurisdiction.AlternCodSystemVerId),
						EscapeXmlValue(pId.AssigningJurisdiction.OriginalText),
						EscapeXmlValue(pId.AssigningAgency.Identifier), //20
						EscapeXmlValue(pId.AssigningAgency.Text), //21
						EscapeXmlValue(pId.AssigningAgency.NameCodSystem), //22
						EscapeXmlValue(pId.AssigningAgency.AlternateId), //23
						EscapeXmlValue(pId.AssigningAgency.AlternateText), //24
						EscapeXmlValue(pId.AssigningAgency.NameAlternCodSystem), //25
						EscapeXmlValue(pId.AssigningAgency.CodSystemVerId), //26
						EscapeXmlValue(pId.AssigningAgency.AlternCodSystemVerId), //27
						EscapeXmlValue(pId.AssigningAgency.OriginalText)
						);
				
				// blocco nome e cognome
				msgData += string.Format(
					"		<PID.5>" +
					"			<XPN.1>" +
					"				<FN.1>{0}</FN.1> " +
					"			</XPN.1>" +
					"			<XPN.2>{1}</XPN.2> " +
					"			<XPN.14>{4}</XPN.14> " +
					"		</PID.5>" +
					// blocco data e genere sessuale
					"		<PID.7>" +
					"			<TS.1>{2}</TS.1> " +
					"		</PID.7>" +
					"		<PID.8>{3}</PID.8> ", // Alla lettera maiuscola viene applicato il formato
					DataHelper.TranslateToLHAFormatXML(patient.FamilyName),
					DataHelper.TranslateToLHAFormatXML(patient.GivenName),
					DataHelper.ToString(patient.BirthDate, X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE, System.Globalization.CultureInfo.InvariantCulture),
					!string.IsNullOrEmpty(patient.Gender) ? EscapeXmlValue(patient.Gender.ToUpper()) : string.Empty,
					DataHelper.TranslateToLHAFormatXML(patient.ProfessionalSuffix));

				// blocco indirizzi
				// birth address
				msgData += CreatePID11Segment(patient.BirthAddress);
				// legal address
				msgData += CreatePID11Segment(patient.LegalAddress);
				// home address
				msgData += CreatePID11Segment(patient.HomeAddress);

				// blocco telefono
				if (!string.IsNullOrEmpty(patient.PhoneNumber1))
					msgData += string.Format(
						"		<PID.13>"+
						"			<XTN.1>{0}</XTN.1> "+
						"		</PID.13>", EscapeXmlValue(patient.PhoneNumber1));
				// Each phone number becomes its own PID.13 repetition. When only PhoneNumber2 is
				// set, it is sent as the first repetition.
				if (!string.IsNullOrEmpty(patient.PhoneNumber2))
					msgData += string.Format(
						"		<PID.13>"+
						"			<XTN.1>{0}</XTN.1> "+
						"		</PID.13>", EscapeXmlValue(patient.PhoneNumber2));

				// blocco stato civile
				if (!string.IsNullOrEmpty(patient.MaritalStatusId) || !string.IsNullOrEmpty(patient.MaritalStatusText))
					msgData += string.Format(
						"		<PID.16>"+
						"			<CE.1>{0}</CE.1> "+
						"			<CE.2>{1}</CE.2> "+
						"		</PID.16>",
						DataHelper.TranslateToLHAFormatXML(patient.MaritalStatusId),
						!string.IsNullOrEmpty(patient.MaritalStatusText) ? EscapeXmlValue(patient.MaritalStatusText) : string.Empty);

				// blocco ethnic group
				if (!string.IsNullOrEmpty(patient.EthnicGroup))
					msgData += string.Format(
						"		<PID.22>"+
						"			<CE.1>{0}</CE.1> "+
						"		</PID.22>", EscapeXmlValue(patient.EthnicGroup));

				// blocco luogo di nascita
				if (patient.BirthAddress != null && !string.IsNullOrEmpty(patient.BirthAddress.City))
					msgData += string.Format(
						"		<PID.23>{0}</PID.23>",
						DataHelper.TranslateToLHAFormatXML(patient.BirthAddress.City));

				// blocco cittadinanza
				if (!string.IsNullOrEmpty(patient.Citizenship))
					msgData += string.Format(
						"		<PID.26>"+
						"			<CE.1>{0}</CE.1> "+
						"		</PID.26>", EscapeXmlValue(patient.Citizenship));

				// blocco informazioni sul decesso
				if (patient.IsDeceased)
					msgData += string.Format(
						"		<PID.29>"+
						"			<TS.1>{0}</TS.1> "+
						"		</PID.29>"+
						"		<PID.30>{1}</PID.30>",
						DataHelper.ToString(patient.DeathTime, X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE, System.Globalization.CultureInfo.InvariantCulture),
						EscapeXmlValue(patient.DeathIndicator));

				// blocco user modification time
				msgData += string.Format(
					"		<PID.33>"+
					"			<TS.1>{0}</TS.1> "+
					"		</PID.33>"+
					"		<PID.34>"+
					"			<HD.1>{1}</HD.1> "+
					"		</PID.34>", msgTimestamp, EscapeXmlValue(SendingFacility));

				// FINE PID
				msgData += "	</PID>";

				// inizio blocco aggiuntivo PD1
				if (((patient.PrimaryFacilities != null && patient.PrimaryFacilities.Count > 0)
							|| (patient.PrimaryCareProvider != null && patient.PrimaryCareProvider.IdList.Count > 0 && !string.IsNullOrEmpty(patient.PrimaryCareProvider.IdList[0].ID))))
				{
					// The condition above reads PrimaryCareProvider.IdList[0] only when IdList has
					// at least one entry, so a provider with an empty IdList is skipped.
					msgData += "    <PD1>";

					// facility
					if (patient.PrimaryFacilities != null && patient.PrimaryFacilities.Count > 0)
					{
						// Every facility is sent, each as its own PD1.3 repetition.
						foreach (Organization fcty in patient.PrimaryFacilities)
						{
							msgData += string.Format(""
								+ "      <PD1.3>"
								+ "		  <XON.7>{0}</XON.7>"
								+ "		  <XON.10>{1}</XON.10>"
								+ "      </PD1.3>",
								EscapeXmlValue(fcty.IdentifierTypeCode),
								EscapeXmlValue(fcty.OrganizationId));
						}
					}

					// pcp
					if (patient.PrimaryCareProvider != null && patient.PrimaryCareProvider.IdList.Count > 0 && !string.IsNullOrEmpty(patient.PrimaryCareProvider.IdList[0].ID))
					{
						// Only the first entry of the provider's IdList is sent, although
						// FindPatients reads all PD1.4 repetitions into that list.
						msgData += string.Format(""
							+ "      <PD1.4>"
							+ "		  <XCN.1>{0}</XCN.1>"
							+ "		  <XCN.13>{1}</XCN.13>"
							+ "		  <XCN.19><TS.1>{2}</TS.1></XCN.19>"
							+ "		  <XCN.20><TS.1>{3}</TS.1></XCN.20>"
							+ "      </PD1.4>",
							EscapeXmlValue(patient.PrimaryCareProvider.IdList[0].ID),
							EscapeXmlValue(patient.PrimaryCareProvider.IdList[0].IdentifierTypeCode),
							DataHelper.ToString(patient.PrimaryCareProvider.EffectiveDate, X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE, System.Globalization.CultureInfo.InvariantCulture),
							DataHelper.ToString(patient.PrimaryCareProvider.ExpirationDate, X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE, System.Globalization.CultureInfo.InvariantCulture));
					}
					// PD1 is omitted entirely when there are no facilities and no provider id.
					msgData += "	</PD1>";
				}

				// inizio PV1 (obbligatorio)
				msgData += "	<PV1>"
							+ "		<PV1.2>N</PV1.2> "; // non siamo mai in emergenza. 
				// fine PV1
				msgData += "	</PV1>";

				// blocco dati aggiuntivi binary64
				if (!string.IsNullOrEmpty(patient.AdditionalData))
				{
					try
					{
						// The free-form AdditionalData is Base64-encoded from UTF-8 so any
						// characters survive inside the XML. FindPatients decodes ZPD.2 the same
						// way. An encoding failure is only logged, and the message is sent without
						// ZPD.
						string dataFCData = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(patient.AdditionalData));

						msgData = msgData
								+ "<ZPD><ZPD.1>JSON</ZPD.1>"
								+ string.Format("<ZPD.2>{0}</ZPD.2>", dataFCData)
								+ "</ZPD>";
					}
					catch (Exception ex)	
					{
						LogException(X1V1GatewayLangResources.INSERT_UPDATE_ZPD_GEN, ex);
					}
				}

				// Must close the ADT_A05 element opened in the MSH format string.
				msgData += "</ADT_A05>	"; //---------  <<<<<<<<<<<<<<<<<< fine ADT_A05 <<<<<<<<<<<<<<<<<

				// The whole body replaces the single body placeholder in the envelope.
				soapMessage = soapMessage.Replace("PLACEHOLDER_BODY", msgData);
			}
			catch (Exception cEx)
			{
				// Wraps every build error, including a null address object dereferenced in
				// CreatePID11Segment.
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
						X1V1GatewayLangResources.GENERIC_ERROR + "  (CreateHl7Message)",
						cEx, null, null, null, null);
			}
			return soapMessage;
		}

		internal string CreateHl7MessageMPI_Query(X1V1MPIPatientQueryFilter Filter, int NumResults)
		{
			String soapMessage = "";

			try
			{
				/* 
				 * Msg example:
				 
				<QBP_Q21 xmlns="urn:hl7-org:v2xml">
					<MSH>
						<MSH.1>|</MSH.1> 
						<MSH.2>^~\&amp;</MSH.2> 
						<MSH.5>           <HD.2>MPI</HD.2>       </MSH.5>
						<MSH.7>
							<TS.1>{4}</TS.1>
						</MSH.7>      
						<MSH.9>
							<MSG.1>QBP</MSG.1> 
							<MSG.2>Q21</MSG.2> 
							<MSG.3>QBP_Q21</MSG.3> 
						</MSH.9>
						<MSH.10>{5}</MSH.10> 
						<MSH.11>
							<PT.1>P</PT.1> 
							<PT.2/>
						</MSH.11>
						<MSH.12>
							<VID.1>2.5</VID.1> 
						</MSH.12>
						<MSH.18>UTF-8</MSH.18>
					</MSH>
					<QPD>    <QPD.1>       <CE.1>Q22</CE.1>       <CE.2>Query definition</CE.2>       <CE.3>HL7v 2.5</CE.3>    </QPD.1> 
						<QPD.2>{6}</QPD.2> 
							<QPD.3>       <CE.1>@PID.5.1.1</CE.1>       <CE.2>{X}</CE.2>    </QPD.3>
							<QPD.3>       <CE.1>@PID.5.2</CE.1>       <CE.2>{X}</CE.2>    </QPD.3>  
							<QPD.3>       <CE.1>@PID.7.1</CE.1>       <CE.2>{X}</CE.2>    </QPD.3>
							<QPD.3>       <CE.1>@PID.23.1</CE.1>       <CE.2>{X}</CE.2>    </QPD.3>
							<QPD.3>       <CE.1>@PID.8.1</CE.1>       <CE.2>{X}</CE.2>    </QPD.3>
							<QPD.3>       <CE.1>@PID.3.1</CE.1>       <CE.2>{X}</CE.2>    </QPD.3>
							<QPD.8>       <CX.4>               <HD.1>{X}</HD.1>       <HD.2>{X}</HD.2>       </CX.4>    </QPD.8>
					</QPD>
					<RCP>      <RCP.1>I</RCP.1>      <RCP.2>       <CQ.1>0</CQ.1>         <CQ.2>            <CE.1>RD</CE.1>         </CQ.2>      </RCP.2>      <RCP.3>         <CE.1>R</CE.1>         <CE.2>Real time</CE.2>      </RCP.3>   </RCP>
				</QBP_Q21> 
				 * 
				 */
				string msgData = string.Empty;
				string msgTimestamp;
				DateTime now = DateTime.Now;
				// The same 17-digit stamp feeds MSH.7, which uses its first 14 digits, MSH.10 and
				// the optional query tag.
				msgTimestamp = now.ToString("yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);
				soapMessage = X1V1SoapResourceManager.Get("GenericRequestEnvelope_SOAP12");
				soapMessage = soapMessage.Replace("PLACEHOLDER_ADDITIONAL_XMLNS", " xmlns:impl=\"http://v25.services.ti.wgs\" xmlns=\"urn:hl7-org:v2xml\"");

				// Unlike the feed, this header carries MSH.5 as MPI and declares UTF-8 in MSH.18.
				msgData = string.Format("  <QBP_Q21 xmlns=\"urn:hl7-org:v2xml\">"
										+ "	<MSH>"
										+ "		<MSH.1>|</MSH.1> "
										+ "		<MSH.2>^~\\&amp;</MSH.2> "
										+ "		<MSH.3>"
										+ "			<HD.2>{0}</HD.2>"
										+ "		</MSH.3>"
										+ "		<MSH.4><HD.1>{1}</HD.1></MSH.4>"
										+ "		<MSH.5>           <HD.2>MPI</HD.2>       </MSH.5>"
										+ "		<MSH.7>"
										+ "			<TS.1>{2}</TS.1>"
										+ "		</MSH.7>"
										+ "		<MSH.9>"
										+ "			<MSG.1>QBP</MSG.1> "
										+ "			<MSG.2>Q21</MSG.2> "
										+ "			<MSG.3>QBP_Q21</MSG.3> "
										+ "		</MSH.9>"
										+ "		<MSH.10>MID{3}</MSH.10>"
										+ "		<MSH.11>"
										+ "			<PT.1>P</PT.1> "
										+ "			<PT.2/>"
										+ "		</MSH.11>"
										+ "		<MSH.12>"
										+ "			<VID.1>2.5</VID.1> "
										+ "		</MSH.12>"
										+ "		<MSH.18>UTF-8</MSH.18>"
										+ "	</MSH>",
										GatewayDLLVersion, 
                                        SecurityElement.Escape(SendingFacility),
										msgTimestamp.Substring(0, 14),
										msgTimestamp.ToString(System.Globalization.CultureInfo.InvariantCulture));

				// QPD.1 names the Q22 query definition.
				msgData += "   "
						+ "<QPD>"
						+ "    <QPD.1>"
						+ "       <CE.1>Q22</CE.1>"
						+ "       <CE.2>Query definition</CE.2>"
						+ "       <CE.3>HL7v 2.5</CE.3>"
						+ "    </QPD.1>";
				string msgQid;
				// A query tag is added only when a limit is requested. For example, NumResults 10
				// yields QPD.2 "Qid_" followed by the 17-digit stamp.
				if (NumResults > 0)
				{
					msgQid = "Qid_" + msgTimestamp;
					msgData += string.Format("    <QPD.2>{0}</QPD.2>", msgQid);
				}
				// Each QPD.3 names a PID field path in CE.1 and carries the search value in CE.2.
				if (!string.IsNullOrEmpty(Filter.FamilyName))
					msgData = msgData + "    <QPD.3>"
						   + "       <CE.1>@PID.5.1.1</CE.1>"
						   + string.Format("       <CE.2>{0}</CE.2>", DataHelper.TranslateToLHAFormatXML(Filter.FamilyName))
						   + "    </QPD.3>";

				if (!string.IsNullOrEmpty(Filter.GivenName))
					msgData = msgData + "    <QPD.3>"
						   + "       <CE.1>@PID.5.2</CE.1>"
						   + string.Format("       <CE.2>{0}</CE.2>", DataHelper.TranslateToLHAFormatXML(Filter.GivenName))
						   + "    </QPD.3>";

				// MinValue means no birth-date criterion.
				if (Filter.BirthDate > DateTime.MinValue)
					msgData = msgData + "    <QPD.3>"
						   + "       <CE.1>@PID.7.1</CE.1>"
						   + string.Format("       <CE.2>{0}</CE.2>", DataHelper.ToString(Filter.BirthDate, X1V1GatewayClientBase.BIRTHDATEFORMATTEMPLATE, System.Globalization.CultureInfo.InvariantCulture))
						   + "    </QPD.3>";

				// BirthPlace is sent as a criterion even though FindPatients does not count it
				// toward the minimum filter.
				if (!string.IsNullOrEmpty(Filter.BirthPlace))
					msgData = msgData + "    <QPD.3>"
						   + "       <CE.1>@PID.23.1</CE.1>"
						   + string.Format("       <CE.2>{0}</CE.2>", DataHelper.TranslateToLHAFormatXML(Filter.BirthPlace))
						   + "    </QPD.3>";

				// Gender goes through TranslateToLHAFormatXML here, whereas the feed builder
				// uppercases and escapes it.
				if (!string.IsNullOrEmpty(Filter.Gender))
					msgData = msgData + "    <QPD.3>"
						   + "       <CE.1>@PID.8.1</CE.1>"
						   + string.Format("       <CE.2>{0}</CE.2>", DataHelper.TranslateToLHAFormatXML(Filter.Gender))
						   + "    </QPD.3>";

				// When FindPatients converted MPIPatientId, this carries that id as text.
				if (!string.IsNullOrEmpty(Filter.AdditionalPatientIdentifier.ID))
					msgData = msgData + "    <QPD.3>"
						   + "       <CE.1>@PID.3.1</CE.1>"
						   + string.Format("       <CE.2>{0}</CE.2>", EscapeXmlValue(Filter.AdditionalPatientIdentifier.ID))
						   + "    </QPD.3>";

				// QPD.8 is written only when a namespace exists. HD.2 is added inside it only when
				// the universal id is present too.
				if (!string.IsNullOrEmpty(Filter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID))
				{
					msgData = msgData + "    <QPD.8>"
									+ "       <CX.4>"
									+ string.Format("       <HD.1>{0}</HD.1>", EscapeXmlValue(Filter.AdditionalPatientIdentifier.IDAssigningAuthority.NamespaceID));
					// A filter with a namespace but no universal id sends QPD.8 with HD.1 alone.
					if (!string.IsNullOrEmpty(Filter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID))
						msgData += string.Format("       <HD.2>{0}</HD.2>", EscapeXmlValue(Filter.AdditionalPatientIdentifier.IDAssigningAuthority.UniversalID));

					msgData += "       </CX.4>"
							+ "    </QPD.8>";
				}

				msgData += "   "
						+ "</QPD>";

				msgData = msgData
						+ "   "
						+ "<RCP>"
						+ "      <RCP.1>I</RCP.1>"
						+ "      <RCP.2>"
						+ string.Format("         <CQ.1>{0}</CQ.1>", NumResults)
						+ "         <CQ.2>"
						+ "            <CE.1>RD</CE.1>"
										// Output: RD Record 
										// altri valori per CE.1: AD Address, GP Grid parameters , PH Phone number, PN Person, TL Timing/Location, SC Scheduling parameters 
						+ "         </CQ.2>"
						+ "      </RCP.2>"
						+ "      <RCP.3>"
						+ "         <CE.1>R</CE.1>"
						+ "         <CE.2>Real time</CE.2>"
						+ "      </RCP.3>"
						+ "   </RCP>";

				msgData += "  </QBP_Q21>";

				// Replaces the body placeholder in the envelope, as in the feed builder.
				soapMessage = soapMessage.Replace("PLACEHOLDER_BODY", msgData);
			}
			catch (Exception cEx) {
				throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Internal,
								X1V1GatewayLangResources.GENERIC_ERROR + "  (CreateHl7Message)",
								cEx, null, null, null, null);
			}
			return soapMessage;
		}

		/// <summary>
		/// Crea il segmento PID11 (indirizzi)
		/// </summary>
		/// <param name="pad">indirizzo del paziente</param>
		/// <returns>stringa del segmento creato in base all'indirizzo specificato</returns>
		private string CreatePID11Segment(PatientAddress pad)
		{
			// Stays empty, so no PID.11 is emitted, when the address has no value or no city.
			string retStr = string.Empty;

			// workaround per street address
			string strAddr = pad.StreetAddress;
			// If StreetAddress is empty, it is composed from its parts. For example, Street "Main
			// St " and StreetNumber "12" give "Main St 12". If either part is missing, SAD.1 stays
			// empty.
			if (string.IsNullOrEmpty(pad.StreetAddress))
			{
				if (!String.IsNullOrEmpty(pad.Street) && !String.IsNullOrEmpty(pad.StreetNumber))
				{ 
					strAddr = pad.Street.Trim() + " " + pad.StreetNumber.Trim();
				}
			}

			// An address without City is dropped from the message even if other fields are filled.
			if (pad.HasValue && !string.IsNullOrEmpty(pad.City))
			{
				retStr = string.Format(
					"		<PID.11>"
					+ "			<XAD.1>"
					// Sotto: Sad.1 e' la via (+ civico)
					+ "               <SAD.1>{0}</SAD.1>"
					+ "                <SAD.2>{7}</SAD.2>" // via
					+ "               <SAD.3>{8}</SAD.3>" // numero civico
					+ "           </XAD.1>"
					// indirizzo flattennato (la via viene mappata anche sotto)
					+ "			<XAD.3>{1}</XAD.3> " // City
					+ "			<XAD.4>{2}</XAD.4> " // State (opzionale)
					+ "			<XAD.5>{3}</XAD.5> " // Cap (opzionale)
					+ "			<XAD.6>{4}</XAD.6> " // Country 
					+ "			<XAD.7>{5}</XAD.7> " // Tipo addr: N (nascita)
					// L (Legal/formale); H (Home)
					+ "			<XAD.9>{6}</XAD.9> " // Codice provincia city
					+ "		</PID.11>",
					DataHelper.TranslateToLHAFormatXML(strAddr),
					DataHelper.TranslateToLHAFormatXML(pad.City),
					DataHelper.TranslateToLHAFormatXML(pad.Province),
					DataHelper.TranslateToLHAFormatXML(pad.ZipCode),
					DataHelper.TranslateToLHAFormatXML(pad.Country),
					EscapeXmlValue(pad.AddressType), //<- Tipo indirizzo (Nascita/Legale/Residenza; N/L/H)
					DataHelper.TranslateToLHAFormatXML(pad.Code), 
					DataHelper.TranslateToLHAFormatXML(pad.Street),
					DataHelper.TranslateToLHAFormatXML(pad.StreetNumber));
			}
			return retStr;
		}

		/// <summary>
		/// Renders an address as a pipe-and-caret PID-11 line instead of XML. Components are, in
		/// order: street, empty, city, province, zip, country, type, empty, code, then two empty.
		/// It is produced when the address has a value and either City or Country is set, and it
		/// uses StreetAddress without the Street/StreetNumber fallback.
		/// </summary>
		internal static string CreatePID11PipeSegment(PatientAddress pad)
		{
			string retStr = string.Empty;

			// Unlike CreatePID11Segment, a country alone is enough here. AddressType is inserted
			// without any escaping.
			if (pad.HasValue && (!string.IsNullOrEmpty(pad.City) || (!string.IsNullOrEmpty(pad.Country))))
				retStr += string.Format(
					@"PID-11|{0}^^{1}^{2}^{3}^{4}^{5}^^{6}^^",
					DataHelper.TranslateToLHAFormatXML(pad.StreetAddress),
					DataHelper.TranslateToLHAFormatXML(pad.City),
					DataHelper.TranslateToLHAFormatXML(pad.Province),
					DataHelper.TranslateToLHAFormatXML(pad.ZipCode),
					DataHelper.TranslateToLHAFormatXML(pad.Country),
					pad.AddressType,
					DataHelper.TranslateToLHAFormatXML(pad.Code));
			return retStr;
		}
		#endregion

		#region private

		/// <summary>
		/// Converte un valore in testo XML con i caratteri speciali codificati
		/// </summary>
		/// <param name="value">valore da inserire nel messaggio</param>
		/// <returns>testo codificato, oppure null se il valore e' null</returns>
		private static string EscapeXmlValue(object value)
		{
			// A null value gives null, which string.Format renders as an empty element. Other
			// values are converted with ToString and have <, >, &, quotes and apostrophes escaped.
			return value == null ? null : SecurityElement.Escape(value.ToString());
		}

		/// <summary>
		/// Metodo privato che ritorna il parsing dell'Ack ricevuto al messaggio inviato
		/// </summary>
		/// <param name="IncomingMessage">stringa proveniente dal mittente</param>
		/// <param name="ErrorMsg">stringa in cui carica il messaggio di errore in base ai valori di AcknowlegmentCode</param>
		/// <returns>tipo di Acknowlegdment</returns>
		private string GetACKResponseMPI(string IncomingMessage, out string ErrorMsg)
		{
			// Setting InnerXml parses the whole response. Malformed XML throws here, before any
			// code is read.
			XmlDocument xmlInput = new XmlDocument();
			xmlInput.InnerXml = IncomingMessage;

			// The MSA.1 acknowledgement code decides success. Its value is returned unchanged.
			string AcknowlegmentCode = GetSingleNodeValue(xmlInput.DocumentElement, "MSA/MSA.1");

			// Only AA clears ErrorMsg. Every other outcome leaves it non-empty, which callers
			// treat as failure.
			switch (AcknowlegmentCode)
			{
				case "AA":						// Application Accept
					ErrorMsg = string.Empty;	
					break;
				case "AE":                       // Application Error
                    {
                        string ErrorLocation = GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.2");
                        string ErrorCodeHL7 = GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.3/CWE.1");

						// Appends the error text in parentheses. For example, CWE.1 "X" and CWE.2
						// "Y" give "X(Y)". If CWE.2 is absent, this gives "X()".
						ErrorCodeHL7 += string.Format("({0})", GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.3/CWE.2"));

                        string ErrorSeverity = GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.4");
						string ErrorCodeApp = GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.5/CWE.1");

                        ErrorMsg = string.Format(@"HL7 error code: {0} - Location: {1} - Severity: {2}", ErrorCodeHL7, ErrorLocation, ErrorSeverity);

                        if (!string.IsNullOrEmpty(ErrorCodeApp))
                            ErrorMsg += " - ApplicationErrCode: " + ErrorCodeApp;
					
						break;
                    }
                case "AR":                       // Application Reject
					{
						string ErrorLocation = GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.2");
						string ErrorCodeHL7 = GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.3/CWE.1");

						ErrorCodeHL7 += string.Format("({0})", GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.3/CWE.2"));

						string ErrorSeverity = GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.4");
						string ErrorCodeApp = GetSingleNodeValue(xmlInput.DocumentElement, "ERR/ERR.5/CWE.1");

						ErrorMsg = string.Format(@"HL7 error code: {0} - Location: {1} - Severity: {2}", ErrorCodeHL7, ErrorLocation, ErrorSeverity);

						if (!string.IsNullOrEmpty(ErrorCodeApp))
							ErrorMsg += " - ApplicationErrCode: " + ErrorCodeApp;	
						break;
					}
				// Any other or missing code yields UNKNOWN_ACK_RESP, so a response without MSA is
				// reported as an error rather than accepted.
				default:
                    ErrorMsg = X1V1GatewayLangResources.UNKNOWN_ACK_RESP;
					break;
			}
			return AcknowlegmentCode;
		}

		/// <summary>
		/// Metodo privato che ritorna l'identificativo del paziente in seguito ad inserimento con successo
		/// </summary>
		/// <param name="IncomingMessage">stringa proveniente dal mittente</param>
		/// <returns>ID del paziente</returns>
		private Nullable<Int64> GetMPIIdentifier(string IncomingMessage)
		{
			// Reads the same MSA.3 text that InsertPatientGetPatIdString returns.
			string idStr = GetMPIIdentifierString(IncomingMessage);

			Nullable<Int64> idLong = null;

			try
			{
				// Convert.ToInt64 returns 0 for a null string. Non-numeric or out-of-range text,
				// such as "ABC" or a 20-digit number, throws and leaves idLong null.
				idLong = Convert.ToInt64(idStr);	
			}
			catch
			{
				// se il valore non e' convertibile in long non fa nulla
			}

			return idLong;
		}

		/// <summary>
		/// Metodo privato che ritorna l'identificativo del paziente in seguito ad inserimento con successo
		/// </summary>
		/// <param name="IncomingMessage">stringa proveniente dal mittente</param>
		/// <returns>ID del paziente</returns>
		private string GetMPIIdentifierString(string IncomingMessage)
		{
			XmlDocument xmlInput = new XmlDocument();
			xmlInput.InnerXml = IncomingMessage;

			// The index is expected to return the new patient id in MSA.3 of the acknowledgement.
			string MPIPatientId = GetSingleNodeValue(xmlInput.DocumentElement, "MSA/MSA.3");

			return MPIPatientId;
		}
		#endregion
	}
}
